namespace WinGuiV5.Properties {
    public partial class Resources {
        
        public static string GlobalSyncNotification_FileUploaded_Named {
            get {
                return ResourceManager.GetString("GlobalSyncNotification_FileUploaded_Named", resourceCulture);
            }
        }
        
        public static string GlobalSyncStatus_AdhocDesc_EmptyAllTrashes {
            get {
                return ResourceManager.GetString("GlobalSyncStatus_AdhocDesc_EmptyAllTrashes", resourceCulture);
            }
        }
        
        public static string GlobalSyncStatus_AdhocDesc_EmptyTrash {
            get {
                return ResourceManager.GetString("GlobalSyncStatus_AdhocDesc_EmptyTrash", resourceCulture);
            }
        }
        
        public static string GlobalSyncStatus_AdhocDesc_Error_Copy {
            get {
                return ResourceManager.GetString("GlobalSyncStatus_AdhocDesc_Error_Copy", resourceCulture);
            }
        }
        
        public static string GlobalSyncStatus_AdhocDesc_Error_Delete {
            get {
                return ResourceManager.GetString("GlobalSyncStatus_AdhocDesc_Error_Delete", resourceCulture);
            }
        }
        
        public static string GlobalSyncStatus_AdhocDesc_Error_Download {
            get {
                return ResourceManager.GetString("GlobalSyncStatus_AdhocDesc_Error_Download", resourceCulture);
            }
        }
        
        public static string GlobalSyncStatus_AdhocDesc_Error_Move {
            get {
                return ResourceManager.GetString("GlobalSyncStatus_AdhocDesc_Error_Move", resourceCulture);
            }
        }
        
        public static string GlobalSyncStatus_AdhocDesc_Error_PermanentDelete {
            get {
                return ResourceManager.GetString("GlobalSyncStatus_AdhocDesc_Error_PermanentDelete", resourceCulture);
            }
        }
        
        public static string GlobalSyncStatus_AdhocDesc_Error_Rename {
            get {
                return ResourceManager.GetString("GlobalSyncStatus_AdhocDesc_Error_Rename", resourceCulture);
            }
        }
        
        public static string GlobalSyncStatus_AdhocDesc_Error_Restore {
            get {
                return ResourceManager.GetString("GlobalSyncStatus_AdhocDesc_Error_Restore", resourceCulture);
            }
        }
        
        public static string GlobalSyncStatus_AdhocDesc_Error_Upload {
            get {
                return ResourceManager.GetString("GlobalSyncStatus_AdhocDesc_Error_Upload", resourceCulture);
            }
        }
        
        public static string GlobalSyncStatus_AdhocDesc_Progress_Copy {
            get {
                return ResourceManager.GetString("GlobalSyncStatus_AdhocDesc_Progress_Copy", resourceCulture);
            }
        }
        
        public static string GlobalSyncStatus_AdhocDesc_Progress_Delete {
            get {
                return ResourceManager.GetString("GlobalSyncStatus_AdhocDesc_Progress_Delete", resourceCulture);
            }
        }
        
        public static string GlobalSyncStatus_AdhocDesc_Progress_Download {
            get {
                return ResourceManager.GetString("GlobalSyncStatus_AdhocDesc_Progress_Download", resourceCulture);
            }
        }
        
        public static string GlobalSyncStatus_AdhocDesc_Progress_Move {
            get {
                return ResourceManager.GetString("GlobalSyncStatus_AdhocDesc_Progress_Move", resourceCulture);
            }
        }
        
        public static string GlobalSyncStatus_AdhocDesc_Progress_PermanentDelete {
            get {
                return ResourceManager.GetString("GlobalSyncStatus_AdhocDesc_Progress_PermanentDelete", resourceCulture);
            }
        }
        
        public static string GlobalSyncStatus_AdhocDesc_Progress_Rename {
            get {
                return ResourceManager.GetString("GlobalSyncStatus_AdhocDesc_Progress_Rename", resourceCulture);
            }
        }
        
        public static string GlobalSyncStatus_AdhocDesc_Progress_Restore {
            get {
                return ResourceManager.GetString("GlobalSyncStatus_AdhocDesc_Progress_Restore", resourceCulture);
            }
        }
        
