/*
 * Declares a contract for an add-in that reports whether it is installed and installs, uninstalls
 * or updates itself through bool tasks. It receives a named-pipe server in Initialize and handles
 * string messages from a pipe client.
 */
using System.Threading.Tasks;
using WinGuiV5.NamedPipe;

namespace WinGuiV5.Services.AddIns
{
    public interface IOfficeAddInService
    {
        bool IsInstalled();

        void Initialize(NamedPipeServer namedPipeServer);

        Task<bool> InstallAsync();

        Task<bool> UninstallAsync();

        Task<bool> UpdateIfNeededAsync();

        Task HandleMessageAsync(NamedPipeServer.Client client, string message);
    }
}
