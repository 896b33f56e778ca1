using System;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using Google.Protobuf;
using System.Linq;
using Zenlavo.AsyncCore.ManagedWrapper.ProtoParsers;
using Proto = Garrimex.Asyncapi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper.Native;

namespace Zenlavo.AsyncCore.ManagedWrapper {
  /// <summary>
  /// Every method keeps minimal memory allocation in mind, the processing infrastructure in the future might change, yet their
  /// interface should not change.  Default async task names are ordered in the hope of alphabetical order for every namespace.
  /// This definition is kept alphabetically sorted.
  /// </summary>
  public abstract partial class CoreBase
  {
    /// <summary>
    /// Creates a userspace.
    /// You may get the following errors:
    /// Proto.Error.Types.Type.UnknownUserspace
    /// Proto.Error.Types.Type.UnknownService
    /// Proto.Error.Types.Type.InvalidArgument
    /// Proto.Error.Types.Type.ConcurrentOperationInProgress
    /// Proto.Error.Types.Type.CriticalSystemError
    /// Proto.Error.Types.Type.ServerTemporarilyUnavailable
    /// Proto.Error.Types.Type.BridgeCommandNotCancellable
    /// Proto.Error.Types.Type.InconsistentLocalState
    /// </summary>
    /// <param name="cancellationToken">A cancellation token to be able to cancel async call. Optional, default: (CancellationToken) null</param>
    public static async Task<Proto.CreateUserspaceResult> CreateUserspaceAsync(CancellationToken cancellationToken = default(CancellationToken))
    {
      // Every call in this class is global. UserspaceId, TresorId, Id, Id2 and the query id are
      // passed as their defaults, so nothing is scoped to a particular userspace or tresor.
      // CreateUserspace has no request body, which is why null is sent in place of a message.
      return await SendMessageAsync<Proto.CreateUserspaceResult>(Proto.Topic.Types.Type.CreateUserspace, Proto.Topic.Types.Type.CreateUserspaceResult, default(UserspaceId), default(TresorId), default(Id), default(Id2), default(QueryId?), null, cancellationToken);
    }

    /// <summary>
    /// Downloads file from url.
    /// You may get the following errors:
    /// Proto.Error.Types.Type.UnknownUserspace
    /// Proto.Error.Types.Type.UnknownService
    /// Proto.Error.Types.Type.InvalidArgument
    /// Proto.Error.Types.Type.ConcurrentOperationInProgress
    /// Proto.Error.Types.Type.CriticalSystemError
    /// Proto.Error.Types.Type.ServerTemporarilyUnavailable
    /// Proto.Error.Types.Type.BridgeCommandNotCancellable
    /// Proto.Error.Types.Type.InconsistentLocalState
    /// </summary>
    /// <param name="message">Message to be sent.</param>
    /// <param name="cancellationToken">A cancellation token to be able to cancel async call. Optional, default: (CancellationToken) null</param>
    public static async Task<Proto.DownloadFileFromUrlResult> DownloadFileFromUrlAsync(Proto.DownloadFileFromUrl message, CancellationToken cancellationToken = default(CancellationToken))
    {
      // The message is passed through without changes. If a caller passes null here, the request
      // is sent with no body, the same way the parameterless calls send null.
      return await SendMessageAsync<Proto.DownloadFileFromUrlResult>(Proto.Topic.Types.Type.DownloadFileFromUrl, Proto.Topic.Types.Type.DownloadFileFromUrlResult, default(UserspaceId), default(TresorId), default(Id), default(Id2), default(QueryId?), message, cancellationToken);
    }

    /// <summary>
    /// This is a convenience overload that builds the request message from plain strings. Each
    /// string goes through ToProtobufString before it is assigned, because protobuf string setters
    /// in Google.Protobuf throw ArgumentNullException on null, and here url and fileName both
    /// default to null.
    /// </summary>
    public static async Task<Proto.DownloadFileFromUrlResult> DownloadFileFromUrlAsync(string url = null, string fileName = null, CancellationToken cancellationToken = default(CancellationToken))
    {
      return await DownloadFileFromUrlAsync(new Proto.DownloadFileFromUrl { Url = url.ToProtobufString(), FileName = fileName.ToProtobufString() }, cancellationToken);
    }

