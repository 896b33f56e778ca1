namespace WinGuiV5.Properties {
    public partial class Resources {
        public static string ActivityWall_LastMonth {
            get {
                return Properties.Resources.ResourceManager.GetString("ActivityWall_LastMonth", resourceCulture);
            }
        }
        public static string ActivityWall_LastWeek {
            get {
                return Properties.Resources.ResourceManager.GetString("ActivityWall_LastWeek", resourceCulture);
            }
        }
        public static string ActivityWall_LastYear {
            get {
                return Properties.Resources.ResourceManager.GetString("ActivityWall_LastYear", resourceCulture);
            }
        }
        public static string ActivityWall_LimitReached {
            get {
                return Properties.Resources.ResourceManager.GetString("ActivityWall_LimitReached", resourceCulture);
            }
        }
        public static string ActivityWall_Link_Created {
            get {
                return Properties.Resources.ResourceManager.GetString("ActivityWall_Link_Created", resourceCulture);
            }
        }
        public static string ActivityWall_Link_Created_Unresolved {
            get {
                return Properties.Resources.ResourceManager.GetString("ActivityWall_Link_Created_Unresolved", resourceCulture);
            }
        }
        public static string ActivityWall_Link_Created_Unresolved_You {
            get {
                return Properties.Resources.ResourceManager.GetString("ActivityWall_Link_Created_Unresolved_You", resourceCulture);
            }
        }
        public static string ActivityWall_Link_Created_You {
            get {
                return Properties.Resources.ResourceManager.GetString("ActivityWall_Link_Created_You", resourceCulture);
            }
        }
        public static string ActivityWall_Link_Downloaded {
            get {
                return Properties.Resources.ResourceManager.GetString("ActivityWall_Link_Downloaded", resourceCulture);
            }
        }
        public static string ActivityWall_Link_Downloaded_Unresolved {
            get {
                return Properties.Resources.ResourceManager.GetString("ActivityWall_Link_Downloaded_Unresolved", resourceCulture);
            }
        }
        public static string ActivityWall_Link_Downloaded_Unresolved_You {
            get {
                return Properties.Resources.ResourceManager.GetString("ActivityWall_Link_Downloaded_Unresolved_You", resourceCulture);
            }
        }
        public static string ActivityWall_Link_Downloaded_You {
            get {
                return Properties.Resources.ResourceManager.GetString("ActivityWall_Link_Downloaded_You", resourceCulture);
            }
        }
        public static string ActivityWall_Link_Modified {
            get {
                return Properties.Resources.ResourceManager.GetString("ActivityWall_Link_Modified", resourceCulture);
            }
        }
        public static string ActivityWall_Link_Modified_Unresolved {
            get {
                return Properties.Resources.ResourceManager.GetString("ActivityWall_Link_Modified_Unresolved", resourceCulture);
            }
        }
        public static string ActivityWall_Link_Modified_Unresolved_You {
            get {
                return Properties.Resources.ResourceManager.GetString("ActivityWall_Link_Modified_Unresolved_You", resourceCulture);
            }
        }
        public static string ActivityWall_Link_Modified_You {
            get {
                return Properties.Resources.ResourceManager.GetString("ActivityWall_Link_Modified_You", resourceCulture);
            }
        }
        public static string ActivityWall_Link_Revoked {
            get {
                return Properties.Resources.ResourceManager.GetString("ActivityWall_Link_Revoked", resourceCulture);
            }
        }
        public static string ActivityWall_Link_Revoked_Unresolved {
            get {
                return Properties.Resources.ResourceManager.GetString("ActivityWall_Link_Revoked_Unresolved", resourceCulture);
            }
        }
        public static string ActivityWall_Link_Revoked_Unresolved_You {
            get {
                return Properties.Resources.ResourceManager.GetString("ActivityWall_Link_Revoked_Unresolved_You", resourceCulture);
            }
        }
        public static string ActivityWall_Link_Revoked_You {
            get {
                return Properties.Resources.ResourceManager.GetString("ActivityWall_Link_Revoked_You", resourceCulture);
            }
        }
        public static string ActivityWall_LinkCreated {
            get {
                return Properties.Resources.ResourceManager.GetString("ActivityWall_LinkCreated", resourceCulture);
            }
        }
        public static string ActivityWall_LinkDownloaded {
            get {
                return Properties.Resources.ResourceManager.GetString("ActivityWall_LinkDownloaded", resourceCulture);
            }
        }
        public static string ActivityWall_LinkModified {
            get {
                return Properties.Resources.ResourceManager.GetString("ActivityWall_LinkModified", resourceCulture);
            }
        }
        public static string ActivityWall_LinkRevoked {
            get {
                return Properties.Resources.ResourceManager.GetString("ActivityWall_LinkRevoked", resourceCulture);
            }
        }
        public static string ActivityWall_Loading_Done {
            get {
                return Properties.Resources.ResourceManager.GetString("ActivityWall_Loading_Done", resourceCulture);
            }
        }
        public static string ActivityWall_Loading_Initializing {
            get {
                return Properties.Resources.ResourceManager.GetString("ActivityWall_Loading_Initializing", resourceCulture);
            }
        }
        public static string ActivityWall_Loading_Loading {
            get {
                return Properties.Resources.ResourceManager.GetString("ActivityWall_Loading_Loading", resourceCulture);
            }
        }
        public static string ActivityWall_Loading_VerisonsDone {
            get {
                return Properties.Resources.ResourceManager.GetString("ActivityWall_Loading_VerisonsDone", resourceCulture);
            }
        }
        public static string ActivityWall_Member_ChangedPermission {
            get {
                return Properties.Resources.ResourceManager.GetString("ActivityWall_Member_ChangedPermission", resourceCulture);
            }
        }
        public static string ActivityWall_Member_ChangedPermission_TargetYou {
            get {
                return Properties.Resources.ResourceManager.GetString("ActivityWall_Member_ChangedPermission_TargetYou", resourceCulture);
            }
        }
        public static string ActivityWall_Member_CreatedTheTresor {
            get {
                return Properties.Resources.ResourceManager.GetString("ActivityWall_Member_CreatedTheTresor", resourceCulture);
            }
        }
        public static string ActivityWall_Member_CreatedTheTresor_You {
            get {
                return Properties.Resources.ResourceManager.GetString("ActivityWall_Member_CreatedTheTresor_You", resourceCulture);
            }
        }
        public static string ActivityWall_Member_Declined {
            get {
                return Properties.Resources.ResourceManager.GetString("ActivityWall_Member_Declined", resourceCulture);
            }
        }
        public static string ActivityWall_Member_Declined_You {
            get {
                return Properties.Resources.ResourceManager.GetString("ActivityWall_Member_Declined_You", resourceCulture);
            }
        }
        public static string ActivityWall_Member_Invited {
            get {
                return Properties.Resources.ResourceManager.GetString("ActivityWall_Member_Invited", resourceCulture);
            }
        }
        public static string ActivityWall_Member_Invited_TargetYou {
            get {
                return Properties.Resources.ResourceManager.GetString("ActivityWall_Member_Invited_TargetYou", resourceCulture);
            }
        }
        public static string ActivityWall_Member_Invited_You {
            get {
                return Properties.Resources.ResourceManager.GetString("ActivityWall_Member_Invited_You", resourceCulture);
            }
        }
        public static string ActivityWall_Member_Joined {
            get {
                return Properties.Resources.ResourceManager.GetString("ActivityWall_Member_Joined", resourceCulture);
            }
        }
        public static string ActivityWall_Member_Joined_You {
            get {
                return Properties.Resources.ResourceManager.GetString("ActivityWall_Member_Joined_You", resourceCulture);
            }
        }
        public static string ActivityWall_Member_Left {
            get {
                return Properties.Resources.ResourceManager.GetString("ActivityWall_Member_Left", resourceCulture);
            }
        }
        public static string ActivityWall_Member_Left_You {
            get {
                return Properties.Resources.ResourceManager.GetString("ActivityWall_Member_Left_You", resourceCulture);
            }
        }
        public static string ActivityWall_Member_PermissionChanged_You {
            get {
                return Properties.Resources.ResourceManager.GetString("ActivityWall_Member_PermissionChanged_You", resourceCulture);
            }
        }
        public static string ActivityWall_Member_PermissionChanged_You_TargetYou {
            get {
                return Properties.Resources.ResourceManager.GetString("ActivityWall_Member_PermissionChanged_You_TargetYou", resourceCulture);
            }
        }
        public static string ActivityWall_Member_Removed {
            get {
                return Properties.Resources.ResourceManager.GetString("ActivityWall_Member_Removed", resourceCulture);
            }
        }
        public static string ActivityWall_Member_Removed_TargetYou {
            get {
                return Properties.Resources.ResourceManager.GetString("ActivityWall_Member_Removed_TargetYou", resourceCulture);
            }
        }
        public static string ActivityWall_Member_Removed_You {
            get {
                return Properties.Resources.ResourceManager.GetString("ActivityWall_Member_Removed_You", resourceCulture);
            }
        }
        public static string ActivityWall_Older {
            get {
                return Properties.Resources.ResourceManager.GetString("ActivityWall_Older", resourceCulture);
            }
        }
        public static string ActivityWall_ResolvingGroup {
            get {
                return Properties.Resources.ResourceManager.GetString("ActivityWall_ResolvingGroup", resourceCulture);
            }
        }
        public static string ActivityWall_ThisMonth {
            get {
                return Properties.Resources.ResourceManager.GetString("ActivityWall_ThisMonth", resourceCulture);
            }
        }
        public static string ActivityWall_ThisWeek {
            get {
                return Properties.Resources.ResourceManager.GetString("ActivityWall_ThisWeek", resourceCulture);
            }
        }
        public static string ActivityWall_ThisYear {
            get {
                return Properties.Resources.ResourceManager.GetString("ActivityWall_ThisYear", resourceCulture);
            }
        }
        public static string ActivityWall_Today {
            get {
                return Properties.Resources.ResourceManager.GetString("ActivityWall_Today", resourceCulture);
            }
        }
        public static string ActivityWall_TrashedItem_WarningDescription {
            get {
                return Properties.Resources.ResourceManager.GetString("ActivityWall_TrashedItem_WarningDescription", resourceCulture);
            }
        }
        public static string ActivityWall_TrashedItem_WarningHeader {
            get {
                return Properties.Resources.ResourceManager.GetString("ActivityWall_TrashedItem_WarningHeader", resourceCulture);
            }
        }
        public static string ActivityWall_UnresolvedFile {
            get {
                return Properties.Resources.ResourceManager.GetString("ActivityWall_UnresolvedFile", resourceCulture);
            }
        }
        public static string ActivityWall_UnresolvedItem {
            get {
                return Properties.Resources.ResourceManager.GetString("ActivityWall_UnresolvedItem", resourceCulture);
            }
        }
        public static string ActivityWall_UpgradeNow {
            get {
                return Properties.Resources.ResourceManager.GetString("ActivityWall_UpgradeNow", resourceCulture);
            }
        }
        public static string ActivityWall_Versions_VersionAvailable_Plural {
            get {
                return Properties.Resources.ResourceManager.GetString("ActivityWall_Versions_VersionAvailable_Plural", resourceCulture);
            }
        }
        public static string ActivityWall_Versions_VersionAvailable_Single {
            get {
                return Properties.Resources.ResourceManager.GetString("ActivityWall_Versions_VersionAvailable_Single", resourceCulture);
            }
        }
        public static string ActivityWall_Yesterday {
            get {
                return Properties.Resources.ResourceManager.GetString("ActivityWall_Yesterday", resourceCulture);
            }
        }
        public static string ActivityWall_You {
            get {
                return Properties.Resources.ResourceManager.GetString("ActivityWall_You", resourceCulture);
            }
        }
        public static string AdhocDownload_Modal_Progress {
            get {
                return Properties.Resources.ResourceManager.GetString("AdhocDownload_Modal_Progress", resourceCulture);
            }
        }
        public static string AdhocDownload_Modal_Title_MoreThanOneItem {
            get {
                return Properties.Resources.ResourceManager.GetString("AdhocDownload_Modal_Title_MoreThanOneItem", resourceCulture);
            }
        }
        public static string AdhocDownload_Modal_Title_OneItem {
            get {
                return Properties.Resources.ResourceManager.GetString("AdhocDownload_Modal_Title_OneItem", resourceCulture);
            }
        }
        public static string AdvancedControl_Accepted {
            get {
                return Properties.Resources.ResourceManager.GetString("AdvancedControl_Accepted", resourceCulture);
            }
        }
        public static string App_OnStartup_RebrandingDescription {
            get {
                return Properties.Resources.ResourceManager.GetString("App_OnStartup_RebrandingDescription", resourceCulture);
            }
        }
        public static string App_OnStartup_RebrandingTitle {
            get {
                return Properties.Resources.ResourceManager.GetString("App_OnStartup_RebrandingTitle", resourceCulture);
            }
        }
        public static string App_OnStartup_UpdateText {
            get {
                return Properties.Resources.ResourceManager.GetString("App_OnStartup_UpdateText", resourceCulture);
            }
        }
        public static string App_OnStartup_UpdateTitle {
            get {
                return Properties.Resources.ResourceManager.GetString("App_OnStartup_UpdateTitle", resourceCulture);
            }
        }
        public static string BusinessInvitation_AcceptDomainInvitation {
            get {
                return Properties.Resources.ResourceManager.GetString("BusinessInvitation_AcceptDomainInvitation", resourceCulture);
            }
        }
        public static string BusinessInvitation_AcceptDomainInvitationConfirm {
            get {
                return Properties.Resources.ResourceManager.GetString("BusinessInvitation_AcceptDomainInvitationConfirm", resourceCulture);
            }
        }
        public static string BusinessInvitation_Accepted {
            get {
                return Properties.Resources.ResourceManager.GetString("BusinessInvitation_Accepted", resourceCulture);
            }
        }
        public static string BusinessInvitation_AcceptFailed {
            get {
                return Properties.Resources.ResourceManager.GetString("BusinessInvitation_AcceptFailed", resourceCulture);
            }
        }
        public static string BusinessInvitation_AcceptRecoveryConfirm {
            get {
                return Properties.Resources.ResourceManager.GetString("BusinessInvitation_AcceptRecoveryConfirm", resourceCulture);
            }
        }
        public static string BusinessInvitation_AcceptRecoveryConfirmationTask {
            get {
                return Properties.Resources.ResourceManager.GetString("BusinessInvitation_AcceptRecoveryConfirmationTask", resourceCulture);
            }
        }
        public static string BusinessInvitation_AcceptRecoveryDescription {
            get {
                return Properties.Resources.ResourceManager.GetString("BusinessInvitation_AcceptRecoveryDescription", resourceCulture);
            }
        }
        public static string BusinessInvitation_AcceptRecoveryHeader {
            get {
                return Properties.Resources.ResourceManager.GetString("BusinessInvitation_AcceptRecoveryHeader", resourceCulture);
            }
        }
        public static string BusinessInvitation_AcceptRecoveryUpdateConfirmationTask {
            get {
                return Properties.Resources.ResourceManager.GetString("BusinessInvitation_AcceptRecoveryUpdateConfirmationTask", resourceCulture);
            }
        }
        public static string BusinessInvitation_AcceptWarning {
            get {
                return Properties.Resources.ResourceManager.GetString("BusinessInvitation_AcceptWarning", resourceCulture);
            }
        }
        public static string BusinessInvitation_CheckBox {
            get {
                return Properties.Resources.ResourceManager.GetString("BusinessInvitation_CheckBox", resourceCulture);
            }
        }
        public static string BusinessInvitation_ConfirmTextboxEmptyState {
            get {
                return Properties.Resources.ResourceManager.GetString("BusinessInvitation_ConfirmTextboxEmptyState", resourceCulture);
            }
        }
        public static string BusinessInvitation_Description {
            get {
                return Properties.Resources.ResourceManager.GetString("BusinessInvitation_Description", resourceCulture);
            }
        }
        public static string BusinessInvitation_DomainInvitationHeader {
            get {
                return Properties.Resources.ResourceManager.GetString("BusinessInvitation_DomainInvitationHeader", resourceCulture);
            }
        }
        public static string BusinessInvitation_Header {
            get {
                return Properties.Resources.ResourceManager.GetString("BusinessInvitation_Header", resourceCulture);
            }
        }
        public static string BusinessInvitation_HidePublicKey {
            get {
                return Properties.Resources.ResourceManager.GetString("BusinessInvitation_HidePublicKey", resourceCulture);
            }
        }
        public static string BusinessInvitation_Join {
            get {
                return Properties.Resources.ResourceManager.GetString("BusinessInvitation_Join", resourceCulture);
            }
        }
        public static string BusinessInvitation_NotFound {
            get {
                return Properties.Resources.ResourceManager.GetString("BusinessInvitation_NotFound", resourceCulture);
            }
        }
        public static string BusinessInvitation_PublicKeyTooltip {
            get {
                return Properties.Resources.ResourceManager.GetString("BusinessInvitation_PublicKeyTooltip", resourceCulture);
            }
        }
        public static string BusinessInvitation_Reject {
            get {
                return Properties.Resources.ResourceManager.GetString("BusinessInvitation_Reject", resourceCulture);
            }
        }
        public static string BusinessInvitation_RejectInvitation {
            get {
                return Properties.Resources.ResourceManager.GetString("BusinessInvitation_RejectInvitation", resourceCulture);
            }
        }
        public static string BusinessInvitation_RejectInvitationDescription {
            get {
                return Properties.Resources.ResourceManager.GetString("BusinessInvitation_RejectInvitationDescription", resourceCulture);
            }
        }
        public static string BusinessInvitation_RejectRecoveryUpdateAndLogOut {
            get {
                return Properties.Resources.ResourceManager.GetString("BusinessInvitation_RejectRecoveryUpdateAndLogOut", resourceCulture);
            }
        }
        public static string BusinessInvitation_RejectRecoveryUpdateAndLogOutDescription {
            get {
                return Properties.Resources.ResourceManager.GetString("BusinessInvitation_RejectRecoveryUpdateAndLogOutDescription", resourceCulture);
            }
        }
        public static string BusinessInvitation_ShowPublicKey {
            get {
                return Properties.Resources.ResourceManager.GetString("BusinessInvitation_ShowPublicKey", resourceCulture);
            }
        }
        public static string BusinessInvitation_Title {
            get {
                return Properties.Resources.ResourceManager.GetString("BusinessInvitation_Title", resourceCulture);
            }
        }
        public static string BusinessInvitation_UpdatePublicKeyTooltip {
            get {
                return Properties.Resources.ResourceManager.GetString("BusinessInvitation_UpdatePublicKeyTooltip", resourceCulture);
            }
        }
        public static string ChangePassword_AnotherClient {
            get {
                return Properties.Resources.ResourceManager.GetString("ChangePassword_AnotherClient", resourceCulture);
            }
        }
        public static string ChangePassword_ChangeButton {
            get {
                return Properties.Resources.ResourceManager.GetString("ChangePassword_ChangeButton", resourceCulture);
            }
        }
        public static string ChangePassword_ChangeButton_SendCode {
            get {
                return Properties.Resources.ResourceManager.GetString("ChangePassword_ChangeButton_SendCode", resourceCulture);
            }
        }
        public static string ChangePassword_ChangeButtonWhenDone {
            get {
                return Properties.Resources.ResourceManager.GetString("ChangePassword_ChangeButtonWhenDone", resourceCulture);
            }
        }
        public static string ChangePassword_ChangingButton {
            get {
                return Properties.Resources.ResourceManager.GetString("ChangePassword_ChangingButton", resourceCulture);
            }
        }
        public static string ChangePassword_Code_Desc1 {
            get {
                return Properties.Resources.ResourceManager.GetString("ChangePassword_Code_Desc1", resourceCulture);
            }
        }
        public static string ChangePassword_Code_Desc2 {
            get {
                return Properties.Resources.ResourceManager.GetString("ChangePassword_Code_Desc2", resourceCulture);
            }
        }
        public static string ChangePassword_Code_Desc3 {
            get {
                return Properties.Resources.ResourceManager.GetString("ChangePassword_Code_Desc3", resourceCulture);
            }
        }
        public static string ChangePassword_Code_Desc4 {
            get {
                return Properties.Resources.ResourceManager.GetString("ChangePassword_Code_Desc4", resourceCulture);
            }
        }
        public static string ChangePassword_Code_Header1 {
            get {
                return Properties.Resources.ResourceManager.GetString("ChangePassword_Code_Header1", resourceCulture);
            }
        }
        public static string ChangePassword_Code_Header2 {
            get {
                return Properties.Resources.ResourceManager.GetString("ChangePassword_Code_Header2", resourceCulture);
            }
        }
        public static string ChangePassword_CurrentEmptyState {
            get {
                return Properties.Resources.ResourceManager.GetString("ChangePassword_CurrentEmptyState", resourceCulture);
            }
        }
        public static string ChangePassword_CurrentPasswordWhenSecurityCodeModeEmptyState {
            get {
                return Properties.Resources.ResourceManager.GetString("ChangePassword_CurrentPasswordWhenSecurityCodeModeEmptyState", resourceCulture);
            }
        }
        public static string ChangePassword_FailedNetwork {
            get {
                return Properties.Resources.ResourceManager.GetString("ChangePassword_FailedNetwork", resourceCulture);
            }
        }
        public static string ChangePassword_ForgotButton {
            get {
                return Properties.Resources.ResourceManager.GetString("ChangePassword_ForgotButton", resourceCulture);
            }
        }
        public static string ChangePassword_Header {
            get {
                return Properties.Resources.ResourceManager.GetString("ChangePassword_Header", resourceCulture);
            }
        }
        public static string ChangePassword_NewPasswordAgainEmptyState {
            get {
                return Properties.Resources.ResourceManager.GetString("ChangePassword_NewPasswordAgainEmptyState", resourceCulture);
            }
        }
        public static string ChangePassword_NewPasswordContainsInvalidChars {
            get {
                return Properties.Resources.ResourceManager.GetString("ChangePassword_NewPasswordContainsInvalidChars", resourceCulture);
            }
        }
        public static string ChangePassword_NewPasswordEmptyState {
            get {
                return Properties.Resources.ResourceManager.GetString("ChangePassword_NewPasswordEmptyState", resourceCulture);
            }
        }
        public static string ChangePassword_NewPasswordsAreInvalid {
            get {
                return Properties.Resources.ResourceManager.GetString("ChangePassword_NewPasswordsAreInvalid", resourceCulture);
            }
        }
        public static string ChangePassword_NewPasswordsDontMatch {
            get {
                return Properties.Resources.ResourceManager.GetString("ChangePassword_NewPasswordsDontMatch", resourceCulture);
            }
        }
        public static string ChangePassword_NewPasswordTooWeak {
            get {
                return Properties.Resources.ResourceManager.GetString("ChangePassword_NewPasswordTooWeak", resourceCulture);
            }
        }
        public static string ChangePassword_SendCodeFailed {
            get {
                return Properties.Resources.ResourceManager.GetString("ChangePassword_SendCodeFailed", resourceCulture);
            }
        }
        public static string ChangePassword_Successful {
            get {
                return Properties.Resources.ResourceManager.GetString("ChangePassword_Successful", resourceCulture);
            }
        }
        public static string ChangePassword_UnknownError {
            get {
                return Properties.Resources.ResourceManager.GetString("ChangePassword_UnknownError", resourceCulture);
            }
        }
        public static string ChangePassword_UnknownErrorNormal {
            get {
                return Properties.Resources.ResourceManager.GetString("ChangePassword_UnknownErrorNormal", resourceCulture);
            }
        }
        public static string ChangePassword_UnknownErrorViaCode {
            get {
                return Properties.Resources.ResourceManager.GetString("ChangePassword_UnknownErrorViaCode", resourceCulture);
            }
        }
        public static string ChangePwd_oldPwdIsInvalid {
            get {
                return Properties.Resources.ResourceManager.GetString("ChangePwd_oldPwdIsInvalid", resourceCulture);
            }
        }
        public static string ChangePwd_oldPwdIsInvalid_Recovery {
            get {
                return Properties.Resources.ResourceManager.GetString("ChangePwd_oldPwdIsInvalid_Recovery", resourceCulture);
            }
        }
        public static string CloudBorwser_DirectoryContextMenu_Download {
            get {
                return Properties.Resources.ResourceManager.GetString("CloudBorwser_DirectoryContextMenu_Download", resourceCulture);
            }
        }
        public static string CloudBorwser_DirectoryContextMenu_Open {
            get {
                return Properties.Resources.ResourceManager.GetString("CloudBorwser_DirectoryContextMenu_Open", resourceCulture);
            }
        }
        public static string CloudBrowser_CreateFolder {
            get {
                return Properties.Resources.ResourceManager.GetString("CloudBrowser_CreateFolder", resourceCulture);
            }
        }
        public static string CloudBrowser_DefaultTresorName {
            get {
                return Properties.Resources.ResourceManager.GetString("CloudBrowser_DefaultTresorName", resourceCulture);
            }
        }
        public static string CloudBrowser_DeleteMoreItemsConfirm {
            get {
                return Properties.Resources.ResourceManager.GetString("CloudBrowser_DeleteMoreItemsConfirm", resourceCulture);
            }
        }
        public static string CloudBrowser_DeletePermanentlyConfirm {
            get {
                return Properties.Resources.ResourceManager.GetString("CloudBrowser_DeletePermanentlyConfirm", resourceCulture);
            }
        }
        public static string CloudBrowser_DirectoryContextMenu_SelectiveSyncThisFolder {
            get {
                return Properties.Resources.ResourceManager.GetString("CloudBrowser_DirectoryContextMenu_SelectiveSyncThisFolder", resourceCulture);
            }
        }
        public static string CloudBrowser_DirectoryDelete_UnknownError {
            get {
                return Properties.Resources.ResourceManager.GetString("CloudBrowser_DirectoryDelete_UnknownError", resourceCulture);
            }
        }
        public static string CloudBrowser_DirectoryDownloadFailed {
            get {
                return Properties.Resources.ResourceManager.GetString("CloudBrowser_DirectoryDownloadFailed", resourceCulture);
            }
        }
        public static string CloudBrowser_DownloadConflictsExisting {
            get {
                return Properties.Resources.ResourceManager.GetString("CloudBrowser_DownloadConflictsExisting", resourceCulture);
            }
        }
        public static string CloudBrowser_DownloadFilesAndFolders {
            get {
                return Properties.Resources.ResourceManager.GetString("CloudBrowser_DownloadFilesAndFolders", resourceCulture);
            }
        }
        public static string CloudBrowser_DownloadFolderFail {
            get {
                return Properties.Resources.ResourceManager.GetString("CloudBrowser_DownloadFolderFail", resourceCulture);
            }
        }
        public static string CloudBrowser_DownloadFolderState {
            get {
                return Properties.Resources.ResourceManager.GetString("CloudBrowser_DownloadFolderState", resourceCulture);
            }
        }
        public static string CloudBrowser_DrmProtectedFileTooltip {
            get {
                return Properties.Resources.ResourceManager.GetString("CloudBrowser_DrmProtectedFileTooltip", resourceCulture);
            }
        }
        public static string CloudBrowser_DrmWarning {
            get {
                return Properties.Resources.ResourceManager.GetString("CloudBrowser_DrmWarning", resourceCulture);
            }
        }
        public static string CloudBrowser_DrmWarningInstall {
            get {
                return Properties.Resources.ResourceManager.GetString("CloudBrowser_DrmWarningInstall", resourceCulture);
            }
        }
        public static string CloudBrowser_DropFiles {
            get {
                return Properties.Resources.ResourceManager.GetString("CloudBrowser_DropFiles", resourceCulture);
            }
        }
        public static string CloudBrowser_DropFilesDesc {
            get {
                return Properties.Resources.ResourceManager.GetString("CloudBrowser_DropFilesDesc", resourceCulture);
            }
        }
        public static string CloudBrowser_EmptyState1 {
            get {
                return Properties.Resources.ResourceManager.GetString("CloudBrowser_EmptyState1", resourceCulture);
            }
        }
        public static string CloudBrowser_EmptyState2 {
            get {
                return Properties.Resources.ResourceManager.GetString("CloudBrowser_EmptyState2", resourceCulture);
            }
        }
        public static string CloudBrowser_EmptyStateReader1 {
            get {
                return Properties.Resources.ResourceManager.GetString("CloudBrowser_EmptyStateReader1", resourceCulture);
            }
        }
        public static string CloudBrowser_EmptyStateReader2 {
            get {
                return Properties.Resources.ResourceManager.GetString("CloudBrowser_EmptyStateReader2", resourceCulture);
            }
        }
        public static string CloudBrowser_ErrorPanel_BigFile {
            get {
                return Properties.Resources.ResourceManager.GetString("CloudBrowser_ErrorPanel_BigFile", resourceCulture);
            }
        }
        public static string CloudBrowser_ErrorPanel_FileIsOpen {
            get {
                return Properties.Resources.ResourceManager.GetString("CloudBrowser_ErrorPanel_FileIsOpen", resourceCulture);
            }
        }
        public static string CloudBrowser_ErrorPanel_FileOrDirectoryAlreadyExists {
            get {
                return Properties.Resources.ResourceManager.GetString("CloudBrowser_ErrorPanel_FileOrDirectoryAlreadyExists", resourceCulture);
            }
        }
        public static string CloudBrowser_ErrorPanel_Header {
            get {
                return Properties.Resources.ResourceManager.GetString("CloudBrowser_ErrorPanel_Header", resourceCulture);
            }
        }
        public static string CloudBrowser_ErrorPanel_Network {
            get {
                return Properties.Resources.ResourceManager.GetString("CloudBrowser_ErrorPanel_Network", resourceCulture);
            }
        }
        public static string CloudBrowser_ErrorPanel_Permission {
            get {
                return Properties.Resources.ResourceManager.GetString("CloudBrowser_ErrorPanel_Permission", resourceCulture);
            }
        }
        public static string CloudBrowser_ErrorPanel_Unknown {
            get {
                return Properties.Resources.ResourceManager.GetString("CloudBrowser_ErrorPanel_Unknown", resourceCulture);
            }
        }
        public static string CloudBrowser_FailedToCopyFiles {
            get {
                return Properties.Resources.ResourceManager.GetString("CloudBrowser_FailedToCopyFiles", resourceCulture);
            }
        }
        public static string CloudBrowser_FileAndFolderDelete_ConfirmMultiple {
            get {
                return Properties.Resources.ResourceManager.GetString("CloudBrowser_FileAndFolderDelete_ConfirmMultiple", resourceCulture);
            }
        }
        public static string CloudBrowser_FileContextMenu_Copy {
            get {
                return Properties.Resources.ResourceManager.GetString("CloudBrowser_FileContextMenu_Copy", resourceCulture);
            }
        }
        public static string CloudBrowser_FileContextMenu_CopyFilePath {
            get {
                return Properties.Resources.ResourceManager.GetString("CloudBrowser_FileContextMenu_CopyFilePath", resourceCulture);
            }
        }
        public static string CloudBrowser_FileContextMenu_CopyFolderPath {
            get {
                return Properties.Resources.ResourceManager.GetString("CloudBrowser_FileContextMenu_CopyFolderPath", resourceCulture);
            }
        }
        public static string CloudBrowser_FileContextMenu_CreateEL {
            get {
                return Properties.Resources.ResourceManager.GetString("CloudBrowser_FileContextMenu_CreateEL", resourceCulture);
            }
        }
        public static string CloudBrowser_FileContextMenu_Delete {
            get {
                return Properties.Resources.ResourceManager.GetString("CloudBrowser_FileContextMenu_Delete", resourceCulture);
            }
        }
        public static string CloudBrowser_FileContextMenu_Download {
            get {
                return Properties.Resources.ResourceManager.GetString("CloudBrowser_FileContextMenu_Download", resourceCulture);
            }
        }
        public static string CloudBrowser_FileContextMenu_Move {
            get {
                return Properties.Resources.ResourceManager.GetString("CloudBrowser_FileContextMenu_Move", resourceCulture);
            }
        }
        public static string CloudBrowser_FileContextMenu_Open {
            get {
                return Properties.Resources.ResourceManager.GetString("CloudBrowser_FileContextMenu_Open", resourceCulture);
            }
        }
        public static string CloudBrowser_FileContextMenu_RemoveDrm {
            get {
                return Properties.Resources.ResourceManager.GetString("CloudBrowser_FileContextMenu_RemoveDrm", resourceCulture);
            }
        }
        public static string CloudBrowser_FileContextMenu_Rename {
            get {
                return Properties.Resources.ResourceManager.GetString("CloudBrowser_FileContextMenu_Rename", resourceCulture);
            }
        }
        public static string CloudBrowser_FileContextMenu_SeeVersions {
            get {
                return Properties.Resources.ResourceManager.GetString("CloudBrowser_FileContextMenu_SeeVersions", resourceCulture);
            }
        }
        public static string CloudBrowser_FileDelete_Confirm {
            get {
                return Properties.Resources.ResourceManager.GetString("CloudBrowser_FileDelete_Confirm", resourceCulture);
            }
        }
        public static string CloudBrowser_FileDelete_ConfirmMultiple {
            get {
                return Properties.Resources.ResourceManager.GetString("CloudBrowser_FileDelete_ConfirmMultiple", resourceCulture);
            }
        }
        public static string CloudBrowser_FileDelete_UnknownError {
            get {
                return Properties.Resources.ResourceManager.GetString("CloudBrowser_FileDelete_UnknownError", resourceCulture);
            }
        }
        public static string CloudBrowser_FileInfo_Modified {
            get {
                return Properties.Resources.ResourceManager.GetString("CloudBrowser_FileInfo_Modified", resourceCulture);
            }
        }
        public static string CloudBrowser_FileInfoLoadFailed {
            get {
                return Properties.Resources.ResourceManager.GetString("CloudBrowser_FileInfoLoadFailed", resourceCulture);
            }
        }
        public static string CloudBrowser_FileInfoLoading {
            get {
                return Properties.Resources.ResourceManager.GetString("CloudBrowser_FileInfoLoading", resourceCulture);
            }
        }
        public static string CloudBrowser_FileNotFoundInCloud_DownloadInstead {
            get {
                return Properties.Resources.ResourceManager.GetString("CloudBrowser_FileNotFoundInCloud_DownloadInstead", resourceCulture);
            }
        }
        public static string CloudBrowser_FileOpen_CannotFindFile {
            get {
                return Properties.Resources.ResourceManager.GetString("CloudBrowser_FileOpen_CannotFindFile", resourceCulture);
            }
        }
        public static string CloudBrowser_FileOpen_DrmNotReady {
            get {
                return Properties.Resources.ResourceManager.GetString("CloudBrowser_FileOpen_DrmNotReady", resourceCulture);
            }
        }
        public static string CloudBrowser_FileOpen_DrmPermissionSetting {
            get {
                return Properties.Resources.ResourceManager.GetString("CloudBrowser_FileOpen_DrmPermissionSetting", resourceCulture);
            }
        }
        public static string CloudBrowser_FileOpen_NoDefaultProgram {
            get {
                return Properties.Resources.ResourceManager.GetString("CloudBrowser_FileOpen_NoDefaultProgram", resourceCulture);
            }
        }
        public static string CloudBrowser_FileOpen_NoDefaultProgramEverywhere {
            get {
                return Properties.Resources.ResourceManager.GetString("CloudBrowser_FileOpen_NoDefaultProgramEverywhere", resourceCulture);
            }
        }
    }
}
