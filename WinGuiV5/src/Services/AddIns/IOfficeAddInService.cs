namespace WinGuiV5.Services.AddIns
{
    using System.Threading.Tasks;
    using WinGuiV5.NamedPipe;

    /// <summary>
    /// Office Add-In service interface.
    /// </summary>
    public interface IOfficeAddInService
    {
        /// <summary>
        /// Determines whether the office add-in is installed.
        /// </summary>
        /// <returns>True in case of hthe office add-in is installed.</returns>
        bool IsInstalled();

        /// <summary>
        /// Initializes the service.
        /// </summary>
        /// <param name="namedPipeServer">Named pipe server object.</param>
        void Initialize(NamedPipeServer namedPipeServer);

        /// <summary>
        /// Installs the office add-in.
        /// </summary>
        /// <returns>True in case the installation is successfull.</returns>
        Task<bool> InstallAsync();

        /// <summary>
        /// Uninstalls the office add-in.
        /// </summary>
        /// <returns>True in case the unininstallation is successfull.</returns>
        Task<bool> UninstallAsync();

        /// <summary>
        /// Updates the office add-in if needed.
        /// </summary>
        /// <returns>True if the add-in was already the latest version or the update completed successfully, false if the update failed.</returns>
        Task<bool> UpdateIfNeededAsync();

        /// <summary>
        /// Handles message safely from the office add-in.
        /// </summary>
        /// <param name="client">Client who sent the message.</param>
        /// <param name="message">Message from the Outlook add-in.</param>
        /// <returns>Task.</returns>
        Task HandleMessageAsync(NamedPipeServer.Client client, string message);
    }
}