    /// <summary>
    /// Downloads file from a Live Link.
    /// You may get the following errors:
    /// Proto.Error.Types.Type.UnknownUserspace
    /// Proto.Error.Types.Type.UnknownService
    /// Proto.Error.Types.Type.InvalidArgument
    /// Proto.Error.Types.Type.ConcurrentOperationInProgress
    /// Proto.Error.Types.Type.CriticalSystemError
    /// Proto.Error.Types.Type.ServerTemporarilyUnavailable
    /// Proto.Error.Types.Type.BridgeCommandNotCancellable
    /// Proto.Error.Types.Type.InconsistentLocalState
    /// </summary>
    /// <param name="message">Message to be sent.</param>
    /// <param name="cancellationToken">A cancellation token to be able to cancel async call. Optional, default: (CancellationToken) null</param>
    public static async Task<Proto.DownloadLiveLinkResult> DownloadLiveLinkAsync(Proto.DownloadLiveLink message, CancellationToken cancellationToken = default(CancellationToken))
    {
      return await SendMessageAsync<Proto.DownloadLiveLinkResult>(Proto.Topic.Types.Type.DownloadLiveLink, Proto.Topic.Types.Type.DownloadLiveLinkResult, default(UserspaceId), default(TresorId), default(Id), default(Id2), default(QueryId?), message, cancellationToken);
    }

    /// <summary>
    /// Like the other string overloads, this converts every argument with ToProtobufString before
    /// putting it into the message, so null may be passed for url, path or password. Leaving a
    /// value out lets the engine decide whether an empty field is an InvalidArgument.
    /// </summary>
    public static async Task<Proto.DownloadLiveLinkResult> DownloadLiveLinkAsync(string url = null, string path = null, string password = null, CancellationToken cancellationToken = default(CancellationToken))
    {
      return await DownloadLiveLinkAsync(new Proto.DownloadLiveLink { Url = url.ToProtobufString(), Path = path.ToProtobufString(), Password = password.ToProtobufString() }, cancellationToken);
    }

    /// <summary>
    /// Forces an update check on the middleware.
    /// You may get the following errors:
    /// Proto.Error.Types.Type.UnknownUserspace
    /// Proto.Error.Types.Type.UnknownService
    /// Proto.Error.Types.Type.InvalidArgument
    /// Proto.Error.Types.Type.ConcurrentOperationInProgress
    /// Proto.Error.Types.Type.CriticalSystemError
    /// Proto.Error.Types.Type.ServerTemporarilyUnavailable
    /// Proto.Error.Types.Type.BridgeCommandNotCancellable
    /// Proto.Error.Types.Type.InconsistentLocalState
    /// </summary>
    /// <param name="cancellationToken">A cancellation token to be able to cancel async call. Optional, default: (CancellationToken) null</param>
    public static async Task ForceUpdateCheckAsync(CancellationToken cancellationToken = default(CancellationToken))
    {
      // The engine answers on ForceUpdateCheckResult, and the reply is read as EmptyResult and
      // thrown away. The caller only learns whether the call finished or failed with one of the
      // listed errors.
      await SendMessageAsync<Proto.EmptyResult>(Proto.Topic.Types.Type.ForceUpdateCheck, Proto.Topic.Types.Type.ForceUpdateCheckResult, default(UserspaceId), default(TresorId), default(Id), default(Id2), default(QueryId?), null, cancellationToken);
    }

