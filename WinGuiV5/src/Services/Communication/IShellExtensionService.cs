namespace WinGuiV5.Services.Communication
{
    using System.Threading.Tasks;
    using WinGuiV5.NamedPipe;
    using WinGuiV5.Utilities;

    /// <summary>
    /// Shell extension service interface.
    /// </summary>
    public interface IShellExtensionService
    {
        /// <summary>
        /// Initializes the ShellMessanger service.
        /// </summary>
        /// <param name="namedPipeServer">Named pipe server object.</param>
        /// <param name="language">The language.</param>
        void Initialize(NamedPipeServer namedPipeServer, SelectableLanguage language);

        /// <summary>
        /// Gets the menu items for explorer and send them as a response to explorer.exe.
        /// </summary>
        /// <param name="client">Shell extension client.</param>
        /// <param name="message">Message request.</param>
        /// <returns>Nothing.</returns>
        Task GetMenuItemsAsync(NamedPipeServer.Client client, string message);

        /// <summary>
        /// Test wrapper for HandleCommandAsync method.
        /// </summary>
        /// <param name="message">Request message.</param>
        /// <returns>Nothing.</returns>
        Task HandleCommandAsync(string message);
    }
}
