/*
 * Declares a contract that receives a named-pipe server in Initialize and handles string messages
 * from a pipe client. Unsupported messages take a separate handler.
 */
using System.Threading.Tasks;
using WinGuiV5.NamedPipe;
using WinGuiV5.ViewModel;

namespace WinGuiV5.Services.Communication
{
    public interface IOutlookService
    {
        void Initialize(NamedPipeServer namedPipeServer);

        Task HandleMessageAsync(NamedPipeServer.Client client, string message);

        Task HandleUnsupportedAsync(NamedPipeServer.Client client, string message);
    }
}
