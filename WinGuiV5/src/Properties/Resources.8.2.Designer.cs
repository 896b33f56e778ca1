namespace WinGuiV5.Properties {
    
    
    public partial class Resources {
        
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
        
        public static string Tresor_DeleteConfirmButton {
            get {
                return ResourceManager.GetString("Tresor_DeleteConfirmButton", resourceCulture);
            }
        }
        
        public static string Tresor_DetailsSyncInfoPreText {
            get {
                return ResourceManager.GetString("Tresor_DetailsSyncInfoPreText", resourceCulture);
            }
        }
        
        public static string Tresor_DetailsSyncStatus_Off {
            get {
                return ResourceManager.GetString("Tresor_DetailsSyncStatus_Off", resourceCulture);
            }
        }
        
        public static string Tresor_DetailsSyncStatus_On {
            get {
                return ResourceManager.GetString("Tresor_DetailsSyncStatus_On", resourceCulture);
            }
        }
        
        public static string Tresor_DetailsSyncStatus_Selective {
            get {
                return ResourceManager.GetString("Tresor_DetailsSyncStatus_Selective", resourceCulture);
            }
        }
        
        public static string Tresor_Disconnect {
            get {
                return ResourceManager.GetString("Tresor_Disconnect", resourceCulture);
            }
        }
        
        public static string Tresor_DisconnectConfirm {
            get {
                return ResourceManager.GetString("Tresor_DisconnectConfirm", resourceCulture);
            }
        }
        
        public static string Tresor_DrmDeleteConfirm {
            get {
                return ResourceManager.GetString("Tresor_DrmDeleteConfirm", resourceCulture);
            }
        }
        
        public static string Tresor_DrmDeleteConfirm_Delete {
            get {
                return ResourceManager.GetString("Tresor_DrmDeleteConfirm_Delete", resourceCulture);
            }
        }
        
        public static string Tresor_DrmDeleteConfirm_RemoveProtection {
            get {
                return ResourceManager.GetString("Tresor_DrmDeleteConfirm_RemoveProtection", resourceCulture);
            }
        }
        
        public static string Tresor_EmptyTrash {
            get {
                return ResourceManager.GetString("Tresor_EmptyTrash", resourceCulture);
            }
        }
        
        public static string Tresor_FailedToSetSelectiveSync {
            get {
                return ResourceManager.GetString("Tresor_FailedToSetSelectiveSync", resourceCulture);
            }
        }
        
        public static string Tresor_FiredOrDeleted_LeaveConfirm {
            get {
                return ResourceManager.GetString("Tresor_FiredOrDeleted_LeaveConfirm", resourceCulture);
            }
        }
        
        public static string Tresor_FiredOrDeleted_LeaveConfirmButton {
            get {
                return ResourceManager.GetString("Tresor_FiredOrDeleted_LeaveConfirmButton", resourceCulture);
            }
        }
        
        public static string Tresor_FiredOrDeleted_LeaveConfirmDescription {
            get {
                return ResourceManager.GetString("Tresor_FiredOrDeleted_LeaveConfirmDescription", resourceCulture);
            }
        }
        
        public static string Tresor_FiredOrDeleted_RemoveConfirmDescription {
            get {
                return ResourceManager.GetString("Tresor_FiredOrDeleted_RemoveConfirmDescription", resourceCulture);
            }
        }
        
        public static string Tresor_Indexing {
            get {
                return ResourceManager.GetString("Tresor_Indexing", resourceCulture);
            }
        }
        
        public static string Tresor_IssuesButton {
            get {
                return ResourceManager.GetString("Tresor_IssuesButton", resourceCulture);
            }
        }
        
        public static string Tresor_IssueWindowHeader {
            get {
                return ResourceManager.GetString("Tresor_IssueWindowHeader", resourceCulture);
            }
        }
        
        public static string Tresor_LastNetworkSyncTimePre {
            get {
                return ResourceManager.GetString("Tresor_LastNetworkSyncTimePre", resourceCulture);
            }
        }
        
        public static string Tresor_Leave {
            get {
                return ResourceManager.GetString("Tresor_Leave", resourceCulture);
            }
        }
        
        public static string Tresor_LeaveConfirm {
            get {
                return ResourceManager.GetString("Tresor_LeaveConfirm", resourceCulture);
            }
        }
        
        public static string Tresor_LeaveConfirmDescription {
            get {
                return ResourceManager.GetString("Tresor_LeaveConfirmDescription", resourceCulture);
            }
        }
        
        public static string Tresor_LeaveFailed {
            get {
                return ResourceManager.GetString("Tresor_LeaveFailed", resourceCulture);
            }
        }
        
        public static string Tresor_LimitReached {
            get {
                return ResourceManager.GetString("Tresor_LimitReached", resourceCulture);
            }
        }
        
        public static string Tresor_LimitReached_Upgrade {
            get {
                return ResourceManager.GetString("Tresor_LimitReached_Upgrade", resourceCulture);
            }
        }
        
        public static string Tresor_MemberCount1 {
            get {
                return ResourceManager.GetString("Tresor_MemberCount1", resourceCulture);
            }
        }
        
        public static string Tresor_MemberCount2 {
            get {
                return ResourceManager.GetString("Tresor_MemberCount2", resourceCulture);
            }
        }
        
        public static string Tresor_MemberCount3 {
            get {
                return ResourceManager.GetString("Tresor_MemberCount3", resourceCulture);
            }
        }
        
        public static string Tresor_MemberCount5 {
            get {
                return ResourceManager.GetString("Tresor_MemberCount5", resourceCulture);
            }
        }
        
        public static string Tresor_MemberCountNotShared {
            get {
                return ResourceManager.GetString("Tresor_MemberCountNotShared", resourceCulture);
            }
        }
        
        public static string Tresor_MembersCount4 {
            get {
                return ResourceManager.GetString("Tresor_MembersCount4", resourceCulture);
            }
        }
        
        public static string Tresor_Migrating {
            get {
                return ResourceManager.GetString("Tresor_Migrating", resourceCulture);
            }
        }
        
        public static string Tresor_Mount_ChildPath {
            get {
                return ResourceManager.GetString("Tresor_Mount_ChildPath", resourceCulture);
            }
        }
        
        public static string Tresor_Mount_Failed {
            get {
                return ResourceManager.GetString("Tresor_Mount_Failed", resourceCulture);
            }
        }
        
        public static string Tresor_Mount_SamePath {
            get {
                return ResourceManager.GetString("Tresor_Mount_SamePath", resourceCulture);
            }
        }
        
        public static string Tresor_NeedsMigrationWarningBody {
            get {
                return ResourceManager.GetString("Tresor_NeedsMigrationWarningBody", resourceCulture);
            }
        }
        
        public static string Tresor_NeedsMigrationWarningHeader {
            get {
                return ResourceManager.GetString("Tresor_NeedsMigrationWarningHeader", resourceCulture);
            }
        }
        
        public static string Tresor_NotSynced {
            get {
                return ResourceManager.GetString("Tresor_NotSynced", resourceCulture);
            }
        }
        
        public static string Tresor_RemoveFailed {
            get {
                return ResourceManager.GetString("Tresor_RemoveFailed", resourceCulture);
            }
        }
        
        public static string Tresor_Rename_EmptyName {
            get {
                return ResourceManager.GetString("Tresor_Rename_EmptyName", resourceCulture);
            }
        }
        
        public static string Tresor_Rename_PermissionProblem {
            get {
                return ResourceManager.GetString("Tresor_Rename_PermissionProblem", resourceCulture);
            }
        }
        
        public static string Tresor_Rename_UnknownError {
            get {
                return ResourceManager.GetString("Tresor_Rename_UnknownError", resourceCulture);
            }
        }
        
        public static string Tresor_Resolving {
            get {
                return ResourceManager.GetString("Tresor_Resolving", resourceCulture);
            }
        }
        
        public static string Tresor_Rms_FailedToSet {
            get {
                return ResourceManager.GetString("Tresor_Rms_FailedToSet", resourceCulture);
            }
        }
        
        public static string Tresor_Selected_Members {
            get {
                return ResourceManager.GetString("Tresor_Selected_Members", resourceCulture);
            }
        }
        
        public static string Tresor_Selected_NetworkExplanation {
            get {
                return ResourceManager.GetString("Tresor_Selected_NetworkExplanation", resourceCulture);
            }
        }
        
        public static string Tresor_Selected_OwnerInfo {
            get {
                return ResourceManager.GetString("Tresor_Selected_OwnerInfo", resourceCulture);
            }
        }
        
        public static string Tresor_Selected_RoleInfo {
            get {
                return ResourceManager.GetString("Tresor_Selected_RoleInfo", resourceCulture);
            }
        }
        
        public static string Tresor_Selected_SimpleTresor {
            get {
                return ResourceManager.GetString("Tresor_Selected_SimpleTresor", resourceCulture);
            }
        }
        
        public static string Tresor_Selected_TresorKind {
            get {
                return ResourceManager.GetString("Tresor_Selected_TresorKind", resourceCulture);
            }
        }
        
        public static string Tresor_SelectiveSync {
            get {
                return ResourceManager.GetString("Tresor_SelectiveSync", resourceCulture);
            }
        }
        
        public static string Tresor_Size_Empty {
            get {
                return ResourceManager.GetString("Tresor_Size_Empty", resourceCulture);
            }
        }
        
        public static string Tresor_State_Creating {
            get {
                return ResourceManager.GetString("Tresor_State_Creating", resourceCulture);
            }
        }
        
        public static string Tresor_State_CreatingAndSharing {
            get {
                return ResourceManager.GetString("Tresor_State_CreatingAndSharing", resourceCulture);
            }
        }
        
        public static string Tresor_State_Deleted {
            get {
                return ResourceManager.GetString("Tresor_State_Deleted", resourceCulture);
            }
        }
        
        public static string Tresor_State_DrmActivating {
            get {
                return ResourceManager.GetString("Tresor_State_DrmActivating", resourceCulture);
            }
        }
        
        public static string Tresor_State_FiredOrDeleted {
            get {
                return ResourceManager.GetString("Tresor_State_FiredOrDeleted", resourceCulture);
            }
        }
        
        public static string Tresor_State_Initializing {
            get {
                return ResourceManager.GetString("Tresor_State_Initializing", resourceCulture);
            }
        }
        
        public static string Tresor_State_Invitation_Crypto {
            get {
                return ResourceManager.GetString("Tresor_State_Invitation_Crypto", resourceCulture);
            }
        }
        
        public static string Tresor_State_Invitation_CryptoDone {
            get {
                return ResourceManager.GetString("Tresor_State_Invitation_CryptoDone", resourceCulture);
            }
        }
        
        public static string Tresor_State_Invitation_Declined {
            get {
                return ResourceManager.GetString("Tresor_State_Invitation_Declined", resourceCulture);
            }
        }
        
        public static string Tresor_State_Invitation_Default {
            get {
                return ResourceManager.GetString("Tresor_State_Invitation_Default", resourceCulture);
            }
        }
        
        public static string Tresor_State_Invitation_Revoked {
            get {
                return ResourceManager.GetString("Tresor_State_Invitation_Revoked", resourceCulture);
            }
        }
        
        public static string Tresor_State_Invitation_Timeout {
            get {
                return ResourceManager.GetString("Tresor_State_Invitation_Timeout", resourceCulture);
            }
        }
        
        public static string Tresor_State_Leaving {
            get {
                return ResourceManager.GetString("Tresor_State_Leaving", resourceCulture);
            }
        }
        
        public static string Tresor_State_Loading {
            get {
                return ResourceManager.GetString("Tresor_State_Loading", resourceCulture);
            }
        }
        
        public static string Tresor_State_Removing {
            get {
                return ResourceManager.GetString("Tresor_State_Removing", resourceCulture);
            }
        }
        
        public static string Tresor_State_RmsPermissionSetting {
            get {
                return ResourceManager.GetString("Tresor_State_RmsPermissionSetting", resourceCulture);
            }
        }
        
        public static string Tresor_State_SyncOnProgress {
            get {
                return ResourceManager.GetString("Tresor_State_SyncOnProgress", resourceCulture);
            }
        }
        
        public static string Tresor_State_SyncOnProgressRms {
            get {
                return ResourceManager.GetString("Tresor_State_SyncOnProgressRms", resourceCulture);
            }
        }
        
        public static string Tresor_SyncHasInvalidItemNameErrors {
            get {
                return ResourceManager.GetString("Tresor_SyncHasInvalidItemNameErrors", resourceCulture);
            }
        }
        
        public static string Tresor_Syncing {
            get {
                return ResourceManager.GetString("Tresor_Syncing", resourceCulture);
            }
        }
        
        public static string Tresor_SyncOffButtonText {
            get {
                return ResourceManager.GetString("Tresor_SyncOffButtonText", resourceCulture);
            }
        }
        
        public static string Tresor_SyncOffFailed {
            get {
                return ResourceManager.GetString("Tresor_SyncOffFailed", resourceCulture);
            }
        }
        
        public static string Tresor_SyncOffOkay {
            get {
                return ResourceManager.GetString("Tresor_SyncOffOkay", resourceCulture);
            }
        }
        
        public static string Tresor_SyncOffWarning {
            get {
                return ResourceManager.GetString("Tresor_SyncOffWarning", resourceCulture);
            }
        }
        
        public static string Tresor_SyncOn {
            get {
                return ResourceManager.GetString("Tresor_SyncOn", resourceCulture);
            }
        }
        
        public static string Tresor_SyncOn_Failed {
            get {
                return ResourceManager.GetString("Tresor_SyncOn_Failed", resourceCulture);
            }
        }
        
        public static string Tresor_SyncOn_NetworkWarning {
            get {
                return ResourceManager.GetString("Tresor_SyncOn_NetworkWarning", resourceCulture);
            }
        }
        
        public static string Tresor_SyncOn_NetworkWarningButton {
            get {
                return ResourceManager.GetString("Tresor_SyncOn_NetworkWarningButton", resourceCulture);
            }
        }
        
        public static string Tresor_SyncOn_NetworkWarningCancelButton {
            get {
                return ResourceManager.GetString("Tresor_SyncOn_NetworkWarningCancelButton", resourceCulture);
            }
        }
        
        public static string Tresor_SyncOn_NetworkWarningCancelButtonCreate {
            get {
                return ResourceManager.GetString("Tresor_SyncOn_NetworkWarningCancelButtonCreate", resourceCulture);
            }
        }
        
        public static string Tresor_SyncOn_SamePlaceDescription {
            get {
                return ResourceManager.GetString("Tresor_SyncOn_SamePlaceDescription", resourceCulture);
            }
        }
    }
}
