/*
 * Declares a contract initialized with a named-pipe server and a SelectableLanguage. Menu-item
 * requests carry the client to reply to, while commands take only the message string.
 */
using System.Threading.Tasks;
using WinGuiV5.NamedPipe;
using WinGuiV5.Utilities;

namespace WinGuiV5.Services.Communication
{
    public interface IShellExtensionService
    {
        void Initialize(NamedPipeServer namedPipeServer, SelectableLanguage language);

        Task GetMenuItemsAsync(NamedPipeServer.Client client, string message);

        Task HandleCommandAsync(string message);
    }
}
