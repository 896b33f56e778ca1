/*
 * Takes text messages from named-pipe clients, reads a space-separated command prefix, and answers
 * or acts on it. A file-menu request gets back a JSON list of menu items built for the first
 * selected path. A menu click runs the chosen action on the main model through its GUI dispatcher.
 * The v3 commands report user info, prepare and create encrypted links, and send replies made of a
 * keyword, a space and a JSON payload. Custom-scheme path messages are split into a tresor and a
 * relative path and then opened. The constructor hooks textReceived to the server's event, and
 * Destroy unhooks it. Where a send is wrapped, a timeout or IOException starts a pipe restart that
 * is not awaited, and other errors are only logged.
 */
using Newtonsoft.Json;
using SmartFormat;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Model;
using WinGuiV5.NamedPipe;
using WinGuiV5.Outlook;
using WinGuiV5.ZenlavoModel;
using WinGuiV5.Utilities;
using WinGuiV5.ViewModel;
using Garrimex.Asyncapi.Messages;

namespace WinGuiV5.ShellCommunicator
{
    /// <summary>
    /// Holds one pipe server and the user's chosen language, and turns every text message from that
    /// server into a reply or a GUI action. It keeps one piece of mutable state, uisent, which all
    /// clients of the server share.
    /// </summary>
    public class ShellCommunicator
    {
        /// <summary>
        /// Its TextReceivedAsync event feeds textReceived, and the send-failure handlers ask it to
        /// restart. Destroy sets it to null.
        /// </summary>
        public NamedPipeServer PipeServer { get; protected set; }

        /// <summary>
        /// getcommand uses this table only to pick the keyword that goes into the log. It scans in
        /// array order and returns the first entry found anywhere in the message, so order decides
        /// the result. For "shellext v1 invokeCommand shareTresor {...}" the logged keyword is
        /// "shareTresor", because that entry comes before "invokeCommand". The matching is
        /// case-sensitive, so "userInfo" does not match inside "getUserInfo". The const names here
        /// are compile-time constants, so they can be used before their declarations below.
        /// </summary>
        private static string[] commands = new string[]
        {
            getUserInfoCommand,
            "userInfo",
            prepareEncryptedLinkCommand,
            "prepareEncryptedLinkResponse",
            "uploadEncryptedLinkStatus",
            cancelRequestCommand,
            prepareAttachmentsToZenlavoCommand,
            "prepareAttachmentsToZenlavoResponse",
            saveAttachmentsToZenlavoCommand,
            createEncryptedLinkCommand,
            "createEncryptedLinkResponse",
            getVersionInfoCommand,
            "versionInfo",
            startInstallerCommand,
            "getFileMenu",
            "openZenlavo",
            "shareTresor",
            "seeActivity",
            "getLinkFolder",
            "createTresor",
            "getEncryptedLink",
            "seeVersions",
            "invokeCommand",
            "showUp"
        };

        #region Private Fields

        /// <summary>
        /// Decides which culture the getFileMenu branch puts on the thread while it reads the
        /// resource strings for menu titles. Only English and German change the culture. Any other
        /// value keeps the thread's current culture.
        /// </summary>
        private SelectableLanguage selectedLanguage;

        private const string pipeName = "ZenlavoGui2";
        private const string invokeCommandPrefix = "shellext v2 outlook ";

        private const int connectTimeout = 1000;

        /// <summary>
        /// In the v3 branch this command is compared case-insensitively against the whole text
        /// after the prefix. All other v3 commands are matched exactly, as the first
        /// space-delimited token, in the switch.
        /// </summary>
        private const string getUserInfoCommand = "getUserInfo";
        /// <summary>
        /// Every reply prefix ends with a space and goes in front of a serialized JSON payload, so
        /// the client can split the keyword from the body at the first space.
        /// </summary>
        private const string userInfoPrefix = "userInfo ";

        private const string prepareEncryptedLinkCommand = "prepareEncryptedLinkRequest";
        private const string prepareEncryptedLinkPrefix = "prepareEncryptedLinkResponse ";
        /// <summary>
        /// Goes in front of each progress report that the background upload sends while
        /// PrepareShareFileSilent runs.
        /// </summary>
        private const string uploadProgressPrefix = "uploadProgress ";
        /// <summary>
        /// Goes in front of the single final status of the background upload, whether it succeeded
        /// or failed.
        /// </summary>
        private const string uploadEncryptedLinkStatusPrefix = "uploadEncryptedLinkStatus ";

        private const string cancelRequestCommand = "cancelRequest";

        private const string prepareAttachmentsToZenlavoCommand = "prepareAttachmentsToZenlavoRequest";
        private const string prepareAttachmentsToZenlavoPrefix = "prepareAttachmentsToZenlavoResponse ";
        /// <summary>
        /// Lists temporary paths that the client wrote. The handler only prints them to the console
        /// and sends no reply.
        /// </summary>
        private const string saveAttachmentsToZenlavoCommand = "saveAttachmentsToZenlavoRequest";

        private const string createEncryptedLinkCommand = "createEncryptedLinkRequest";
        private const string createEncryptedLinkPrefix = "createEncryptedLinkResponse ";

        private const string getVersionInfoCommand = "getVersionInfo";
        private const string versionInfoPrefix = "versionInfo ";

        private const string startInstallerCommand = "startInstaller";

        /// <summary>
        /// Set after the first v2 user-info reply is tried, whether or not the send worked. Later
        /// v2 user-info requests from any client are then ignored for the life of this instance.
        /// </summary>
        private bool uisent;
        #endregion

        #region Constructor

        /// <summary>
        /// Stores the server and the language, then subscribes through init. init swallows a failed
        /// subscription, so construction still succeeds even when no handler got attached.
        /// </summary>
        public ShellCommunicator(NamedPipeServer pipeServer, SelectableLanguage lang)
        {
            PipeServer = pipeServer;
            selectedLanguage = lang;

            init();
        }
        #endregion

        #region Private Methods