    /// <summary>
    /// Gets the current bandwidth limit settings (upload/download ratio value).
    /// You may get the following errors:
    /// Proto.Error.Types.Type.UnknownUserspace
    /// Proto.Error.Types.Type.UnknownService
    /// Proto.Error.Types.Type.InvalidArgument
    /// Proto.Error.Types.Type.ConcurrentOperationInProgress
    /// Proto.Error.Types.Type.CriticalSystemError
    /// Proto.Error.Types.Type.ServerTemporarilyUnavailable
    /// Proto.Error.Types.Type.BridgeCommandNotCancellable
    /// Proto.Error.Types.Type.InconsistentLocalState
    /// </summary>
    /// <param name="cancellationToken">A cancellation token to be able to cancel async call. Optional, default: (CancellationToken) null</param>
    public static async Task<Proto.GetBandwidthSettingsResult> GetBandwidthSettingsAsync(CancellationToken cancellationToken = default(CancellationToken))
    {
      return await SendMessageAsync<Proto.GetBandwidthSettingsResult>(Proto.Topic.Types.Type.GetBandwidthSettings, Proto.Topic.Types.Type.GetBandwidthSettingsResult, default(UserspaceId), default(TresorId), default(Id), default(Id2), default(QueryId?), null, cancellationToken);
    }

    /// <summary>
    /// Gets the currently applicable global functionality states.
    /// </summary>
    /// <param name="cancellationToken">A cancellation token to be able to cancel async call. Optional, default: (CancellationToken) null</param>
    public static async Task<Proto.GlobalState> GetGlobalStateAsync(CancellationToken cancellationToken = default(CancellationToken))
    {
      // Unlike the other calls, this one uses the two-result overload: the engine answers with a
      // GlobalState message on one topic and then closes the request with GetGlobalStateResult.
      // Single() expects exactly one GlobalState to arrive before the closing result and throws
      // InvalidOperationException on zero or on more than one.
      return (await SendMessageAsync<Proto.GlobalState, Proto.EmptyResult>(Proto.Topic.Types.Type.GetGlobalState, Proto.Topic.Types.Type.GlobalState, Proto.Topic.Types.Type.GetGlobalStateResult, default(UserspaceId), default(TresorId), default(Id), default(Id2), null, cancellationToken)).Single().Proto;
    }

    /// <summary>
    /// Gets a global variable
    /// You may get the following errors:
    /// Proto.Error.Types.Type.UnknownUserspace
    /// Proto.Error.Types.Type.UnknownService
    /// Proto.Error.Types.Type.InvalidArgument
    /// Proto.Error.Types.Type.ConcurrentOperationInProgress
    /// Proto.Error.Types.Type.CriticalSystemError
    /// Proto.Error.Types.Type.ServerTemporarilyUnavailable
    /// Proto.Error.Types.Type.BridgeCommandNotCancellable
    /// Proto.Error.Types.Type.InconsistentLocalState
    /// </summary>
    /// <param name="message">Message to be sent.</param>
    /// <param name="cancellationToken">A cancellation token to be able to cancel async call. Optional, default: (CancellationToken) null</param>
    public static async Task<Proto.GetGlobalVariableResult> GetGlobalVariableAsync(Proto.GetVariable message, CancellationToken cancellationToken = default(CancellationToken))
    {
      return await SendMessageAsync<Proto.GetGlobalVariableResult>(Proto.Topic.Types.Type.GetGlobalVariable, Proto.Topic.Types.Type.GetGlobalVariableResult, default(UserspaceId), default(TresorId), default(Id), default(Id2), default(QueryId?), message, cancellationToken);
    }

    /// <summary>
    /// useLegacyVersion is copied onto the message unchanged, and false is the protobuf default, so
    /// with the default argument that field does not appear on the wire. The name goes through
    /// ToProtobufString, so a null name does not throw while the message is being built.
    /// </summary>
    public static async Task<Proto.GetGlobalVariableResult> GetGlobalVariableAsync(string name = null, bool useLegacyVersion = false, CancellationToken cancellationToken = default(CancellationToken))
    {
      return await GetGlobalVariableAsync(new Proto.GetVariable { Name = name.ToProtobufString(), UseLegacyVersion = useLegacyVersion }, cancellationToken);
    }

