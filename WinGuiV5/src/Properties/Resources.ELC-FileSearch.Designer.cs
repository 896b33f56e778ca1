namespace WinGuiV5.Properties {
    public partial class Resources {
        
        /// <summary>
        ///   Returns the string for ELC_LinkPasswordSet key.
        /// </summary>
        public static string ELC_LinkPasswordSet {
            get {
                return ResourceManager.GetString("ELC_LinkPasswordSet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for ELC_LinkPasswordUnset key.
        /// </summary>
        public static string ELC_LinkPasswordUnset {
            get {
                return ResourceManager.GetString("ELC_LinkPasswordUnset", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for ELC_Loading key.
        /// </summary>
        public static string ELC_Loading {
            get {
                return ResourceManager.GetString("ELC_Loading", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for ELC_LoadingLinks key.
        /// </summary>
        public static string ELC_LoadingLinks {
            get {
                return ResourceManager.GetString("ELC_LoadingLinks", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for ELC_LoadingLinksFailed key.
        /// </summary>
        public static string ELC_LoadingLinksFailed {
            get {
                return ResourceManager.GetString("ELC_LoadingLinksFailed", resourceCulture);
            }
        }

        /// <summary>
        ///   Returns the string for ELC_LoadingUrl key.
        /// </summary>
        public static string ELC_LoadingUrl {
            get {
                return ResourceManager.GetString("ELC_LoadingUrl", resourceCulture);
            }
        }

        /// <summary>
        ///   Returns the string for ELC_MemberLimitReached_Business key.
        /// </summary>
        public static string ELC_MemberLimitReached_Business {
            get {
                return ResourceManager.GetString("ELC_MemberLimitReached_Business", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for ELC_MemberLimitReached_Plan key.
        /// </summary>
        public static string ELC_MemberLimitReached_Plan {
            get {
                return ResourceManager.GetString("ELC_MemberLimitReached_Plan", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for ELC_ModifyDefaultHeader key.
        /// </summary>
        public static string ELC_ModifyDefaultHeader {
            get {
                return ResourceManager.GetString("ELC_ModifyDefaultHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for ELC_ModifyFailed key.
        /// </summary>
        public static string ELC_ModifyFailed {
            get {
                return ResourceManager.GetString("ELC_ModifyFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for ELC_Modifying key.
        /// </summary>
        public static string ELC_Modifying {
            get {
                return ResourceManager.GetString("ELC_Modifying", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for ELC_ModifyInternalHeader key.
        /// </summary>
        public static string ELC_ModifyInternalHeader {
            get {
                return ResourceManager.GetString("ELC_ModifyInternalHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for ELC_ModifyWithBasic key.
        /// </summary>
        public static string ELC_ModifyWithBasic {
            get {
                return ResourceManager.GetString("ELC_ModifyWithBasic", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for ELC_MoreFilesDroppedError key.
        /// </summary>
        public static string ELC_MoreFilesDroppedError {
            get {
                return ResourceManager.GetString("ELC_MoreFilesDroppedError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for ELC_NewEncryptedLink key.
        /// </summary>
        public static string ELC_NewEncryptedLink {
            get {
                return ResourceManager.GetString("ELC_NewEncryptedLink", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for ELC_NoOfDownloads key.
        /// </summary>
        public static string ELC_NoOfDownloads {
            get {
                return ResourceManager.GetString("ELC_NoOfDownloads", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for ELC_NoOfDownloadsLimited key.
        /// </summary>
        public static string ELC_NoOfDownloadsLimited {
            get {
                return ResourceManager.GetString("ELC_NoOfDownloadsLimited", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for ELC_Password key.
        /// </summary>
        public static string ELC_Password {
            get {
                return ResourceManager.GetString("ELC_Password", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for ELC_PasswordEmptyState key.
        /// </summary>
        public static string ELC_PasswordEmptyState {
            get {
                return ResourceManager.GetString("ELC_PasswordEmptyState", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for ELC_ReactivateHeader key.
        /// </summary>
        public static string ELC_ReactivateHeader {
            get {
                return ResourceManager.GetString("ELC_ReactivateHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for ELC_ReadyDefault key.
        /// </summary>
        public static string ELC_ReadyDefault {
            get {
                return ResourceManager.GetString("ELC_ReadyDefault", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for ELC_ReadyToGenerateLink key.
        /// </summary>
        public static string ELC_ReadyToGenerateLink {
            get {
                return ResourceManager.GetString("ELC_ReadyToGenerateLink", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for ELC_ResetPasswordProtected key.
        /// </summary>
        public static string ELC_ResetPasswordProtected {
            get {
                return ResourceManager.GetString("ELC_ResetPasswordProtected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for ELC_RevokeConfirmForEL key.
        /// </summary>
        public static string ELC_RevokeConfirmForEL {
            get {
                return ResourceManager.GetString("ELC_RevokeConfirmForEL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for ELC_RevokedBy key.
        /// </summary>
        public static string ELC_RevokedBy {
            get {
                return ResourceManager.GetString("ELC_RevokedBy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for ELC_RevokeFailed key.
        /// </summary>
        public static string ELC_RevokeFailed {
            get {
                return ResourceManager.GetString("ELC_RevokeFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for ELC_Selected_EditLink key.
        /// </summary>
        public static string ELC_Selected_EditLink {
            get {
                return ResourceManager.GetString("ELC_Selected_EditLink", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for ELC_Selected_GlobalExpiredLinkCount key.
        /// </summary>
        public static string ELC_Selected_GlobalExpiredLinkCount {
            get {
                return ResourceManager.GetString("ELC_Selected_GlobalExpiredLinkCount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for ELC_Selected_GlobalLinkCount key.
        /// </summary>
        public static string ELC_Selected_GlobalLinkCount {
            get {
                return ResourceManager.GetString("ELC_Selected_GlobalLinkCount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for ELC_Selected_Kind key.
        /// </summary>
        public static string ELC_Selected_Kind {
            get {
                return ResourceManager.GetString("ELC_Selected_Kind", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for ELC_Selected_KindIsLink key.
        /// </summary>
        public static string ELC_Selected_KindIsLink {
            get {
                return ResourceManager.GetString("ELC_Selected_KindIsLink", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for ELC_Selected_LinkInfoDownloads key.
        /// </summary>
        public static string ELC_Selected_LinkInfoDownloads {
            get {
                return ResourceManager.GetString("ELC_Selected_LinkInfoDownloads", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for ELC_Selected_LinkInfoOpenCount key.
        /// </summary>
        public static string ELC_Selected_LinkInfoOpenCount {
            get {
                return ResourceManager.GetString("ELC_Selected_LinkInfoOpenCount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for ELC_Selected_LinkInfoPassword key.
        /// </summary>
        public static string ELC_Selected_LinkInfoPassword {
            get {
                return ResourceManager.GetString("ELC_Selected_LinkInfoPassword", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for ELC_Selected_SendInEmail key.
        /// </summary>
        public static string ELC_Selected_SendInEmail {
            get {
                return ResourceManager.GetString("ELC_Selected_SendInEmail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for ELC_SyncUploadInProgress key.
        /// </summary>
        public static string ELC_SyncUploadInProgress {
            get {
                return ResourceManager.GetString("ELC_SyncUploadInProgress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for ELC_TresoredFileWithHiddenTresor key.
        /// </summary>
        public static string ELC_TresoredFileWithHiddenTresor {
            get {
                return ResourceManager.GetString("ELC_TresoredFileWithHiddenTresor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for ELC_UpgradeButton key.
        /// </summary>
        public static string ELC_UpgradeButton {
            get {
                return ResourceManager.GetString("ELC_UpgradeButton", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for ELC_UpgradeYourPlan key.
        /// </summary>
        public static string ELC_UpgradeYourPlan {
            get {
                return ResourceManager.GetString("ELC_UpgradeYourPlan", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for ELC_Uploading key.
        /// </summary>
        public static string ELC_Uploading {
            get {
                return ResourceManager.GetString("ELC_Uploading", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for ELC_VersionOnList key.
        /// </summary>
        public static string ELC_VersionOnList {
            get {
                return ResourceManager.GetString("ELC_VersionOnList", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for ELC_WindowHeader key.
        /// </summary>
        public static string ELC_WindowHeader {
            get {
                return ResourceManager.GetString("ELC_WindowHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for EmailNotDelivered_NotPrefilled_Part1 key.
        /// </summary>
        public static string EmailNotDelivered_NotPrefilled_Part1 {
            get {
                return ResourceManager.GetString("EmailNotDelivered_NotPrefilled_Part1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for EmailNotDelivered_NotPrefilled_Part2 key.
        /// </summary>
        public static string EmailNotDelivered_NotPrefilled_Part2 {
            get {
                return ResourceManager.GetString("EmailNotDelivered_NotPrefilled_Part2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for EmailNotDelivered_Prefilled_Message key.
        /// </summary>
        public static string EmailNotDelivered_Prefilled_Message {
            get {
                return ResourceManager.GetString("EmailNotDelivered_Prefilled_Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for EmailNotDelivered_Title key.
        /// </summary>
        public static string EmailNotDelivered_Title {
            get {
                return ResourceManager.GetString("EmailNotDelivered_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for EmailNotDelivered_UpdateAccountDetails key.
        /// </summary>
        public static string EmailNotDelivered_UpdateAccountDetails {
            get {
                return ResourceManager.GetString("EmailNotDelivered_UpdateAccountDetails", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for EmailPluginsPromo_Buttons_Or key.
        /// </summary>
        public static string EmailPluginsPromo_Buttons_Or {
            get {
                return ResourceManager.GetString("EmailPluginsPromo_Buttons_Or", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for EmailPluginsPromo_Content1 key.
        /// </summary>
        public static string EmailPluginsPromo_Content1 {
            get {
                return ResourceManager.GetString("EmailPluginsPromo_Content1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for EmailPluginsPromo_Content2 key.
        /// </summary>
        public static string EmailPluginsPromo_Content2 {
            get {
                return ResourceManager.GetString("EmailPluginsPromo_Content2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for EmptyAllTrashes_ConfirmButton key.
        /// </summary>
        public static string EmptyAllTrashes_ConfirmButton {
            get {
                return ResourceManager.GetString("EmptyAllTrashes_ConfirmButton", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for EmptyAllTrashes_ConfirmHeader key.
        /// </summary>
        public static string EmptyAllTrashes_ConfirmHeader {
            get {
                return ResourceManager.GetString("EmptyAllTrashes_ConfirmHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for EmptyAllTrashes_Description key.
        /// </summary>
        public static string EmptyAllTrashes_Description {
            get {
                return ResourceManager.GetString("EmptyAllTrashes_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for EmptyAllTrashes_ErrorHeader key.
        /// </summary>
        public static string EmptyAllTrashes_ErrorHeader {
            get {
                return ResourceManager.GetString("EmptyAllTrashes_ErrorHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for EmptyAllTrashes_GenericErrorDescription key.
        /// </summary>
        public static string EmptyAllTrashes_GenericErrorDescription {
            get {
                return ResourceManager.GetString("EmptyAllTrashes_GenericErrorDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for EmptyAllTrashes_IndividualTresorTrashSize key.
        /// </summary>
        public static string EmptyAllTrashes_IndividualTresorTrashSize {
            get {
                return ResourceManager.GetString("EmptyAllTrashes_IndividualTresorTrashSize", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for EmptyAllTrashes_IndividualTresorTrashSizeBeforeDelete key.
        /// </summary>
        public static string EmptyAllTrashes_IndividualTresorTrashSizeBeforeDelete {
            get {
                return ResourceManager.GetString("EmptyAllTrashes_IndividualTresorTrashSizeBeforeDelete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for EmptyAllTrashes_NothingToDelete key.
        /// </summary>
        public static string EmptyAllTrashes_NothingToDelete {
            get {
                return ResourceManager.GetString("EmptyAllTrashes_NothingToDelete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for EmptyAllTrashes_ProgressHeader key.
        /// </summary>
        public static string EmptyAllTrashes_ProgressHeader {
            get {
                return ResourceManager.GetString("EmptyAllTrashes_ProgressHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for EmptyAllTrashes_ProgressText key.
        /// </summary>
        public static string EmptyAllTrashes_ProgressText {
            get {
                return ResourceManager.GetString("EmptyAllTrashes_ProgressText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for EmptyAllTrashes_ReaderErrorDescription key.
        /// </summary>
        public static string EmptyAllTrashes_ReaderErrorDescription {
            get {
                return ResourceManager.GetString("EmptyAllTrashes_ReaderErrorDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for EmptyAllTrashes_RemoveOnSettings key.
        /// </summary>
        public static string EmptyAllTrashes_RemoveOnSettings {
            get {
                return ResourceManager.GetString("EmptyAllTrashes_RemoveOnSettings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for EmptyAllTrashes_SelectTresorsHeader key.
        /// </summary>
        public static string EmptyAllTrashes_SelectTresorsHeader {
            get {
                return ResourceManager.GetString("EmptyAllTrashes_SelectTresorsHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for EmptyAllTrashes_SharedTresor key.
        /// </summary>
        public static string EmptyAllTrashes_SharedTresor {
            get {
                return ResourceManager.GetString("EmptyAllTrashes_SharedTresor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for EmptyAllTrashes_SharedTresorsCheckbox key.
        /// </summary>
        public static string EmptyAllTrashes_SharedTresorsCheckbox {
            get {
                return ResourceManager.GetString("EmptyAllTrashes_SharedTresorsCheckbox", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for EmptyAllTrashes_SuccessToast key.
        /// </summary>
        public static string EmptyAllTrashes_SuccessToast {
            get {
                return ResourceManager.GetString("EmptyAllTrashes_SuccessToast", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for EmptyAllTrashes_ViewerTresor key.
        /// </summary>
        public static string EmptyAllTrashes_ViewerTresor {
            get {
                return ResourceManager.GetString("EmptyAllTrashes_ViewerTresor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for EmptyAllTrashes_WarningDescription key.
        /// </summary>
        public static string EmptyAllTrashes_WarningDescription {
            get {
                return ResourceManager.GetString("EmptyAllTrashes_WarningDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for EmptyTrashes_DeletedHeader key.
        /// </summary>
        public static string EmptyTrashes_DeletedHeader {
            get {
                return ResourceManager.GetString("EmptyTrashes_DeletedHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for EmptyView_CloudBrowserReader key.
        /// </summary>
        public static string EmptyView_CloudBrowserReader {
            get {
                return ResourceManager.GetString("EmptyView_CloudBrowserReader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for EmptyView_NoConnection key.
        /// </summary>
        public static string EmptyView_NoConnection {
            get {
                return ResourceManager.GetString("EmptyView_NoConnection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for EmptyView_NoContacts key.
        /// </summary>
        public static string EmptyView_NoContacts {
            get {
                return ResourceManager.GetString("EmptyView_NoContacts", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for EncryptedLink_RemoveAll key.
        /// </summary>
        public static string EncryptedLink_RemoveAll {
            get {
                return ResourceManager.GetString("EncryptedLink_RemoveAll", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for EncryptedLink_RemovingAll key.
        /// </summary>
        public static string EncryptedLink_RemovingAll {
            get {
                return ResourceManager.GetString("EncryptedLink_RemovingAll", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for EncryptedLinkCopy_Description key.
        /// </summary>
        public static string EncryptedLinkCopy_Description {
            get {
                return ResourceManager.GetString("EncryptedLinkCopy_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for EncryptedLinkCopy_Title key.
        /// </summary>
        public static string EncryptedLinkCopy_Title {
            get {
                return ResourceManager.GetString("EncryptedLinkCopy_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for EncryptedLinkErrorMessage_BigFile key.
        /// </summary>
        public static string EncryptedLinkErrorMessage_BigFile {
            get {
                return ResourceManager.GetString("EncryptedLinkErrorMessage_BigFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for EncryptedLinkErrorMessage_BigFileDesc key.
        /// </summary>
        public static string EncryptedLinkErrorMessage_BigFileDesc {
            get {
                return ResourceManager.GetString("EncryptedLinkErrorMessage_BigFileDesc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for EncryptedLinkErrorMessage_EarlyCheck_DownloadLimit key.
        /// </summary>
        public static string EncryptedLinkErrorMessage_EarlyCheck_DownloadLimit {
            get {
                return ResourceManager.GetString("EncryptedLinkErrorMessage_EarlyCheck_DownloadLimit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for EncryptedLinkErrorMessage_EarlyCheck_DownloadLimitDesc key.
        /// </summary>
        public static string EncryptedLinkErrorMessage_EarlyCheck_DownloadLimitDesc {
            get {
                return ResourceManager.GetString("EncryptedLinkErrorMessage_EarlyCheck_DownloadLimitDesc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for EncryptedLinkErrorMessage_EarlyCheck_Expire key.
        /// </summary>
        public static string EncryptedLinkErrorMessage_EarlyCheck_Expire {
            get {
                return ResourceManager.GetString("EncryptedLinkErrorMessage_EarlyCheck_Expire", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for EncryptedLinkErrorMessage_EarlyCheck_ExpireDesc key.
        /// </summary>
        public static string EncryptedLinkErrorMessage_EarlyCheck_ExpireDesc {
            get {
                return ResourceManager.GetString("EncryptedLinkErrorMessage_EarlyCheck_ExpireDesc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for EncryptedLinkErrorMessage_EarlyCheck_Header key.
        /// </summary>
        public static string EncryptedLinkErrorMessage_EarlyCheck_Header {
            get {
                return ResourceManager.GetString("EncryptedLinkErrorMessage_EarlyCheck_Header", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for EncryptedLinkErrorMessage_EarlyCheck_MonthlyLimit key.
        /// </summary>
        public static string EncryptedLinkErrorMessage_EarlyCheck_MonthlyLimit {
            get {
                return ResourceManager.GetString("EncryptedLinkErrorMessage_EarlyCheck_MonthlyLimit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for EncryptedLinkErrorMessage_EarlyCheck_MonthlyLimitDesc key.
        /// </summary>
        public static string EncryptedLinkErrorMessage_EarlyCheck_MonthlyLimitDesc {
            get {
                return ResourceManager.GetString("EncryptedLinkErrorMessage_EarlyCheck_MonthlyLimitDesc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for EncryptedLinkErrorMessage_EarlyCheck_Nonexistent key.
        /// </summary>
        public static string EncryptedLinkErrorMessage_EarlyCheck_Nonexistent {
            get {
                return ResourceManager.GetString("EncryptedLinkErrorMessage_EarlyCheck_Nonexistent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for EncryptedLinkErrorMessage_EarlyCheck_NoPermission key.
        /// </summary>
        public static string EncryptedLinkErrorMessage_EarlyCheck_NoPermission {
            get {
                return ResourceManager.GetString("EncryptedLinkErrorMessage_EarlyCheck_NoPermission", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for EncryptedLinkErrorMessage_EarlyCheck_TooBig key.
        /// </summary>
        public static string EncryptedLinkErrorMessage_EarlyCheck_TooBig {
            get {
                return ResourceManager.GetString("EncryptedLinkErrorMessage_EarlyCheck_TooBig", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for EncryptedLinkErrorMessage_EarlyCheck_TooBigDesc key.
        /// </summary>
        public static string EncryptedLinkErrorMessage_EarlyCheck_TooBigDesc {
            get {
                return ResourceManager.GetString("EncryptedLinkErrorMessage_EarlyCheck_TooBigDesc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for EncryptedLinkErrorMessage_EarlyCheck_TypeError key.
        /// </summary>
        public static string EncryptedLinkErrorMessage_EarlyCheck_TypeError {
            get {
                return ResourceManager.GetString("EncryptedLinkErrorMessage_EarlyCheck_TypeError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for EncryptedLinkErrorMessage_EarlyCheck_UltraUnknown key.
        /// </summary>
        public static string EncryptedLinkErrorMessage_EarlyCheck_UltraUnknown {
            get {
                return ResourceManager.GetString("EncryptedLinkErrorMessage_EarlyCheck_UltraUnknown", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for EncryptedLinkErrorMessage_EarlyCheck_UltraUnknownDesc key.
        /// </summary>
        public static string EncryptedLinkErrorMessage_EarlyCheck_UltraUnknownDesc {
            get {
                return ResourceManager.GetString("EncryptedLinkErrorMessage_EarlyCheck_UltraUnknownDesc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for EncryptedLinkErrorMessage_EarlyCheck_Unknown key.
        /// </summary>
        public static string EncryptedLinkErrorMessage_EarlyCheck_Unknown {
            get {
                return ResourceManager.GetString("EncryptedLinkErrorMessage_EarlyCheck_Unknown", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for EncryptedLinkErrorMessage_EarlyCheck_UnknownDesc key.
        /// </summary>
        public static string EncryptedLinkErrorMessage_EarlyCheck_UnknownDesc {
            get {
                return ResourceManager.GetString("EncryptedLinkErrorMessage_EarlyCheck_UnknownDesc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for EncryptedLinkErrorMessage_GeneralTitle key.
        /// </summary>
        public static string EncryptedLinkErrorMessage_GeneralTitle {
            get {
                return ResourceManager.GetString("EncryptedLinkErrorMessage_GeneralTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for EncryptedLinkErrorMessage_Limit key.
        /// </summary>
        public static string EncryptedLinkErrorMessage_Limit {
            get {
                return ResourceManager.GetString("EncryptedLinkErrorMessage_Limit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for EncryptedLinkErrorMessage_LimitDesc key.
        /// </summary>
        public static string EncryptedLinkErrorMessage_LimitDesc {
            get {
                return ResourceManager.GetString("EncryptedLinkErrorMessage_LimitDesc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for EncryptedLinkErrorMessage_LimitUpgrade key.
        /// </summary>
        public static string EncryptedLinkErrorMessage_LimitUpgrade {
            get {
                return ResourceManager.GetString("EncryptedLinkErrorMessage_LimitUpgrade", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for EncryptedLinkErrorMessage_MonthlyLinkLimitReached key.
        /// </summary>
        public static string EncryptedLinkErrorMessage_MonthlyLinkLimitReached {
            get {
                return ResourceManager.GetString("EncryptedLinkErrorMessage_MonthlyLinkLimitReached", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for EncryptedLinkErrorMessage_Policy key.
        /// </summary>
        public static string EncryptedLinkErrorMessage_Policy {
            get {
                return ResourceManager.GetString("EncryptedLinkErrorMessage_Policy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for EncryptedLinkErrorMessage_PolicyDesc key.
        /// </summary>
        public static string EncryptedLinkErrorMessage_PolicyDesc {
            get {
                return ResourceManager.GetString("EncryptedLinkErrorMessage_PolicyDesc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for EncryptedLinkErrorMessage_StorageLimit key.
        /// </summary>
        public static string EncryptedLinkErrorMessage_StorageLimit {
            get {
                return ResourceManager.GetString("EncryptedLinkErrorMessage_StorageLimit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for EncryptedLinkErrorMessage_TresorLimit key.
        /// </summary>
        public static string EncryptedLinkErrorMessage_TresorLimit {
            get {
                return ResourceManager.GetString("EncryptedLinkErrorMessage_TresorLimit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for EncryptedLinkErrorMessage_TresorLimitDesc key.
        /// </summary>
        public static string EncryptedLinkErrorMessage_TresorLimitDesc {
            get {
                return ResourceManager.GetString("EncryptedLinkErrorMessage_TresorLimitDesc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for EncryptedLinkErrorMessage_UploadFailed key.
        /// </summary>
        public static string EncryptedLinkErrorMessage_UploadFailed {
            get {
                return ResourceManager.GetString("EncryptedLinkErrorMessage_UploadFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for EncryptedLinkErrorMessage_UploadFailedBig key.
        /// </summary>
        public static string EncryptedLinkErrorMessage_UploadFailedBig {
            get {
                return ResourceManager.GetString("EncryptedLinkErrorMessage_UploadFailedBig", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for EncryptedLinkErrorMessage_UploadFailedNet key.
        /// </summary>
        public static string EncryptedLinkErrorMessage_UploadFailedNet {
            get {
                return ResourceManager.GetString("EncryptedLinkErrorMessage_UploadFailedNet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for EncryptedLinkErrorMessage_UploadFailedOpen key.
        /// </summary>
        public static string EncryptedLinkErrorMessage_UploadFailedOpen {
            get {
                return ResourceManager.GetString("EncryptedLinkErrorMessage_UploadFailedOpen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for EncryptedLinkErrorMessage_UploadFailedUnknown key.
        /// </summary>
        public static string EncryptedLinkErrorMessage_UploadFailedUnknown {
            get {
                return ResourceManager.GetString("EncryptedLinkErrorMessage_UploadFailedUnknown", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for Engage_GroupInfo_Normal key.
        /// </summary>
        public static string Engage_GroupInfo_Normal {
            get {
                return ResourceManager.GetString("Engage_GroupInfo_Normal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for Engage_GroupInfo_Template key.
        /// </summary>
        public static string Engage_GroupInfo_Template {
            get {
                return ResourceManager.GetString("Engage_GroupInfo_Template", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for Engage_Header key.
        /// </summary>
        public static string Engage_Header {
            get {
                return ResourceManager.GetString("Engage_Header", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for Engage_OpenEngageRooms_Button key.
        /// </summary>
        public static string Engage_OpenEngageRooms_Button {
            get {
                return ResourceManager.GetString("Engage_OpenEngageRooms_Button", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for Engage_OpenInEngage_Button key.
        /// </summary>
        public static string Engage_OpenInEngage_Button {
            get {
                return ResourceManager.GetString("Engage_OpenInEngage_Button", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for Engage_Tooltip key.
        /// </summary>
        public static string Engage_Tooltip {
            get {
                return ResourceManager.GetString("Engage_Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for Enum_Role_Contributor key.
        /// </summary>
        public static string Enum_Role_Contributor {
            get {
                return ResourceManager.GetString("Enum_Role_Contributor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for Enum_Role_Editor key.
        /// </summary>
        public static string Enum_Role_Editor {
            get {
                return ResourceManager.GetString("Enum_Role_Editor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for Enum_Role_Manager key.
        /// </summary>
        public static string Enum_Role_Manager {
            get {
                return ResourceManager.GetString("Enum_Role_Manager", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for Enum_Role_Owner key.
        /// </summary>
        public static string Enum_Role_Owner {
            get {
                return ResourceManager.GetString("Enum_Role_Owner", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for Enum_Role_Reader key.
        /// </summary>
        public static string Enum_Role_Reader {
            get {
                return ResourceManager.GetString("Enum_Role_Reader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for Enum_Role_Unknown key.
        /// </summary>
        public static string Enum_Role_Unknown {
            get {
                return ResourceManager.GetString("Enum_Role_Unknown", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for EnumSort_name key.
        /// </summary>
        public static string EnumSort_name {
            get {
                return ResourceManager.GetString("EnumSort_name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for EnumSort_owner key.
        /// </summary>
        public static string EnumSort_owner {
            get {
                return ResourceManager.GetString("EnumSort_owner", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for EnumSort_synced key.
        /// </summary>
        public static string EnumSort_synced {
            get {
                return ResourceManager.GetString("EnumSort_synced", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for EnumSort_type key.
        /// </summary>
        public static string EnumSort_type {
            get {
                return ResourceManager.GetString("EnumSort_type", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for EnumSortUser_email key.
        /// </summary>
        public static string EnumSortUser_email {
            get {
                return ResourceManager.GetString("EnumSortUser_email", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for EnumSortUser_name key.
        /// </summary>
        public static string EnumSortUser_name {
            get {
                return ResourceManager.GetString("EnumSortUser_name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for EnumSortUser_tresors key.
        /// </summary>
        public static string EnumSortUser_tresors {
            get {
                return ResourceManager.GetString("EnumSortUser_tresors", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for Error_FileAlreadyOpenInAnotherApplication_Description key.
        /// </summary>
        public static string Error_FileAlreadyOpenInAnotherApplication_Description {
            get {
                return ResourceManager.GetString("Error_FileAlreadyOpenInAnotherApplication_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for Error_FileAlreadyOpenInAnotherApplication_Title key.
        /// </summary>
        public static string Error_FileAlreadyOpenInAnotherApplication_Title {
            get {
                return ResourceManager.GetString("Error_FileAlreadyOpenInAnotherApplication_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for Error_MultipleFilesAlreadyOpenInAnotherApplication_Description key.
        /// </summary>
        public static string Error_MultipleFilesAlreadyOpenInAnotherApplication_Description {
            get {
                return ResourceManager.GetString("Error_MultipleFilesAlreadyOpenInAnotherApplication_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for Error_MultipleFilesAlreadyOpenInAnotherApplication_Title key.
        /// </summary>
        public static string Error_MultipleFilesAlreadyOpenInAnotherApplication_Title {
            get {
                return ResourceManager.GetString("Error_MultipleFilesAlreadyOpenInAnotherApplication_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for Error_OperationNotSupported key.
        /// </summary>
        public static string Error_OperationNotSupported {
            get {
                return ResourceManager.GetString("Error_OperationNotSupported", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for Error_SpecifiedFileAlreadyOpenInAnotherApplication_Title key.
        /// </summary>
        public static string Error_SpecifiedFileAlreadyOpenInAnotherApplication_Title {
            get {
                return ResourceManager.GetString("Error_SpecifiedFileAlreadyOpenInAnotherApplication_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for Error_SpecifiedFileAlreadyOpenInAnotherApplication_Title_Duplicate_1_ key.
        /// </summary>
        public static string Error_SpecifiedFileAlreadyOpenInAnotherApplication_Title_Duplicate_1_ {
            get {
                return ResourceManager.GetString("Error_SpecifiedFileAlreadyOpenInAnotherApplication_Title_Duplicate[1]", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for Error_SpecifiedFileAlreadyOpenInAnotherApplication_Title_Duplicate_1__Duplicate_1_ key.
        /// </summary>
        public static string Error_SpecifiedFileAlreadyOpenInAnotherApplication_Title_Duplicate_1__Duplicate_1_ {
            get {
                return ResourceManager.GetString("Error_SpecifiedFileAlreadyOpenInAnotherApplication_Title_Duplicate[1]_Duplicate[1" +
                        "]", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for ErrorDialog_OneOrMoreErrorsOccurred key.
        /// </summary>
        public static string ErrorDialog_OneOrMoreErrorsOccurred {
            get {
                return ResourceManager.GetString("ErrorDialog_OneOrMoreErrorsOccurred", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for ErrorFile_InvalidCharacter key.
        /// </summary>
        public static string ErrorFile_InvalidCharacter {
            get {
                return ResourceManager.GetString("ErrorFile_InvalidCharacter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for ErrorFile_InvalidEnding key.
        /// </summary>
        public static string ErrorFile_InvalidEnding {
            get {
                return ResourceManager.GetString("ErrorFile_InvalidEnding", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for ErrorFile_ReservedPrefix key.
        /// </summary>
        public static string ErrorFile_ReservedPrefix {
            get {
                return ResourceManager.GetString("ErrorFile_ReservedPrefix", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for ErrorFile_TooLong key.
        /// </summary>
        public static string ErrorFile_TooLong {
            get {
                return ResourceManager.GetString("ErrorFile_TooLong", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for ErrorFile_Unexpected key.
        /// </summary>
        public static string ErrorFile_Unexpected {
            get {
                return ResourceManager.GetString("ErrorFile_Unexpected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for ErrorFile_Unknown key.
        /// </summary>
        public static string ErrorFile_Unknown {
            get {
                return ResourceManager.GetString("ErrorFile_Unknown", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for ErrorFile_ValidityToString_Reserved_name key.
        /// </summary>
        public static string ErrorFile_ValidityToString_Reserved_name {
            get {
                return ResourceManager.GetString("ErrorFile_ValidityToString_Reserved_name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for ErrorMessage_EmailBlocked key.
        /// </summary>
        public static string ErrorMessage_EmailBlocked {
            get {
                return ResourceManager.GetString("ErrorMessage_EmailBlocked", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for Esign_EmptyView_Title key.
        /// </summary>
        public static string Esign_EmptyView_Title {
            get {
                return ResourceManager.GetString("Esign_EmptyView_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for EsignQES_Assign_Licenses key.
        /// </summary>
        public static string EsignQES_Assign_Licenses {
            get {
                return ResourceManager.GetString("EsignQES_Assign_Licenses", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for EsignQES_Assign_Licenses_Later key.
        /// </summary>
        public static string EsignQES_Assign_Licenses_Later {
            get {
                return ResourceManager.GetString("EsignQES_Assign_Licenses_Later", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for EsignQES_Request_Access key.
        /// </summary>
        public static string EsignQES_Request_Access {
            get {
                return ResourceManager.GetString("EsignQES_Request_Access", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for EsignQES_Request_Access_Email_Body key.
        /// </summary>
        public static string EsignQES_Request_Access_Email_Body {
            get {
                return ResourceManager.GetString("EsignQES_Request_Access_Email_Body", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for EsignQES_Request_Access_Email_Subject key.
        /// </summary>
        public static string EsignQES_Request_Access_Email_Subject {
            get {
                return ResourceManager.GetString("EsignQES_Request_Access_Email_Subject", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for EsignQES_Request_Access_Later key.
        /// </summary>
        public static string EsignQES_Request_Access_Later {
            get {
                return ResourceManager.GetString("EsignQES_Request_Access_Later", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for EsignQES_Request_Signatures_Email_Body key.
        /// </summary>
        public static string EsignQES_Request_Signatures_Email_Body {
            get {
                return ResourceManager.GetString("EsignQES_Request_Signatures_Email_Body", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for EsignQES_Request_Signatures_Email_Subject key.
        /// </summary>
        public static string EsignQES_Request_Signatures_Email_Subject {
            get {
                return ResourceManager.GetString("EsignQES_Request_Signatures_Email_Subject", resourceCulture);
            }
        }

        /// <summary>
        ///   Returns the string for FeatureAvailable_Dialog_Title key.
        /// </summary>
        public static string FeatureAvailable_Dialog_Title {
            get {
                return ResourceManager.GetString("FeatureAvailable_Dialog_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for FeatureLimit_BalloonTitle key.
        /// </summary>
        public static string FeatureLimit_BalloonTitle {
            get {
                return ResourceManager.GetString("FeatureLimit_BalloonTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for FeatureLimit_Storage key.
        /// </summary>
        public static string FeatureLimit_Storage {
            get {
                return ResourceManager.GetString("FeatureLimit_Storage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for FeatureLimit_StorageBalloonBody key.
        /// </summary>
        public static string FeatureLimit_StorageBalloonBody {
            get {
                return ResourceManager.GetString("FeatureLimit_StorageBalloonBody", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for FeatureLimit_StorageBalloonBody_Business key.
        /// </summary>
        public static string FeatureLimit_StorageBalloonBody_Business {
            get {
                return ResourceManager.GetString("FeatureLimit_StorageBalloonBody_Business", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for FeatureLimit_StorageDesc key.
        /// </summary>
        public static string FeatureLimit_StorageDesc {
            get {
                return ResourceManager.GetString("FeatureLimit_StorageDesc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for FeatureLimit_TresorBalloonBody key.
        /// </summary>
        public static string FeatureLimit_TresorBalloonBody {
            get {
                return ResourceManager.GetString("FeatureLimit_TresorBalloonBody", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for FeatureLimit_TresorBalloonBody_Business key.
        /// </summary>
        public static string FeatureLimit_TresorBalloonBody_Business {
            get {
                return ResourceManager.GetString("FeatureLimit_TresorBalloonBody_Business", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for FeatureLimit_TresorLimit key.
        /// </summary>
        public static string FeatureLimit_TresorLimit {
            get {
                return ResourceManager.GetString("FeatureLimit_TresorLimit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for FeatureLink_UnhandledFeatureError key.
        /// </summary>
        public static string FeatureLink_UnhandledFeatureError {
            get {
                return ResourceManager.GetString("FeatureLink_UnhandledFeatureError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for FileHasSignableLink_ErrorDescripion key.
        /// </summary>
        public static string FileHasSignableLink_ErrorDescripion {
            get {
                return ResourceManager.GetString("FileHasSignableLink_ErrorDescripion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for FileHasSignableLink_ErrorHeader key.
        /// </summary>
        public static string FileHasSignableLink_ErrorHeader {
            get {
                return ResourceManager.GetString("FileHasSignableLink_ErrorHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for FileRequest_NoPendingFiles_Description key.
        /// </summary>
        public static string FileRequest_NoPendingFiles_Description {
            get {
                return ResourceManager.GetString("FileRequest_NoPendingFiles_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for FileRequestCreatedTutorial_ShowFileRequestDetails_Message key.
        /// </summary>
        public static string FileRequestCreatedTutorial_ShowFileRequestDetails_Message {
            get {
                return ResourceManager.GetString("FileRequestCreatedTutorial_ShowFileRequestDetails_Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for FileRequestCreatedTutorial_ShowFileRequestDetails_Title key.
        /// </summary>
        public static string FileRequestCreatedTutorial_ShowFileRequestDetails_Title {
            get {
                return ResourceManager.GetString("FileRequestCreatedTutorial_ShowFileRequestDetails_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for FileRequestCreatedTutorial_ShowFileRequestsTab_CTA key.
        /// </summary>
        public static string FileRequestCreatedTutorial_ShowFileRequestsTab_CTA {
            get {
                return ResourceManager.GetString("FileRequestCreatedTutorial_ShowFileRequestsTab_CTA", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for FileRequestCreatedTutorial_ShowFileRequestsTab_Message key.
        /// </summary>
        public static string FileRequestCreatedTutorial_ShowFileRequestsTab_Message {
            get {
                return ResourceManager.GetString("FileRequestCreatedTutorial_ShowFileRequestsTab_Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for FileRequestCreatedTutorial_ShowFileRequestsTab_Title key.
        /// </summary>
        public static string FileRequestCreatedTutorial_ShowFileRequestsTab_Title {
            get {
                return ResourceManager.GetString("FileRequestCreatedTutorial_ShowFileRequestsTab_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for FileRequestWhatsNew_CTA key.
        /// </summary>
        public static string FileRequestWhatsNew_CTA {
            get {
                return ResourceManager.GetString("FileRequestWhatsNew_CTA", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for FileRequestWhatsNew_Description key.
        /// </summary>
        public static string FileRequestWhatsNew_Description {
            get {
                return ResourceManager.GetString("FileRequestWhatsNew_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for FileRequestWhatsNew_Title key.
        /// </summary>
        public static string FileRequestWhatsNew_Title {
            get {
                return ResourceManager.GetString("FileRequestWhatsNew_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for FileSearch_CompleteResults key.
        /// </summary>
        public static string FileSearch_CompleteResults {
            get {
                return ResourceManager.GetString("FileSearch_CompleteResults", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for FileSearch_IncompleteResults key.
        /// </summary>
        public static string FileSearch_IncompleteResults {
            get {
                return ResourceManager.GetString("FileSearch_IncompleteResults", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for FileSearch_IncompleteResultsInfo key.
        /// </summary>
        public static string FileSearch_IncompleteResultsInfo {
            get {
                return ResourceManager.GetString("FileSearch_IncompleteResultsInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the string for FileSearch_ListSeparatorSearchResults key.
        /// </summary>
        public static string FileSearch_ListSeparatorSearchResults {
            get {
                return ResourceManager.GetString("FileSearch_ListSeparatorSearchResults", resourceCulture);
            }
        }
    }
}
