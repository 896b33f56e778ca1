/*
 * Runs a named-pipe channel for the Outlook add-in. Each incoming text message is split into a
 * command word and a JSON payload, sent to a handler, and answered on the same client with a reply
 * that starts with a response prefix. Handlers call the core service to prepare, create, modify
 * and look up encrypted links, to create, decode and delete encrypted emails, and to record
 * metrics. Link work takes two steps that share state: prepare stores the new link id under the
 * request's path list in shellRequestRelPathsAndIds2, and later create or modify requests look
 * that id up by an equal path list. Every send turns a timeout or IOException into a pipe restart
 * and logs any other failure.
 */
using ACP;
using GalaSoft.MvvmLight.Ioc;

using Hardcodet.Wpf.TaskbarNotification;
using LottieSharp;
using Newtonsoft.Json;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices.ComTypes;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Threading;
using Zenlavo.AsyncApi.Enums;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using Win32;
using WinGuiV5.Utilities.AsyncApiExtensions;
using WinGuiV5.NamedPipe;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.EqualityComparers;
using WinGuiV5.Outlook;
using WinGuiV5.ShellCommunicator;
using WinGuiV5.ViewModel;
using Env = WinGuiV5.Properties.GlobalConstants.Env;
using WinFormsApplication = System.Windows.Forms.Application;
using WinGuiV5.Services.Share;
using WinGuiV5.Utilities.CollectionExtensions;
using WinGuiV5.View.Dialog.EncryptedLinkInfo;
using Zenlavo.AsyncApi.Messages.CreateEncryptedEmail.Types;
using WinGuiV5.Model;
using Microsoft.Win32;
using Application = System.Windows.Application;
using System.IO;
using WinGuiV5.UI.Modal.LinkDeliveryOptions;
using WinGuiV5.Properties;
using System.Reactive.Linq;
using System.Reactive.Subjects;

namespace WinGuiV5.Services.Communication
{
    /// <summary>
    /// One instance handles messages from every pipe client. Its changing state is the
    /// path-list-to-link-id map, the once-only flag for unsupported add-ins and the time of the
    /// last user-info metric.
    /// </summary>
    public class OutlookService : IOutlookService
    {
        private readonly ICoreService _coreService;
        private readonly ILoginService _loginService;
        private readonly ITransferService _transferService;
        private readonly ILiveLinkService _liveLinkService;
        private readonly IWindowService _windowService;

        public OutlookService(ICoreService coreService, ILoginService loginService, ITransferService transferService, ILiveLinkService liveLinkService, IWindowService windowService)
        {
            _coreService = coreService;
            _loginService = loginService;
            _transferService = transferService;
            _liveLinkService = liveLinkService;
            _windowService = windowService;
        }

        #region Commands

        #region Global

        /// <summary>
        /// Initialize has to run before any send can fail, because every send-failure handler calls
        /// Restart on this field.
        /// </summary>
        NamedPipeServer pipeServer;

        public void Initialize(NamedPipeServer namedPipeServer)
        {
            pipeServer = namedPipeServer;
        }

        /// <summary>
        /// Allows only one user-info reply to unsupported add-ins per service instance. Nothing
        /// here resets it, so later such requests get no reply.
        /// </summary>
        bool didSendUserInfoToUnsupportedAlready = false;

        /// <summary>
        /// Command words are the text before the first space of a message, and the switch in
        /// HandleMessageAsync matches them case-sensitively.
        /// </summary>
        private const string GetUserInfoCommand = "getUserInfo";

        #endregion

        #region Get user info

        /// <summary>
        /// Reply prefixes end with a space so the receiver can split a reply the same way
        /// GetCommand and GetRequest split a request: prefix word, space, JSON.
        /// </summary>
        private const string UserInfoPrefix = "userInfo ";

        #endregion

        #region Prepare encrypted link request

        /// <summary>
        /// A prepare request gets one prepareEncryptedLinkResponse at once, then any number of
        /// uploadProgress messages, then one uploadEncryptedLinkStatus message, all on the same
        /// client.
        /// </summary>
        private const string PrepareEncryptedLinkCommand = "prepareEncryptedLinkRequest";
        private const string PrepareEncryptedLinkPrefix = "prepareEncryptedLinkResponse ";
        private const string UploadProgressPrefix = "uploadProgress ";
        private const string UploadEncryptedLinkStatusPrefix = "uploadEncryptedLinkStatus ";
        /// <summary>
        /// Handled by CancelRequestAsync, which records a metric and sends no reply.
        /// </summary>
        private const string CancelRequestCommand = "cancelRequest";

        #endregion

        #region Save attachments to Zenlavo request
        /// <summary>
        /// The prepare step answers with a temporary folder path, and the save step receives the
        /// paths of files placed there.
        /// </summary>
        private const string PrepareAttachmentsToZenlavoCommand = "prepareAttachmentsToZenlavoRequest";
        private const string PrepareAttachmentsToZenlavoPrefix = "prepareAttachmentsToZenlavoResponse ";
        private const string SaveAttachmentsToZenlavoCommand = "saveAttachmentsToZenlavoRequest";
        #endregion

        #region Create link

        /// <summary>
        /// A create request finishes a link prepared earlier. Its FsPaths must equal the prepare
        /// request's list, because that list is the key into shellRequestRelPathsAndIds2.
        /// </summary>
        private const string CreateEncryptedLinkCommand = "createEncryptedLinkRequest";
        private const string CreateEncryptedLinkPrefix = "createEncryptedLinkResponse ";

        #endregion

        #region Create encrypted email

        /// <summary>
        /// A createEncryptedEmailRequest with a JSON payload arrives here. The same request type
        /// can also arrive as a whole JSON message through HandleMessage.
        /// </summary>
        private const string createEncryptedEmailCommand = "createEncryptedEmailRequest";
        private const string createEncryptedEmailPrefix = "createEncryptedEmailResponse ";

        #endregion

        #region Get existing link

        /// <summary>
        /// Answered with the details of an existing link for one path.
        /// </summary>
        private const string GetExistingLinkCommand = "getExistingLinkRequest";
        private const string GetExistingLinkPrefix = "getExistingLinkResponse ";

        #endregion

        #region Modify link

        /// <summary>
        /// Uses the same payload type as create and finds the link id the same way.
        /// </summary>
        private const string ModifyLinkCommand = "modifyLinkRequest";
        private const string ModifyLinkPrefix = "modifyLinkResponse ";

        #endregion

        #region Get version info

        private const string GetVersionInfoCommand = "getVersionInfo";
        private const string VersionInfoPrefix = "versionInfo ";

        #endregion

        #region Start installer

        /// <summary>
        /// HandleMessageAsync recognises this command but takes no action and sends no reply for
        /// it.
        /// </summary>
        private const string StartInstallerCommand = "startInstaller";

        #endregion

        #endregion

        #region Private properties

        /// <summary>
        /// Starts at DateTime.MinValue so the first user-info request always records its metric.
        /// </summary>
        private DateTime _lastTimeLogged = DateTime.MinValue;
        /// <summary>
        /// Maps a request's path list to the link id produced when that list was prepared. Keys are
        /// compared with StringListItemsEqualityComparer, not by list reference, so a create or
        /// modify request carrying a newly deserialized list can find the entry. Called through the
        /// IDictionary interface, Add throws when the key already exists, so writers check
        /// ContainsKey first or use the indexer.
        /// </summary>
        private readonly IDictionary<List<string>, Id> shellRequestRelPathsAndIds2 = new ConcurrentDictionary<List<string>, Id>(new StringListItemsEqualityComparer());

        #endregion

        #region Public API

        /// <summary>
        /// Routes one pipe message. Known command words go to their handler with the text after the
        /// first space as the payload. Anything whose first word matches no command is parsed as a
        /// typed JSON request by HandleMessage. Each handler is awaited, so a prepare request keeps
        /// this call pending until its upload ends.
        /// </summary>
        public async Task HandleMessageAsync(NamedPipeServer.Client c, string message)
        {
            var command = GetCommand(message);
            var request = GetRequest(message);
            switch (command)
            {
                case GetUserInfoCommand:
                    await SendUserInfoAsync(c);
                    break;
                case PrepareEncryptedLinkCommand:
                    await PrepareLinkAsync(c, request);
                    break;
                case CancelRequestCommand:
                    await CancelRequestAsync(request);
                    break;
                case PrepareAttachmentsToZenlavoCommand:
                    await PrepareAttachmentsAsync(c);
                    break;
                case SaveAttachmentsToZenlavoCommand:
                    // Runs synchronously, only reads the payload and sends nothing back.
                    SaveAttachments(request);
                    break;
                case CreateEncryptedLinkCommand:
                    await CreateLinkAsync(c, request);
                    break;
                case createEncryptedEmailCommand:
                    await CreateEncryptedEmailAsync(c, request);
                    break;
                case GetExistingLinkCommand:
                    await GetExistingLinkAsync(c, request);
                    break;
                case ModifyLinkCommand:
                    await ModifyLinkAsync(c, request);
                    break;
                case GetVersionInfoCommand:
                    await SendVersionInfoAsync(c);
                    break;
                case StartInstallerCommand:
                    break;
                default:
                    // Passes the whole message, not just the payload, because typed requests carry
                    // their type inside the JSON.
                    await HandleMessage(c, message);
                    break;
            }
        }

        /// <summary>
        /// Answers add-ins this build does not support by matching lower-cased substrings. A
        /// message mentioning userinfo gets the user info once per instance, one mentioning link
        /// gets a not-supported error, and anything else gets nothing. The userinfo check runs
        /// first, so a message containing both words takes the user-info path.
        /// </summary>
        public async Task HandleUnsupportedAsync(NamedPipeServer.Client client, string message)
        {
            try
            {
                if (message.ToLower().Contains("userinfo"))
                {
                    if (didSendUserInfoToUnsupportedAlready)
                        return;
                    // Set before sending, so a failed send still counts as the one reply.
                    didSendUserInfoToUnsupportedAlready = true;
                    var userInfo = _coreService.Cache.UserspaceState.ToUserInfo();

                    try
                    {
                        // Failures of this send are only logged. The inner catch also takes
                        // timeouts, so this branch never restarts the pipe.
                        await MessageStreamImplementation.SendMessageAsync(client, UserInfoPrefix + userInfo.Serialize());
                    }
                    catch (Exception exception)
                    {
                        App.Current?.Logger?.LogAsync("Failed to send outlook message via pipe!" + exception);
                    }

                    return;
                }

                if (message.ToLower().Contains("link"))
                {
                    // The reply reuses the get-link response shape with only the failure and error
                    // fields filled in.
                    var notSupported = new GetEncryptedLinkResponse
                    {
                        Success = false,
                        ErrorMessage = Resources.Outlook_UnsupportedDescription,
                        ErrorTitle = Resources.Outlook_UnsupportedHeader
                    };
                    await MessageStreamImplementation.SendMessageAsync(client, "encryptedLinkPrepare " + notSupported.Serialize());
                    return;
                }
            }
            catch (TimeoutException)
            {
                // A timeout here can only come from the link reply, and it restarts the pipe with
                // the reason unknown.
                pipeServer.Restart("unknown");
            }
            catch (Exception exception)
            {
                App.Current?.Logger?.LogAsync($"Failed to send outlook message via pipe!" + exception);
            }
        }

