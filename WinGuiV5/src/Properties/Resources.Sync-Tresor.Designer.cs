namespace WinGuiV5.Properties {
    public partial class Resources {
        
        public static string Sync_DiskNearlyFullBalloonBody {
            get {
                return ResourceManager.GetString("Sync_DiskNearlyFullBalloonBody", resourceCulture);
            }
        }
        
        public static string Sync_DiskNearlyFullBalloonHeader {
            get {
                return ResourceManager.GetString("Sync_DiskNearlyFullBalloonHeader", resourceCulture);
            }
        }
        
        public static string SyncBar_AdHocSyncing {
            get {
                return ResourceManager.GetString("SyncBar_AdHocSyncing", resourceCulture);
            }
        }
        
        public static string SyncBar_Syncing {
            get {
                return ResourceManager.GetString("SyncBar_Syncing", resourceCulture);
            }
        }
        
        public static string SyncErrorWarning_CannotResolveIssue_UserIsReader {
            get {
                return ResourceManager.GetString("SyncErrorWarning_CannotResolveIssue_UserIsReader", resourceCulture);
            }
        }
        
        public static string SyncPausedRibbonText {
            get {
                return ResourceManager.GetString("SyncPausedRibbonText", resourceCulture);
            }
        }
        
        public static string SyncPolicy_CannotCreateSyncedTresorBody {
            get {
                return ResourceManager.GetString("SyncPolicy_CannotCreateSyncedTresorBody", resourceCulture);
            }
        }
        
        public static string SyncPolicy_CannotCreateSyncedTresorHeader {
            get {
                return ResourceManager.GetString("SyncPolicy_CannotCreateSyncedTresorHeader", resourceCulture);
            }
        }
        
        public static string SyncPolicy_CannotSyncBasicBody {
            get {
                return ResourceManager.GetString("SyncPolicy_CannotSyncBasicBody", resourceCulture);
            }
        }
        
        public static string SyncPolicy_CannotSyncBasicHeader {
            get {
                return ResourceManager.GetString("SyncPolicy_CannotSyncBasicHeader", resourceCulture);
            }
        }
        
        public static string SyncPolicy_CannotSyncBody {
            get {
                return ResourceManager.GetString("SyncPolicy_CannotSyncBody", resourceCulture);
            }
        }
        
        public static string SyncPolicy_CannotSyncHeader {
            get {
                return ResourceManager.GetString("SyncPolicy_CannotSyncHeader", resourceCulture);
            }
        }
        
        public static string SyncPolicy_TresorsUnmountedBody {
            get {
                return ResourceManager.GetString("SyncPolicy_TresorsUnmountedBody", resourceCulture);
            }
        }
        
        public static string SyncPolicy_TresorsUnmountedHeader {
            get {
                return ResourceManager.GetString("SyncPolicy_TresorsUnmountedHeader", resourceCulture);
            }
        }
        
        public static string SyncStatus_Downloaded {
            get {
                return ResourceManager.GetString("SyncStatus_Downloaded", resourceCulture);
            }
        }
        
        public static string SyncStatus_OverallInfo {
            get {
                return ResourceManager.GetString("SyncStatus_OverallInfo", resourceCulture);
            }
        }
        
        public static string SyncStatus_OverallInfoMore {
            get {
                return ResourceManager.GetString("SyncStatus_OverallInfoMore", resourceCulture);
            }
        }
        
        public static string SyncStatus_PluralTresorsWaiting {
            get {
                return ResourceManager.GetString("SyncStatus_PluralTresorsWaiting", resourceCulture);
            }
        }
        
        public static string SyncStatus_SingleTresorWaiting {
            get {
                return ResourceManager.GetString("SyncStatus_SingleTresorWaiting", resourceCulture);
            }
        }
        
        public static string SyncStatus_Uploaded {
            get {
                return ResourceManager.GetString("SyncStatus_Uploaded", resourceCulture);
            }
        }
        
        public static string SyncToggle_OFF {
            get {
                return ResourceManager.GetString("SyncToggle_OFF", resourceCulture);
            }
        }
        
        public static string SyncToggle_ON {
            get {
                return ResourceManager.GetString("SyncToggle_ON", resourceCulture);
            }
        }
        
        public static string SystemNotification_DriveBrokeLinkTitle {
            get {
                return ResourceManager.GetString("SystemNotification_DriveBrokeLinkTitle", resourceCulture);
            }
        }
        
        public static string SystemNotification_DriveDeleteBrokeLink {
            get {
                return ResourceManager.GetString("SystemNotification_DriveDeleteBrokeLink", resourceCulture);
            }
        }
        
        public static string SystemNotification_DriveMoveBrokeLink {
            get {
                return ResourceManager.GetString("SystemNotification_DriveMoveBrokeLink", resourceCulture);
            }
        }
        
        public static string Systray_Drm_BalloonBody {
            get {
                return ResourceManager.GetString("Systray_Drm_BalloonBody", resourceCulture);
            }
        }
        
        public static string Systray_Drm_BalloonHeader {
            get {
                return ResourceManager.GetString("Systray_Drm_BalloonHeader", resourceCulture);
            }
        }
        
        public static string Systray_DrmNotInstalled {
            get {
                return ResourceManager.GetString("Systray_DrmNotInstalled", resourceCulture);
            }
        }
        
        public static string Systray_Exit {
            get {
                return ResourceManager.GetString("Systray_Exit", resourceCulture);
            }
        }
        
        public static string Systray_Invitation {
            get {
                return ResourceManager.GetString("Systray_Invitation", resourceCulture);
            }
        }
        
        public static string Systray_LoggedInButIdle {
            get {
                return ResourceManager.GetString("Systray_LoggedInButIdle", resourceCulture);
            }
        }
        
        public static string Systray_LoggingOut {
            get {
                return ResourceManager.GetString("Systray_LoggingOut", resourceCulture);
            }
        }
        
        public static string Systray_NoInternet {
            get {
                return ResourceManager.GetString("Systray_NoInternet", resourceCulture);
            }
        }
        
        public static string Systray_NoRecentChanges {
            get {
                return ResourceManager.GetString("Systray_NoRecentChanges", resourceCulture);
            }
        }
        
        public static string Systray_NotLoggedIn {
            get {
                return ResourceManager.GetString("Systray_NotLoggedIn", resourceCulture);
            }
        }
        
        public static string Systray_OpenZenlavo {
            get {
                return ResourceManager.GetString("Systray_OpenZenlavo", resourceCulture);
            }
        }
        
        public static string Systray_PauseSync {
            get {
                return ResourceManager.GetString("Systray_PauseSync", resourceCulture);
            }
        }
        
        public static string Systray_PendingInvitations {
            get {
                return ResourceManager.GetString("Systray_PendingInvitations", resourceCulture);
            }
        }
        
        public static string Systray_PolicyConflict {
            get {
                return ResourceManager.GetString("Systray_PolicyConflict", resourceCulture);
            }
        }
        
        public static string Systray_RecentChangesOpenable {
            get {
                return ResourceManager.GetString("Systray_RecentChangesOpenable", resourceCulture);
            }
        }
        
        public static string Systray_ReloginRequired {
            get {
                return ResourceManager.GetString("Systray_ReloginRequired", resourceCulture);
            }
        }
        
        public static string Systray_ResumeSync {
            get {
                return ResourceManager.GetString("Systray_ResumeSync", resourceCulture);
            }
        }
        
        public static string Systray_SetProxy {
            get {
                return ResourceManager.GetString("Systray_SetProxy", resourceCulture);
            }
        }
        
        public static string Systray_Settings {
            get {
                return ResourceManager.GetString("Systray_Settings", resourceCulture);
            }
        }
        
        public static string Systray_Upgrade {
            get {
                return ResourceManager.GetString("Systray_Upgrade", resourceCulture);
            }
        }
        
        public static string Tab_CreateNewSignRequest {
            get {
                return ResourceManager.GetString("Tab_CreateNewSignRequest", resourceCulture);
            }
        }
        
        public static string Time_SetTime {
            get {
                return ResourceManager.GetString("Time_SetTime", resourceCulture);
            }
        }
        
        public static string Time_TimeIssueBody {
            get {
                return ResourceManager.GetString("Time_TimeIssueBody", resourceCulture);
            }
        }
        
        public static string Time_TimeIssueHeader {
            get {
                return ResourceManager.GetString("Time_TimeIssueHeader", resourceCulture);
            }
        }
        
        public static string Toast_AckTransferFailed {
            get {
                return ResourceManager.GetString("Toast_AckTransferFailed", resourceCulture);
            }
        }
        
        public static string Toast_AckTransferSuccessful {
            get {
                return ResourceManager.GetString("Toast_AckTransferSuccessful", resourceCulture);
            }
        }
        
        public static string Toast_CannotCreateFolderInTrash {
            get {
                return ResourceManager.GetString("Toast_CannotCreateFolderInTrash", resourceCulture);
            }
        }
        
        public static string Toast_CannotUploadIntoTrash {
            get {
                return ResourceManager.GetString("Toast_CannotUploadIntoTrash", resourceCulture);
            }
        }
        
        public static string Toast_CbfsInstallSuccessful {
            get {
                return ResourceManager.GetString("Toast_CbfsInstallSuccessful", resourceCulture);
            }
        }
        
        public static string Toast_CopiedToClipboard {
            get {
                return ResourceManager.GetString("Toast_CopiedToClipboard", resourceCulture);
            }
        }
        
        public static string Toast_CopiedToClipboard_2 {
            get {
                return ResourceManager.GetString("Toast_CopiedToClipboard_2", resourceCulture);
            }
        }
        
        public static string Toast_DatabaseCorruptSqliteError {
            get {
                return ResourceManager.GetString("Toast_DatabaseCorruptSqliteError", resourceCulture);
            }
        }
        
        public static string Toast_DirectoryCopyFailed {
            get {
                return ResourceManager.GetString("Toast_DirectoryCopyFailed", resourceCulture);
            }
        }
        
        public static string Toast_DownloadCancelled {
            get {
                return ResourceManager.GetString("Toast_DownloadCancelled", resourceCulture);
            }
        }
        
        public static string Toast_DownloadCancelled_ZeroDone {
            get {
                return ResourceManager.GetString("Toast_DownloadCancelled_ZeroDone", resourceCulture);
            }
        }
        
        public static string Toast_DownloadFailed {
            get {
                return ResourceManager.GetString("Toast_DownloadFailed", resourceCulture);
            }
        }
        
        public static string Toast_DownloadingFile {
            get {
                return ResourceManager.GetString("Toast_DownloadingFile", resourceCulture);
            }
        }
        
        public static string Toast_DownloadInterrupted {
            get {
                return ResourceManager.GetString("Toast_DownloadInterrupted", resourceCulture);
            }
        }
        
        public static string Toast_EmailsCopied {
            get {
                return ResourceManager.GetString("Toast_EmailsCopied", resourceCulture);
            }
        }
        
        public static string Toast_EmptyTrashCancelled {
            get {
                return ResourceManager.GetString("Toast_EmptyTrashCancelled", resourceCulture);
            }
        }
        
        public static string Toast_EmptyTrashCancelled_ZeroDone {
            get {
                return ResourceManager.GetString("Toast_EmptyTrashCancelled_ZeroDone", resourceCulture);
            }
        }
        
        public static string Toast_EmptyTrashInterrupted {
            get {
                return ResourceManager.GetString("Toast_EmptyTrashInterrupted", resourceCulture);
            }
        }
        
        public static string Toast_FailedToCopyFilePath {
            get {
                return ResourceManager.GetString("Toast_FailedToCopyFilePath", resourceCulture);
            }
        }
        
        public static string Toast_FailedToCopyFolderPath {
            get {
                return ResourceManager.GetString("Toast_FailedToCopyFolderPath", resourceCulture);
            }
        }
        
        public static string Toast_FailedToCopyLinkMessage {
            get {
                return ResourceManager.GetString("Toast_FailedToCopyLinkMessage", resourceCulture);
            }
        }
        
        public static string Toast_FailedToCopyTresorPath {
            get {
                return ResourceManager.GetString("Toast_FailedToCopyTresorPath", resourceCulture);
            }
        }
        
        public static string Toast_FailedToMoveFiles {
            get {
                return ResourceManager.GetString("Toast_FailedToMoveFiles", resourceCulture);
            }
        }
        
        public static string Toast_FileDeleted {
            get {
                return ResourceManager.GetString("Toast_FileDeleted", resourceCulture);
            }
        }
        
        public static string Toast_FileDownloaded {
            get {
                return ResourceManager.GetString("Toast_FileDownloaded", resourceCulture);
            }
        }
        
        public static string Toast_FileDownloadFailed {
            get {
                return ResourceManager.GetString("Toast_FileDownloadFailed", resourceCulture);
            }
        }
        
        public static string Toast_FileLock_Expired {
            get {
                return ResourceManager.GetString("Toast_FileLock_Expired", resourceCulture);
            }
        }
        
        public static string Toast_FileLock_Expired_Title {
            get {
                return ResourceManager.GetString("Toast_FileLock_Expired_Title", resourceCulture);
            }
        }
        
        public static string Toast_FileLock_Failed {
            get {
                return ResourceManager.GetString("Toast_FileLock_Failed", resourceCulture);
            }
        }
        
        public static string Toast_FileLock_Successful {
            get {
                return ResourceManager.GetString("Toast_FileLock_Successful", resourceCulture);
            }
        }
        
        public static string Toast_FilePathCopied {
            get {
                return ResourceManager.GetString("Toast_FilePathCopied", resourceCulture);
            }
        }
        
        public static string Toast_FileRename {
            get {
                return ResourceManager.GetString("Toast_FileRename", resourceCulture);
            }
        }
        
        public static string Toast_FilesAndFoldersCopiedAsUpload {
            get {
                return ResourceManager.GetString("Toast_FilesAndFoldersCopiedAsUpload", resourceCulture);
            }
        }
        
        public static string Toast_FilesAndFoldersCopiedAsUploadButSyncPaused {
            get {
                return ResourceManager.GetString("Toast_FilesAndFoldersCopiedAsUploadButSyncPaused", resourceCulture);
            }
        }
        
        public static string Toast_FilesAndFoldersUploaded {
            get {
                return ResourceManager.GetString("Toast_FilesAndFoldersUploaded", resourceCulture);
            }
        }
        
        public static string Toast_FilesCopiedAsUpload {
            get {
                return ResourceManager.GetString("Toast_FilesCopiedAsUpload", resourceCulture);
            }
        }
        
        public static string Toast_FilesCopiedAsUploadButSyncPaused {
            get {
                return ResourceManager.GetString("Toast_FilesCopiedAsUploadButSyncPaused", resourceCulture);
            }
        }
        
        public static string Toast_FilesDownloaded {
            get {
                return ResourceManager.GetString("Toast_FilesDownloaded", resourceCulture);
            }
        }
        
        public static string Toast_FilesUploaded {
            get {
                return ResourceManager.GetString("Toast_FilesUploaded", resourceCulture);
            }
        }
        
        public static string Toast_FileUnLock_Failed {
            get {
                return ResourceManager.GetString("Toast_FileUnLock_Failed", resourceCulture);
            }
        }
        
        public static string Toast_FileUnLock_Successful {
            get {
                return ResourceManager.GetString("Toast_FileUnLock_Successful", resourceCulture);
            }
        }
        
        public static string Toast_FileUploaded {
            get {
                return ResourceManager.GetString("Toast_FileUploaded", resourceCulture);
            }
        }
        
        public static string Toast_FileUploadedLocal {
            get {
                return ResourceManager.GetString("Toast_FileUploadedLocal", resourceCulture);
            }
        }
        
        public static string Toast_FolderCreated {
            get {
                return ResourceManager.GetString("Toast_FolderCreated", resourceCulture);
            }
        }
        
        public static string Toast_FolderCreatedLocally {
            get {
                return ResourceManager.GetString("Toast_FolderCreatedLocally", resourceCulture);
            }
        }
        
        public static string Toast_FolderDeleted {
            get {
                return ResourceManager.GetString("Toast_FolderDeleted", resourceCulture);
            }
        }
        
        public static string Toast_FolderDownloaded {
            get {
                return ResourceManager.GetString("Toast_FolderDownloaded", resourceCulture);
            }
        }
        
        public static string Toast_FolderMoveCopyWarning {
            get {
                return ResourceManager.GetString("Toast_FolderMoveCopyWarning", resourceCulture);
            }
        }
        
        public static string Toast_FolderPathCopied {
            get {
                return ResourceManager.GetString("Toast_FolderPathCopied", resourceCulture);
            }
        }
        
        public static string Toast_FolderRename {
            get {
                return ResourceManager.GetString("Toast_FolderRename", resourceCulture);
            }
        }
        
        public static string Toast_FoldersUploaded {
            get {
                return ResourceManager.GetString("Toast_FoldersUploaded", resourceCulture);
            }
        }
        
        public static string Toast_FolderUploaded {
            get {
                return ResourceManager.GetString("Toast_FolderUploaded", resourceCulture);
            }
        }
        
        public static string Toast_FolderUploadedLocal {
            get {
                return ResourceManager.GetString("Toast_FolderUploadedLocal", resourceCulture);
            }
        }
        
        public static string Toast_InvitationLinkCopied {
            get {
                return ResourceManager.GetString("Toast_InvitationLinkCopied", resourceCulture);
            }
        }
        
        public static string Toast_ItemsDeleted {
            get {
                return ResourceManager.GetString("Toast_ItemsDeleted", resourceCulture);
            }
        }
        
        public static string Toast_LinkModifySuccess {
            get {
                return ResourceManager.GetString("Toast_LinkModifySuccess", resourceCulture);
            }
        }
        
        public static string Toast_LinkModifySuccess_Duplicate_1_ {
            get {
                return ResourceManager.GetString("Toast_LinkModifySuccess_Duplicate[1]", resourceCulture);
            }
        }
        
        public static string Toast_LinkRevoke {
            get {
                return ResourceManager.GetString("Toast_LinkRevoke", resourceCulture);
            }
        }
        
        public static string Toast_LogsSent {
            get {
                return ResourceManager.GetString("Toast_LogsSent", resourceCulture);
            }
        }
        
        public static string Toast_MaxInviteesCountLimitReached {
            get {
                return ResourceManager.GetString("Toast_MaxInviteesCountLimitReached", resourceCulture);
            }
        }
        
        public static string Toast_MoveFolderIntoItself {
            get {
                return ResourceManager.GetString("Toast_MoveFolderIntoItself", resourceCulture);
            }
        }
        
        public static string Toast_MoveToTrashCancelled {
            get {
                return ResourceManager.GetString("Toast_MoveToTrashCancelled", resourceCulture);
            }
        }
        
        public static string Toast_MoveToTrashCancelled_ZeroDone {
            get {
                return ResourceManager.GetString("Toast_MoveToTrashCancelled_ZeroDone", resourceCulture);
            }
        }
        
        public static string Toast_OwnershipTransfer {
            get {
                return ResourceManager.GetString("Toast_OwnershipTransfer", resourceCulture);
            }
        }
        
        public static string Toast_PermanentDeleteCancelled {
            get {
                return ResourceManager.GetString("Toast_PermanentDeleteCancelled", resourceCulture);
            }
        }
        
        public static string Toast_PermanentDeleteCancelled_ZeroDone {
            get {
                return ResourceManager.GetString("Toast_PermanentDeleteCancelled_ZeroDone", resourceCulture);
            }
        }
        
        public static string Toast_PermissionChange {
            get {
                return ResourceManager.GetString("Toast_PermissionChange", resourceCulture);
            }
        }
        
        public static string Toast_PolicyConflict_MustSetupTwoFactor_SignInAgain {
            get {
                return ResourceManager.GetString("Toast_PolicyConflict_MustSetupTwoFactor_SignInAgain", resourceCulture);
            }
        }
        
        public static string Toast_RestoreCanceled_ZeroDone {
            get {
                return ResourceManager.GetString("Toast_RestoreCanceled_ZeroDone", resourceCulture);
            }
        }
        
        public static string Toast_RestoreCancelled {
            get {
                return ResourceManager.GetString("Toast_RestoreCancelled", resourceCulture);
            }
        }
        
        public static string Toast_SelectiveSyncSet {
            get {
                return ResourceManager.GetString("Toast_SelectiveSyncSet", resourceCulture);
            }
        }
        
        public static string Toast_SelectiveSyncTurnedOff {
            get {
                return ResourceManager.GetString("Toast_SelectiveSyncTurnedOff", resourceCulture);
            }
        }
        
        public static string Toast_SyncedFolderDropped {
            get {
                return ResourceManager.GetString("Toast_SyncedFolderDropped", resourceCulture);
            }
        }
        
        public static string Toast_TresorCreated {
            get {
                return ResourceManager.GetString("Toast_TresorCreated", resourceCulture);
            }
        }
        
        public static string Toast_TresorDeleted {
            get {
                return ResourceManager.GetString("Toast_TresorDeleted", resourceCulture);
            }
        }
        
        public static string Toast_TresorInvitationAccept {
            get {
                return ResourceManager.GetString("Toast_TresorInvitationAccept", resourceCulture);
            }
        }
        
        public static string Toast_TresorInvitationDecline {
            get {
                return ResourceManager.GetString("Toast_TresorInvitationDecline", resourceCulture);
            }
        }
        
        public static string Toast_TresorLeave {
            get {
                return ResourceManager.GetString("Toast_TresorLeave", resourceCulture);
            }
        }
        
        public static string Toast_TresorPathCopied {
            get {
                return ResourceManager.GetString("Toast_TresorPathCopied", resourceCulture);
            }
        }
        
        public static string Toast_TresorPinned {
            get {
                return ResourceManager.GetString("Toast_TresorPinned", resourceCulture);
            }
        }
        
        public static string Toast_TresorRename {
            get {
                return ResourceManager.GetString("Toast_TresorRename", resourceCulture);
            }
        }
        
        public static string Toast_TresorSyncOff {
            get {
                return ResourceManager.GetString("Toast_TresorSyncOff", resourceCulture);
            }
        }
        
        public static string Toast_TresorSyncOn {
            get {
                return ResourceManager.GetString("Toast_TresorSyncOn", resourceCulture);
            }
        }
        
        public static string Toast_TresorUnpinned {
            get {
                return ResourceManager.GetString("Toast_TresorUnpinned", resourceCulture);
            }
        }
        
        public static string Toast_UploadCancelled {
            get {
                return ResourceManager.GetString("Toast_UploadCancelled", resourceCulture);
            }
        }
        
        public static string Toast_UploadCancelled_ZeroDone {
            get {
                return ResourceManager.GetString("Toast_UploadCancelled_ZeroDone", resourceCulture);
            }
        }
        
        public static string Toast_UploadFailedGeneric {
            get {
                return ResourceManager.GetString("Toast_UploadFailedGeneric", resourceCulture);
            }
        }
        
        public static string Toast_UserInvited {
            get {
                return ResourceManager.GetString("Toast_UserInvited", resourceCulture);
            }
        }
        
        public static string Toast_UserRemove {
            get {
                return ResourceManager.GetString("Toast_UserRemove", resourceCulture);
            }
        }
        
        public static string Toast_UsersInvited {
            get {
                return ResourceManager.GetString("Toast_UsersInvited", resourceCulture);
            }
        }
        
        public static string Toast_Wipe_SuccessToast_SignOut {
            get {
                return ResourceManager.GetString("Toast_Wipe_SuccessToast_SignOut", resourceCulture);
            }
        }
        
        public static string Toast_Wipe_SuccessToast_Unlink {
            get {
                return ResourceManager.GetString("Toast_Wipe_SuccessToast_Unlink", resourceCulture);
            }
        }
        
        public static string Toast_Wipe_SuccessToast_Wipe {
            get {
                return ResourceManager.GetString("Toast_Wipe_SuccessToast_Wipe", resourceCulture);
            }
        }
        
        public static string Trash_DeleteFilesHeader {
            get {
                return ResourceManager.GetString("Trash_DeleteFilesHeader", resourceCulture);
            }
        }
        
        public static string Trash_DeleteFoldersHeader {
            get {
                return ResourceManager.GetString("Trash_DeleteFoldersHeader", resourceCulture);
            }
        }
        
        public static string Trash_DeleteItemHeader {
            get {
                return ResourceManager.GetString("Trash_DeleteItemHeader", resourceCulture);
            }
        }
        
        public static string Trash_DeleteItemsHeader {
            get {
                return ResourceManager.GetString("Trash_DeleteItemsHeader", resourceCulture);
            }
        }
        
        public static string Trash_DeletePermanentlyFilesHeader {
            get {
                return ResourceManager.GetString("Trash_DeletePermanentlyFilesHeader", resourceCulture);
            }
        }
        
        public static string Trash_DeletePermanentlyFoldersHeader {
            get {
                return ResourceManager.GetString("Trash_DeletePermanentlyFoldersHeader", resourceCulture);
            }
        }
        
        public static string Trash_DeletePermanentlyItemsHeader {
            get {
                return ResourceManager.GetString("Trash_DeletePermanentlyItemsHeader", resourceCulture);
            }
        }
        
        public static string Trash_EmptyTrashConfirm_ApplyButton {
            get {
                return ResourceManager.GetString("Trash_EmptyTrashConfirm_ApplyButton", resourceCulture);
            }
        }
        
        public static string Trash_EmptyTrashConfirm_Description {
            get {
                return ResourceManager.GetString("Trash_EmptyTrashConfirm_Description", resourceCulture);
            }
        }
        
        public static string Trash_EmptyTrashConfirm_DescriptionAdditionIfShared {
            get {
                return ResourceManager.GetString("Trash_EmptyTrashConfirm_DescriptionAdditionIfShared", resourceCulture);
            }
        }
        
        public static string Trash_EmptyTrashConfirm_Header {
            get {
                return ResourceManager.GetString("Trash_EmptyTrashConfirm_Header", resourceCulture);
            }
        }
        
        public static string Trash_EmptyTrashHeader {
            get {
                return ResourceManager.GetString("Trash_EmptyTrashHeader", resourceCulture);
            }
        }
        
        public static string Trash_EmptyTrashSuccessful {
            get {
                return ResourceManager.GetString("Trash_EmptyTrashSuccessful", resourceCulture);
            }
        }
        
        public static string Trash_FailedToEmptyTrash {
            get {
                return ResourceManager.GetString("Trash_FailedToEmptyTrash", resourceCulture);
            }
        }
        
        public static string Trash_FailedToInterrupt {
            get {
                return ResourceManager.GetString("Trash_FailedToInterrupt", resourceCulture);
            }
        }
        
        public static string Trash_ItemsMovedToTrash {
            get {
                return ResourceManager.GetString("Trash_ItemsMovedToTrash", resourceCulture);
            }
        }
        
        public static string Trash_ItemsPermanentlyDeleted {
            get {
                return ResourceManager.GetString("Trash_ItemsPermanentlyDeleted", resourceCulture);
            }
        }
        
        public static string Trash_ItemsRestoredFroMTrash {
            get {
                return ResourceManager.GetString("Trash_ItemsRestoredFroMTrash", resourceCulture);
            }
        }
        
        public static string Trash_LinksWillBeLost {
            get {
                return ResourceManager.GetString("Trash_LinksWillBeLost", resourceCulture);
            }
        }
        
        public static string Trash_LinksWillBeLost_Sign {
            get {
                return ResourceManager.GetString("Trash_LinksWillBeLost_Sign", resourceCulture);
            }
        }
        
        public static string Trash_MoveToTrashButton {
            get {
                return ResourceManager.GetString("Trash_MoveToTrashButton", resourceCulture);
            }
        }
        
        public static string Trash_MoveToTrashFiles {
            get {
                return ResourceManager.GetString("Trash_MoveToTrashFiles", resourceCulture);
            }
        }
        
        public static string Trash_MoveToTrashFolders {
            get {
                return ResourceManager.GetString("Trash_MoveToTrashFolders", resourceCulture);
            }
        }
        
        public static string Trash_MoveToTrashHeader {
            get {
                return ResourceManager.GetString("Trash_MoveToTrashHeader", resourceCulture);
            }
        }
        
        public static string Trash_MoveToTrashInterrupted {
            get {
                return ResourceManager.GetString("Trash_MoveToTrashInterrupted", resourceCulture);
            }
        }
        
        public static string Trash_MoveToTrashMixed {
            get {
                return ResourceManager.GetString("Trash_MoveToTrashMixed", resourceCulture);
            }
        }
        
        public static string Trash_MoveToTrashSingle {
            get {
                return ResourceManager.GetString("Trash_MoveToTrashSingle", resourceCulture);
            }
        }
        
        public static string Trash_MoveToTrashTrashedAndNormal {
            get {
                return ResourceManager.GetString("Trash_MoveToTrashTrashedAndNormal", resourceCulture);
            }
        }
        
        public static string Trash_PermanentlyDelete {
            get {
                return ResourceManager.GetString("Trash_PermanentlyDelete", resourceCulture);
            }
        }
        
        public static string Trash_PermanentlyDeleteButton {
            get {
                return ResourceManager.GetString("Trash_PermanentlyDeleteButton", resourceCulture);
            }
        }
        
        public static string Trash_PermanentlyDeleteCheckbox {
            get {
                return ResourceManager.GetString("Trash_PermanentlyDeleteCheckbox", resourceCulture);
            }
        }
        
        public static string Trash_PermanentlyDeleteCheckboxSingle {
            get {
                return ResourceManager.GetString("Trash_PermanentlyDeleteCheckboxSingle", resourceCulture);
            }
        }
        
        public static string Trash_PermanentlyDeleteInterrupted {
            get {
                return ResourceManager.GetString("Trash_PermanentlyDeleteInterrupted", resourceCulture);
            }
        }
        
        public static string Trash_Progress_DeletePermanently {
            get {
                return ResourceManager.GetString("Trash_Progress_DeletePermanently", resourceCulture);
            }
        }
        
        public static string Trash_Progress_EmptyTrash {
            get {
                return ResourceManager.GetString("Trash_Progress_EmptyTrash", resourceCulture);
            }
        }
        
        public static string Trash_Progress_MoveToTrash {
            get {
                return ResourceManager.GetString("Trash_Progress_MoveToTrash", resourceCulture);
            }
        }
        
        public static string Trash_Progress_Restore {
            get {
                return ResourceManager.GetString("Trash_Progress_Restore", resourceCulture);
            }
        }
        
        public static string Trash_Restore {
            get {
                return ResourceManager.GetString("Trash_Restore", resourceCulture);
            }
        }
        
        public static string Trash_RestoreFails {
            get {
                return ResourceManager.GetString("Trash_RestoreFails", resourceCulture);
            }
        }
        
        public static string Trash_RestoreFromTrashHeader {
            get {
                return ResourceManager.GetString("Trash_RestoreFromTrashHeader", resourceCulture);
            }
        }
        
        public static string Trash_RestoreInterrupted {
            get {
                return ResourceManager.GetString("Trash_RestoreInterrupted", resourceCulture);
            }
        }
        
        public static string Trash_SendToBackground {
            get {
                return ResourceManager.GetString("Trash_SendToBackground", resourceCulture);
            }
        }
        
        public static string Trash_ShowDeletedCheckbox {
            get {
                return ResourceManager.GetString("Trash_ShowDeletedCheckbox", resourceCulture);
            }
        }
        
        public static string Tresor_Broken {
            get {
                return ResourceManager.GetString("Tresor_Broken", resourceCulture);
            }
        }
        
        public static string Tresor_Create_PolicyConflict {
            get {
                return ResourceManager.GetString("Tresor_Create_PolicyConflict", resourceCulture);
            }
        }
        
        public static string Tresor_Create_PolicyConflictDesc {
            get {
                return ResourceManager.GetString("Tresor_Create_PolicyConflictDesc", resourceCulture);
            }
        }
        
        public static string Tresor_Create_StorageLimit {
            get {
                return ResourceManager.GetString("Tresor_Create_StorageLimit", resourceCulture);
            }
        }
        
        public static string Tresor_Create_StorageLimit_Upgrade {
            get {
                return ResourceManager.GetString("Tresor_Create_StorageLimit_Upgrade", resourceCulture);
            }
        }
        
        public static string Tresor_CreateDefaultHeader {
            get {
                return ResourceManager.GetString("Tresor_CreateDefaultHeader", resourceCulture);
            }
        }
        
        public static string Tresor_CreateFailed {
            get {
                return ResourceManager.GetString("Tresor_CreateFailed", resourceCulture);
            }
        }
        
        public static string Tresor_CreationFailed {
            get {
                return ResourceManager.GetString("Tresor_CreationFailed", resourceCulture);
            }
        }
        
        public static string Tresor_Default_Fallback {
            get {
                return ResourceManager.GetString("Tresor_Default_Fallback", resourceCulture);
            }
        }
        
        public static string Tresor_DefaultTresorName {
            get {
                return ResourceManager.GetString("Tresor_DefaultTresorName", resourceCulture);
            }
        }
        
        public static string Tresor_DeleteConfirm {
            get {
                return ResourceManager.GetString("Tresor_DeleteConfirm", resourceCulture);
            }
        }
    }
}
