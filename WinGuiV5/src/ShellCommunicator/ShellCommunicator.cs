/*
 * Routes text messages that arrive on the named pipe server to the service that handles them. The
 * constructor takes the Outlook, shell extension, path and Office add-in services from the IoC
 * container, and Init initializes them with the pipe server before subscribing TextReceivedAsync;
 * Destroy unsubscribes and drops the server. Each message is first raised as the static
 * MessageArrived event on the GUI dispatcher and then dispatched by prefix: a protocol link, an
 * encoding switch, or versioned shell extension, Outlook and Office commands.
 * InvokeMessageSentAsync is the static counterpart that SendMessageAsync calls after each write.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Threading;
using GalaSoft.MvvmLight.Ioc;
using WinGuiV5.Exceptions;
using WinGuiV5.NamedPipe;
using WinGuiV5.Services;
using WinGuiV5.Services.AddIns;
using WinGuiV5.Services.Communication;
using WinGuiV5.Utilities;

namespace WinGuiV5.ShellCommunicator
{
    public delegate void ShellMessageReceivedDelegate(IMessageStream client, string message);
    public delegate void ShellMessageSentDelegate(bool sent, string message);

    public class ShellCommunicator
    {
        public NamedPipeServer PipeServer { get; protected set; }
        private SelectableLanguage selectedLanguage;
        /// <summary>
        /// Both events are static, so subscribers receive traffic from every ShellCommunicator
        /// instance.
        /// </summary>
        public static event ShellMessageReceivedDelegate MessageArrived;
        public static event ShellMessageSentDelegate MessageSent;

        private static string[] commands = {
            "getUserInfo",
            "userInfo",
            "prepareEncryptedLinkRequest",
            "prepareEncryptedLinkResponse",
            "uploadEncryptedLinkStatus",
            "cancelRequest",
            "prepareAttachmentsToZenlavoRequest",
            "prepareAttachmentsToZenlavoResponse",
            "saveAttachmentsToZenlavoRequest",
            "createEncryptedLinkRequest",
            "createEncryptedLinkResponse",
            "getVersionInfo",
            "versionInfo",
            "startInstaller",
            "getFileMenu",
            "openZenlavo",
            "shareTresor",
            "seeActivity",
            "getLinkFolder",
            "createTresor",
            "getEncryptedLink",
            "seeVersions",
            "invokeCommand",
            "showUp",
            "modifyLinkRequest",
        };

        private readonly IOutlookService _outlookService;
        private readonly IShellExtensionService _shellExtensionService;
        private readonly IZenlavoPathService _zenlavoPathService;
        private readonly IOfficeAddInService _officeAddInService;

        public ShellCommunicator(NamedPipeServer pipeServer, SelectableLanguage lang)
        {
            selectedLanguage = lang;
            PipeServer = pipeServer;
            _outlookService = SimpleIoc.Default.GetInstance<IOutlookService>();
            _shellExtensionService = SimpleIoc.Default.GetInstance<IShellExtensionService>();
            _zenlavoPathService = SimpleIoc.Default.GetInstance<IZenlavoPathService>();
            _officeAddInService = SimpleIoc.Default.GetInstance<IOfficeAddInService>();
            Init();
        }

        /// <summary>
        /// The arrival notification is started before any checks, so listeners see every message,
        /// including empty ones and ones that match no prefix. Prefixes are tried in order and the
        /// first match wins; a message that matches none is ignored without error.
        /// </summary>
        private async Task TextReceivedAsync(NamedPipeServer.Client client, string message)
        {
            List<Task> otherTasks = null;

            try
            {
                otherTasks = new List<Task>();
                otherTasks.Add(InvokeMessageArrivedAsync(client, message));

                // IsNullOrWhiteSpace also covers a null message. This return and the link branch
                // below leave the method before the 100 ms wait at the end, so their notifications
                // run on their own.
                if (string.IsNullOrWhiteSpace(message) || message == "\"")// requirement from Outlook plugin to cancel piping if the message is empty or '"'
                {
                    return;
                }

                else if (message.StartsWith("zenlavo://"))
                {
                    // The whole string, prefix included, is passed on; Task.Run with an async
                    // delegate unwraps it, so the await lasts until the path has been opened.
                    await Task.Run(() => _zenlavoPathService.OpenZenlavoPathAsync(message));
                    return;
                }

                // set encoding
                else if (StringUtils.TryRemovePrefix(ref message, "set encoding", true))
                {
                    // The comparisons are exact and case-sensitive; any other value leaves the
                    // client's encoding unchanged.
                    if (message == "unicode")
                    {
                        // SendMessageAsync reads DefaultEncoding for both the length prefix and
                        // the payload, so this changes how later replies to this client are
                        // encoded.
                        client.DefaultEncoding = System.Text.Encoding.Unicode;
                    }
                    else if (message == "utf8")
                    {
                        client.DefaultEncoding = System.Text.Encoding.UTF8;
                    }
                }

                // v1 api
                else if (StringUtils.TryRemovePrefix(ref message, "shellext v1", true))
                {
                    // Only getFileMenu and invokeCommand are recognised under v1; anything else
                    // after the prefix is ignored.
                    if (StringUtils.TryRemovePrefix(ref message, "getFileMenu", true))
                    {
                        await _shellExtensionService.GetMenuItemsAsync(client, message);
                    }

                    // run command
                    else if (StringUtils.TryRemovePrefix(ref message, "invokeCommand", true))
                    {
                        await _shellExtensionService.HandleCommandAsync(message);
                    }
                }

                // v2 api - outlook plugin
                else if (StringUtils.TryRemovePrefix(ref message, "shellext v2 outlook", true))
                {
                    // Both v2 and v3 Outlook messages go to HandleUnsupportedAsync; only v4
                    // reaches HandleMessageAsync.
                    await Task.Run(async () => await _outlookService.HandleUnsupportedAsync(client, message));
                }

                // v3 api - outlook plugin
                else if (StringUtils.TryRemovePrefix(ref message, "shellext v3 outlook", true))
                {
                    await Task.Run(async () => await _outlookService.HandleUnsupportedAsync(client, message));
                }

                // v4 api - outlook plugin
                else if (StringUtils.TryRemovePrefix(ref message, "shellext v4 outlook", true))
                {
                    await Task.Run(async () => await _outlookService.HandleMessageAsync(client, message));
                }

                // v3 api office addin
                else if (StringUtils.TryRemovePrefix(ref message, "shellext v3 office", true))
                {
                    await Task.Run(async () => await _officeAddInService.HandleMessageAsync(client, message));
                }
            }
            catch (Exception e)
            {
                // Handler exceptions are logged here instead of being passed up to the pipe
                // server's event.
                await App.Current?.Logger?.LogErrorAsync("Critical: unhandled exception in shell extension message receive.", e);
            }

            try
            {
                // process all the requests *at max* 100 ms before pipe is being closed trough HandleMessageAsync
                await Task.WhenAny(Task.WhenAll(otherTasks), Task.Delay(100));
            }
            catch (Exception e)
            {
                await App.Current?.Logger?.LogErrorAsync("Exception occured during logging in TextReceivedAsync.", e);
            }
        }

        private static async Task InvokeMessageArrivedAsync(IMessageStream client, string message)
        {
            // Subscribers run on the GUI thread at ApplicationIdle priority, after pending input
            // and rendering work.
            await DispatcherExtensions.RunOnGuiAsync(() => { MessageArrived?.Invoke(client, message); }, DispatcherPriority.ApplicationIdle);
        }

        /// <summary>
        /// SendMessageAsync waits at most 100 ms for this, so a busy dispatcher does not hold up
        /// sending.
        /// </summary>
        public static async Task InvokeMessageSentAsync(bool sent, string message)
        {
            await DispatcherExtensions.RunOnGuiAsync(() =>
            {
                MessageSent?.Invoke(sent, message);
            }, DispatcherPriority.ApplicationIdle);
        }

        /// <summary>
        /// The services get the pipe server before the handler is subscribed, so a message cannot
        /// reach a service that has not been initialized.
        /// </summary>
        private void Init()
        {
            _outlookService.Initialize(PipeServer);
            _shellExtensionService.Initialize(PipeServer, selectedLanguage);
            _officeAddInService.Initialize(PipeServer);
            try
            {
                PipeServer.TextReceivedAsync += TextReceivedAsync;
            }
            catch (Exception e)
            {
                App.Current?.Logger?.LogErrorAsync("Critical: unhandled exception in shell extension message receive.", e);
            }
        }

        /// <summary>
        /// Returns the first command, in array order, that appears as a case-sensitive substring of
        /// s. Example: "shellext v1 invokeCommand getFileMenu" gives "getFileMenu" because that
        /// entry comes earlier in the array.
        /// </summary>
        private string Getcommand(string s)
        {
            for (var i = 0; i < commands.Length; i++)
                if (s.Contains(commands[i]))
                    return commands[i];
            return "unknown command";
        }

        /// <summary>
        /// After this PipeServer is null, so a second call would throw; the services keep the
        /// server they were given in Init.
        /// </summary>
        public void Destroy()
        {
            PipeServer.TextReceivedAsync -= TextReceivedAsync;
            PipeServer = null;
        }
    }
}