        #endregion

        #region API methods

        /// <summary>
        /// Records the request metric at most once an hour, then replies with the current userspace
        /// state converted to user info.
        /// </summary>
        private async Task SendUserInfoAsync(NamedPipeServer.Client c)
        {
            LogUserInfoRequestIfNeeded();

            try
            {
                var userInfo = _coreService.Cache.UserspaceState.ToUserInfo();
                await MessageStreamImplementation.SendMessageAsync(c, UserInfoPrefix + userInfo.Serialize());
            }
            catch (TimeoutException)
            {
                pipeServer.Restart("timeout");
            }
            catch (IOException)
            {
                pipeServer.Restart("pipe broken");
            }
            catch (Exception exception)
            {
                App.Current?.Logger?.LogAsync("Failed to send outlook message via pipe!", exception, Zenlavo.AsyncApi.Messages.Log.Types.Severity.Error);
            }
        }

        /// <summary>
        /// Shows the main window and starts the create-link flow for the first path only, on the
        /// GUI thread at ApplicationIdle priority. It is fire-and-forget, so the caller sends its
        /// pipe reply without waiting for the dialog. A null or empty path list does nothing.
        /// </summary>
        private void OpenCreateLinkDialog(ShellCommunicator.PrepareEncryptedLinkRequest linkRequest)
        {
            if (linkRequest.FsPaths == null || linkRequest.FsPaths.Count == 0)
            {
                return;
            }

            TaskUtilities.FireAndForgetSafeAsync(DispatcherExtensions.RunOnGuiAsync<Task>(async () =>
            {
                _windowService.ShowAndActivate();

                await _liveLinkService.CreateLiveLinkAsync(linkRequest.FsPaths[0], MetricsSource.Outlook);
            }, DispatcherPriority.ApplicationIdle), null);
        }

        /// <summary>
        /// Answers a prepare request in two phases. First it checks policy and login: Restricted
        /// sharing fails and opens the create-link dialog, a logged-in user gets success, and
        /// otherwise the reply is a logged-out error. That reply is sent at once. Only after
        /// success does it upload or register the paths on a pool thread, sending progress and then
        /// one final status message.
        /// </summary>
        private async Task PrepareLinkAsync(NamedPipeServer.Client c, string request)
        {
            var linkRequest = JsonConvert.DeserializeObject<ShellCommunicator.PrepareEncryptedLinkRequest>(request);
            ShellCommunicator.PrepareEncryptedLinkResponse response;

            // Restricted is checked before login, so a logged-out user under a restricted policy
            // is sent to the dialog rather than told to log in.
            if (_coreService.Cache.UserspaceState.LiveLinkSharingPolicy == UserspaceState.Types.SharingPolicy.Restricted)
            {
                response = new ShellCommunicator.PrepareEncryptedLinkResponse
                {
                    Success = false,
                    FsPaths = linkRequest.FsPaths
                };
                // The dialog is only scheduled here, so the failure reply below goes out without
                // waiting for it.
                OpenCreateLinkDialog(linkRequest);
            }
            else if (_loginService.IsLoggedIn)
            {
                response = new ShellCommunicator.PrepareEncryptedLinkResponse
                {
                    Success = true,
                    FsPaths = linkRequest.FsPaths
                };
            }
            else
            {
                response = new ShellCommunicator.PrepareEncryptedLinkResponse
                {
                    Success = false,
                    ErrorMessage = Resources.Outlook_LoggedOutDescription,
                    ErrorTitle = Resources.Outlook_LoggedOutHeader,
                    FsPaths = linkRequest.FsPaths
                };
            }
            try
            {
                await MessageStreamImplementation.SendMessageAsync(c, PrepareEncryptedLinkPrefix + response.Serialize());
            }
            catch (TimeoutException)
            {
                pipeServer.Restart("timeout");
            }
            catch (IOException)
            {
                pipeServer.Restart("pipe broken");
            }
            catch (Exception exception)
            {
                App.Current?.Logger?.LogAsync("Failed to send outlook message via pipe!", exception, Zenlavo.AsyncApi.Messages.Log.Types.Severity.Error);
            }

            // A failed first reply ends the request, and no status message follows.
            if (!response.Success)
            {
                return;
            }

            // Awaiting Task.Run keeps this handler, and so HandleMessageAsync, pending until the
            // upload and its final status send are done.
            await Task.Run(async () =>
            {
                UploadEncryptedLinkStatus? status = null;
                bool errorSent = false;
                try
                {
                    // The progress callback is an async lambda used as an Action, so the reporter
                    // does not wait for each send. A send may overlap with the next report or with
                    // the final status.
                    status = await PrepareShareFileSilentAsync(linkRequest, async prog =>
                    {
                        await TrySendAsync(c, UploadProgressPrefix + prog.Serialize());
                    });
                }
                catch
                {
                    // If preparing throws, the client gets a failure under the status prefix.
                    // errorSent then stops the success path below from sending a second status.
                    var failed = new ShellCommunicator.PrepareEncryptedLinkResponse
                    {
                        Success = false,
                        ErrorMessage = Resources.Outlook_UnknownErrorDescription,
                        ErrorTitle = Resources.Outlook_UnknownErrorHeader,
                        FsPaths = linkRequest.FsPaths
                    };
                    try
                    {
                        await MessageStreamImplementation.SendMessageAsync(c, UploadEncryptedLinkStatusPrefix + failed.Serialize());
                    }
                    catch (TimeoutException)
                    {
                        pipeServer.Restart("timeout");
                    }
                    catch (IOException)
                    {
                        pipeServer.Restart("pipe broken");
                    }
                    catch (Exception exception)
                    {
                        App.Current?.Logger?.LogAsync($"Failed to send outlook message via pipe!" + exception);
                    }
                    errorSent = true;
                }

                // status is null only when the prepare call threw, and in that case errorSent is
                // already true.
                if (status != null && !errorSent)
                {
                    try
                    {
                        await MessageStreamImplementation.SendMessageAsync(c, UploadEncryptedLinkStatusPrefix + status.Serialize());
                    }
                    catch (TimeoutException)
                    {
                        pipeServer.Restart("timeout");
                    }
                    catch (IOException)
                    {
                        pipeServer.Restart("pipe broken");
                    }
                    catch (Exception exception)
                    {
                        App.Current?.Logger?.LogAsync("Failed to send outlook message via pipe!", exception, Zenlavo.AsyncApi.Messages.Log.Types.Severity.Error);
                    }
                }
            });
        }
        /// <summary>
        /// Records a cancelled link creation as a LinkCreated metric with result cancel, after
        /// awaiting CancelShellShareFileAsync. No reply is sent.
        /// </summary>
        private async Task CancelRequestAsync(string request)
        {
            var cancelRequest = JsonConvert.DeserializeObject<ShellCommunicator.CancelRequest>(request);
            await CancelShellShareFileAsync(cancelRequest);
            var data = MetricsHelper.GetDefaultProperties(ExtendedMetricsType.LinkCreated, MetricsSource.Outlook, "", _coreService.Cache.UserspaceState.DefaultLiveLinkTrackingState.ToMetricString());
            // Paths that exist as directories count as folders, and every other path, missing ones
            // included, counts as a file. For example, three paths with one existing folder give
            // folders 1 and files 2.
            var folderCount = cancelRequest.FsPaths.Count(IsExistingDirectorySafe);
            data["folders"] = folderCount.ToString();
            data["files"] = (cancelRequest.FsPaths.Count - folderCount).ToString();
            data["other_uploads"] = true.ToMetricsBool();
            data["result"] = "cancel";
            data["temporary_uploads"] = _coreService.Cache.UserspaceState.IsLiveLinkAutoDeletionEnabled.ToMetricsBool();
            UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.LinkCreated, data);
        }

        /// <summary>
        /// A logged-out user gets no reply at all. Otherwise the client receives a temporary folder
        /// path in which to place the attachments.
        /// </summary>
        private async Task PrepareAttachmentsAsync(NamedPipeServer.Client c)
        {
            if (!_loginService.IsLoggedIn)
            {
                return;
            }

            var tempDir = await CommonUtils.GetTempPathAsync();

            try
            {
                string ack = PrepareAttachmentsToZenlavoPrefix + new PrepareSaveAttachmentsResponse { TempPath = tempDir }.Serialize();
                await MessageStreamImplementation.SendMessageAsync(c, ack);
            }
            catch (TimeoutException)
            {
                pipeServer.Restart("timeout");
            }
            catch (IOException)
            {
                pipeServer.Restart("pipe broken");
            }
            catch (Exception exception)
            {
                App.Current?.Logger?.LogAsync("Failed to send outlook message via pipe!", exception, Zenlavo.AsyncApi.Messages.Log.Types.Severity.Error);
            }
        }

        /// <summary>
        /// Deserializes the save request and writes each temporary path to the console. Nothing is
        /// uploaded or sent back here.
        /// </summary>
        private void SaveAttachments(string request)
        {
            var saveAttachmentsRequest = JsonConvert.DeserializeObject<ShellCommunicator.SaveAttachmentsRequest>(request);

            foreach (string path in saveAttachmentsRequest.TempPaths)
            {
                Console.WriteLine(path);
            }

        }

        /// <summary>
        /// Shared send helper with the same failure handling as the inline blocks: a timeout or
        /// IOException restarts the pipe with a reason, anything else is logged, and nothing is
        /// rethrown.
        /// </summary>
        private async Task TrySendAsync(NamedPipeServer.Client c, string message)
        {
            try
            {
                await MessageStreamImplementation.SendMessageAsync(c, message);
            }
            catch (TimeoutException)
            {
                pipeServer.Restart("timeout");
            }
            catch (IOException)
            {
                pipeServer.Restart("pipe broken");
            }
            catch (Exception exception)
            {
                App.Current?.Logger?.LogAsync("Failed to send outlook message via pipe!", exception, Zenlavo.AsyncApi.Messages.Log.Types.Severity.Error);
            }
        }

        /// <summary>
        /// Looks up the link for one path and replies with its details. A missing link, or a
        /// sharing policy other than Any, leaves only FsPath set in the reply. A link the cache
        /// reports as revoked is passed to RevokeLiveLinkAsync before the reply is sent, and the
        /// reply still carries its details.
        /// </summary>
        private async Task GetExistingLinkAsync(NamedPipeServer.Client c, string request)
        {
            // This metric is recorded for every lookup, whether or not a link exists.
            UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_Outlook_LinkCreate, false);

            var getLinkRequest = JsonConvert.DeserializeObject<ShellCommunicator.FsPath>(request);
            var linkState = _liveLinkService.GetExistingLiveLink(getLinkRequest.Path);

            LiveLinkForFsPath response = new LiveLinkForFsPath
            {
                FsPath = getLinkRequest.Path,
            };
            SetExistingLinkResponseData(linkState, response);

            if (linkState != null && linkState.Proto.State == LiveLinkState.Types.State.Revoked)
            {
                await _liveLinkService.RevokeLiveLinkAsync(linkState.Id, MetricsSource.Outlook, true);
            }