    /// <summary>
    /// Returns the url and the needed password to that URL of the received Live Link.
    /// You may get the following errors:
    /// Proto.Error.Types.Type.UnknownUserspace
    /// Proto.Error.Types.Type.UnknownService
    /// Proto.Error.Types.Type.InvalidArgument
    /// Proto.Error.Types.Type.ConcurrentOperationInProgress
    /// Proto.Error.Types.Type.CriticalSystemError
    /// Proto.Error.Types.Type.ServerTemporarilyUnavailable
    /// Proto.Error.Types.Type.BridgeCommandNotCancellable
    /// Proto.Error.Types.Type.InconsistentLocalState
    /// </summary>
    /// <param name="message">Message to be sent.</param>
    /// <param name="cancellationToken">A cancellation token to be able to cancel async call. Optional, default: (CancellationToken) null</param>
    public static async Task<Proto.GetLiveLinkInfoFromUrlResult> GetLiveLinkInfoFromUrlAsync(Proto.Url message, CancellationToken cancellationToken = default(CancellationToken))
    {
      return await SendMessageAsync<Proto.GetLiveLinkInfoFromUrlResult>(Proto.Topic.Types.Type.GetLiveLinkInfoFromUrl, Proto.Topic.Types.Type.GetLiveLinkInfoFromUrlResult, default(UserspaceId), default(TresorId), default(Id), default(Id2), default(QueryId?), message, cancellationToken);
    }

    public static async Task<Proto.GetLiveLinkInfoFromUrlResult> GetLiveLinkInfoFromUrlAsync(string url = null, CancellationToken cancellationToken = default(CancellationToken))
    {
      // The generated C# property is called Url_ because protobuf adds a trailing underscore when
      // a field has the same name as its containing message, Url here.
      return await GetLiveLinkInfoFromUrlAsync(new Proto.Url { Url_ = url.ToProtobufString() }, cancellationToken);
    }

    /// <summary>
    /// Gets the children of a local directory.
    /// You may get the following errors:
    /// Proto.Error.Types.Type.UnknownUserspace
    /// Proto.Error.Types.Type.UnknownService
    /// Proto.Error.Types.Type.InvalidArgument
    /// Proto.Error.Types.Type.ConcurrentOperationInProgress
    /// Proto.Error.Types.Type.CriticalSystemError
    /// Proto.Error.Types.Type.ServerTemporarilyUnavailable
    /// Proto.Error.Types.Type.BridgeCommandNotCancellable
    /// Proto.Error.Types.Type.InconsistentLocalState
    /// </summary>
    /// <param name="message">Message to be sent.</param>
    /// <param name="cancellationToken">A cancellation token to be able to cancel async call. Optional, default: (CancellationToken) null</param>
    public static async Task<Proto.GetLocalDirectoryChildrenResult> GetLocalDirectoryChildrenAsync(Proto.FSPath message, CancellationToken cancellationToken = default(CancellationToken))
    {
      return await SendMessageAsync<Proto.GetLocalDirectoryChildrenResult>(Proto.Topic.Types.Type.GetLocalDirectoryChildren, Proto.Topic.Types.Type.GetLocalDirectoryChildrenResult, default(UserspaceId), default(TresorId), default(Id), default(Id2), default(QueryId?), message, cancellationToken);
    }

    public static async Task<Proto.GetLocalDirectoryChildrenResult> GetLocalDirectoryChildrenAsync(string path = null, CancellationToken cancellationToken = default(CancellationToken))
    {
      // GetLocalDirectoryChildren, MountDrive, RemoveLocalDirectory and RemoveLocalFile all send
      // the same FSPath message, and only the topic tells them apart. When a path overload is
      // copied, check that it calls the right message-based method.
      return await GetLocalDirectoryChildrenAsync(new Proto.FSPath { Path = path.ToProtobufString() }, cancellationToken);
    }