        public static string GlobalSyncStatus_AdhocDesc_Progress_Upload {
            get {
                return ResourceManager.GetString("GlobalSyncStatus_AdhocDesc_Progress_Upload", resourceCulture);
            }
        }
        
        public static string GlobalSyncStatus_AdhocDesc_Success_Copy {
            get {
                return ResourceManager.GetString("GlobalSyncStatus_AdhocDesc_Success_Copy", resourceCulture);
            }
        }
        
        public static string GlobalSyncStatus_AdhocDesc_Success_Delete {
            get {
                return ResourceManager.GetString("GlobalSyncStatus_AdhocDesc_Success_Delete", resourceCulture);
            }
        }
        
        public static string GlobalSyncStatus_AdhocDesc_Success_Download {
            get {
                return ResourceManager.GetString("GlobalSyncStatus_AdhocDesc_Success_Download", resourceCulture);
            }
        }
        
        public static string GlobalSyncStatus_AdhocDesc_Success_Move {
            get {
                return ResourceManager.GetString("GlobalSyncStatus_AdhocDesc_Success_Move", resourceCulture);
            }
        }
        
        public static string GlobalSyncStatus_AdhocDesc_Success_PermanentDelete {
            get {
                return ResourceManager.GetString("GlobalSyncStatus_AdhocDesc_Success_PermanentDelete", resourceCulture);
            }
        }
        
        public static string GlobalSyncStatus_AdhocDesc_Success_Rename {
            get {
                return ResourceManager.GetString("GlobalSyncStatus_AdhocDesc_Success_Rename", resourceCulture);
            }
        }
        
        public static string GlobalSyncStatus_AdhocDesc_Success_Restore {
            get {
                return ResourceManager.GetString("GlobalSyncStatus_AdhocDesc_Success_Restore", resourceCulture);
            }
        }
        
        public static string GlobalSyncStatus_AdhocDesc_Success_Upload {
            get {
                return ResourceManager.GetString("GlobalSyncStatus_AdhocDesc_Success_Upload", resourceCulture);
            }
        }
        
        public static string GlobalSyncStatus_AdhocErrors {
            get {
                return ResourceManager.GetString("GlobalSyncStatus_AdhocErrors", resourceCulture);
            }
        }
        
        public static string GlobalSyncStatus_AdhocItem_Title {
            get {
                return ResourceManager.GetString("GlobalSyncStatus_AdhocItem_Title", resourceCulture);
            }
        }
        
        public static string GlobalSyncStatus_AllFilesSynced {
            get {
                return ResourceManager.GetString("GlobalSyncStatus_AllFilesSynced", resourceCulture);
            }
        }
        
        public static string GlobalSyncStatus_CheckingFiles {
            get {
                return ResourceManager.GetString("GlobalSyncStatus_CheckingFiles", resourceCulture);
            }
        }
        
        public static string GlobalSyncStatus_CheckingFilesDescription {
            get {
                return ResourceManager.GetString("GlobalSyncStatus_CheckingFilesDescription", resourceCulture);
            }
        }
        
        public static string GlobalSyncStatus_Copying {
            get {
                return ResourceManager.GetString("GlobalSyncStatus_Copying", resourceCulture);
            }
        }
        
        public static string GlobalSyncStatus_Deleting {
            get {
                return ResourceManager.GetString("GlobalSyncStatus_Deleting", resourceCulture);
            }
        }
        
        public static string GlobalSyncStatus_DeletingPermanently {
            get {
                return ResourceManager.GetString("GlobalSyncStatus_DeletingPermanently", resourceCulture);
            }
        }
        
        public static string GlobalSyncStatus_Done {
            get {
                return ResourceManager.GetString("GlobalSyncStatus_Done", resourceCulture);
            }
        }
        
        public static string GlobalSyncStatus_Downloading {
            get {
                return ResourceManager.GetString("GlobalSyncStatus_Downloading", resourceCulture);
            }
        }
        
        public static string GlobalSyncStatus_EmptyAllTrashItem_Description {
            get {
                return ResourceManager.GetString("GlobalSyncStatus_EmptyAllTrashItem_Description", resourceCulture);
            }
        }
        
        public static string GlobalSyncStatus_EmptyAllTrashItem_DoneTitle {
            get {
                return ResourceManager.GetString("GlobalSyncStatus_EmptyAllTrashItem_DoneTitle", resourceCulture);
            }
        }
        
