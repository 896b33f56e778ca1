namespace WinGuiV5.Properties {
    public partial class Resources {
        
        public static string SignRequest_CreateDialog_Option_FromCloud {
            get {
                return ResourceManager.GetString("SignRequest_CreateDialog_Option_FromCloud", resourceCulture);
            }
        }
        
        public static string SignRequest_CreateDialog_Option_FromLocal {
            get {
                return ResourceManager.GetString("SignRequest_CreateDialog_Option_FromLocal", resourceCulture);
            }
        }
        
        public static string SignRequest_CreateDialog_PositiveButton {
            get {
                return ResourceManager.GetString("SignRequest_CreateDialog_PositiveButton", resourceCulture);
            }
        }
        
        public static string SignRequest_CreateDialog_SelectedFile {
            get {
                return ResourceManager.GetString("SignRequest_CreateDialog_SelectedFile", resourceCulture);
            }
        }
        
        public static string SignRequest_CreateDialog_SendInEmail_Subtitle {
            get {
                return ResourceManager.GetString("SignRequest_CreateDialog_SendInEmail_Subtitle", resourceCulture);
            }
        }
        
        public static string SignRequest_CreateDialog_SendInEmail_Title {
            get {
                return ResourceManager.GetString("SignRequest_CreateDialog_SendInEmail_Title", resourceCulture);
            }
        }
        
        public static string SignRequest_CreateDialog_SignLater_Button {
            get {
                return ResourceManager.GetString("SignRequest_CreateDialog_SignLater_Button", resourceCulture);
            }
        }
        
        public static string SignRequest_CreateDialog_SignNow_Button {
            get {
                return ResourceManager.GetString("SignRequest_CreateDialog_SignNow_Button", resourceCulture);
            }
        }
        
        public static string SignRequest_CreateDialog_SignNow_Message {
            get {
                return ResourceManager.GetString("SignRequest_CreateDialog_SignNow_Message", resourceCulture);
            }
        }
        
        public static string SignRequest_CreateDialog_SignNow_Title {
            get {
                return ResourceManager.GetString("SignRequest_CreateDialog_SignNow_Title", resourceCulture);
            }
        }
        
        public static string SignRequest_CreateDialog_Subtitle {
            get {
                return ResourceManager.GetString("SignRequest_CreateDialog_Subtitle", resourceCulture);
            }
        }
        
        public static string SignRequest_CreateDialog_Title {
            get {
                return ResourceManager.GetString("SignRequest_CreateDialog_Title", resourceCulture);
            }
        }
        
        public static string SignRequest_CreateNotAvailable_Dialog_Message_NotAvailable {
            get {
                return ResourceManager.GetString("SignRequest_CreateNotAvailable_Dialog_Message_NotAvailable", resourceCulture);
            }
        }
        
        public static string SignRequest_CreateNotAvailable_Dialog_Message_Upsell {
            get {
                return ResourceManager.GetString("SignRequest_CreateNotAvailable_Dialog_Message_Upsell", resourceCulture);
            }
        }
        
        public static string SignRequest_CreateNotAvailable_Dialog_Title {
            get {
                return ResourceManager.GetString("SignRequest_CreateNotAvailable_Dialog_Title", resourceCulture);
            }
        }
        
        public static string SignRequest_CreateRequestDialog_Message {
            get {
                return ResourceManager.GetString("SignRequest_CreateRequestDialog_Message", resourceCulture);
            }
        }
        
        public static string SignRequest_CreateRequestDialog_Title {
            get {
                return ResourceManager.GetString("SignRequest_CreateRequestDialog_Title", resourceCulture);
            }
        }
        
        public static string SignRequest_DeleteAllDialog_ButtonDeleteAll {
            get {
                return ResourceManager.GetString("SignRequest_DeleteAllDialog_ButtonDeleteAll", resourceCulture);
            }
        }
        
        public static string SignRequest_DeleteAllDialog_Title {
            get {
                return ResourceManager.GetString("SignRequest_DeleteAllDialog_Title", resourceCulture);
            }
        }
        
        public static string SignRequest_DeleteNotAvailable_Dialog_Title {
            get {
                return ResourceManager.GetString("SignRequest_DeleteNotAvailable_Dialog_Title", resourceCulture);
            }
        }
        
        public static string SignRequest_DeleteSignedDialog_Message {
            get {
                return ResourceManager.GetString("SignRequest_DeleteSignedDialog_Message", resourceCulture);
            }
        }
        
        public static string SignRequest_DeleteSignedInactiveDialog_Message {
            get {
                return ResourceManager.GetString("SignRequest_DeleteSignedInactiveDialog_Message", resourceCulture);
            }
        }
        
        public static string SignRequest_DeleteSingleDialog_ButtonDeleteRequest {
            get {
                return ResourceManager.GetString("SignRequest_DeleteSingleDialog_ButtonDeleteRequest", resourceCulture);
            }
        }
        
        public static string SignRequest_DeleteSingleDialog_Title {
            get {
                return ResourceManager.GetString("SignRequest_DeleteSingleDialog_Title", resourceCulture);
            }
        }
        
        public static string SignRequest_DetailsDialog_CanDownloadUnlimited {
            get {
                return ResourceManager.GetString("SignRequest_DetailsDialog_CanDownloadUnlimited", resourceCulture);
            }
        }
        
        public static string SignRequest_DetailsDialog_CanDownloadUntil {
            get {
                return ResourceManager.GetString("SignRequest_DetailsDialog_CanDownloadUntil", resourceCulture);
            }
        }
        
        public static string SignRequest_DetailsDialog_NotSignedExpired {
            get {
                return ResourceManager.GetString("SignRequest_DetailsDialog_NotSignedExpired", resourceCulture);
            }
        }
        
        public static string SignRequest_DetailsDialog_NotSignedInvalid {
            get {
                return ResourceManager.GetString("SignRequest_DetailsDialog_NotSignedInvalid", resourceCulture);
            }
        }
        
        public static string SignRequest_DetailsDialog_Title_Closed {
            get {
                return ResourceManager.GetString("SignRequest_DetailsDialog_Title_Closed", resourceCulture);
            }
        }
        
        public static string SignRequest_DetailsDialog_Title_Signed {
            get {
                return ResourceManager.GetString("SignRequest_DetailsDialog_Title_Signed", resourceCulture);
            }
        }
        
        public static string SignRequest_DetailsDialog_WarnClosed {
            get {
                return ResourceManager.GetString("SignRequest_DetailsDialog_WarnClosed", resourceCulture);
            }
        }
        
        public static string SignRequest_DetailsDialog_WarnExpired {
            get {
                return ResourceManager.GetString("SignRequest_DetailsDialog_WarnExpired", resourceCulture);
            }
        }
        
        public static string SignRequest_DetailsDialog_WarnExpiry {
            get {
                return ResourceManager.GetString("SignRequest_DetailsDialog_WarnExpiry", resourceCulture);
            }
        }
        
        public static string SignRequest_DetailsDialog_WarnNotValid {
            get {
                return ResourceManager.GetString("SignRequest_DetailsDialog_WarnNotValid", resourceCulture);
            }
        }
        
        public static string SignRequest_DetailsPanel_SignRequest {
            get {
                return ResourceManager.GetString("SignRequest_DetailsPanel_SignRequest", resourceCulture);
            }
        }
        
        public static string SignRequest_Dialog_LimitReached_Assigned_Message {
            get {
                return ResourceManager.GetString("SignRequest_Dialog_LimitReached_Assigned_Message", resourceCulture);
            }
        }
        
        public static string SignRequest_Dialog_LimitReached_Message {
            get {
                return ResourceManager.GetString("SignRequest_Dialog_LimitReached_Message", resourceCulture);
            }
        }
        
        public static string SignRequest_Dialog_LimitReached_Title {
            get {
                return ResourceManager.GetString("SignRequest_Dialog_LimitReached_Title", resourceCulture);
            }
        }
        
        public static string SignRequest_Dialog_LimitReached_Upgrade_Button {
            get {
                return ResourceManager.GetString("SignRequest_Dialog_LimitReached_Upgrade_Button", resourceCulture);
            }
        }
        
        public static string SignRequest_EmailBody {
            get {
                return ResourceManager.GetString("SignRequest_EmailBody", resourceCulture);
            }
        }
        
        public static string SignRequest_EmailSubject {
            get {
                return ResourceManager.GetString("SignRequest_EmailSubject", resourceCulture);
            }
        }
        
        public static string SignRequest_Empty_Admin_Button_Purchase {
            get {
                return ResourceManager.GetString("SignRequest_Empty_Admin_Button_Purchase", resourceCulture);
            }
        }
        
        public static string SignRequest_Empty_Admin_Button_Try {
            get {
                return ResourceManager.GetString("SignRequest_Empty_Admin_Button_Try", resourceCulture);
            }
        }
        
        public static string SignRequest_Empty_Admin_Message_1 {
            get {
                return ResourceManager.GetString("SignRequest_Empty_Admin_Message_1", resourceCulture);
            }
        }
        
        public static string SignRequest_Empty_Admin_Message_2 {
            get {
                return ResourceManager.GetString("SignRequest_Empty_Admin_Message_2", resourceCulture);
            }
        }
        
        public static string SignRequest_Empty_Admin_Message_ContactSupport {
            get {
                return ResourceManager.GetString("SignRequest_Empty_Admin_Message_ContactSupport", resourceCulture);
            }
        }
        
        public static string SignRequest_Empty_Admin_Message_LearnMore {
            get {
                return ResourceManager.GetString("SignRequest_Empty_Admin_Message_LearnMore", resourceCulture);
            }
        }
        
        public static string SignRequest_Empty_Admin_Message_LicenseBased {
            get {
                return ResourceManager.GetString("SignRequest_Empty_Admin_Message_LicenseBased", resourceCulture);
            }
        }
        
        public static string SignRequest_Empty_Admin_Message_Or {
            get {
                return ResourceManager.GetString("SignRequest_Empty_Admin_Message_Or", resourceCulture);
            }
        }
        
        public static string SignRequest_Empty_Admin_Title {
            get {
                return ResourceManager.GetString("SignRequest_Empty_Admin_Title", resourceCulture);
            }
        }
        
        public static string SignRequest_Empty_Admin_Title_LicenseBased {
            get {
                return ResourceManager.GetString("SignRequest_Empty_Admin_Title_LicenseBased", resourceCulture);
            }
        }
        
        public static string SignRequest_Empty_Assigned_Message_1 {
            get {
                return ResourceManager.GetString("SignRequest_Empty_Assigned_Message_1", resourceCulture);
            }
        }
        
        public static string SignRequest_Empty_Assigned_Message_2 {
            get {
                return ResourceManager.GetString("SignRequest_Empty_Assigned_Message_2", resourceCulture);
            }
        }
        
        public static string SignRequest_Empty_Assigned_Message_LearnMore {
            get {
                return ResourceManager.GetString("SignRequest_Empty_Assigned_Message_LearnMore", resourceCulture);
            }
        }
        
        public static string SignRequest_Empty_Assigned_Message_LicenseBased {
            get {
                return ResourceManager.GetString("SignRequest_Empty_Assigned_Message_LicenseBased", resourceCulture);
            }
        }
        
        public static string SignRequest_Empty_Assigned_RequestAccess {
            get {
                return ResourceManager.GetString("SignRequest_Empty_Assigned_RequestAccess", resourceCulture);
            }
        }
        
        public static string SignRequest_Empty_Assigned_RequestAccess_Subject {
            get {
                return ResourceManager.GetString("SignRequest_Empty_Assigned_RequestAccess_Subject", resourceCulture);
            }
        }
        
        public static string SignRequest_Empty_Assigned_Title {
            get {
                return ResourceManager.GetString("SignRequest_Empty_Assigned_Title", resourceCulture);
            }
        }
        
        public static string SignRequest_Empty_Assigned_Title_LicenseBased {
            get {
                return ResourceManager.GetString("SignRequest_Empty_Assigned_Title_LicenseBased", resourceCulture);
            }
        }
        
        public static string SignRequest_Empty_ClearFilters {
            get {
                return ResourceManager.GetString("SignRequest_Empty_ClearFilters", resourceCulture);
            }
        }
        
        public static string SignRequest_Empty_NoFilterResult {
            get {
                return ResourceManager.GetString("SignRequest_Empty_NoFilterResult", resourceCulture);
            }
        }
        
        public static string SignRequest_Empty_NoSearchResult {
            get {
                return ResourceManager.GetString("SignRequest_Empty_NoSearchResult", resourceCulture);
            }
        }
        
        public static string SignRequest_Error_InvalidPdf {
            get {
                return ResourceManager.GetString("SignRequest_Error_InvalidPdf", resourceCulture);
            }
        }
        
        public static string SignRequest_FailedClose_Title {
            get {
                return ResourceManager.GetString("SignRequest_FailedClose_Title", resourceCulture);
            }
        }
        
        public static string SignRequest_FailedRemove_Title {
            get {
                return ResourceManager.GetString("SignRequest_FailedRemove_Title", resourceCulture);
            }
        }
        
        public static string SignRequest_FailedRevoke_Title {
            get {
                return ResourceManager.GetString("SignRequest_FailedRevoke_Title", resourceCulture);
            }
        }
        
        public static string SignRequest_FilterMenuItem_Label {
            get {
                return ResourceManager.GetString("SignRequest_FilterMenuItem_Label", resourceCulture);
            }
        }
        
        public static string SignRequest_Finish_Button {
            get {
                return ResourceManager.GetString("SignRequest_Finish_Button", resourceCulture);
            }
        }
        
        public static string SignRequest_GoToSetUpFields_Button {
            get {
                return ResourceManager.GetString("SignRequest_GoToSetUpFields_Button", resourceCulture);
            }
        }
        
        public static string SignRequest_GroupHeaders_ClosedRequests {
            get {
                return ResourceManager.GetString("SignRequest_GroupHeaders_ClosedRequests", resourceCulture);
            }
        }
        
        public static string SignRequest_GroupHeaders_OpenRequests {
            get {
                return ResourceManager.GetString("SignRequest_GroupHeaders_OpenRequests", resourceCulture);
            }
        }
        
        public static string SignRequest_LicenseBased_Assigned_Dialog_LimitReached_Message {
            get {
                return ResourceManager.GetString("SignRequest_LicenseBased_Assigned_Dialog_LimitReached_Message", resourceCulture);
            }
        }
        
        public static string SignRequest_LicenseBased_Assigned_Request_Signatures {
            get {
                return ResourceManager.GetString("SignRequest_LicenseBased_Assigned_Request_Signatures", resourceCulture);
            }
        }
        
        public static string SignRequest_LicenseBased_Upsell_Dialog_LimitReached_Message {
            get {
                return ResourceManager.GetString("SignRequest_LicenseBased_Upsell_Dialog_LimitReached_Message", resourceCulture);
            }
        }
        
        public static string SignRequest_LicenseBased_Upsell_Purchase_Signatures {
            get {
                return ResourceManager.GetString("SignRequest_LicenseBased_Upsell_Purchase_Signatures", resourceCulture);
            }
        }
        
        public static string SignRequest_LimitReached {
            get {
                return ResourceManager.GetString("SignRequest_LimitReached", resourceCulture);
            }
        }
        
        public static string SignRequest_LimitReached_Extension {
            get {
                return ResourceManager.GetString("SignRequest_LimitReached_Extension", resourceCulture);
            }
        }
        
        public static string SignRequest_ListHeaders_CloseDate {
            get {
                return ResourceManager.GetString("SignRequest_ListHeaders_CloseDate", resourceCulture);
            }
        }
        
        public static string SignRequest_ListHeaders_CreateDate {
            get {
                return ResourceManager.GetString("SignRequest_ListHeaders_CreateDate", resourceCulture);
            }
        }
        
        public static string SignRequest_ListHeaders_Creator {
            get {
                return ResourceManager.GetString("SignRequest_ListHeaders_Creator", resourceCulture);
            }
        }
        
        public static string SignRequest_ListHeaders_Name {
            get {
                return ResourceManager.GetString("SignRequest_ListHeaders_Name", resourceCulture);
            }
        }
        
        public static string SignRequest_ListHeaders_Signer {
            get {
                return ResourceManager.GetString("SignRequest_ListHeaders_Signer", resourceCulture);
            }
        }
        
        public static string SignRequest_ListHeaders_Status {
            get {
                return ResourceManager.GetString("SignRequest_ListHeaders_Status", resourceCulture);
            }
        }
        
        public static string SignRequest_ListHeaders_Type {
            get {
                return ResourceManager.GetString("SignRequest_ListHeaders_Type", resourceCulture);
            }
        }
        
        public static string SignRequest_MenuItem_CloseEsignRequest {
            get {
                return ResourceManager.GetString("SignRequest_MenuItem_CloseEsignRequest", resourceCulture);
            }
        }
        
        public static string SignRequest_MenuItem_CopyLink {
            get {
                return ResourceManager.GetString("SignRequest_MenuItem_CopyLink", resourceCulture);
            }
        }
        
        public static string SignRequest_MenuItem_Delete {
            get {
                return ResourceManager.GetString("SignRequest_MenuItem_Delete", resourceCulture);
            }
        }
        
        public static string SignRequest_MenuItem_Download {
            get {
                return ResourceManager.GetString("SignRequest_MenuItem_Download", resourceCulture);
            }
        }
        
        public static string SignRequest_MenuItem_EmailLink {
            get {
                return ResourceManager.GetString("SignRequest_MenuItem_EmailLink", resourceCulture);
            }
        }
        
        public static string SignRequest_MenuItem_GoToDestinationFolder {
            get {
                return ResourceManager.GetString("SignRequest_MenuItem_GoToDestinationFolder", resourceCulture);
            }
        }
        
        public static string SignRequest_MenuItem_GoToEsignRequest {
            get {
                return ResourceManager.GetString("SignRequest_MenuItem_GoToEsignRequest", resourceCulture);
            }
        }
        
        public static string SignRequest_MenuItem_GoToSignedDocument {
            get {
                return ResourceManager.GetString("SignRequest_MenuItem_GoToSignedDocument", resourceCulture);
            }
        }
        
        public static string SignRequest_MenuItem_Revoke {
            get {
                return ResourceManager.GetString("SignRequest_MenuItem_Revoke", resourceCulture);
            }
        }
        
        public static string SignRequest_MenuItem_ShowAccessLogs {
            get {
                return ResourceManager.GetString("SignRequest_MenuItem_ShowAccessLogs", resourceCulture);
            }
        }
        
        public static string SignRequest_MenuItem_SignRequest {
            get {
                return ResourceManager.GetString("SignRequest_MenuItem_SignRequest", resourceCulture);
            }
        }
        
        public static string SignRequest_MenuItem_ViewDetails {
            get {
                return ResourceManager.GetString("SignRequest_MenuItem_ViewDetails", resourceCulture);
            }
        }
        
        public static string SignRequest_MenuItem_ViewSigners {
            get {
                return ResourceManager.GetString("SignRequest_MenuItem_ViewSigners", resourceCulture);
            }
        }
        
        public static string SignRequest_NoFeature_Title_LicenseBased {
            get {
                return ResourceManager.GetString("SignRequest_NoFeature_Title_LicenseBased", resourceCulture);
            }
        }
        
        public static string SignRequest_NotAvailable_Dialog_Try_Button {
            get {
                return ResourceManager.GetString("SignRequest_NotAvailable_Dialog_Try_Button", resourceCulture);
            }
        }
        
        public static string SignRequest_OtherSigners {
            get {
                return ResourceManager.GetString("SignRequest_OtherSigners", resourceCulture);
            }
        }
        
        public static string SignRequest_PendingSign_Info {
            get {
                return ResourceManager.GetString("SignRequest_PendingSign_Info", resourceCulture);
            }
        }
        
        public static string SignRequest_QES_Create_Warn_ModifyType_Message {
            get {
                return ResourceManager.GetString("SignRequest_QES_Create_Warn_ModifyType_Message", resourceCulture);
            }
        }
        
        public static string SignRequest_QES_Create_Warn_ModifyType_PositiveButton {
            get {
                return ResourceManager.GetString("SignRequest_QES_Create_Warn_ModifyType_PositiveButton", resourceCulture);
            }
        }
        
        public static string SignRequest_QES_Create_Warn_ModifyType_Title {
            get {
                return ResourceManager.GetString("SignRequest_QES_Create_Warn_ModifyType_Title", resourceCulture);
            }
        }
        
        public static string SignRequest_QES_Long {
            get {
                return ResourceManager.GetString("SignRequest_QES_Long", resourceCulture);
            }
        }
        
        public static string SignRequest_QES_Longer {
            get {
                return ResourceManager.GetString("SignRequest_QES_Longer", resourceCulture);
            }
        }
        
        public static string SignRequest_QES_QuotaLimitReached_Label {
            get {
                return ResourceManager.GetString("SignRequest_QES_QuotaLimitReached_Label", resourceCulture);
            }
        }
        
        public static string SignRequest_QES_Short {
            get {
                return ResourceManager.GetString("SignRequest_QES_Short", resourceCulture);
            }
        }
        
        public static string SignRequest_RevokeNotAvailable_Dialog_Message_Upsell {
            get {
                return ResourceManager.GetString("SignRequest_RevokeNotAvailable_Dialog_Message_Upsell", resourceCulture);
            }
        }
        
        public static string SignRequest_RevokeNotAvailable_Dialog_Title {
            get {
                return ResourceManager.GetString("SignRequest_RevokeNotAvailable_Dialog_Title", resourceCulture);
            }
        }
        
        public static string SignRequest_RevokeSingleDialog_ButtonRevoke {
            get {
                return ResourceManager.GetString("SignRequest_RevokeSingleDialog_ButtonRevoke", resourceCulture);
            }
        }
        
        public static string SignRequest_RevokeSingleDialog_Message {
            get {
                return ResourceManager.GetString("SignRequest_RevokeSingleDialog_Message", resourceCulture);
            }
        }
        
        public static string SignRequest_RevokeSingleDialog_Title {
            get {
                return ResourceManager.GetString("SignRequest_RevokeSingleDialog_Title", resourceCulture);
            }
        }
        
        public static string SignRequest_SES_Long {
            get {
                return ResourceManager.GetString("SignRequest_SES_Long", resourceCulture);
            }
        }
        
        public static string SignRequest_SES_Longer {
            get {
                return ResourceManager.GetString("SignRequest_SES_Longer", resourceCulture);
            }
        }
        
        public static string SignRequest_SES_QuotaLimitReached_Label {
            get {
                return ResourceManager.GetString("SignRequest_SES_QuotaLimitReached_Label", resourceCulture);
            }
        }
        
        public static string SignRequest_SES_Short {
            get {
                return ResourceManager.GetString("SignRequest_SES_Short", resourceCulture);
            }
        }
        
        public static string SignRequest_ShellExtension_CopyLink {
            get {
                return ResourceManager.GetString("SignRequest_ShellExtension_CopyLink", resourceCulture);
            }
        }
        
        public static string SignRequest_ShowAllUsers {
            get {
                return ResourceManager.GetString("SignRequest_ShowAllUsers", resourceCulture);
            }
        }
        
        public static string SignRequest_Signers {
            get {
                return ResourceManager.GetString("SignRequest_Signers", resourceCulture);
            }
        }
        
        public static string SignRequest_SignersDialog_ButtonShowAccesslogs {
            get {
                return ResourceManager.GetString("SignRequest_SignersDialog_ButtonShowAccesslogs", resourceCulture);
            }
        }
        
        public static string SignRequest_SignersDialog_Header_Signers {
            get {
                return ResourceManager.GetString("SignRequest_SignersDialog_Header_Signers", resourceCulture);
            }
        }
        
        public static string SignRequest_SignersDialog_Header_Status {
            get {
                return ResourceManager.GetString("SignRequest_SignersDialog_Header_Status", resourceCulture);
            }
        }
        
        public static string SignRequest_SignersDialog_Tite {
            get {
                return ResourceManager.GetString("SignRequest_SignersDialog_Tite", resourceCulture);
            }
        }
        
        public static string SignRequest_SignerStatus_NotSigned {
            get {
                return ResourceManager.GetString("SignRequest_SignerStatus_NotSigned", resourceCulture);
            }
        }
        
        public static string SignRequest_SignerStatus_Pending {
            get {
                return ResourceManager.GetString("SignRequest_SignerStatus_Pending", resourceCulture);
            }
        }
        
        public static string SignRequest_SignerStatus_Signed {
            get {
                return ResourceManager.GetString("SignRequest_SignerStatus_Signed", resourceCulture);
            }
        }
        
        public static string SignRequest_Status_Closed {
            get {
                return ResourceManager.GetString("SignRequest_Status_Closed", resourceCulture);
            }
        }
        
        public static string SignRequest_Status_Closed_Tooltip {
            get {
                return ResourceManager.GetString("SignRequest_Status_Closed_Tooltip", resourceCulture);
            }
        }
        
        public static string SignRequest_Status_Finalizing {
            get {
                return ResourceManager.GetString("SignRequest_Status_Finalizing", resourceCulture);
            }
        }
        
        public static string SignRequest_Status_Finalizing_Tooltip {
            get {
                return ResourceManager.GetString("SignRequest_Status_Finalizing_Tooltip", resourceCulture);
            }
        }
        
        public static string SignRequest_Status_Pending {
            get {
                return ResourceManager.GetString("SignRequest_Status_Pending", resourceCulture);
            }
        }
        
        public static string SignRequest_Status_Pending_Tooltip {
            get {
                return ResourceManager.GetString("SignRequest_Status_Pending_Tooltip", resourceCulture);
            }
        }
        
        public static string SignRequest_Status_Signed {
            get {
                return ResourceManager.GetString("SignRequest_Status_Signed", resourceCulture);
            }
        }
        
        public static string SignRequest_Status_Signed_Tooltip {
            get {
                return ResourceManager.GetString("SignRequest_Status_Signed_Tooltip", resourceCulture);
            }
        }
        
        public static string SignRequest_Toast_EsignClosed {
            get {
                return ResourceManager.GetString("SignRequest_Toast_EsignClosed", resourceCulture);
            }
        }
        
        public static string SignRequest_Toast_EsignDeleted {
            get {
                return ResourceManager.GetString("SignRequest_Toast_EsignDeleted", resourceCulture);
            }
        }
        
        public static string SignRequest_Toast_EsignDeleted_Multiple {
            get {
                return ResourceManager.GetString("SignRequest_Toast_EsignDeleted_Multiple", resourceCulture);
            }
        }
        
        public static string SignRequest_Toast_EsignRequestCopied {
            get {
                return ResourceManager.GetString("SignRequest_Toast_EsignRequestCopied", resourceCulture);
            }
        }
        
        public static string SignRequest_Toast_EsignRevoked {
            get {
                return ResourceManager.GetString("SignRequest_Toast_EsignRevoked", resourceCulture);
            }
        }
        
        public static string SignRequest_Tooltip_Badge_Copy {
            get {
                return ResourceManager.GetString("SignRequest_Tooltip_Badge_Copy", resourceCulture);
            }
        }
        
        public static string SignRequest_Tooltip_Badge_Navigate {
            get {
                return ResourceManager.GetString("SignRequest_Tooltip_Badge_Navigate", resourceCulture);
            }
        }
        
        public static string SignRequest_Tooltip_CreateButton {
            get {
                return ResourceManager.GetString("SignRequest_Tooltip_CreateButton", resourceCulture);
            }
        }
        
        public static string SignRequest_Tooltip_DetailsPanel_AccessLogs {
            get {
                return ResourceManager.GetString("SignRequest_Tooltip_DetailsPanel_AccessLogs", resourceCulture);
            }
        }
        
        public static string SignRequest_Tooltip_DetailsPanel_CopyLink {
            get {
                return ResourceManager.GetString("SignRequest_Tooltip_DetailsPanel_CopyLink", resourceCulture);
            }
        }
        
        public static string SignRequest_Tooltip_DetailsPanel_Download {
            get {
                return ResourceManager.GetString("SignRequest_Tooltip_DetailsPanel_Download", resourceCulture);
            }
        }
        
        public static string SignRequest_Tooltip_DetailsPanel_EmailLink {
            get {
                return ResourceManager.GetString("SignRequest_Tooltip_DetailsPanel_EmailLink", resourceCulture);
            }
        }
        
        public static string SignRequest_Tooltip_DetailsPanel_MoreOptions {
            get {
                return ResourceManager.GetString("SignRequest_Tooltip_DetailsPanel_MoreOptions", resourceCulture);
            }
        }
        
        public static string SignRequest_Tooltip_DetailsPanel_NavigateTo {
            get {
                return ResourceManager.GetString("SignRequest_Tooltip_DetailsPanel_NavigateTo", resourceCulture);
            }
        }
        
        public static string SignRequest_Tooltip_DetailsPanel_SignRequest {
            get {
                return ResourceManager.GetString("SignRequest_Tooltip_DetailsPanel_SignRequest", resourceCulture);
            }
        }
        
        public static string SignRequest_Tooltip_DetailsPanel_ViewDetails {
            get {
                return ResourceManager.GetString("SignRequest_Tooltip_DetailsPanel_ViewDetails", resourceCulture);
            }
        }
        
        public static string SignRequest_Tooltip_DetailsPanel_ViewSigners {
            get {
                return ResourceManager.GetString("SignRequest_Tooltip_DetailsPanel_ViewSigners", resourceCulture);
            }
        }
        
        public static string SignRequest_Tooltip_Navigationbar {
            get {
                return ResourceManager.GetString("SignRequest_Tooltip_Navigationbar", resourceCulture);
            }
        }
        
        public static string SignRequest_Tooltip_TabTitle {
            get {
                return ResourceManager.GetString("SignRequest_Tooltip_TabTitle", resourceCulture);
            }
        }
        
        public static string SignRequest_UpgradePlan_Label {
            get {
                return ResourceManager.GetString("SignRequest_UpgradePlan_Label", resourceCulture);
            }
        }
        
        public static string SignRequest_WebView2NotInstalled_Dialog_DownloadButton {
            get {
                return ResourceManager.GetString("SignRequest_WebView2NotInstalled_Dialog_DownloadButton", resourceCulture);
            }
        }
        
        public static string SignRequest_WebView2NotInstalled_Dialog_Message {
            get {
                return ResourceManager.GetString("SignRequest_WebView2NotInstalled_Dialog_Message", resourceCulture);
            }
        }
        
        public static string SignRequest_WebView2NotInstalled_Dialog_Title {
            get {
                return ResourceManager.GetString("SignRequest_WebView2NotInstalled_Dialog_Title", resourceCulture);
            }
        }
        
        public static string SignRequest_WelcomeDialog_Title {
            get {
                return ResourceManager.GetString("SignRequest_WelcomeDialog_Title", resourceCulture);
            }
        }
        
        public static string SignRequest_WhatsNew_Admin_Button_Later {
            get {
                return ResourceManager.GetString("SignRequest_WhatsNew_Admin_Button_Later", resourceCulture);
            }
        }
        
        public static string SignRequest_WhatsNew_Admin_Button_Try {
            get {
                return ResourceManager.GetString("SignRequest_WhatsNew_Admin_Button_Try", resourceCulture);
            }
        }
        
        public static string SignRequest_WhatsNew_Admin_Message {
            get {
                return ResourceManager.GetString("SignRequest_WhatsNew_Admin_Message", resourceCulture);
            }
        }
        
        public static string SignRequest_WhatsNew_Admin_Title {
            get {
                return ResourceManager.GetString("SignRequest_WhatsNew_Admin_Title", resourceCulture);
            }
        }
        
        public static string SignRequest_WhatsNew_Assigned_2_Message {
            get {
                return ResourceManager.GetString("SignRequest_WhatsNew_Assigned_2_Message", resourceCulture);
            }
        }
        
        public static string SignRequest_WhatsNew_Assigned_Button_Try {
            get {
                return ResourceManager.GetString("SignRequest_WhatsNew_Assigned_Button_Try", resourceCulture);
            }
        }
        
        public static string SignRequest_WhatsNew_Assigned_LearnMore {
            get {
                return ResourceManager.GetString("SignRequest_WhatsNew_Assigned_LearnMore", resourceCulture);
            }
        }
        
        public static string SignRequest_WhatsNew_Assigned_Message {
            get {
                return ResourceManager.GetString("SignRequest_WhatsNew_Assigned_Message", resourceCulture);
            }
        }
        
        public static string SimpleUI_WhatsNew_Desc1 {
            get {
                return ResourceManager.GetString("SimpleUI_WhatsNew_Desc1", resourceCulture);
            }
        }
        
        public static string SimpleUI_WhatsNew_Desc2 {
            get {
                return ResourceManager.GetString("SimpleUI_WhatsNew_Desc2", resourceCulture);
            }
        }
        
        public static string SimpleUI_WhatsNew_Desc3 {
            get {
                return ResourceManager.GetString("SimpleUI_WhatsNew_Desc3", resourceCulture);
            }
        }
    }
}
