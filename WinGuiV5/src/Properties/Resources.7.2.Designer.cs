namespace WinGuiV5.Properties {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    public partial class Resources {

        public static string RecentItem_PermanentlyDeleted {
            get {
                return ResourceManager.GetString("RecentItem_PermanentlyDeleted", resourceCulture);
            }
        }
        
        public static string RecentItem_PermanentlyDeleted_You {
            get {
                return ResourceManager.GetString("RecentItem_PermanentlyDeleted_You", resourceCulture);
            }
        }
        
        public static string RecentItem_Rename {
            get {
                return ResourceManager.GetString("RecentItem_Rename", resourceCulture);
            }
        }
        
        public static string RecentItem_Rename_You {
            get {
                return ResourceManager.GetString("RecentItem_Rename_You", resourceCulture);
            }
        }
        
        public static string RecentItem_Restore {
            get {
                return ResourceManager.GetString("RecentItem_Restore", resourceCulture);
            }
        }
        
        public static string RecentItem_Restore_You {
            get {
                return ResourceManager.GetString("RecentItem_Restore_You", resourceCulture);
            }
        }
        
        public static string RecentItem_RestoreFromTrash {
            get {
                return ResourceManager.GetString("RecentItem_RestoreFromTrash", resourceCulture);
            }
        }
        
        public static string RecentItem_ThisFileIsNotSharedYet {
            get {
                return ResourceManager.GetString("RecentItem_ThisFileIsNotSharedYet", resourceCulture);
            }
        }
        
        public static string RecentItem_UnknownItem {
            get {
                return ResourceManager.GetString("RecentItem_UnknownItem", resourceCulture);
            }
        }
        
        public static string RecentlyChanged_Changed {
            get {
                return ResourceManager.GetString("RecentlyChanged_Changed", resourceCulture);
            }
        }
        
        public static string RecentlyChanged_Days {
            get {
                return ResourceManager.GetString("RecentlyChanged_Days", resourceCulture);
            }
        }
        
        public static string RecentlyChanged_Downloaded {
            get {
                return ResourceManager.GetString("RecentlyChanged_Downloaded", resourceCulture);
            }
        }
        
        public static string RecentlyChanged_Hours {
            get {
                return ResourceManager.GetString("RecentlyChanged_Hours", resourceCulture);
            }
        }
        
        public static string RecentlyChanged_Minutes {
            get {
                return ResourceManager.GetString("RecentlyChanged_Minutes", resourceCulture);
            }
        }
        
        public static string RecentlyChanged_Months {
            get {
                return ResourceManager.GetString("RecentlyChanged_Months", resourceCulture);
            }
        }
        
        public static string RecentlyChanged_NowOrLater {
            get {
                return ResourceManager.GetString("RecentlyChanged_NowOrLater", resourceCulture);
            }
        }
        
        public static string RecentlyChanged_RemovedFromCloud {
            get {
                return ResourceManager.GetString("RecentlyChanged_RemovedFromCloud", resourceCulture);
            }
        }
        
        public static string RecentlyChanged_RemovedLocally {
            get {
                return ResourceManager.GetString("RecentlyChanged_RemovedLocally", resourceCulture);
            }
        }
        
        public static string RecentlyChanged_Seconds {
            get {
                return ResourceManager.GetString("RecentlyChanged_Seconds", resourceCulture);
            }
        }
        
        public static string RecentlyChanged_Updated {
            get {
                return ResourceManager.GetString("RecentlyChanged_Updated", resourceCulture);
            }
        }
        
        public static string RecentlyChanged_Uploaded {
            get {
                return ResourceManager.GetString("RecentlyChanged_Uploaded", resourceCulture);
            }
        }
        
        public static string RecentlyChanged_Yesterday {
            get {
                return ResourceManager.GetString("RecentlyChanged_Yesterday", resourceCulture);
            }
        }
        
        public static string Recents_ActivityFilter_AllActivity {
            get {
                return ResourceManager.GetString("Recents_ActivityFilter_AllActivity", resourceCulture);
            }
        }
        
        public static string Recents_ActivityFilter_Copy {
            get {
                return ResourceManager.GetString("Recents_ActivityFilter_Copy", resourceCulture);
            }
        }
        
        public static string Recents_ActivityFilter_Create {
            get {
                return ResourceManager.GetString("Recents_ActivityFilter_Create", resourceCulture);
            }
        }
        
        public static string Recents_ActivityFilter_Delete {
            get {
                return ResourceManager.GetString("Recents_ActivityFilter_Delete", resourceCulture);
            }
        }
        
        public static string Recents_ActivityFilter_Edit {
            get {
                return ResourceManager.GetString("Recents_ActivityFilter_Edit", resourceCulture);
            }
        }
        
        public static string Recents_ActivityFilter_Move {
            get {
                return ResourceManager.GetString("Recents_ActivityFilter_Move", resourceCulture);
            }
        }
        
        public static string Recents_ActivityFilter_MoveToTrash {
            get {
                return ResourceManager.GetString("Recents_ActivityFilter_MoveToTrash", resourceCulture);
            }
        }
        
        public static string Recents_ActivityFilter_OnlyOneActivity {
            get {
                return ResourceManager.GetString("Recents_ActivityFilter_OnlyOneActivity", resourceCulture);
            }
        }
        
        public static string Recents_ActivityFilter_Rename {
            get {
                return ResourceManager.GetString("Recents_ActivityFilter_Rename", resourceCulture);
            }
        }
        
        public static string Recents_ActivityFilter_Restore {
            get {
                return ResourceManager.GetString("Recents_ActivityFilter_Restore", resourceCulture);
            }
        }
        
        public static string Recents_ActivityFilter_SomeActivity {
            get {
                return ResourceManager.GetString("Recents_ActivityFilter_SomeActivity", resourceCulture);
            }
        }
        
        public static string Recents_EmptySelectFieldDescription {
            get {
                return ResourceManager.GetString("Recents_EmptySelectFieldDescription", resourceCulture);
            }
        }
        
        public static string Recents_EmptyStateButton {
            get {
                return ResourceManager.GetString("Recents_EmptyStateButton", resourceCulture);
            }
        }
        
        public static string Recents_EmptyStateDescription {
            get {
                return ResourceManager.GetString("Recents_EmptyStateDescription", resourceCulture);
            }
        }
        
        public static string Recents_EmptyStateHeader {
            get {
                return ResourceManager.GetString("Recents_EmptyStateHeader", resourceCulture);
            }
        }
        
        public static string Recents_Filter_My {
            get {
                return ResourceManager.GetString("Recents_Filter_My", resourceCulture);
            }
        }
        
        public static string Recents_Filter_Pinned {
            get {
                return ResourceManager.GetString("Recents_Filter_Pinned", resourceCulture);
            }
        }
        
        public static string Recents_Filter_Shared {
            get {
                return ResourceManager.GetString("Recents_Filter_Shared", resourceCulture);
            }
        }
        
        public static string Recents_Filter_Synced {
            get {
                return ResourceManager.GetString("Recents_Filter_Synced", resourceCulture);
            }
        }
        
        public static string Recents_Global_FilesAdded {
            get {
                return ResourceManager.GetString("Recents_Global_FilesAdded", resourceCulture);
            }
        }
        
        public static string Recents_Global_FilesCopied {
            get {
                return ResourceManager.GetString("Recents_Global_FilesCopied", resourceCulture);
            }
        }
        
        public static string Recents_Global_FilesEdited {
            get {
                return ResourceManager.GetString("Recents_Global_FilesEdited", resourceCulture);
            }
        }
        
        public static string Recents_Global_FilesMoved {
            get {
                return ResourceManager.GetString("Recents_Global_FilesMoved", resourceCulture);
            }
        }
        
        public static string Recents_Global_FilesRemoved {
            get {
                return ResourceManager.GetString("Recents_Global_FilesRemoved", resourceCulture);
            }
        }
        
        public static string Recents_Global_FilesRenamed {
            get {
                return ResourceManager.GetString("Recents_Global_FilesRenamed", resourceCulture);
            }
        }
        
        public static string Recents_Global_OperationCount {
            get {
                return ResourceManager.GetString("Recents_Global_OperationCount", resourceCulture);
            }
        }
        
        public static string Recents_JustNowHeader {
            get {
                return ResourceManager.GetString("Recents_JustNowHeader", resourceCulture);
            }
        }
        
        public static string Recents_LastMonthHeader {
            get {
                return ResourceManager.GetString("Recents_LastMonthHeader", resourceCulture);
            }
        }
        
        public static string Recents_Loading {
            get {
                return ResourceManager.GetString("Recents_Loading", resourceCulture);
            }
        }
        
        public static string Recents_NoActivity {
            get {
                return ResourceManager.GetString("Recents_NoActivity", resourceCulture);
            }
        }
        
        public static string Recents_OlderHeader {
            get {
                return ResourceManager.GetString("Recents_OlderHeader", resourceCulture);
            }
        }
        
        public static string Recents_SelectAllNone {
            get {
                return ResourceManager.GetString("Recents_SelectAllNone", resourceCulture);
            }
        }
        
        public static string Recents_Selected_CreateLink {
            get {
                return ResourceManager.GetString("Recents_Selected_CreateLink", resourceCulture);
            }
        }
        
        public static string Recents_Selected_ModifierInfo {
            get {
                return ResourceManager.GetString("Recents_Selected_ModifierInfo", resourceCulture);
            }
        }
        
        public static string Recents_Selected_ModifyInfo {
            get {
                return ResourceManager.GetString("Recents_Selected_ModifyInfo", resourceCulture);
            }
        }
        
        public static string Recents_Selected_OpenLocation {
            get {
                return ResourceManager.GetString("Recents_Selected_OpenLocation", resourceCulture);
            }
        }
        
        public static string Recents_Selected_PathInfo {
            get {
                return ResourceManager.GetString("Recents_Selected_PathInfo", resourceCulture);
            }
        }
        
        public static string Recents_Selected_SizeInfo {
            get {
                return ResourceManager.GetString("Recents_Selected_SizeInfo", resourceCulture);
            }
        }
        
        public static string Recents_Selected_SyncPathInfo {
            get {
                return ResourceManager.GetString("Recents_Selected_SyncPathInfo", resourceCulture);
            }
        }
        
        public static string Recents_Selected_TresorInfo {
            get {
                return ResourceManager.GetString("Recents_Selected_TresorInfo", resourceCulture);
            }
        }
        
        public static string Recents_TabHeader {
            get {
                return ResourceManager.GetString("Recents_TabHeader", resourceCulture);
            }
        }
        
        public static string Recents_ThisMonthHeader {
            get {
                return ResourceManager.GetString("Recents_ThisMonthHeader", resourceCulture);
            }
        }
        
        public static string Recents_ThisWeekHeader {
            get {
                return ResourceManager.GetString("Recents_ThisWeekHeader", resourceCulture);
            }
        }
        
        public static string Recents_TodayHeader {
            get {
                return ResourceManager.GetString("Recents_TodayHeader", resourceCulture);
            }
        }
        
        public static string RecentsFilter_AllTresorsActive {
            get {
                return ResourceManager.GetString("RecentsFilter_AllTresorsActive", resourceCulture);
            }
        }
        
        public static string RecentsFilter_ClosingFilterPopupWithoutDone {
            get {
                return ResourceManager.GetString("RecentsFilter_ClosingFilterPopupWithoutDone", resourceCulture);
            }
        }
        
        public static string RecentsFilter_MoreTresorsFiltered {
            get {
                return ResourceManager.GetString("RecentsFilter_MoreTresorsFiltered", resourceCulture);
            }
        }
        
        public static string Registration_AlreadyRegistered {
            get {
                return ResourceManager.GetString("Registration_AlreadyRegistered", resourceCulture);
            }
        }
        
        public static string Registration_CapsLockField {
            get {
                return ResourceManager.GetString("Registration_CapsLockField", resourceCulture);
            }
        }
        
        public static string Registration_ConfirmPassword {
            get {
                return ResourceManager.GetString("Registration_ConfirmPassword", resourceCulture);
            }
        }
        
        public static string Registration_ConfirmPasswordPreText {
            get {
                return ResourceManager.GetString("Registration_ConfirmPasswordPreText", resourceCulture);
            }
        }
        
        public static string Registration_DeleteAccount_ConformMessage {
            get {
                return ResourceManager.GetString("Registration_DeleteAccount_ConformMessage", resourceCulture);
            }
        }
        
        public static string Registration_DeleteAccount_FailedToSendMail {
            get {
                return ResourceManager.GetString("Registration_DeleteAccount_FailedToSendMail", resourceCulture);
            }
        }
        
        public static string Registration_DeleteAccount_Line1 {
            get {
                return ResourceManager.GetString("Registration_DeleteAccount_Line1", resourceCulture);
            }
        }
        
        public static string Registration_DeleteAccount_Line2 {
            get {
                return ResourceManager.GetString("Registration_DeleteAccount_Line2", resourceCulture);
            }
        }
        
        public static string Registration_DeleteAccount_Link {
            get {
                return ResourceManager.GetString("Registration_DeleteAccount_Link", resourceCulture);
            }
        }
        
        public static string Registration_EmailDescription {
            get {
                return ResourceManager.GetString("Registration_EmailDescription", resourceCulture);
            }
        }
        
        public static string Registration_EmailPreText {
            get {
                return ResourceManager.GetString("Registration_EmailPreText", resourceCulture);
            }
        }
        
        public static string Registration_Error_EmailNotSet {
            get {
                return ResourceManager.GetString("Registration_Error_EmailNotSet", resourceCulture);
            }
        }
        
        public static string Registration_Error_MissingFirstOrLastName {
            get {
                return ResourceManager.GetString("Registration_Error_MissingFirstOrLastName", resourceCulture);
            }
        }
        
        public static string Registration_Error_PasswordsDiffer {
            get {
                return ResourceManager.GetString("Registration_Error_PasswordsDiffer", resourceCulture);
            }
        }
        
        public static string Registration_Failed_LoginNetworkError {
            get {
                return ResourceManager.GetString("Registration_Failed_LoginNetworkError", resourceCulture);
            }
        }
        
        public static string Registration_Failed_LoginUnknownError {
            get {
                return ResourceManager.GetString("Registration_Failed_LoginUnknownError", resourceCulture);
            }
        }
        
        public static string Registration_Failed_NetworkProxy {
            get {
                return ResourceManager.GetString("Registration_Failed_NetworkProxy", resourceCulture);
            }
        }
        
        public static string Registration_Failed_UnknownError {
            get {
                return ResourceManager.GetString("Registration_Failed_UnknownError", resourceCulture);
            }
        }
        
        public static string Registration_FirstName {
            get {
                return ResourceManager.GetString("Registration_FirstName", resourceCulture);
            }
        }
        
        public static string Registration_FirstNamePreText {
            get {
                return ResourceManager.GetString("Registration_FirstNamePreText", resourceCulture);
            }
        }
        
        public static string Registration_GoToLogin {
            get {
                return ResourceManager.GetString("Registration_GoToLogin", resourceCulture);
            }
        }
        
        public static string Registration_LastName {
            get {
                return ResourceManager.GetString("Registration_LastName", resourceCulture);
            }
        }
        
        public static string Registration_LastNamePreText {
            get {
                return ResourceManager.GetString("Registration_LastNamePreText", resourceCulture);
            }
        }
        
        public static string Registration_PasswordDoesNotMatch {
            get {
                return ResourceManager.GetString("Registration_PasswordDoesNotMatch", resourceCulture);
            }
        }
        
        public static string Registration_PasswordFieldIsEmpty {
            get {
                return ResourceManager.GetString("Registration_PasswordFieldIsEmpty", resourceCulture);
            }
        }
        
        public static string Registration_PasswordPreText {
            get {
                return ResourceManager.GetString("Registration_PasswordPreText", resourceCulture);
            }
        }
        
        public static string Registration_PasswordValidation_Bruteforce {
            get {
                return ResourceManager.GetString("Registration_PasswordValidation_Bruteforce", resourceCulture);
            }
        }
        
        public static string Registration_PasswordValidation_Date {
            get {
                return ResourceManager.GetString("Registration_PasswordValidation_Date", resourceCulture);
            }
        }
        
        public static string Registration_PasswordValidation_Dictionary {
            get {
                return ResourceManager.GetString("Registration_PasswordValidation_Dictionary", resourceCulture);
            }
        }
        
        public static string Registration_PasswordValidation_Digits {
            get {
                return ResourceManager.GetString("Registration_PasswordValidation_Digits", resourceCulture);
            }
        }
        
        public static string Registration_PasswordValidation_DoesNotMatch {
            get {
                return ResourceManager.GetString("Registration_PasswordValidation_DoesNotMatch", resourceCulture);
            }
        }
        
        public static string Registration_PasswordValidation_Fair {
            get {
                return ResourceManager.GetString("Registration_PasswordValidation_Fair", resourceCulture);
            }
        }
        
        public static string Registration_PasswordValidation_Good {
            get {
                return ResourceManager.GetString("Registration_PasswordValidation_Good", resourceCulture);
            }
        }
        
        public static string Registration_PasswordValidation_Great {
            get {
                return ResourceManager.GetString("Registration_PasswordValidation_Great", resourceCulture);
            }
        }
        
        public static string Registration_PasswordValidation_IllegalChars {
            get {
                return ResourceManager.GetString("Registration_PasswordValidation_IllegalChars", resourceCulture);
            }
        }
        
        public static string Registration_PasswordValidation_Invalid {
            get {
                return ResourceManager.GetString("Registration_PasswordValidation_Invalid", resourceCulture);
            }
        }
        
        public static string Registration_PasswordValidation_Leet {
            get {
                return ResourceManager.GetString("Registration_PasswordValidation_Leet", resourceCulture);
            }
        }
        
        public static string Registration_PasswordValidation_LowercaseChars {
            get {
                return ResourceManager.GetString("Registration_PasswordValidation_LowercaseChars", resourceCulture);
            }
        }
        
        public static string Registration_PasswordValidation_Match {
            get {
                return ResourceManager.GetString("Registration_PasswordValidation_Match", resourceCulture);
            }
        }
        
        public static string Registration_PasswordValidation_MinChars {
            get {
                return ResourceManager.GetString("Registration_PasswordValidation_MinChars", resourceCulture);
            }
        }
        
        public static string Registration_PasswordValidation_Numbers {
            get {
                return ResourceManager.GetString("Registration_PasswordValidation_Numbers", resourceCulture);
            }
        }
        
        public static string Registration_PasswordValidation_Numbers_Short {
            get {
                return ResourceManager.GetString("Registration_PasswordValidation_Numbers_Short", resourceCulture);
            }
        }
        
        public static string Registration_PasswordValidation_RegistrationFailedWeakPassword {
            get {
                return ResourceManager.GetString("Registration_PasswordValidation_RegistrationFailedWeakPassword", resourceCulture);
            }
        }
        
        public static string Registration_PasswordValidation_Repeat {
            get {
                return ResourceManager.GetString("Registration_PasswordValidation_Repeat", resourceCulture);
            }
        }
        
        public static string Registration_PasswordValidation_Sequence {
            get {
                return ResourceManager.GetString("Registration_PasswordValidation_Sequence", resourceCulture);
            }
        }
        
        public static string Registration_PasswordValidation_Spatial {
            get {
                return ResourceManager.GetString("Registration_PasswordValidation_Spatial", resourceCulture);
            }
        }
        
        public static string Registration_PasswordValidation_UppercaseChars {
            get {
                return ResourceManager.GetString("Registration_PasswordValidation_UppercaseChars", resourceCulture);
            }
        }
        
        public static string Registration_PasswordValidation_UppercaseChars_Short {
            get {
                return ResourceManager.GetString("Registration_PasswordValidation_UppercaseChars_Short", resourceCulture);
            }
        }
        
        public static string Registration_PasswordValidation_Weak {
            get {
                return ResourceManager.GetString("Registration_PasswordValidation_Weak", resourceCulture);
            }
        }
        
        public static string Registration_PasswordValidation_Year {
            get {
                return ResourceManager.GetString("Registration_PasswordValidation_Year", resourceCulture);
            }
        }
        
        public static string Registration_PasswordValidatorCharacterMinimum {
            get {
                return ResourceManager.GetString("Registration_PasswordValidatorCharacterMinimum", resourceCulture);
            }
        }
        
        public static string Registration_PasswordValidatorHeader {
            get {
                return ResourceManager.GetString("Registration_PasswordValidatorHeader", resourceCulture);
            }
        }
        
        public static string Registration_PrivacyPolicy {
            get {
                return ResourceManager.GetString("Registration_PrivacyPolicy", resourceCulture);
            }
        }
        
        public static string Registration_RememberPassword_Header {
            get {
                return ResourceManager.GetString("Registration_RememberPassword_Header", resourceCulture);
            }
        }
        
        public static string Registration_RememberPassword_Text {
            get {
                return ResourceManager.GetString("Registration_RememberPassword_Text", resourceCulture);
            }
        }
        
        public static string Registration_SigningUp {
            get {
                return ResourceManager.GetString("Registration_SigningUp", resourceCulture);
            }
        }
        
        public static string Registration_SignUp {
            get {
                return ResourceManager.GetString("Registration_SignUp", resourceCulture);
            }
        }
        
        public static string Registration_SignUpAgree1 {
            get {
                return ResourceManager.GetString("Registration_SignUpAgree1", resourceCulture);
            }
        }
        
        public static string Registration_SignUpAgree2 {
            get {
                return ResourceManager.GetString("Registration_SignUpAgree2", resourceCulture);
            }
        }
        
        public static string Registration_SignUpAgree3 {
            get {
                return ResourceManager.GetString("Registration_SignUpAgree3", resourceCulture);
            }
        }
        
        public static string Registration_TermsOfUse {
            get {
                return ResourceManager.GetString("Registration_TermsOfUse", resourceCulture);
            }
        }
        
        public static string Registration_TimeError_Header {
            get {
                return ResourceManager.GetString("Registration_TimeError_Header", resourceCulture);
            }
        }
        
        public static string Registration_WindowHeadText {
            get {
                return ResourceManager.GetString("Registration_WindowHeadText", resourceCulture);
            }
        }
        
        public static string Registration_WrongEmailFormat_Reenter {
            get {
                return ResourceManager.GetString("Registration_WrongEmailFormat_Reenter", resourceCulture);
            }
        }
        
        public static string Registration_WrongReferralCode_Header {
            get {
                return ResourceManager.GetString("Registration_WrongReferralCode_Header", resourceCulture);
            }
        }
        
        public static string Registration_WrongReferralCode_Line1 {
            get {
                return ResourceManager.GetString("Registration_WrongReferralCode_Line1", resourceCulture);
            }
        }
        
        public static string Registration_WrongReferralCode_Line2 {
            get {
                return ResourceManager.GetString("Registration_WrongReferralCode_Line2", resourceCulture);
            }
        }
        
        public static string RemoveDrm_NotInstalled {
            get {
                return ResourceManager.GetString("RemoveDrm_NotInstalled", resourceCulture);
            }
        }
        
        public static string RemoveExpiredLink_ContinueToRemove {
            get {
                return ResourceManager.GetString("RemoveExpiredLink_ContinueToRemove", resourceCulture);
            }
        }
        
        public static string RemoveExpiredLink_FileHeader {
            get {
                return ResourceManager.GetString("RemoveExpiredLink_FileHeader", resourceCulture);
            }
        }
        
        public static string RemoveExpiredLink_FileHeaderProgress {
            get {
                return ResourceManager.GetString("RemoveExpiredLink_FileHeaderProgress", resourceCulture);
            }
        }
        
        public static string RemoveExpiredLink_FolderHeader {
            get {
                return ResourceManager.GetString("RemoveExpiredLink_FolderHeader", resourceCulture);
            }
        }
        
        public static string RemoveExpiredLink_FolderHeaderProgress {
            get {
                return ResourceManager.GetString("RemoveExpiredLink_FolderHeaderProgress", resourceCulture);
            }
        }
        
        public static string RemoveExpiredLink_Remove_FileHeader {
            get {
                return ResourceManager.GetString("RemoveExpiredLink_Remove_FileHeader", resourceCulture);
            }
        }
        
        public static string RemoveExpiredLink_Remove_FolderHeader {
            get {
                return ResourceManager.GetString("RemoveExpiredLink_Remove_FolderHeader", resourceCulture);
            }
        }
        
        public static string RemoveExpiredLink_Remove_TresorHeader {
            get {
                return ResourceManager.GetString("RemoveExpiredLink_Remove_TresorHeader", resourceCulture);
            }
        }
        
        public static string RemoveExpiredLink_Single_Warning {
            get {
                return ResourceManager.GetString("RemoveExpiredLink_Single_Warning", resourceCulture);
            }
        }
        
        public static string RemoveExpiredLink_TresorHeader {
            get {
                return ResourceManager.GetString("RemoveExpiredLink_TresorHeader", resourceCulture);
            }
        }
        
        public static string RemoveExpiredLink_TresorHeaderProgress {
            get {
                return ResourceManager.GetString("RemoveExpiredLink_TresorHeaderProgress", resourceCulture);
            }
        }
        
        public static string RemoveExpiredLink_Warning {
            get {
                return ResourceManager.GetString("RemoveExpiredLink_Warning", resourceCulture);
            }
        }
        
        public static string RemoveExpiredLinks_BaseTitle {
            get {
                return ResourceManager.GetString("RemoveExpiredLinks_BaseTitle", resourceCulture);
            }
        }
        
        public static string RemoveExpiredLinks_CanceledToast {
            get {
                return ResourceManager.GetString("RemoveExpiredLinks_CanceledToast", resourceCulture);
            }
        }
        
        public static string RemoveExpiredLinks_CanceledToast_ZeroDone {
            get {
                return ResourceManager.GetString("RemoveExpiredLinks_CanceledToast_ZeroDone", resourceCulture);
            }
        }
        
        public static string RemoveExpiredLinks_Progress {
            get {
                return ResourceManager.GetString("RemoveExpiredLinks_Progress", resourceCulture);
            }
        }
        
        public static string RemoveExpiredLinks_ProgressTitle {
            get {
                return ResourceManager.GetString("RemoveExpiredLinks_ProgressTitle", resourceCulture);
            }
        }
        
        public static string RemoveExpiredLinks_ToastSuccess {
            get {
                return ResourceManager.GetString("RemoveExpiredLinks_ToastSuccess", resourceCulture);
            }
        }
        
        public static string RemoveExpiredLinks_Warning {
            get {
                return ResourceManager.GetString("RemoveExpiredLinks_Warning", resourceCulture);
            }
        }
        
        public static string RemoveExpiredLinks_WarningDescription {
            get {
                return ResourceManager.GetString("RemoveExpiredLinks_WarningDescription", resourceCulture);
            }
        }
        
        public static string RenameTresor_ForAllUsers {
            get {
                return ResourceManager.GetString("RenameTresor_ForAllUsers", resourceCulture);
            }
        }
        
        public static string RenameTresor_Header_Part1 {
            get {
                return ResourceManager.GetString("RenameTresor_Header_Part1", resourceCulture);
            }
        }
        
        public static string RenameTresor_Header_Part2 {
            get {
                return ResourceManager.GetString("RenameTresor_Header_Part2", resourceCulture);
            }
        }
        
        public static string RenameTresor_Title {
            get {
                return ResourceManager.GetString("RenameTresor_Title", resourceCulture);
            }
        }
        
        public static string ResolveInvalidNames_AutoCorrected {
            get {
                return ResourceManager.GetString("ResolveInvalidNames_AutoCorrected", resourceCulture);
            }
        }
        
        public static string ResolveInvalidNames_AutoRenameAll {
            get {
                return ResourceManager.GetString("ResolveInvalidNames_AutoRenameAll", resourceCulture);
            }
        }
        
        public static string ResolveInvalidNames_ConfirmDescription {
            get {
                return ResourceManager.GetString("ResolveInvalidNames_ConfirmDescription", resourceCulture);
            }
        }
        
        public static string ResolveInvalidNames_ConfirmHeader {
            get {
                return ResourceManager.GetString("ResolveInvalidNames_ConfirmHeader", resourceCulture);
            }
        }
        
        public static string ResolveInvalidNames_ConfirmWarning {
            get {
                return ResourceManager.GetString("ResolveInvalidNames_ConfirmWarning", resourceCulture);
            }
        }
        
        public static string ResolveInvalidNames_EnterNewName {
            get {
                return ResourceManager.GetString("ResolveInvalidNames_EnterNewName", resourceCulture);
            }
        }
        
        public static string ResolveInvalidNames_FailedToRenameMoreItems {
            get {
                return ResourceManager.GetString("ResolveInvalidNames_FailedToRenameMoreItems", resourceCulture);
            }
        }
        
        public static string ResolveInvalidNames_FailedToRenameSingle {
            get {
                return ResourceManager.GetString("ResolveInvalidNames_FailedToRenameSingle", resourceCulture);
            }
        }
        
        public static string ResolveInvalidNames_HideProgress {
            get {
                return ResourceManager.GetString("ResolveInvalidNames_HideProgress", resourceCulture);
            }
        }
        
        public static string ResolveInvalidNames_Interrupted {
            get {
                return ResourceManager.GetString("ResolveInvalidNames_Interrupted", resourceCulture);
            }
        }
        
        public static string ResolveInvalidNames_InvalidCharacter {
            get {
                return ResourceManager.GetString("ResolveInvalidNames_InvalidCharacter", resourceCulture);
            }
        }
        
        public static string ResolveInvalidNames_InvalidEnding {
            get {
                return ResourceManager.GetString("ResolveInvalidNames_InvalidEnding", resourceCulture);
            }
        }
        
        public static string ResolveInvalidNames_ListHeader_InvalidName {
            get {
                return ResourceManager.GetString("ResolveInvalidNames_ListHeader_InvalidName", resourceCulture);
            }
        }
        
        public static string ResolveInvalidNames_ListHeader_SuggestedValidName {
            get {
                return ResourceManager.GetString("ResolveInvalidNames_ListHeader_SuggestedValidName", resourceCulture);
            }
        }
        
        public static string ResolveInvalidNames_MultiItemsDescription {
            get {
                return ResourceManager.GetString("ResolveInvalidNames_MultiItemsDescription", resourceCulture);
            }
        }
        
        public static string ResolveInvalidNames_MultiItemsHeader {
            get {
                return ResourceManager.GetString("ResolveInvalidNames_MultiItemsHeader", resourceCulture);
            }
        }
        
        public static string ResolveInvalidNames_NewNameIsInvalid {
            get {
                return ResourceManager.GetString("ResolveInvalidNames_NewNameIsInvalid", resourceCulture);
            }
        }
        
        public static string ResolveInvalidNames_ProgressHeader {
            get {
                return ResourceManager.GetString("ResolveInvalidNames_ProgressHeader", resourceCulture);
            }
        }
        
        public static string ResolveInvalidNames_ProgressStatus {
            get {
                return ResourceManager.GetString("ResolveInvalidNames_ProgressStatus", resourceCulture);
            }
        }
        
        public static string ResolveInvalidNames_Rename {
            get {
                return ResourceManager.GetString("ResolveInvalidNames_Rename", resourceCulture);
            }
        }
        
        public static string ResolveInvalidNames_RenameSingleItemSuccess {
            get {
                return ResourceManager.GetString("ResolveInvalidNames_RenameSingleItemSuccess", resourceCulture);
            }
        }
        
        public static string ResolveInvalidNames_RenameSuccess {
            get {
                return ResourceManager.GetString("ResolveInvalidNames_RenameSuccess", resourceCulture);
            }
        }
        
        public static string ResolveInvalidNames_ReservedName {
            get {
                return ResourceManager.GetString("ResolveInvalidNames_ReservedName", resourceCulture);
            }
        }
        
        public static string ResolveInvalidNames_ReservedPrefix {
            get {
                return ResourceManager.GetString("ResolveInvalidNames_ReservedPrefix", resourceCulture);
            }
        }
        
        public static string ResolveInvalidNames_SingleItemDescription {
            get {
                return ResourceManager.GetString("ResolveInvalidNames_SingleItemDescription", resourceCulture);
            }
        }
        
        public static string ResolveInvalidNames_SingleItemHeader {
            get {
                return ResourceManager.GetString("ResolveInvalidNames_SingleItemHeader", resourceCulture);
            }
        }
        
        public static string ResolveInvalidNames_SingleItemRenameHeader {
            get {
                return ResourceManager.GetString("ResolveInvalidNames_SingleItemRenameHeader", resourceCulture);
            }
        }
        
        public static string ResolveInvalidNames_SuggestionForUnsuggested {
            get {
                return ResourceManager.GetString("ResolveInvalidNames_SuggestionForUnsuggested", resourceCulture);
            }
        }
        
        public static string ResolveInvalidNames_TooLong {
            get {
                return ResourceManager.GetString("ResolveInvalidNames_TooLong", resourceCulture);
            }
        }
        
        public static string ResolveInvalidNames_Unexpected {
            get {
                return ResourceManager.GetString("ResolveInvalidNames_Unexpected", resourceCulture);
            }
        }
    }
}