        /// <summary>
        /// Handles one message, and every path leaves through the outer catch, so no exception
        /// reaches the pipe server. The message is matched against prefixes in a fixed order:
        /// custom scheme, "set encoding", "shellext v1", "shellext v2 outlook", then "shellext v3
        /// outlook". Text that matches none of them is logged and then ignored.
        /// </summary>
        private async Task textReceived(NamedPipeServer.Client c, string s1)
        {
            try
            {
                // The working copy that both local lambdas capture and change. After a successful
                // procCommand or readToDelim it holds only the text that is still unread, which is
                // usually the JSON payload.
                string s = s1;

                // Checks for a prefix with StartsWith and no comparison argument, so the check is
                // case-sensitive and uses the current culture. On a match it cuts the prefix off
                // s, along with any spaces after it. Example: s = "shellext v1 getFileMenu {...}"
                // and procCommand("shellext v1") give true and leave s = "getFileMenu {...}". On a
                // miss, s is left as it was.
                Func<string, bool> procCommand = x =>
                {
                    var res = s.StartsWith(x);
                    if (res) { s = s.Substring(x.Length).TrimStart(' '); }
                    return res;
                };
                // Returns the text before the first delimiter and moves s past it. Example: s =
                // "shareTresor {json}" gives "shareTresor" and leaves s = "{json}". When the
                // delimiter is missing it returns the whole of s and does not change s, so s still
                // holds the token itself.
                Func<string, string> readToDelim = delim =>
                {
                    var lim = s.IndexOf(delim);
                    if (lim == -1) { return s; }
                    var ret = s.Substring(0, lim);
                    s = s.Substring(lim + delim.Length);
                    return ret;
                };
                // Empty messages, whitespace-only messages and a lone double quote are dropped
                // without any reply or log entry.
                if (!string.IsNullOrWhiteSpace(s) && s != "\"")
                {
                    // Only the first known keyword that getcommand finds goes into the log, never
                    // the payload itself.
                    App.Current.Logger.Log("SHELL RX: " + getcommand(s), Garrimex.Asyncapi.Messages.Log.Types.Severity.Info);
                    // A null main model is the "not ready" case. The file menu then offers only
                    // the open item, and invoke only raises the window for the show or open
                    // commands.
                    var mainModel = Windows.WindowsSwitcher.GetMainModel();
                    // Each call is null-conditional, so the action does nothing when there is no
                    // application or main window.
                    Action activateWindow = () =>
                    {
                        App.Current?.MainWindow?.ShowWindow();
                        App.Current?.MainWindow?.Activate();
                    };
                    // This check runs before procCommand, so the whole string, prefix included,
                    // goes to HandleProtocolMessage. That method returns at once and does its work
                    // in the background.
                    if (s.StartsWith("zenlavo://"))
                    {
                        HandleProtocolMessage(s);
                    }
                    else if (procCommand("set encoding"))
                    {
                        // Sets the encoding the client uses for later messages. Any value other
                        // than "unicode" or "utf8" leaves it unchanged. This command gets no
                        // reply.
                        if (s == "unicode")
                        {
                            c.DefaultEncoding = Encoding.Unicode;
                        }
                        else if (s == "utf8")
                        {
                            c.DefaultEncoding = Encoding.UTF8;
                        }
                    }
                    else if (procCommand("shellext v1"))
                    {
                        // The reply is plain serialized JSON with no keyword prefix, unlike the v3
                        // replies.
                        if (procCommand("getFileMenu"))
                        {
                            // Both stay null unless the switch below swapped the culture, and the
                            // restore at the end checks for null before it writes. That way a
                            // language without a case leaves the thread untouched.
                            CultureInfo currentUiCulture = null;
                            CultureInfo currentCulture = null;
                            try
                            {
                                // The thread's UI culture decides which translation the resource
                                // strings come from, so the menu titles follow the user's chosen
                                // language and not the system's. No await lies between this change
                                // and the restore further down, so the same thread is put back. If
                                // the culture change throws, the menu is built with the current
                                // culture.
                                switch (selectedLanguage)
                                {
                                    case SelectableLanguage.English:
                                        currentCulture = Thread.CurrentThread.CurrentCulture;
                                        currentUiCulture = Thread.CurrentThread.CurrentUICulture;
                                        Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
                                        Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-US");
                                        break;
                                    case SelectableLanguage.German:
                                        currentCulture = Thread.CurrentThread.CurrentCulture;
                                        currentUiCulture = Thread.CurrentThread.CurrentUICulture;
                                        Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
                                        Thread.CurrentThread.CurrentUICulture = new CultureInfo("de-DE");
                                        break;
                                }
                            }
                            catch { }

                            // The payload after the keyword must be a JSON file-menu request.
                            // Malformed JSON throws here, and the outer catch then drops the
                            // message without a reply.
                            var req = JsonConvert.DeserializeObject<ShellExtGetFileMenuRequest>(s);
                            var mis = new List<MenuItem>();
                            // With no main model, only the open item is offered, whatever was
                            // selected.
                            if (mainModel == null)
                            {
                                mis.Add(new MenuItem() { Name = "openZenlavo", Title = Properties.Resources.ShellExtension_OpenZenlavo, ShowIcon = true, IsExternalIcon = false, IconIndex = 0 });
                            }
                            else
                            {
                                try
                                {
                                    // Only the first selected path decides the menu. An empty list
                                    // makes First throw, and the catch below then leaves the list
                                    // empty, so the reply carries ShowMenu false.
                                    var filePath = req.FileNames.First();

                                    var isFolder = false;
                                    try
                                    {
                                        // If the attributes cannot be read, for example because
                                        // the path is missing or access is denied, the path is
                                        // treated as a file.
                                        isFolder = (File.GetAttributes(filePath) & FileAttributes.Directory) != 0;
                                    }
                                    catch { isFolder = false; }
                                    // The folder checks run in order: the root of all tresors,
                                    // then a tresor's own folder, then a folder inside a tresor,
                                    // then any other folder. The own-folder check must come before
                                    // isInTresorDir, because isInTresorDir accepts every path on
                                    // the WebDAV drive and would otherwise take a tresor root as
                                    // an ordinary inner folder.
                                    if (isFolder)
                                    {
                                        // The root folder that holds all tresors, under the user
                                        // profile, only offers opening the app. Both sides are
                                        // made full and stripped of a trailing backslash and
                                        // compared case-insensitively, so
                                        // "C:\Users\x\.zenlavo\Tresors\" matches as well.
                                        if (string.Compare(Path.GetFullPath(MyPath.Combine(true, Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".zenlavo/Tresors")).TrimEnd('\\'),
                                                            Path.GetFullPath(filePath).TrimEnd('\\'), StringComparison.InvariantCultureIgnoreCase) == 0)
                                        {
                                            mis.Add(new MenuItem() { Name = "openZenlavo", Title = Properties.Resources.ShellExtension_OpenZenlavo, ShowIcon = true, IsExternalIcon = false, IconIndex = 0 });
                                        }
                                        else if (isSameTresorDir(mainModel, filePath))
                                        {
                                            // A tresor's own folder offers sharing, a link for the
                                            // tresor, and copying the tresor path.
                                            mis.Add(new MenuItem() { Name = "shareTresor", Title = Properties.Resources.ShellExtension_ShareTresor, ShowIcon = true, IsExternalIcon = false, IconIndex = 0 });
                                            mis.Add(new MenuItem() { Name = "createLinkForTresor", Title = Properties.Resources.LL_NoLinkShareDetails, ShowIcon = true, IsExternalIcon = false, IconIndex = 0 });
                                            mis.Add(new MenuItem() { Name = "zenlavoPathForTresor", Title = Properties.Resources.MainWindow_TresorButton_CopyTresorPath, ShowIcon = true, IsExternalIcon = false, IconIndex = 0 });
                                        }
                                        else if (isInTresorDir(mainModel, filePath))
                                        {
                                            // A folder inside a tresor offers a folder link and
                                            // copying its path.
                                            mis.Add(new MenuItem() { Name = "getLinkFolder", Title = Properties.Resources.LL_NoLinkShareDetails, ShowIcon = true, IsExternalIcon = false, IconIndex = 0 });
                                            mis.Add(new MenuItem() { Name = "zenlavoPathForFolder", Title = Properties.Resources.MainWindow_TresorButton_CopyTresorPath, ShowIcon = true, IsExternalIcon = false, IconIndex = 0 });
                                        }
                                        else
                                        {
                                            // A folder outside every tresor offers turning it into
                                            // a tresor or getting an encrypted link.
                                            mis.Add(new MenuItem() { Name = "createTresor", Title = Properties.Resources.ShellExtension_CreateTresor, ShowIcon = true, IsExternalIcon = false, IconIndex = 0 });
                                            mis.Add(new MenuItem() { Name = "getEncryptedLink", Title = Properties.Resources.LL_NoLinkShareDetails, ShowIcon = true, IsExternalIcon = false, IconIndex = 0 });
                                        }
                                    }
                                    else
                                    {
                                        // Starts as true, so the link item is shown when no synced
                                        // tresor contains the file or when the lookup throws. Only
                                        // a matching tresor flagged as DRM hides the item.
                                        bool notDrm = true;
                                        try
                                        {
                                            // Looks for a tresor whose sync path starts the file
                                            // path as a raw string prefix and whose sync is on.
                                            // Case and separators must therefore match exactly.
                                            var tresor = mainModel.CurrentUser.Tresors.FirstOrDefault(x => x.Value != null && filePath.StartsWith(x.Value.SyncPathNonUnc()) && mainModel.TresorsModel.IsSyncOn(x.Key));
                                            // When nothing matches, FirstOrDefault on the
                                            // dictionary returns a default pair, whose key value
                                            // is 0 and whose value is null. This check tells that
                                            // case apart from a real match.
                                            if (tresor.Key.Value != 0 && tresor.Value != null)
                                                notDrm = tresor.Value.IsDrm == false;
                                        }
                                        catch { }

                                        if (notDrm)
                                        {
                                            mis.Add(new MenuItem() { Name = "getEncryptedLink", Title = Properties.Resources.LL_NoLinkShareDetails, ShowIcon = true, IsExternalIcon = false, IconIndex = 0 });
                                        }

                                        // The copy-path item appears only when the file's parent
                                        // folder is inside a synced tresor or on the WebDAV drive.
                                        if (isInTresorFile(mainModel, filePath))
                                        {
                                            mis.Add(new MenuItem() { Name = "zenlavoPathForFile", Title = Properties.Resources.MainWindow_TresorButton_CopyTresorPath, ShowIcon = true, IsExternalIcon = false, IconIndex = 0 });
                                        }
                                    }
                                }
                                catch
                                {
                                }
                            }

                            // Puts back the culture that was saved above. It always runs once the
                            // menu is built, because the building block swallows its own
                            // exceptions.
                            try
                            {
                                if (currentCulture != null)
                                {
                                    Thread.CurrentThread.CurrentCulture = currentCulture;
                                }
                                if (currentUiCulture != null)
                                {
                                    Thread.CurrentThread.CurrentUICulture = currentUiCulture;
                                }
                            }
                            catch
                            {
                            }

                            // ShowMenu is false when no item was added, for example when reading
                            // the first path threw. The client can then hide the menu.
                            var res = JsonConvert.SerializeObject(new ShellExtGetFileMenuResult()
                            {
                                MenuItems = mis.ToArray(),
                                ShowMenu = mis.Count > 0
                            });
                            try
                            {
                                await c.SendMessageAsync(res);
                            }
                            catch (TimeoutException)
                            {
                                // The restart is started and not awaited. Assigning it to a
                                // discard lets the handler go on without waiting for the pipe to
                                // come back.
                                var _ = PipeServer.RestartAsync("timeout");
                            }
                            catch (IOException)
                            {
                                var _ = PipeServer.RestartAsync("pipe broken");
                            }
                            catch (Exception e)
                            {
                                App.Current?.Logger?.LogError("Failed to send message via pipe!", e);
                            }
                        }
                        else if (procCommand("invokeCommand"))
                        {
                            // Takes the command token. The rest of s is then the JSON request that
                            // names the selected files.
                            var cmd = readToDelim(" ");
                            if (mainModel == null)
                            {
                                // With no main model, only the show and open commands act. Every
                                // other command is ignored without a reply.
                                if (cmd == "showUp" ||
                                    cmd == "openZenlavo")
                                {
                                    // The handler runs off the UI thread, so window activation is
                                    // queued to the application's dispatcher.
                                    App.Current?.Dispatcher?.BeginInvoke(activateWindow);
                                }
                            }
                            else
                            {
                                // Invoke requests use the same JSON shape as the menu request, and
                                // the first path is the target of every action.
                                var req = JsonConvert.DeserializeObject<ShellExtGetFileMenuRequest>(s);
                                var fileNames = req.FileNames;
                                var path = fileNames.First();
                                // On the WebDAV drive, tresor actions work by tresor name, taken
                                // from the path. Elsewhere they work on the local path after
                                // BackFixPath.
                                var inWebDav = WebDavUiHandler.IsAvailableOnDrivePath(path);
                                switch (cmd)
                                {
                                    case "shareTresor":
                                        // Each folder action first checks that the folder exists.
                                        // A missing path does nothing and sends no reply.
                                        if (Directory.Exists(path))
                                        {
                                            UserSessionLogger.Instance.LogLinkMetricAlways(ExtendedMetricsType.ExtendedMetrics_v5_ShareTresor_FromShellExtension, LinkMetricType.tresor);
                                            // GUI actions are queued at ApplicationIdle priority.
                                            // The window is activated both before and after the
                                            // action runs.
                                            mainModel.RunOnGui(() =>
                                            {
                                                activateWindow();

                                                if (inWebDav)
                                                {
                                                    // The tresor name is the second path segment. For
                                                    // "W:\Docs\sub" that is "Docs". A path with fewer
                                                    // than two segments gives null.
                                                    mainModel.ShowMembersForTresorName(getFirstDepthName(path));
                                                }
                                                else
                                                {
                                                    mainModel.ShowMembersForPath(MyPath.BackFixPath(path, true, false));
                                                }
                                                activateWindow();
                                            }, DispatcherPriority.ApplicationIdle);
                                        }
                                        break;
                                    // Shows the activity view, by tresor name on WebDAV and by
                                    // path otherwise. This is the only folder action here that
                                    // logs no metric.
                                    case "seeActivity":
                                        if (Directory.Exists(path))
                                        {
                                            mainModel.RunOnGui(() =>
                                            {
                                                activateWindow();

                                                if (inWebDav)
                                                {
                                                    mainModel.ShowActivitiesForTresorName(getFirstDepthName(path));
                                                }
                                                else
                                                {
                                                    mainModel.ShowActivitiesForPath(MyPath.BackFixPath(path, true, false));
                                                }
                                                activateWindow();
                                            }, DispatcherPriority.ApplicationIdle);
                                        }
                                        break;
                                    // Logs the same share-tresor metric that shareTresor logs,
                                    // then shares the folder, on WebDAV by its drive path as
                                    // given.
                                    case "getLinkFolder":
                                        if (Directory.Exists(path))
                                        {
                                            UserSessionLogger.Instance.LogLinkMetricAlways(ExtendedMetricsType.ExtendedMetrics_v5_ShareTresor_FromShellExtension, LinkMetricType.tresor);
                                            mainModel.RunOnGui(() =>
                                            {
                                                activateWindow();

                                                if (inWebDav)
                                                {
                                                    mainModel.ShareFolderInTresorFromWebDav(path);
                                                }
                                                else
                                                {
                                                    mainModel.ShareFolderInTresor(MyPath.BackFixPath(path, true, false));
                                                }
                                                activateWindow();
                                            }, DispatcherPriority.ApplicationIdle);
                                        }
                                        break;
                                    case "createTresor":
                                        if (Directory.Exists(path))
                                        {
                                            mainModel.RunOnGui(() =>
                                            {
                                                activateWindow();
                                                // The new tresor takes the folder's last path
                                                // segment as its name, and the folder as its local
                                                // path.
                                                mainModel.CreateTresor(MyPath.GetFileName(path, true), MyPath.BackFixPath(path, true, false));
                                                activateWindow();
                                            }, DispatcherPriority.ApplicationIdle);
                                        }
                                        break;
                                    case "getEncryptedLink":
                                        // Files and folders are both accepted here. If any
                                        // selected path exists neither as a file nor as a
                                        // directory, the whole action is dropped.
                                        if (fileNames.Any(x => !File.Exists(x) && !Directory.Exists(x)))
                                            break;
                                        // Returns a tresor id and a relative path. The default id
                                        // means the file is not in a synced tresor: then the
                                        // metrics are skipped, but sharing still happens below.
                                        var ret = await mainModel.IsFileInSyncedTresor(path);
                                        if (ret.Item1 != default(TresorId))
                                        {
                                            var linkCopied = false;
                                            try
                                            {
                                                // If the core can describe the relative path, the
                                                // metric is "link copied", marked as folder or file.
                                                // If the call fails or throws, the metric is "link
                                                // created" with one file.
                                                var resultGetRelPathInfo = await Core.Master.GetRelPathInfoAsync(ret.Item1, ret.Item2);

                                                if (!resultGetRelPathInfo.Error.IsError())
                                                {
                                                    UserSessionLogger.Helper.AddFlow(MetricsFlow.LiveLinkFlow, ExtendedMetricsType.LinkCopied, MetricsSource.ShellExtension, resultGetRelPathInfo.Result?.IsDirectory == true ? "folder" : "file");
                                                    linkCopied = true;
                                                }
                                            }
                                            catch
                                            {
                                            }
                                            if (!linkCopied)
                                            {
                                                UserSessionLogger.Helper.AddFlow(MetricsFlow.LiveLinkFlow, ExtendedMetricsType.LinkCreated, MetricsSource.ShellExtension, "");
                                                UserSessionLogger.Helper.UpdateProperty(MetricsFlow.LiveLinkFlow, "files", "1");
                                            }
                                        }

                                        // ShareFile runs whenever the existence check passed,
                                        // after the metrics. Unlike the other actions, it does not
                                        // activate the window.
                                        mainModel.RunOnGui(() =>
                                        {
                                            mainModel.ShareFile(path);
                                        }, DispatcherPriority.ApplicationIdle);
                                        break;
                                    case "seeVersions":
                                        if (File.Exists(path))
                                        {
                                            // The async lambda lets the path-based lookup be
                                            // awaited inside the GUI action, between the two
                                            // activations.
                                            mainModel.RunOnGui(async () =>
                                            {
                                                activateWindow();

                                                if (inWebDav)
                                                {
                                                    // On WebDAV the drive path is handed over as is.
                                                    // Elsewhere the file's local path is looked up
                                                    // asynchronously.
                                                    mainModel.ShowFileActivitiesForFileRelPath(path);
                                                }
                                                else
                                                {
                                                    await mainModel.ShowFileActivitiesForFilePath(path);
                                                }
                                                activateWindow();
                                            }, DispatcherPriority.ApplicationIdle);
                                        }
                                        break;
                                    // The three copy-path commands each log a metric whose type is
                                    // tresor, folder or file. They then copy on the GUI thread and
                                    // bring the window forward.
                                    case "zenlavoPathForTresor":
                                        if (Directory.Exists(path))
                                        {
                                            UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_ZenlavoPath_CopyPathClicked,
                                                new Dictionary<string, string> { { "type", "tresor" }, { "location", "shell_extension" } });

                                            mainModel.RunOnGui(() =>
                                            {
                                                mainModel.TresorsModel.CopyTresorPathLink(path);
                                                activateWindow();
                                            }, DispatcherPriority.ApplicationIdle);
                                        }
                                        break;
                                    case "zenlavoPathForFolder":
                                        if (Directory.Exists(path))
                                        {
                                            UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_ZenlavoPath_CopyPathClicked,
                                                new Dictionary<string, string> { { "type", "folder" }, { "location", "shell_extension" } });

                                            mainModel.RunOnGui(() =>
                                            {
                                                mainModel.TresorsModel.CopyFileOrFolderZenlavoPathLink(path);
                                                activateWindow();
                                            }, DispatcherPriority.ApplicationIdle);
                                        }
                                        break;
                                    // Unlike the folder variants, this command needs an existing
                                    // file, not a directory.
                                    case "zenlavoPathForFile":
                                        if (File.Exists(path))
                                        {
                                            UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_ZenlavoPath_CopyPathClicked,
                                                new Dictionary<string, string> { { "type", "file" }, { "location", "shell_extension" } });

                                            mainModel.RunOnGui(() =>
                                            {
                                                mainModel.TresorsModel.CopyFileOrFolderZenlavoPathLink(path);
                                                activateWindow();
                                            }, DispatcherPriority.ApplicationIdle);
                                        }
                                        break;
                                    // Opens the share view for the tresor folder, with the second
                                    // argument set to true.
                                    case "createLinkForTresor":
                                        if (Directory.Exists(path))
                                        {
                                            mainModel.RunOnGui(() =>
                                            {
                                                mainModel.TresorsModel.ShowShareForTresor(path, true);
                                                activateWindow();
                                            }, DispatcherPriority.ApplicationIdle);
                                        }
                                        break;
                                    // The menu built above never offers this command, but it is
                                    // still accepted when a client sends it.
                                    case "createTresorWithInvite":
                                        if (Directory.Exists(path))
                                        {
                                            mainModel.RunOnGui(() =>
                                            {
                                                mainModel.TresorsModel.CreateNewTresorFromLocal(path, true);
                                                activateWindow();
                                            }, DispatcherPriority.ApplicationIdle);
                                        }
                                        break;
                                    case "showUp":
                                    case "openZenlavo":
                                        // The activation itself is the whole action. It goes
                                        // through the main model's GUI queue instead of the
                                        // application dispatcher.
                                        mainModel.RunOnGui(activateWindow, DispatcherPriority.ApplicationIdle);
                                        break;
                                }
                            }
                        }
                    }
                    else if (procCommand("shellext v2 outlook"))
                    {
                        // Only the text after the v2 prefix is passed on. That branch answers
                        // user-info and link requests with fixed replies.
                        await trySendUnsupported(c, s, mainModel);
                    }
                    else if (procCommand("shellext v3 outlook"))
                    {
                        // The v3 work runs on the thread pool and is awaited, so handling this
                        // message finishes only when the command's own steps are done. The upload
                        // that prepare starts in the background is the one exception.
                        await Task.Run(async () =>
                        {
                            // Compared against the whole remaining text, ignoring case, so
                            // "getuserinfo" matches too. A reply is sent only when the main model,
                            // its user and the user's space state all exist. Otherwise the request
                            // is silently dropped.
                            if (s.Equals(getUserInfoCommand, StringComparison.InvariantCultureIgnoreCase))
                            {
                                UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_Outlook_UserInfoRequested);
                                if (mainModel != null)
                                {
                                    if (mainModel.CurrentUser != null && mainModel.CurrentUser != null && mainModel.CurrentUser.UserspaceState != null)
                                    {
                                        // The seconds values become whole days by a truncating
                                        // cast: 2592000 s gives 30 and 90000 s gives 1. The
                                        // maximum expiration is the user's maximum when the user
                                        // may change expiration days, and the default otherwise.
                                        // The default download limit is filled with the maximum
                                        // open limit.
                                        var ui = new UserInfo()
                                        {
                                            CanCreatePasswordProtected = mainModel.CurrentUser.UserspaceState.CanCreatePasswordProtectedLink,
                                            MaximumDownloadLimit = mainModel.CurrentUser.UserspaceState.MaximumLiveLinkOpenLimit,
                                            MaximumExpirationDays = (uint)TimeSpan.FromSeconds(mainModel.CurrentUser.UserspaceState.CanModifyExpirationTimeDays
                                                ? mainModel.CurrentUser.UserspaceState.MaximumLiveLinkExpirationTime
                                                : mainModel.CurrentUser.UserspaceState.DefaultLiveLinkExpirationTime).TotalDays,
                                            UserEmail = mainModel.UserLoginEmail,
                                            UserName = mainModel.CurrentUser.Name,
                                            UserType = mainModel.CurrentUser.UserspaceState.SubscriptionType.ToString(),
                                            DefaultExpirationDays = (uint)TimeSpan.FromSeconds(mainModel.CurrentUser.UserspaceState.DefaultLiveLinkExpirationTime).TotalDays,
                                            DefaultDownloadLimit = mainModel.CurrentUser.UserspaceState.MaximumLiveLinkOpenLimit,
                                            DefaultExpirationToggleState = mainModel.CurrentUser.UserspaceState.DefaultExpirationTimeToggleState,
                                            CanModifyExpirationDays = mainModel.CurrentUser.UserspaceState.CanModifyExpirationTimeDays,
                                            DefaultDownloadToggleState = mainModel.CurrentUser.UserspaceState.DefaultOpenLimitToggleState,
                                            CanChangeExpirationToggle = mainModel.CurrentUser.UserspaceState.CanModifyExpirationTimeToggle,
                                            CanChangeDownloadToggle = mainModel.CurrentUser.UserspaceState.CanModifyOpenLimitToggle,
                                            CanModifyOpenCount = mainModel.CurrentUser.UserspaceState.CanModifyOpenLimitNumber,
                                            CanTurnOnAccessLogs = mainModel.CurrentUser.UserspaceState.AvailableLiveLinkTrackingState.Contains(LiveLinkState.Types.TrackingState.Detailed),
                                            DefaultLiveLinkTrackingStateIsDetailed = mainModel.CurrentUser.UserspaceState.DefaultLiveLinkTrackingState == LiveLinkState.Types.TrackingState.Detailed
                                        };
                                        try
                                        {
                                            await c.SendMessageAsync(userInfoPrefix + ui.Serialize());
                                        }
                                        catch (TimeoutException)
                                        {
                                            var _ = PipeServer.RestartAsync("timeout");
                                        }
                                        catch (IOException)
                                        {
                                            var _ = PipeServer.RestartAsync("pipe broken");
                                        }
                                        catch (Exception e)
                                        {
                                            App.Current?.Logger?.Log("Failed to send outlook message via pipe!" + e);
                                        }
                                    }
                                }
                                return;
                            }

                            // The command token. What is left of s is its JSON payload.
                            var cmd = readToDelim(" ");

                            // Case-sensitive exact matching. An unknown token does nothing and
                            // sends no reply.
                            switch (cmd)
                            {
                                case prepareEncryptedLinkCommand:
                                    {
                                        // The reply always echoes the requested file name. It
                                        // reports success only when the main model says the user
                                        // is logged in, and otherwise carries the logged-out
                                        // texts.
                                        var linkRequest = JsonConvert.DeserializeObject<PrepareEncryptedLinkRequest>(s);
                                        PrepareEncryptedLinkResponse response;
                                        if (mainModel.LoggedIn)
                                        {
                                            response = new PrepareEncryptedLinkResponse
                                            {
                                                Success = true,
                                                ErrorMessage = "",
                                                ErrorTitle = "",
                                                FileName = linkRequest.FileName
                                            };
                                        }
                                        else
                                        {
                                            response = new PrepareEncryptedLinkResponse
                                            {
                                                Success = false,
                                                ErrorMessage = Properties.Resources.Outlook_LoggedOutDescription,
                                                ErrorTitle = Properties.Resources.Outlook_LoggedOutHeader,
                                                FileName = linkRequest.FileName
                                            };
                                        }
                                        try
                                        {
                                            await c.SendMessageAsync(prepareEncryptedLinkPrefix + response.Serialize());
                                        }
                                        catch (TimeoutException)
                                        {
                                            var _ = PipeServer.RestartAsync("timeout");
                                        }
                                        catch (IOException)
                                        {
                                            var _ = PipeServer.RestartAsync("pipe broken");
                                        }
                                        catch (Exception e)
                                        {
                                            App.Current?.Logger?.Log("Failed to send outlook message via pipe!" + e);
                                        }

                                        // The background upload starts only after a successful
                                        // prepare reply was attempted. On a logged-out failure,
                                        // nothing more happens.
                                        if (!response.Success)
                                            return;

                                        // Not awaited, so this handler returns while the upload
                                        // goes on. The client first gets progress messages and
                                        // then one status message, all on the same client
                                        // connection.
                                        Task.Run(async () =>
                                        {
                                            // errorSent makes sure the error reply and a normal
                                            // status are never both sent for one upload.
                                            UploadEncryptedLinkStatus status = null;
                                            var errorSent = false;
                                            try
                                            {
                                                // Each progress report is serialized and sent
                                                // straight away under the progress prefix.
                                                status = await mainModel.OutlookManager.PrepareShareFileSilent(linkRequest, async prog =>
                                                {
                                                    await c.SendMessageAsync(uploadProgressPrefix + prog.Serialize());
                                                });
                                            }
                                            catch
                                            {
                                                // When the upload throws, the failure goes out under
                                                // the status prefix, using the shape of a prepare
                                                // response with the generic error texts.
                                                var errorResponse = new PrepareEncryptedLinkResponse
                                                {
                                                    Success = false,
                                                    ErrorMessage = Properties.Resources.Outlook_UnknownErrorDescription,
                                                    ErrorTitle = Properties.Resources.Outlook_UnknownErrorHeader,
                                                    FileName = linkRequest.FileName
                                                };
                                                try
                                                {
                                                    await c.SendMessageAsync(uploadEncryptedLinkStatusPrefix + errorResponse.Serialize());
                                                }
                                                catch (TimeoutException)
                                                {
                                                    var _ = PipeServer.RestartAsync("timeout");
                                                }
                                                catch (IOException)
                                                {
                                                    var _ = PipeServer.RestartAsync("pipe broken");
                                                }
                                                catch (Exception e)
                                                {
                                                    App.Current?.Logger?.Log("Failed to send outlook message via pipe!" + e);
                                                }
                                                errorSent = true;
                                            }

                                            // A null status with no error produces no status
                                            // message at all.
                                            if (status != null && !errorSent)
                                            {
                                                try
                                                {
                                                    await c.SendMessageAsync(uploadEncryptedLinkStatusPrefix + status.Serialize());
                                                }
                                                catch (TimeoutException)
                                                {
                                                    var _ = PipeServer.RestartAsync("timeout");
                                                }
                                                catch (IOException)
                                                {
                                                    var _ = PipeServer.RestartAsync("pipe broken");
                                                }
                                                catch (Exception e)
                                                {
                                                    App.Current?.Logger?.Log("Failed to send outlook message via pipe!" + e);
                                                }
                                            }
                                        });
                                    }
                                    break;
                                case cancelRequestCommand:
                                    {
                                        // Passes the cancel request to the manager, then logs a
                                        // link-created metric with the result set to "cancel",
                                        // using the user's default tracking state.
                                        var cancelRequest = JsonConvert.DeserializeObject<CancelRequest>(s);
                                        await mainModel.OutlookManager.CancelShellShareFile(cancelRequest);

                                        var metrics = UserSessionLogger.Helper.GetDefaultProperties(ExtendedMetricsType.LinkCreated, MetricsSource.Outlook, "", mainModel.CurrentUser.UserspaceState.DefaultLiveLinkTrackingState.ToMetricString());
                                        metrics["files"] = "1";
                                        metrics["other_uploads"] = "yes";
                                        metrics["result"] = "cancel";
                                        UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.LinkCreated, metrics);
                                    }
                                    break;
                                case prepareAttachmentsToZenlavoCommand:
                                    // The temporary path is sent only when the user is logged in.
                                    // Otherwise the request gets no reply.
                                    if (mainModel.LoggedIn)
                                    {
                                        var tempPath = await CommonUtils.GetTempPath();
                                        try
                                        {
                                            await c.SendMessageAsync(prepareAttachmentsToZenlavoPrefix + new PrepareSaveAttachmentsResponse { TempPath = tempPath }.Serialize());
                                        }
                                        catch (TimeoutException)
                                        {
                                            var _ = PipeServer.RestartAsync("timeout");
                                        }
                                        catch (IOException)
                                        {
                                            var _ = PipeServer.RestartAsync("pipe broken");
                                        }
                                        catch (Exception e)
                                        {
                                            App.Current?.Logger?.Log("Failed to send outlook message via pipe!" + e);
                                        }
                                    }
                                    break;
                                case saveAttachmentsToZenlavoCommand:
                                    // Each temporary path in the request is written to the
                                    // console. No reply is sent.
                                    foreach (var tempPath in JsonConvert.DeserializeObject<SaveAttachmentsRequest>(s).TempPaths)
                                    {
                                        Console.WriteLine(tempPath);
                                    }
                                    break;
                                case createEncryptedLinkCommand:
                                    {
                                        // The metric properties are built before the login check,
                                        // so both the logged-out case and the logged-in case log a
                                        // link-created result.
                                        UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_Outlook_LinkCreate);

                                        var metrics = UserSessionLogger.Helper.GetDefaultProperties(ExtendedMetricsType.LinkCreated, MetricsSource.Outlook, "", mainModel.CurrentUser?.UserspaceState?.DefaultLiveLinkTrackingState.ToMetricString() ?? "");
                                        metrics["files"] = "1";
                                        metrics["other_uploads"] = "yes";

                                        var req = JsonConvert.DeserializeObject<CreateEncryptedLinkRequest>(s);

                                        // Each request field becomes a metric value.
                                        // ExpirationDays 0 gives "unlimited" and 7 gives "7", and
                                        // the download limit works the same way.
                                        metrics["password"] = string.IsNullOrEmpty(req.Password) ? "no" : "yes";
                                        metrics["expiration"] = req.ExpirationDays > 0 ? req.ExpirationDays.ToString() : "unlimited";
                                        metrics["open_limit"] = req.DownloadLimit > 0 ? req.DownloadLimit.ToString() : "unlimited";
                                        metrics["access_log"] = req.IsDetailedTracking ? "detailed" : "minimal";
                                        // The value is "yes" only when the request's tracking
                                        // differs from the user's default, for example a detailed
                                        // request against a minimal default. With no user state,
                                        // both comparisons are false and the value is "no".
                                        metrics["modified_access_log"] = ((req.IsDetailedTracking && mainModel.CurrentUser?.UserspaceState?.DefaultLiveLinkTrackingState == LiveLinkState.Types.TrackingState.Minimal) ||
                                            (!req.IsDetailedTracking && mainModel.CurrentUser?.UserspaceState?.DefaultLiveLinkTrackingState == LiveLinkState.Types.TrackingState.Detailed))
                                            ? "yes" : "no";

                                        // When logged out, a failure reply with the logged-out
                                        // texts goes out, and the metric records "failure".
                                        if (!mainModel.LoggedIn)
                                        {
                                            var r = new CreateEncryptedLinkResponse
                                            {
                                                Success = false,
                                                ErrorMessage = Properties.Resources.Outlook_LoggedOutDescription,
                                                ErrorTitle = Properties.Resources.Outlook_LoggedOutHeader,
                                                FileName = req.FileName
                                            };
                                            try
                                            {
                                                await c.SendMessageAsync(createEncryptedLinkPrefix + r.Serialize());
                                            }
                                            catch (TimeoutException)
                                            {
                                                var _ = PipeServer.RestartAsync("timeout");
                                            }
                                            catch (IOException)
                                            {
                                                var _ = PipeServer.RestartAsync("pipe broken");
                                            }
                                            catch (Exception e)
                                            {
                                                App.Current?.Logger?.Log("Failed to send outlook message via pipe!" + e);
                                            }
                                            metrics["result"] = "failure";
                                            UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.LinkCreated, metrics);
                                        }
                                        else
                                        {
                                            CreateEncryptedLinkResponse finishShareFileSilentResult = null;

                                            try
                                            {
                                                // Wait blocks this thread-pool thread until the link
                                                // is finished. A failure comes back wrapped in an
                                                // AggregateException, which is why the core error is
                                                // looked for in InnerException.
                                                var wr = mainModel.OutlookManager.FinishShareFileSilent(req);
                                                wr.Wait();
                                                finishShareFileSilentResult = wr.Result;
                                            }
                                            catch (Exception er)
                                            {
                                                try
                                                {
                                                    App.Current.Logger.LogError("Failed to finish share file silently!", er);

                                                    // A core exception adds its error code to a second
                                                    // log entry. Errors while logging are ignored, so
                                                    // the error reply below is still sent.
                                                    if (er.InnerException is CoreException)
                                                    {
                                                        App.Current.Logger.LogError("... because of an inner core exception: " + (er.InnerException as CoreException).Error.Code, er.InnerException as CoreException);
                                                    }
                                                }
                                                catch { }

                                                // Any failure to finish is reported with the generic
                                                // error texts and the requested file name.
                                                var r = new CreateEncryptedLinkResponse
                                                {
                                                    Success = false,
                                                    ErrorMessage = Properties.Resources.Outlook_UnknownErrorDescription,
                                                    ErrorTitle = Properties.Resources.Outlook_UnknownErrorHeader,
                                                    FileName = req.FileName
                                                };
                                                try
                                                {
                                                    await c.SendMessageAsync(createEncryptedLinkPrefix + r.Serialize());
                                                }
                                                catch (TimeoutException)
                                                {
                                                    var _ = PipeServer.RestartAsync("timeout");
                                                }
                                                catch (IOException)
                                                {
                                                    var _ = PipeServer.RestartAsync("pipe broken");
                                                }
                                                catch (Exception e)
                                                {
                                                    App.Current?.Logger?.Log("Failed to send outlook message via pipe!" + e);
                                                }
                                            }
                                            // The result is "success" only when a result came back
                                            // with Success set. A thrown failure leaves the result
                                            // null and counts as "failure".
                                            metrics["result"] = finishShareFileSilentResult?.Success == true ? "success" : "failure";
                                            UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.LinkCreated, metrics);

                                            // A result that came back is sent as is, even when its
                                            // Success is false. Only the thrown case produces the
                                            // generic error reply above.
                                            if (finishShareFileSilentResult != null)
                                            {
                                                try
                                                {
                                                    await c.SendMessageAsync(createEncryptedLinkPrefix + finishShareFileSilentResult.Serialize());
                                                }
                                                catch (TimeoutException)
                                                {
                                                    var _ = PipeServer.RestartAsync("timeout");
                                                }
                                                catch (IOException)
                                                {
                                                    var _ = PipeServer.RestartAsync("pipe broken");
                                                }
                                                catch (Exception e)
                                                {
                                                    App.Current?.Logger?.Log("Failed to send outlook message via pipe!" + e);
                                                }
                                            }
                                        }
                                    }
                                    break;
                                case getVersionInfoCommand:
                                    {
                                        // Replies with the add-in version message under the
                                        // version prefix.
                                        var versionInfo = OutlookHelpers.GetOutlookAddinVersionMessage();
                                        try
                                        {
                                            await c.SendMessageAsync(versionInfoPrefix + versionInfo.Serialize());
                                        }
                                        catch (TimeoutException)
                                        {
                                            var _ = PipeServer.RestartAsync("timeout");
                                        }
                                        catch (IOException)
                                        {
                                            var _ = PipeServer.RestartAsync("pipe broken");
                                        }
                                        catch (Exception e)
                                        {
                                            App.Current?.Logger?.Log("Failed to send outlook message via pipe!" + e);
                                        }
                                    }
                                    break;
                                case startInstallerCommand:
                                    // Starts the plug-in installer through the main model and
                                    // sends no reply.
                                    mainModel.InstallOutlookPlugin();
                                    break;
                            }
                        });
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception left over from parsing, deserializing or the actions ends here. It
                // is logged, and the client gets no reply.
                App.Current?.Logger?.LogError("Critical: unhandled exception in shell extension message receive.", e);
            }
        }

        /// <summary>
        /// Answers v2 clients by case-insensitive substring tests. Anything that mentions
        /// "userinfo" gets user info at most once per instance. Anything else that mentions "link"
        /// gets an unsupported error. Other text gets nothing. The user-info test runs first, so a
        /// message that contains both words is treated as a user-info request.
        /// </summary>
        private async Task trySendUnsupported(NamedPipeServer.Client client, string command, MainModel mainModel)
        {
            try
            {
                if (command.ToLower().Contains("userinfo"))
                {
                    // The flag is shared by all clients, so only the first v2 user-info request
                    // ever gets an answer.
                    if (uisent)
                        return;
                    // This differs from the v3 reply. The maximum expiration is always the user's
                    // maximum, and the default expiration is that maximum capped at 30 days: a
                    // 90-day maximum gives 30 and a 7-day maximum gives 7. A null main model, user
                    // or space state throws here, and the outer catch only logs it.
                    var ui = new UserInfo()
                    {
                        CanCreatePasswordProtected = mainModel.CurrentUser.UserspaceState.CanCreatePasswordProtectedLink,
                        MaximumDownloadLimit = mainModel.CurrentUser.UserspaceState.MaximumLiveLinkOpenLimit,
                        MaximumExpirationDays = (uint)TimeSpan.FromSeconds(mainModel.CurrentUser.UserspaceState.MaximumLiveLinkExpirationTime).TotalDays,
                        UserEmail = mainModel.UserLoginEmail,
                        UserName = mainModel.CurrentUser.Name,
                        UserType = mainModel.CurrentUser.UserspaceState.SubscriptionType.ToString(),
                        DefaultExpirationDays = Math.Min(30u, (uint)TimeSpan.FromSeconds(mainModel.CurrentUser.UserspaceState.MaximumLiveLinkExpirationTime).TotalDays),
                        DefaultDownloadLimit = mainModel.CurrentUser.UserspaceState.MaximumLiveLinkOpenLimit,
                        DefaultExpirationToggleState = mainModel.CurrentUser.UserspaceState.DefaultExpirationTimeToggleState,
                        CanModifyExpirationDays = mainModel.CurrentUser.UserspaceState.CanModifyExpirationTimeDays,
                        DefaultDownloadToggleState = mainModel.CurrentUser.UserspaceState.DefaultOpenLimitToggleState,
                        CanChangeExpirationToggle = mainModel.CurrentUser.UserspaceState.CanModifyExpirationTimeToggle,
                        CanChangeDownloadToggle = mainModel.CurrentUser.UserspaceState.CanModifyOpenLimitToggle,
                        CanModifyOpenCount = mainModel.CurrentUser.UserspaceState.CanModifyOpenLimitNumber,
                        CanTurnOnAccessLogs = mainModel.CurrentUser.UserspaceState.AvailableLiveLinkTrackingState.Contains(LiveLinkState.Types.TrackingState.Detailed),
                        DefaultLiveLinkTrackingStateIsDetailed = mainModel.CurrentUser.UserspaceState.DefaultLiveLinkTrackingState == LiveLinkState.Types.TrackingState.Detailed
                    }.Serialize();

                    try
                    {
                        await client.SendMessageAsync(userInfoPrefix + ui);
                    }
                    catch (Exception e)
                    {
                        App.Current?.Logger?.Log("Failed to send outlook message via pipe!" + e);
                    }
                    // Set after the send attempt whether or not the send worked, so a failed reply
                    // is not sent again.
                    uisent = true;
                }
                else if (command.ToLower().Contains("link"))
                {
                    // No file name is set, and the reply goes under the "encryptedLinkPrepare "
                    // keyword, which has no matching constant.
                    GetEncryptedLinkResponse response = new GetEncryptedLinkResponse
                    {
                        Success = false,
                        ErrorMessage = Properties.Resources.Outlook_UnsupportedDescription,
                        ErrorTitle = Properties.Resources.Outlook_UnsupportedHeader
                    };
                    await client.SendMessageAsync("encryptedLinkPrepare " + response.Serialize());
                }
            }
            catch (TimeoutException)
            {
                // Only a timeout triggers a restart here. An IOException falls through to the
                // general catch and is only logged.
                var _ = PipeServer.RestartAsync("unknown");
            }
            catch (Exception e)
            {
                App.Current?.Logger?.Log("Failed to send outlook message via pipe!" + e);
            }
        }

        /// <summary>
        /// Reports whether the path is a tresor's own top folder. On the WebDAV drive, the last
        /// segment must name a tresor and the path may have at most two segments. For example
        /// "W:\Docs" splits into "W:" and "Docs". For synced tresors, the normalized path must
        /// equal a tresor's normalized sync path, and sync must be on.
        /// </summary>
        bool isSameTresorDir(MainModel mainModel, string relPath)
        {
            //WEBDAV
            if (WebDavUiHandler.IsAvailableOnDrivePath(relPath) &&
                mainModel.CurrentUser.Tresors.Any(x => x.Value != null && x.Value.Name == MyPath.GetFileName(relPath, true)) && isOneDepth(relPath))
                return true;

            if (mainModel.CurrentUser.Tresors.Any(x => x.Value != null && x.Value.SyncIsOn() && MyPath.BackFixPath(relPath, true, false) == MyPath.BackFixPath(x.Value.SyncPathNonUnc(), true, false)))
                return true;
            return false;
        }

        /// <summary>
        /// Any path on the WebDAV drive counts as inside a tresor. Otherwise some tresor with sync
        /// on must have a sync path that hosts the path, as CommonUtils decides.
        /// </summary>
        bool isInTresorDir(MainModel mainModel, string relPath)
        {
            if (WebDavUiHandler.IsAvailableOnDrivePath(relPath))
                return true;

            if (mainModel.CurrentUser.Tresors.Any(x => x.Value != null && x.Value.SyncIsOn() && CommonUtils.IsHostDirForFullPaths(x.Value.SyncPathNonUnc(), relPath, false)))
                return true;
            return false;
        }

        /// <summary>
        /// The check is made on the file's parent folder. Any WebDAV drive path counts. Otherwise
        /// the parent must start with a synced tresor's sync path as a raw, case-sensitive string
        /// prefix.
        /// </summary>
        bool isInTresorFile(MainModel mainModel, string origFilePath)
        {
            var filePath = MyPath.GetDirectoryName(origFilePath, true);
            if (WebDavUiHandler.IsAvailableOnDrivePath(filePath))
                return true;

            if (mainModel.CurrentUser.Tresors.Any(x => x.Value != null && x.Value.SyncIsOn() && filePath.StartsWith(x.Value.SyncPathNonUnc())))
            {
                var tresor = mainModel.CurrentUser.Tresors.First(x => x.Value != null && x.Value.SyncIsOn() && filePath.StartsWith(x.Value.SyncPathNonUnc()));
                return true;
            }
            return false;
        }

        /// <summary>
        /// Slashes are turned into backslashes and empty segments are dropped before counting.
        /// "W:\" gives 1 segment and "W:\Docs" gives 2, so both count as one depth. "W:\Docs\a"
        /// gives 3 and does not.
        /// </summary>
        bool isOneDepth(string relPath)
        {
            relPath = relPath.Replace('/', '\\');
            if (relPath.Split(new[] { '\\' }, StringSplitOptions.RemoveEmptyEntries).Length <= 2)
                return true;

            return false;
        }

        /// <summary>
        /// Returns the second non-empty segment, which is the first one under the drive.
        /// "W:\Docs\a\b.txt" gives "Docs". A path with fewer than two segments, such as "W:", gives
        /// null.
        /// </summary>
        string getFirstDepthName(string relPath)
        {
            relPath = relPath.Replace('/', '\\');
            var arr = relPath.Split(new[] { '\\' }, StringSplitOptions.RemoveEmptyEntries);
            if (arr.Length < 2) return null;

            return arr[1];
        }

        /// <summary>
        /// Returns at once, and the parsing and opening run as a long-running background process.
        /// After the scheme prefix the text is either a container id, then an escaped tresor name,
        /// then a relative path, or an escaped tresor name followed by a relative path. All are
        /// separated by '/'. Only a lookup that fails on the container id and on the name shows a
        /// warning dialog.
        /// </summary>
        public void HandleProtocolMessage(string message)
        {
            AsyncExtension.CallALongRunningProcess(async () =>
            {
                if (message.StartsWith("zenlavo://"))
                {
                    // Cuts off the scheme and any spaces after it. Text without the prefix is
                    // ignored.
                    message = message.Substring("zenlavo://".Length).TrimStart(' ');
                }
                else
                    return;

                // Splits on '/' only. For example "abc123/My%20Docs/sub/f.txt" gives "abc123",
                // "My%20Docs", "sub" and "f.txt".
                var fragments = message.Split(new[] { '/' });
                if (fragments.Length == 0)
                {
                    UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_ZenlavoPath_OpenPathInvalidFormat);
                    await App.Current.Logger.LogError("Number of fragments in zenlavo path is 0");
                    return;
                }

                Action activateWindow = () =>
                {
                    App.Current?.MainWindow?.ShowWindow();
                    App.Current?.MainWindow?.Activate();
                };

                // With no main model, the path is dropped without any message.
                var mainModel = Windows.WindowsSwitcher.GetMainModel();
                Func<bool> isModelAvailable = () => { return mainModel != null; };
                var firstFragment = fragments[0];
                string containerId = null;
                string tresorName = null;
                string secondFragment = null;

                if (!isModelAvailable())
                    return;

                // The first fragment is tried as a container id, then as an unescaped tresor name.
                // With a container id, the second fragment, if there is one, supplies the tresor
                // name.
                if (mainModel.TresorsModel.HasTresorWithContainerId(firstFragment))
                {
                    containerId = firstFragment;
                    if (fragments.Length > 1)
                    {
                        secondFragment = fragments[1];
                        tresorName = Uri.UnescapeDataString(fragments[1]);
                    }
                }
                else if (mainModel.TresorsModel.HasTresorWithTresorName(Uri.UnescapeDataString(firstFragment)))
                {
                    // secondFragment keeps the raw, still-escaped text, because its length is what
                    // is cut from the message below.
                    secondFragment = firstFragment;
                    tresorName = Uri.UnescapeDataString(firstFragment);
                }
                else
                {
                    // When neither lookup matched, the name in the warning is the unescaped second
                    // fragment, or the raw first fragment if there is only one.
                    if (fragments.Length > 1)
                        tresorName = Uri.UnescapeDataString(fragments[1]);
                    else
                        tresorName = fragments[0];

                    UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_ZenlavoPath_OpenPathNoTresor);
                    mainModel.RunOnGui(() =>
                    {
                        // Smart.Format puts the tresor name into the resource text. The window is
                        // then raised so the dialog is seen.
                        MessageBoxShows.ShowUnknownErrorDialog(Smart.Format(Properties.Resources.ZenlavoPath_TresorNotFound, tresorName), Properties.Resources.MessageBox_OK,
                            ViewModel.MessageBoxIconTypes.Warning, false, Properties.Resources.ZenlavoPath_TresorNotFoundDesc);
                        App.Current.MainWindow.ShowWindow();
                        App.Current.MainWindow.Activate();
                    }, DispatcherPriority.ApplicationIdle);
                    await App.Current.Logger.LogError("No tresor with this container id or tresor name");
                    return;
                }

                var relPath = string.Empty;
                try
                {
                    // The relative path is what follows the container id, its slash, the name
                    // fragment and one more slash. For "abc123/My%20Docs/sub/f.txt", IndexOf gives
                    // 7, and 7+9 is not the length 26, so toCut is 1. The cut index is then 7+10 =
                    // 17, which gives "sub/f.txt". For "abc123/My%20Docs", 7+9 equals the length
                    // 16, so toCut is 0 and relPath is empty.
                    int toCut = 1;
                    if (secondFragment != null)
                    {
                        toCut = message.IndexOf(secondFragment, StringComparison.InvariantCulture) + secondFragment.Length == message.Length ? 0 : 1;
                    }

                    var cutIndex = (containerId?.Length + 1 ?? 0) + ((secondFragment != null ? secondFragment.Length + toCut : 0));
                    // With a container id and no name, "abc123" gives a cut index of 7, one past
                    // the length of 6. The clamp turns that into an empty relative path instead of
                    // an exception.
                    if (cutIndex > message.Length) cutIndex = message.Length;
                    relPath = message.Substring(cutIndex);
                }
                catch (Exception e)
                {
                    await App.Current.Logger.LogError("Failed to extract relPath from zenlavo path", e);
                }

                if (!isModelAvailable())
                    return;

                // Opens the path on the GUI thread, by container id when one was found and by
                // tresor name otherwise. The relative path is unescaped first. A null result means
                // the path does not exist, and only a metric is logged.
                mainModel.RunOnGui(async () =>
                {
                    activateWindow();

                    LinkTypes? isValidLink = null;

                    if (containerId != null)
                    {
                        isValidLink = await mainModel.TresorsModel.OpenZenlavoPathWithContainerId(containerId, Uri.UnescapeDataString(relPath));
                    }
                    else
                    {
                        isValidLink = await mainModel.TresorsModel.OpenZenlavoPath(tresorName, Uri.UnescapeDataString(relPath), "");
                    }

                    if (isValidLink == null)
                    {
                        UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_ZenlavoPath_OpenPathNotExisting);
                        return;
                    }

                    string linkResult = null;
                    if (isValidLink != null)
                    {
                        // The link type decides the metric label. A type other than file, folder
                        // or tresor logs no open-path metric.
                        switch (isValidLink.GetValueOrDefault())
                        {
                            case LinkTypes.FileLink:
                                linkResult = "file";
                                break;
                            case LinkTypes.FolderLink:
                                linkResult = "folder";
                                break;
                            case LinkTypes.TresorLink:
                                linkResult = "tresor";
                                break;
                        }
                    }

                    if (!string.IsNullOrEmpty(linkResult))
                    {
                        UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_ZenlavoPath_OpenPath, new Dictionary<string, string> { { "type", linkResult } });
                    }
                }, DispatcherPriority.ApplicationIdle);
            });
        }

        /// <summary>
        /// After this the handler gets no more messages from the server. The server itself is not
        /// stopped here. Only this instance's reference to it is cleared.
        /// </summary>
        public void Destroy()
        {
            PipeServer.TextReceivedAsync -= textReceived;
            PipeServer = null;
        }

        /// <summary>
        /// Subscribes textReceived to the server's event. A failure is logged and not rethrown, so
        /// the constructor never fails here.
        /// </summary>
        private void init()
        {
            try
            {
                PipeServer.TextReceivedAsync += textReceived;
            }
            catch (Exception e)
            {
                App.Current?.Logger?.LogError("Critical: unhandled exception in shell extension message receive.", e);
            }
        }

        /// <summary>
        /// Returns the first entry of the commands table found anywhere in s, in table order, or
        /// "unknown command" when none appears. The result is used only for logging.
        /// </summary>
        string getcommand(string s)
        {
            for (int i = 0; i < commands.Length; i++)
            {
                if (s.Contains(commands[i]))
                {
                    return commands[i];
                }
            }

            return "unknown command";
        }

        #endregion
    }
}
