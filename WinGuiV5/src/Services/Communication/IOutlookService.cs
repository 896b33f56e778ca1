namespace WinGuiV5.Services.Communication
{
    using System.Threading.Tasks;
    using Zenlavo.AsyncCore.ManagedWrapper;
    using WinGuiV5.NamedPipe;

    /// <summary>
    /// Outlook service interface.
    /// </summary>
    public interface IOutlookService
    {
        /// <summary>
        /// Initializes the service.
        /// </summary>
        /// <param name="namedPipeServer">Named pipe server object.</param>
        void Initialize(NamedPipeServer namedPipeServer);

        /// <summary>
        /// Handles message safely from the O365 plugin.
        /// </summary>
        /// <param name="client">Client who sent the message.</param>
        /// <param name="message">Message from the Outlook add-in.</param>
        /// <returns>Task.</returns>
        Task HandleMessageAsync(NamedPipeServer.Client client, string message);

        /// <summary>
        /// Handles message unsafely from the O365 plugin.
        /// </summary>
        /// <param name="client">Client who sent the message.</param>
        /// <param name="message">Message from the Outlook add-in.</param>
        /// <returns>Task.</returns>
        Task HandleUnsupportedAsync(NamedPipeServer.Client client, string message);

        /// <summary>
        /// Sends e-mail encryption onboarding to the current user's Outlook add-in(s).
        /// </summary>
        /// <param name="forced">Whether the onboarding should be forced.</param>
        void SendStartEmailEncryptionOnboarding(bool forced = false);

        /// <summary>
        /// Sends restart required to the current user's Outlook add-in(s).
        /// </summary>
        void SendRestartRequired();

        /// <summary>
        /// Sends user information about the app.
        /// </summary>
        /// <param name="client">Target client (null if it should be sent to all connected clients).</param>
        void SendUserInfo(
            NamedPipeServer.Client client = null);

        /// <summary>
        /// Sends contact information.
        /// </summary>
        /// <param name="client">Target client (null if it should be sent to all connected clients).</param>
        void SendContactInfo(
            NamedPipeServer.Client client = null);

        /// <summary>
        /// Notifies the User to Restart Office again, if they have uninstalled the Plugin from Office.
        /// </summary>
        Task NotifyUserAboutPluginRestartIfNeeded();

        /// <summary>
        ///  Subscribes to the CoreReestablished action.
        /// </summary>
        /// <param name="core"> The Core. </param>
        void SubscribeForCoreEvents(Core core);
    }
}
