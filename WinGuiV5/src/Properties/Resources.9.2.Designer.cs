namespace WinGuiV5.Properties {
    public partial class Resources {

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

        public static string UnsupportedWindow_MainText1 {
            get {
                return ResourceManager.GetString("UnsupportedWindow_MainText1", resourceCulture);
            }
        }

        public static string UnsupportedWindow_MainText2 {
            get {
                return ResourceManager.GetString("UnsupportedWindow_MainText2", resourceCulture);
            }
        }

        public static string UnsupportedWindow_MainText3 {
            get {
                return ResourceManager.GetString("UnsupportedWindow_MainText3", resourceCulture);
            }
        }

        public static string UnsupportedWindow_MainText4 {
            get {
                return ResourceManager.GetString("UnsupportedWindow_MainText4", resourceCulture);
            }
        }

        public static string UnsupportedWindow_Noservicepack {
            get {
                return ResourceManager.GetString("UnsupportedWindow_Noservicepack", resourceCulture);
            }
        }

        public static string UnsupportedWindow_OsVersionText {
            get {
                return ResourceManager.GetString("UnsupportedWindow_OsVersionText", resourceCulture);
            }
        }

        public static string UnsupportedWindow_SupportText {
            get {
                return ResourceManager.GetString("UnsupportedWindow_SupportText", resourceCulture);
            }
        }

        public static string Update_FailedToUpdate {
            get {
                return ResourceManager.GetString("Update_FailedToUpdate", resourceCulture);
            }
        }

        public static string Update_FailedToUpdateBody {
            get {
                return ResourceManager.GetString("Update_FailedToUpdateBody", resourceCulture);
            }
        }

        public static string Updater_AdminUpdateClientDescription {
            get {
                return ResourceManager.GetString("Updater_AdminUpdateClientDescription", resourceCulture);
            }
        }

        public static string Updater_AdmninUpdateClientHeader {
            get {
                return ResourceManager.GetString("Updater_AdmninUpdateClientHeader", resourceCulture);
            }
        }

        public static string Upload_Header_MultipleItemsToFolder {
            get {
                return ResourceManager.GetString("Upload_Header_MultipleItemsToFolder", resourceCulture);
            }
        }

        public static string Upload_Header_MultipleItemsToTresorRoot {
            get {
                return ResourceManager.GetString("Upload_Header_MultipleItemsToTresorRoot", resourceCulture);
            }
        }

        public static string Upload_Header_OneItemToFolder {
            get {
                return ResourceManager.GetString("Upload_Header_OneItemToFolder", resourceCulture);
            }
        }

        public static string Upload_Header_OneItemToTresorRoot {
            get {
                return ResourceManager.GetString("Upload_Header_OneItemToTresorRoot", resourceCulture);
            }
        }

        public static string UploadConflict_Header_Files {
            get {
                return ResourceManager.GetString("UploadConflict_Header_Files", resourceCulture);
            }
        }

        public static string UploadConflict_Header_FilesAndFolders {
            get {
                return ResourceManager.GetString("UploadConflict_Header_FilesAndFolders", resourceCulture);
            }
        }

        public static string UploadConflict_Header_Folders {
            get {
                return ResourceManager.GetString("UploadConflict_Header_Folders", resourceCulture);
            }
        }

        public static string UploadConflict_Info_FilesAndFolders {
            get {
                return ResourceManager.GetString("UploadConflict_Info_FilesAndFolders", resourceCulture);
            }
        }

        public static string UploadConflict_Info_OnlyFiles {
            get {
                return ResourceManager.GetString("UploadConflict_Info_OnlyFiles", resourceCulture);
            }
        }

        public static string UploadConflict_Info_OnlyFolders {
            get {
                return ResourceManager.GetString("UploadConflict_Info_OnlyFolders", resourceCulture);
            }
        }

        public static string UploadConflict_KeepBothButton {
            get {
                return ResourceManager.GetString("UploadConflict_KeepBothButton", resourceCulture);
            }
        }

        public static string UploadConflict_MergeFoldersButton {
            get {
                return ResourceManager.GetString("UploadConflict_MergeFoldersButton", resourceCulture);
            }
        }

        public static string UploadConflict_Overwrite {
            get {
                return ResourceManager.GetString("UploadConflict_Overwrite", resourceCulture);
            }
        }

        public static string UploadConflict_ResolveConflictsButton {
            get {
                return ResourceManager.GetString("UploadConflict_ResolveConflictsButton", resourceCulture);
            }
        }

        public static string UploadConflict_ResolveReason {
            get {
                return ResourceManager.GetString("UploadConflict_ResolveReason", resourceCulture);
            }
        }

        public static string UploadConflict_ResolveReason_KeepAllFiles {
            get {
                return ResourceManager.GetString("UploadConflict_ResolveReason_KeepAllFiles", resourceCulture);
            }
        }

        public static string UploadConflict_ResolveReason_Merge {
            get {
                return ResourceManager.GetString("UploadConflict_ResolveReason_Merge", resourceCulture);
            }
        }

        public static string UploadConflict_SingleFileExplanation {
            get {
                return ResourceManager.GetString("UploadConflict_SingleFileExplanation", resourceCulture);
            }
        }

        public static string UploadConflict_SkipButton {
            get {
                return ResourceManager.GetString("UploadConflict_SkipButton", resourceCulture);
            }
        }

        public static string Upsell_Description {
            get {
                return ResourceManager.GetString("Upsell_Description", resourceCulture);
            }
        }

        public static string Upsell_UpgradeButton {
            get {
                return ResourceManager.GetString("Upsell_UpgradeButton", resourceCulture);
            }
        }

        public static string Users_CannotDeleteDomainUser {
            get {
                return ResourceManager.GetString("Users_CannotDeleteDomainUser", resourceCulture);
            }
        }

        public static string Users_EmailHeader {
            get {
                return ResourceManager.GetString("Users_EmailHeader", resourceCulture);
            }
        }

        public static string Users_EmptyStateDescription {
            get {
                return ResourceManager.GetString("Users_EmptyStateDescription", resourceCulture);
            }
        }

        public static string Users_EmptyStateHeader {
            get {
                return ResourceManager.GetString("Users_EmptyStateHeader", resourceCulture);
            }
        }

        public static string Users_FailedToRemove {
            get {
                return ResourceManager.GetString("Users_FailedToRemove", resourceCulture);
            }
        }

        public static string Users_HideShared {
            get {
                return ResourceManager.GetString("Users_HideShared", resourceCulture);
            }
        }

        public static string Users_LoadingList {
            get {
                return ResourceManager.GetString("Users_LoadingList", resourceCulture);
            }
        }

        public static string Users_LoadingListFailed {
            get {
                return ResourceManager.GetString("Users_LoadingListFailed", resourceCulture);
            }
        }

        public static string Users_MutualSharingText {
            get {
                return ResourceManager.GetString("Users_MutualSharingText", resourceCulture);
            }
        }

        public static string Users_NameHeader {
            get {
                return ResourceManager.GetString("Users_NameHeader", resourceCulture);
            }
        }

        public static string Users_NoResults1 {
            get {
                return ResourceManager.GetString("Users_NoResults1", resourceCulture);
            }
        }

        public static string Users_NoResults2 {
            get {
                return ResourceManager.GetString("Users_NoResults2", resourceCulture);
            }
        }

        public static string Users_NoSharedTresors {
            get {
                return ResourceManager.GetString("Users_NoSharedTresors", resourceCulture);
            }
        }

        public static string Users_RemoveButton {
            get {
                return ResourceManager.GetString("Users_RemoveButton", resourceCulture);
            }
        }

        public static string Users_RemoveConfirmal {
            get {
                return ResourceManager.GetString("Users_RemoveConfirmal", resourceCulture);
            }
        }

        public static string Users_RemoveContactButton {
            get {
                return ResourceManager.GetString("Users_RemoveContactButton", resourceCulture);
            }
        }

        public static string Users_RemoveContactConfirm {
            get {
                return ResourceManager.GetString("Users_RemoveContactConfirm", resourceCulture);
            }
        }

        public static string Users_RemoveContactConfirmDescription {
            get {
                return ResourceManager.GetString("Users_RemoveContactConfirmDescription", resourceCulture);
            }
        }

        public static string Users_RemoveContactError {
            get {
                return ResourceManager.GetString("Users_RemoveContactError", resourceCulture);
            }
        }

        public static string Users_RemovePendingConfirmal {
            get {
                return ResourceManager.GetString("Users_RemovePendingConfirmal", resourceCulture);
            }
        }

        public static string Users_SearchEmptyState {
            get {
                return ResourceManager.GetString("Users_SearchEmptyState", resourceCulture);
            }
        }

        public static string Users_Selected_EmailPrefix {
            get {
                return ResourceManager.GetString("Users_Selected_EmailPrefix", resourceCulture);
            }
        }

        public static string Users_Selected_GlobalCount {
            get {
                return ResourceManager.GetString("Users_Selected_GlobalCount", resourceCulture);
            }
        }

        public static string Users_Selected_InviteRoleInfo {
            get {
                return ResourceManager.GetString("Users_Selected_InviteRoleInfo", resourceCulture);
            }
        }

        public static string Users_Selected_NamePrefix {
            get {
                return ResourceManager.GetString("Users_Selected_NamePrefix", resourceCulture);
            }
        }

        public static string Users_Selected_SharedTresorsButton {
            get {
                return ResourceManager.GetString("Users_Selected_SharedTresorsButton", resourceCulture);
            }
        }

        public static string Users_SharedTresors {
            get {
                return ResourceManager.GetString("Users_SharedTresors", resourceCulture);
            }
        }

        public static string Users_SharedTresorsHeader {
            get {
                return ResourceManager.GetString("Users_SharedTresorsHeader", resourceCulture);
            }
        }

        public static string Users_SharedUserRole {
            get {
                return ResourceManager.GetString("Users_SharedUserRole", resourceCulture);
            }
        }

        public static string Users_ShowShared {
            get {
                return ResourceManager.GetString("Users_ShowShared", resourceCulture);
            }
        }

        public static string Users_TresorCountHeader {
            get {
                return ResourceManager.GetString("Users_TresorCountHeader", resourceCulture);
            }
        }

        public static string Verification_ConfirmationEmailAssistant {
            get {
                return ResourceManager.GetString("Verification_ConfirmationEmailAssistant", resourceCulture);
            }
        }

        public static string Verification_ConfirmText {
            get {
                return ResourceManager.GetString("Verification_ConfirmText", resourceCulture);
            }
        }

        public static string Verification_ContactSupportEmailSubject {
            get {
                return ResourceManager.GetString("Verification_ContactSupportEmailSubject", resourceCulture);
            }
        }

        public static string Verification_Failed_MainModelInitializationFailed {
            get {
                return ResourceManager.GetString("Verification_Failed_MainModelInitializationFailed", resourceCulture);
            }
        }

        public static string Verification_Failed_VerificationFailed {
            get {
                return ResourceManager.GetString("Verification_Failed_VerificationFailed", resourceCulture);
            }
        }

        public static string Verification_GoBackToRegister1 {
            get {
                return ResourceManager.GetString("Verification_GoBackToRegister1", resourceCulture);
            }
        }

        public static string Verification_GoBackToRegister2 {
            get {
                return ResourceManager.GetString("Verification_GoBackToRegister2", resourceCulture);
            }
        }

        public static string Verification_HavingTrouble {
            get {
                return ResourceManager.GetString("Verification_HavingTrouble", resourceCulture);
            }
        }

        public static string Verification_Header {
            get {
                return ResourceManager.GetString("Verification_Header", resourceCulture);
            }
        }

        public static string Verification_LoginFailedAfterVerification {
            get {
                return ResourceManager.GetString("Verification_LoginFailedAfterVerification", resourceCulture);
            }
        }

        public static string Verification_Success {
            get {
                return ResourceManager.GetString("Verification_Success", resourceCulture);
            }
        }

        public static string Verification_Success_Text1 {
            get {
                return ResourceManager.GetString("Verification_Success_Text1", resourceCulture);
            }
        }

        public static string Verification_Success_Text2 {
            get {
                return ResourceManager.GetString("Verification_Success_Text2", resourceCulture);
            }
        }

        public static string Verification_Success_Text3 {
            get {
                return ResourceManager.GetString("Verification_Success_Text3", resourceCulture);
            }
        }

        public static string Verification_Success_Text4 {
            get {
                return ResourceManager.GetString("Verification_Success_Text4", resourceCulture);
            }
        }

        public static string Verification_Successful {
            get {
                return ResourceManager.GetString("Verification_Successful", resourceCulture);
            }
        }

        public static string Verification_Troubleshoot_CheckSpam {
            get {
                return ResourceManager.GetString("Verification_Troubleshoot_CheckSpam", resourceCulture);
            }
        }

        public static string Verification_Troubleshoot_ContactSupport1 {
            get {
                return ResourceManager.GetString("Verification_Troubleshoot_ContactSupport1", resourceCulture);
            }
        }

        public static string Verification_Troubleshoot_ContactSupport2 {
            get {
                return ResourceManager.GetString("Verification_Troubleshoot_ContactSupport2", resourceCulture);
            }
        }

        public static string Verification_Troubleshoot_ResendEmail {
            get {
                return ResourceManager.GetString("Verification_Troubleshoot_ResendEmail", resourceCulture);
            }
        }

        public static string Verification_Troubleshoot_ResendingEmail {
            get {
                return ResourceManager.GetString("Verification_Troubleshoot_ResendingEmail", resourceCulture);
            }
        }

        public static string Verification_Troubleshoot_ResentEmail {
            get {
                return ResourceManager.GetString("Verification_Troubleshoot_ResentEmail", resourceCulture);
            }
        }

        public static string Verification_Verify_Text1 {
            get {
                return ResourceManager.GetString("Verification_Verify_Text1", resourceCulture);
            }
        }

        public static string Verification_Verify_Text2 {
            get {
                return ResourceManager.GetString("Verification_Verify_Text2", resourceCulture);
            }
        }

        public static string Verification_Verify_Text3 {
            get {
                return ResourceManager.GetString("Verification_Verify_Text3", resourceCulture);
            }
        }

        public static string Verification_Verify_Text4 {
            get {
                return ResourceManager.GetString("Verification_Verify_Text4", resourceCulture);
            }
        }

        public static string VersionActivity_DownloadFailed {
            get {
                return ResourceManager.GetString("VersionActivity_DownloadFailed", resourceCulture);
            }
        }

        public static string VersionActivity_DownloadFailedNetwork {
            get {
                return ResourceManager.GetString("VersionActivity_DownloadFailedNetwork", resourceCulture);
            }
        }

        public static string VersionActivity_FailedToGetFile {
            get {
                return ResourceManager.GetString("VersionActivity_FailedToGetFile", resourceCulture);
            }
        }

        public static string WebDav_CancellingDialogMessage {
            get {
                return ResourceManager.GetString("WebDav_CancellingDialogMessage", resourceCulture);
            }
        }

        public static string WebDav_DnsHijackWarningContent {
            get {
                return ResourceManager.GetString("WebDav_DnsHijackWarningContent", resourceCulture);
            }
        }

        public static string WebDav_DnsHijackWarningTitle {
            get {
                return ResourceManager.GetString("WebDav_DnsHijackWarningTitle", resourceCulture);
            }
        }

        public static string WebDav_DriveIssue {
            get {
                return ResourceManager.GetString("WebDav_DriveIssue", resourceCulture);
            }
        }

        public static string WebDav_DriveIssueResolve {
            get {
                return ResourceManager.GetString("WebDav_DriveIssueResolve", resourceCulture);
            }
        }

        public static string WebDav_EnableThumbnailsNetwork {
            get {
                return ResourceManager.GetString("WebDav_EnableThumbnailsNetwork", resourceCulture);
            }
        }

        public static string WebDav_FileSizeLimitBody {
            get {
                return ResourceManager.GetString("WebDav_FileSizeLimitBody", resourceCulture);
            }
        }

        public static string WebDAV_FileSizeLimitDropBody {
            get {
                return ResourceManager.GetString("WebDAV_FileSizeLimitDropBody", resourceCulture);
            }
        }

        public static string WebDAV_FileSizeLimitHeader {
            get {
                return ResourceManager.GetString("WebDAV_FileSizeLimitHeader", resourceCulture);
            }
        }

        public static string WebDAV_FileSizeLimitModifiedBody {
            get {
                return ResourceManager.GetString("WebDAV_FileSizeLimitModifiedBody", resourceCulture);
            }
        }

        public static string WebDav_FileSizeLimitModifiedHeader {
            get {
                return ResourceManager.GetString("WebDav_FileSizeLimitModifiedHeader", resourceCulture);
            }
        }

        public static string WebDav_FileSizeLimitModifyFailedBody {
            get {
                return ResourceManager.GetString("WebDav_FileSizeLimitModifyFailedBody", resourceCulture);
            }
        }

        public static string WebDav_FileSizeLimitModifyFailedHeader {
            get {
                return ResourceManager.GetString("WebDav_FileSizeLimitModifyFailedHeader", resourceCulture);
            }
        }

        public static string WebDav_FileSizeLimitSolvableBody {
            get {
                return ResourceManager.GetString("WebDav_FileSizeLimitSolvableBody", resourceCulture);
            }
        }

        public static string WebDav_Issues_Header {
            get {
                return ResourceManager.GetString("WebDav_Issues_Header", resourceCulture);
            }
        }

        public static string WebDav_Issues_HostResolutionProblem {
            get {
                return ResourceManager.GetString("WebDav_Issues_HostResolutionProblem", resourceCulture);
            }
        }

        public static string WebDav_Issues_WebClientNotInstalled {
            get {
                return ResourceManager.GetString("WebDav_Issues_WebClientNotInstalled", resourceCulture);
            }
        }

        public static string WebDav_Issues_WebClientNotRunning {
            get {
                return ResourceManager.GetString("WebDav_Issues_WebClientNotRunning", resourceCulture);
            }
        }

        public static string WebDav_OpeningFolder {
            get {
                return ResourceManager.GetString("WebDav_OpeningFolder", resourceCulture);
            }
        }
    }
}