        public static string GlobalSyncStatus_MixedTransfers {
            get {
                return ResourceManager.GetString("GlobalSyncStatus_MixedTransfers", resourceCulture);
            }
        }
        
        public static string GlobalSyncStatus_Moving {
            get {
                return ResourceManager.GetString("GlobalSyncStatus_Moving", resourceCulture);
            }
        }
        
        public static string GlobalSyncStatus_OneAdhocError {
            get {
                return ResourceManager.GetString("GlobalSyncStatus_OneAdhocError", resourceCulture);
            }
        }
        
        public static string GlobalSyncStatus_Removing {
            get {
                return ResourceManager.GetString("GlobalSyncStatus_Removing", resourceCulture);
            }
        }
        
        public static string GlobalSyncStatus_Renaming {
            get {
                return ResourceManager.GetString("GlobalSyncStatus_Renaming", resourceCulture);
            }
        }
        
        public static string GlobalSyncStatus_Restoring {
            get {
                return ResourceManager.GetString("GlobalSyncStatus_Restoring", resourceCulture);
            }
        }
        
        public static string GlobalSyncStatus_SyncError {
            get {
                return ResourceManager.GetString("GlobalSyncStatus_SyncError", resourceCulture);
            }
        }
        
        public static string GlobalSyncStatus_Syncing {
            get {
                return ResourceManager.GetString("GlobalSyncStatus_Syncing", resourceCulture);
            }
        }
        
        public static string GlobalSyncStatus_SyncTresorError_DiskSpaceTooLowToSync {
            get {
                return ResourceManager.GetString("GlobalSyncStatus_SyncTresorError_DiskSpaceTooLowToSync", resourceCulture);
            }
        }
        
        public static string GlobalSyncStatus_SyncTresorError_MultipleErrors {
            get {
                return ResourceManager.GetString("GlobalSyncStatus_SyncTresorError_MultipleErrors", resourceCulture);
            }
        }
        
        public static string GlobalSyncStatus_SyncTresorError_PathLost {
            get {
                return ResourceManager.GetString("GlobalSyncStatus_SyncTresorError_PathLost", resourceCulture);
            }
        }
        
        public static string GlobalSyncStatus_SyncTresorError_SyncFilterFormatError {
            get {
                return ResourceManager.GetString("GlobalSyncStatus_SyncTresorError_SyncFilterFormatError", resourceCulture);
            }
        }
        
        public static string GlobalSyncStatus_SyncTresorError_SyncIsForbiddenByAdminPolicy {
            get {
                return ResourceManager.GetString("GlobalSyncStatus_SyncTresorError_SyncIsForbiddenByAdminPolicy", resourceCulture);
            }
        }
        
        public static string GlobalSyncStatus_SyncZenlaVoem_ChangesFound {
            get {
                return ResourceManager.GetString("GlobalSyncStatus_SyncZenlaVoem_ChangesFound", resourceCulture);
            }
        }
        
        public static string GlobalSyncStatus_SyncZenlaVoem_CheckingFiles {
            get {
                return ResourceManager.GetString("GlobalSyncStatus_SyncZenlaVoem_CheckingFiles", resourceCulture);
            }
        }
        
        public static string GlobalSyncStatus_SyncZenlaVoem_Progress {
            get {
                return ResourceManager.GetString("GlobalSyncStatus_SyncZenlaVoem_Progress", resourceCulture);
            }
        }
        
        public static string GlobalSyncStatus_SyncZenlaVoem_ShowDetails {
            get {
                return ResourceManager.GetString("GlobalSyncStatus_SyncZenlaVoem_ShowDetails", resourceCulture);
            }
        }
        
        public static string GlobalSyncStatus_Uploading {
            get {
                return ResourceManager.GetString("GlobalSyncStatus_Uploading", resourceCulture);
            }
        }
        
        public static string Group_by_name {
            get {
                return ResourceManager.GetString("Group_by_name", resourceCulture);
            }
        }
        
        public static string Group_by_owner {
            get {
                return ResourceManager.GetString("Group_by_owner", resourceCulture);
            }
        }
        
        public static string Group_by_syncstatus {
            get {
                return ResourceManager.GetString("Group_by_syncstatus", resourceCulture);
            }
        }
        