    /// <summary>
    /// Suggests a fix for an invalid path element (maybe characters substituted with fullwidth variants).
    /// You may get the following errors:
    /// Proto.Error.Types.Type.UnknownUserspace
    /// Proto.Error.Types.Type.UnknownService
    /// Proto.Error.Types.Type.InvalidArgument
    /// Proto.Error.Types.Type.ConcurrentOperationInProgress
    /// Proto.Error.Types.Type.CriticalSystemError
    /// Proto.Error.Types.Type.ServerTemporarilyUnavailable
    /// Proto.Error.Types.Type.BridgeCommandNotCancellable
    /// Proto.Error.Types.Type.InconsistentLocalState
    /// </summary>
    /// <param name="message">Message to be sent.</param>
    /// <param name="cancellationToken">A cancellation token to be able to cancel async call. Optional, default: (CancellationToken) null</param>
    public static async Task<Proto.GetLocallyInvalidPathElementFixSuggestionResult> GetLocallyInvalidPathElementFixSuggestionAsync(Proto.PathElement message, CancellationToken cancellationToken = default(CancellationToken))
    {
      return await SendMessageAsync<Proto.GetLocallyInvalidPathElementFixSuggestionResult>(Proto.Topic.Types.Type.GetLocallyInvalidPathElementFixSuggestion, Proto.Topic.Types.Type.GetLocallyInvalidPathElementFixSuggestionResult, default(UserspaceId), default(TresorId), default(Id), default(Id2), default(QueryId?), message, cancellationToken);
    }

    public static async Task<Proto.GetLocallyInvalidPathElementFixSuggestionResult> GetLocallyInvalidPathElementFixSuggestionAsync(string path = null, CancellationToken cancellationToken = default(CancellationToken))
    {
      // The message type is PathElement, not FSPath, even though its field is also called Path.
      // The engine receives one path element to suggest a fix for, not a full local path.
      return await GetLocallyInvalidPathElementFixSuggestionAsync(new Proto.PathElement { Path = path.ToProtobufString() }, cancellationToken);
    }

    /// <summary>
    /// Gets log catagory settings.
    /// You may get the following errors:
    /// Proto.Error.Types.Type.UnknownUserspace
    /// Proto.Error.Types.Type.UnknownService
    /// Proto.Error.Types.Type.InvalidArgument
    /// Proto.Error.Types.Type.ConcurrentOperationInProgress
    /// Proto.Error.Types.Type.CriticalSystemError
    /// Proto.Error.Types.Type.ServerTemporarilyUnavailable
    /// Proto.Error.Types.Type.BridgeCommandNotCancellable
    /// Proto.Error.Types.Type.InconsistentLocalState
    /// </summary>
    /// <param name="cancellationToken">A cancellation token to be able to cancel async call. Optional, default: (CancellationToken) null</param>
    public static async Task<Proto.GetLogSettingsResult> GetLogSettingsAsync(CancellationToken cancellationToken = default(CancellationToken))
    {
      return await SendMessageAsync<Proto.GetLogSettingsResult>(Proto.Topic.Types.Type.GetLogSettings, Proto.Topic.Types.Type.GetLogSettingsResult, default(UserspaceId), default(TresorId), default(Id), default(Id2), default(QueryId?), null, cancellationToken);
    }

    /// <summary>
    /// Gets the current proxy settings.
    /// You may get the following errors:
    /// Proto.Error.Types.Type.UnknownUserspace
    /// Proto.Error.Types.Type.UnknownService
    /// Proto.Error.Types.Type.InvalidArgument
    /// Proto.Error.Types.Type.ConcurrentOperationInProgress
    /// Proto.Error.Types.Type.CriticalSystemError
    /// Proto.Error.Types.Type.ServerTemporarilyUnavailable
    /// Proto.Error.Types.Type.BridgeCommandNotCancellable
    /// Proto.Error.Types.Type.InconsistentLocalState
    /// </summary>
    /// <param name="cancellationToken">A cancellation token to be able to cancel async call. Optional, default: (CancellationToken) null</param>
    public static async Task<Proto.GetProxySettingsResult> GetProxySettingsAsync(CancellationToken cancellationToken = default(CancellationToken))
    {
      return await SendMessageAsync<Proto.GetProxySettingsResult>(Proto.Topic.Types.Type.GetProxySettings, Proto.Topic.Types.Type.GetProxySettingsResult, default(UserspaceId), default(TresorId), default(Id), default(Id2), default(QueryId?), null, cancellationToken);
    }

