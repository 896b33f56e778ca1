namespace Zenlavo.AsyncCore.ManagedWrapper
{
	public abstract partial class CoreBase
	{
		/// <summary>
		/// Returns size of a file or aggregates the size of a folder. File, package and wd files are not included.
		/// </summary>
		public static System.Threading.Tasks.Task<Zenlavo.AsyncApi.Messages.GetLocalFileStatsResult> GetLocalFileStatsAsync(string path = null, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
		{
			// This overload only wraps the string in an FSPath. A null path is passed to
			// ToProtobufString rather than rejected here, so any validation happens in the core.
			return GetLocalFileStatsAsync(new Zenlavo.AsyncApi.Messages.FSPath { Path = ProtoBufExtensions.ToProtobufString(path) }, cancellationToken);
		}

		/// <summary>
		/// Returns the time offset of the server time from the local time.
		/// </summary>
		public static System.Threading.Tasks.Task<Zenlavo.AsyncApi.Messages.GetServerTimeOffsetResult> GetServerTimeOffsetAsync(System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
		{
			// Every call in this class passes the default UserspaceId, TresorId, Id and Id2, plus
			// null for the extra argument, so none of these requests is tied to a particular
			// userspace or tresor. The second topic names the reply that this call waits for. Each
			// request topic must be paired with its own Result topic. The final string is the name
			// of the calling method, and it should be kept in step if the method is renamed.
			return SendMessageAsync<Zenlavo.AsyncApi.Messages.GetServerTimeOffsetResult>(
				Zenlavo.AsyncApi.Messages.Topic.Types.Type.GetServerTimeOffset, Zenlavo.AsyncApi.Messages.Topic.Types.Type.GetServerTimeOffsetResult, default(UserspaceId), default(TresorId), default(Id), default(Id2), null,
				null, cancellationToken, "GetServerTimeOffsetAsync");
		}

		/// <summary>
		/// Returns a suggestion for the correct email address.
		/// </summary>
		public static System.Threading.Tasks.Task<Zenlavo.AsyncApi.Messages.GetSuggestedEmailFixResult> GetSuggestedEmailFixAsync(Zenlavo.AsyncApi.Messages.Email message, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
		{
			return SendMessageAsync<Zenlavo.AsyncApi.Messages.GetSuggestedEmailFixResult>(
				Zenlavo.AsyncApi.Messages.Topic.Types.Type.GetSuggestedEmailFix, Zenlavo.AsyncApi.Messages.Topic.Types.Type.GetSuggestedEmailFixResult, default(UserspaceId), default(TresorId), default(Id), default(Id2), null,
				message, cancellationToken, "GetSuggestedEmailFixAsync");
		}

		/// <summary>
		/// Returns a suggestion for the correct email address.
		/// </summary>
		public static System.Threading.Tasks.Task<Zenlavo.AsyncApi.Messages.GetSuggestedEmailFixResult> GetSuggestedEmailFixAsync(string email = null, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
		{
			// Only Email_ is filled in. With the default argument, the request carries whatever
			// ToProtobufString makes of null.
			return GetSuggestedEmailFixAsync(new Zenlavo.AsyncApi.Messages.Email { Email_ = ProtoBufExtensions.ToProtobufString(email) }, cancellationToken);
		}

		/// <summary>
		/// Returns the path of the temporary directory
		/// </summary>
		public static System.Threading.Tasks.Task<Zenlavo.AsyncApi.Messages.GetTemporaryDirectoryResult> GetTemporaryDirectoryAsync(System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
		{
			// There is no payload, so null is sent as the request message. The same applies to
			// every parameterless call in this class.
			return SendMessageAsync<Zenlavo.AsyncApi.Messages.GetTemporaryDirectoryResult>(
				Zenlavo.AsyncApi.Messages.Topic.Types.Type.GetTemporaryDirectory, Zenlavo.AsyncApi.Messages.Topic.Types.Type.GetTemporaryDirectoryResult, default(UserspaceId), default(TresorId), default(Id), default(Id2), null,
				null, cancellationToken, "GetTemporaryDirectoryAsync");
		}

		/// <summary>
		/// Returns the test user file request link verification code. Returns with error, if SetTestUserCaTargetAsync was not called before or the user is not a test user.
		/// </summary>
		public static System.Threading.Tasks.Task<Zenlavo.AsyncApi.Messages.GetTestUserFileRequestLinkVerificationCodeResult> GetTestUserFileRequestLinkVerificationCodeAsync(Zenlavo.AsyncApi.Messages.GetTestUserLiveLinkVerificationCode message, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
		{
			// The request type is GetTestUserLiveLinkVerificationCode even though the topic is the
			// file request link code. Both test-user code calls share the same email and URL
			// message.
			return SendMessageAsync<Zenlavo.AsyncApi.Messages.GetTestUserFileRequestLinkVerificationCodeResult>(
				Zenlavo.AsyncApi.Messages.Topic.Types.Type.GetTestUserFileRequestLinkVerificationCode, Zenlavo.AsyncApi.Messages.Topic.Types.Type.GetTestUserFileRequestLinkVerificationCodeResult, default(UserspaceId), default(TresorId), default(Id), default(Id2), null,
				message, cancellationToken, "GetTestUserFileRequestLinkVerificationCodeAsync");
		}

		/// <summary>
		/// Returns the test user file request link verification code. Returns with error, if SetTestUserCaTargetAsync was not called before or the user is not a test user.
		/// </summary>
		public static System.Threading.Tasks.Task<Zenlavo.AsyncApi.Messages.GetTestUserFileRequestLinkVerificationCodeResult> GetTestUserFileRequestLinkVerificationCodeAsync(string email = null, string url = null, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
		{
			// This builds the same message type as the live link overload, with email and URL
			// converted separately. Only the topic sent by the overload it calls tells the two
			// requests apart.
			return GetTestUserFileRequestLinkVerificationCodeAsync(new Zenlavo.AsyncApi.Messages.GetTestUserLiveLinkVerificationCode { Email = ProtoBufExtensions.ToProtobufString(email), Url = ProtoBufExtensions.ToProtobufString(url) }, cancellationToken);
		}

		/// <summary>
		/// Returns the test user live link verification code. Returns with error, if SetTestUserCaTargetAsync was not called before or the user is not a test user.
		/// </summary>
		public static System.Threading.Tasks.Task<Zenlavo.AsyncApi.Messages.GetTestUserLiveLinkVerificationCodeResult> GetTestUserLiveLinkVerificationCodeAsync(Zenlavo.AsyncApi.Messages.GetTestUserLiveLinkVerificationCode message, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
		{
			// The request is sent with the live link topic. Its reply arrives as
			// GetTestUserLiveLinkVerificationCodeResult, not the file request link result.
			return SendMessageAsync<Zenlavo.AsyncApi.Messages.GetTestUserLiveLinkVerificationCodeResult>(
				Zenlavo.AsyncApi.Messages.Topic.Types.Type.GetTestUserLiveLinkVerificationCode, Zenlavo.AsyncApi.Messages.Topic.Types.Type.GetTestUserLiveLinkVerificationCodeResult, default(UserspaceId), default(TresorId), default(Id), default(Id2), null,
				message, cancellationToken, "GetTestUserLiveLinkVerificationCodeAsync");
		}

		/// <summary>
		/// Returns the test user live link verification code. Returns with error, if SetTestUserCaTargetAsync was not called before or the user is not a test user.
		/// </summary>
		public static System.Threading.Tasks.Task<Zenlavo.AsyncApi.Messages.GetTestUserLiveLinkVerificationCodeResult> GetTestUserLiveLinkVerificationCodeAsync(string email = null, string url = null, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
		{
			// Email and URL are both optional here. Leaving them out still sends a request, and
			// any error is reported by the core.
			return GetTestUserLiveLinkVerificationCodeAsync(new Zenlavo.AsyncApi.Messages.GetTestUserLiveLinkVerificationCode { Email = ProtoBufExtensions.ToProtobufString(email), Url = ProtoBufExtensions.ToProtobufString(url) }, cancellationToken);
		}

		/// <summary>
		/// Returns the test status of the user.
		/// </summary>
		public static System.Threading.Tasks.Task<Zenlavo.AsyncApi.Messages.GetTestUserStatusResult> GetTestUserStatusAsync(Zenlavo.AsyncApi.Messages.Email message, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
		{
			// The request is keyed by email alone and is not scoped to a userspace.
			return SendMessageAsync<Zenlavo.AsyncApi.Messages.GetTestUserStatusResult>(
				Zenlavo.AsyncApi.Messages.Topic.Types.Type.GetTestUserStatus, Zenlavo.AsyncApi.Messages.Topic.Types.Type.GetTestUserStatusResult, default(UserspaceId), default(TresorId), default(Id), default(Id2), null,
				message, cancellationToken, "GetTestUserStatusAsync");
		}

		/// <summary>
		/// Returns the test status of the user.
		/// </summary>
		public static System.Threading.Tasks.Task<Zenlavo.AsyncApi.Messages.GetTestUserStatusResult> GetTestUserStatusAsync(string email = null, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
		{
			// The email string is wrapped in the shared Email message, which is also used by the
			// tracking id, verification email and suggested fix calls.
			return GetTestUserStatusAsync(new Zenlavo.AsyncApi.Messages.Email { Email_ = ProtoBufExtensions.ToProtobufString(email) }, cancellationToken);
		}

		/// <summary>
		/// Returns the tracking id of the user.
		/// </summary>
		public static System.Threading.Tasks.Task<Zenlavo.AsyncApi.Messages.GetUserTrackingIdResult> GetUserTrackingIdAsync(Zenlavo.AsyncApi.Messages.Email message, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
		{
			// The tracking id is looked up by email. Like the other calls here, it passes no
			// userspace.
			return SendMessageAsync<Zenlavo.AsyncApi.Messages.GetUserTrackingIdResult>(
				Zenlavo.AsyncApi.Messages.Topic.Types.Type.GetUserTrackingId, Zenlavo.AsyncApi.Messages.Topic.Types.Type.GetUserTrackingIdResult, default(UserspaceId), default(TresorId), default(Id), default(Id2), null,
				message, cancellationToken, "GetUserTrackingIdAsync");
		}

		/// <summary>
		/// Returns the tracking id of the user.
		/// </summary>
		public static System.Threading.Tasks.Task<Zenlavo.AsyncApi.Messages.GetUserTrackingIdResult> GetUserTrackingIdAsync(string email = null, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
		{
			// A null email is converted rather than rejected before sending.
			return GetUserTrackingIdAsync(new Zenlavo.AsyncApi.Messages.Email { Email_ = ProtoBufExtensions.ToProtobufString(email) }, cancellationToken);
		}

		/// <summary>
		/// Tells whether the application is running in Devel environment or not.
		/// </summary>
		public static System.Threading.Tasks.Task<Zenlavo.AsyncApi.Messages.IsDevelResult> IsDevelAsync(System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
		{
			// There is no payload. The answer comes only from the core's reply.
			return SendMessageAsync<Zenlavo.AsyncApi.Messages.IsDevelResult>(
				Zenlavo.AsyncApi.Messages.Topic.Types.Type.IsDevel, Zenlavo.AsyncApi.Messages.Topic.Types.Type.IsDevelResult, default(UserspaceId), default(TresorId), default(Id), default(Id2), null,
				null, cancellationToken, "IsDevelAsync");
		}

		/// <summary>
		/// Specifies whether a file name is on the default list of ignored filenames. Sync only.
		/// This function is not recommended for finding special files and folders.
		/// </summary>
		public static System.Threading.Tasks.Task<Zenlavo.AsyncApi.Messages.IsFileNameIgnoredByDefaultResult> IsFileNameIgnoredByDefaultAsync(Zenlavo.AsyncApi.Messages.IsFileNameIgnoredByDefault message, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
		{
			// Only the file name is checked, not a path. This applies only to the default ignore
			// list.
			return SendMessageAsync<Zenlavo.AsyncApi.Messages.IsFileNameIgnoredByDefaultResult>(
				Zenlavo.AsyncApi.Messages.Topic.Types.Type.IsFileNameIgnoredByDefault, Zenlavo.AsyncApi.Messages.Topic.Types.Type.IsFileNameIgnoredByDefaultResult, default(UserspaceId), default(TresorId), default(Id), default(Id2), null,
				message, cancellationToken, "IsFileNameIgnoredByDefaultAsync");
		}

		/// <summary>
		/// Specifies whether a file name is on the default list of ignored filenames. Sync only.
		/// This function is not recommended for finding special files and folders.
		/// </summary>
		public static System.Threading.Tasks.Task<Zenlavo.AsyncApi.Messages.IsFileNameIgnoredByDefaultResult> IsFileNameIgnoredByDefaultAsync(string fileName = null, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
		{
			// The argument is a bare file name. A full path is not what the FileName field
			// carries.
			return IsFileNameIgnoredByDefaultAsync(new Zenlavo.AsyncApi.Messages.IsFileNameIgnoredByDefault { FileName = ProtoBufExtensions.ToProtobufString(fileName) }, cancellationToken);
		}

		/// <summary>
		/// Logging operations, CurrentAgent, LogFile, SetLogEnabled, SetFlowLevel, SetFileFlushingEnabled, TakeSnapshot, DiskSpace
		/// Logging from 3pp
		/// </summary>
		public static System.Threading.Tasks.Task<Zenlavo.AsyncApi.Messages.LogResult> LogAsync(Zenlavo.AsyncApi.Messages.Log message, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
		{
			// Severity, error cause and source location all travel together in a single Log
			// message.
			return SendMessageAsync<Zenlavo.AsyncApi.Messages.LogResult>(
				Zenlavo.AsyncApi.Messages.Topic.Types.Type.Log, Zenlavo.AsyncApi.Messages.Topic.Types.Type.LogResult, default(UserspaceId), default(TresorId), default(Id), default(Id2), null,
				message, cancellationToken, "LogAsync");
		}

		/// <summary>
		/// Logging operations, CurrentAgent, LogFile, SetLogEnabled, SetFlowLevel, SetFileFlushingEnabled, TakeSnapshot, DiskSpace
		/// Logging from 3pp
		/// </summary>
		public static System.Threading.Tasks.Task<Zenlavo.AsyncApi.Messages.LogResult> LogAsync(Zenlavo.AsyncApi.Messages.Log.Types.Severity severity = Zenlavo.AsyncApi.Messages.Log.Types.Severity.Debug, Zenlavo.AsyncApi.Messages.ErrorCause error = null, string logLocationFile = null, uint logLocationLine = 0, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
		{
			// By default the entry is sent at Debug severity, with no error, no file and line 0.
			// Line 0 is an ordinary uint value here, not a sentinel that this method checks.
			return LogAsync(new Zenlavo.AsyncApi.Messages.Log { Severity = severity, Error = error, LogLocationFile = ProtoBufExtensions.ToProtobufString(logLocationFile), LogLocationLine = logLocationLine }, cancellationToken);
		}

		/// <summary>
		/// Sends crash dump to the server.
		/// This is currently available only on Linux.
		/// </summary>
		public static System.Threading.Tasks.Task<Zenlavo.AsyncApi.Messages.LogCrashResult> LogCrashAsync(Zenlavo.AsyncApi.Messages.LogCrash message, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
		{
			// The crash dump goes in the request payload. The reply type is LogCrashResult.
			return SendMessageAsync<Zenlavo.AsyncApi.Messages.LogCrashResult>(
				Zenlavo.AsyncApi.Messages.Topic.Types.Type.LogCrash, Zenlavo.AsyncApi.Messages.Topic.Types.Type.LogCrashResult, default(UserspaceId), default(TresorId), default(Id), default(Id2), null,
				message, cancellationToken, "LogCrashAsync");
		}

		/// <summary>
		/// Sends crash dump to the server.
		/// This is currently available only on Linux.
		/// </summary>
		public static System.Threading.Tasks.Task<Zenlavo.AsyncApi.Messages.LogCrashResult> LogCrashAsync(Google.Protobuf.ByteString dump = null, System.Collections.Generic.IEnumerable<Zenlavo.AsyncApi.Messages.ErrorCause.Types.Parameter> contexts = null, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
		{
			// Repeated protobuf fields have no setter, so the message is built first and the
			// contexts are appended to its Context collection afterwards. Any handling of a null
			// or empty sequence belongs to SafeAddRange; this method passes the argument on
			// unchanged.
			var msg = new Zenlavo.AsyncApi.Messages.LogCrash { Dump = dump ?? Google.Protobuf.ByteString.Empty };
			ProtoBufExtensions.SafeAddRange(msg.Context, contexts);
			return LogCrashAsync(msg, cancellationToken);
		}

		/// <summary>
		/// Mounts a drive. If path is empty, uses configured one or uses the default path.
		/// </summary>
		public static System.Threading.Tasks.Task<Zenlavo.AsyncApi.Messages.MountDriveResult> MountDriveAsync(Zenlavo.AsyncApi.Messages.MountDrive message, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
		{
			// Mount options travel in the message. The drive itself is not tied to a tresor id.
			return SendMessageAsync<Zenlavo.AsyncApi.Messages.MountDriveResult>(
				Zenlavo.AsyncApi.Messages.Topic.Types.Type.MountDrive, Zenlavo.AsyncApi.Messages.Topic.Types.Type.MountDriveResult, default(UserspaceId), default(TresorId), default(Id), default(Id2), null,
				message, cancellationToken, "MountDriveAsync");
		}

		/// <summary>
		/// Mounts a drive. If path is empty, uses configured one or uses the default path.
		/// </summary>
		public static System.Threading.Tasks.Task<Zenlavo.AsyncApi.Messages.MountDriveResult> MountDriveAsync(string path = null, bool quiet = false, Zenlavo.AsyncApi.Messages.DriveType.Types.Type driveType = Zenlavo.AsyncApi.Messages.DriveType.Types.Type.Default, bool enableRootTresorInlining = false, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
		{
			// With all defaults, path is null, quiet and root tresor inlining are off, and the
			// drive type is Default. Passing a path overrides the configured one.
			return MountDriveAsync(new Zenlavo.AsyncApi.Messages.MountDrive { Path = ProtoBufExtensions.ToProtobufString(path), Quiet = quiet, DriveType = driveType, EnableRootTresorInlining = enableRootTresorInlining }, cancellationToken);
		}

		/// <summary>
		/// Removes a directory on the local filesystem. Fails if the directory is not empty. It removes it from WD as well. This operation doesn't include the tresor root directory or the tresor external directory.
		/// </summary>
		public static System.Threading.Tasks.Task<Zenlavo.AsyncApi.Messages.RemoveLocalDirectoryResult> RemoveLocalDirectoryAsync(Zenlavo.AsyncApi.Messages.FSPath message, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
		{
			// Only the path is sent. Whether the directory is empty is checked by the core, not
			// here.
			return SendMessageAsync<Zenlavo.AsyncApi.Messages.RemoveLocalDirectoryResult>(
				Zenlavo.AsyncApi.Messages.Topic.Types.Type.RemoveLocalDirectory, Zenlavo.AsyncApi.Messages.Topic.Types.Type.RemoveLocalDirectoryResult, default(UserspaceId), default(TresorId), default(Id), default(Id2), null,
				message, cancellationToken, "RemoveLocalDirectoryAsync");
		}

		/// <summary>
		/// Removes a directory on the local filesystem. Fails if the directory is not empty. It removes it from WD as well. This operation doesn't include the tresor root directory or the tresor external directory.
		/// </summary>
		public static System.Threading.Tasks.Task<Zenlavo.AsyncApi.Messages.RemoveLocalDirectoryResult> RemoveLocalDirectoryAsync(string path = null, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
		{
			// This wraps the string in FSPath, the same message type used by file stats and file
			// removal.
			return RemoveLocalDirectoryAsync(new Zenlavo.AsyncApi.Messages.FSPath { Path = ProtoBufExtensions.ToProtobufString(path) }, cancellationToken);
		}

		/// <summary>
		/// Just removes a file on the filesystem.
		/// </summary>
		public static System.Threading.Tasks.Task<Zenlavo.AsyncApi.Messages.RemoveLocalFileResult> RemoveLocalFileAsync(Zenlavo.AsyncApi.Messages.FSPath message, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
		{
			// The file removal topic has its own Result type, even though it shares FSPath with
			// the directory removal call.
			return SendMessageAsync<Zenlavo.AsyncApi.Messages.RemoveLocalFileResult>(
				Zenlavo.AsyncApi.Messages.Topic.Types.Type.RemoveLocalFile, Zenlavo.AsyncApi.Messages.Topic.Types.Type.RemoveLocalFileResult, default(UserspaceId), default(TresorId), default(Id), default(Id2), null,
				message, cancellationToken, "RemoveLocalFileAsync");
		}

		/// <summary>
		/// Just removes a file on the filesystem.
		/// </summary>
		public static System.Threading.Tasks.Task<Zenlavo.AsyncApi.Messages.RemoveLocalFileResult> RemoveLocalFileAsync(string path = null, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
		{
			// A null path is converted and sent rather than rejected here.
			return RemoveLocalFileAsync(new Zenlavo.AsyncApi.Messages.FSPath { Path = ProtoBufExtensions.ToProtobufString(path) }, cancellationToken);
		}

		/// <summary>
		/// Renames a file or a directory. File is renamed on the local disk, nothing is sent to Zenlavo server.
		/// This operation doesn't include the tresor root directory or the tresor external directory.
		/// </summary>
		public static System.Threading.Tasks.Task<Zenlavo.AsyncApi.Messages.RenameLocalFileOrDirectoryResult> RenameLocalFileOrDirectoryAsync(Zenlavo.AsyncApi.Messages.RenameLocalFileOrDirectory message, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
		{
			// Path, new name and overwrite flag all travel in the same message.
			return SendMessageAsync<Zenlavo.AsyncApi.Messages.RenameLocalFileOrDirectoryResult>(
				Zenlavo.AsyncApi.Messages.Topic.Types.Type.RenameLocalFileOrDirectory, Zenlavo.AsyncApi.Messages.Topic.Types.Type.RenameLocalFileOrDirectoryResult, default(UserspaceId), default(TresorId), default(Id), default(Id2), null,
				message, cancellationToken, "RenameLocalFileOrDirectoryAsync");
		}

		/// <summary>
		/// Renames a file or a directory. File is renamed on the local disk, nothing is sent to Zenlavo server.
		/// This operation doesn't include the tresor root directory or the tresor external directory.
		/// </summary>
		public static System.Threading.Tasks.Task<Zenlavo.AsyncApi.Messages.RenameLocalFileOrDirectoryResult> RenameLocalFileOrDirectoryAsync(string path = null, string newName = null, bool overwrite = false, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
		{
			// Overwrite defaults to false. newName is converted separately from path, so it is a
			// second, independent string.
			return RenameLocalFileOrDirectoryAsync(new Zenlavo.AsyncApi.Messages.RenameLocalFileOrDirectory { Path = ProtoBufExtensions.ToProtobufString(path), NewName = ProtoBufExtensions.ToProtobufString(newName), Overwrite = overwrite }, cancellationToken);
		}

		/// <summary>
		/// Returns with true if the nps survey should be written to the user.
		/// </summary>
		public static System.Threading.Tasks.Task<Zenlavo.AsyncApi.Messages.RequestNpsSurveyResult> RequestNpsSurveyAsync(System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
		{
			// There is no payload. The reply type decides whether the survey is due.
			return SendMessageAsync<Zenlavo.AsyncApi.Messages.RequestNpsSurveyResult>(
				Zenlavo.AsyncApi.Messages.Topic.Types.Type.RequestNpsSurvey, Zenlavo.AsyncApi.Messages.Topic.Types.Type.RequestNpsSurveyResult, default(UserspaceId), default(TresorId), default(Id), default(Id2), null,
				null, cancellationToken, "RequestNpsSurveyAsync");
		}

		/// <summary>
		/// Manually triggers sending logs.
		/// </summary>
		public static System.Threading.Tasks.Task SendLogsAsync(System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
		{
			// The reply is read as EmptyResult, but the method returns a plain Task. A caller can
			// await completion or failure but gets no result value. The response topic must stay
			// SendLogsResult to match the request.
			return SendMessageAsync<Zenlavo.AsyncApi.Messages.EmptyResult>(
				Zenlavo.AsyncApi.Messages.Topic.Types.Type.SendLogs, Zenlavo.AsyncApi.Messages.Topic.Types.Type.SendLogsResult, default(UserspaceId), default(TresorId), default(Id), default(Id2), null,
				null, cancellationToken, "SendLogsAsync");
		}

		/// <summary>
		/// Manually triggers sending metrics.
		/// </summary>
		public static System.Threading.Tasks.Task SendMetricsAsync(System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
		{
			// This has the same shape as SendLogsAsync. The payload is null, the reply is
			// EmptyResult, and the caller sees only a non-generic Task.
			return SendMessageAsync<Zenlavo.AsyncApi.Messages.EmptyResult>(
				Zenlavo.AsyncApi.Messages.Topic.Types.Type.SendMetrics, Zenlavo.AsyncApi.Messages.Topic.Types.Type.SendMetricsResult, default(UserspaceId), default(TresorId), default(Id), default(Id2), null,
				null, cancellationToken, "SendMetricsAsync");
		}

		/// <summary>
		/// Sends a verification email to the given email.
		/// </summary>
		public static System.Threading.Tasks.Task<Zenlavo.AsyncApi.Messages.SendVerificationEmailResult> SendVerificationEmailAsync(Zenlavo.AsyncApi.Messages.Email message, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
		{
			// The address is passed in the Email message. There is no userspace scope.
			return SendMessageAsync<Zenlavo.AsyncApi.Messages.SendVerificationEmailResult>(
				Zenlavo.AsyncApi.Messages.Topic.Types.Type.SendVerificationEmail, Zenlavo.AsyncApi.Messages.Topic.Types.Type.SendVerificationEmailResult, default(UserspaceId), default(TresorId), default(Id), default(Id2), null,
				message, cancellationToken, "SendVerificationEmailAsync");
		}

		/// <summary>
		/// Sends a verification email to the given email.
		/// </summary>
		public static System.Threading.Tasks.Task<Zenlavo.AsyncApi.Messages.SendVerificationEmailResult> SendVerificationEmailAsync(string email = null, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
		{
			// A null email is converted and sent rather than rejected here.
			return SendVerificationEmailAsync(new Zenlavo.AsyncApi.Messages.Email { Email_ = ProtoBufExtensions.ToProtobufString(email) }, cancellationToken);
		}

		/// <summary>
		/// Sets the user defined bandwidth settings.
		/// This effects both the bandwidth test and the real live streaming.
		/// </summary>
		public static System.Threading.Tasks.Task<Zenlavo.AsyncApi.Messages.SetBandwidthSettingsResult> SetBandwidthSettingsAsync(Zenlavo.AsyncApi.Messages.BandwidthSettings message, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
		{
			// One message carries the limits, their enable flags and the scheduler intervals.
			return SendMessageAsync<Zenlavo.AsyncApi.Messages.SetBandwidthSettingsResult>(
				Zenlavo.AsyncApi.Messages.Topic.Types.Type.SetBandwidthSettings, Zenlavo.AsyncApi.Messages.Topic.Types.Type.SetBandwidthSettingsResult, default(UserspaceId), default(TresorId), default(Id), default(Id2), null,
				message, cancellationToken, "SetBandwidthSettingsAsync");
		}

		/// <summary>
		/// Sets the user defined bandwidth settings.
		/// This effects both the bandwidth test and the real live streaming.
		/// </summary>
		public static System.Threading.Tasks.Task<Zenlavo.AsyncApi.Messages.SetBandwidthSettingsResult> SetBandwidthSettingsAsync(ulong maxUploadSpeed = 0, bool uploadLimitEnabled = false, ulong maxDownloadSpeed = 0, bool downloadLimitEnabled = false, bool isSchedulerEnabled = false, System.Collections.Generic.IEnumerable<Zenlavo.AsyncApi.Messages.BandwidthSettings.Types.LimitedInterval> schedulerIntervals = null, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
		{
			// With every argument left at its default, both limits are disabled, both speeds are
			// zero and the scheduler is off. Zero is therefore sent as a plain value together with
			// a false enable flag, and it is not a separate "unset" marker.
			var msg = new Zenlavo.AsyncApi.Messages.BandwidthSettings { MaxUploadSpeed = maxUploadSpeed, UploadLimitEnabled = uploadLimitEnabled, MaxDownloadSpeed = maxDownloadSpeed, DownloadLimitEnabled = downloadLimitEnabled, IsSchedulerEnabled = isSchedulerEnabled };
			// SchedulerInterval is a repeated field, so the intervals are appended after
			// construction rather than set in the initializer. The scheduler flag and the interval
			// list are sent independently. Nothing here checks that intervals are supplied when
			// isSchedulerEnabled is true, or that they are absent when it is false.
			ProtoBufExtensions.SafeAddRange(msg.SchedulerInterval, schedulerIntervals);
			return SetBandwidthSettingsAsync(msg, cancellationToken);
		}

		/// <summary>
		/// Sets the connection type: connected or metered/disconnected.
		/// </summary>
		public static System.Threading.Tasks.Task<Zenlavo.AsyncApi.Messages.SetConnectionTypeResult> SetConnectionTypeAsync(Zenlavo.AsyncApi.Messages.SetConnectionType message, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
		{
			// Only the connection type enum is sent.
			return SendMessageAsync<Zenlavo.AsyncApi.Messages.SetConnectionTypeResult>(
				Zenlavo.AsyncApi.Messages.Topic.Types.Type.SetConnectionType, Zenlavo.AsyncApi.Messages.Topic.Types.Type.SetConnectionTypeResult, default(UserspaceId), default(TresorId), default(Id), default(Id2), null,
				message, cancellationToken, "SetConnectionTypeAsync");
		}

		/// <summary>
		/// Sets the connection type: connected or metered/disconnected.
		/// </summary>
		public static System.Threading.Tasks.Task<Zenlavo.AsyncApi.Messages.SetConnectionTypeResult> SetConnectionTypeAsync(Zenlavo.AsyncApi.Messages.ZenlavoConfig.Types.ConnectionType connectionType = Zenlavo.AsyncApi.Messages.ZenlavoConfig.Types.ConnectionType.Unknown, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
		{
			// The default is Unknown, so calling this with no argument sends Unknown, not a
			// connected type.
			return SetConnectionTypeAsync(new Zenlavo.AsyncApi.Messages.SetConnectionType { ConnectionType = connectionType }, cancellationToken);
		}

		/// <summary>
		/// Sets a variables with the given value overriding a preset. This may affect the process globally if the core is running through the plugin binding or the variables are not userspace dependent.
		/// See also, GetGlobalVariable.
		/// </summary>
		public static System.Threading.Tasks.Task<Zenlavo.AsyncApi.Messages.SetGlobalVariableResult> SetGlobalVariableAsync(Zenlavo.AsyncApi.Messages.SetVariable message, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
		{
			// Although the variable may be userspace dependent, this call passes the default
			// UserspaceId like all the others.
			return SendMessageAsync<Zenlavo.AsyncApi.Messages.SetGlobalVariableResult>(
				Zenlavo.AsyncApi.Messages.Topic.Types.Type.SetGlobalVariable, Zenlavo.AsyncApi.Messages.Topic.Types.Type.SetGlobalVariableResult, default(UserspaceId), default(TresorId), default(Id), default(Id2), null,
				message, cancellationToken, "SetGlobalVariableAsync");
		}

		/// <summary>
		/// Sets a variables with the given value overriding a preset. This may affect the process globally if the core is running through the plugin binding or the variables are not userspace dependent.
		/// See also, GetGlobalVariable.
		/// </summary>
		public static System.Threading.Tasks.Task<Zenlavo.AsyncApi.Messages.SetGlobalVariableResult> SetGlobalVariableAsync(string name = null, Google.Protobuf.ByteString value = null, bool useLegacyVersion = false, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
		{
			// The value is raw bytes and is passed on without conversion, a null value as empty.
			// Only the name goes through ToProtobufString.
			return SetGlobalVariableAsync(new Zenlavo.AsyncApi.Messages.SetVariable { Name = ProtoBufExtensions.ToProtobufString(name), Value = value ?? Google.Protobuf.ByteString.Empty, UseLegacyVersion = useLegacyVersion }, cancellationToken);
		}

		/// <summary>
		/// Sets the language of the uTresor for this Userspace. Default is English, unless the system language is set to Chinese, or System language is set to Hungarian for Hungarian users. Default system resource location is "ZenlavoLib/lang"
		/// </summary>
		public static System.Threading.Tasks.Task<Zenlavo.AsyncApi.Messages.SetLanguageResult> SetLanguageAsync(Zenlavo.AsyncApi.Messages.SetLanguage message, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
		{
			// The language is sent without a userspace id, even though the setting is described as
			// per userspace.
			return SendMessageAsync<Zenlavo.AsyncApi.Messages.SetLanguageResult>(
				Zenlavo.AsyncApi.Messages.Topic.Types.Type.SetLanguage, Zenlavo.AsyncApi.Messages.Topic.Types.Type.SetLanguageResult, default(UserspaceId), default(TresorId), default(Id), default(Id2), null,
				message, cancellationToken, "SetLanguageAsync");
		}

		/// <summary>
		/// Sets the language of the uTresor for this Userspace. Default is English, unless the system language is set to Chinese, or System language is set to Hungarian for Hungarian users. Default system resource location is "ZenlavoLib/lang"
		/// </summary>
		public static System.Threading.Tasks.Task<Zenlavo.AsyncApi.Messages.SetLanguageResult> SetLanguageAsync(string languageCode = null, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
		{
			// A null code is converted and sent. How an empty code is handled is left to the core.
			return SetLanguageAsync(new Zenlavo.AsyncApi.Messages.SetLanguage { LanguageCode = ProtoBufExtensions.ToProtobufString(languageCode) }, cancellationToken);
		}

		/// <summary>
		/// Sets the settings of log submission.
		/// </summary>
		public static System.Threading.Tasks.Task<Zenlavo.AsyncApi.Messages.SetLogSettingsResult> SetLogSettingsAsync(Zenlavo.AsyncApi.Messages.LogSettings message, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
		{
			// Only the nullable flags given are carried in the message.
			return SendMessageAsync<Zenlavo.AsyncApi.Messages.SetLogSettingsResult>(
				Zenlavo.AsyncApi.Messages.Topic.Types.Type.SetLogSettings, Zenlavo.AsyncApi.Messages.Topic.Types.Type.SetLogSettingsResult, default(UserspaceId), default(TresorId), default(Id), default(Id2), null,
				message, cancellationToken, "SetLogSettingsAsync");
		}

		/// <summary>
		/// Sets the settings of log submission.
		/// </summary>
		public static System.Threading.Tasks.Task<Zenlavo.AsyncApi.Messages.SetLogSettingsResult> SetLogSettingsAsync(bool? sendLogs = null, bool? deleteOldLogs = null, bool? sendMetrics = null, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
		{
			// The parameters are nullable, so the caller can leave a setting out instead of
			// forcing it to false. Each one is converted through ToOptionalBool rather than
			// assigned directly. Replacing bool? with bool would remove the difference between
			// "not given" and false.
			return SetLogSettingsAsync(new Zenlavo.AsyncApi.Messages.LogSettings { SendLogs = ProtoBufExtensions.ToOptionalBool(sendLogs), DeleteOldLogs = ProtoBufExtensions.ToOptionalBool(deleteOldLogs), SendMetrics = ProtoBufExtensions.ToOptionalBool(sendMetrics) }, cancellationToken);
		}

		/// <summary>
		/// Enables/disables automatic and forced sync download minimization. Has no effect on Mac where smart sync is used and Android, iOS where sync is not supported. Default is off, i.e. not minimized.
		/// </summary>
		public static System.Threading.Tasks.Task<Zenlavo.AsyncApi.Messages.SetMinimizeSyncDownloadResult> SetMinimizeSyncDownloadAsync(Zenlavo.AsyncApi.Messages.SetMinimizeSyncDownload message, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
		{
			// Only a single bool is sent. Platform limits are applied by the core.
			return SendMessageAsync<Zenlavo.AsyncApi.Messages.SetMinimizeSyncDownloadResult>(
				Zenlavo.AsyncApi.Messages.Topic.Types.Type.SetMinimizeSyncDownload, Zenlavo.AsyncApi.Messages.Topic.Types.Type.SetMinimizeSyncDownloadResult, default(UserspaceId), default(TresorId), default(Id), default(Id2), null,
				message, cancellationToken, "SetMinimizeSyncDownloadAsync");
		}

		/// <summary>
		/// Enables/disables automatic and forced sync download minimization. Has no effect on Mac where smart sync is used and Android, iOS where sync is not supported. Default is off, i.e. not minimized.
		/// </summary>
		public static System.Threading.Tasks.Task<Zenlavo.AsyncApi.Messages.SetMinimizeSyncDownloadResult> SetMinimizeSyncDownloadAsync(bool minimize = false, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
		{
			// The default is false, so calling this with no argument turns minimization off.
			return SetMinimizeSyncDownloadAsync(new Zenlavo.AsyncApi.Messages.SetMinimizeSyncDownload { Minimize = minimize }, cancellationToken);
		}

		/// <summary>
		/// If you set it to true, the **RequestNpsSurvey** function will always return with true. It does not affect the rest of the functionality, only useful for testing the survey writing.
		/// </summary>
		public static System.Threading.Tasks.Task<Zenlavo.AsyncApi.Messages.SetNpsSurveyAvailableForTestUserResult> SetNpsSurveyAvailableForTestUserAsync(Zenlavo.AsyncApi.Messages.Email message, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
		{
			// This is keyed by email and affects only the RequestNpsSurvey reply for that test
			// user.
			return SendMessageAsync<Zenlavo.AsyncApi.Messages.SetNpsSurveyAvailableForTestUserResult>(
				Zenlavo.AsyncApi.Messages.Topic.Types.Type.SetNpsSurveyAvailableForTestUser, Zenlavo.AsyncApi.Messages.Topic.Types.Type.SetNpsSurveyAvailableForTestUserResult, default(UserspaceId), default(TresorId), default(Id), default(Id2), null,
				message, cancellationToken, "SetNpsSurveyAvailableForTestUserAsync");
		}
	}
}