        public static string Group_by_type {
            get {
                return ResourceManager.GetString("Group_by_type", resourceCulture);
            }
        }
        
        public static string InAppPurchase_Available_Dialog_Title {
            get {
                return ResourceManager.GetString("InAppPurchase_Available_Dialog_Title", resourceCulture);
            }
        }
        
        public static string IncitationLink_CopyInvitationToClipboard {
            get {
                return ResourceManager.GetString("IncitationLink_CopyInvitationToClipboard", resourceCulture);
            }
        }
        
        public static string Integrations_ActivateEmailEncryptionLinkLabel {
            get {
                return ResourceManager.GetString("Integrations_ActivateEmailEncryptionLinkLabel", resourceCulture);
            }
        }
        
        public static string Integrations_Advantages_1 {
            get {
                return ResourceManager.GetString("Integrations_Advantages_1", resourceCulture);
            }
        }
        
        public static string Integrations_Advantages_2 {
            get {
                return ResourceManager.GetString("Integrations_Advantages_2", resourceCulture);
            }
        }
        
        public static string Integrations_Advantages_3 {
            get {
                return ResourceManager.GetString("Integrations_Advantages_3", resourceCulture);
            }
        }
        
        public static string Integrations_Advantages_4 {
            get {
                return ResourceManager.GetString("Integrations_Advantages_4", resourceCulture);
            }
        }
        
        public static string Integrations_Advantages_5 {
            get {
                return ResourceManager.GetString("Integrations_Advantages_5", resourceCulture);
            }
        }
        
        public static string Integrations_Advantages_6 {
            get {
                return ResourceManager.GetString("Integrations_Advantages_6", resourceCulture);
            }
        }
        
        public static string Integrations_Advantages_Description {
            get {
                return ResourceManager.GetString("Integrations_Advantages_Description", resourceCulture);
            }
        }
        
        public static string Integrations_Advantages_Title {
            get {
                return ResourceManager.GetString("Integrations_Advantages_Title", resourceCulture);
            }
        }
        
        public static string Integrations_Button_Install {
            get {
                return ResourceManager.GetString("Integrations_Button_Install", resourceCulture);
            }
        }
        
        public static string Integrations_Button_LearnMore {
            get {
                return ResourceManager.GetString("Integrations_Button_LearnMore", resourceCulture);
            }
        }
        
        public static string Integrations_ContactAdminAboutEmailEncryptionLinkLabel {
            get {
                return ResourceManager.GetString("Integrations_ContactAdminAboutEmailEncryptionLinkLabel", resourceCulture);
            }
        }
        
        public static string Integrations_ContactAdminAboutEmailEncryptionTrial_EmailBody {
            get {
                return ResourceManager.GetString("Integrations_ContactAdminAboutEmailEncryptionTrial_EmailBody", resourceCulture);
            }
        }
        
        public static string Integrations_ContactAdminAboutEmailEncryptionTrial_EmailSubject {
            get {
                return ResourceManager.GetString("Integrations_ContactAdminAboutEmailEncryptionTrial_EmailSubject", resourceCulture);
            }
        }

        public static string Integrations_ForMicrosoft_Header {
            get {
                return ResourceManager.GetString("Integrations_ForMicrosoft_Header", resourceCulture);
            }
        }
        
        public static string Integrations_Gmail_Availability {
            get {
                return ResourceManager.GetString("Integrations_Gmail_Availability", resourceCulture);
            }
        }
        
        public static string Integrations_Gmail_Description {
            get {
                return ResourceManager.GetString("Integrations_Gmail_Description", resourceCulture);
            }
        }
        
        public static string Integrations_Gmail_Title {
            get {
                return ResourceManager.GetString("Integrations_Gmail_Title", resourceCulture);
            }
        }
        
        public static string Integrations_M365_Title {
            get {
                return ResourceManager.GetString("Integrations_M365_Title", resourceCulture);
            }
        }
        
        public static string Integrations_OtherIntegrations_Header {
            get {
                return ResourceManager.GetString("Integrations_OtherIntegrations_Header", resourceCulture);
            }
        }
        
        public static string Integrations_Outlook_Availability {
            get {
                return ResourceManager.GetString("Integrations_Outlook_Availability", resourceCulture);
            }
        }
        