            await TrySendAsync(c, GetExistingLinkPrefix + response.Serialize());
        }

        /// <summary>
        /// Copies link fields into the reply only when the link exists and the sharing policy is
        /// Any. Three flags are derived rather than copied: access logs count as on for any
        /// tracking state ordered above WithMinimalTracking, email verification only for
        /// WithVerification, and page-view tracking only for Detailed consumption tracking.
        /// </summary>
        private void SetExistingLinkResponseData(ProtoWrapper<LiveLinkState> linkState, LiveLinkForFsPath response)
        {
            if (linkState != null && _coreService.Cache.UserspaceState.LiveLinkSharingPolicy == UserspaceState.Types.SharingPolicy.Any)
            {
                var existingLink = linkState.Proto;

                response.IsDirectory = existingLink.IsDirectory;
                response.Url = existingLink.Url;
                response.CreationDate = existingLink.CreationDate.ToDateTime();
                response.CanModify = existingLink.CanModify;
                response.IsExpirationDateSet = existingLink.IsExpirationDateSet;
                response.ExpirationDate = existingLink.ExpirationDate.ToDateTime();
                response.OpenCount = existingLink.OpenCount;
                response.IsOpenLimitSet = existingLink.IsOpenLimitSet;
                response.OpenLimit = existingLink.OpenLimit;
                response.IsPasswordProtected = existingLink.IsPasswordProtected;
                response.IsAccessLogsChecked = existingLink.TrackingState > LiveLinkState.Types.TrackingState.WithMinimalTracking;
                response.IsLinkEmailVerificationChecked = existingLink.TrackingState == LiveLinkState.Types.TrackingState.WithVerification;
                response.IsDownloadProtected = existingLink.IsDownloadProtected;
                response.IsEmailNotification = existingLink.EmailNotification;
                response.IsPageviewTracking = existingLink.ConsumptionTrackingState == LiveLinkState.Types.ConsumptionTrackingState.Detailed;
                response.DatabaseId = existingLink.DatabaseId;
            }
        }

        /// <summary>
        /// Handles messages that are whole JSON documents. A first pass reads only the base fields
        /// to get the concrete Type, and a second pass deserializes the same text as that type. The
        /// runtime type then picks the handler; types not listed here are ignored and get no reply.
        /// </summary>
        private async Task HandleMessage(NamedPipeServer.Client client, string message)
        {
            MessageRequestBase? request = JsonConvert.DeserializeObject<MessageRequestBase>(message);
            var response = JsonConvert.DeserializeObject(message, request.Type);
            switch (response)
            {
                case CreateEncryptedEmailRequest createEncryptedEmailRequest:
                    await CreateEncryptedEmailAsync(client, createEncryptedEmailRequest);
                    break;
                case DeleteEncryptedEmailReplyRequest deleteEncryptedEmailReplyRequest:
                    await DeleteEncryptedEmailReplyRequestAsync(client, deleteEncryptedEmailReplyRequest);
                    break;
                case DeleteEncryptedEmailRequest deleteEncryptedEmailRequest:
                    await DeleteEncryptedEmailRequestAsync(client, deleteEncryptedEmailRequest);
                    break;
                case DecodeEncryptedEmailReplyRequest decodeEncryptedEmailReplyRequest:
                    await DecodeEncryptedEmailReplyAsync(client, decodeEncryptedEmailReplyRequest);
                    break;
                case DecodeEncryptedEmailRequest decodeEncryptedEmailRequest:
                    await DecodeEncryptedEmailAsync(client, decodeEncryptedEmailRequest);
                    break;
                case DecodeEncryptedEmailFromLinkRequest decodeEncryptedEmailFromLinkRequest:
                    await DecodeEncryptedEmailFromLinkAsync(client, decodeEncryptedEmailFromLinkRequest);
                    break;
                case LogRequest logRequest:
                    LogRequest(logRequest);
                    break;
                case MetricRequest metricRequest:
                    MetricRequest(metricRequest);
                    break;
            }
        }

        /// <summary>
        /// Passes the add-in's event name and properties to the session logger unchanged.
        /// </summary>
        private static void MetricRequest(MetricRequest request)
        {
            UserSessionLogger.Instance.LogMetricAlwaysGeneric(request.Event, request.Properties);
        }

        /// <summary>
        /// Gets the logger from the container on each call and does not wait for the write to
        /// finish.
        /// </summary>
        private static void LogRequest(LogRequest logRequest)
        {
            SimpleIoc.Default.GetInstance<ILogger>().LogAsync(logRequest.Message, logRequest.Severity, logRequest.File, logRequest.Member, logRequest.Line).FireAndForgetQuietAsync(null);
        }

        /// <summary>
        /// Entry point for the prefixed command form. It parses the payload and shares the typed
        /// handler with HandleMessage.
        /// </summary>
        private async Task CreateEncryptedEmailAsync(NamedPipeServer.Client c, string request)
        {
            var createEncryptedEmailRequest = JsonConvert.DeserializeObject<CreateEncryptedEmailRequest>(request);
            await CreateEncryptedEmailAsync(c, createEncryptedEmailRequest);
        }

        /// <summary>
        /// Removes a stored reply identified by database id and session id. The response keeps the
        /// request's MessageId so the add-in can match it. Success is set only after the core call
        /// returns; on failure the exception text goes into ErrorMessage. Either way the reply is
        /// sent, with no prefix.
        /// </summary>
        private async Task DeleteEncryptedEmailReplyRequestAsync(NamedPipeServer.Client client, DeleteEncryptedEmailReplyRequest deleteEncryptedEmailReplyRequest)
        {
            var response = new DeleteEncryptedEmailResponse { MessageId = deleteEncryptedEmailReplyRequest.MessageId };
            try
            {
                await _coreService.Core.RemoveEncryptedEmailReplyAsync(deleteEncryptedEmailReplyRequest.DatabaseId, deleteEncryptedEmailReplyRequest.SessionId);
                response.Success = true;
            }
            catch (Exception ex)
            {
                await App.Current?.Logger?.LogAsync("Failed to send removeEncryptedEmailReply message", ex, Zenlavo.AsyncApi.Messages.Log.Types.Severity.Error);
                response.ErrorMessage = ex.Message;
            }
            await HandleErrorsAsync(() => MessageStreamImplementation.SendMessageAsync(client, response.Serialize()));
        }

        /// <summary>
        /// Follows the same pattern as deleting a reply, but the email is identified by its
        /// relative path.
        /// </summary>
        private async Task DeleteEncryptedEmailRequestAsync(NamedPipeServer.Client client, DeleteEncryptedEmailRequest deleteEncryptedEmailRequest)
        {
            var response = new DeleteEncryptedEmailResponse { MessageId = deleteEncryptedEmailRequest.MessageId };
            try
            {
                await _coreService.Core.RemoveEncryptedEmailAsync(deleteEncryptedEmailRequest.RelPath);
                response.Success = true;
            }
            catch (Exception ex)
            {
                await App.Current?.Logger?.LogAsync("Failed to send removeEncryptedEmail message", ex, Zenlavo.AsyncApi.Messages.Log.Types.Severity.Error);
                response.ErrorMessage = ex.Message;
            }
            await HandleErrorsAsync(() => MessageStreamImplementation.SendMessageAsync(client, response.Serialize()));
        }


        /// <summary>
        /// Decodes a reply email from a file-request session into DownloadPath. It waits for the
        /// matching transfer group to complete, then answers with the same MessageId.
        /// </summary>
        private async Task DecodeEncryptedEmailReplyAsync(IMessageStream client, DecodeEncryptedEmailReplyRequest request)
        {
            // The inner task is created here as an argument, so the core call starts before the
            // wrapper attaches its event handler. The wrapper awaits the task afterwards.
            var response = await DecodeEncryptedEmailTransferWrapperAsync(
                client,
                request.MessageId,
                DecodeEncryptedEmailReplyInnerAsync(request),
                TransferGroupState.Types.Type.DecodeEncryptedEmailReply);
            await HandleErrorsAsync(() => MessageStreamImplementation.SendMessageAsync(client, response.Serialize()));
        }

        /// <summary>
        /// Returns the transfer group id of the decode job. The job's result arrives later through
        /// a TransferGroupStateEvent, which DecodeEncryptedEmailTransferWrapperAsync handles.
        /// </summary>
        private static async Task<GroupId> DecodeEncryptedEmailReplyInnerAsync(DecodeEncryptedEmailReplyRequest request)
        {
            var coreService = SimpleIoc.Default.GetInstance<ICoreService>();
            return (await coreService.Core.DecodeEncryptedEmailReplyAsync(new FileRequestLinkSession
            {
                DatabaseId = request.DatabaseId,
                SessionId = request.SessionId
            },
              request.DownloadPath)).Result;
        }

        /// <summary>
        /// Decodes an email reached through a link URL rather than a local path.
        /// </summary>
        private async Task DecodeEncryptedEmailFromLinkAsync(IMessageStream client, DecodeEncryptedEmailFromLinkRequest request)
        {
            var response = await DecodeEncryptedEmailTransferWrapperAsync(
                client,
                request.MessageId,
                DecodeEncryptedEmailFromLinkInnerAsync(request),
                TransferGroupState.Types.Type.DecodeEncryptedEmailFromLink);
            await HandleErrorsAsync(() => MessageStreamImplementation.SendMessageAsync(client, response.Serialize()));
        }

        /// <summary>
        /// Makes three core calls in order: register the link for browsing, open it by the returned
        /// id, then decode from that id into DownloadPath. The later calls need the id from the
        /// first, so the order is fixed.
        /// </summary>
        private static async Task<GroupId> DecodeEncryptedEmailFromLinkInnerAsync(DecodeEncryptedEmailFromLinkRequest request)
        {
            var coreService = SimpleIoc.Default.GetInstance<ICoreService>();
            var path = (await coreService.Core.CreateLiveLinkBrowserAsync(request.Link)).Result;
            await coreService.Core.OpenLiveLinkAsync(path.Id);

            return (await coreService.Core.DecodeEncryptedEmailFromLinkAsync(
                    path.Id,
                    new DecodeEncryptedEmailFromLink
                    {
                        DownloadPath = request.DownloadPath
                    })).Result;
        }

        /// <summary>
        /// Decodes the email at LinkPath and, on success, adds the link's DatabaseId to the reply.
        /// That lookup runs only when LinkPath is set and exactly one SharedIn tresor exists; with
        /// none or several, the decode response is sent unchanged.
        /// </summary>
        private async Task DecodeEncryptedEmailAsync(IMessageStream client, DecodeEncryptedEmailRequest request)
        {
            var coreService = SimpleIoc.Default.GetInstance<ICoreService>();
            var response = await DecodeEncryptedEmailTransferWrapperAsync(
                client,
                request.MessageId,
                DecodeEncryptedEmailInnerAsync(request),
                TransferGroupState.Types.Type.DecodeEncryptedEmail);

            if (!string.IsNullOrEmpty(request.LinkPath) && response != null && response.Success)
            {
                var tresors = coreService.Cache.Tresors.Where(x => x.Value.Proto.SpecialTresorType == TresorState.Types.SpecialTresorType.SharedIn).ToList();
                if (tresors.Count == 1)
                {
                    // Resolves LinkPath inside the single SharedIn tresor. If the path has no live
                    // link id, the success is withdrawn and a fixed error is returned.
                    var getLinkIdResult = await coreService.Core.GetRelPathInfoAsync(tresors[0].Key, request.LinkPath);
                    if (getLinkIdResult.Result.LiveLinkIdWrapper != null)
                    {
                        response.DatabaseId = coreService.Cache.LiveLinks[getLinkIdResult.Result.LiveLinkIdWrapper].Proto.DatabaseId;
                    }
                    else
                    {
                        response.Success = false;
                        response.ErrorTitle = "Error";
                        response.ErrorMessage = "Email is not available.";
                    }
                }
            }

            await HandleErrorsAsync(() => MessageStreamImplementation.SendMessageAsync(client, response.Serialize()));
        }




        /// <summary>
        /// Starts decoding the email at LinkPath into DownloadPath and returns the transfer group
        /// id.
        /// </summary>
        private static async Task<GroupId> DecodeEncryptedEmailInnerAsync(DecodeEncryptedEmailRequest request)
        {
            var coreService = SimpleIoc.Default.GetInstance<ICoreService>();
            return (await coreService.Core.DecodeEncryptedEmailAsync(request.LinkPath!, request.DownloadPath)).Result;
        }

        /// <summary>
        /// Turns a core job that reports completion through events into one awaited result. It
        /// subscribes to TransferGroupStateEvent and waits for the job's group id. A Completed
        /// event of the given type with that id then completes a TaskCompletionSource, and the
        /// type-specific result is converted into the response. Any exception, including one from
        /// the job, leaves the initial response in place, so the caller always has something to
        /// send. There is no timeout, so this await ends only when the completion event arrives.
        /// </summary>
        private async Task<DecodeEncryptedEmailResponse> DecodeEncryptedEmailTransferWrapperAsync(IMessageStream client, string messageId, Task<GroupId> getGroupIdTask, TransferGroupState.Types.Type transferGroupType)
        {
#pragma warning disable CA2000
            // Created with Init and the request's message id. It is returned unchanged if anything
            // below fails or the result is null.
            var response = new DecodeEncryptedEmailResponse { MessageId = messageId }.Also(a => a.Init());
#pragma warning restore CA2000
            try
            {
                var coreService = SimpleIoc.Default.GetInstance<ICoreService>();

                GroupId? groupId = null;
                var sync = new object();
                var pending = new List<ProtoWrapper<TransferGroupState>>();
                var taskCompletionSource = new TaskCompletionSource<DecodeEncryptedEmailResultInner>();

                // Runs on whatever thread raises the core event. Once the id is known it filters
                // by type, id and Completed state, then picks the result field that belongs to the
                // job type.
                void TransferGroupStateHandler(CoreBase core, ProtoWrapper<TransferGroupState> wrapper)
                {
                    // Completed events before the group id is known are kept and checked once it
                    // is, so only the id returned for this request can complete it.
                    lock (sync)
                    {
                        if (groupId == null)
                        {
                            if (wrapper.Proto.Type == transferGroupType && wrapper.Proto.State == TransferGroupState.Types.State.Completed)
                            {
                                pending.Add(wrapper);
                            }
                            return;
                        }
                    }

                    if (wrapper.Proto.Type != transferGroupType)
                    {
                        return;
                    }

                    // wrapper.Id is compared with the GroupId captured above, so events for other
                    // jobs of the same type are ignored.
                    if (wrapper.Id != groupId)
                    {
                        return;
                    }

                    if (wrapper.Proto.State != TransferGroupState.Types.State.Completed)
                    {
                        return;
                    }

                    // For a type not listed in the switch, inner stays null and the caller keeps
                    // its initial response.
                    DecodeEncryptedEmailResultInner inner = null;
                    switch (transferGroupType)
                    {
                        case TransferGroupState.Types.Type.DecodeEncryptedEmailReply:
                            inner = wrapper.Proto?.DecodeEncryptedEmailReplyResult;
                            break;
                        case TransferGroupState.Types.Type.DecodeEncryptedEmailFromLink:
                            inner = wrapper.Proto?.DecodeEncryptedEmailFromLinkResult;
                            break;
                        case TransferGroupState.Types.Type.DecodeEncryptedEmail:
                            inner = wrapper.Proto?.DecodeEncryptedEmailResult;
                            break;
                    }

                    // TrySetResult ignores calls after the first, so a replayed early event and a
                    // live event for the same completion cannot both set the result.
                    taskCompletionSource.TrySetResult(inner);
                }

                // Subscribing before awaiting the group id lets completions that arrive ahead of
                // the id be captured in pending.
                coreService.Core.TransferGroupStateEvent += TransferGroupStateHandler;

                var getGroupIdResult = await getGroupIdTask;
                List<ProtoWrapper<TransferGroupState>> early;
                // Setting the id and copying pending under one lock means each event after
                // subscription is either stashed and replayed below, or sees the id and is handled
                // directly. None is lost between the two.
                lock (sync)
                {
                    groupId = getGroupIdResult;
                    early = pending.ToList();
                }
                // Replays stashed events through the same handler now that the id is known. Events
                // for other jobs are dropped by its filters.
                foreach (var earlyWrapper in early)
                {
                    TransferGroupStateHandler(coreService.Core, earlyWrapper);
                }

                try
                {
                    // A null result leaves the initial response in place.
                    var transferGroupState = await taskCompletionSource.Task;
                    if (transferGroupState != null)
                    {
                        response = transferGroupState.Convert();
                        response.MessageId = messageId;
                    }
                }
                finally
                {
                    // The handler is removed whether the wait succeeds or throws, so finished
                    // decodes do not leave handlers attached to the core event.
                    coreService.Core.TransferGroupStateEvent -= TransferGroupStateHandler;
                }
            }
            catch
            {
            }
            return response;
        }

        /// <summary>
        /// Creates an encrypted email from a subject, a body file and attachments, protected by a
        /// link with email verification tracking and the request's allow list. The reply is sent
        /// from finally, so the add-in always gets an answer: the converted core result on success,
        /// or the initial response with the request's message id on failure.
        /// </summary>
        private async Task CreateEncryptedEmailAsync(NamedPipeServer.Client client, CreateEncryptedEmailRequest request)
        {
#pragma warning disable CA2000
            var response = new CreateEncryptedEmailResponse { MessageId = request.MessageId }.Also(a => a.Init());
#pragma warning restore CA2000
            try
            {
                var coreService = SimpleIoc.Default.GetInstance<ICoreService>();

                var attachments = request.Attachment.Select(a => a.Convert()).ToList();

                // The request's allow list becomes the link's email whitelist, with its entries
                // copied into the repeated field.
                var allowList = new LiveLinkState.Types.EmailWhitelist { EmailOrDomain = { request.AllowList } };
                CreateEncryptedEmailResult result = await coreService.Core.CreateEncryptedEmailAsync(request.Subject, request.BodyPath, attachments, new CreateLiveLink { TrackingState = LiveLinkState.Types.TrackingState.WithVerification, EmailWhitelist = allowList }, request.ConversationId);
                response = result.Convert();
                // The converted response replaces the initial one, so the message id is set again.
                response.MessageId = request.MessageId;
            }
            catch (Exception ex)
            {
                await App.Current.Logger.LogErrorAsync("Failed to CreateEncryptedEmailAsync", ex);
            }
            finally
            {
                await HandleErrorsAsync(() => MessageStreamImplementation.SendMessageAsync(client, response.Serialize()));
            }

        }

        /// <summary>
        /// Finishes a prepared link with the options the user chose and replies under the create
        /// prefix. Metric data is collected first, from the raw payload. A logged-out user gets an
        /// error reply and a failure metric. Otherwise FinishShareFileSilentAsync applies the
        /// options. If it throws, a generic failure is sent right there and response stays null, so
        /// the later send is skipped and the metric records failure.
        /// </summary>
        private async Task CreateLinkAsync(NamedPipeServer.Client client, string request)
        {
            // Recorded for every create request, before any checks.
            UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_Outlook_LinkCreate, false);

            var createEncryptedLinkRequest = JsonConvert.DeserializeObject<CreateEncryptedLinkRequest>(request);

            var data = MetricsHelper.GetDefaultProperties(ExtendedMetricsType.LinkCreated, MetricsSource.Outlook, "", _coreService.Cache.UserspaceState.DefaultLiveLinkTrackingState.ToMetricString());
            // Called without a link state, so the only change-related values it adds are the
            // password and allow-list flags.
            SetCommonLiveLinkMetricValues(request, data);

            if (!_loginService.IsLoggedIn)
            {
                var loggedOut = new CreateEncryptedLinkResponse
                {
                    Success = false,
                    ErrorMessage = Resources.Outlook_LoggedOutDescription,
                    ErrorTitle = Resources.Outlook_LoggedOutHeader,
                    FsPaths = createEncryptedLinkRequest.FsPaths
                };

                try
                {
                    await MessageStreamImplementation.SendMessageAsync(client, CreateEncryptedLinkPrefix + loggedOut.Serialize());
                }
                catch (TimeoutException)
                {
                    pipeServer.Restart("timeout");
                }
                catch (IOException)
                {
                    pipeServer.Restart("pipe broken");
                }
                catch (Exception exception)
                {
                    App.Current?.Logger?.LogAsync("Failed to send outlook message via pipe!", exception, Zenlavo.AsyncApi.Messages.Log.Types.Severity.Error);
                }
                data["result"] = "failure";
                UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.LinkCreated, data);
                return;
            }

            CreateEncryptedLinkResponse? response = null;
            LiveLinkState? linkState = null;
            Exception? error = null;
            try
            {
                (response, linkState) = await FinishShareFileSilentAsync(createEncryptedLinkRequest);
            }
            catch (Exception exception)
            {
                error = exception;
                try
                {
                    await App.Current.Logger.LogErrorAsync("Failed to finish share file silently!", error);
                    if (error.InnerException is CoreException inner)
                    {
                        await App.Current.Logger.LogErrorAsync($"... because of an inner core exception: {inner.Error.Code}", inner);
                    }
                }
                catch
                {
                }

                var failed = new CreateEncryptedLinkResponse
                {
                    Success = false,
                    ErrorMessage = Resources.Outlook_UnknownErrorDescription,
                    ErrorTitle = Resources.Outlook_UnknownErrorHeader,
                    FsPaths = createEncryptedLinkRequest.FsPaths
                };

                try
                {
                    await MessageStreamImplementation.SendMessageAsync(client, CreateEncryptedLinkPrefix + failed.Serialize());
                }
                catch (TimeoutException)
                {
                    pipeServer.Restart("timeout");
                }
                catch (IOException)
                {
                    pipeServer.Restart("pipe broken");
                }
                catch (Exception sendException)
                {
                    App.Current?.Logger?.LogAsync("Failed to send outlook message via pipe!", sendException, Zenlavo.AsyncApi.Messages.Log.Types.Severity.Error);
                }
                error = null;
            }

            var userspaceState = _coreService.Cache.UserspaceState;
            // FsPaths is dereferenced without a null check here. Folders and files are counted the
            // same way as for a cancel.
            var folderCount = createEncryptedLinkRequest.FsPaths!.Count(IsExistingDirectorySafe);
            data["folders"] = folderCount.ToString();
            data["files"] = (createEncryptedLinkRequest.FsPaths!.Count - folderCount).ToString();
            // ?? binds tighter than ?:, so a null response counts as false. No response and
            // Success false both give failure.
            data["result"] = response?.Success ?? false ? "success" : "failure";
            if (linkState != null)
            {
                // Only a successful finish returns a link state, so link_id is recorded only in
                // that case.
                data["link_id"] = linkState.DatabaseId;
            }
            UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.LinkCreated, data);

            // The metric is recorded before the success reply is sent.
            if (response != null)
            {
                try
                {
                    await MessageStreamImplementation.SendMessageAsync(client, CreateEncryptedLinkPrefix + response.Serialize());
                }
                catch (TimeoutException)
                {
                    pipeServer.Restart("timeout");
                }
                catch (IOException)
                {
                    pipeServer.Restart("pipe broken");
                }
                catch (Exception exception)
                {
                    App.Current?.Logger?.LogAsync("Failed to send outlook message via pipe!", exception, Zenlavo.AsyncApi.Messages.Log.Types.Severity.Error);
                }
            }
        }

        /// <summary>
        /// Edits the link stored for the same path list. A list that was never prepared leaves
        /// linkState null, so the login check and the reply still run.
        /// </summary>
        private async Task ModifyLinkAsync(NamedPipeServer.Client c, string request)
        {
            var createEncryptedLinkRequest = JsonConvert.DeserializeObject<CreateEncryptedLinkRequest>(request);

            var data = MetricsHelper.GetDefaultProperties(ExtendedMetricsType.LinkModified, MetricsSource.Outlook, "", _coreService.Cache.UserspaceState.DefaultLiveLinkTrackingState.ToMetricString());

            ProtoWrapper<LiveLinkState>? linkState = null;
            // The stored link state feeds the modified_* metrics, which compare the request with
            // the link as it was before this change.
            if (shellRequestRelPathsAndIds2.TryGetValue(createEncryptedLinkRequest.FsPaths!, out var linkId))
            {
                _coreService.Cache.LiveLinks.TryGetValue(linkId, out linkState);
            }
            SetCommonLiveLinkMetricValues(request, data, linkState?.Proto);           

            // A logged-out user gets a failure reply and a failure metric, and the link is not
            // changed.
            if (!_loginService.IsLoggedIn)
            {
                var loggedOut = new CreateEncryptedLinkResponse
                {
                    Success = false,
                    ErrorMessage = Resources.Outlook_LoggedOutDescription,
                    ErrorTitle = Resources.Outlook_LoggedOutHeader,
                    FsPaths = createEncryptedLinkRequest.FsPaths
                };
                try
                {
                    await MessageStreamImplementation.SendMessageAsync(c, CreateEncryptedLinkPrefix + loggedOut.Serialize());
                }
                catch (TimeoutException)
                {
                    pipeServer.Restart("timeout");
                }
                catch (IOException)
                {
                    pipeServer.Restart("pipe broken");
                }
                catch (Exception exception)
                {
                    App.Current?.Logger?.LogAsync("Failed to send outlook message via pipe!", exception, Zenlavo.AsyncApi.Messages.Log.Types.Severity.Error);
                }
                data["result"] = "failure";
                UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.LinkModified, data);
                return;
            }

            CreateEncryptedLinkResponse? response = null;
            Exception? error = null;
            try
            {
                // ModifySilentAsync reports most failures by returning a response with Success
                // false rather than by throwing.
                response = await ModifySilentAsync(createEncryptedLinkRequest);
            }
            catch (Exception exception)
            {
                error = exception;
                try
                {
                    await App.Current.Logger.LogErrorAsync("Failed to finish share file silently!", error);
                    if (error.InnerException is CoreException inner)
                    {
                        await App.Current.Logger.LogErrorAsync($"... because of an inner core exception: {inner.Error.Code}", inner);
                    }
                }
                catch
                {
                }
                var failed = new CreateEncryptedLinkResponse
                {
                    Success = false,
                    ErrorMessage = Resources.Outlook_UnknownErrorDescription,
                    ErrorTitle = Resources.Outlook_UnknownErrorHeader,
                    FsPaths = createEncryptedLinkRequest.FsPaths
                };
                try
                {
                    await MessageStreamImplementation.SendMessageAsync(c, CreateEncryptedLinkPrefix + failed.Serialize());
                }
                catch (TimeoutException)
                {
                    pipeServer.Restart("timeout");
                }
                catch (IOException)
                {
                    pipeServer.Restart("pipe broken");
                }
                catch (Exception sendException)
                {
                    App.Current?.Logger?.LogAsync("Failed to send outlook message via pipe!", sendException, Zenlavo.AsyncApi.Messages.Log.Types.Severity.Error);
                }
                data["result"] = "failure";
                error = null;
            }

            if (response != null)
            {
                try
                {
                    await MessageStreamImplementation.SendMessageAsync(c, ModifyLinkPrefix + response.Serialize());
                }
                catch (TimeoutException)
                {
                    pipeServer.Restart("timeout");
                }
                catch (IOException)
                {
                    pipeServer.Restart("pipe broken");
                }
                catch (Exception exception)
                {
                    App.Current?.Logger?.LogAsync("Failed to send outlook message via pipe!", exception, Zenlavo.AsyncApi.Messages.Log.Types.Severity.Error);
                }
                data["result"] = "success";
            }
            if (linkState != null)
            {
                // The file or folder type is added only when the link was found in the cache.
                data["type"] = linkState.Proto.IsDirectory ? "folder" : "file";
            }
            UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.LinkModified, data);
        }

        /// <summary>
        /// Fills the shared metric fields for link create and modify from the raw JSON payload,
        /// which it deserializes again itself. Limits of zero or less are reported as unlimited:
        /// ExpirationDays 7 gives expiration 7, and 0 gives unlimited. When given the link's state
        /// before a modify, it adds modified_* flags comparing each option with that state and
        /// presets result to success, which the caller may overwrite.
        /// </summary>
        private void SetCommonLiveLinkMetricValues(
            string request,
            Dictionary<string, string> data,
            LiveLinkState? linkState = null)
        {
            var createEncryptedLinkRequest = JsonConvert.DeserializeObject<CreateEncryptedLinkRequest>(request);
            // Only the first OtherUpload tresor is used, and only for is_pinned. With no such
            // tresor, is_pinned is false.
            var tresor = _coreService.Cache.Tresors.FirstOrDefault(x => x.Value.Proto.SpecialTresorType == TresorState.Types.SpecialTresorType.OtherUpload).Value;
            var userspaceState = _coreService.Cache.UserspaceState;
            // When both flags are set, detailed tracking wins here.
            var tresorTrackingState = createEncryptedLinkRequest.IsDetailedTracking ? LiveLinkState.Types.TrackingState.WithDetailedTracking :
                                      (createEncryptedLinkRequest.IsVerifiedTracking ? LiveLinkState.Types.TrackingState.WithVerification :
                                                                                     LiveLinkState.Types.TrackingState.WithMinimalTracking);

            data["temporary_uploads"] = userspaceState.IsLiveLinkAutoDeletionEnabled.ToMetricsBool();
            data["other_uploads"] = true.ToMetricsBool();
            data["password"] = (!string.IsNullOrEmpty(createEncryptedLinkRequest.Password)).ToMetricsBool();
            data["expiration"] = createEncryptedLinkRequest.ExpirationDays > 0 ? createEncryptedLinkRequest.ExpirationDays.ToString() : "unlimited";
            data["open_limit"] = createEncryptedLinkRequest.DownloadLimit > 0 ? createEncryptedLinkRequest.DownloadLimit.ToString() : "unlimited";
            data["email_provider"] = "do_not_send";
            data["access_log"] = createEncryptedLinkRequest.GetAccessLogMetricString();
            data["is_download_protected"] = createEncryptedLinkRequest.IsDownloadProtection.ToMetricsBool();
            data["has_email_notification"] = createEncryptedLinkRequest.IsEmailNotification.ToMetricsBool();
            data["has_watermark_statictext"] = (createEncryptedLinkRequest.HasWatermark && createEncryptedLinkRequest.HasStaticText).ToMetricsBool();
            data["has_watermark_dynamicfield"] = (createEncryptedLinkRequest.HasWatermark && createEncryptedLinkRequest.HasDynamicField).ToMetricsBool();
            data["special_tresor_type"] = "other_upload";
            data["is_pinned"] = (tresor?.Proto.IsPinned ?? false).ToMetricsBool();
            data["allow_list_type"] = createEncryptedLinkRequest.WhiteListAllowedUsersList.Count > 0 ? "only_allowed" : "anyone";
            data["allow_list_users_count"] = createEncryptedLinkRequest.WhiteListAllowedUsersList.Count.ToString();
            data["allow_list_email_domains_count"] = "0";
            data["pageview_tracking_available"] = userspaceState.IsPageViewTrackingAvaliable().ToMetricsBool();
            // If page-view tracking is not available, the value is off whatever the request asks.
            data["consumption_tracking"] = userspaceState.IsPageViewTrackingAvaliable() ?
                    (createEncryptedLinkRequest.IsPageviewTrackingEnabled ? "detailed" : "minimal") :
                    "off";
            // Without a link state, these two flags only say whether the request carries a
            // password or an allow list. With a link state, both are recomputed below.
            data["modified_password"] = createEncryptedLinkRequest.Password.IsNotNullOrEmpty().ToMetricsBool();
            data["modified_allow_list"] = createEncryptedLinkRequest.WhiteListAllowedUsersList.IsNotEmpty().ToMetricsBool();
            if (linkState != null)
            {
                data["modified_expiration"] = (createEncryptedLinkRequest.ExpirationDays != linkState.DaysToExpiration()).ToMetricsBool();
                data["modified_open_limit"] = (createEncryptedLinkRequest.DownloadLimit != linkState.OpenLimit).ToMetricsBool();
                data["modified_download_protection"] = (createEncryptedLinkRequest.IsDownloadProtection != linkState.IsDownloadProtected).ToMetricsBool();
                data["modified_email_notification"] = (createEncryptedLinkRequest.IsEmailNotification != linkState.EmailNotification).ToMetricsBool();
                data["modified_watermark_toggle"] = (createEncryptedLinkRequest.HasWatermark != (linkState.WatermarkSettings != null)).ToMetricsBool();
                data["modified_watermark_statictext_toggle"] = (createEncryptedLinkRequest.HasStaticText != (linkState.WatermarkSettings != null)).ToMetricsBool();
                data["modified_watermark_statictext_text"] = (createEncryptedLinkRequest.HasStaticText && linkState.WatermarkSettings != null && linkState.WatermarkSettings.StaticText != createEncryptedLinkRequest.StaticText).ToMetricsBool();
                data["modified_watermark_dynamicfield"] = (createEncryptedLinkRequest.HasDynamicField != linkState.WatermarkSettings?.HasDynamicField).ToMetricsBool();
                data["modified_allow_list"] = (!createEncryptedLinkRequest.WhiteListAllowedUsersList.ItemsAreEqual(linkState.EmailWhitelist != null ? linkState.EmailWhitelist.EmailOrDomain : new Google.Protobuf.Collections.RepeatedField<string>())).ToMetricsBool();
                // Uses XOR of the on/off state at each tracking level, so moving between two
                // levels that agree on access logs is not counted as a change.
                data["modified_access_log"] = (tresorTrackingState.IsAccessLogsOn() ^ linkState.TrackingState.IsAccessLogsOn()).ToMetricsBool();
                data["modified_email_verification"] = (tresorTrackingState.IsEmailVerificationOn() ^ linkState.TrackingState.IsEmailVerificationOn()).ToMetricsBool();
                data["modified_pageview_tracking"] = (createEncryptedLinkRequest.IsPageviewTrackingEnabled != (linkState.ConsumptionTrackingState == LiveLinkState.Types.ConsumptionTrackingState.Minimal || linkState.ConsumptionTrackingState == LiveLinkState.Types.ConsumptionTrackingState.Detailed)).ToMetricsBool();
                // A password on both sides gives n/a. Otherwise the flag is true when exactly one
                // side has a password.
                data["modified_password"] = (createEncryptedLinkRequest.Password.IsNotNullOrEmpty() && linkState.IsPasswordProtected) ? "n/a" : (createEncryptedLinkRequest.Password.IsNotNullOrEmpty() ^ linkState.IsPasswordProtected).ToMetricsBool();
                data["link_id"] = linkState.DatabaseId;
                data["result"] = "success";
            }
        }

        /// <summary>
        /// Replies with the add-in version message built by OutlookHelpers.
        /// </summary>
        private async Task SendVersionInfoAsync(NamedPipeServer.Client c)
        {
            var versionInfo = OutlookHelpers.GetOutlookAddinVersionMessage();
            try
            {
                await MessageStreamImplementation.SendMessageAsync(c, VersionInfoPrefix + versionInfo.Serialize());
            }
            catch (TimeoutException)
            {
                pipeServer.Restart("timeout");
            }
            catch (IOException)
            {
                pipeServer.Restart("pipe broken");
            }
            catch (Exception exception)
            {
                App.Current?.Logger?.LogAsync("Failed to send outlook message via pipe!", exception, Zenlavo.AsyncApi.Messages.Log.Types.Severity.Error);
            }
        }
        #endregion

        #region Private methods

        /// <summary>
        /// A tresor allows link sharing unless it is DRM-protected. Any failure to read its state
        /// counts as not shareable.
        /// </summary>
        private async Task<bool> CanShareInTresorAsync(TresorId tresorId)
        {
            App.Current.Logger.LogDebug();
            try
            {
                ProtoWrapper<TresorState> tresorState = await _coreService.Core.GetTresorStateAsync(tresorId);
                return !tresorState.Proto.IsDrm;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Handles a path that already lives in a synced tresor: nothing is uploaded, and the core
        /// initialises the link from the cloud copy. The link id is stored under the whole request
        /// path list so that create and modify can find it. Error texts for a CoreException come
        /// from EncryptedErrorMessageViewModel; the DRM refusal uses a fixed text.
        /// </summary>
        private async Task<UploadEncryptedLinkStatus> PrepareShareSyncedAsync(TresorId tresodId, string relPath, List<string> fsPaths)
        {
            App.Current.Logger.LogDebug();
            // Starts as a failure, so every early return reports Success false with the original
            // list.
            var status = new UploadEncryptedLinkStatus { FsPaths = fsPaths, Success = false };
            if (!await CanShareInTresorAsync(tresodId))
            {
                status.ErrorTitle = "Error";
                status.ErrorMessage = "Cannot create a link in this tresor.";
                return status;
            }

            InitLiveLinkFromCloudResult initResult;
            try
            {
                initResult = await _coreService.Core.InitLiveLinkFromCloudAsync(tresodId, relPath);
            }
            catch (CoreException ex)
            {
                var viewModel = new EncryptedErrorMessageViewModel(EncryptedErrorType.EarlyCheckError, ex.Error, _coreService.Cache.UserspaceState);
                status.ErrorTitle = viewModel.ErrorHeader;
                status.ErrorMessage = viewModel.ErrorText;
                return status;
            }

            // Add on the IDictionary interface throws for an existing key, so preparing the same
            // list again overwrites the entry through the indexer.
            if (!shellRequestRelPathsAndIds2.ContainsKey(fsPaths))
            {
                shellRequestRelPathsAndIds2.Add(fsPaths, initResult.Result.LinkIdWrapper);
            }
            else
            {
                shellRequestRelPathsAndIds2[fsPaths] = initResult.Result.LinkIdWrapper;
            }

            status.Url = initResult.Result.Url;
            status.Success = true;
            return status;
        }
              

        /// <summary>
        /// Prepares a link for a single path. A path inside a synced tresor goes either to the
        /// restricted-policy dialog or to PrepareShareSyncedAsync. Any other path is uploaded from
        /// local disk and tracked until its transfer group finishes, with throttled progress
        /// reports along the way.
        /// </summary>
        private async Task<UploadEncryptedLinkStatus> PrepareOneShareFileSilentAsync(ShellCommunicator.PrepareEncryptedLinkRequest request, Action<UploadProgress>? reportProgress, string fsPath)
        {
            App.Current.Logger.LogDebug();
            var pathResolver = SimpleIoc.Default.GetInstance<IFsPathResolverService>();
            // A null result means the path is not inside a known tresor, and it is handled as a
            // local upload below.
            Tuple<TresorId, string> relPath = pathResolver.ResolvePath(fsPath);
            if (relPath != null)
            {
                if (_coreService.Cache.UserspaceState.LiveLinkSharingPolicy == UserspaceState.Types.SharingPolicy.Restricted)
                {

                    // The Restricted result carries no error text, because the dialog opened here
                    // takes over.
                    OpenCreateLinkDialog(request);
                    return new UploadEncryptedLinkStatus
                    {
                        Success = false,
                        FsPaths = request.FsPaths,
                    };
                }
                else
                {
                    return await PrepareShareSyncedAsync(relPath.Item1, relPath.Item2, request.FsPaths);
                }
            }
            // Local uploads start here, and whichever branch below ends the attempt fills in link.
            var link = new UploadEncryptedLinkStatus { FsPaths = request.FsPaths };
            try
            {
                try
                {
                    // Starts without overwrite and without a password. The password and other link
                    // options are applied later by FinishShareFileSilentAsync.
                    InitLiveLinkFromLocalResult startResult = await _coreService.Core.InitLiveLinkFromLocalAsync(new[] { fsPath }, overWrite: false, password: null);

                    // The start result is the id of the transfer group that carries out the
                    // upload.
                    var groupId = (GroupId)startResult.Result;
                    // Starting at -5 lets the first event at 0 percent pass the 5-point threshold.
                    var progress = -5;
                    bool alreadySentUrl = false;

                    // Called for every transfer event. It stores the link id as soon as an event
                    // carries one, so the path list is mapped before the transfer completes. It
                    // sends a report when a URL first appears, from any group, or when this
                    // group's percentage has risen by at least 5 points since the last report.
                    void HandleProgress(ProtoWrapper<TransferGroupState> state)
                    {
                        if (!shellRequestRelPathsAndIds2.ContainsKey(request.FsPaths))
                        {
                            if (state.Proto.InitLiveLinkFromLocalResult?.LinkId != null)
                            {
                                shellRequestRelPathsAndIds2.Add(request.FsPaths, state.Proto.InitLiveLinkFromLocalResult.LinkIdWrapper);
                            }
                        }

                        var completedBytes = (double)state.Proto.CompletedBytes;
                        var totalBytes = (double)state.Proto.TotalBytes;
                        // The percentage is truncated to an integer: 3,700 of 10,000 bytes gives
                        // 37.
                        var percent = (int)(completedBytes / totalBytes * 100d);
                        var urlArrived = state.Proto?.InitLiveLinkFromLocalResult?.Url != null;

                        // && binds tighter than ||, so this reads as: the first URL has arrived,
                        // or this is our group and it has gained 5 points.
                        if (!alreadySentUrl && urlArrived || state.Id == groupId && percent >= progress + 5)
                        {
                            // Rounds down to a multiple of 5 before storing: 37 percent is
                            // reported as 35, and the next report needs at least 40.
                            progress = percent - (percent % 5);
                            // After a URL has been sent the first clause stays false, so later
                            // reports come only from the 5-point rule, still carrying the URL when
                            // present.
                            alreadySentUrl |= urlArrived;
                            reportProgress?.Invoke(new UploadProgress
                            {
                                Progress = progress,
                                TotalBytes = state.Proto.TotalBytes,
                                Url = state.Proto?.InitLiveLinkFromLocalResult?.Url ?? "",
                                FsPaths = request.FsPaths
                            });
                        }
                    }

                    // Waits until the transfer group ends, calling HandleProgress for its events.
                    // Item1 holds the final group state.
                    var result = await _transferService.WaitTransferResultAsync(TresorId.Empty, groupId, onProgress: HandleProgress);
                    InitLiveLinkResultInner linkResult = result.Item1.InitLiveLinkFromLocalResult;
                    var error = _transferService.GetError(result);

                    // Success comes from the transfer error, not from the link result. On success,
                    // the id and URL are taken from the final state, replacing any id stored
                    // during progress.
                    link.Success = !error.IsError();
                    if (link.Success)
                    {
                        if (!shellRequestRelPathsAndIds2.ContainsKey(request.FsPaths))
                        {
                            shellRequestRelPathsAndIds2.Add(request.FsPaths, linkResult.LinkIdWrapper);
                        }
                        else
                        {
                            shellRequestRelPathsAndIds2[request.FsPaths] = linkResult.LinkIdWrapper;
                        }

                        link.Url = linkResult.Url;
                        // A folder upload also shows a tray balloon naming the folder.
                        if (System.IO.Directory.Exists(fsPath))
                        {
                            NotifyIconManager.Instance.ShowBalloonTip("Zenlavo", System.IO.Path.GetFileName(fsPath) + " folder uploaded to Other uploads tresor");
                        }
                    }
                    else
                    {
                        var viewModel = new EncryptedErrorMessageViewModel(EncryptedErrorType.EarlyCheckError, error, _coreService.Cache.UserspaceState);
                        link.ErrorTitle = viewModel.ErrorHeader;
                        link.ErrorMessage = viewModel.ErrorText;
                    }

                    return link;
                }
                catch (CoreException prepareException)
                {
                    var vm = new EncryptedErrorMessageViewModel(EncryptedErrorType.EarlyCheckError, prepareException.Error, _coreService.Cache.UserspaceState);
                    link.ErrorTitle = vm.ErrorHeader;
                    link.ErrorMessage = vm.ErrorText;
                    link.Success = false;
                    return link;
                }
            }
            catch (CoreException exception)
            {
                // These outer handlers map a CoreException through the error view model and log
                // it. Any other exception gets the generic Outlook error and is logged.
                var vm = new EncryptedErrorMessageViewModel(EncryptedErrorType.EarlyCheckError, exception.Error, _coreService.Cache.UserspaceState);
                link.Success = false;
                link.ErrorTitle = vm.ErrorHeader;
                link.ErrorMessage = vm.ErrorText;
                await App.Current.Logger.LogErrorAsync("Failed to prepare link silently. ", exception);
                return link;
            }
            catch (Exception ex)
            {
                link.Success = false;
                link.ErrorTitle = Resources.Outlook_UnknownErrorHeader;
                link.ErrorMessage = Resources.Outlook_UnknownErrorDescription;
                link.FsPaths = request.FsPaths;
                await App.Current.Logger.LogErrorAsync("Failed to prepare link silently. ", ex);
                return link;
            }
        }

        /// <summary>
        /// Entry point for the background phase of a prepare request. It rejects an empty list and
        /// a Disabled sharing policy with error texts, and hands a single path to
        /// PrepareOneShareFileSilentAsync. Several paths are uploaded together as one local link,
        /// with the same progress and id handling. Restricted is not checked here because
        /// PrepareLinkAsync answers that case before this runs.
        /// </summary>
        private async Task<UploadEncryptedLinkStatus> PrepareShareFileSilentAsync(ShellCommunicator.PrepareEncryptedLinkRequest request, Action<UploadProgress>? reportProgress)
        {
            App.Current.Logger.LogDebug();
            var link = new UploadEncryptedLinkStatus { FsPaths = request.FsPaths };

            // A null or empty list fails with the generic early-check text.
            if (request.FsPaths == null || request.FsPaths.Count == 0)
            {
                link.ErrorTitle = Resources.Generic_Error;
                link.ErrorMessage = Resources.EncryptedLinkErrorMessage_EarlyCheck_UltraUnknownDesc;
                return link;
            }

            if (_coreService.Cache.UserspaceState.LiveLinkSharingPolicy == UserspaceState.Types.SharingPolicy.Disabled)
            {
                link.ErrorTitle = Resources.SharingPolicy_CreateLinkError_Title;
                link.ErrorMessage = Resources.SharingPolicy_CreateLinkError_Description;
                return link;
            }

            // Only a single path is checked against synced tresors; a list of two or more is
            // always uploaded from local disk.
            if (request.FsPaths?.Count == 1)
            {
                return await PrepareOneShareFileSilentAsync(request, reportProgress, request.FsPaths[0]);
            }

            try
            {
                try
                {
                    // All paths go into one transfer group and one link.
                    var startResult = await _coreService.Core.InitLiveLinkFromLocalAsync(request.FsPaths?.ToArray(), overWrite: false, password: null);

                    var groupId = (GroupId)startResult.Result;
                    var progress = -5;
                    bool alreadySentUrl = false;

                    // Uses the same reporting rules as a single path: 5-point steps starting from
                    // -5, plus one report when a URL first appears.
                    void HandleProgress(ProtoWrapper<TransferGroupState> state)
                    {
                        if (!shellRequestRelPathsAndIds2.ContainsKey(request.FsPaths))
                        {
                            if (state.Proto.InitLiveLinkFromLocalResult?.LinkId != null)
                            {
                                shellRequestRelPathsAndIds2.Add(request.FsPaths, state.Proto.InitLiveLinkFromLocalResult.LinkIdWrapper);
                            }
                        }

                        var completedBytes = (double)state.Proto.CompletedBytes;
                        var totalBytes = (double)state.Proto.TotalBytes;
                        var percent = (int)(completedBytes / totalBytes * 100d);
                        var urlArrived = state.Proto?.InitLiveLinkFromLocalResult?.Url != null;

                        if (!alreadySentUrl && urlArrived || state.Id == groupId && percent >= progress + 5)
                        {
                            progress = percent - (percent % 5);
                            alreadySentUrl |= urlArrived;
                            reportProgress?.Invoke(new UploadProgress
                            {
                                Progress = progress,
                                TotalBytes = state.Proto.TotalBytes,      
                                Url = state.Proto?.InitLiveLinkFromLocalResult?.Url ?? "",
                                FsPaths = request.FsPaths
                            });
                        }
                    }

                    var result = await _transferService.WaitTransferResultAsync(TresorId.Empty, groupId, onProgress: HandleProgress);
                    InitLiveLinkResultInner InitLiveLinkFromLocalResult = result.Item1.InitLiveLinkFromLocalResult;
                    var error = _transferService.GetError(result);

                    link.Success = !error.IsError();
                    if (link.Success)
                    {
                        if (!shellRequestRelPathsAndIds2.ContainsKey(request.FsPaths))
                        {
                            shellRequestRelPathsAndIds2.Add(request.FsPaths, InitLiveLinkFromLocalResult.LinkIdWrapper);
                        }
                        else
                        {
                            shellRequestRelPathsAndIds2[request.FsPaths] = InitLiveLinkFromLocalResult.LinkIdWrapper;
                        }

                        link.Url = InitLiveLinkFromLocalResult.Url;
                    }
                    else
                    {
                        var viewModel = new EncryptedErrorMessageViewModel(EncryptedErrorType.EarlyCheckError, error, _coreService.Cache.UserspaceState);
                        link.ErrorTitle = viewModel.ErrorHeader;
                        link.ErrorMessage = viewModel.ErrorText;
                    }

                    return link;
                }
                catch (CoreException prepareException)
                {
                    var vm = new EncryptedErrorMessageViewModel(EncryptedErrorType.EarlyCheckError, prepareException.Error, _coreService.Cache.UserspaceState);
                    link.ErrorTitle = vm.ErrorHeader;
                    link.ErrorMessage = vm.ErrorText;
                    link.Success = false;
                    return link;
                }
            }
            catch (CoreException exception)
            {
                var vm = new EncryptedErrorMessageViewModel(EncryptedErrorType.EarlyCheckError, exception.Error, _coreService.Cache.UserspaceState);
                link.Success = false;
                link.ErrorTitle = vm.ErrorHeader;
                link.ErrorMessage = vm.ErrorText;
                await App.Current.Logger.LogErrorAsync("Failed to prepare link silently. ", exception);
                return link;
            }
            catch (Exception ex)
            {
                link.Success = false;
                link.ErrorTitle = Resources.Outlook_UnknownErrorHeader;
                link.ErrorMessage = Resources.Outlook_UnknownErrorDescription;
                link.FsPaths = request.FsPaths;
                await App.Current.Logger.LogErrorAsync("Failed to prepare link silently. ", ex);
                return link;
            }
        }
        /// <summary>
        /// Applies the user's chosen options to a link prepared earlier. The link id comes from
        /// shellRequestRelPathsAndIds2 by the request's path list and must also be in the live link
        /// cache; a miss in either returns a generic failure with no link state. On success it
        /// returns the reply together with the link's state read back from the core.
        /// </summary>
        private async Task<Tuple<CreateEncryptedLinkResponse, LiveLinkState?>> FinishShareFileSilentAsync(ShellCommunicator.CreateEncryptedLinkRequest request)
        {
            App.Current.Logger.LogDebug();
       
            var rel = request.FsPaths!;
            Id linkId;

            try
            {
                // The indexer throws when the list was never prepared, and the catch turns that
                // into a failure.
                var x = shellRequestRelPathsAndIds2[rel];
                linkId = x;
            }
            catch (Exception ex)
            {
                await App.Current.Logger.LogErrorAsync("Failed to get the link id from the prepared request rel paths!", ex);
                return new CreateEncryptedLinkResponse
                {
                    Success = false,
                    ErrorTitle = Resources.Outlook_UnknownErrorHeader,
                    ErrorMessage = Resources.Outlook_UnknownErrorDescription,
                    FsPaths = request.FsPaths
                }.To<CreateEncryptedLinkResponse, LiveLinkState>(null);
            }

            // The id must still be in the live link cache, because the link's tresor is taken from
            // there.
            if (!_coreService.Cache.LiveLinks.ContainsKey(linkId))
            {
                return new CreateEncryptedLinkResponse
                {
                    Success = false,
                    ErrorTitle = Resources.Outlook_UnknownErrorHeader,
                    ErrorMessage = Resources.Outlook_UnknownErrorDescription,
                    FsPaths = request.FsPaths
                }.To<CreateEncryptedLinkResponse, LiveLinkState>(null);
            }

            var tresorId = _coreService.Cache.LiveLinks[linkId].TresorId;

            try
            {
                DateTime currentTime = DateTime.Now;
                // A positive ExpirationDays gives now plus that many days, and otherwise 30 days
                // is used. For example, 0 gives a date 30 days out that is sent with hasExpiration
                // false.
                var expirationDate = currentTime.ToUniversalTime() + TimeSpan.FromDays((uint)(request.ExpirationDays > 0 ? request.ExpirationDays : 30));

                var hasDynamicField = request.HasDynamicField;

                var hasWatermarkText = request.HasStaticText;

                // Starts from the user's default watermark settings, or fresh defaults, and
                // overrides the dynamic field and the static text. The settings are sent only when
                // the request asks for a watermark.
                var watermarkSettings = _coreService.Cache.UserspaceState.DefaultLiveLinkWatermarkSettings ?? Extension.ToDefault(new LiveLinkState.Types.WatermarkSettings());
                watermarkSettings.HasDynamicField = hasDynamicField;
                watermarkSettings.StaticText = hasWatermarkText ? request.StaticText.Trim() : "";

                // An allow list is sent only when addresses are given or subscription access is
                // set; otherwise null is sent.
                var emailWhitelist = (request.WhiteListAllowedUsersList.IsNotEmptyOrNull() || request.WhiteSubscriptionAccess) ? new LiveLinkState.Types.EmailWhitelist
                {
                    EmailOrDomain = { request.WhiteListAllowedUsersList },
                    SubscriptionAccess = request.WhiteSubscriptionAccess
                } : null;

                // When both flags are set, verification wins over detailed tracking.
                var overridingTrackingState = request.IsVerifiedTracking ? LiveLinkState.Types.TrackingState.WithVerification :
                                              (request.IsDetailedTracking ? LiveLinkState.Types.TrackingState.WithDetailedTracking :
                                                                          LiveLinkState.Types.TrackingState.WithMinimalTracking);

                await _coreService.Core.CreateLiveLinkAsync(
                    liveLinkId: linkId,
                    tresorId: tresorId,
                    password: request.Password,
                    hasDownloadLimit: request.DownloadLimit != 0,           // max. number of downloads
                    downloadLimit: request.DownloadLimit,
                    hasExpiration: request.ExpirationDays != 0,
                    expiration: expirationDate.ToUnixTime(),
                    trackingState: overridingTrackingState,
                    consumptionTrackingState: request.IsPageviewTrackingEnabled,
                    isDownloadProtected: request.IsDownloadProtection,
                    hasEmailNotification: request.IsEmailNotification,
                    watermarkSettings: request.HasWatermark ? watermarkSettings : null,
                    protectWithOtp: false,
                    emailWhitelist: emailWhitelist);

                // The state is read twice: with TresorId.Empty for the database id and the
                // returned state, and with the tresor id for the URL.
                var res = await _coreService.Core.GetLiveLinkStateAsync(linkId, TresorId.Empty);
                var copyRes = new CreateEncryptedLinkResponse
                {
                    Success = true,
                    FsPaths = request.FsPaths,
                    Url = (await _coreService.Core.GetLiveLinkStateAsync(linkId, tresorId)).Proto.Url,
                    DatabaseId = res.Proto.DatabaseId
                };
                // The proto from the first read becomes the link state that CreateLinkAsync uses
                // for the link_id metric.
                return Tuple.Create(copyRes, res.Proto);
            }
            catch (CoreException ex)
            {
                var viewModel = new EncryptedErrorMessageViewModel(EncryptedErrorType.EarlyCheckError, ex.Error, _coreService.Cache.UserspaceState);
                var response = new CreateEncryptedLinkResponse
                {
                    Success = false,
                    ErrorTitle = viewModel.ErrorHeader,
                    ErrorMessage = viewModel.ErrorText,
                    FsPaths = request.FsPaths
                };
                await App.Current.Logger.LogErrorAsync("Failed to create link silently. ", ex);
                return Tuple.Create(response, (LiveLinkState?)null);
            }
            catch (Exception ex)
            {
                await App.Current.Logger.LogErrorAsync("Failed to create link silently.", ex);
                var response = new CreateEncryptedLinkResponse
                {
                    Success = false,
                    ErrorTitle = Resources.Outlook_UnknownErrorHeader,
                    ErrorMessage = Resources.Outlook_UnknownErrorDescription,
                    FsPaths = request.FsPaths
                };
                return Tuple.Create(response, (LiveLinkState?)null);
            }
        }

        /// <summary>
        /// Changes an existing link to match the request. It finds the link like
        /// FinishShareFileSilentAsync does, but also requires the link's tresor to be in the cache.
        /// It then reads the current state from the core. For several settings it works out whether
        /// the request differs from that state, and passes null or a false changed flag when it
        /// does not. The URL in the reply is the one read before the change.
        /// </summary>
        private async Task<CreateEncryptedLinkResponse> ModifySilentAsync(ShellCommunicator.CreateEncryptedLinkRequest request)
        {
            App.Current.Logger.LogDebug();
  
            var rel = request.FsPaths!;
            Id linkId;

            try
            {
                var x = shellRequestRelPathsAndIds2[rel];
                linkId = x;
            }
            catch (Exception ex)
            {
                await App.Current.Logger.LogErrorAsync("Failed to get the link id from the prepared request rel paths!", ex);
                return new CreateEncryptedLinkResponse
                {
                    Success = false,
                    ErrorTitle = Resources.Outlook_UnknownErrorHeader,
                    ErrorMessage = Resources.Outlook_UnknownErrorDescription,
                    FsPaths = request.FsPaths
                };
            }

            // A link whose tresor is missing from the cache fails the same way as an unknown link.
            if (!_coreService.Cache.LiveLinks.TryGetValue(linkId, out var linkState) ||
                !_coreService.Cache.Tresors.TryGetValue(linkState.TresorId, out var tresorState))
            {
                return new CreateEncryptedLinkResponse
                {
                    Success = false,
                    ErrorTitle = Resources.Outlook_UnknownErrorHeader,
                    ErrorMessage = Resources.Outlook_UnknownErrorDescription,
                    FsPaths = request.FsPaths
                };
            }

            var tresorId = tresorState.TresorId;

            try
            {
                var currentTime = DateTime.Now;
                // Uses the same 30-day fallback as finishing a link when ExpirationDays is zero or
                // less.
                var expirationDate = currentTime.ToUniversalTime() + TimeSpan.FromDays((uint)(request.ExpirationDays > 0 ? (int)request.ExpirationDays : 30));
                var currentLinkState = (await _coreService.Core.GetLiveLinkStateAsync(linkId, tresorId)).Proto;

                var overridingTrackingState = request.IsVerifiedTracking ? LiveLinkState.Types.TrackingState.WithVerification :
                                              (request.IsDetailedTracking ? LiveLinkState.Types.TrackingState.WithDetailedTracking :
                                                                          LiveLinkState.Types.TrackingState.WithMinimalTracking);

                // Null unless the request's page-view flag differs from whether the link currently
                // has Detailed consumption tracking. For example, a request of true on a Detailed
                // link gives null.
                var consumptionTrackingState = request.IsPageviewTrackingEnabled != (currentLinkState.ConsumptionTrackingState == LiveLinkState.Types.ConsumptionTrackingState.Detailed) ?
                    request.IsPageviewTrackingEnabled : (bool?)null;

                var hasEmailNotificationFeatureFlag = _coreService.Cache.UserspaceState.HasEmailNotificationFeatureFlag();
                var emailNotificationChanged = currentLinkState.EmailNotification != request.IsEmailNotification;
                // Null unless the email notification feature flag is on and the value has changed.
                var emailNotification = hasEmailNotificationFeatureFlag && emailNotificationChanged
                                        ? request.IsEmailNotification
                                        : (bool?)null;

                var hasDynamicField = request.HasDynamicField;
                var staticText = request.HasStaticText ? request.StaticText.Trim() : "";
                var currentWatermarkSettings = currentLinkState.WatermarkSettings;
                // Starts from the current settings if any, else the user default, else fresh
                // defaults, and then overwrites the two fields below.
                var watermarkSettings = currentWatermarkSettings ?? _coreService.Cache.UserspaceState.DefaultLiveLinkWatermarkSettings ?? Extension.ToDefault(new LiveLinkState.Types.WatermarkSettings());
                var hasWatermarkFeatureFlag = _coreService.Cache.UserspaceState.IsWatermarkForLiveLinksEnabled;
                // With no current watermark settings, the first comparison is null against a bool
                // and so true, and || never reaches the StaticText access on null. With the
                // feature flag off, the result is always false.
                var hasWatermarkSettingChanged = hasWatermarkFeatureFlag && (currentWatermarkSettings?.HasDynamicField != hasDynamicField || currentWatermarkSettings.StaticText != staticText);
                watermarkSettings.HasDynamicField = hasDynamicField;
                watermarkSettings.StaticText = staticText;
                // Watermark settings are sent only when the request asks for a watermark and the
                // feature is enabled; otherwise null is sent.
                var broWatermarkSettings = request.HasWatermark && _coreService.Cache.UserspaceState.IsWatermarkForLiveLinksEnabled
                                        ? watermarkSettings
                                        : null;

                // Subscription access takes precedence: when it is set, the listed addresses are
                // not added.
                var newEmailWhitelist = new LiveLinkState.Types.EmailWhitelist();
                if (request.WhiteSubscriptionAccess)
                {
                    newEmailWhitelist.SubscriptionAccess = true;
                }
                else if (request.WhiteListAllowedUsersList.IsNotEmptyOrNull())
                {
                    newEmailWhitelist.EmailOrDomain.AddRange(request.WhiteListAllowedUsersList);
                }
                var emailWhitelistDesired = request.WhiteSubscriptionAccess || request.WhiteListAllowedUsersList.IsNotEmptyOrNull();
                // True when the link goes from unrestricted to restricted or back: either there is
                // no current list and one is wanted, or there is a current list and none is
                // wanted.
                var emailWhitelistRestrictionChanged = (currentLinkState.EmailWhitelist == null) == emailWhitelistDesired;
                // When a list exists on both sides, a change in subscription access or in the
                // sorted addresses also counts. Order alone does not: [b, a] against [a, b] counts
                // as unchanged.
                var emailWhitelistDefinitionStartedChanging = currentLinkState.EmailWhitelist != null && newEmailWhitelist != null &&
                    (currentLinkState.EmailWhitelist.SubscriptionAccess != newEmailWhitelist.SubscriptionAccess ||
                    !currentLinkState.EmailWhitelist.EmailOrDomain.OrderBy(x => x).ToList().SequenceEqual(newEmailWhitelist.EmailOrDomain.OrderBy(x => x).ToList()));
                var emailWhitelistChanged = emailWhitelistRestrictionChanged || emailWhitelistDefinitionStartedChanging;

                // A password counts as present only when non-empty, and the tracking state is
                // flagged as changed only when it differs from the current one.
                await _coreService.Core.ModifyLiveLinkAsync(
                    linkId: linkId,
                    tresorId: tresorId,
                    hasDownloadLimit: request.DownloadLimit != 0,           // max. number of downloads
                    downloadLimit: request.DownloadLimit,
                    hasExpiration: request.ExpirationDays != 0,
                    expiration: expirationDate.ToUnixTime(),
                    hasPassword: !string.IsNullOrEmpty(request.Password),
                    password: request.Password,
                    trackingStateChanged: (currentLinkState.TrackingState != overridingTrackingState),
                    trackingState: overridingTrackingState,
                    consumptionTrackingState: consumptionTrackingState,
                    isDownloadProtected: request.IsDownloadProtection,
                    hasEmailNotification: emailNotification,
                    true,
                    hasWatermarkSettingChanged,
                    broWatermarkSettings,
                    emailWhitelistChanged,
                    newEmailWhitelist);
                return new CreateEncryptedLinkResponse { Success = true, FsPaths = request.FsPaths, Url = currentLinkState.Url };
            }
            catch (CoreException ex)
            {
                var response = new CreateEncryptedLinkResponse
                {
                    Success = false,
                    ErrorTitle = Resources.LL_ModifyLinkFailedHeader,
                    ErrorMessage = Resources.LL_ModifyLinkFailedDescription,
                    FsPaths = request.FsPaths
                };
                await App.Current.Logger.LogErrorAsync("Failed to modify link silently. ", ex);
                return response;
            }
            catch (Exception ex)
            {
                await App.Current.Logger.LogErrorAsync("Failed to modify link silently.", ex);
                var response = new CreateEncryptedLinkResponse
                {
                    Success = false,
                    ErrorTitle = Resources.Outlook_UnknownErrorHeader,
                    ErrorMessage = Resources.Outlook_UnknownErrorDescription,
                    FsPaths = request.FsPaths
                };
                return response;
            }
        }

        private async Task CancelShellShareFileAsync(ShellCommunicator.CancelRequest request)
        {
            await Task.Delay(0);
        }

        /// <summary>
        /// Records the user-info metric at most once an hour, using local time. With a last record
        /// at 10:00, a request at 10:30 is skipped, and one at 11:05 records the metric and moves
        /// the mark.
        /// </summary>
        private void LogUserInfoRequestIfNeeded()
        {
            if (DateTime.Now - _lastTimeLogged > TimeSpan.FromHours(1))
            {
                UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_Outlook_UserInfoRequested, false);
                _lastTimeLogged = DateTime.Now;
            }
        }

        /// <summary>
        /// Returns the text before the first space, or the whole message when there is no space.
        /// "getExistingLinkRequest {...}" gives getExistingLinkRequest, and "getUserInfo" is
        /// returned as is.
        /// </summary>
        private string GetCommand(string message)
        {
            var i = message.IndexOf(" ", StringComparison.InvariantCultureIgnoreCase);
            if (i != -1)
            {
                return message.Substring(0, i);
            }

            return message;
        }

        /// <summary>
        /// Returns the text after the first space with all leading spaces removed, or an empty
        /// string when the message has no space. For example, "cancelRequest   {...}" gives
        /// "{...}".
        /// </summary>
        private string GetRequest(string message)
        {
            var i = message.IndexOf(" ", StringComparison.InvariantCultureIgnoreCase);
            var str = i == -1
                    ? string.Empty
                    : message.Substring(i);

            while (str.StartsWith(" "))
            {
                str = str.Substring(1);
            }

            return str;
        }

        /// <summary>
        /// Any exception while checking counts as not a directory, so the metric counts never
        /// throw.
        /// </summary>
        private bool IsExistingDirectorySafe(string filePath)
        {
            try
            {
                if (Directory.Exists(filePath))
                    return true;
            }
            catch { }
            return false;
        }

        /// <summary>
        /// Handles failures the same way as TrySendAsync, but takes the send as a delegate so the
        /// email handlers can wrap any call.
        /// </summary>
        private async Task HandleErrorsAsync(Func<Task> task)
        {
            try
            {
                await task();
            }
            catch (TimeoutException)
            {
                pipeServer.Restart("timeout");
            }
            catch (IOException)
            {
                pipeServer.Restart("pipe broken");
            }
            catch (Exception exception)
            {
                App.Current?.Logger?.LogAsync("Failed to send outlook message via pipe!", exception, Zenlavo.AsyncApi.Messages.Log.Types.Severity.Error);
            }
        }
        #endregion
    }
}
