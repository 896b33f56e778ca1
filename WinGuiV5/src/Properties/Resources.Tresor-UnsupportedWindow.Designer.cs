namespace WinGuiV5.Properties {
    public partial class Resources {
        
        public static string Tresor_DeleteConfirmButton {
            get {
                return ResourceManager.GetString("Tresor_DeleteConfirmButton", resourceCulture);
            }
        }
        
        public static string Tresor_DeletePermanentlyDesc {
            get {
                return ResourceManager.GetString("Tresor_DeletePermanentlyDesc", resourceCulture);
            }
        }
        
        public static string Tresor_DeletePermanentlyTitle {
            get {
                return ResourceManager.GetString("Tresor_DeletePermanentlyTitle", resourceCulture);
            }
        }
        
        public static string Tresor_DeletePermanentlyWarning {
            get {
                return ResourceManager.GetString("Tresor_DeletePermanentlyWarning", resourceCulture);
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
        
        public static string Tresor_PathLostError {
            get {
                return ResourceManager.GetString("Tresor_PathLostError", resourceCulture);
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
        
        public static string Tresor_Rename_Error_Viewer {
            get {
                return ResourceManager.GetString("Tresor_Rename_Error_Viewer", resourceCulture);
            }
        }
        
        public static string Tresor_Rename_ErrorTitle_Single {
            get {
                return ResourceManager.GetString("Tresor_Rename_ErrorTitle_Single", resourceCulture);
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
        
        public static string Tresor_Selected_DataLocation {
            get {
                return ResourceManager.GetString("Tresor_Selected_DataLocation", resourceCulture);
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
        
        public static string Tresor_Status_Deleted {
            get {
                return ResourceManager.GetString("Tresor_Status_Deleted", resourceCulture);
            }
        }
        
        public static string Tresor_Status_InvitationExpired {
            get {
                return ResourceManager.GetString("Tresor_Status_InvitationExpired", resourceCulture);
            }
        }
        
        public static string Tresor_Status_InvitationRevoked {
            get {
                return ResourceManager.GetString("Tresor_Status_InvitationRevoked", resourceCulture);
            }
        }
        
        public static string Tresor_Status_KickedOut {
            get {
                return ResourceManager.GetString("Tresor_Status_KickedOut", resourceCulture);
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
        
        public static string Tresor_SyncOn_SamePlaceHeader {
            get {
                return ResourceManager.GetString("Tresor_SyncOn_SamePlaceHeader", resourceCulture);
            }
        }
        
        public static string Tresor_SyncOn_SamePlaceNotify {
            get {
                return ResourceManager.GetString("Tresor_SyncOn_SamePlaceNotify", resourceCulture);
            }
        }
        
        public static string Tresor_SyncOn_SamePlaceOk {
            get {
                return ResourceManager.GetString("Tresor_SyncOn_SamePlaceOk", resourceCulture);
            }
        }
        
        public static string Tresor_SyncOn_SelectedFolderNotEmptyTresorIsShared {
            get {
                return ResourceManager.GetString("Tresor_SyncOn_SelectedFolderNotEmptyTresorIsShared", resourceCulture);
            }
        }
        
        public static string Tresor_SyncOnButton {
            get {
                return ResourceManager.GetString("Tresor_SyncOnButton", resourceCulture);
            }
        }
        
        public static string Tresor_SyncOnButtonText {
            get {
                return ResourceManager.GetString("Tresor_SyncOnButtonText", resourceCulture);
            }
        }
        
        public static string Tresor_SyncOnFailed {
            get {
                return ResourceManager.GetString("Tresor_SyncOnFailed", resourceCulture);
            }
        }
        
        public static string Tresor_SyncOnFailedDescription {
            get {
                return ResourceManager.GetString("Tresor_SyncOnFailedDescription", resourceCulture);
            }
        }
        
        public static string Tresor_SyncPaused {
            get {
                return ResourceManager.GetString("Tresor_SyncPaused", resourceCulture);
            }
        }
        
        public static string Tresor_SyncWithErrors {
            get {
                return ResourceManager.GetString("Tresor_SyncWithErrors", resourceCulture);
            }
        }
        
        public static string Tresor_Unknown {
            get {
                return ResourceManager.GetString("Tresor_Unknown", resourceCulture);
            }
        }
        
        public static string Tresor_Unsupported_Part1 {
            get {
                return ResourceManager.GetString("Tresor_Unsupported_Part1", resourceCulture);
            }
        }
        
        public static string Tresor_Unsupported_Part2 {
            get {
                return ResourceManager.GetString("Tresor_Unsupported_Part2", resourceCulture);
            }
        }
        
        public static string Tresor_UpToDate {
            get {
                return ResourceManager.GetString("Tresor_UpToDate", resourceCulture);
            }
        }
        
        public static string Tresor_WaitingToSync {
            get {
                return ResourceManager.GetString("Tresor_WaitingToSync", resourceCulture);
            }
        }
        
        public static string TresorHeader_BusinessInvitation {
            get {
                return ResourceManager.GetString("TresorHeader_BusinessInvitation", resourceCulture);
            }
        }
        
        public static string TresorHeader_Common {
            get {
                return ResourceManager.GetString("TresorHeader_Common", resourceCulture);
            }
        }
        
        public static string TresorHeader_FileSearchResult {
            get {
                return ResourceManager.GetString("TresorHeader_FileSearchResult", resourceCulture);
            }
        }
        
        public static string TresorHeader_FiredOrDeleted {
            get {
                return ResourceManager.GetString("TresorHeader_FiredOrDeleted", resourceCulture);
            }
        }
        
        public static string TresorHeader_Invitation {
            get {
                return ResourceManager.GetString("TresorHeader_Invitation", resourceCulture);
            }
        }
        
        public static string TresorHeader_Migrating {
            get {
                return ResourceManager.GetString("TresorHeader_Migrating", resourceCulture);
            }
        }
        
        public static string TresorHeader_Normal {
            get {
                return ResourceManager.GetString("TresorHeader_Normal", resourceCulture);
            }
        }
        
        public static string TresorHeader_Pinned {
            get {
                return ResourceManager.GetString("TresorHeader_Pinned", resourceCulture);
            }
        }
        
        public static string TresorInvitation_ExpiredErrorButton {
            get {
                return ResourceManager.GetString("TresorInvitation_ExpiredErrorButton", resourceCulture);
            }
        }
        
        public static string TresorInvitation_ExpiredErrorDefaultInviter {
            get {
                return ResourceManager.GetString("TresorInvitation_ExpiredErrorDefaultInviter", resourceCulture);
            }
        }
        
        public static string TresorInvitation_ExpiredErrorDescription {
            get {
                return ResourceManager.GetString("TresorInvitation_ExpiredErrorDescription", resourceCulture);
            }
        }
        
        public static string TresorInvitation_ExpiredErrorHeader {
            get {
                return ResourceManager.GetString("TresorInvitation_ExpiredErrorHeader", resourceCulture);
            }
        }
        
        public static string TresorInvitation_RevokedErrorDescription {
            get {
                return ResourceManager.GetString("TresorInvitation_RevokedErrorDescription", resourceCulture);
            }
        }
        
        public static string TresorInvitation_RevokedErrorHeader {
            get {
                return ResourceManager.GetString("TresorInvitation_RevokedErrorHeader", resourceCulture);
            }
        }
        
        public static string ZenlavoPath_ContentNotFoundDesc {
            get {
                return ResourceManager.GetString("ZenlavoPath_ContentNotFoundDesc", resourceCulture);
            }
        }
        
        public static string ZenlavoPath_ContentNotFoundTitle {
            get {
                return ResourceManager.GetString("ZenlavoPath_ContentNotFoundTitle", resourceCulture);
            }
        }
        
        public static string ZenlavoPath_TresorNotFound {
            get {
                return ResourceManager.GetString("ZenlavoPath_TresorNotFound", resourceCulture);
            }
        }
        
        public static string ZenlavoPath_TresorNotFoundDesc {
            get {
                return ResourceManager.GetString("ZenlavoPath_TresorNotFoundDesc", resourceCulture);
            }
        }
        
        public static string ZenlavoPath_TresorNotFoundGeneric {
            get {
                return ResourceManager.GetString("ZenlavoPath_TresorNotFoundGeneric", resourceCulture);
            }
        }
        
        public static string TresorList_ListItem_MoreMenu_Link_WithLink_Tooltip {
            get {
                return ResourceManager.GetString("TresorList_ListItem_MoreMenu_Link_WithLink_Tooltip", resourceCulture);
            }
        }
        
        public static string TresorList_ListItem_MoreMenu_Link_WithoutLink_Tooltip {
            get {
                return ResourceManager.GetString("TresorList_ListItem_MoreMenu_Link_WithoutLink_Tooltip", resourceCulture);
            }
        }
        
        public static string TresorList_ListItem_MoreMenu_Tooltip {
            get {
                return ResourceManager.GetString("TresorList_ListItem_MoreMenu_Tooltip", resourceCulture);
            }
        }
        
        public static string Tresors_EmptyStateButton {
            get {
                return ResourceManager.GetString("Tresors_EmptyStateButton", resourceCulture);
            }
        }
        
        public static string Tresors_EmptyStateDescription {
            get {
                return ResourceManager.GetString("Tresors_EmptyStateDescription", resourceCulture);
            }
        }
        
        public static string Tresors_EmptyStateHeader {
            get {
                return ResourceManager.GetString("Tresors_EmptyStateHeader", resourceCulture);
            }
        }
        
        public static string Tresors_GlobalInfo {
            get {
                return ResourceManager.GetString("Tresors_GlobalInfo", resourceCulture);
            }
        }
        
        public static string Tresors_PolicyDisabledNoTresorsEmptyView {
            get {
                return ResourceManager.GetString("Tresors_PolicyDisabledNoTresorsEmptyView", resourceCulture);
            }
        }
        
        public static string TresorSortCombo_SortBy {
            get {
                return ResourceManager.GetString("TresorSortCombo_SortBy", resourceCulture);
            }
        }
        
        public static string TresorSyncInfo_Adhoc_Downloading {
            get {
                return ResourceManager.GetString("TresorSyncInfo_Adhoc_Downloading", resourceCulture);
            }
        }
        
        public static string TresorSyncInfo_Adhoc_DownloadingDirs {
            get {
                return ResourceManager.GetString("TresorSyncInfo_Adhoc_DownloadingDirs", resourceCulture);
            }
        }
        
        public static string TresorSyncInfo_Adhoc_DownloadingFiles {
            get {
                return ResourceManager.GetString("TresorSyncInfo_Adhoc_DownloadingFiles", resourceCulture);
            }
        }
        
        public static string TresorSyncInfo_Adhoc_UnsuccessfulFiles {
            get {
                return ResourceManager.GetString("TresorSyncInfo_Adhoc_UnsuccessfulFiles", resourceCulture);
            }
        }
        
        public static string TresorSyncInfo_Adhoc_Uploading {
            get {
                return ResourceManager.GetString("TresorSyncInfo_Adhoc_Uploading", resourceCulture);
            }
        }
        
        public static string TresorSyncInfo_Adhoc_UploadingDirs {
            get {
                return ResourceManager.GetString("TresorSyncInfo_Adhoc_UploadingDirs", resourceCulture);
            }
        }
        
        public static string TresorSyncInfo_Adhoc_UploadingFiles {
            get {
                return ResourceManager.GetString("TresorSyncInfo_Adhoc_UploadingFiles", resourceCulture);
            }
        }
        
        public static string TresorViewModel_AddToFolders {
            get {
                return ResourceManager.GetString("TresorViewModel_AddToFolders", resourceCulture);
            }
        }
        
        public static string TresorViewModel_PinTresor {
            get {
                return ResourceManager.GetString("TresorViewModel_PinTresor", resourceCulture);
            }
        }
        
        public static string TresorViewModel_UnpinTresor {
            get {
                return ResourceManager.GetString("TresorViewModel_UnpinTresor", resourceCulture);
            }
        }
        
        public static string Tutorial_Back {
            get {
                return ResourceManager.GetString("Tutorial_Back", resourceCulture);
            }
        }
        
        public static string Tutorial_Next {
            get {
                return ResourceManager.GetString("Tutorial_Next", resourceCulture);
            }
        }
        
        public static string Tutorial_StartZenlavo {
            get {
                return ResourceManager.GetString("Tutorial_StartZenlavo", resourceCulture);
            }
        }
        
        public static string Tutorial_Title {
            get {
                return ResourceManager.GetString("Tutorial_Title", resourceCulture);
            }
        }
        
        public static string TwoFactor {
            get {
                return ResourceManager.GetString("TwoFactor", resourceCulture);
            }
        }
        
        public static string TwoFactor_AuthenticatorHint {
            get {
                return ResourceManager.GetString("TwoFactor_AuthenticatorHint", resourceCulture);
            }
        }
        
        public static string TwoFactor_CodeSent_Email {
            get {
                return ResourceManager.GetString("TwoFactor_CodeSent_Email", resourceCulture);
            }
        }
        
        public static string TwoFactor_CodeSent_SMS {
            get {
                return ResourceManager.GetString("TwoFactor_CodeSent_SMS", resourceCulture);
            }
        }
        
        public static string TwoFactor_CodeSent_Voice {
            get {
                return ResourceManager.GetString("TwoFactor_CodeSent_Voice", resourceCulture);
            }
        }
        
        public static string TwoFactor_EmailHint {
            get {
                return ResourceManager.GetString("TwoFactor_EmailHint", resourceCulture);
            }
        }
        
        public static string TwoFactor_EnterCodeSMSHint {
            get {
                return ResourceManager.GetString("TwoFactor_EnterCodeSMSHint", resourceCulture);
            }
        }
        
        public static string TwoFactor_EnterCodeViaVoicecall {
            get {
                return ResourceManager.GetString("TwoFactor_EnterCodeViaVoicecall", resourceCulture);
            }
        }
        
        public static string TwoFactor_FailedBecauseOfSessionTimeout {
            get {
                return ResourceManager.GetString("TwoFactor_FailedBecauseOfSessionTimeout", resourceCulture);
            }
        }
        
        public static string TwoFactor_FailedGeneral {
            get {
                return ResourceManager.GetString("TwoFactor_FailedGeneral", resourceCulture);
            }
        }
        
        public static string TwoFactor_FailedToChangePasswordAfter2FA {
            get {
                return ResourceManager.GetString("TwoFactor_FailedToChangePasswordAfter2FA", resourceCulture);
            }
        }
        
        public static string TwoFactor_FailedToGoToMainWindow {
            get {
                return ResourceManager.GetString("TwoFactor_FailedToGoToMainWindow", resourceCulture);
            }
        }
        
        public static string TwoFactor_FailedToSelectOption {
            get {
                return ResourceManager.GetString("TwoFactor_FailedToSelectOption", resourceCulture);
            }
        }
        
        public static string TwoFactor_LoginFailedAfterTwoFactor {
            get {
                return ResourceManager.GetString("TwoFactor_LoginFailedAfterTwoFactor", resourceCulture);
            }
        }
        
        public static string TwoFactor_LoginFailedAfterTwoFactorBecauseOfDeviceLimit {
            get {
                return ResourceManager.GetString("TwoFactor_LoginFailedAfterTwoFactorBecauseOfDeviceLimit", resourceCulture);
            }
        }
        
        public static string TwoFactor_OtpHint {
            get {
                return ResourceManager.GetString("TwoFactor_OtpHint", resourceCulture);
            }
        }
        
        public static string TwoFactor_TooManyFailedAttempts {
            get {
                return ResourceManager.GetString("TwoFactor_TooManyFailedAttempts", resourceCulture);
            }
        }
        
        public static string TwoFactorWindow_Authenticator {
            get {
                return ResourceManager.GetString("TwoFactorWindow_Authenticator", resourceCulture);
            }
        }
        
        public static string TwoFactorWindow_BackToChooserMode {
            get {
                return ResourceManager.GetString("TwoFactorWindow_BackToChooserMode", resourceCulture);
            }
        }
        
        public static string TwoFactorWindow_BackToLogin {
            get {
                return ResourceManager.GetString("TwoFactorWindow_BackToLogin", resourceCulture);
            }
        }
        
        public static string TwoFactorWindow_ButtonText {
            get {
                return ResourceManager.GetString("TwoFactorWindow_ButtonText", resourceCulture);
            }
        }
        
        public static string TwoFactorWindow_ChangingPassword {
            get {
                return ResourceManager.GetString("TwoFactorWindow_ChangingPassword", resourceCulture);
            }
        }
        
        public static string TwoFactorWindow_CodeDigit {
            get {
                return ResourceManager.GetString("TwoFactorWindow_CodeDigit", resourceCulture);
            }
        }
        
        public static string TwoFactorWindow_Email {
            get {
                return ResourceManager.GetString("TwoFactorWindow_Email", resourceCulture);
            }
        }
        
        public static string TwoFactorWindow_LoggingIn {
            get {
                return ResourceManager.GetString("TwoFactorWindow_LoggingIn", resourceCulture);
            }
        }
        
        public static string TwoFactorWindow_OTP {
            get {
                return ResourceManager.GetString("TwoFactorWindow_OTP", resourceCulture);
            }
        }
        
        public static string TwoFactorWindow_ReceiveCodeMode {
            get {
                return ResourceManager.GetString("TwoFactorWindow_ReceiveCodeMode", resourceCulture);
            }
        }
        
        public static string TwoFactorWindow_SMS {
            get {
                return ResourceManager.GetString("TwoFactorWindow_SMS", resourceCulture);
            }
        }
        
        public static string TwoFactorWindow_Text {
            get {
                return ResourceManager.GetString("TwoFactorWindow_Text", resourceCulture);
            }
        }
        
        public static string TwoFactorWindow_Verifying {
            get {
                return ResourceManager.GetString("TwoFactorWindow_Verifying", resourceCulture);
            }
        }
        
        public static string TwoFactorWindow_Voice {
            get {
                return ResourceManager.GetString("TwoFactorWindow_Voice", resourceCulture);
            }
        }
        
        public static string TwoFactorWindow_WrongCode {
            get {
                return ResourceManager.GetString("TwoFactorWindow_WrongCode", resourceCulture);
            }
        }
        
        public static string UnknownError {
            get {
                return ResourceManager.GetString("UnknownError", resourceCulture);
            }
        }
        
        public static string UnknownError_ContactSupport {
            get {
                return ResourceManager.GetString("UnknownError_ContactSupport", resourceCulture);
            }
        }
        
        public static string UnsupportedVersionWindow_LinkText {
            get {
                return ResourceManager.GetString("UnsupportedVersionWindow_LinkText", resourceCulture);
            }
        }
        
        public static string UnsupportedVersionWindow_MainText1 {
            get {
                return ResourceManager.GetString("UnsupportedVersionWindow_MainText1", resourceCulture);
            }
        }
        
        public static string UnsupportedVersionWindow_MainText2 {
            get {
                return ResourceManager.GetString("UnsupportedVersionWindow_MainText2", resourceCulture);
            }
        }
        
        public static string UnsupportedWindow_BodyText1 {
            get {
                return ResourceManager.GetString("UnsupportedWindow_BodyText1", resourceCulture);
            }
        }
    }
}