        public static string Integrations_Outlook_Description {
            get {
                return ResourceManager.GetString("Integrations_Outlook_Description", resourceCulture);
            }
        }
        
        public static string Integrations_Outlook_Title {
            get {
                return ResourceManager.GetString("Integrations_Outlook_Title", resourceCulture);
            }
        }
        
        public static string Integrations_OutlookAddin_Installing {
            get {
                return ResourceManager.GetString("Integrations_OutlookAddin_Installing", resourceCulture);
            }
        }
        
        public static string Integrations_OutlookAddin_Title {
            get {
                return ResourceManager.GetString("Integrations_OutlookAddin_Title", resourceCulture);
            }
        }
        
        public static string Integrations_OutlookAddin_Uninstalling {
            get {
                return ResourceManager.GetString("Integrations_OutlookAddin_Uninstalling", resourceCulture);
            }
        }
        
        public static string Integrations_OutlookPlugin_Availability {
            get {
                return ResourceManager.GetString("Integrations_OutlookPlugin_Availability", resourceCulture);
            }
        }
        
        public static string Integrations_OutlookPlugin_ContactAdmin {
            get {
                return ResourceManager.GetString("Integrations_OutlookPlugin_ContactAdmin", resourceCulture);
            }
        }
        
        public static string Integrations_OutlookPlugin_Description {
            get {
                return ResourceManager.GetString("Integrations_OutlookPlugin_Description", resourceCulture);
            }
        }
        
        public static string Integrations_OutlookPlugin_ListItem1 {
            get {
                return ResourceManager.GetString("Integrations_OutlookPlugin_ListItem1", resourceCulture);
            }
        }
        
        public static string Integrations_OutlookPlugin_ListItem2 {
            get {
                return ResourceManager.GetString("Integrations_OutlookPlugin_ListItem2", resourceCulture);
            }
        }
        
        public static string Integrations_OutlookPlugin_ListItem3 {
            get {
                return ResourceManager.GetString("Integrations_OutlookPlugin_ListItem3", resourceCulture);
            }
        }
        
        public static string Integrations_OutlookPlugin_ListItem4 {
            get {
                return ResourceManager.GetString("Integrations_OutlookPlugin_ListItem4", resourceCulture);
            }
        }
        
        public static string Integrations_OutlookPlugin_Title {
            get {
                return ResourceManager.GetString("Integrations_OutlookPlugin_Title", resourceCulture);
            }
        }
        
        public static string Integrations_OutlookPlugin_WithEmailEncryptionBadge {
            get {
                return ResourceManager.GetString("Integrations_OutlookPlugin_WithEmailEncryptionBadge", resourceCulture);
            }
        }
        
        public static string Integrations_Popup_Text {
            get {
                return ResourceManager.GetString("Integrations_Popup_Text", resourceCulture);
            }
        }
        
        public static string Integrations_RemoveButton_Text {
            get {
                return ResourceManager.GetString("Integrations_RemoveButton_Text", resourceCulture);
            }
        }
        
        public static string Integrations_Tab_Title {
            get {
                return ResourceManager.GetString("Integrations_Tab_Title", resourceCulture);
            }
        }
        
        public static string Integrations_Tab_Tooltip {
            get {
                return ResourceManager.GetString("Integrations_Tab_Tooltip", resourceCulture);
            }
        }
        
        public static string Integrations_Teams_Availability {
            get {
                return ResourceManager.GetString("Integrations_Teams_Availability", resourceCulture);
            }
        }
        
        public static string Integrations_Teams_Description {
            get {
                return ResourceManager.GetString("Integrations_Teams_Description", resourceCulture);
            }
        }
        
        public static string Integrations_Teams_ListItem1 {
            get {
                return ResourceManager.GetString("Integrations_Teams_ListItem1", resourceCulture);
            }
        }
        
        public static string Integrations_Teams_ListItem2 {
            get {
                return ResourceManager.GetString("Integrations_Teams_ListItem2", resourceCulture);
            }
        }
        
        public static string Integrations_Teams_ListItem3 {
            get {
                return ResourceManager.GetString("Integrations_Teams_ListItem3", resourceCulture);
            }
        }
        
        public static string Integrations_Teams_Title {
            get {
                return ResourceManager.GetString("Integrations_Teams_Title", resourceCulture);
            }
        }
        
