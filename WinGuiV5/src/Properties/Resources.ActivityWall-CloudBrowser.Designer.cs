namespace WinGuiV5.Properties {
    public partial class Resources {
        
        public static string ActivityWall_Member_Joined_You_WithFolder {
            get {
                return ResourceManager.GetString("ActivityWall_Member_Joined_You_WithFolder", resourceCulture);
            }
        }
        
        public static string ActivityWall_Member_Left {
            get {
                return ResourceManager.GetString("ActivityWall_Member_Left", resourceCulture);
            }
        }
        
        public static string ActivityWall_Member_Left_v2 {
            get {
                return ResourceManager.GetString("ActivityWall_Member_Left_v2", resourceCulture);
            }
        }
        
        public static string ActivityWall_Member_Left_v2_You {
            get {
                return ResourceManager.GetString("ActivityWall_Member_Left_v2_You", resourceCulture);
            }
        }
        
        public static string ActivityWall_Member_Left_WithFolder {
            get {
                return ResourceManager.GetString("ActivityWall_Member_Left_WithFolder", resourceCulture);
            }
        }
        
        public static string ActivityWall_Member_Left_You {
            get {
                return ResourceManager.GetString("ActivityWall_Member_Left_You", resourceCulture);
            }
        }
        
        public static string ActivityWall_Member_Left_You_WithFolder {
            get {
                return ResourceManager.GetString("ActivityWall_Member_Left_You_WithFolder", resourceCulture);
            }
        }
        
        public static string ActivityWall_Member_PermissionChanged_You {
            get {
                return ResourceManager.GetString("ActivityWall_Member_PermissionChanged_You", resourceCulture);
            }
        }
        
        public static string ActivityWall_Member_PermissionChanged_You_TargetYou {
            get {
                return ResourceManager.GetString("ActivityWall_Member_PermissionChanged_You_TargetYou", resourceCulture);
            }
        }
        
        public static string ActivityWall_Member_Removed {
            get {
                return ResourceManager.GetString("ActivityWall_Member_Removed", resourceCulture);
            }
        }
        
        public static string ActivityWall_Member_Removed_TargetYou {
            get {
                return ResourceManager.GetString("ActivityWall_Member_Removed_TargetYou", resourceCulture);
            }
        }
        
        public static string ActivityWall_Member_Removed_TargetYou_WithFolder {
            get {
                return ResourceManager.GetString("ActivityWall_Member_Removed_TargetYou_WithFolder", resourceCulture);
            }
        }
        
        public static string ActivityWall_Member_Removed_WithFolder {
            get {
                return ResourceManager.GetString("ActivityWall_Member_Removed_WithFolder", resourceCulture);
            }
        }
        
        public static string ActivityWall_Member_Removed_You {
            get {
                return ResourceManager.GetString("ActivityWall_Member_Removed_You", resourceCulture);
            }
        }
        
        public static string ActivityWall_Member_Removed_You_WithFolder {
            get {
                return ResourceManager.GetString("ActivityWall_Member_Removed_You_WithFolder", resourceCulture);
            }
        }
        
        public static string ActivityWall_Older {
            get {
                return ResourceManager.GetString("ActivityWall_Older", resourceCulture);
            }
        }
        
        public static string ActivityWall_ResolvingGroup {
            get {
                return ResourceManager.GetString("ActivityWall_ResolvingGroup", resourceCulture);
            }
        }
        
        public static string ActivityWall_ShowMore {
            get {
                return ResourceManager.GetString("ActivityWall_ShowMore", resourceCulture);
            }
        }
        
        public static string ActivityWall_TakeOver_AsAdminToNewOwner {
            get {
                return ResourceManager.GetString("ActivityWall_TakeOver_AsAdminToNewOwner", resourceCulture);
            }
        }
        
        public static string ActivityWall_TakeOver_AsAdminToSelf {
            get {
                return ResourceManager.GetString("ActivityWall_TakeOver_AsAdminToSelf", resourceCulture);
            }
        }
        
        public static string ActivityWall_TakeOver_AsNewOwner {
            get {
                return ResourceManager.GetString("ActivityWall_TakeOver_AsNewOwner", resourceCulture);
            }
        }
        
        public static string ActivityWall_TakeOver_AsOtherMember {
            get {
                return ResourceManager.GetString("ActivityWall_TakeOver_AsOtherMember", resourceCulture);
            }
        }
        
        public static string ActivityWall_ThisMonth {
            get {
                return ResourceManager.GetString("ActivityWall_ThisMonth", resourceCulture);
            }
        }
        
        public static string ActivityWall_ThisWeek {
            get {
                return ResourceManager.GetString("ActivityWall_ThisWeek", resourceCulture);
            }
        }
        
        public static string ActivityWall_ThisYear {
            get {
                return ResourceManager.GetString("ActivityWall_ThisYear", resourceCulture);
            }
        }
        
        public static string ActivityWall_Today {
            get {
                return ResourceManager.GetString("ActivityWall_Today", resourceCulture);
            }
        }
        
        public static string ActivityWall_TrashedItem_WarningDescription {
            get {
                return ResourceManager.GetString("ActivityWall_TrashedItem_WarningDescription", resourceCulture);
            }
        }
        
        public static string ActivityWall_TrashedItem_WarningHeader {
            get {
                return ResourceManager.GetString("ActivityWall_TrashedItem_WarningHeader", resourceCulture);
            }
        }
        
        public static string ActivityWall_UnresolvedFile {
            get {
                return ResourceManager.GetString("ActivityWall_UnresolvedFile", resourceCulture);
            }
        }
        
        public static string ActivityWall_UnresolvedItem {
            get {
                return ResourceManager.GetString("ActivityWall_UnresolvedItem", resourceCulture);
            }
        }
        
        public static string ActivityWall_UpgradeNow {
            get {
                return ResourceManager.GetString("ActivityWall_UpgradeNow", resourceCulture);
            }
        }
        
        public static string ActivityWall_Versions_VersionAvailable_Plural {
            get {
                return ResourceManager.GetString("ActivityWall_Versions_VersionAvailable_Plural", resourceCulture);
            }
        }
        
        public static string ActivityWall_Versions_VersionAvailable_Single {
            get {
                return ResourceManager.GetString("ActivityWall_Versions_VersionAvailable_Single", resourceCulture);
            }
        }
        
        public static string ActivityWall_Yesterday {
            get {
                return ResourceManager.GetString("ActivityWall_Yesterday", resourceCulture);
            }
        }
        
        public static string ActivityWall_You {
            get {
                return ResourceManager.GetString("ActivityWall_You", resourceCulture);
            }
        }
        
        public static string AddinAvailabilityModal_Cancel {
            get {
                return ResourceManager.GetString("AddinAvailabilityModal_Cancel", resourceCulture);
            }
        }
        
        public static string AddinAvailabilityModal_Disabled_Desc {
            get {
                return ResourceManager.GetString("AddinAvailabilityModal_Disabled_Desc", resourceCulture);
            }
        }
        
        public static string AddinAvailabilityModal_Disabled_Header {
            get {
                return ResourceManager.GetString("AddinAvailabilityModal_Disabled_Header", resourceCulture);
            }
        }
        
        public static string AddinAvailabilityModal_Disabled_OkButton {
            get {
                return ResourceManager.GetString("AddinAvailabilityModal_Disabled_OkButton", resourceCulture);
            }
        }
        
        public static string AddinAvailabilityModal_NotInstalled_Desc1 {
            get {
                return ResourceManager.GetString("AddinAvailabilityModal_NotInstalled_Desc1", resourceCulture);
            }
        }
        
        public static string AddinAvailabilityModal_NotInstalled_Desc2 {
            get {
                return ResourceManager.GetString("AddinAvailabilityModal_NotInstalled_Desc2", resourceCulture);
            }
        }
        
        public static string AddinAvailabilityModal_NotInstalled_Header {
            get {
                return ResourceManager.GetString("AddinAvailabilityModal_NotInstalled_Header", resourceCulture);
            }
        }
        
        public static string AddinAvailabilityModal_Notinstalled_OkButton {
            get {
                return ResourceManager.GetString("AddinAvailabilityModal_Notinstalled_OkButton", resourceCulture);
            }
        }
        
        public static string AdhocDownload_Modal_Progress {
            get {
                return ResourceManager.GetString("AdhocDownload_Modal_Progress", resourceCulture);
            }
        }
        
        public static string AdhocDownload_Modal_Title_MoreThanOneItem {
            get {
                return ResourceManager.GetString("AdhocDownload_Modal_Title_MoreThanOneItem", resourceCulture);
            }
        }
        
        public static string AdhocDownload_Modal_Title_OneItem {
            get {
                return ResourceManager.GetString("AdhocDownload_Modal_Title_OneItem", resourceCulture);
            }
        }
        
        public static string AdvancedControl_Accepted {
            get {
                return ResourceManager.GetString("AdvancedControl_Accepted", resourceCulture);
            }
        }
        
        public static string AdvancedControl_Accepted_Duplicate_1_ {
            get {
                return ResourceManager.GetString("AdvancedControl_Accepted_Duplicate[1]", resourceCulture);
            }
        }
        
        public static string AdvancedRestore_EndDateTimeHeader {
            get {
                return ResourceManager.GetString("AdvancedRestore_EndDateTimeHeader", resourceCulture);
            }
        }
        
        public static string AdvancedRestore_PickTimeIntervalForRestore {
            get {
                return ResourceManager.GetString("AdvancedRestore_PickTimeIntervalForRestore", resourceCulture);
            }
        }
        
        public static string AdvancedRestore_StartDateTimeHeader {
            get {
                return ResourceManager.GetString("AdvancedRestore_StartDateTimeHeader", resourceCulture);
            }
        }
        
        public static string App_OnStartup_RebrandingDescription {
            get {
                return ResourceManager.GetString("App_OnStartup_RebrandingDescription", resourceCulture);
            }
        }
        
        public static string App_OnStartup_RebrandingTitle {
            get {
                return ResourceManager.GetString("App_OnStartup_RebrandingTitle", resourceCulture);
            }
        }
        
        public static string App_OnStartup_UpdateText {
            get {
                return ResourceManager.GetString("App_OnStartup_UpdateText", resourceCulture);
            }
        }
        
        public static string App_OnStartup_UpdateTitle {
            get {
                return ResourceManager.GetString("App_OnStartup_UpdateTitle", resourceCulture);
            }
        }
        
        public static string BusinessInvitation_AcceptDomainInvitation {
            get {
                return ResourceManager.GetString("BusinessInvitation_AcceptDomainInvitation", resourceCulture);
            }
        }
        
        public static string BusinessInvitation_AcceptDomainInvitationConfirm {
            get {
                return ResourceManager.GetString("BusinessInvitation_AcceptDomainInvitationConfirm", resourceCulture);
            }
        }
        
        public static string BusinessInvitation_Accepted {
            get {
                return ResourceManager.GetString("BusinessInvitation_Accepted", resourceCulture);
            }
        }
        
        public static string BusinessInvitation_AcceptFailed {
            get {
                return ResourceManager.GetString("BusinessInvitation_AcceptFailed", resourceCulture);
            }
        }
        
        public static string BusinessInvitation_AcceptRecoveryConfirm {
            get {
                return ResourceManager.GetString("BusinessInvitation_AcceptRecoveryConfirm", resourceCulture);
            }
        }
        
        public static string BusinessInvitation_AcceptRecoveryConfirmationTask {
            get {
                return ResourceManager.GetString("BusinessInvitation_AcceptRecoveryConfirmationTask", resourceCulture);
            }
        }
        
        public static string BusinessInvitation_AcceptRecoveryDescription {
            get {
                return ResourceManager.GetString("BusinessInvitation_AcceptRecoveryDescription", resourceCulture);
            }
        }
        
        public static string BusinessInvitation_AcceptRecoveryHeader {
            get {
                return ResourceManager.GetString("BusinessInvitation_AcceptRecoveryHeader", resourceCulture);
            }
        }
        
        public static string BusinessInvitation_AcceptRecoveryUpdateConfirmationTask {
            get {
                return ResourceManager.GetString("BusinessInvitation_AcceptRecoveryUpdateConfirmationTask", resourceCulture);
            }
        }
        
        public static string BusinessInvitation_AcceptWarning {
            get {
                return ResourceManager.GetString("BusinessInvitation_AcceptWarning", resourceCulture);
            }
        }
        
        public static string BusinessInvitation_CheckBox {
            get {
                return ResourceManager.GetString("BusinessInvitation_CheckBox", resourceCulture);
            }
        }
        
        public static string BusinessInvitation_ConfirmTextboxEmptyState {
            get {
                return ResourceManager.GetString("BusinessInvitation_ConfirmTextboxEmptyState", resourceCulture);
            }
        }
        
        public static string BusinessInvitation_Description {
            get {
                return ResourceManager.GetString("BusinessInvitation_Description", resourceCulture);
            }
        }
        
        public static string BusinessInvitation_DomainInvitationHeader {
            get {
                return ResourceManager.GetString("BusinessInvitation_DomainInvitationHeader", resourceCulture);
            }
        }
        
        public static string BusinessInvitation_Header {
            get {
                return ResourceManager.GetString("BusinessInvitation_Header", resourceCulture);
            }
        }
        
        public static string BusinessInvitation_HidePublicKey {
            get {
                return ResourceManager.GetString("BusinessInvitation_HidePublicKey", resourceCulture);
            }
        }
        
        public static string BusinessInvitation_Join {
            get {
                return ResourceManager.GetString("BusinessInvitation_Join", resourceCulture);
            }
        }
        
        public static string BusinessInvitation_NotFound {
            get {
                return ResourceManager.GetString("BusinessInvitation_NotFound", resourceCulture);
            }
        }
        
        public static string BusinessInvitation_PublicKeyTooltip {
            get {
                return ResourceManager.GetString("BusinessInvitation_PublicKeyTooltip", resourceCulture);
            }
        }
        
        public static string BusinessInvitation_Reject {
            get {
                return ResourceManager.GetString("BusinessInvitation_Reject", resourceCulture);
            }
        }
        
        public static string BusinessInvitation_RejectInvitation {
            get {
                return ResourceManager.GetString("BusinessInvitation_RejectInvitation", resourceCulture);
            }
        }
        
        public static string BusinessInvitation_RejectInvitationDescription {
            get {
                return ResourceManager.GetString("BusinessInvitation_RejectInvitationDescription", resourceCulture);
            }
        }
        
        public static string BusinessInvitation_RejectRecoveryUpdateAndLogOut {
            get {
                return ResourceManager.GetString("BusinessInvitation_RejectRecoveryUpdateAndLogOut", resourceCulture);
            }
        }
        
        public static string BusinessInvitation_RejectRecoveryUpdateAndLogOutDescription {
            get {
                return ResourceManager.GetString("BusinessInvitation_RejectRecoveryUpdateAndLogOutDescription", resourceCulture);
            }
        }
        
        public static string BusinessInvitation_ShowPublicKey {
            get {
                return ResourceManager.GetString("BusinessInvitation_ShowPublicKey", resourceCulture);
            }
        }
        
        public static string BusinessInvitation_Title {
            get {
                return ResourceManager.GetString("BusinessInvitation_Title", resourceCulture);
            }
        }
        
        public static string BusinessInvitation_UpdatePublicKeyTooltip {
            get {
                return ResourceManager.GetString("BusinessInvitation_UpdatePublicKeyTooltip", resourceCulture);
            }
        }
        
        public static string Button_Title_ShowStatusPage {
            get {
                return ResourceManager.GetString("Button_Title_ShowStatusPage", resourceCulture);
            }
        }
        
        public static string CbfsInstall_ErrorMessage_Generic {
            get {
                return ResourceManager.GetString("CbfsInstall_ErrorMessage_Generic", resourceCulture);
            }
        }
        
        public static string CbfsInstall_ErrorMessage_RestartComputer {
            get {
                return ResourceManager.GetString("CbfsInstall_ErrorMessage_RestartComputer", resourceCulture);
            }
        }
        
        public static string CbfsInstall_ErrorTitle_RestartComputer {
            get {
                return ResourceManager.GetString("CbfsInstall_ErrorTitle_RestartComputer", resourceCulture);
            }
        }
        
        public static string ChangePassword_AnotherClient {
            get {
                return ResourceManager.GetString("ChangePassword_AnotherClient", resourceCulture);
            }
        }
        
        public static string ChangePassword_ChangeButton {
            get {
                return ResourceManager.GetString("ChangePassword_ChangeButton", resourceCulture);
            }
        }
        
        public static string ChangePassword_ChangeButton_SendCode {
            get {
                return ResourceManager.GetString("ChangePassword_ChangeButton_SendCode", resourceCulture);
            }
        }
        
        public static string ChangePassword_ChangeButtonWhenDone {
            get {
                return ResourceManager.GetString("ChangePassword_ChangeButtonWhenDone", resourceCulture);
            }
        }
        
        public static string ChangePassword_ChangingButton {
            get {
                return ResourceManager.GetString("ChangePassword_ChangingButton", resourceCulture);
            }
        }
        
        public static string ChangePassword_Code_Desc1 {
            get {
                return ResourceManager.GetString("ChangePassword_Code_Desc1", resourceCulture);
            }
        }
        
        public static string ChangePassword_Code_Desc2 {
            get {
                return ResourceManager.GetString("ChangePassword_Code_Desc2", resourceCulture);
            }
        }
        
        public static string ChangePassword_Code_Desc3 {
            get {
                return ResourceManager.GetString("ChangePassword_Code_Desc3", resourceCulture);
            }
        }
        
        public static string ChangePassword_Code_Desc4 {
            get {
                return ResourceManager.GetString("ChangePassword_Code_Desc4", resourceCulture);
            }
        }
        
        public static string ChangePassword_Code_Header1 {
            get {
                return ResourceManager.GetString("ChangePassword_Code_Header1", resourceCulture);
            }
        }
        
        public static string ChangePassword_Code_Header2 {
            get {
                return ResourceManager.GetString("ChangePassword_Code_Header2", resourceCulture);
            }
        }
        
        public static string ChangePassword_CurrentEmptyState {
            get {
                return ResourceManager.GetString("ChangePassword_CurrentEmptyState", resourceCulture);
            }
        }
        
        public static string ChangePassword_CurrentPasswordWhenSecurityCodeModeEmptyState {
            get {
                return ResourceManager.GetString("ChangePassword_CurrentPasswordWhenSecurityCodeModeEmptyState", resourceCulture);
            }
        }
        
        public static string ChangePassword_FailedNetwork {
            get {
                return ResourceManager.GetString("ChangePassword_FailedNetwork", resourceCulture);
            }
        }
        
        public static string ChangePassword_ForgotButton {
            get {
                return ResourceManager.GetString("ChangePassword_ForgotButton", resourceCulture);
            }
        }
        
        public static string ChangePassword_Header {
            get {
                return ResourceManager.GetString("ChangePassword_Header", resourceCulture);
            }
        }
        
        public static string ChangePassword_NewPasswordAgainEmptyState {
            get {
                return ResourceManager.GetString("ChangePassword_NewPasswordAgainEmptyState", resourceCulture);
            }
        }
        
        public static string ChangePassword_NewPasswordContainsInvalidChars {
            get {
                return ResourceManager.GetString("ChangePassword_NewPasswordContainsInvalidChars", resourceCulture);
            }
        }
        
        public static string ChangePassword_NewPasswordEmptyState {
            get {
                return ResourceManager.GetString("ChangePassword_NewPasswordEmptyState", resourceCulture);
            }
        }
        
        public static string ChangePassword_NewPasswordsAreInvalid {
            get {
                return ResourceManager.GetString("ChangePassword_NewPasswordsAreInvalid", resourceCulture);
            }
        }
        
        public static string ChangePassword_NewPasswordsDontMatch {
            get {
                return ResourceManager.GetString("ChangePassword_NewPasswordsDontMatch", resourceCulture);
            }
        }
        
        public static string ChangePassword_NewPasswordTooWeak {
            get {
                return ResourceManager.GetString("ChangePassword_NewPasswordTooWeak", resourceCulture);
            }
        }
        
        public static string ChangePassword_RememberButton {
            get {
                return ResourceManager.GetString("ChangePassword_RememberButton", resourceCulture);
            }
        }
        
        public static string ChangePassword_SendCodeFailed {
            get {
                return ResourceManager.GetString("ChangePassword_SendCodeFailed", resourceCulture);
            }
        }
        
        public static string ChangePassword_Successful {
            get {
                return ResourceManager.GetString("ChangePassword_Successful", resourceCulture);
            }
        }
        
        public static string ChangePassword_UnknownError {
            get {
                return ResourceManager.GetString("ChangePassword_UnknownError", resourceCulture);
            }
        }
        
        public static string ChangePassword_UnknownErrorNormal {
            get {
                return ResourceManager.GetString("ChangePassword_UnknownErrorNormal", resourceCulture);
            }
        }
        
        public static string ChangePassword_UnknownErrorViaCode {
            get {
                return ResourceManager.GetString("ChangePassword_UnknownErrorViaCode", resourceCulture);
            }
        }
        
        public static string ChangePwd_oldPwdIsInvalid {
            get {
                return ResourceManager.GetString("ChangePwd_oldPwdIsInvalid", resourceCulture);
            }
        }
        
        public static string ChangePwd_oldPwdIsInvalid_Recovery {
            get {
                return ResourceManager.GetString("ChangePwd_oldPwdIsInvalid_Recovery", resourceCulture);
            }
        }
        
        public static string Clear_Input_Button_AltText {
            get {
                return ResourceManager.GetString("Clear_Input_Button_AltText", resourceCulture);
            }
        }
        
        public static string CloudBorwser_DirectoryContextMenu_Download {
            get {
                return ResourceManager.GetString("CloudBorwser_DirectoryContextMenu_Download", resourceCulture);
            }
        }
        
        public static string CloudBorwser_DirectoryContextMenu_Open {
            get {
                return ResourceManager.GetString("CloudBorwser_DirectoryContextMenu_Open", resourceCulture);
            }
        }
        
        public static string CloudBrowser_ContextMenu_CopyMore {
            get {
                return ResourceManager.GetString("CloudBrowser_ContextMenu_CopyMore", resourceCulture);
            }
        }
        
        public static string CloudBrowser_ContextMenu_DeleteMore {
            get {
                return ResourceManager.GetString("CloudBrowser_ContextMenu_DeleteMore", resourceCulture);
            }
        }
        
        public static string CloudBrowser_ContextMenu_DownloadMore {
            get {
                return ResourceManager.GetString("CloudBrowser_ContextMenu_DownloadMore", resourceCulture);
            }
        }
        
        public static string CloudBrowser_ContextMenu_ManualEmailNotification {
            get {
                return ResourceManager.GetString("CloudBrowser_ContextMenu_ManualEmailNotification", resourceCulture);
            }
        }
        
        public static string CloudBrowser_ContextMenu_ManualEmailNotification_Tooltip {
            get {
                return ResourceManager.GetString("CloudBrowser_ContextMenu_ManualEmailNotification_Tooltip", resourceCulture);
            }
        }
        
        public static string CloudBrowser_ContextMenu_MoveMore {
            get {
                return ResourceManager.GetString("CloudBrowser_ContextMenu_MoveMore", resourceCulture);
            }
        }
        
        public static string CloudBrowser_ContextMenu_PermanentlyDeleteMore {
            get {
                return ResourceManager.GetString("CloudBrowser_ContextMenu_PermanentlyDeleteMore", resourceCulture);
            }
        }
        
        public static string CloudBrowser_ContextMenu_RestoreMore {
            get {
                return ResourceManager.GetString("CloudBrowser_ContextMenu_RestoreMore", resourceCulture);
            }
        }
        
        public static string CloudBrowser_CreateFolder {
            get {
                return ResourceManager.GetString("CloudBrowser_CreateFolder", resourceCulture);
            }
        }
        
        public static string CloudBrowser_DefaultTresorName {
            get {
                return ResourceManager.GetString("CloudBrowser_DefaultTresorName", resourceCulture);
            }
        }
        
        public static string CloudBrowser_Delete_SomeItemsFail {
            get {
                return ResourceManager.GetString("CloudBrowser_Delete_SomeItemsFail", resourceCulture);
            }
        }
        
        public static string CloudBrowser_DeleteMoreItemsConfirm {
            get {
                return ResourceManager.GetString("CloudBrowser_DeleteMoreItemsConfirm", resourceCulture);
            }
        }
        
        public static string CloudBrowser_DeletePermanentlyConfirm {
            get {
                return ResourceManager.GetString("CloudBrowser_DeletePermanentlyConfirm", resourceCulture);
            }
        }
        
        public static string CloudBrowser_Directory_Error_FolderHasDeletionRule {
            get {
                return ResourceManager.GetString("CloudBrowser_Directory_Error_FolderHasDeletionRule", resourceCulture);
            }
        }
        
        public static string CloudBrowser_DirectoryContextMenu_SelectiveSyncThisFolder {
            get {
                return ResourceManager.GetString("CloudBrowser_DirectoryContextMenu_SelectiveSyncThisFolder", resourceCulture);
            }
        }
        
        public static string CloudBrowser_DirectoryDelete_UnknownError {
            get {
                return ResourceManager.GetString("CloudBrowser_DirectoryDelete_UnknownError", resourceCulture);
            }
        }
        
        public static string CloudBrowser_DirectoryDownloadFailed {
            get {
                return ResourceManager.GetString("CloudBrowser_DirectoryDownloadFailed", resourceCulture);
            }
        }
        
        public static string CloudBrowser_DirectoryPathPossiblyTooLongDescription {
            get {
                return ResourceManager.GetString("CloudBrowser_DirectoryPathPossiblyTooLongDescription", resourceCulture);
            }
        }
        
        public static string CloudBrowser_DownloadConflictsExisting {
            get {
                return ResourceManager.GetString("CloudBrowser_DownloadConflictsExisting", resourceCulture);
            }
        }
        
        public static string CloudBrowser_DownloadFilesAndFolders {
            get {
                return ResourceManager.GetString("CloudBrowser_DownloadFilesAndFolders", resourceCulture);
            }
        }
        
        public static string CloudBrowser_DownloadFolderFail {
            get {
                return ResourceManager.GetString("CloudBrowser_DownloadFolderFail", resourceCulture);
            }
        }
        
        public static string CloudBrowser_DownloadFolderState {
            get {
                return ResourceManager.GetString("CloudBrowser_DownloadFolderState", resourceCulture);
            }
        }
        
        public static string CloudBrowser_DrmProtectedFileTooltip {
            get {
                return ResourceManager.GetString("CloudBrowser_DrmProtectedFileTooltip", resourceCulture);
            }
        }
        
        public static string CloudBrowser_DrmWarning {
            get {
                return ResourceManager.GetString("CloudBrowser_DrmWarning", resourceCulture);
            }
        }
        
        public static string CloudBrowser_DrmWarningInstall {
            get {
                return ResourceManager.GetString("CloudBrowser_DrmWarningInstall", resourceCulture);
            }
        }
        
        public static string CloudBrowser_Drop_Copy {
            get {
                return ResourceManager.GetString("CloudBrowser_Drop_Copy", resourceCulture);
            }
        }
        
        public static string CloudBrowser_Drop_Move {
            get {
                return ResourceManager.GetString("CloudBrowser_Drop_Move", resourceCulture);
            }
        }
        
        public static string CloudBrowser_Drop_Upload {
            get {
                return ResourceManager.GetString("CloudBrowser_Drop_Upload", resourceCulture);
            }
        }
        
        public static string CloudBrowser_DropFiles {
            get {
                return ResourceManager.GetString("CloudBrowser_DropFiles", resourceCulture);
            }
        }
        
        public static string CloudBrowser_DropFilesDesc {
            get {
                return ResourceManager.GetString("CloudBrowser_DropFilesDesc", resourceCulture);
            }
        }
        
        public static string CloudBrowser_EmptyState1 {
            get {
                return ResourceManager.GetString("CloudBrowser_EmptyState1", resourceCulture);
            }
        }
        
        public static string CloudBrowser_EmptyState2 {
            get {
                return ResourceManager.GetString("CloudBrowser_EmptyState2", resourceCulture);
            }
        }
        
        public static string CloudBrowser_EmptyStateReader1 {
            get {
                return ResourceManager.GetString("CloudBrowser_EmptyStateReader1", resourceCulture);
            }
        }
        
        public static string CloudBrowser_EmptyStateReader2 {
            get {
                return ResourceManager.GetString("CloudBrowser_EmptyStateReader2", resourceCulture);
            }
        }
        
        public static string CloudBrowser_ErrorPanel_BigFile {
            get {
                return ResourceManager.GetString("CloudBrowser_ErrorPanel_BigFile", resourceCulture);
            }
        }
        
        public static string CloudBrowser_ErrorPanel_FileIsOpen {
            get {
                return ResourceManager.GetString("CloudBrowser_ErrorPanel_FileIsOpen", resourceCulture);
            }
        }
        
        public static string CloudBrowser_ErrorPanel_FileIsOpenDescription {
            get {
                return ResourceManager.GetString("CloudBrowser_ErrorPanel_FileIsOpenDescription", resourceCulture);
            }
        }
        
        public static string CloudBrowser_ErrorPanel_FileOrDirectoryAlreadyExists {
            get {
                return ResourceManager.GetString("CloudBrowser_ErrorPanel_FileOrDirectoryAlreadyExists", resourceCulture);
            }
        }
        
        public static string CloudBrowser_ErrorPanel_Header {
            get {
                return ResourceManager.GetString("CloudBrowser_ErrorPanel_Header", resourceCulture);
            }
        }
        
        public static string CloudBrowser_ErrorPanel_Network {
            get {
                return ResourceManager.GetString("CloudBrowser_ErrorPanel_Network", resourceCulture);
            }
        }
        
        public static string CloudBrowser_ErrorPanel_Permission {
            get {
                return ResourceManager.GetString("CloudBrowser_ErrorPanel_Permission", resourceCulture);
            }
        }
        
        public static string CloudBrowser_ErrorPanel_Unknown {
            get {
                return ResourceManager.GetString("CloudBrowser_ErrorPanel_Unknown", resourceCulture);
            }
        }
        
        public static string CloudBrowser_FailedToCopyFiles {
            get {
                return ResourceManager.GetString("CloudBrowser_FailedToCopyFiles", resourceCulture);
            }
        }
        
        public static string CloudBrowser_FileAndFolderDelete_ConfirmMultiple {
            get {
                return ResourceManager.GetString("CloudBrowser_FileAndFolderDelete_ConfirmMultiple", resourceCulture);
            }
        }
        
        public static string CloudBrowser_FileContextMenu_Copy {
            get {
                return ResourceManager.GetString("CloudBrowser_FileContextMenu_Copy", resourceCulture);
            }
        }
        
        public static string CloudBrowser_FileContextMenu_CopyFilePath {
            get {
                return ResourceManager.GetString("CloudBrowser_FileContextMenu_CopyFilePath", resourceCulture);
            }
        }
        
        public static string CloudBrowser_FileContextMenu_CopyFolderPath {
            get {
                return ResourceManager.GetString("CloudBrowser_FileContextMenu_CopyFolderPath", resourceCulture);
            }
        }
        
        public static string CloudBrowser_FileContextMenu_CreateEL {
            get {
                return ResourceManager.GetString("CloudBrowser_FileContextMenu_CreateEL", resourceCulture);
            }
        }
        
        public static string CloudBrowser_FileContextMenu_Delete {
            get {
                return ResourceManager.GetString("CloudBrowser_FileContextMenu_Delete", resourceCulture);
            }
        }
        
        public static string CloudBrowser_FileContextMenu_Download {
            get {
                return ResourceManager.GetString("CloudBrowser_FileContextMenu_Download", resourceCulture);
            }
        }
        
        public static string CloudBrowser_FileContextMenu_Lock {
            get {
                return ResourceManager.GetString("CloudBrowser_FileContextMenu_Lock", resourceCulture);
            }
        }
        
        public static string CloudBrowser_FileContextMenu_Lock_For_Days {
            get {
                return ResourceManager.GetString("CloudBrowser_FileContextMenu_Lock_For_Days", resourceCulture);
            }
        }
        
        public static string CloudBrowser_FileContextMenu_Lock_For_Hours {
            get {
                return ResourceManager.GetString("CloudBrowser_FileContextMenu_Lock_For_Hours", resourceCulture);
            }
        }
        
        public static string CloudBrowser_FileContextMenu_Lock_For_Minutes {
            get {
                return ResourceManager.GetString("CloudBrowser_FileContextMenu_Lock_For_Minutes", resourceCulture);
            }
        }
        
        public static string CloudBrowser_FileContextMenu_Locked {
            get {
                return ResourceManager.GetString("CloudBrowser_FileContextMenu_Locked", resourceCulture);
            }
        }
        
        public static string CloudBrowser_FileContextMenu_Move {
            get {
                return ResourceManager.GetString("CloudBrowser_FileContextMenu_Move", resourceCulture);
            }
        }
    }
}