    /// <summary>
    /// Returns the path of the temporary directory.
    /// You may get the following errors:
    /// Proto.Error.Types.Type.UnknownUserspace
    /// Proto.Error.Types.Type.UnknownService
    /// Proto.Error.Types.Type.InvalidArgument
    /// Proto.Error.Types.Type.ConcurrentOperationInProgress
    /// Proto.Error.Types.Type.CriticalSystemError
    /// Proto.Error.Types.Type.ServerTemporarilyUnavailable
    /// Proto.Error.Types.Type.BridgeCommandNotCancellable
    /// Proto.Error.Types.Type.InconsistentLocalState
    /// </summary>
    /// <param name="cancellationToken">A cancellation token to be able to cancel async call. Optional, default: (CancellationToken) null</param>
    public static async Task<Proto.GetTemporaryDirectoryResult> GetTemporaryDirectoryAsync(CancellationToken cancellationToken = default(CancellationToken))
    {
      return await SendMessageAsync<Proto.GetTemporaryDirectoryResult>(Proto.Topic.Types.Type.GetTemporaryDirectory, Proto.Topic.Types.Type.GetTemporaryDirectoryResult, default(UserspaceId), default(TresorId), default(Id), default(Id2), default(QueryId?), null, cancellationToken);
    }

    /// <summary>
    /// Logs to client log.
    /// You may get the following errors:
    /// Proto.Error.Types.Type.UnknownUserspace
    /// Proto.Error.Types.Type.UnknownService
    /// Proto.Error.Types.Type.InvalidArgument
    /// Proto.Error.Types.Type.ConcurrentOperationInProgress
    /// Proto.Error.Types.Type.CriticalSystemError
    /// Proto.Error.Types.Type.ServerTemporarilyUnavailable
    /// Proto.Error.Types.Type.BridgeCommandNotCancellable
    /// Proto.Error.Types.Type.InconsistentLocalState
    /// </summary>
    /// <param name="message">Message to be sent.</param>
    /// <param name="cancellationToken">A cancellation token to be able to cancel async call. Optional, default: (CancellationToken) null</param>
    public static async Task<Proto.LogResult> LogAsync(Proto.Log message, CancellationToken cancellationToken = default(CancellationToken))
    {
      return await SendMessageAsync<Proto.LogResult>(Proto.Topic.Types.Type.Log, Proto.Topic.Types.Type.LogResult, default(UserspaceId), default(TresorId), default(Id), default(Id2), default(QueryId?), message, cancellationToken);
    }

    public static async Task<Proto.LogResult> LogAsync(Proto.Log.Types.Severity severity = Proto.Log.Types.Severity.Debug, Proto.ErrorCause error = null, CancellationToken cancellationToken = default(CancellationToken))
    {
      // Only Severity and Error are set here. Any other Log fields keep their protobuf defaults,
      // so a caller who needs them has to use the message overload. Error is assigned directly,
      // and assigning null to a message field is allowed, in which case the field is simply left
      // unset.
      return await LogAsync(new Proto.Log { Severity = severity, Error = error }, cancellationToken);
    }

    /// <summary>
    /// Mounts a cloud to a drive.
    /// You may get the following errors:
    /// Proto.Error.Types.Type.UnknownUserspace
    /// Proto.Error.Types.Type.UnknownService
    /// Proto.Error.Types.Type.InvalidArgument
    /// Proto.Error.Types.Type.ConcurrentOperationInProgress
    /// Proto.Error.Types.Type.CriticalSystemError
    /// Proto.Error.Types.Type.ServerTemporarilyUnavailable
    /// Proto.Error.Types.Type.BridgeCommandNotCancellable
    /// Proto.Error.Types.Type.InconsistentLocalState
    /// </summary>
    /// <param name="message">Message to be sent.</param>
    /// <param name="cancellationToken">A cancellation token to be able to cancel async call. Optional, default: (CancellationToken) null</param>
    public static async Task<Proto.MountDriveResult> MountDriveAsync(Proto.FSPath message, CancellationToken cancellationToken = default(CancellationToken))
    {
      return await SendMessageAsync<Proto.MountDriveResult>(Proto.Topic.Types.Type.MountDrive, Proto.Topic.Types.Type.MountDriveResult, default(UserspaceId), default(TresorId), default(Id), default(Id2), default(QueryId?), message, cancellationToken);
    }