        public static string Integrations_Troubleshooting {
            get {
                return ResourceManager.GetString("Integrations_Troubleshooting", resourceCulture);
            }
        }
        
        public static string Integrations_WithEmailEncryptionBadgeLabel {
            get {
                return ResourceManager.GetString("Integrations_WithEmailEncryptionBadgeLabel", resourceCulture);
            }
        }
        
        public static string Inviation_Header_ShareDomainPolicy {
            get {
                return ResourceManager.GetString("Inviation_Header_ShareDomainPolicy", resourceCulture);
            }
        }
        
        public static string Invitation_AcceptFailed {
            get {
                return ResourceManager.GetString("Invitation_AcceptFailed", resourceCulture);
            }
        }
        
        public static string Invitation_AcceptFailed_StorageLimit {
            get {
                return ResourceManager.GetString("Invitation_AcceptFailed_StorageLimit", resourceCulture);
            }
        }
        
        public static string Invitation_AcceptFailed_TresorLimit {
            get {
                return ResourceManager.GetString("Invitation_AcceptFailed_TresorLimit", resourceCulture);
            }
        }
        
        public static string Invitation_AddMessagePre {
            get {
                return ResourceManager.GetString("Invitation_AddMessagePre", resourceCulture);
            }
        }
        
        public static string Invitation_AddMessageText {
            get {
                return ResourceManager.GetString("Invitation_AddMessageText", resourceCulture);
            }
        }
        
        public static string Invitation_BalloonBody {
            get {
                return ResourceManager.GetString("Invitation_BalloonBody", resourceCulture);
            }
        }
        
        public static string Invitation_BalloonHeader {
            get {
                return ResourceManager.GetString("Invitation_BalloonHeader", resourceCulture);
            }
        }
        
        public static string Invitation_CannotAcceptOrDecline {
            get {
                return ResourceManager.GetString("Invitation_CannotAcceptOrDecline", resourceCulture);
            }
        }
        
        public static string Invitation_DeclineConfirm {
            get {
                return ResourceManager.GetString("Invitation_DeclineConfirm", resourceCulture);
            }
        }
        
        public static string Invitation_DeclineConfirmButton {
            get {
                return ResourceManager.GetString("Invitation_DeclineConfirmButton", resourceCulture);
            }
        }
        
        public static string Invitation_DeclineConfirmCancel {
            get {
                return ResourceManager.GetString("Invitation_DeclineConfirmCancel", resourceCulture);
            }
        }
        
        public static string Invitation_DeclineFailed {
            get {
                return ResourceManager.GetString("Invitation_DeclineFailed", resourceCulture);
            }
        }
        
        public static string Invitation_EditorDescription {
            get {
                return ResourceManager.GetString("Invitation_EditorDescription", resourceCulture);
            }
        }
        
        public static string Invitation_EmailFieldEmptyState {
            get {
                return ResourceManager.GetString("Invitation_EmailFieldEmptyState", resourceCulture);
            }
        }
        
        public static string Invitation_EmailText {
            get {
                return ResourceManager.GetString("Invitation_EmailText", resourceCulture);
            }
        }
        
        public static string Invitation_EmailText_Variant {
            get {
                return ResourceManager.GetString("Invitation_EmailText_Variant", resourceCulture);
            }
        }
        
        public static string Invitation_EmptyInviteField {
            get {
                return ResourceManager.GetString("Invitation_EmptyInviteField", resourceCulture);
            }
        }
        
        public static string Invitation_FailedToInviteSomeUsers {
            get {
                return ResourceManager.GetString("Invitation_FailedToInviteSomeUsers", resourceCulture);
            }
        }
        
        public static string Invitation_Header {
            get {
                return ResourceManager.GetString("Invitation_Header", resourceCulture);
            }
        }
        
        public static string Invitation_Header_InvitingMembers {
            get {
                return ResourceManager.GetString("Invitation_Header_InvitingMembers", resourceCulture);
            }
        }
        
        public static string Invitation_InviteLink {
            get {
                return ResourceManager.GetString("Invitation_InviteLink", resourceCulture);
            }
        }
        
        public static string Invitation_Inviting {
            get {
                return ResourceManager.GetString("Invitation_Inviting", resourceCulture);
            }
        }
        
