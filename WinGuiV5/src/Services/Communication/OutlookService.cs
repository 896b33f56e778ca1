/*
 * Serves the mail-client add-in over a named pipe. HandleMessageAsync turns each JSON message into
 * its concrete request type and dispatches it to a handler, which calls the core and replies
 * through the shared MessageQueue. Decode handlers subscribe to the core's TransferGroupStateEvent
 * before starting a transfer, then wait on a TaskCompletionSource until the matching group reports
 * Done. Link creation takes two steps: a prepare request uploads or registers the files and stores
 * the new link id in shellRequestRelPathsAndIds2 under the path list, and a later create or modify
 * request for the same paths looks that id up. Userspace state events drive registry updates, user
 * info pushes and the email encryption onboarding status kept in the app's global data.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Threading;
using Communication;
using Communication.Enums;
using GalaSoft.MvvmLight.Ioc;
using Newtonsoft.Json;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Enums;
using WinGuiV5.Metrics.LiveLink;
using WinGuiV5.Model;
using WinGuiV5.NamedPipe;
using WinGuiV5.Outlook;
using WinGuiV5.Services.Share;
using WinGuiV5.ShellCommunicator;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.AsyncApiExtensions;
using WinGuiV5.Utilities.CollectionExtensions;
using WinGuiV5.Utilities.EqualityComparers;
using WinGuiV5.ViewModel;

namespace WinGuiV5.Services.Communication;

public class OutlookService : IOutlookService, IDisposable
{
    private readonly ICoreService _coreService;
    private readonly ILoginService _loginService;
    private readonly ITransferService _transferService;
    private readonly ILiveLinkService _liveLinkService;
    private readonly IWindowService _windowService;
    private readonly IIconService _iconService;
    private readonly WinGuiV5.Model.ILogger _logger;
    private readonly INavigationService _navigationService;
    private readonly List<IMessageStream> _clients = new List<IMessageStream>();
    private NamedPipeServer pipeServer;
    /// <summary>
    /// Starting at DateTime.MinValue makes the first user-info request pass the one-hour check in
    /// LogUserInfoRequestIfNeeded, so it is always logged.
    /// </summary>
    private DateTime _lastTimeLogged = DateTime.MinValue;
    /// <summary>
    /// Starting at DateTime.MinValue lets the first NotifyUserAboutPluginRestartIfNeeded call show
    /// its balloon. Later calls are throttled by restartNotificationFrequency.
    /// </summary>
    private DateTime _lastTimeUserNotified = DateTime.MinValue;
    /// <summary>
    /// Minimum gap between two restart balloons. For example, after a balloon shown 20 minutes ago
    /// the next call returns silently, while one made 31 minutes after it shows a new balloon.
    /// </summary>
    private readonly TimeSpan restartNotificationFrequency = TimeSpan.FromMinutes(30);
    /// <summary>
    /// Maps the FsPaths list of a prepare request to the link id the core created for it. The
    /// prepare paths fill it, and FinishShareFileSilentAsync, ModifySilentAsync and CreateLinkAsync
    /// read it. A later request deserializes its own list object, so it finds the entry only
    /// through StringListItemsEqualityComparer, never by reference. An entry is overwritten, not
    /// added again, when the same paths are prepared a second time.
    /// </summary>
    readonly IDictionary<List<string>, Id> shellRequestRelPathsAndIds2 = new ConcurrentDictionary<List<string>, Id>(new StringListItemsEqualityComparer());
    /// <summary>
    /// Every outgoing pipe message goes through this queue, and HandleMessageAsync adds each
    /// sending client to it before dispatch. Passing a null client to its SendMessage is how
    /// unsolicited messages, such as onboarding and restart requests, are sent.
    /// </summary>
    private MessageQueue _messageQueue;
    /// <summary>
    /// Set once by SubscribeForCoreEvents and never cleared, so the userspace handler is attached
    /// at most once.
    /// </summary>
    private bool _isSubscribed;

    /// <summary>
    /// Link browsers opened by OpenLiveLinkInnerAsync, keyed by GetLinkBrowserKey(link). Each
    /// entry's CreationTime drives the 35-minute reuse window. Because it is a
    /// ConcurrentDictionary, two requests for the same link can race, and the GetOrAdd and
    /// TryRemove calls below resolve that race.
    /// </summary>
    private readonly ConcurrentDictionary<string, LiveLinkBrowserCacheEntry> _liveLinkBrowsers;

    /// <summary>
    /// One cached browser: the core's tresor id for the opened link, and its creation time, which
    /// is always stored from DateTime.UtcNow and compared against DateTime.UtcNow.
    /// </summary>
    private class LiveLinkBrowserCacheEntry
    {
        public TresorId TresorId { get; set; }
        public DateTime CreationTime { get; set; }
    }

    /// <summary>
    /// Only stores dependencies and creates the browser cache and message queue. The pipe server
    /// reaches the queue later, through Initialize, and core events are attached separately by
    /// SubscribeForCoreEvents.
    /// </summary>
    public OutlookService(
        ICoreService coreService,
        ILoginService loginService,
        ITransferService transferService,
        ILiveLinkService liveLinkService,
        IWindowService windowService,
        WinGuiV5.Model.ILogger logger,
        IIconService iconService,
        INavigationService navigationService)
    {
        _coreService = coreService;
        _loginService = loginService;
        _transferService = transferService;
        _liveLinkService = liveLinkService;
        _windowService = windowService;
        _iconService = iconService;
        _logger = logger;
        _navigationService = navigationService;
        _liveLinkBrowsers = new ConcurrentDictionary<string, LiveLinkBrowserCacheEntry>();
        _messageQueue = new MessageQueue(_logger);
    }

    /// <summary>
    /// After the first call, later calls return at once, even with a different core, because
    /// _isSubscribed is never reset.
    /// </summary>
    public void SubscribeForCoreEvents(Core core)
    {
        if (_isSubscribed)
        {
            return;
        }

        core.UserspaceStateEvent += Core_UserspaceStateEvent;
        _isSubscribed = true;
    }

    public void Dispose()
    {
        // Detaches the handler from _coreService.Core. Removing a delegate that isn't attached has
        // no effect on a .NET event, so this line does nothing harmful when SubscribeForCoreEvents
        // never ran.
        _coreService.Core.UserspaceStateEvent -= Core_UserspaceStateEvent;
    }

    /// <summary>
    /// Returns without awaiting, so the core's event call doesn't wait for registry, pipe or
    /// onboarding work. Each step inside HandleUserspaceStateChangedOutlookAsync catches and logs
    /// its own exceptions.
    /// </summary>
    private void Core_UserspaceStateEvent(CoreBase core, ProtoWrapper<UserspaceState> arg)
    {
        TaskUtilities.FireAndForgetQuietAsync(HandleUserspaceStateChangedOutlookAsync(arg.Proto));
    }

    /// <summary>
    /// Three independent steps, each in its own try, so a failure in the registry step doesn't stop
    /// the user info push or onboarding. They run in a fixed order: form region registry keys
    /// first, then user info, then onboarding.
    /// </summary>
    private async Task HandleUserspaceStateChangedOutlookAsync(UserspaceState state)
    {
        try
        {
            OutlookHelpers.AddOrRemoveFormRegionsKeysIfNeeded(state);
        }
        catch(Exception e)
        {
            await _logger.LogErrorAsync("Failed to edit registry keys", e);
        }

        try
        {
            // User info is only pushed while the mail client runs. SendUserInfo is called without
            // a client here, so the queue gets a null target, as for other unsolicited messages.
            if(OutlookHelpers.IsOutlookRunning())
            {
                SendUserInfo();
            }
        }
        catch(Exception e)
        {
            await _logger.LogErrorAsync("Failed to send fresh userinfo for outlook", e);
        }

        try
        {
            await HandleEmailEncryptionActivatedAsync(state);
        }
        catch(Exception e)
        {
            await _logger.LogErrorAsync("Failed to activate email encryption onboarding", e);
        }
    }

    /// <summary>
    /// Drives the onboarding status. Acknowledged and Aborted are final for this method. Sent means
    /// the request is resent on each userspace event until the add-in answers with
    /// StartEmailEncryptionOnboardingResponse. Any other status opens or attaches to the mail
    /// client, sends the request and moves to Sent, or moves to Aborted on failure.
    /// </summary>
    private async Task HandleEmailEncryptionActivatedAsync(UserspaceState userspaceState)
    {
        // Stops early once onboarding is finished or given up, or when the userspace reports email
        // encryption as unavailable, meaning any error code other than Ok.
        if(App.Current.Global.GlobalSpecificData.EmailEncryptionOnboardingStartStatus == EmailEncryptionOnboardingStartStatus.Acknowledged
            || App.Current.Global.GlobalSpecificData.EmailEncryptionOnboardingStartStatus == EmailEncryptionOnboardingStartStatus.Aborted
            || userspaceState.IsEmailEncryptionAvailable != Error.Types.ErrorCode.Ok)
        {
            return;
        }

        // Aborted is written to global data, so later userspace events stop at the first check and
        // never ask again whether the mail client is installed.
        if(!OutlookHelpers.IsOutlookInstalled())
        {
            await _logger.LogAsync("Outlook is not installed, aborting EE onboarding");
            App.Current.Global.GlobalSpecificData.EmailEncryptionOnboardingStartStatus = EmailEncryptionOnboardingStartStatus.Aborted;
            return;
        }

        // Already sent but not yet acknowledged: the request goes out again without opening the
        // mail client again, and with Forced left false.
        if(App.Current.Global.GlobalSpecificData.EmailEncryptionOnboardingStartStatus ==  EmailEncryptionOnboardingStartStatus.Sent)
        {
            SendStartEmailEncryptionOnboarding();
            return;
        }

        var featureLinkService = SimpleIoc.Default.GetInstance<IFeatureLinkService>();
        // A pending request from the feature link service forces an instant start. The mail client
        // is actually opened and the request is sent with Forced set to true. Otherwise only the
        // application object is obtained through IOutlookInteropService and the request goes out
        // unforced.
        bool isInstantOnboardingStart = featureLinkService.HasUnhandledEmailEncryptionOnboardingRequest;
        try
        {
            if(isInstantOnboardingStart)
            {
                await OutlookHelpers.OpenOutlookAsync();
            }
            else
            {
                await SimpleIoc.Default.GetInstance<IOutlookInteropService>().GetOutlookApplicationObjectAsync();
            }

            // Sent is written only after the open or attach step returned without an exception. If
            // that step throws, the catch below sets Aborted instead, and the metric is skipped.
            SendStartEmailEncryptionOnboarding(isInstantOnboardingStart);
            App.Current.Global.GlobalSpecificData.EmailEncryptionOnboardingStartStatus = EmailEncryptionOnboardingStartStatus.Sent;
            await SimpleIoc.Default.GetInstance<IMetricsLogger>().LogMetricAsync(ExtendedMetricsType.Email_Encryption_OnboardingStarted);
        }
        catch(Exception ex)
        {
            await _logger.LogAsync("Unable to start outlook for EmailEncryption Onboarding, aborting", ex, Log.Types.Severity.Error);
            App.Current.Global.GlobalSpecificData.EmailEncryptionOnboardingStartStatus = EmailEncryptionOnboardingStartStatus.Aborted;
        }
        finally
        {
            // Runs on success and on failure alike, so a feature-link request is acted on at most
            // once. It is not reached by the early returns above, so a pending request survives
            // those.
            featureLinkService.HasUnhandledEmailEncryptionOnboardingRequest = false;
        }
    }

    /// <summary>
    /// Hands the pipe server to the message queue. The constructor doesn't, so the queue has no
    /// server until this is called.
    /// </summary>
    public void Initialize(NamedPipeServer namedPipeServer)
    {
        pipeServer = namedPipeServer;
        _messageQueue.InitPipeServer(pipeServer);
    }

    /// <summary>
    /// With a specific client, the message is always queued. With a null client it is dropped
    /// unless the mail client is both installed and running.
    /// </summary>
    private void SendMessage(IMessageStream client, MessageRequest message)
    {
        if (client is null && (!OutlookHelpers.IsOutlookInstalled() || !OutlookHelpers.IsOutlookRunning()))
        {
            return;
        }
        _messageQueue.SendMessage(client, message);
    }

    /// <summary>
    /// Registers the client with the queue, then reads the Type field, first as a request and then
    /// as a response, because the two base classes are deserialized separately. The type is checked
    /// by IsPipeMessageType before the raw string is deserialized into it. If both Type fields are
    /// null the check is skipped, JsonConvert yields an untyped object, and it falls to the default
    /// case.
    /// </summary>
    public async Task HandleMessageAsync(NamedPipeServer.Client client, string message)
    {
        _messageQueue.Add(client);
        var message2 = JsonConvert.DeserializeObject<MessageRequestBase>(message);
        var messageType = message2.Type ?? JsonConvert.DeserializeObject<MessageResponseBase>(message).Type;

        if (messageType != null && !IsPipeMessageType(messageType))
        {
            await _logger.LogErrorAsync("Unsupported message type: " + messageType.FullName);
            return;
        }

        var messageTyped = JsonConvert.DeserializeObject(message, messageType);

        // Cases are tested from top to bottom and the first matching type wins. A request class
        // derived from a class handled in an earlier case would land in that earlier case, so a
        // case for a subclass must go above its base.
        switch (messageTyped)
        {
            // Each user-info request is answered, but its metric is logged at most once an hour by
            // LogUserInfoRequestIfNeeded.
            case UserInfoRequest _:
                SendUserInfo(client);
                LogUserInfoRequestIfNeeded();
                break;

            case ContactInfoRequest _:
                SendContactInfo(client);
                break;

            case VersionInfoRequest _:
                SendVersionInfo(client);
                break;
            // First step of link sharing: this reply tells the add-in whether it may proceed, and
            // progress and the final status follow. The create or modify requests below finish the
            // link using the id this step stored.
            case PrepareEncryptedLinkRequest linkRequest:
                await PrepareLinkAsync(client, linkRequest);
                break;
            case CancelRequest cancelRequest:
                await CancelRequestAsync(cancelRequest);
                break;
            case PrepareSaveAttachmentsRequest:
                await PrepareAttachmentsAsync(client);
                break;
            case SaveAttachmentsRequest saveAttachmentRequest:
                SaveAttachments(saveAttachmentRequest);
                break;
            // Create and modify handlers receive the raw JSON string rather than the typed object
            // and deserialize it again into their request class.
            case CreateEncryptedLinkRequest _:
                await CreateLinkAsync(client, message);
                break;
            case ModifyEncryptedLinkRequest _:
                await ModifyLinkAsync(client, message);
                break;
            // A bare FsPath message asks for the existing link of one file and is answered with a
            // LiveLinkForFsPath.
            case FsPath fsPath:
                await GetExistingLinkAsync(client, fsPath);
                break;
            case CreateEncryptedEmailRequest createEncryptedEmailRequest:
                await CreateEncryptedEmailAsync(client, createEncryptedEmailRequest);
                break;
            case RevokeEncryptedEmailRequest revokeEncryptedEmailRequest:
                await RevokeEncryptedEmailRequestAsync(client, revokeEncryptedEmailRequest);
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
            case DecodeEncryptedEmailReplyWithoutAttachmentsRequest decodeEncryptedEmailReplyWithoutAttachmentsRequest:
                await DecodeEncryptedEmailReplyWithoutAttachmentsAsync(client, decodeEncryptedEmailReplyWithoutAttachmentsRequest);
                break;
            case DecodeEncryptedEmailReplyAttachmentsRequest decodeEncryptedEmailReplyAttachmentsRequest:
                await DecodeEncryptedEmailReplyAttachmentsAsync(client, decodeEncryptedEmailReplyAttachmentsRequest);
                break;
            case DecodeEncryptedEmailRequest decodeEncryptedEmailRequest:
                await DecodeEncryptedEmailAsync(client, decodeEncryptedEmailRequest);
                break;
            case DecodeEncryptedEmailFromLinkRequest decodeEncryptedEmailRequest:
                await DecodeEncryptedEmailFromLinkAsync(client, decodeEncryptedEmailRequest);
                break;
            case DecodeEncryptedEmailFromLinkWithoutAttachmentsRequest decodeEncryptedEmailWithoutAttachmentsRequest:
                await DecodeEncryptedEmailFromLinkWithoutAttachmentsAsync(client, decodeEncryptedEmailWithoutAttachmentsRequest);
                break;
            case DecodeEncryptedEmailFromLinkAttachmentsRequest decodeEncryptedEmailAttachmentsRequest:
                await DecodeEncryptedEmailFromLinkAttachmentsAsync(client, decodeEncryptedEmailAttachmentsRequest);
                break;
            case CheckEncryptedEmailFromLinkRequest checkEncryptedEmailRequest:
                await CheckEncryptedEmailFromLinkAsync(client, checkEncryptedEmailRequest);
                break;
            case GetEncryptedEmailFromLinkPathInfoRequest getEncryptedEmailFromLinkPathInfoRequest:
                await GetEncryptedEmailInfoFromLinkPathAsync(client, getEncryptedEmailFromLinkPathInfoRequest);
                break;
            case InitiateOutlookRestartRequest initiateOutlookRestartRequest:
                await InitiateOutlookRestartAsync(client, initiateOutlookRestartRequest);
                break;
            case LogRequest logRequest:
                LogRequest(logRequest);
                break;
            case MetricRequest metricRequest:
                MetricRequest(metricRequest);
                break;
            // The add-in's answer to StartEmailEncryptionOnboardingRequest. It sets Acknowledged,
            // which stops the resends in HandleEmailEncryptionActivatedAsync.
            case StartEmailEncryptionOnboardingResponse _:
                StartEmailEncryptionOnboardingResponseReceived();
                break;
            case OpenSettingsRequest:
                // Opening settings shows and activates windows, so it runs on the GUI dispatcher
                // and the handler waits for it to finish.
                await DispatcherExtensions.RunOnGuiAsync(async () => await OpenSettingsAsync());
                break;
            default:
                await _logger.LogErrorAsync("Unhandled message type: " + messageTyped.GetType().Name);
                break;
        }
    }

    /// <summary>
    /// Accepts only concrete classes from the assemblies that define MessageRequestBase or
    /// MessageResponseBase. This keeps the type named inside a message from steering JsonConvert
    /// toward any other class, or toward an abstract class or interface it cannot create.
    /// </summary>
    private static bool IsPipeMessageType(Type type)
    {
        return !type.IsAbstract
            && !type.IsInterface
            && (type.Assembly == typeof(MessageRequestBase).Assembly || type.Assembly == typeof(MessageResponseBase).Assembly);
    }

    /// <summary>
    /// Users with an Edx product get the Edx settings page, all others the standard settings. Both
    /// calls pass the same metrics source for the mail client.
    /// </summary>
    private async Task OpenSettingsAsync()
    {
        if(_coreService.Cache.UserspaceState.HasEdxProduct())
        {
            await _navigationService.OpenEdxSettingsAsync(MetricsSource.Outlook);
        }
        else
        {
            await _navigationService.OpenSettingsAsync(MetricsSource.Outlook);
        }

        // The window may sit in the tray: it is shown, as the tray's Settings entry does.
        _windowService.ShowAndActivate();
    }

    /// <summary>
    /// Final onboarding status. After it, HandleEmailEncryptionActivatedAsync returns at its first
    /// check on every later userspace event.
    /// </summary>
    private void StartEmailEncryptionOnboardingResponseReceived()
    {
        App.Current.Global.GlobalSpecificData.EmailEncryptionOnboardingStartStatus = EmailEncryptionOnboardingStartStatus.Acknowledged;
    }

    /// <summary>
    /// Called for messages from an add-in whose protocol this side doesn't support. The raw message
    /// is logged every time, while the user balloon is throttled.
    /// </summary>
    public async Task HandleUnsupportedAsync(NamedPipeServer.Client client, string message)
    {
        await _logger.LogAsync("outdated outlook message: " + message);
        await NotifyUserAboutPluginRestartIfNeeded();
    }

    /// <summary>
    /// The time is checked and updated before the balloon is shown, using local DateTime.Now. The
    /// error log entry is written only when a balloon is actually shown, not on throttled calls.
    /// </summary>
    public async Task NotifyUserAboutPluginRestartIfNeeded()
    {
        if (DateTime.Now - _lastTimeUserNotified < restartNotificationFrequency)
        {
            return;
        }

        _lastTimeUserNotified = DateTime.Now;
        SimpleIoc.Default.GetInstance<ISystrayService>().ShowBalloonTip(Properties.Resources.Outlook_RestartOutlookTooltipHeader, Properties.Resources.Outlook_RestartOutlookTooltipDescription);

        await _logger.LogErrorAsync("outdated outlook detected");
    }

    /// <summary>
    /// Sent to a null client, like other unsolicited messages. Forced is true after an instant
    /// start or a restart the add-in asked for, and false when the request is only being resent.
    /// </summary>
    public void SendStartEmailEncryptionOnboarding(bool forced = false)
    {
        _messageQueue.SendMessage(null, new StartEmailEncryptionOnboardingRequest { Forced = forced });
    }

    public void SendRestartRequired()
    {
        _messageQueue.SendMessage(null, new RestartRequiredRequest());
    }

    /// <summary>
    /// Always sends a reply. It falls back to a message with IsLoggedIn false when the cached
    /// userspace state is missing or ToUserInfo throws, and those failures are only logged, without
    /// waiting for the log call to finish.
    /// </summary>
    public void SendUserInfo(NamedPipeServer.Client client = null)
    {
        UserInfo message = new UserInfo { IsLoggedIn = false };
        try
        {
            if (_coreService?.Cache?.UserspaceState != null)
            {
                message = _coreService.Cache.UserspaceState.ToUserInfo();
            }
            else
            {
                _logger?.LogErrorAsync("Failed to get UserspaceState").FireAndForgetUnsafeAsync();
            }
        }
        catch (Exception ex)
        {
            _logger?.LogErrorAsync("Failed to convert UserspaceState to UserInfo", ex).FireAndForgetUnsafeAsync();
        }
        _messageQueue.SendMessage(client, message);
    }

    /// <summary>
    /// No reply at all unless the cached userspace state is LoggedIn. Only contacts whose Source
    /// list includes Sent are forwarded, each reduced to first name, last name and email or domain.
    /// </summary>
    public void SendContactInfo(NamedPipeServer.Client client = null)
    {
        if (_coreService?.Cache?.UserspaceState?.State != UserspaceState.Types.State.LoggedIn)
        {
            return;
        }

        var contactInfo = new ContactInfo { Contacts = new List<ContactInfo.Contact>() };

        if (_coreService.Cache.Contacts?.Count != 0)
        {
            foreach (var value in _coreService.Cache.Contacts.Values)
            {
                var contactProto = value.Proto;

                if (contactProto.Source.Contains(ContactState.Types.Source.Sent))
                {
                    contactInfo.Contacts.Add(new ContactInfo.Contact
                    {
                        FirstName = contactProto.FirstName,
                        LastName = contactProto.LastName,
                        EmailOrDomain = contactProto.EmailOrDomain
                    });
                }
            }
        }

        _messageQueue.SendMessage(client, contactInfo);
    }

    #region Link

    /// <summary>
    /// Only the first path is used for the dialog. The work is queued on the GUI dispatcher at
    /// ApplicationIdle priority and not awaited, so the pipe handler goes on while the window shows
    /// and the link dialog runs.
    /// </summary>
    private void OpenCreateLinkDialog(PrepareEncryptedLinkRequest linkRequest)
    {
        if (linkRequest.FsPaths is null || linkRequest.FsPaths.Count == 0)
        {
            return;
        }

        DispatcherExtensions.RunOnGuiAsync(async () =>
            {
                _windowService.ShowAndActivate();
                await _liveLinkService.CreateLiveLinkAsync(linkRequest.FsPaths[0], MetricsSource.Outlook);
            }, DispatcherPriority.ApplicationIdle)
            .FireAndForgetSafeAsync();
    }

    /// <summary>
    /// Sends an immediate yes or no first, then, only on yes, the upload progress and a final
    /// status, all to the same client. A Blocked sharing policy answers no and opens this app's own
    /// link dialog for the first path instead. A logged-out user gets a no with the logged-out
    /// texts.
    /// </summary>
    private async Task PrepareLinkAsync(NamedPipeServer.Client c, PrepareEncryptedLinkRequest linkRequest)
    {
        PrepareEncryptedLinkResponse response;
        if (_coreService.Cache.UserspaceState.LiveLinkSharingPolicy == UserspaceState.Types.SharingPolicy.Blocked)
        {
            response = new PrepareEncryptedLinkResponse { Success = false, FsPaths = linkRequest.FsPaths };
            OpenCreateLinkDialog(linkRequest);
        }
        else if (_loginService.IsLoggedIn)
        {
            response = new PrepareEncryptedLinkResponse { Success = true, FsPaths = linkRequest.FsPaths };
        }
        else
        {
            response = new PrepareEncryptedLinkResponse { Success = false, ErrorMessage = Properties.Resources.Outlook_LoggedOutDescription, ErrorTitle = Properties.Resources.Outlook_LoggedOutHeader, FsPaths = linkRequest.FsPaths };
        }

        _messageQueue.SendMessage(c, response);

        if (!response.Success)
        {
            return;
        }

        // The handler waits for the whole preparation. Progress messages go out from the callback
        // while it runs, and a null status sends nothing more. Any exception becomes a generic
        // unknown-error PrepareEncryptedLinkResponse carrying the same paths.
        await Task.Run(async () =>
        {
            try
            {
                var status = await PrepareShareFileSilentAsync(linkRequest, (UploadProgress prog) => _messageQueue.SendMessage(c, prog));
                if (status != null)
                {
                    _messageQueue.SendMessage(c, status);
                }
            }
            catch
            {
                _messageQueue.SendMessage(c, new PrepareEncryptedLinkResponse { Success = false, ErrorMessage = Properties.Resources.Outlook_UnknownErrorDescription, ErrorTitle = Properties.Resources.Outlook_UnknownErrorHeader, FsPaths = linkRequest.FsPaths });
            }
        });
    }

    /// <summary>
    /// The cancel metric is logged after CancelShellShareFileAsync returns. No reply is sent to the
    /// add-in.
    /// </summary>
    private async Task CancelRequestAsync(CancelRequest cancelRequest)
    {
        await CancelShellShareFileAsync(cancelRequest);
        new LiveLinkMetrics.Types.Created_Live_Link_Cancel
        {
            Source = Metrics.Source.Outlook
        }.Log();
    }

    /// <summary>
    /// A logged-out user gets no reply. Otherwise the add-in gets a temporary path from
    /// CommonUtils.GetTempPathAsync.
    /// </summary>
    private async Task PrepareAttachmentsAsync(NamedPipeServer.Client c)
    {
        if (!_loginService.IsLoggedIn)
        {
            return;
        }

        var tempPath = await CommonUtils.GetTempPathAsync();

        var message = new PrepareSaveAttachmentsResponse { TempPath = tempPath };
        _messageQueue.SendMessage(c, message);
    }

    private void SaveAttachments(SaveAttachmentsRequest saveAttachmentRequest)
    {
        foreach (var tempPath in saveAttachmentRequest.TempPaths)
        {
            Console.WriteLine(tempPath);
        }
    }
    /// <summary>
    /// Records the same link-create metric as CreateLinkAsync, then answers with the link details
    /// for the path. When the found link is Active, it is revoked silently before the reply goes
    /// out, while the reply still holds the details read before the revoke.
    /// </summary>
    private async Task GetExistingLinkAsync(NamedPipeServer.Client c, FsPath fsPath)
    {
        UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_Outlook_LinkCreate, false);

        ProtoWrapper<LiveLinkState> linkState = _liveLinkService.GetExistingLiveLink(fsPath.Path);

        LiveLinkForFsPath response = new LiveLinkForFsPath
        {
            FsPath = fsPath.Path
        };

        SetExistingLinkResponseData(linkState, response);

        if (linkState != null)
        {
            // The size is fetched whenever a link exists, even when SetExistingLinkResponseData
            // returned early, so a reply can carry a size but no URL or settings.
            response.Size = await linkState.GetLiveLinkFileSizeAsync();
        }

        if (linkState?.Proto.State == LiveLinkState.Types.State.Active)
        {
            await _liveLinkService.RevokeLiveLinkAsync(linkState.Id, MetricsSource.Outlook, isSilent: true);
        }

        _messageQueue.SendMessage(c, response);
    }

    /// <summary>
    /// Fills the link details only when a link exists, it isn't a document-signing link, and the
    /// sharing policy is exactly NotBlocked. In every other case the reply keeps only its path and,
    /// possibly, its size.
    /// </summary>
    void SetExistingLinkResponseData(ProtoWrapper<LiveLinkState> linkState, LiveLinkForFsPath response)
    {
        if (linkState == null)
        {
            return;
        }

        var isDocumentSigning = linkState.Proto.IsDocumentSigning();
        if(isDocumentSigning)
        {
            return;
        }

        if(_coreService.Cache.UserspaceState.LiveLinkSharingPolicy != UserspaceState.Types.SharingPolicy.NotBlocked)
        {
            return;
        }

        var state = linkState.Proto;
        response.IsDirectory = state.IsDirectory;
        response.Url = state.Url;
        response.CreationDate = state.CreationDate.ToDateTime(useUtc: true);
        response.CanModify = state.CanModify;
        response.IsExpirationDateSet = state.IsExpirationDateSet;
        response.ExpirationDate = state.ExpirationDate.ToDateTime(useUtc: true);
        response.OpenCount = state.OpenCount;
        response.IsOpenLimitSet = state.IsOpenLimitSet;
        response.OpenLimit = state.OpenLimit;
        response.IsPasswordProtected = state.IsPasswordProtected;
        // Depends on the enum's numeric order: any tracking state above Simple counts as access
        // logs on, while email verification needs exactly Verified.
        response.IsAccessLogsChecked = state.TrackingState > LiveLinkState.Types.TrackingState.Simple;
        response.IsLinkEmailVerificationChecked = state.TrackingState == LiveLinkState.Types.TrackingState.Verified;
        response.IsDownloadProtected = state.IsDownloadProtected;
        response.IsEmailNotification = state.EmailNotification;
        response.IsPageviewTracking = state.ConsumptionTrackingState == LiveLinkState.Types.ConsumptionTrackingState.Detailed;
        response.IsCreatedByMe = state.Creator.IsMe;
        response.DatabaseId = state.DatabaseId;

        // Only logs when the expiration flag is set but the timestamp is 0 or converts to
        // DateTime.MinValue. The reply is still sent with those values, and the log call is not
        // awaited.
        if (state.IsExpirationDateSet && (state.ExpirationDate == 0 || response.ExpirationDate == DateTime.MinValue))
        {
            _logger.LogErrorAsync($"Expiration date should be set, but it is 0. {nameof(state.ExpirationDate)} = {state.ExpirationDate}, response = {response.ExpirationDate:O}").FireAndForgetUnsafeAsync();
        }
    }

    /// <summary>
    /// Success becomes true only after the core call returns. On any exception it keeps the value
    /// set by Extension.Init, the error is logged, and a reply with the request's MessageId is sent
    /// either way.
    /// </summary>
    private async Task RevokeEncryptedEmailRequestAsync(NamedPipeServer.Client client, RevokeEncryptedEmailRequest revokeEncryptedEmailRequest)
    {
        var response = new RevokeEncryptedEmailResponse { MessageId = revokeEncryptedEmailRequest.MessageId }.Also(x => Extension.Init(x));

        try
        {
            await _coreService.Core.RevokeEncryptedEmailAsync(revokeEncryptedEmailRequest.RelPath);
            response.Success = true;
        }
        catch (Exception ex)
        {
            await _logger.LogAsync("Failed to send revokeEncryptedEmail message", ex, Log.Types.Severity.Error);
        }

        _messageQueue.SendMessage(client, response);
    }

    /// <summary>
    /// Success is reported before the restart starts. After RestartOutlookAsync returns, onboarding
    /// is requested with Forced set to true.
    /// </summary>
    private async Task InitiateOutlookRestartAsync(IMessageStream client, InitiateOutlookRestartRequest request)
    {
        var response = new InitiateOutlookRestartResponse { MessageId = request.MessageId, Success = true };
        _messageQueue.SendMessage(client, response);
        await OutlookHelpers.RestartOutlookAsync();
        SendStartEmailEncryptionOnboarding(forced: true);
    }

    /// <summary>
    /// Forwards the add-in's event name and properties to the session metrics logger unchanged.
    /// </summary>
    private void MetricRequest(MetricRequest request)
    {
        UserSessionLogger.Instance.LogMetricAlwaysGeneric(request.Event, request.Properties, false);
    }

    /// <summary>
    /// Uses the logger resolved from SimpleIoc rather than _logger, and keeps the add-in's own
    /// file, member and line in the entry. The severity is converted, and the call isn't awaited.
    /// </summary>
    private void LogRequest(LogRequest logRequest)
    {
        TaskUtilities.FireAndForgetQuietAsync(SimpleIoc.Default.GetInstance<Model.ILogger>().LogAsync(logRequest.Message, logRequest.Severity.Convert(), logRequest.File, logRequest.Member, logRequest.Line));
    }

    /// <summary>
    /// Deletes a reply by database id and session id. The response type is shared with
    /// DeleteEncryptedEmailRequestAsync, and it is sent whether or not the core call succeeded.
    /// </summary>
    private async Task DeleteEncryptedEmailReplyRequestAsync(NamedPipeServer.Client client, DeleteEncryptedEmailReplyRequest deleteEncryptedEmailReplyRequest)
    {
        var response = new DeleteEncryptedEmailResponse { MessageId = deleteEncryptedEmailReplyRequest.MessageId }.Also(x => Extension.Init(x));

        try
        {
            await _coreService.Core.RemoveEncryptedEmailReplyAsync(deleteEncryptedEmailReplyRequest.DatabaseId, deleteEncryptedEmailReplyRequest.SessionId);
            response.Success = true;
        }
        catch (Exception ex)
        {
            await _logger.LogAsync("Failed to send removeEncryptedEmailReply message", ex, Log.Types.Severity.Error);
        }

        _messageQueue.SendMessage(client, response);
    }

    /// <summary>
    /// Deletes by relative path. Success is true only when the core call returns; failures are
    /// logged and the reply is still sent.
    /// </summary>
    private async Task DeleteEncryptedEmailRequestAsync(NamedPipeServer.Client client, DeleteEncryptedEmailRequest deleteEncryptedEmailRequest)
    {
        var response = new DeleteEncryptedEmailResponse { MessageId = deleteEncryptedEmailRequest.MessageId }.Also(x => Extension.Init(x));

        try
        {
            await _coreService.Core.RemoveEncryptedEmailAsync(deleteEncryptedEmailRequest.RelPath);
            response.Success = true;
        }
        catch (Exception ex)
        {
            await _logger.LogAsync("Failed to send removeEncryptedEmail message", ex, Log.Types.Severity.Error);
        }

        _messageQueue.SendMessage(client, response);
    }

    /// <summary>
    /// The inner method is called while the argument list is built, so the core request is already
    /// running before the wrapper attaches its event handler. NoFilerequest is mapped to
    /// FileRequestNotFound, and any other core error yields a reply without an error code.
    /// </summary>
    private async Task DecodeEncryptedEmailReplyAsync(IMessageStream client, DecodeEncryptedEmailReplyRequest request)
    {
        var response = await DecodeEncryptedEmailTransferWrapperAsync(client, request.MessageId, DecodeEncryptedEmailReplyInnerAsync(request), TransferGroupState.Types.Type.DecodeEncryptedEmailReply, new Dictionary<Error.Types.ErrorCode, DecodeEncryptedEmailError>()
        {
            { Error.Types.ErrorCode.NoFilerequest, DecodeEncryptedEmailError.FileRequestNotFound }
        });
        _messageQueue.SendMessage(client, response);
    }

    /// <summary>
    /// The reply is found by its database id and session id. The returned GroupId names the
    /// transfer group whose Done event the wrapper waits for.
    /// </summary>
    private async Task<GroupId> DecodeEncryptedEmailReplyInnerAsync(DecodeEncryptedEmailReplyRequest request)
    {
        var result = await _coreService.Core.DecodeEncryptedEmailReplyAsync(new FileRequestLinkSession { DatabaseId = request.DatabaseId, SessionId = request.SessionId }, request.DownloadPath);
        return result.Result;
    }

    /// <summary>
    /// Two-stage decode: the body first, then, only if it lists inline attachments, the lambda is
    /// called with those attachments. Its group id is awaited in
    /// GetInlineAttachmentsTransferWrapperAsync.
    /// </summary>
    private async Task DecodeEncryptedEmailReplyWithoutAttachmentsAsync(IMessageStream client, DecodeEncryptedEmailReplyWithoutAttachmentsRequest request)
    {
        var response = await DecodeEncryptedEmailWithoutAttachmentsTransferWrapperAsync(client, request.MessageId, DecodeEncryptedEmailReplyWithoutAttachmentsInnerAsync(request),
            async (IList<DecodeEncryptedEmailResultInner.Types.Attachment> attachments) =>
                                                                                         {
                                                                                             var result = await _coreService.Core.DecodeEncryptedEmailReplyInlineAttachmentsAsync(
                                                                                                              new FileRequestLinkSession
                                                                                                              {
                                                                                                                  DatabaseId = request.DatabaseId, SessionId = request.SessionId
                                                                                                              }, request.DownloadPath, attachments);
                                                                                             return result.Result;
                                                                                         }, TransferGroupState.Types.Type.DecodeEncryptedEmailReply, new Dictionary<Error.Types.ErrorCode, DecodeEncryptedEmailError>()
        {
            { Error.Types.ErrorCode.NoFilerequest, DecodeEncryptedEmailError.FileRequestNotFound }
        });
        _messageQueue.SendMessage(client, response);
    }

    /// <summary>
    /// Opens the link browser outside the transfer wrapper, so a failure there can be answered at
    /// once. A mapped or unmapped core error sends a reply with an error code. Any other exception
    /// is only logged and no reply is sent. The decode reuses the returned tresor id for both the
    /// body and the inline attachments.
    /// </summary>
    private async Task DecodeEncryptedEmailFromLinkWithoutAttachmentsAsync(IMessageStream client, DecodeEncryptedEmailFromLinkWithoutAttachmentsRequest request)
    {
        var errorMapping = new Dictionary<Error.Types.ErrorCode, DecodeEncryptedEmailError>
        {
            { Error.Types.ErrorCode.KeyNotFound, DecodeEncryptedEmailError.LinkRevoked },
            { Error.Types.ErrorCode.PublicShareNotAllowedRecipient, DecodeEncryptedEmailError.LinkEmailNotAllowed }
        };

        DecodeEncryptedEmailResponse response = new DecodeEncryptedEmailResponse { MessageId = request.MessageId }.Also(x => Extension.Init(x));

        TresorId liveLinkTresorId;

        try
        {
            liveLinkTresorId = await OpenLiveLinkInnerAsync(request.Link);
        }
        catch (CoreException ex)
        {
            if (errorMapping.TryGetValue(ex.Error.Code, out var errorCode))
            {
                response.ErrorCode = errorCode;
            }
            else
            {
                response.ErrorCode = DecodeEncryptedEmailError.UnexpectedError;
            }

            _messageQueue.SendMessage(client, response);
            return;
        }
        catch(Exception e)
        {
            await _logger.LogErrorAsync("Something went wrong during opening encrypted email without attachments", e);
            return;
        }

        // The same tresor id is captured by the inline-attachment lambda, so both stages read the
        // link browser this method opened.
        response = await DecodeEncryptedEmailWithoutAttachmentsTransferWrapperAsync(client, request.MessageId, DecodeEncryptedEmailBodyFromLinkInnerAsync(liveLinkTresorId, request), async (IList<DecodeEncryptedEmailResultInner.Types.Attachment> attachments) =>
        {
            var result = await _coreService.Core.DecodeEncryptedEmailInlineAttachmentsFromLinkAsync(liveLinkTresorId, request.DownloadPath, attachments);
            return result.Result;
        }, TransferGroupState.Types.Type.DecodeEncryptedEmailFromLink, errorMapping);

        // The database id is added after the decode. A CoreException here is logged and the reply
        // goes out without it.
        try
        {
            var r = await _coreService.Core.GetLiveLinkBrowserStateAsync(liveLinkTresorId);
            response.DatabaseId = r.Proto.DatabaseId;
        }
        catch(CoreException)
        {
            await _logger.LogErrorAsync("Cannot get DatabaseId, because of CoreException.");
        }
        _messageQueue.SendMessage(client, response);
    }

    /// <summary>
    /// Decodes only the reply body into DownloadPath. Inline attachments follow in a second
    /// transfer started by the wrapper.
    /// </summary>
    private async Task<GroupId> DecodeEncryptedEmailReplyWithoutAttachmentsInnerAsync(DecodeEncryptedEmailReplyWithoutAttachmentsRequest request)
    {
        var result = await _coreService.Core.DecodeEncryptedEmailReplyBodyAsync(new FileRequestLinkSession { DatabaseId = request.DatabaseId, SessionId = request.SessionId }, request.DownloadPath);
        return result.Result;
    }

    /// <summary>
    /// Each requested attachment is passed to the core by path only. NoFilerequest becomes
    /// FileRequestNotFound.
    /// </summary>
    private async Task DecodeEncryptedEmailReplyAttachmentsAsync(NamedPipeServer.Client client, DecodeEncryptedEmailReplyAttachmentsRequest request)
    {
        var response = await DecodeEncryptedEmailTransferWrapperAsync(client, request.MessageId, DecodeEncryptedEmailReplyAttachmentInnerAsync(request), TransferGroupState.Types.Type.DecodeEncryptedEmailReply, new Dictionary<Error.Types.ErrorCode, DecodeEncryptedEmailError>()
        {
            { Error.Types.ErrorCode.NoFilerequest, DecodeEncryptedEmailError.FileRequestNotFound }
        });
        _messageQueue.SendMessage(client, response);
    }

    private async Task<GroupId> DecodeEncryptedEmailReplyAttachmentInnerAsync(DecodeEncryptedEmailReplyAttachmentsRequest request)
    {
        var result = await _coreService.Core.DecodeEncryptedEmailReplyAttachmentsAsync(new FileRequestLinkSession { DatabaseId = request.DatabaseId, SessionId = request.SessionId }, request.DownloadPath, request.Attachment.Select((a) => new DecodeEncryptedEmailResultInner.Types.Attachment { Path = a.Path }).ToList());
        return result.Result;
    }

    /// <summary>
    /// Here the link is opened inside the inner task, so a CoreException from
    /// OpenLiveLinkInnerAsync reaches the wrapper and is mapped: KeyNotFound to LinkRevoked,
    /// PublicShareNotAllowedRecipient to LinkEmailNotAllowed.
    /// </summary>
    private async Task DecodeEncryptedEmailFromLinkAttachmentsAsync(IMessageStream client, DecodeEncryptedEmailFromLinkAttachmentsRequest request)
    {
        var response = await DecodeEncryptedEmailTransferWrapperAsync(client, request.MessageId, DecodeEncryptedEmailFromLinkAttachmentsInnerAsync(request), TransferGroupState.Types.Type.DecodeEncryptedEmailFromLink, new Dictionary<Error.Types.ErrorCode, DecodeEncryptedEmailError>()
        {
            { Error.Types.ErrorCode.KeyNotFound, DecodeEncryptedEmailError.LinkRevoked },
            { Error.Types.ErrorCode.PublicShareNotAllowedRecipient, DecodeEncryptedEmailError.LinkEmailNotAllowed }
        });
        _messageQueue.SendMessage(client, response);
    }

    private async Task<GroupId> DecodeEncryptedEmailFromLinkAttachmentsInnerAsync(DecodeEncryptedEmailFromLinkAttachmentsRequest request)
    {
        // Reuses a cached browser for the same link for up to 35 minutes, so repeated attachment
        // requests for one email don't open the link again.
        TresorId liveLinkTresorId = await OpenLiveLinkInnerAsync(request.Link);

        var result = await _coreService.Core.DecodeEncryptedEmailAttachmentsFromLinkAsync(liveLinkTresorId, request.DownloadPath, request.Attachment.Select((a) => new DecodeEncryptedEmailResultInner.Types.Attachment { Path = a.Path }).ToList());
        return result.Result;
    }

    /// <summary>
    /// Full decode of body and attachments from a link, with the same two error mappings as the
    /// attachment request.
    /// </summary>
    private async Task DecodeEncryptedEmailFromLinkAsync(IMessageStream client, DecodeEncryptedEmailFromLinkRequest request)
    {
        var response = await DecodeEncryptedEmailTransferWrapperAsync(client, request.MessageId, DecodeEncryptedEmailFromLinkInnerAsync(request), TransferGroupState.Types.Type.DecodeEncryptedEmailFromLink, new Dictionary<Error.Types.ErrorCode, DecodeEncryptedEmailError>()
        {
            { Error.Types.ErrorCode.KeyNotFound, DecodeEncryptedEmailError.LinkRevoked },
            { Error.Types.ErrorCode.PublicShareNotAllowedRecipient, DecodeEncryptedEmailError.LinkEmailNotAllowed }
        });
        _messageQueue.SendMessage(client, response);
    }

    private async Task<GroupId> DecodeEncryptedEmailFromLinkInnerAsync(DecodeEncryptedEmailFromLinkRequest request)
    {
        TresorId liveLinkTresorId = await OpenLiveLinkInnerAsync(request.Link);

        var result = await _coreService.Core.DecodeEncryptedEmailFromLinkAsync(liveLinkTresorId, new DecodeEncryptedEmailFromLink { DownloadPath = request.DownloadPath });
        return result.Result;
    }

    /// <summary>
    /// Takes an already opened tresor id instead of a link, since the caller has opened the browser
    /// before starting the decode.
    /// </summary>
    private async Task<GroupId> DecodeEncryptedEmailBodyFromLinkInnerAsync(TresorId tresorId, DecodeEncryptedEmailFromLinkWithoutAttachmentsRequest request)
    {
        var result = await _coreService.Core.DecodeEncryptedEmailBodyFromLinkAsync(tresorId, new DecodeEncryptedEmailFromLink { DownloadPath = request.DownloadPath });
        return result.Result;
    }

    /// <summary>
    /// Checks whether a linked email can still be opened by decoding its body into a temporary
    /// path. A non-null result sets Success and IsRevoked false. A KeyNotFound core error sets
    /// IsRevoked true, and any other core error sets Success false. A non-core exception from the
    /// decode leaves the fields as initialized, while one from opening the link leaves this method
    /// before the reply.
    /// </summary>
    private async Task CheckEncryptedEmailFromLinkAsync(IMessageStream client, CheckEncryptedEmailFromLinkRequest request)
    {
        var response = new CheckEncryptedEmailFromLinkResponse { MessageId = request.MessageId }.Also(x => Extension.Init(x));
        string tempBodyPath = await CommonUtils.GetTempPathAsync();

        try
        {
            try
            {
                var liveLinkTresorId = await OpenLiveLinkInnerAsync(request.Link);

                GroupId bodyDecodeGroupId = null;

                var bodyDecodeCompletionSource = new TaskCompletionSource<DecodeEncryptedEmailResultInner>();

                // The handler is attached before the decode starts, so events are ignored until
                // the group id is known.
                void action(CoreBase core, ProtoWrapper<TransferGroupState> wrapper)
                {
                    // Done events that arrive while the group id is still null, meaning before the
                    // decode call has returned, are ignored.
                    if (bodyDecodeGroupId == null)
                        return;

                    if (wrapper.Proto.Type != TransferGroupState.Types.Type.DecodeEncryptedEmailFromLink)
                        return;

                    if (wrapper.Id != (Id)bodyDecodeGroupId)
                        return;

                    if (wrapper.Proto.State != TransferGroupState.Types.State.Done)
                        return;

                    DecodeEncryptedEmailResultInner resultInner = wrapper.Proto?.DecodeEncryptedEmailFromLinkResult;
                    bodyDecodeCompletionSource.TrySetResult(resultInner);
                }

                _coreService.Core.TransferGroupStateEvent += action;

                try
                {
                    bodyDecodeGroupId = (await _coreService.Core.DecodeEncryptedEmailBodyFromLinkAsync(liveLinkTresorId, new DecodeEncryptedEmailFromLink { DownloadPath = tempBodyPath })).Result;

                    var result = await bodyDecodeCompletionSource.Task;

                    if (result != null)
                    {
                        response.IsRevoked = false;
                        response.Success = true;
                    }
                }
                catch (Exception ex) when (!(ex is CoreException))
                {
                }
                finally
                { 
                    _coreService.Core.TransferGroupStateEvent -= action;
                }
            }
            catch (CoreException cex)
            {
                if (cex.Error.Code == Error.Types.ErrorCode.KeyNotFound)
                {
                    response.IsRevoked = true;
                }
                else
                {
                    response.Success = false;
                }
            }
        }
        finally
        {
            try
            {
                // Runs on every outcome above. A delete failure waits 10 ms, is logged, and
                // doesn't stop the reply.
                File.Delete(tempBodyPath);
            }
            catch (Exception ex)
            {
                await Task.Delay(10);
                await _logger.LogErrorAsync("Cannot delete temp directory used for revocation check", ex);
            }
        }

        _messageQueue.SendMessage(client, response);
    }

    /// <summary>
    /// Success and IsRevoked come from the core's info for the link path. A CoreException only sets
    /// Success false. Other exceptions are not caught here.
    /// </summary>
    private async Task GetEncryptedEmailInfoFromLinkPathAsync(IMessageStream client, GetEncryptedEmailFromLinkPathInfoRequest request)
    {
        var response = new GetEncryptedEmailFromLinkPathInfoResponse { MessageId = request.MessageId }.Also(x => Extension.Init(x));

        try
        {
            var info = await _coreService.Core.GetEncryptedEmailInfoAsync(request.LinkPath);

            response.Success = true;
            response.IsRevoked = info.Result.IsRevoked;
        }
        catch (CoreException)
        {
            response.Success = false;
        }

        _messageQueue.SendMessage(client, response);
    }

    /// <summary>
    /// Drops everything from the last '#' on, so links that differ only in the fragment share one
    /// cache entry. For example, "a/b#k1" and "a/b#k2" both map to "a/b". With no '#', or a '#'
    /// only at index 0, the link is used whole.
    /// </summary>
    private static string GetLinkBrowserKey(string link)
    {
        int hash = link.LastIndexOf('#');
        return hash > 0 ? link.Substring(0, hash) : link;
    }

    /// <summary>
    /// A cache hit no older than 35 minutes is reused once the core reports it Ready. An older hit
    /// is removed from the cache and closed in the core, and then a new browser is created. On a
    /// miss a browser is created, opened and offered to the cache.
    /// </summary>
    private async Task<TresorId> OpenLiveLinkInnerAsync(string link)
    {
        var cacheKey = GetLinkBrowserKey(link);

        if (_liveLinkBrowsers.TryGetValue(cacheKey, out var cachedLiveLinkBrowserStateEntry))
        {
            const int cacheLiveMinutes = 35;

            var cacheAge = DateTime.UtcNow - cachedLiveLinkBrowserStateEntry.CreationTime;

            if (cacheAge > TimeSpan.FromMinutes(cacheLiveMinutes))
            {
                // TryRemove lets only one concurrent caller win an expired entry, so the core
                // browser is closed once. The losers, like the winner, go on to create a new
                // browser.
                if (_liveLinkBrowsers.TryRemove(cacheKey, out cachedLiveLinkBrowserStateEntry))
                {
                    await _coreService.Core.RemoveLiveLinkBrowserAsync(cachedLiveLinkBrowserStateEntry.TresorId);
                }
            }
            else
            {
                var state = await _coreService.Core.GetLiveLinkBrowserStateAsync(cachedLiveLinkBrowserStateEntry.TresorId);

                // Polls the cached browser every 50 ms until Ready, logging each wait. The delay
                // and the log call run together through Task.WhenAll.
                while (state.Proto.State != LiveLinkBrowserState.Types.State.Ready)
                {
                    await Task.WhenAll(Task.Delay(50), _logger.LogAsync("Cached LiveLinkBrowser found, but it is not ready to use.", Log.Types.Severity.Info));

                    state = await _coreService.Core.GetLiveLinkBrowserStateAsync(cachedLiveLinkBrowserStateEntry.TresorId);
                }

                return cachedLiveLinkBrowserStateEntry.TresorId;
            }
        }

        var createLiveLinkBrowserResult = await _coreService.Core.CreateLiveLinkBrowserAsync(link);
        var liveLinkTresorId = (TresorId)createLiveLinkBrowserResult.Result.Id;

        await _coreService.Core.OpenLiveLinkAsync(liveLinkTresorId);

        // If another request stored a browser for the same key first, GetOrAdd returns that entry.
        // The browser created here is then closed in the core, and the cached one is returned, so
        // each key keeps one browser.
        var cacheEntry = _liveLinkBrowsers.GetOrAdd(cacheKey, new LiveLinkBrowserCacheEntry
        {
            TresorId = liveLinkTresorId,
            CreationTime = DateTime.UtcNow
        });

        if (cacheEntry.TresorId != liveLinkTresorId)
        {
            await _coreService.Core.RemoveLiveLinkBrowserAsync(liveLinkTresorId);
        }

        return cacheEntry.TresorId;
    }

    /// <summary>
    /// Passes LinkPath to the wrapper so the revocation flag can be looked up. After a successful
    /// decode with a LinkPath, the database id is resolved only when exactly one tresor of type
    /// DecodedEemailBundles exists. With none, or with several, the response is sent unchanged.
    /// </summary>
    private async Task DecodeEncryptedEmailAsync(IMessageStream client, DecodeEncryptedEmailRequest request)
    {
        var response = await DecodeEncryptedEmailTransferWrapperAsync(
            client,
            request.MessageId,
            DecodeEncryptedEmailInnerAsync(request),
            TransferGroupState.Types.Type.DecodeEncryptedEmail,
            new Dictionary<Error.Types.ErrorCode, DecodeEncryptedEmailError>()
            {
                { Error.Types.ErrorCode.NoFilerequest, DecodeEncryptedEmailError.FileNotFound }
            },
            relPath: request.LinkPath);

        if (!string.IsNullOrEmpty(request.LinkPath) && response != null && response.Success)
        {
            var bundlesForLink = _coreService.Cache.Tresors.Where(x => x.Value.Proto.SpecialTresorType == TresorState.Types.SpecialTresorType.DecodedEemailBundles).ToList();

            if (bundlesForLink.Count == 1)
            {
                // Looks for the link in that single bundle tresor whose RelPath equals the
                // request's LinkPath. If none is found, the successful response is turned into
                // FileNotFound.
                var linkState = _coreService.Cache.LiveLinks.Values.Where(ll => ll.TresorId == bundlesForLink[0].Key && ll.Proto.RelPath == request.LinkPath).FirstOrDefault();

                if (linkState != null && linkState.TresorId == bundlesForLink[0].Key)
                {
                    response.DatabaseId = linkState.Proto.DatabaseId;
                }
                else
                {
                    response.Success = false;
                    response.ErrorCode = DecodeEncryptedEmailError.FileNotFound;
                }
            }
        }

        _messageQueue.SendMessage(client, response);
    }

    /// <summary>
    /// Decodes the email at LinkPath into DownloadPath. NoFilerequest from here is reported as
    /// FileNotFound, not FileRequestNotFound.
    /// </summary>
    private async Task<GroupId> DecodeEncryptedEmailInnerAsync(DecodeEncryptedEmailRequest request)
    {
        var result = await _coreService.Core.DecodeEncryptedEmailAsync(request.LinkPath, request.DownloadPath);
        return result.Result;
    }

    /// <summary>
    /// Waits for one decode transfer group to finish and converts its result. The handler is
    /// attached before the group id task is awaited and is removed in the finally block. A mapped
    /// CoreException returns a response with only MessageId and ErrorCode. An unmapped one, or any
    /// other failure, is swallowed by the outer bare catch, which returns the response as it stood,
    /// usually just the initialized one with the MessageId.
    /// </summary>
    private async Task<DecodeEncryptedEmailResponse> DecodeEncryptedEmailTransferWrapperAsync(IMessageStream client, string messageId, Task<GroupId> getGroupIdTask, TransferGroupState.Types.Type transferGroupType, Dictionary<Error.Types.ErrorCode, DecodeEncryptedEmailError> errorMapping, string relPath = null)
    {
        var response = new DecodeEncryptedEmailResponse { MessageId = messageId }.Also(x => Extension.Init(x));

        try
        {
            GroupId groupId = null;
            var taskCompletionSource = new TaskCompletionSource<DecodeEncryptedEmailResultInner>();

            void action(CoreBase core, ProtoWrapper<TransferGroupState> wrapper)
            {
                // The group id is captured by this local function. Events seen before it is
                // assigned, and events of other types, ids or non-Done states, are all ignored.
                if (groupId == null)
                    return;

                if (wrapper.Proto.Type != transferGroupType)
                    return;

                if (wrapper.Id != (Id)groupId)
                    return;

                if (wrapper.Proto.State != TransferGroupState.Types.State.Done)
                    return;

                // Each transfer group type keeps its decode result in a different field. A type
                // not listed here yields null, which leaves the response as initialized.
                DecodeEncryptedEmailResultInner resultInner = null;
                switch (transferGroupType)
                {
                    case TransferGroupState.Types.Type.DecodeEncryptedEmailReply:
                        resultInner = wrapper.Proto?.DecodeEncryptedEmailReplyResult;
                        break;
                    case TransferGroupState.Types.Type.DecodeEncryptedEmailFromLink:
                        resultInner = wrapper.Proto?.DecodeEncryptedEmailFromLinkResult;
                        break;
                    case TransferGroupState.Types.Type.DecodeEncryptedEmail:
                        resultInner = wrapper.Proto?.DecodeEncryptedEmailResult;
                        break;
                }
                // TrySetResult makes later Done events for the same group harmless, since only the
                // first one completes the task.
                taskCompletionSource.TrySetResult(resultInner);
            }

            _coreService.Core.TransferGroupStateEvent += action;

            try
            {
                try
                {
                    groupId = await getGroupIdTask;
                }
                catch (CoreException ex)
                {
                    // Only codes in the caller's map become a user-facing error code. Others are
                    // rethrown and end in the bare catch below.
                    if (errorMapping.TryGetValue(ex.Error.Code, out var errorCode))
                    {
                        response.ErrorCode = errorCode;
                        return response;
                    }
                    else
                    {
                        throw;
                    }
                }

                var resultInner = await taskCompletionSource.Task;

                if (resultInner != null)
                {
                    bool isRevokedEmail = false;
                    try
                    {
                        GetEncryptedEmailInfoResult encryptedEmailInfoResult = null;

                        // The revocation flag is looked up only when a relative path was given,
                        // which only DecodeEncryptedEmailAsync does. A CoreException there leaves
                        // the flag false.
                        if (relPath.IsNotNullOrEmpty())
                        {
                            encryptedEmailInfoResult = await _coreService.Core.GetEncryptedEmailInfoAsync(relPath);
                        }

                        if (encryptedEmailInfoResult != null)
                        {
                            isRevokedEmail = encryptedEmailInfoResult.Result.IsRevoked;
                        }
                    }
                    catch (CoreException) { }

                    // Convert builds a new response object, so the MessageId and revocation flag
                    // set earlier are lost and must be written again.
                    response = resultInner.Convert();
                    response.IsEncryptedEmailRevoked = isRevokedEmail;
                    await GetAttachmentIconAsync(response.Attachment);
                    response.MessageId = messageId;
                }
            }
            finally
            {
                _coreService.Core.TransferGroupStateEvent -= action;
            }
        }
        catch { }

        return response;
    }

    /// <summary>
    /// Same wait-for-Done pattern as DecodeEncryptedEmailTransferWrapperAsync, but for the body
    /// only. If the decoded body lists any inline attachment, a second transfer decodes those, and
    /// this method waits for it before returning.
    /// </summary>
    private async Task<DecodeEncryptedEmailResponse> DecodeEncryptedEmailWithoutAttachmentsTransferWrapperAsync(IMessageStream client, string messageId, Task<GroupId> getBodyDecodeGroupIdTask, Func<IList<DecodeEncryptedEmailResultInner.Types.Attachment>, Task<GroupId>> getInlineAttachmentDecodeGroupIdTask, TransferGroupState.Types.Type transferGroupType, Dictionary<Error.Types.ErrorCode, DecodeEncryptedEmailError> errorMapping)
    {
        var response = new DecodeEncryptedEmailResponse { MessageId = messageId }.Also(x => Extension.Init(x));

        try
        {
            GroupId bodyDecodeGroupId = null;
            var bodyDecodeCompletionSource = new TaskCompletionSource<DecodeEncryptedEmailResultInner>();

            void bodyDecodeAction(CoreBase core, ProtoWrapper<TransferGroupState> wrapper)
            {
                if (bodyDecodeGroupId == null)
                    return;

                if (wrapper.Proto.Type != transferGroupType)
                    return;

                if (wrapper.Id != (Id)bodyDecodeGroupId)
                    return;

                if (wrapper.Proto.State != TransferGroupState.Types.State.Done)
                    return;

                DecodeEncryptedEmailResultInner resultInner = null;
                switch (transferGroupType)
                {
                    case TransferGroupState.Types.Type.DecodeEncryptedEmailReply:
                        resultInner = wrapper.Proto?.DecodeEncryptedEmailReplyResult;
                        break;
                    case TransferGroupState.Types.Type.DecodeEncryptedEmailFromLink:
                        resultInner = wrapper.Proto?.DecodeEncryptedEmailFromLinkResult;
                        break;
                    case TransferGroupState.Types.Type.DecodeEncryptedEmail:
                        resultInner = wrapper.Proto?.DecodeEncryptedEmailResult;
                        break;
                }
                bodyDecodeCompletionSource.TrySetResult(resultInner);
            }

            _coreService.Core.TransferGroupStateEvent += bodyDecodeAction;

            try
            {
                try
                {
                    bodyDecodeGroupId = await getBodyDecodeGroupIdTask;
                }
                catch (CoreException ex)
                {
                    if (errorMapping.TryGetValue(ex.Error.Code, out var errorCode))
                    {
                        response.ErrorCode = errorCode;
                        return response;
                    }
                    else
                    {
                        throw;
                    }
                }

                var resultInner = await bodyDecodeCompletionSource.Task;

                if (resultInner != null)
                {
                    response = resultInner.Convert();
                    response.MessageId = messageId;
                    await GetAttachmentIconAsync(response.Attachment);

                    // Starts the second transfer only when at least one attachment maps to the
                    // Inline type. Other attachments are left for a later attachments request.
                    if (resultInner.Attachment.Any((attachment) => attachment.Type.ToAttachmentType() == CreateEncryptedEmailInner.Types.Attachment.Types.Type.Inline))
                    {
                        // Errors from the inline stage are written into the already converted body
                        // response. An unmapped core error rethrown there reaches the bare catch
                        // below, which still returns that converted body.
                        await GetInlineAttachmentsTransferWrapperAsync(transferGroupType, getInlineAttachmentDecodeGroupIdTask, resultInner.Attachment, errorMapping, response);
                    }
                }
            }
            finally
            {
                _coreService.Core.TransferGroupStateEvent -= bodyDecodeAction;
            }
        }
        catch { }

        return response;
    }

    /// <summary>
    /// Waits only for the inline-attachment group to reach Done; no result is read. A mapped core
    /// error sets ErrorCode on the caller's response, while an unmapped one is rethrown to the
    /// caller. The handler is removed in the finally block.
    /// </summary>
    private async Task GetInlineAttachmentsTransferWrapperAsync(TransferGroupState.Types.Type transferGroupType, Func<IList<DecodeEncryptedEmailResultInner.Types.Attachment>, Task<GroupId>> getInlineAttachmentDecodeGroupIdTask, IList<DecodeEncryptedEmailResultInner.Types.Attachment> attachments, Dictionary<Error.Types.ErrorCode, DecodeEncryptedEmailError> errorMapping, DecodeEncryptedEmailResponse response)
    {
        GroupId inlineAttachmentDecodeGroupId = null;
        var inlineAttachmentDecodeCompletionSource = new TaskCompletionSource<object>();

        void inlineAttachmentDecodeAction(CoreBase core, ProtoWrapper<TransferGroupState> wrapper)
        {
            if (inlineAttachmentDecodeGroupId == null)
                return;

            if (wrapper.Proto.Type != transferGroupType)
                return;

            if (wrapper.Id != (Id)inlineAttachmentDecodeGroupId)
                return;

            if (wrapper.Proto.State != TransferGroupState.Types.State.Done)
                return;

            inlineAttachmentDecodeCompletionSource.TrySetResult(null);
        }

        _coreService.Core.TransferGroupStateEvent += inlineAttachmentDecodeAction;
        try
        {
            try
            {
                inlineAttachmentDecodeGroupId = await getInlineAttachmentDecodeGroupIdTask(attachments);
            }
            catch (CoreException ex)
            {
                if (errorMapping.TryGetValue(ex.Error.Code, out var errorCode))
                {
                    response.ErrorCode = errorCode;
                    return;
                }
                else
                {
                    throw;
                }
            }

            await inlineAttachmentDecodeCompletionSource.Task;
        }
        finally
        {
            _coreService.Core.TransferGroupStateEvent -= inlineAttachmentDecodeAction;
        }
    }

    /// <summary>
    /// Icons are fetched one after another by display name in the large size, and each is stored on
    /// its attachment as a Base64 PNG string.
    /// </summary>
    private async Task GetAttachmentIconAsync(IList<Attachment> attachments)
    {
        foreach (var attachment in attachments)
        {
            var bitmap = await _iconService.GetIconAsync(attachment.DisplayName, ThirdParty.IconReader.IconSize.Large, false);
            attachment.Icon = ImageToBase64((System.Windows.Media.Imaging.BitmapSource)bitmap);
        }
    }

    /// <summary>
    /// Encodes the bitmap as a single-frame PNG in memory and returns the bytes as Base64, the form
    /// the pipe messages use for icons.
    /// </summary>
    string ImageToBase64(System.Windows.Media.Imaging.BitmapSource bitmap)
    {
        System.Windows.Media.Imaging.PngBitmapEncoder encoder = new System.Windows.Media.Imaging.PngBitmapEncoder();
        System.Windows.Media.Imaging.BitmapFrame frame = System.Windows.Media.Imaging.BitmapFrame.Create(bitmap);
        encoder.Frames.Add(frame);
        using (var stream = new System.IO.MemoryStream())
        {
            encoder.Save(stream);
            return Convert.ToBase64String(stream.ToArray());
        }
    }

    /// <summary>
    /// Builds the core request from the add-in's email and always replies from the finally block.
    /// On any exception the reply is the initialized response with only MessageId, and the error is
    /// logged.
    /// </summary>
    private async Task CreateEncryptedEmailAsync(NamedPipeServer.Client client, CreateEncryptedEmailRequest request)
    {
        var response = new CreateEncryptedEmailResponse { MessageId = request.MessageId }.Also(x => Extension.Init(x));

        try
        {
            var attachments = request.Attachment.Select((a) => a.Convert()).ToList();

            var allowList = new LiveLinkState.Types.EmailWhitelist
            {
                EmailOrDomain = { request.AllowList }
            };

            // NewConversation, Reply and Forward get their own message types. Any other EmailType
            // value stays Normal.
            var messageType = global::Zenlavo.AsyncApi.Messages.CreateEncryptedEmailInner.Types.MessageType.Normal;
            switch (request.MessageType)
            {
                case EmailType.NewConversation:
                    messageType = global::Zenlavo.AsyncApi.Messages.CreateEncryptedEmailInner.Types.MessageType.ZenlavoNewConversation;
                    break;
                case EmailType.Reply:
                    messageType = global::Zenlavo.AsyncApi.Messages.CreateEncryptedEmailInner.Types.MessageType.ZenlavoReply;
                    break;
                case EmailType.Forward:
                    messageType = global::Zenlavo.AsyncApi.Messages.CreateEncryptedEmailInner.Types.MessageType.ZenlavoForward;
                    break;
            }

            // A null subject or conversation id becomes an empty string before it is set on the
            // core message.
            var innerRequest = new CreateEncryptedEmailInner
            {
                Subject = request.Subject ?? "",
                ConversationId = request.ConversationId ?? "",
                MessageType = messageType
            };
            innerRequest.Attachment.AddRange(attachments);
            innerRequest.BodyPath.AddRange(request.BodyPath);

            // The link for the email always uses Verified tracking, with the request's allow list
            // as its email whitelist.
            var createLiveLinkRequest = new CreateLiveLink
            {
                TrackingState = LiveLinkState.Types.TrackingState.Verified,
                EmailWhitelist = allowList
            };

            var result = await _coreService.Core.CreateEncryptedEmailAsync(innerRequest, createLiveLinkRequest);
            response = result.Convert();
            response.MessageId = request.MessageId;
        }
        catch (Exception ex)
        {
            await _logger.LogErrorAsync("Failed to CreateEncryptedEmailAsync", ex);
        }
        finally
        {
            _messageQueue.SendMessage(client, response);
        }
    }

    /// <summary>
    /// Second step of link creation. It finds the link id stored for the same paths, applies the
    /// user's settings through CreateLiveLinkAsync, and returns the response with the resulting
    /// link state. A path list that was never prepared makes the indexer throw, which becomes an
    /// unknown-error response, and so does an id missing from the cached links.
    /// </summary>
    private async Task<Tuple<CreateEncryptedLinkResponse, ProtoWrapper<LiveLinkState>>> FinishShareFileSilentAsync(CreateEncryptedLinkRequest request)
    {
        _logger.LogDebug(nameof(FinishShareFileSilentAsync));

        Id linkId;

        try
        {
            linkId = shellRequestRelPathsAndIds2[request.FsPaths];
        }
        catch (Exception ex)
        {
            await _logger.LogErrorAsync("Failed to get the link id from the prepared request rel paths!", ex);
            return new CreateEncryptedLinkResponse { Success = false, ErrorTitle = Properties.Resources.Outlook_UnknownErrorHeader, ErrorMessage = Properties.Resources.Outlook_UnknownErrorDescription, FsPaths = request.FsPaths }.To<CreateEncryptedLinkResponse, ProtoWrapper<LiveLinkState>>(null);
        }

        if (!_coreService.Cache.LiveLinks.ContainsKey(linkId))
        {
            return new CreateEncryptedLinkResponse { Success = false, ErrorTitle = Properties.Resources.Outlook_UnknownErrorHeader, ErrorMessage = Properties.Resources.Outlook_UnknownErrorDescription, FsPaths = request.FsPaths }.To<CreateEncryptedLinkResponse, ProtoWrapper<LiveLinkState>>(null);
        }

        var tresorId = _coreService.Cache.LiveLinks[linkId].TresorId;
        try
        {
            // Days above zero are used as given; otherwise 30 days are added. The expiration flag
            // sent to the core is ExpirationDays != 0, so with 0 a date 30 days ahead is sent but
            // not enabled. With 7, the date is now plus 7 days and enabled.
            var dateTime = DateTime.Now.ToUniversalTime() + TimeSpan.FromDays(request.ExpirationDays > 0 ? (int)request.ExpirationDays : 30);

            var watermarkHasDynamicField = request.HasDynamicField;
            var watermarkHasStaticText = request.HasStaticText;
            // The watermark starts from the user's default settings, or built-in defaults when
            // there are none. It is passed to the core only when the request asks for a watermark.
            // The static text is trimmed, or empty when the request has none.
            var watermark = _coreService.Cache.UserspaceState.DefaultLiveLinkWatermarkSettings ?? LiveLinkStateExtensions.ToDefault(new LiveLinkState.Types.WatermarkSettings());
            watermark.HasDynamicField = watermarkHasDynamicField;
            watermark.StaticText = watermarkHasStaticText ? request.StaticText.Trim() : "";

            var linkWatermark = request.HasWatermark ? watermark : null;

            // A whitelist is sent only when allowed users are listed or subscription access is
            // requested. Otherwise null is passed.
            var hasWhitelistedUsers = request.WhiteListAllowedUsersList.IsNotEmptyOrNull() || request.WhiteSubscriptionAccess;

            LiveLinkState.Types.EmailWhitelist whiteList;
            if (hasWhitelistedUsers)
            {
                whiteList = new LiveLinkState.Types.EmailWhitelist();
                whiteList.EmailOrDomain.Add(request.WhiteListAllowedUsersList);
                whiteList.SubscriptionAccess = request.WhiteSubscriptionAccess;
            }
            else
            {
                whiteList = null;
            }

            // Only Edx users get a link name. A single directory uses its item name, and a single
            // file its name without extension. Several paths use the Edx prefix, a dash, and the
            // current local day, full month name, year and 12-hour time, formatted with the
            // current culture. All other users get an empty name.
            string name = "";
            if(_coreService.Cache.UserspaceState.HasEdxProduct())
            {
                if(request.FsPaths.Count == 1)
                {
                    if(Directory.Exists(request.FsPaths[0]))
                    {
                        name = MyPath.GetItemName(request.FsPaths[0], true);
                    }
                    else
                    {
                        name = MyPath.GetFileNameWithoutExtension(request.FsPaths[0], true);
                    }
                }
                else
                {
                    name = string.Format("{0} - {1:dd MMMM yyyy h:mm tt}", Properties.Resources.Edx_LinkPrefix, DateTime.Now);
                }
            }

            // Verified tracking takes precedence over Detailed, and Detailed over Simple. The
            // download limit flag is set for any non-zero limit.
            await _coreService.Core.CreateLiveLinkAsync(linkId, tresorId, request.Password, request.DownloadLimit != 0, request.DownloadLimit, request.ExpirationDays != 0, dateTime.ToUnixTime(), request.IsVerifiedTracking ? LiveLinkState.Types.TrackingState.Verified : request.IsDetailedTracking ? LiveLinkState.Types.TrackingState.Detailed : LiveLinkState.Types.TrackingState.Simple,
                request.IsPageviewTrackingEnabled, request.IsDownloadProtection, request.IsEmailNotification, linkWatermark, false, whiteList, name);

            var liveLinkState = await _coreService.Core.GetLiveLinkStateAsync(linkId);
            var res = liveLinkState;

            // The URL comes from a second state read that passes the tresor id. The database id
            // and size come from the first read.
            var response = new CreateEncryptedLinkResponse
            {
                Success = true,
                FsPaths = request.FsPaths,
                Url = (await _coreService.Core.GetLiveLinkStateAsync(linkId, tresorId)).Proto.Url,
                DatabaseId = res.Proto.DatabaseId,
                Size = (await res.GetLiveLinkFileSizeAsync())
            };

            return response.To(res);
        }
        catch (CoreException ex)
        {
            // Core errors are turned into user texts by EncryptedErrorMessageViewModel as
            // EarlyCheckError, and no link state is returned.
            EncryptedErrorMessageViewModel vm = new EncryptedErrorMessageViewModel(EncryptedErrorType.EarlyCheckError, ex.Error, _coreService.Cache.UserspaceState);
            var response = new CreateEncryptedLinkResponse { Success = false, ErrorTitle = vm.ErrorHeader, ErrorMessage = vm.ErrorText, FsPaths = request.FsPaths };

            await _logger.LogErrorAsync("Failed to create link silently. ", ex );

            return response.To<CreateEncryptedLinkResponse, ProtoWrapper<LiveLinkState>>(null);
        }
        catch (Exception ex)
        {
            var response = new CreateEncryptedLinkResponse { Success = false, ErrorTitle = Properties.Resources.Outlook_UnknownErrorHeader, ErrorMessage = Properties.Resources.Outlook_UnknownErrorDescription, FsPaths = request.FsPaths };

            await _logger.LogErrorAsync("Failed to create link silently.", ex);

            return response.To<CreateEncryptedLinkResponse, ProtoWrapper<LiveLinkState>>(null);
        }
    }

    /// <summary>
    /// Records the link-create metric on entry. A logged-out user gets an error reply and a failure
    /// metric. A throwing FinishShareFileSilentAsync gets an unknown-error reply and a failure
    /// metric, and execution then goes on to the lookup below.
    /// </summary>
    private async Task CreateLinkAsync(NamedPipeServer.Client client, string request)
    {
        UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_Outlook_LinkCreate, false);

        var createRequest = JsonConvert.DeserializeObject<CreateEncryptedLinkRequest>(request);

        if (!_loginService.IsLoggedIn)
        {
            var resp = new CreateEncryptedLinkResponse { Success = false, ErrorMessage = Properties.Resources.Outlook_LoggedOutDescription, ErrorTitle = Properties.Resources.Outlook_LoggedOutHeader, FsPaths = createRequest.FsPaths };
            _messageQueue.SendMessage(client, resp);

            new LiveLinkMetrics.Types.Created_Live_Link_Failure
            {
                Source = Metrics.Source.Outlook
            }.Log();

            return;
        }

        CreateEncryptedLinkResponse createResponse = null;
        ProtoWrapper<LiveLinkState> linkState = null;

        try
        {
            (createResponse, linkState) = await FinishShareFileSilentAsync(createRequest);
        }
        catch (Exception ex)
        {
            try
            {
                await _logger.LogErrorAsync("Failed to finish share file silently!", ex);

                if (ex.InnerException is CoreException inner)
                {
                    await _logger.LogErrorAsync("... because of an inner core exception: " + inner.Error.Code, inner);
                }
            }
            catch { }

            var response = new CreateEncryptedLinkResponse { Success = false, ErrorTitle = Properties.Resources.Outlook_UnknownErrorHeader, ErrorMessage = Properties.Resources.Outlook_UnknownErrorDescription, FsPaths = createRequest.FsPaths };
            _messageQueue.SendMessage(client, response);

            new LiveLinkMetrics.Types.Created_Live_Link_Failure
            {
                Source = Metrics.Source.Outlook
            }.Log();
        }

        // The state returned by FinishShareFileSilentAsync is replaced by a fresh lookup of the
        // prepared id. A success metric is logged whenever a state is found, whatever path ran
        // above.
        linkState = shellRequestRelPathsAndIds2.TryGetValue(createRequest.FsPaths, out var preparedLinkId) ? await _coreService.Core.GetLiveLinkStateSafeAsync(preparedLinkId) : null;

        if (linkState != null)
        {
            LiveLinkMetrics.Types.Created_Live_Link metric = new LiveLinkMetrics.Types.Created_Live_Link
            {
                Source = Metrics.Source.Outlook
            };

            await metric.LoadDataFromLinkStateAsync(linkState);
            metric.Result = Metrics.Result.Success;
            metric.Log();
        }

        // Null only when FinishShareFileSilentAsync threw. Its own failure responses are non-null
        // and are sent here.
        if (createResponse != null)
        {
            _messageQueue.SendMessage(client, createResponse);
        }
    }

    /// <summary>
    /// Mirrors CreateLinkAsync for changes to a prepared link. A logged-out user and exceptions
    /// each produce an error reply and a Modified_Live_Link_Failure metric. The failure responses
    /// returned by ModifySilentAsync are sent as they are.
    /// </summary>
    async Task ModifyLinkAsync(NamedPipeServer.Client c, string request)
    {
        var createRequest = JsonConvert.DeserializeObject<ModifyEncryptedLinkRequest>(request);

        if (shellRequestRelPathsAndIds2.TryGetValue(createRequest.FsPaths, out var linkId))
        {
            _ = _coreService.Cache.LiveLinks.TryGetValue(linkId, out _);
        }

        if (!_loginService.IsLoggedIn)
        {
            var resp = new ModifyEncryptedLinkResponse { Success = false, ErrorMessage = Properties.Resources.Outlook_LoggedOutDescription, ErrorTitle = Properties.Resources.Outlook_LoggedOutHeader, FsPaths = createRequest.FsPaths };
            _messageQueue.SendMessage(c, resp);

            new LiveLinkMetrics.Types.Modified_Live_Link_Failure
            {
                Source = Metrics.Source.Outlook
            }.Log();

            return;
        }

        ModifyEncryptedLinkResponse createResponse = null;
        try
        {
            createResponse = await ModifySilentAsync(createRequest);
        }
        catch (Exception ex)
        {
            try
            {
                await _logger.LogErrorAsync("Failed to finish share file silently!", ex);

                if (ex.InnerException is CoreException inner)
                {
                    await _logger.LogErrorAsync("... because of an inner core exception: " + inner.Error.Code, inner);
                }
            }
            catch { }

            var response = new ModifyEncryptedLinkResponse { Success = false, ErrorTitle = Properties.Resources.Outlook_UnknownErrorHeader, ErrorMessage = Properties.Resources.Outlook_UnknownErrorDescription, FsPaths = createRequest.FsPaths };
            _messageQueue.SendMessage(c, response);

            new LiveLinkMetrics.Types.Modified_Live_Link_Failure
            {
                Source = Metrics.Source.Outlook
            }.Log();
        }

        if (createResponse != null)
        {
            _messageQueue.SendMessage(c, createResponse);
        }
    }

    /// <summary>
    /// Reads the current link state and sends the core only what changed: tracking, consumption
    /// tracking, watermark and whitelist each come with a change flag or a nullable value. Error
    /// responses carry the modify-failed texts for core errors and the unknown-error texts
    /// otherwise, and failures in the try also log a failure metric from the finally block. A link
    /// id that is missing from the map or the caches returns an unknown-error response without that
    /// metric.
    /// </summary>
    async Task<ModifyEncryptedLinkResponse> ModifySilentAsync(ModifyEncryptedLinkRequest request)
    {
        _logger.LogDebug(nameof(ModifySilentAsync));
        Id linkId;
        try
        {
            linkId = shellRequestRelPathsAndIds2[request.FsPaths];
        }
        catch (Exception ex)
        {
            await _logger.LogErrorAsync("Failed to get the link id from the prepared request rel paths!", ex);
            return new ModifyEncryptedLinkResponse { Success = false, ErrorTitle = Properties.Resources.Outlook_UnknownErrorHeader, ErrorMessage = Properties.Resources.Outlook_UnknownErrorDescription, FsPaths = request.FsPaths };
        }

        TresorId tresorId;

        if (_coreService.Cache.LiveLinks.TryGetValue(linkId, out var linkState) && _coreService.Cache.Tresors.TryGetValue(linkState.TresorId, out var tresor))
        {
            tresorId = tresor.TresorId;
        }
        else
        {
            return new ModifyEncryptedLinkResponse { Success = false, ErrorTitle = Properties.Resources.Outlook_UnknownErrorHeader, ErrorMessage = Properties.Resources.Outlook_UnknownErrorDescription, FsPaths = request.FsPaths };
        }

        bool hasError = false;
        try
        {
            var now = DateTime.Now.ToUniversalTime();
            // Same rule as for creation: zero or less gives 30 days, and the enabled flag is
            // ExpirationDays != 0.
            var expirationDays = (request.ExpirationDays > 0 ? (int)request.ExpirationDays : 30);
            var newExpirationDate = now + TimeSpan.FromDays(expirationDays);

            var existingLinkState = await _coreService.Core.GetLiveLinkStateAsync(linkId, tresorId);

            LiveLinkMetrics.Types.Modified_Live_Link metric = new LiveLinkMetrics.Types.Modified_Live_Link
            {
                Source = Metrics.Source.Outlook
            };

            await metric.LoadDataFromLinkStateAsync(existingLinkState);

            var oldTrackingState = existingLinkState.Proto.TrackingState;

            var newTrackingState = request.IsVerifiedTracking ? LiveLinkState.Types.TrackingState.Verified :
                request.IsDetailedTracking ? LiveLinkState.Types.TrackingState.Detailed :
                LiveLinkState.Types.TrackingState.Simple;

            var isNewTracking = newTrackingState != oldTrackingState;

            var oldConsumptionTracking = existingLinkState.Proto.ConsumptionTrackingState == LiveLinkState.Types.ConsumptionTrackingState.Detailed;

            // Null tells the core to leave page-view tracking alone. A value is sent only when the
            // requested setting differs from the current Detailed state.
            bool? sendConsumptionTracking = request.IsPageviewTrackingEnabled != oldConsumptionTracking ? request.IsPageviewTrackingEnabled : (bool?)null;
            // The notification setting is sent only when the user has the feature flag and created
            // the link. Otherwise null is passed and the setting is left as it is.
            bool? sendIsEmailNotification = (_coreService.Cache.UserspaceState.HasEmailNotificationFeatureFlag() && existingLinkState.Proto.Creator.IsMe) ? request.IsEmailNotification : (bool?)null;
            bool isDynamicWatermark = request.HasDynamicField;

            var hasStaticText = request.HasStaticText;
            string newStaticText = hasStaticText ? request.StaticText.Trim() : "";

            var currentWatermark = existingLinkState.Proto.WatermarkSettings;
            // Edits the link's current watermark when it has one, and otherwise the user's default
            // or the built-in defaults.
            var watermark = currentWatermark ?? _coreService.Cache.UserspaceState.DefaultLiveLinkWatermarkSettings ?? LiveLinkStateExtensions.ToDefault(new LiveLinkState.Types.WatermarkSettings());

            var isWatermarkEnabled = _coreService.Cache.UserspaceState.IsWatermarkForLiveLinksEnabled;

            string oldStaticText = currentWatermark?.StaticText ?? "";
            bool hasStaticTextChanged = oldStaticText != newStaticText;

            //Update watermark settings only if global watermark settings switch is enabled
            bool isWatermarkUpdateNeeded = isWatermarkEnabled && ((currentWatermark?.HasDynamicField ?? false) != isDynamicWatermark || hasStaticTextChanged);

            watermark.HasDynamicField = isDynamicWatermark;
            watermark.StaticText = newStaticText;

            var linkWatermark = isWatermarkEnabled && request.HasWatermark ? watermark : null;

            LiveLinkState.Types.EmailWhitelist whiteList = new LiveLinkState.Types.EmailWhitelist();

            // Subscription access takes precedence, so when it is requested the listed emails are
            // not added to the new whitelist.
            if (request.WhiteSubscriptionAccess)
            {
                whiteList.SubscriptionAccess = true;
            }
            else if (request.WhiteListAllowedUsersList.IsNotEmptyOrNull())
            {
                whiteList.EmailOrDomain.AddRange(request.WhiteListAllowedUsersList);
            }

            var hasWhitelistedUsersSet = request.WhiteSubscriptionAccess || request.WhiteListAllowedUsersList.IsNotEmptyOrNull();

            // True when exactly one of the old and new settings is set. For example, no old
            // whitelist with new users set gives true, and an old whitelist with nothing requested
            // also gives true. When both exist, the block below compares the subscription flag and
            // the emails, sorted, one by one.
            var hasAllowedUsersChanged = existingLinkState.Proto.EmailWhitelist == null == hasWhitelistedUsersSet;

            if (!hasAllowedUsersChanged && existingLinkState.Proto.EmailWhitelist != null && whiteList != null)
            {
                var oldEmails = existingLinkState.Proto.EmailWhitelist.EmailOrDomain.OrderBy((x) => { return x; }).ToList();
                var newEmails = whiteList.EmailOrDomain.OrderBy((x) => { return x; }).ToList();
                hasAllowedUsersChanged = existingLinkState.Proto.EmailWhitelist.SubscriptionAccess != whiteList.SubscriptionAccess || (!oldEmails.SequenceEqual(newEmails));
            }

            await _coreService.Core.ModifyLiveLinkAsync(linkId, tresorId, request.DownloadLimit != 0, request.DownloadLimit, request.ExpirationDays != 0,
                newExpirationDate.ToUnixTime(), !string.IsNullOrEmpty(request.Password), request.Password, isNewTracking, newTrackingState,
                sendConsumptionTracking, request.IsDownloadProtection, sendIsEmailNotification,
                true, isWatermarkUpdateNeeded, linkWatermark, hasAllowedUsersChanged, whiteList);

            // URL and size come from the state read before the change. The modified-link metric
            // compares the state before and after the change and adds whether a password was
            // given, whether the allowed users changed and whether the static text changed.
            var response = new ModifyEncryptedLinkResponse();
            response.Success = true;
            response.FsPaths = request.FsPaths;
            response.Url = existingLinkState.Proto.Url;
            response.Size = await existingLinkState.GetLiveLinkFileSizeAsync();

            var linkState2 = await _coreService.Core.GetLiveLinkStateSafeAsync(linkId);
            if (linkState2 != null)
            {
                LiveLinkMetrics.Types.Modified_Live_Link metric2 = new LiveLinkMetrics.Types.Modified_Live_Link
                {
                    Source = Metrics.Source.Outlook
                };

                await metric2.LoadDataFromLinkStateAsync(linkState2);
                metric2.SetModifiedStats(metric, !string.IsNullOrEmpty(request.Password), hasAllowedUsersChanged, hasStaticTextChanged);
                metric2.Log();
            }
            else
            {
                await _logger.LogAsync("failed to get linkState for modify metric");
            }

            return response;
        }
        catch (CoreException ex)
        {
            hasError = true;

            var coreErrorResponse = new ModifyEncryptedLinkResponse();
            coreErrorResponse.Success = false;
            coreErrorResponse.ErrorTitle = Properties.Resources.LL_ModifyLinkFailedHeader;
            coreErrorResponse.ErrorMessage = Properties.Resources.LL_ModifyLinkFailedDescription;
            coreErrorResponse.FsPaths = request.FsPaths;
            await _logger.LogErrorAsync("Failed to modify link silently. ", ex);

            return coreErrorResponse;
        }
        catch (Exception ex)
        {
            hasError = true;

            var err = new ModifyEncryptedLinkResponse();
            err.Success = false;
            err.ErrorTitle = Properties.Resources.Outlook_UnknownErrorHeader;
            err.ErrorMessage = Properties.Resources.Outlook_UnknownErrorDescription;
            err.FsPaths = request.FsPaths;
            await _logger.LogErrorAsync("Failed to modify link silently.", ex);

            return err;
        }
        finally
        {
            if (hasError)
            {
                new LiveLinkMetrics.Types.Modified_Live_Link_Failure
                {
                    Source = WinGuiV5.Metrics.Source.Outlook
                }.Log();
            }
        }
    }

    private void SendVersionInfo(NamedPipeServer.Client c)
    {
        var versionInfoMessage = OutlookHelpers.GetOutlookAddinVersionMessage();
        _messageQueue.SendMessage(c, versionInfoMessage);
    }

    /// <summary>
    /// Any exception while reading the tresor state counts as not shareable.
    /// </summary>
    private async Task<bool> CanShareInTresorAsync(TresorId tresorId)
    {
        _logger.LogDebug(nameof(CanShareInTresorAsync));

        try
        {
            _ = await _coreService.Core.GetTresorStateAsync(tresorId);
            return true;
        }
        catch
        {
            return false;
        }
    }

    /// <summary>
    /// For paths inside a synced tresor: the link is created from the cloud copy, so no upload or
    /// progress is involved. The returned link id is stored under the request's paths, replacing
    /// any earlier id, because Add throws on a key that already exists.
    /// </summary>
    private async Task<UploadEncryptedLinkStatus> PrepareShareSyncedAsync(TresorId tresodId, string relPath, List<string> fsPaths)
    {
        _logger.LogDebug(nameof(PrepareShareSyncedAsync));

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
            initResult = await _coreService.Core.InitLiveLinkFromCloudAsync(tresodId, relPath, LiveLinkState.Types.LinkUsage.Default);
        }
        catch (CoreException ex)
        {
            EncryptedErrorMessageViewModel vm = new EncryptedErrorMessageViewModel(EncryptedErrorType.EarlyCheckError, ex.Error, _coreService.Cache.UserspaceState);
            status.ErrorTitle = vm.ErrorHeader;
            status.ErrorMessage = vm.ErrorText;

            return status;
        }

        if (!shellRequestRelPathsAndIds2.ContainsKey(fsPaths))
        {
            shellRequestRelPathsAndIds2.Add(fsPaths, new Id(initResult.Result.LinkId));
        }
        else
        {
            shellRequestRelPathsAndIds2[fsPaths] = new Id(initResult.Result.LinkId);
        }

        status.Url = initResult.Result.Url;
        status.Success = true;

        return status;
    }

    /// <summary>
    /// Resolves the path to a tresor and relative path. A resolved path is shared from the cloud,
    /// or opens the dialog when sharing is Blocked. An unresolved path is uploaded from the local
    /// disk. Core errors from the upload become status texts without a log entry; the outer catches
    /// log, and the last one uses the unknown-error texts.
    /// </summary>
    private async Task<UploadEncryptedLinkStatus> PrepareOneShareFileSilentAsync(PrepareEncryptedLinkRequest request, Action<UploadProgress> reportProgress, string fsPath)
    {
        _logger.LogDebug(nameof(PrepareOneShareFileSilentAsync));

        var fsPathResolverService = SimpleIoc.Default.GetInstance<IFsPathResolverService>();

        var pathResult = fsPathResolverService.ResolvePath(fsPath);

        if (pathResult != null)
        {
            if(_coreService.Cache.UserspaceState.LiveLinkSharingPolicy == UserspaceState.Types.SharingPolicy.Blocked)
            {
                OpenCreateLinkDialog(request);
                return new UploadEncryptedLinkStatus { Success = false, FsPaths = request.FsPaths };
            }

            return await PrepareShareSyncedAsync(pathResult.Item1, pathResult.Item2, request.FsPaths);
        }

        var status = new UploadEncryptedLinkStatus { FsPaths = request.FsPaths };

        try
        {
            try
            {
                LiveLinkState.Types.LinkUsage selectedUsage = LiveLinkState.Types.LinkUsage.Default;
                string name = "";

                if(_coreService.Cache.UserspaceState.HasEdxProduct())
                {
                    selectedUsage = LiveLinkState.Types.LinkUsage.Edx;
                    name = Properties.Resources.Edx_LinkPrefix + " -";
                }

                var initResult = await _coreService.Core.InitLiveLinkFromLocalAsync(new string[] { fsPath }, false, name, selectedUsage);

                GroupId groupId = initResult.Result;

                int progress = -5;
                bool alreadySentUrl = false;
                // Stores the link id as soon as any event carries one, so a create request can
                // find it during the upload. Progress is reported in steps of 5 percent for this
                // group only, while the first event carrying a URL is always reported. For
                // example, with progress at 35, 38 is skipped and 41 reports 40.
                void action(ProtoWrapper<TransferGroupState> state)
                {
                    if (!shellRequestRelPathsAndIds2.ContainsKey(request.FsPaths))
                    {
                        if (state.Proto.InitLiveLinkFromLocalResult?.LinkId != null)
                        {
                            shellRequestRelPathsAndIds2.Add(request.FsPaths, state.Proto.InitLiveLinkFromLocalResult.LinkIdWrapper);
                        }
                    }

                    double completedBytes = state.Proto.CompletedBytes;
                    double totalBytes = state.Proto.TotalBytes;
                    int newProgress = (int)((completedBytes / totalBytes) * 100);
                    bool hasNewUrl = state.Proto?.InitLiveLinkFromLocalResult?.Url != null;
                    if ((!alreadySentUrl && hasNewUrl) || (state.Id == (Id)groupId && newProgress >= progress + 5))
                    {
                        progress = newProgress - (newProgress % 5);
                        alreadySentUrl = alreadySentUrl || hasNewUrl;
                        reportProgress?.Invoke(new UploadProgress
                        {
                            Progress = progress,
                            TotalBytes = state.Proto.TotalBytes,
                            Url = state.Proto?.InitLiveLinkFromLocalResult?.Url ?? "",
                            FsPaths = request.FsPaths
                        });
                    }
                };

                // Waits for the upload group to finish, calling the handler for each state change.
                // GetError on the result then decides Success.
                var result = await _transferService.WaitTransferResultAsync(default(TresorId), (Id)groupId, null, action, false);

                var liveLinkInitResult = result.Item1.InitLiveLinkFromLocalResult;

                var error = _transferService.GetError(result);

                status.Success = !error.IsError();

                if (status.Success)
                {
                    if (!shellRequestRelPathsAndIds2.ContainsKey(request.FsPaths))
                    {
                        shellRequestRelPathsAndIds2.Add(request.FsPaths, liveLinkInitResult.LinkIdWrapper);
                    }
                    else
                    {
                        shellRequestRelPathsAndIds2[request.FsPaths] = liveLinkInitResult.LinkIdWrapper;
                    }

                    status.Url = liveLinkInitResult.Url;

                    // For a folder upload a tray balloon names the uploaded folder.
                    if(Directory.Exists(fsPath))
                    {
                        SimpleIoc.Default.GetInstance<ISystrayService>().ShowBalloonTip("Zenlavo", Path.GetFileName(fsPath) + " folder uploaded to Other uploads tresor");
                    }
                }
                else
                {
                    EncryptedErrorMessageViewModel vm = new EncryptedErrorMessageViewModel(EncryptedErrorType.EarlyCheckError, error, _coreService.Cache.UserspaceState);
                    status.ErrorTitle = vm.ErrorHeader;
                    status.ErrorMessage = vm.ErrorText;
                }

                return status;
            }
            catch (CoreException ex)
            {
                EncryptedErrorMessageViewModel vm = new EncryptedErrorMessageViewModel(EncryptedErrorType.EarlyCheckError, ex.Error, _coreService.Cache.UserspaceState);
                status.ErrorTitle = vm.ErrorHeader;
                status.ErrorMessage = vm.ErrorText;
                status.Success = false;

                return status;
            }
        }
        catch (CoreException ex)
        {
            EncryptedErrorMessageViewModel vm = new EncryptedErrorMessageViewModel(EncryptedErrorType.EarlyCheckError, ex.Error, _coreService.Cache.UserspaceState);
            status.Success = false;
            status.ErrorTitle = vm.ErrorHeader;
            status.ErrorMessage = vm.ErrorText;

            await _logger.LogErrorAsync("Failed to prepare link silently. ", ex);

            return status;
        }
        catch (Exception ex)
        {
            status.Success = false;
            status.ErrorTitle = Properties.Resources.Outlook_UnknownErrorHeader;
            status.ErrorMessage = Properties.Resources.Outlook_UnknownErrorDescription;
            status.FsPaths = request.FsPaths;

            await _logger.LogErrorAsync("Failed to prepare link silently. ", ex);

            return status;
        }
    }

    /// <summary>
    /// Entry point of the prepare step. Empty paths and the Enforced sharing policy return an error
    /// status at once. A single path goes to PrepareOneShareFileSilentAsync. Several paths are
    /// uploaded together as one link, with the same progress rules, except when two or more of them
    /// are drive paths.
    /// </summary>
    private async Task<UploadEncryptedLinkStatus> PrepareShareFileSilentAsync(PrepareEncryptedLinkRequest request, Action<UploadProgress> reportProgress)
    {
        _logger.LogDebug(nameof(PrepareShareFileSilentAsync));
        UploadEncryptedLinkStatus status = new UploadEncryptedLinkStatus { FsPaths = request.FsPaths };

        if (request.FsPaths == null || request.FsPaths.Count == 0)
        {
            status.ErrorTitle = Properties.Resources.Generic_Error;
            status.ErrorMessage = Properties.Resources.EncryptedLinkErrorMessage_EarlyCheck_UltraUnknownDesc;
            return status;
        }

        if (_coreService.Cache.UserspaceState.LiveLinkSharingPolicy == UserspaceState.Types.SharingPolicy.Enforced)
        {
            status.ErrorTitle = Properties.Resources.SharingPolicy_CreateLinkError_Title;
            status.ErrorMessage = Properties.Resources.SharingPolicy_CreateLinkError_Description;
            return status;
        }

        if (request.FsPaths.Count == 1)
        {
            return await PrepareOneShareFileSilentAsync(request, reportProgress, request.FsPaths[0]);
        }

        var driveService = SimpleIoc.Default.GetInstance<WinGuiV5.Services.Drive.IDriveService>();

        // The check needs more than one drive path. For example, three paths with a single drive
        // path among them still go on to the upload.
        bool containsDrivePath = request.FsPaths.Where((path) => driveService.IsDrivePath(path)).Count() > 1;

        if(containsDrivePath)
        {
            status.ErrorTitle = Properties.Resources.Error_OperationNotSupported;
            status.ErrorMessage = Properties.Resources.Outlook_AttachingMultipleFilesFromDriveError;
            return status;
        }

        try
        {
            try
            {
                LiveLinkState.Types.LinkUsage selectedUsage = LiveLinkState.Types.LinkUsage.Default;
                string name = "";

                if(_coreService.Cache.UserspaceState.HasEdxProduct())
                {
                    selectedUsage = LiveLinkState.Types.LinkUsage.Edx;
                    name = Properties.Resources.Edx_LinkPrefix + " -";
                }

                // All paths go to the core in one call, so the whole selection gets one group and
                // one link id, stored under the full path list.
                var initResult = await _coreService.Core.InitLiveLinkFromLocalAsync(request.FsPaths?.ToArray(), false, name, selectedUsage);

                GroupId groupId = initResult.Result;

                int progress = -5;
                bool alreadySentUrl = false;
                void action(ProtoWrapper<TransferGroupState> state)
                {
                    if (!shellRequestRelPathsAndIds2.ContainsKey(request.FsPaths))
                    {
                        if (state.Proto.InitLiveLinkFromLocalResult?.LinkId != null)
                        {
                            shellRequestRelPathsAndIds2.Add(request.FsPaths, state.Proto.InitLiveLinkFromLocalResult.LinkIdWrapper);
                        }
                    }

                    double completedBytes = state.Proto.CompletedBytes;
                    double totalBytes = state.Proto.TotalBytes;
                    int newProgress = (int)((completedBytes / totalBytes) * 100);
                    bool hasNewUrl = state.Proto?.InitLiveLinkFromLocalResult?.Url != null;
                    if ((!alreadySentUrl && hasNewUrl) || (state.Id == (Id)groupId && newProgress >= progress + 5))
                    {
                        progress = newProgress - (newProgress % 5);
                        alreadySentUrl = alreadySentUrl || hasNewUrl;
                        reportProgress?.Invoke(new UploadProgress
                        {
                            Progress = progress,
                            TotalBytes = state.Proto.TotalBytes,
                            Url = state.Proto?.InitLiveLinkFromLocalResult?.Url ?? "",
                            FsPaths = request.FsPaths
                        });
                    }
                };

                var result = await _transferService.WaitTransferResultAsync(default(TresorId), (Id)groupId, null, action, false);

                var liveLinkInitResult = result.Item1.InitLiveLinkFromLocalResult;

                var error = _transferService.GetError(result);

                status.Success = !error.IsError();
                
                if (status.Success)
                {
                    if (!shellRequestRelPathsAndIds2.ContainsKey(request.FsPaths))
                    {
                        shellRequestRelPathsAndIds2.Add(request.FsPaths, liveLinkInitResult.LinkIdWrapper);
                    }
                    else
                    {
                        shellRequestRelPathsAndIds2[request.FsPaths] = liveLinkInitResult.LinkIdWrapper;
                    }

                    status.Url = liveLinkInitResult.Url;
                }
                else
                {
                    EncryptedErrorMessageViewModel vm = new EncryptedErrorMessageViewModel(EncryptedErrorType.EarlyCheckError, error, _coreService.Cache.UserspaceState);
                    status.ErrorTitle = vm.ErrorHeader;
                    status.ErrorMessage = vm.ErrorText;
                }

                return status;
            }
            catch (CoreException ex)
            {
                EncryptedErrorMessageViewModel vm = new EncryptedErrorMessageViewModel(EncryptedErrorType.EarlyCheckError, ex.Error, _coreService.Cache.UserspaceState);
                status.ErrorTitle = vm.ErrorHeader;
                status.ErrorMessage = vm.ErrorText;
                status.Success = false;

                return status;
            }
        }
        catch (CoreException ex)
        {
            EncryptedErrorMessageViewModel vm = new EncryptedErrorMessageViewModel(EncryptedErrorType.EarlyCheckError, ex.Error, _coreService.Cache.UserspaceState);
            status.Success = false;
            status.ErrorTitle = vm.ErrorHeader;
            status.ErrorMessage = vm.ErrorText;

            await _logger.LogErrorAsync("Failed to prepare link silently. ", ex);

            return status;
        }
        catch (Exception ex)
        {
            status.Success = false;
            status.ErrorTitle = Properties.Resources.Outlook_UnknownErrorHeader;
            status.ErrorMessage = Properties.Resources.Outlook_UnknownErrorDescription;
            status.FsPaths = request.FsPaths;

            await _logger.LogErrorAsync("Failed to prepare link silently. ", ex);

            return status;
        }
    }

    private async Task CancelShellShareFileAsync(CancelRequest request)
    {
        await Task.Delay(0);
    }

    #endregion

    #region Shell request

    /// <summary>
    /// Logs the metric at most once an hour, measured with local time. Calls within the hour are
    /// dropped, not counted.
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
    /// Any exception from Directory.Exists, such as for an invalid path, is treated as not an
    /// existing directory.
    /// </summary>
    private bool IsExistingDirectorySafe(string filePath)
    {
        try
        {
            if (Directory.Exists(filePath))
            {
                return true;
            }
        }
        catch (Exception) { }

        return false;
    }
    #endregion
}