    public static async Task<Proto.MountDriveResult> MountDriveAsync(string path = null, CancellationToken cancellationToken = default(CancellationToken))
    {
      // The path is converted with ToProtobufString just as in the other FSPath overloads, so a
      // null path still yields a valid message and any rejection of it comes from the engine.
      return await MountDriveAsync(new Proto.FSPath { Path = path.ToProtobufString() }, cancellationToken);
    }

    /// <summary>
    /// Removes a local directory.
    /// You may get the following errors:
    /// Proto.Error.Types.Type.UnknownUserspace
    /// Proto.Error.Types.Type.UnknownService
    /// Proto.Error.Types.Type.InvalidArgument
    /// Proto.Error.Types.Type.ConcurrentOperationInProgress
    /// Proto.Error.Types.Type.CriticalSystemError
    /// Proto.Error.Types.Type.ServerTemporarilyUnavailable
    /// Proto.Error.Types.Type.BridgeCommandNotCancellable
    /// Proto.Error.Types.Type.InconsistentLocalState
    /// </summary>
    /// <param name="message">Message to be sent.</param>
    /// <param name="cancellationToken">A cancellation token to be able to cancel async call. Optional, default: (CancellationToken) null</param>
    public static async Task<Proto.RemoveLocalDirectoryResult> RemoveLocalDirectoryAsync(Proto.FSPath message, CancellationToken cancellationToken = default(CancellationToken))
    {
      return await SendMessageAsync<Proto.RemoveLocalDirectoryResult>(Proto.Topic.Types.Type.RemoveLocalDirectory, Proto.Topic.Types.Type.RemoveLocalDirectoryResult, default(UserspaceId), default(TresorId), default(Id), default(Id2), default(QueryId?), message, cancellationToken);
    }

    public static async Task<Proto.RemoveLocalDirectoryResult> RemoveLocalDirectoryAsync(string path = null, CancellationToken cancellationToken = default(CancellationToken))
    {
      // Removing a directory and removing a file use separate topics. Sending a directory path
      // through RemoveLocalFile, or the reverse, reaches a different engine command, and the
      // outcome is decided there.
      return await RemoveLocalDirectoryAsync(new Proto.FSPath { Path = path.ToProtobufString() }, cancellationToken);
    }

    /// <summary>
    /// Removes a local file.
    /// You may get the following errors:
    /// Proto.Error.Types.Type.UnknownUserspace
    /// Proto.Error.Types.Type.UnknownService
    /// Proto.Error.Types.Type.InvalidArgument
    /// Proto.Error.Types.Type.ConcurrentOperationInProgress
    /// Proto.Error.Types.Type.CriticalSystemError
    /// Proto.Error.Types.Type.ServerTemporarilyUnavailable
    /// Proto.Error.Types.Type.BridgeCommandNotCancellable
    /// Proto.Error.Types.Type.InconsistentLocalState
    /// </summary>
    /// <param name="message">Message to be sent.</param>
    /// <param name="cancellationToken">A cancellation token to be able to cancel async call. Optional, default: (CancellationToken) null</param>
    public static async Task<Proto.RemoveLocalFileResult> RemoveLocalFileAsync(Proto.FSPath message, CancellationToken cancellationToken = default(CancellationToken))
    {
      return await SendMessageAsync<Proto.RemoveLocalFileResult>(Proto.Topic.Types.Type.RemoveLocalFile, Proto.Topic.Types.Type.RemoveLocalFileResult, default(UserspaceId), default(TresorId), default(Id), default(Id2), default(QueryId?), message, cancellationToken);
    }

    public static async Task<Proto.RemoveLocalFileResult> RemoveLocalFileAsync(string path = null, CancellationToken cancellationToken = default(CancellationToken))
    {
      return await RemoveLocalFileAsync(new Proto.FSPath { Path = path.ToProtobufString() }, cancellationToken);
    }