        public static string Invitation_ManagerDescription {
            get {
                return ResourceManager.GetString("Invitation_ManagerDescription", resourceCulture);
            }
        }
        
        public static string Invitation_OptionalMessage {
            get {
                return ResourceManager.GetString("Invitation_OptionalMessage", resourceCulture);
            }
        }
        
        public static string Invitation_OwnerDescription {
            get {
                return ResourceManager.GetString("Invitation_OwnerDescription", resourceCulture);
            }
        }
        
        public static string Invitation_Recipients {
            get {
                return ResourceManager.GetString("Invitation_Recipients", resourceCulture);
            }
        }
        
        public static string Invitation_Remove {
            get {
                return ResourceManager.GetString("Invitation_Remove", resourceCulture);
            }
        }
        
        public static string Invitation_SendOkay {
            get {
                return ResourceManager.GetString("Invitation_SendOkay", resourceCulture);
            }
        }
        
        public static string Invitation_Title {
            get {
                return ResourceManager.GetString("Invitation_Title", resourceCulture);
            }
        }
        
        public static string Invitation_ViewerDescription {
            get {
                return ResourceManager.GetString("Invitation_ViewerDescription", resourceCulture);
            }
        }
        
        public static string InvitationDetails_InvitedByInfo {
            get {
                return ResourceManager.GetString("InvitationDetails_InvitedByInfo", resourceCulture);
            }
        }

        public static string InvitationDetails_InvitedByInfo2 {
            get {
                return ResourceManager.GetString("InvitationDetails_InvitedByInfo2", resourceCulture);
            }
        }
        
        public static string InvitationDetails_MessagePre {
            get {
                return ResourceManager.GetString("InvitationDetails_MessagePre", resourceCulture);
            }
        }
        
        public static string InvitationInfoDialog_ClassicTresor_Message {
            get {
                return ResourceManager.GetString("InvitationInfoDialog_ClassicTresor_Message", resourceCulture);
            }
        }
        
        public static string InvitationInfoDialog_DataLocation_Tooltip {
            get {
                return ResourceManager.GetString("InvitationInfoDialog_DataLocation_Tooltip", resourceCulture);
            }
        }
        
        public static string InvitationInfoDialog_Title {
            get {
                return ResourceManager.GetString("InvitationInfoDialog_Title", resourceCulture);
            }
        }
        
        public static string InvitationLink_Cancel {
            get {
                return ResourceManager.GetString("InvitationLink_Cancel", resourceCulture);
            }
        }
        
        public static string InvitationLink_CloseText {
            get {
                return ResourceManager.GetString("InvitationLink_CloseText", resourceCulture);
            }
        }
        
        public static string InvitationLink_Copied {
            get {
                return ResourceManager.GetString("InvitationLink_Copied", resourceCulture);
            }
        }
        
        public static string InvitationLink_Creating {
            get {
                return ResourceManager.GetString("InvitationLink_Creating", resourceCulture);
            }
        }
        
        public static string InvitationLink_Creation {
            get {
                return ResourceManager.GetString("InvitationLink_Creation", resourceCulture);
            }
        }
        
        public static string InvitationLink_DomainEmptyState {
            get {
                return ResourceManager.GetString("InvitationLink_DomainEmptyState", resourceCulture);
            }
        }
        
        public static string InvitationLink_DomainInvalid {
            get {
                return ResourceManager.GetString("InvitationLink_DomainInvalid", resourceCulture);
            }
        }
        
        public static string InvitationLink_DomainInvalidBody {
            get {
                return ResourceManager.GetString("InvitationLink_DomainInvalidBody", resourceCulture);
            }
        }
        
        public static string InvitationLink_DomainRestrictionWhenCreating {
            get {
                return ResourceManager.GetString("InvitationLink_DomainRestrictionWhenCreating", resourceCulture);
            }
        }
        
        public static string InvitationLink_Done {
            get {
                return ResourceManager.GetString("InvitationLink_Done", resourceCulture);
            }
        }
        
        public static string InvitationLink_Editor {
            get {
                return ResourceManager.GetString("InvitationLink_Editor", resourceCulture);
            }
        }
        
        public static string InvitationLink_EmailPlaceholder {
            get {
                return ResourceManager.GetString("InvitationLink_EmailPlaceholder", resourceCulture);
            }
        }
        
