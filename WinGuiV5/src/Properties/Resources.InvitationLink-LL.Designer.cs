namespace WinGuiV5.Properties {
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    public partial class Resources {
        
        public static string InvitationLink_Manager {
            get {
                return ResourceManager.GetString("InvitationLink_Manager", resourceCulture);
            }
        }
        
        public static string InvitationLink_ModifyHeader {
            get {
                return ResourceManager.GetString("InvitationLink_ModifyHeader", resourceCulture);
            }
        }
        
        public static string InvitationLink_Modifying {
            get {
                return ResourceManager.GetString("InvitationLink_Modifying", resourceCulture);
            }
        }
        
        public static string InvitationLink_Multiple_Description {
            get {
                return ResourceManager.GetString("InvitationLink_Multiple_Description", resourceCulture);
            }
        }
        
        public static string InvitationLink_Multiple_Header {
            get {
                return ResourceManager.GetString("InvitationLink_Multiple_Header", resourceCulture);
            }
        }
        
        public static string InvitationLink_NextGen_Description_Line1 {
            get {
                return ResourceManager.GetString("InvitationLink_NextGen_Description_Line1", resourceCulture);
            }
        }
        
        public static string InvitationLink_NextGen_Description_Line2 {
            get {
                return ResourceManager.GetString("InvitationLink_NextGen_Description_Line2", resourceCulture);
            }
        }
        
        public static string InvitationLink_NextGen_Email_Line1 {
            get {
                return ResourceManager.GetString("InvitationLink_NextGen_Email_Line1", resourceCulture);
            }
        }
        
        public static string InvitationLink_NextGen_Email_Line2 {
            get {
                return ResourceManager.GetString("InvitationLink_NextGen_Email_Line2", resourceCulture);
            }
        }
        
        public static string InvitationLink_NextGen_Email_Line3 {
            get {
                return ResourceManager.GetString("InvitationLink_NextGen_Email_Line3", resourceCulture);
            }
        }
        
        public static string InvitationLink_NextGen_Email_Line4 {
            get {
                return ResourceManager.GetString("InvitationLink_NextGen_Email_Line4", resourceCulture);
            }
        }
        
        public static string InvitationLink_NextGen_Header {
            get {
                return ResourceManager.GetString("InvitationLink_NextGen_Header", resourceCulture);
            }
        }
        
        public static string InvitationLink_NextGen_NoAccount {
            get {
                return ResourceManager.GetString("InvitationLink_NextGen_NoAccount", resourceCulture);
            }
        }
        
        public static string InvitationLink_NotSent_Header {
            get {
                return ResourceManager.GetString("InvitationLink_NotSent_Header", resourceCulture);
            }
        }
        
        public static string InvitationLink_NotSupported {
            get {
                return ResourceManager.GetString("InvitationLink_NotSupported", resourceCulture);
            }
        }
        
        public static string InvitationLink_OkayText {
            get {
                return ResourceManager.GetString("InvitationLink_OkayText", resourceCulture);
            }
        }
        
        public static string InvitationLink_PermissionHeader {
            get {
                return ResourceManager.GetString("InvitationLink_PermissionHeader", resourceCulture);
            }
        }
        
        public static string InvitationLink_Reader {
            get {
                return ResourceManager.GetString("InvitationLink_Reader", resourceCulture);
            }
        }
        
        public static string InvitationLink_RemoveConfirm {
            get {
                return ResourceManager.GetString("InvitationLink_RemoveConfirm", resourceCulture);
            }
        }
        
        public static string InvitationLink_RevokeConfirm {
            get {
                return ResourceManager.GetString("InvitationLink_RevokeConfirm", resourceCulture);
            }
        }
        
        public static string InvitationLink_RevokeFailed {
            get {
                return ResourceManager.GetString("InvitationLink_RevokeFailed", resourceCulture);
            }
        }
        
        public static string InvitationLink_RoleLabel {
            get {
                return ResourceManager.GetString("InvitationLink_RoleLabel", resourceCulture);
            }
        }
        
        public static string InvitationLink_SendEmailSubject {
            get {
                return ResourceManager.GetString("InvitationLink_SendEmailSubject", resourceCulture);
            }
        }
        
        public static string InvitationLink_SendInGmail {
            get {
                return ResourceManager.GetString("InvitationLink_SendInGmail", resourceCulture);
            }
        }
        
        public static string InvitationLink_SendInOutlookApp {
            get {
                return ResourceManager.GetString("InvitationLink_SendInOutlookApp", resourceCulture);
            }
        }
        
        public static string InvitationLink_Single_Description {
            get {
                return ResourceManager.GetString("InvitationLink_Single_Description", resourceCulture);
            }
        }
        
        public static string InvitationLink_Single_Header {
            get {
                return ResourceManager.GetString("InvitationLink_Single_Header", resourceCulture);
            }
        }
        
        public static string InvitationLink_Single_WithDomain_Description {
            get {
                return ResourceManager.GetString("InvitationLink_Single_WithDomain_Description", resourceCulture);
            }
        }
        
        public static string InvitationLink_UserCount {
            get {
                return ResourceManager.GetString("InvitationLink_UserCount", resourceCulture);
            }
        }
        
        public static string InvitationLink_Warning_BackToInvitation_BtnTitle {
            get {
                return ResourceManager.GetString("InvitationLink_Warning_BackToInvitation_BtnTitle", resourceCulture);
            }
        }
        
        public static string InvitationLink_Warning_Description {
            get {
                return ResourceManager.GetString("InvitationLink_Warning_Description", resourceCulture);
            }
        }
        
        public static string InvitationLink_Warning_SendLater {
            get {
                return ResourceManager.GetString("InvitationLink_Warning_SendLater", resourceCulture);
            }
        }
        
        public static string InvitationNotification_AlreadyDeclined {
            get {
                return ResourceManager.GetString("InvitationNotification_AlreadyDeclined", resourceCulture);
            }
        }
        
        public static string InvitationNotification_AlreadyMember {
            get {
                return ResourceManager.GetString("InvitationNotification_AlreadyMember", resourceCulture);
            }
        }
        
        public static string InvitationNotification_Expired {
            get {
                return ResourceManager.GetString("InvitationNotification_Expired", resourceCulture);
            }
        }
        
        public static string InvitationNotification_ExpiredReqNew {
            get {
                return ResourceManager.GetString("InvitationNotification_ExpiredReqNew", resourceCulture);
            }
        }
        
        public static string InvitationNotification_InitLeft {
            get {
                return ResourceManager.GetString("InvitationNotification_InitLeft", resourceCulture);
            }
        }
        
        public static string InvitationNotification_InvAlreadyMember {
            get {
                return ResourceManager.GetString("InvitationNotification_InvAlreadyMember", resourceCulture);
            }
        }
        
        public static string InvitationNotification_InvDeclined {
            get {
                return ResourceManager.GetString("InvitationNotification_InvDeclined", resourceCulture);
            }
        }
        
        public static string InvitationNotification_InvDeleted {
            get {
                return ResourceManager.GetString("InvitationNotification_InvDeleted", resourceCulture);
            }
        }
        
        public static string InvitationNotification_InvitDecl {
            get {
                return ResourceManager.GetString("InvitationNotification_InvitDecl", resourceCulture);
            }
        }
        
        public static string InvitationNotification_InvitDelet {
            get {
                return ResourceManager.GetString("InvitationNotification_InvitDelet", resourceCulture);
            }
        }
        
        public static string InvitationNotification_InvPermission {
            get {
                return ResourceManager.GetString("InvitationNotification_InvPermission", resourceCulture);
            }
        }
        
        public static string InvitationNotification_Unknown {
            get {
                return ResourceManager.GetString("InvitationNotification_Unknown", resourceCulture);
            }
        }
        
        public static string InvitationTresor_Expired {
            get {
                return ResourceManager.GetString("InvitationTresor_Expired", resourceCulture);
            }
        }
        
        public static string InvitationTresor_Revoked {
            get {
                return ResourceManager.GetString("InvitationTresor_Revoked", resourceCulture);
            }
        }
        
        public static string InviteMember_HelpTooltip {
            get {
                return ResourceManager.GetString("InviteMember_HelpTooltip", resourceCulture);
            }
        }
        
        public static string InviteMembers_NotAdded {
            get {
                return ResourceManager.GetString("InviteMembers_NotAdded", resourceCulture);
            }
        }
        
        public static string InviteMerge_Checkbox_InviteAlsoIntoDomain {
            get {
                return ResourceManager.GetString("InviteMerge_Checkbox_InviteAlsoIntoDomain", resourceCulture);
            }
        }
        
        public static string InviteMerge_Checkbox_Tooltip {
            get {
                return ResourceManager.GetString("InviteMerge_Checkbox_Tooltip", resourceCulture);
            }
        }
        
        public static string InviteMerge_SendInEmailDialog_FailedLabel {
            get {
                return ResourceManager.GetString("InviteMerge_SendInEmailDialog_FailedLabel", resourceCulture);
            }
        }
        
        public static string InviteMerge_StatusUpdateDialog_Message1 {
            get {
                return ResourceManager.GetString("InviteMerge_StatusUpdateDialog_Message1", resourceCulture);
            }
        }
        
        public static string InviteMerge_StatusUpdateDialog_MessageAlreadyBusinessMember {
            get {
                return ResourceManager.GetString("InviteMerge_StatusUpdateDialog_MessageAlreadyBusinessMember", resourceCulture);
            }
        }
        
        public static string InviteMerge_StatusUpdateDialog_MessageUnknownError {
            get {
                return ResourceManager.GetString("InviteMerge_StatusUpdateDialog_MessageUnknownError", resourceCulture);
            }
        }
        
        public static string InviteMerge_StatusUpdateDialog_Title {
            get {
                return ResourceManager.GetString("InviteMerge_StatusUpdateDialog_Title", resourceCulture);
            }
        }
        
        public static string Language_ChangeDetected {
            get {
                return ResourceManager.GetString("Language_ChangeDetected", resourceCulture);
            }
        }
        
        public static string Language_ChangeDetectedApply {
            get {
                return ResourceManager.GetString("Language_ChangeDetectedApply", resourceCulture);
            }
        }
        
        public static string Link_creation_v2_settings_description_target_folder {
            get {
                return ResourceManager.GetString("Link_creation_v2_settings_description_target_folder", resourceCulture);
            }
        }
        
        public static string Link_EmptyStateDescription {
            get {
                return ResourceManager.GetString("Link_EmptyStateDescription", resourceCulture);
            }
        }
        
        public static string Link_EmptyStateHeader {
            get {
                return ResourceManager.GetString("Link_EmptyStateHeader", resourceCulture);
            }
        }
        
        public static string Link_FailedToRemoveExpired {
            get {
                return ResourceManager.GetString("Link_FailedToRemoveExpired", resourceCulture);
            }
        }
        
        public static string Link_PassworProtectedTooltip {
            get {
                return ResourceManager.GetString("Link_PassworProtectedTooltip", resourceCulture);
            }
        }
        
        public static string LinkCopyFailed_Description {
            get {
                return ResourceManager.GetString("LinkCopyFailed_Description", resourceCulture);
            }
        }
        
        public static string LinkCopyFailed_Header {
            get {
                return ResourceManager.GetString("LinkCopyFailed_Header", resourceCulture);
            }
        }
        
        public static string LinkCreation_v2_Accesslogs_Subtitle {
            get {
                return ResourceManager.GetString("LinkCreation_v2_Accesslogs_Subtitle", resourceCulture);
            }
        }
        
        public static string LinkCreation_v2_Description_Tooltip {
            get {
                return ResourceManager.GetString("LinkCreation_v2_Description_Tooltip", resourceCulture);
            }
        }
        
        public static string LinkCreation_v2_Dialog_Title {
            get {
                return ResourceManager.GetString("LinkCreation_v2_Dialog_Title", resourceCulture);
            }
        }
        
        public static string LinkCreation_v2_DialogEdit_Saving_Title {
            get {
                return ResourceManager.GetString("LinkCreation_v2_DialogEdit_Saving_Title", resourceCulture);
            }
        }
        
        public static string LinkCreation_v2_DialogEdit_Title {
            get {
                return ResourceManager.GetString("LinkCreation_v2_DialogEdit_Title", resourceCulture);
            }
        }
        
        public static string LinkCreation_v2_DialogGetPassword_PositiveButton {
            get {
                return ResourceManager.GetString("LinkCreation_v2_DialogGetPassword_PositiveButton", resourceCulture);
            }
        }
        
        public static string LinkCreation_v2_DialogGetPassword_Subtitle {
            get {
                return ResourceManager.GetString("LinkCreation_v2_DialogGetPassword_Subtitle", resourceCulture);
            }
        }
        
        public static string LinkCreation_v2_DialogGetPassword_Title {
            get {
                return ResourceManager.GetString("LinkCreation_v2_DialogGetPassword_Title", resourceCulture);
            }
        }
        
        public static string LinkCreation_v2_DownloadProtection_Subtitle_Off {
            get {
                return ResourceManager.GetString("LinkCreation_v2_DownloadProtection_Subtitle_Off", resourceCulture);
            }
        }
        
        public static string LinkCreation_v2_DownloadProtection_Subtitle_On {
            get {
                return ResourceManager.GetString("LinkCreation_v2_DownloadProtection_Subtitle_On", resourceCulture);
            }
        }
        
        public static string LinkCreation_v2_EditDialog_PositiveButton {
            get {
                return ResourceManager.GetString("LinkCreation_v2_EditDialog_PositiveButton", resourceCulture);
            }
        }
        
        public static string LinkCreation_v2_EmailNotification_Subtitle {
            get {
                return ResourceManager.GetString("LinkCreation_v2_EmailNotification_Subtitle", resourceCulture);
            }
        }
        
        public static string LinkCreation_v2_Emailverification_Subtitle {
            get {
                return ResourceManager.GetString("LinkCreation_v2_Emailverification_Subtitle", resourceCulture);
            }
        }
        
        public static string LinkCreation_v2_Expiration_Subtitle {
            get {
                return ResourceManager.GetString("LinkCreation_v2_Expiration_Subtitle", resourceCulture);
            }
        }
        
        public static string LinkCreation_v2_Init_Title {
            get {
                return ResourceManager.GetString("LinkCreation_v2_Init_Title", resourceCulture);
            }
        }
        
        public static string LinkCreation_v2_Openlimit_Subtitle {
            get {
                return ResourceManager.GetString("LinkCreation_v2_Openlimit_Subtitle", resourceCulture);
            }
        }
        
        public static string LinkCreation_v2_Openlimit_Times {
            get {
                return ResourceManager.GetString("LinkCreation_v2_Openlimit_Times", resourceCulture);
            }
        }
        
        public static string LinkCreation_v2_Password_Subtitle {
            get {
                return ResourceManager.GetString("LinkCreation_v2_Password_Subtitle", resourceCulture);
            }
        }
        
        public static string LinkCreation_v2_Settings_CanBeDownloaded {
            get {
                return ResourceManager.GetString("LinkCreation_v2_Settings_CanBeDownloaded", resourceCulture);
            }
        }
        
        public static string LinkCreation_v2_Settings_CanBeViewed {
            get {
                return ResourceManager.GetString("LinkCreation_v2_Settings_CanBeViewed", resourceCulture);
            }
        }
        
        public static string LinkCreation_v2_Settings_Description_Download {
            get {
                return ResourceManager.GetString("LinkCreation_v2_Settings_Description_Download", resourceCulture);
            }
        }
        
        public static string LinkCreation_v2_Settings_Description_DownloadOrView {
            get {
                return ResourceManager.GetString("LinkCreation_v2_Settings_Description_DownloadOrView", resourceCulture);
            }
        }
        
        public static string LinkCreation_v2_Settings_Description_DownloadProtected_Prefix {
            get {
                return ResourceManager.GetString("LinkCreation_v2_Settings_Description_DownloadProtected_Prefix", resourceCulture);
            }
        }
        
        public static string LinkCreation_v2_Settings_Description_Email_Notification_On {
            get {
                return ResourceManager.GetString("LinkCreation_v2_Settings_Description_Email_Notification_On", resourceCulture);
            }
        }
        
        public static string LinkCreation_v2_Settings_Description_Email_Notification_On_Creator {
            get {
                return ResourceManager.GetString("LinkCreation_v2_Settings_Description_Email_Notification_On_Creator", resourceCulture);
            }
        }
        
        public static string LinkCreation_v2_Settings_Description_Email_Notification_On_NotCreator {
            get {
                return ResourceManager.GetString("LinkCreation_v2_Settings_Description_Email_Notification_On_NotCreator", resourceCulture);
            }
        }
        
        public static string LinkCreation_v2_Settings_Description_Email_Notification_On2 {
            get {
                return ResourceManager.GetString("LinkCreation_v2_Settings_Description_Email_Notification_On2", resourceCulture);
            }
        }
        
        public static string LinkCreation_v2_Settings_Description_Email_Verification_On {
            get {
                return ResourceManager.GetString("LinkCreation_v2_Settings_Description_Email_Verification_On", resourceCulture);
            }
        }
        
        public static string LinkCreation_v2_Settings_Description_Expiration_1 {
            get {
                return ResourceManager.GetString("LinkCreation_v2_Settings_Description_Expiration_1", resourceCulture);
            }
        }
        
        public static string LinkCreation_v2_Settings_Description_Expiration_x {
            get {
                return ResourceManager.GetString("LinkCreation_v2_Settings_Description_Expiration_x", resourceCulture);
            }
        }
        
        public static string LinkCreation_v2_Settings_Description_Link_Settings {
            get {
                return ResourceManager.GetString("LinkCreation_v2_Settings_Description_Link_Settings", resourceCulture);
            }
        }
        
        public static string LinkCreation_v2_Settings_Description_Open_Limit_1 {
            get {
                return ResourceManager.GetString("LinkCreation_v2_Settings_Description_Open_Limit_1", resourceCulture);
            }
        }
        
        public static string LinkCreation_v2_Settings_Description_Open_Limit_x {
            get {
                return ResourceManager.GetString("LinkCreation_v2_Settings_Description_Open_Limit_x", resourceCulture);
            }
        }
        
        public static string LinkCreation_v2_Settings_Description_PageViewTracking {
            get {
                return ResourceManager.GetString("LinkCreation_v2_Settings_Description_PageViewTracking", resourceCulture);
            }
        }
        
        public static string LinkCreation_v2_Settings_Description_Password_On {
            get {
                return ResourceManager.GetString("LinkCreation_v2_Settings_Description_Password_On", resourceCulture);
            }
        }
        
        public static string LinkCreation_v2_Settings_Description_Prefix {
            get {
                return ResourceManager.GetString("LinkCreation_v2_Settings_Description_Prefix", resourceCulture);
            }
        }
        
        public static string LinkCreation_v2_Settings_Description_Target_File {
            get {
                return ResourceManager.GetString("LinkCreation_v2_Settings_Description_Target_File", resourceCulture);
            }
        }
        
        public static string LinkCreation_v2_Settings_Description_Target_Tresor {
            get {
                return ResourceManager.GetString("LinkCreation_v2_Settings_Description_Target_Tresor", resourceCulture);
            }
        }
        
        public static string LinkCreation_v2_Settings_Description_Watermark_File {
            get {
                return ResourceManager.GetString("LinkCreation_v2_Settings_Description_Watermark_File", resourceCulture);
            }
        }
        
        public static string LinkCreation_v2_Settings_Description_Watermark_Folder {
            get {
                return ResourceManager.GetString("LinkCreation_v2_Settings_Description_Watermark_Folder", resourceCulture);
            }
        }
        
        public static string LinkCreation_v2_Settings_Description_Watermark_Tresor {
            get {
                return ResourceManager.GetString("LinkCreation_v2_Settings_Description_Watermark_Tresor", resourceCulture);
            }
        }
        
        public static string LinkCreation_v2_Settings_Emailproviders_Popup_Title {
            get {
                return ResourceManager.GetString("LinkCreation_v2_Settings_Emailproviders_Popup_Title", resourceCulture);
            }
        }
        
        public static string LinkCreation_v2_Share_Copy_After {
            get {
                return ResourceManager.GetString("LinkCreation_v2_Share_Copy_After", resourceCulture);
            }
        }
        
        public static string LinkCreation_v2_Share_Copy_Before {
            get {
                return ResourceManager.GetString("LinkCreation_v2_Share_Copy_Before", resourceCulture);
            }
        }
        
        public static string Links_ActiveUntilHeader {
            get {
                return ResourceManager.GetString("Links_ActiveUntilHeader", resourceCulture);
            }
        }
        
        public static string Links_ContextMenuRemoveExpiredLinks {
            get {
                return ResourceManager.GetString("Links_ContextMenuRemoveExpiredLinks", resourceCulture);
            }
        }
        
        public static string Links_ContextMenuRevokeActiveLinks {
            get {
                return ResourceManager.GetString("Links_ContextMenuRevokeActiveLinks", resourceCulture);
            }
        }
        
        public static string Links_CreatedHeader {
            get {
                return ResourceManager.GetString("Links_CreatedHeader", resourceCulture);
            }
        }
        
        public static string Links_DownloadsHeader {
            get {
                return ResourceManager.GetString("Links_DownloadsHeader", resourceCulture);
            }
        }
        
        public static string Links_EmptyStateButton {
            get {
                return ResourceManager.GetString("Links_EmptyStateButton", resourceCulture);
            }
        }
        
        public static string Links_ExpiredDescription {
            get {
                return ResourceManager.GetString("Links_ExpiredDescription", resourceCulture);
            }
        }
        
        public static string Links_ExpiryHeader {
            get {
                return ResourceManager.GetString("Links_ExpiryHeader", resourceCulture);
            }
        }
        
        public static string Links_FileHeader {
            get {
                return ResourceManager.GetString("Links_FileHeader", resourceCulture);
            }
        }
        
        public static string Links_GlobalInfoPart1 {
            get {
                return ResourceManager.GetString("Links_GlobalInfoPart1", resourceCulture);
            }
        }
        
        public static string Links_GlobalInfoPart2 {
            get {
                return ResourceManager.GetString("Links_GlobalInfoPart2", resourceCulture);
            }
        }
        
        public static string Links_InactiveDescription {
            get {
                return ResourceManager.GetString("Links_InactiveDescription", resourceCulture);
            }
        }
        
        public static string Links_LinkHeader {
            get {
                return ResourceManager.GetString("Links_LinkHeader", resourceCulture);
            }
        }
        
        public static string Links_NameHeader {
            get {
                return ResourceManager.GetString("Links_NameHeader", resourceCulture);
            }
        }
        
        public static string Links_NewLink_ToolTip {
            get {
                return ResourceManager.GetString("Links_NewLink_ToolTip", resourceCulture);
            }
        }
        
        public static string Links_OpenCountUnknown {
            get {
                return ResourceManager.GetString("Links_OpenCountUnknown", resourceCulture);
            }
        }
        
        public static string Links_OpenedHeader {
            get {
                return ResourceManager.GetString("Links_OpenedHeader", resourceCulture);
            }
        }
        
        public static string Links_RemoveAllExpired {
            get {
                return ResourceManager.GetString("Links_RemoveAllExpired", resourceCulture);
            }
        }
        
        public static string Links_RemoveAllExpired_ToolTip {
            get {
                return ResourceManager.GetString("Links_RemoveAllExpired_ToolTip", resourceCulture);
            }
        }
        
        public static string Links_RemoveAllExpired_Visible {
            get {
                return ResourceManager.GetString("Links_RemoveAllExpired_Visible", resourceCulture);
            }
        }
        
        public static string Links_ShowAllUsersLinks_ToolTip {
            get {
                return ResourceManager.GetString("Links_ShowAllUsersLinks_ToolTip", resourceCulture);
            }
        }
        
        public static string Links_TabHeader {
            get {
                return ResourceManager.GetString("Links_TabHeader", resourceCulture);
            }
        }
        
        public static string LinkViewModel_ExpirationDateText_Unlimited {
            get {
                return ResourceManager.GetString("LinkViewModel_ExpirationDateText_Unlimited", resourceCulture);
            }
        }
        
        public static string LiveLink_EmptyPasswordModification {
            get {
                return ResourceManager.GetString("LiveLink_EmptyPasswordModification", resourceCulture);
            }
        }
        
        public static string LiveLink_EmptyPasswordModification_Message {
            get {
                return ResourceManager.GetString("LiveLink_EmptyPasswordModification_Message", resourceCulture);
            }
        }
        
        public static string LiveLink_EmptyPasswordModification_Title {
            get {
                return ResourceManager.GetString("LiveLink_EmptyPasswordModification_Title", resourceCulture);
            }
        }
        
        public static string LL_AccessLogs {
            get {
                return ResourceManager.GetString("LL_AccessLogs", resourceCulture);
            }
        }
        
        public static string LL_AccessLogsCheckBox {
            get {
                return ResourceManager.GetString("LL_AccessLogsCheckBox", resourceCulture);
            }
        }
        
        public static string LL_AccessLogsTooltipDescription {
            get {
                return ResourceManager.GetString("LL_AccessLogsTooltipDescription", resourceCulture);
            }
        }
        
        public static string LL_ActivateButton {
            get {
                return ResourceManager.GetString("LL_ActivateButton", resourceCulture);
            }
        }
        
        public static string LL_ActivateLinkTooltip {
            get {
                return ResourceManager.GetString("LL_ActivateLinkTooltip", resourceCulture);
            }
        }
        
        public static string LL_ActiveHeader {
            get {
                return ResourceManager.GetString("LL_ActiveHeader", resourceCulture);
            }
        }
        
        public static string LL_BasicUsersExpiration {
            get {
                return ResourceManager.GetString("LL_BasicUsersExpiration", resourceCulture);
            }
        }
        
        public static string LL_BasicUsersOpenLimit {
            get {
                return ResourceManager.GetString("LL_BasicUsersOpenLimit", resourceCulture);
            }
        }
        
        public static string LL_CannotCreateTresorLinksPermission {
            get {
                return ResourceManager.GetString("LL_CannotCreateTresorLinksPermission", resourceCulture);
            }
        }
        
        public static string LL_CannotCreateTresorLinksSubscription {
            get {
                return ResourceManager.GetString("LL_CannotCreateTresorLinksSubscription", resourceCulture);
            }
        }
        
        public static string LL_CopyLink {
            get {
                return ResourceManager.GetString("LL_CopyLink", resourceCulture);
            }
        }
        
        public static string LL_CreatedbyHeader {
            get {
                return ResourceManager.GetString("LL_CreatedbyHeader", resourceCulture);
            }
        }
        
        public static string LL_CreateFileLinkHeader {
            get {
                return ResourceManager.GetString("LL_CreateFileLinkHeader", resourceCulture);
            }
        }
        
        public static string LL_CreateFileLinkHeader_Activating {
            get {
                return ResourceManager.GetString("LL_CreateFileLinkHeader_Activating", resourceCulture);
            }
        }
        
        public static string LL_CreateFileLinkNoPermission {
            get {
                return ResourceManager.GetString("LL_CreateFileLinkNoPermission", resourceCulture);
            }
        }
        
        public static string LL_CreateFolderLinkHeader {
            get {
                return ResourceManager.GetString("LL_CreateFolderLinkHeader", resourceCulture);
            }
        }
        
        public static string LL_CreateFolderLinkHeader_Activating {
            get {
                return ResourceManager.GetString("LL_CreateFolderLinkHeader_Activating", resourceCulture);
            }
        }
        
        public static string LL_CreateFolderLinkNoPermission {
            get {
                return ResourceManager.GetString("LL_CreateFolderLinkNoPermission", resourceCulture);
            }
        }
        
        public static string LL_CreateHeader {
            get {
                return ResourceManager.GetString("LL_CreateHeader", resourceCulture);
            }
        }
        
        public static string LL_CreateLinkUnhandledError {
            get {
                return ResourceManager.GetString("LL_CreateLinkUnhandledError", resourceCulture);
            }
        }
        
        public static string LL_CreateLinkWithViewerPermission {
            get {
                return ResourceManager.GetString("LL_CreateLinkWithViewerPermission", resourceCulture);
            }
        }
        
        public static string LL_CreateTresorLinkHeader {
            get {
                return ResourceManager.GetString("LL_CreateTresorLinkHeader", resourceCulture);
            }
        }
        
        public static string LL_CreateTresorLinkHeader_Activating {
            get {
                return ResourceManager.GetString("LL_CreateTresorLinkHeader_Activating", resourceCulture);
            }
        }
        
        public static string LL_CreatorOnShareScreen {
            get {
                return ResourceManager.GetString("LL_CreatorOnShareScreen", resourceCulture);
            }
        }
        
        public static string LL_DisabledByPolicy {
            get {
                return ResourceManager.GetString("LL_DisabledByPolicy", resourceCulture);
            }
        }
        
        public static string LL_DownloadCountLimitReached_Business {
            get {
                return ResourceManager.GetString("LL_DownloadCountLimitReached_Business", resourceCulture);
            }
        }
        
        public static string LL_DownloadLimitOff {
            get {
                return ResourceManager.GetString("LL_DownloadLimitOff", resourceCulture);
            }
        }
        
        public static string LL_DownloadsForUnlimited {
            get {
                return ResourceManager.GetString("LL_DownloadsForUnlimited", resourceCulture);
            }
        }
        
        public static string LL_DrmFoldersForbidden {
            get {
                return ResourceManager.GetString("LL_DrmFoldersForbidden", resourceCulture);
            }
        }
        
        public static string LL_DrmProtectedFilesForbidden {
            get {
                return ResourceManager.GetString("LL_DrmProtectedFilesForbidden", resourceCulture);
            }
        }
        
        public static string LL_DrmTresorsForbidden {
            get {
                return ResourceManager.GetString("LL_DrmTresorsForbidden", resourceCulture);
            }
        }
        
        public static string LL_EditConfirm {
            get {
                return ResourceManager.GetString("LL_EditConfirm", resourceCulture);
            }
        }
        
        public static string LL_EditHeader {
            get {
                return ResourceManager.GetString("LL_EditHeader", resourceCulture);
            }
        }
        
        public static string LL_EditLink {
            get {
                return ResourceManager.GetString("LL_EditLink", resourceCulture);
            }
        }
        
        public static string LL_EditLinkFailedHeader {
            get {
                return ResourceManager.GetString("LL_EditLinkFailedHeader", resourceCulture);
            }
        }
        
        public static string LL_EditLinkNoPermission {
            get {
                return ResourceManager.GetString("LL_EditLinkNoPermission", resourceCulture);
            }
        }
        
        public static string LL_EditLinkPlanError {
            get {
                return ResourceManager.GetString("LL_EditLinkPlanError", resourceCulture);
            }
        }
        
        public static string LL_EditLinkPlanForbidden {
            get {
                return ResourceManager.GetString("LL_EditLinkPlanForbidden", resourceCulture);
            }
        }
        
        public static string LL_EditLinkWarningOthers {
            get {
                return ResourceManager.GetString("LL_EditLinkWarningOthers", resourceCulture);
            }
        }
        
        public static string LL_EditLiveLinkButton {
            get {
                return ResourceManager.GetString("LL_EditLiveLinkButton", resourceCulture);
            }
        }
        
        public static string LL_EditPasswordEmptyState {
            get {
                return ResourceManager.GetString("LL_EditPasswordEmptyState", resourceCulture);
            }
        }
        
        public static string LL_EmailLink {
            get {
                return ResourceManager.GetString("LL_EmailLink", resourceCulture);
            }
        }
        
        public static string LL_EmailVerificationTooltipDescription {
            get {
                return ResourceManager.GetString("LL_EmailVerificationTooltipDescription", resourceCulture);
            }
        }
        
        public static string LL_ExpirationOff {
            get {
                return ResourceManager.GetString("LL_ExpirationOff", resourceCulture);
            }
        }
        
        public static string LL_ExpireDaysReaced_Business {
            get {
                return ResourceManager.GetString("LL_ExpireDaysReaced_Business", resourceCulture);
            }
        }
        
        public static string LL_ExpiredHeader {
            get {
                return ResourceManager.GetString("LL_ExpiredHeader", resourceCulture);
            }
        }
        
        public static string LL_ExpiresDays {
            get {
                return ResourceManager.GetString("LL_ExpiresDays", resourceCulture);
            }
        }
        
        public static string LL_ExplainLiveLinks_Part2_File {
            get {
                return ResourceManager.GetString("LL_ExplainLiveLinks_Part2_File", resourceCulture);
            }
        }
        
        public static string LL_ExplainLiveLinks_Part2_Folder {
            get {
                return ResourceManager.GetString("LL_ExplainLiveLinks_Part2_Folder", resourceCulture);
            }
        }
        
        public static string LL_FailedToActivateDescription {
            get {
                return ResourceManager.GetString("LL_FailedToActivateDescription", resourceCulture);
            }
        }
        
        public static string LL_FailedToActivateHeader {
            get {
                return ResourceManager.GetString("LL_FailedToActivateHeader", resourceCulture);
            }
        }
        
        public static string LL_FailedToPrepareLinkGeneral {
            get {
                return ResourceManager.GetString("LL_FailedToPrepareLinkGeneral", resourceCulture);
            }
        }
        
        public static string LL_FailedToRevoke {
            get {
                return ResourceManager.GetString("LL_FailedToRevoke", resourceCulture);
            }
        }
    }
}