    /// <summary>
    /// Requests new NPS survey.
    /// You may get the following errors:
    /// Proto.Error.Types.Type.UnknownUserspace
    /// Proto.Error.Types.Type.UnknownService
    /// Proto.Error.Types.Type.InvalidArgument
    /// Proto.Error.Types.Type.ConcurrentOperationInProgress
    /// Proto.Error.Types.Type.CriticalSystemError
    /// Proto.Error.Types.Type.ServerTemporarilyUnavailable
    /// Proto.Error.Types.Type.BridgeCommandNotCancellable
    /// Proto.Error.Types.Type.InconsistentLocalState
    /// </summary>
    /// <param name="cancellationToken">A cancellation token to be able to cancel async call. Optional, default: (CancellationToken) null</param>
    public static async Task<Proto.RequestNpsSurveyResult> RequestNpsSurveyAsync(CancellationToken cancellationToken = default(CancellationToken))
    {
      return await SendMessageAsync<Proto.RequestNpsSurveyResult>(Proto.Topic.Types.Type.RequestNpsSurvey, Proto.Topic.Types.Type.RequestNpsSurveyResult, default(UserspaceId), default(TresorId), default(Id), default(Id2), default(QueryId?), null, cancellationToken);
    }

    /// <summary>
    /// Sends client logs.
    /// You may get the following errors:
    /// Proto.Error.Types.Type.UnknownUserspace
    /// Proto.Error.Types.Type.UnknownService
    /// Proto.Error.Types.Type.InvalidArgument
    /// Proto.Error.Types.Type.ConcurrentOperationInProgress
    /// Proto.Error.Types.Type.CriticalSystemError
    /// Proto.Error.Types.Type.ServerTemporarilyUnavailable
    /// Proto.Error.Types.Type.BridgeCommandNotCancellable
    /// Proto.Error.Types.Type.InconsistentLocalState
    /// </summary>
    /// <param name="cancellationToken">A cancellation token to be able to cancel async call. Optional, default: (CancellationToken) null</param>
    public static async Task SendLogsAsync(CancellationToken cancellationToken = default(CancellationToken))
    {
      // As with ForceUpdateCheck, the reply on SendLogsResult is read as EmptyResult and
      // discarded. Awaiting this method only means the engine accepted or completed the request.
      await SendMessageAsync<Proto.EmptyResult>(Proto.Topic.Types.Type.SendLogs, Proto.Topic.Types.Type.SendLogsResult, default(UserspaceId), default(TresorId), default(Id), default(Id2), default(QueryId?), null, cancellationToken);
    }

    /// <summary>
    /// Sets the upload/download ratio and enables/disables speed limit.
    /// You may get the following errors:
    /// Proto.Error.Types.Type.UnknownUserspace
    /// Proto.Error.Types.Type.UnknownService
    /// Proto.Error.Types.Type.InvalidArgument
    /// Proto.Error.Types.Type.ConcurrentOperationInProgress
    /// Proto.Error.Types.Type.CriticalSystemError
    /// Proto.Error.Types.Type.ServerTemporarilyUnavailable
    /// Proto.Error.Types.Type.BridgeCommandNotCancellable
    /// Proto.Error.Types.Type.InconsistentLocalState
    /// </summary>
    /// <param name="message">Message to be sent.</param>
    /// <param name="cancellationToken">A cancellation token to be able to cancel async call. Optional, default: (CancellationToken) null</param>
    public static async Task<Proto.SetBandwidthSettingsResult> SetBandwidthSettingsAsync(Proto.BandwidthSettings message, CancellationToken cancellationToken = default(CancellationToken))
    {
      // There is no string overload for this call, so the caller has to build BandwidthSettings
      // itself. The reply comes on SetBandwidthSettingsResult, which matches GetBandwidthSettings.
      return await SendMessageAsync<Proto.SetBandwidthSettingsResult>(Proto.Topic.Types.Type.SetBandwidthSettings, Proto.Topic.Types.Type.SetBandwidthSettingsResult, default(UserspaceId), default(TresorId), default(Id), default(Id2), default(QueryId?), message, cancellationToken);
    }
  }
}