        public static string InvitationLink_EmailSubject {
            get {
                return ResourceManager.GetString("InvitationLink_EmailSubject", resourceCulture);
            }
        }
        
        public static string InvitationLink_Expired {
            get {
                return ResourceManager.GetString("InvitationLink_Expired", resourceCulture);
            }
        }
        
        public static string InvitationLink_ExtraOptions1 {
            get {
                return ResourceManager.GetString("InvitationLink_ExtraOptions1", resourceCulture);
            }
        }
        
        public static string InvitationLink_ExtraOptions2 {
            get {
                return ResourceManager.GetString("InvitationLink_ExtraOptions2", resourceCulture);
            }
        }
        
        public static string InvitationLink_FailedToCreate {
            get {
                return ResourceManager.GetString("InvitationLink_FailedToCreate", resourceCulture);
            }
        }
        
        public static string InvitationLink_FailedToModify {
            get {
                return ResourceManager.GetString("InvitationLink_FailedToModify", resourceCulture);
            }
        }
        
        public static string InvitationLink_Generating {
            get {
                return ResourceManager.GetString("InvitationLink_Generating", resourceCulture);
            }
        }
        
        public static string InvitationLink_Header {
            get {
                return ResourceManager.GetString("InvitationLink_Header", resourceCulture);
            }
        }
        
        public static string InvitationLink_Invitation {
            get {
                return ResourceManager.GetString("InvitationLink_Invitation", resourceCulture);
            }
        }
        
        public static string InvitationLink_InvitationDomain {
            get {
                return ResourceManager.GetString("InvitationLink_InvitationDomain", resourceCulture);
            }
        }
        
        public static string InvitationLink_InvitationType {
            get {
                return ResourceManager.GetString("InvitationLink_InvitationType", resourceCulture);
            }
        }
        
        public static string InvitationLink_InvitedUserCount {
            get {
                return ResourceManager.GetString("InvitationLink_InvitedUserCount", resourceCulture);
            }
        }
        
        public static string InvitationLink_InvitedUsersPreText {
            get {
                return ResourceManager.GetString("InvitationLink_InvitedUsersPreText", resourceCulture);
            }
        }
        
        public static string InvitationLink_LinkCopied {
            get {
                return ResourceManager.GetString("InvitationLink_LinkCopied", resourceCulture);
            }
        }
        
        public static string InvitationLink_LinkCreationFailed {
            get {
                return ResourceManager.GetString("InvitationLink_LinkCreationFailed", resourceCulture);
            }
        }
        
        public static string InvitationLink_LinkDomain {
            get {
                return ResourceManager.GetString("InvitationLink_LinkDomain", resourceCulture);
            }
        }
        
        public static string InvitationLink_LinkExpired {
            get {
                return ResourceManager.GetString("InvitationLink_LinkExpired", resourceCulture);
            }
        }
        
        public static string InvitationLink_LinkExpires {
            get {
                return ResourceManager.GetString("InvitationLink_LinkExpires", resourceCulture);
            }
        }
        
        public static string InvitationLink_LinkIsRemoved {
            get {
                return ResourceManager.GetString("InvitationLink_LinkIsRemoved", resourceCulture);
            }
        }
        
        public static string InvitationLink_LinkPrefix {
            get {
                return ResourceManager.GetString("InvitationLink_LinkPrefix", resourceCulture);
            }
        }
        
        public static string InvitationLink_LinkPreText {
            get {
                return ResourceManager.GetString("InvitationLink_LinkPreText", resourceCulture);
            }
        }
        
        public static string InvitationLink_LinkRevoked {
            get {
                return ResourceManager.GetString("InvitationLink_LinkRevoked", resourceCulture);
            }
        }
        
        public static string InvitationLink_LinkUnavailable {
            get {
                return ResourceManager.GetString("InvitationLink_LinkUnavailable", resourceCulture);
            }
        }
        
        public static string InvitationLink_LinkUrl {
            get {
                return ResourceManager.GetString("InvitationLink_LinkUrl", resourceCulture);
            }
        }
        
        public static string InvitationLink_LinkUserCount {
            get {
                return ResourceManager.GetString("InvitationLink_LinkUserCount", resourceCulture);
            }
        }
    }
}
