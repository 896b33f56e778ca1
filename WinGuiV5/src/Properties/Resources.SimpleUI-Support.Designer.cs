#pragma warning disable 1591

namespace WinGuiV5.Properties {
    public partial class Resources {
        
        public static string SimpleUI_WhatsNew_Title {
            get {
                return ResourceManager.GetString("SimpleUI_WhatsNew_Title", resourceCulture);
            }
        }
        
        public static string SSO_DeactivationWindow_AccountVerification_Button {
            get {
                return ResourceManager.GetString("SSO_DeactivationWindow_AccountVerification_Button", resourceCulture);
            }
        }
        
        public static string SSO_DeactivationWindow_AccountVerification_Hint {
            get {
                return ResourceManager.GetString("SSO_DeactivationWindow_AccountVerification_Hint", resourceCulture);
            }
        }
        
        public static string SSO_DeactivationWindow_AccountVerification_Message {
            get {
                return ResourceManager.GetString("SSO_DeactivationWindow_AccountVerification_Message", resourceCulture);
            }
        }
        
        public static string SSO_DeactivationWindow_AccountVerification_Resend {
            get {
                return ResourceManager.GetString("SSO_DeactivationWindow_AccountVerification_Resend", resourceCulture);
            }
        }
        
        public static string SSO_DeactivationWindow_AccountVerification_Title {
            get {
                return ResourceManager.GetString("SSO_DeactivationWindow_AccountVerification_Title", resourceCulture);
            }
        }
        
        public static string SSO_DeactivationWindow_Authentication_CodeSent_Toast {
            get {
                return ResourceManager.GetString("SSO_DeactivationWindow_Authentication_CodeSent_Toast", resourceCulture);
            }
        }
        
        public static string SSO_DeactivationWindow_FirstStep_Button {
            get {
                return ResourceManager.GetString("SSO_DeactivationWindow_FirstStep_Button", resourceCulture);
            }
        }
        
        public static string SSO_DeactivationWindow_FirstStep_Message {
            get {
                return ResourceManager.GetString("SSO_DeactivationWindow_FirstStep_Message", resourceCulture);
            }
        }
        
        public static string SSO_DeactivationWindow_FirstStep_Title {
            get {
                return ResourceManager.GetString("SSO_DeactivationWindow_FirstStep_Title", resourceCulture);
            }
        }
        
        public static string SSO_DeactivationWindow_Logout_Dialog_ButtonNegative {
            get {
                return ResourceManager.GetString("SSO_DeactivationWindow_Logout_Dialog_ButtonNegative", resourceCulture);
            }
        }
        
        public static string SSO_DeactivationWindow_Logout_Dialog_ButtonPositive {
            get {
                return ResourceManager.GetString("SSO_DeactivationWindow_Logout_Dialog_ButtonPositive", resourceCulture);
            }
        }
        
        public static string SSO_DeactivationWindow_Logout_Dialog_Message {
            get {
                return ResourceManager.GetString("SSO_DeactivationWindow_Logout_Dialog_Message", resourceCulture);
            }
        }
        
        public static string SSO_DeactivationWindow_Logout_Dialog_Title {
            get {
                return ResourceManager.GetString("SSO_DeactivationWindow_Logout_Dialog_Title", resourceCulture);
            }
        }
        
        public static string SSO_DeactivationWindow_NewPassword_Button {
            get {
                return ResourceManager.GetString("SSO_DeactivationWindow_NewPassword_Button", resourceCulture);
            }
        }
        
        public static string SSO_DeactivationWindow_NewPassword_ConfirmPassword_Hint {
            get {
                return ResourceManager.GetString("SSO_DeactivationWindow_NewPassword_ConfirmPassword_Hint", resourceCulture);
            }
        }
        
        public static string SSO_DeactivationWindow_NewPassword_ErroInvalidPassword_Message {
            get {
                return ResourceManager.GetString("SSO_DeactivationWindow_NewPassword_ErroInvalidPassword_Message", resourceCulture);
            }
        }
        
        public static string SSO_DeactivationWindow_NewPassword_ErroInvalidPassword_Title {
            get {
                return ResourceManager.GetString("SSO_DeactivationWindow_NewPassword_ErroInvalidPassword_Title", resourceCulture);
            }
        }
        
        public static string SSO_DeactivationWindow_NewPassword_ErroPasswordMissmatch {
            get {
                return ResourceManager.GetString("SSO_DeactivationWindow_NewPassword_ErroPasswordMissmatch", resourceCulture);
            }
        }
        
        public static string SSO_DeactivationWindow_NewPassword_ErrorWrongCode_Message {
            get {
                return ResourceManager.GetString("SSO_DeactivationWindow_NewPassword_ErrorWrongCode_Message", resourceCulture);
            }
        }
        
        public static string SSO_DeactivationWindow_NewPassword_ErrorWrongCode_Title {
            get {
                return ResourceManager.GetString("SSO_DeactivationWindow_NewPassword_ErrorWrongCode_Title", resourceCulture);
            }
        }
        
        public static string SSO_DeactivationWindow_NewPassword_NewPassword_Hint {
            get {
                return ResourceManager.GetString("SSO_DeactivationWindow_NewPassword_NewPassword_Hint", resourceCulture);
            }
        }
        
        public static string SSO_DeactivationWindow_NewPassword_Title {
            get {
                return ResourceManager.GetString("SSO_DeactivationWindow_NewPassword_Title", resourceCulture);
            }
        }
        
        public static string SSO_DeactivationWindow_Success_Button {
            get {
                return ResourceManager.GetString("SSO_DeactivationWindow_Success_Button", resourceCulture);
            }
        }
        
        public static string SSO_DeactivationWindow_Success_Message {
            get {
                return ResourceManager.GetString("SSO_DeactivationWindow_Success_Message", resourceCulture);
            }
        }
        
        public static string SSO_DeactivationWindow_Success_Title {
            get {
                return ResourceManager.GetString("SSO_DeactivationWindow_Success_Title", resourceCulture);
            }
        }
        
        public static string SSO_Login_DifferentEmailUsed_Description {
            get {
                return ResourceManager.GetString("SSO_Login_DifferentEmailUsed_Description", resourceCulture);
            }
        }
        
        public static string SSO_Login_DifferentEmailUsed_Title {
            get {
                return ResourceManager.GetString("SSO_Login_DifferentEmailUsed_Title", resourceCulture);
            }
        }
        
        public static string SSO_Login_NoResponse {
            get {
                return ResourceManager.GetString("SSO_Login_NoResponse", resourceCulture);
            }
        }
        
        public static string SSO_LoginWindow_CancelSignIn {
            get {
                return ResourceManager.GetString("SSO_LoginWindow_CancelSignIn", resourceCulture);
            }
        }
        
        public static string SSO_LoginWindow_LoginInProgress {
            get {
                return ResourceManager.GetString("SSO_LoginWindow_LoginInProgress", resourceCulture);
            }
        }
        
        public static string SSO_MigrationWindow_Activation_ElevateSessionTimeOut {
            get {
                return ResourceManager.GetString("SSO_MigrationWindow_Activation_ElevateSessionTimeOut", resourceCulture);
            }
        }
        
        public static string SSO_MigrationWindow_Activation_RedirectCanceldError_Message {
            get {
                return ResourceManager.GetString("SSO_MigrationWindow_Activation_RedirectCanceldError_Message", resourceCulture);
            }
        }
        
        public static string SSO_MigrationWindow_Activation_RedirectCanceldError_Title {
            get {
                return ResourceManager.GetString("SSO_MigrationWindow_Activation_RedirectCanceldError_Title", resourceCulture);
            }
        }
        
        public static string SSO_MigrationWindow_Activation_RedirectTimeoutError_Message {
            get {
                return ResourceManager.GetString("SSO_MigrationWindow_Activation_RedirectTimeoutError_Message", resourceCulture);
            }
        }
        
        public static string SSO_MigrationWindow_Activation_RedirectTimeoutError_Title {
            get {
                return ResourceManager.GetString("SSO_MigrationWindow_Activation_RedirectTimeoutError_Title", resourceCulture);
            }
        }
        
        public static string SSO_MigrationWindow_Activation_Title {
            get {
                return ResourceManager.GetString("SSO_MigrationWindow_Activation_Title", resourceCulture);
            }
        }
        
        public static string SSO_MigrationWindow_Activation_TwoFactorTooManyVerificationAttempts {
            get {
                return ResourceManager.GetString("SSO_MigrationWindow_Activation_TwoFactorTooManyVerificationAttempts", resourceCulture);
            }
        }
        
        public static string SSO_MigrationWindow_Activation_WrongSsoLogin_Message {
            get {
                return ResourceManager.GetString("SSO_MigrationWindow_Activation_WrongSsoLogin_Message", resourceCulture);
            }
        }
        
        public static string SSO_MigrationWindow_Activation_WrongSsoLogin_Title {
            get {
                return ResourceManager.GetString("SSO_MigrationWindow_Activation_WrongSsoLogin_Title", resourceCulture);
            }
        }
        
        public static string SSO_MigrationWindow_Finish_Admin_Message {
            get {
                return ResourceManager.GetString("SSO_MigrationWindow_Finish_Admin_Message", resourceCulture);
            }
        }
        
        public static string SSO_MigrationWindow_Finish_Button {
            get {
                return ResourceManager.GetString("SSO_MigrationWindow_Finish_Button", resourceCulture);
            }
        }
        
        public static string SSO_MigrationWindow_Finish_Message {
            get {
                return ResourceManager.GetString("SSO_MigrationWindow_Finish_Message", resourceCulture);
            }
        }
        
        public static string SSO_MigrationWindow_Finish_Title {
            get {
                return ResourceManager.GetString("SSO_MigrationWindow_Finish_Title", resourceCulture);
            }
        }
        
        public static string SSO_MigrationWindow_FirstStep_Button {
            get {
                return ResourceManager.GetString("SSO_MigrationWindow_FirstStep_Button", resourceCulture);
            }
        }
        
        public static string SSO_MigrationWindow_FirstStep_Message {
            get {
                return ResourceManager.GetString("SSO_MigrationWindow_FirstStep_Message", resourceCulture);
            }
        }
        
        public static string SSO_MigrationWindow_FirstStep_Title {
            get {
                return ResourceManager.GetString("SSO_MigrationWindow_FirstStep_Title", resourceCulture);
            }
        }
        
        public static string SSO_MigrationWindow_GetCode_ErrorWrongCode_Message {
            get {
                return ResourceManager.GetString("SSO_MigrationWindow_GetCode_ErrorWrongCode_Message", resourceCulture);
            }
        }
        
        public static string SSO_MigrationWindow_GetCode_ErrorWrongCode_Title {
            get {
                return ResourceManager.GetString("SSO_MigrationWindow_GetCode_ErrorWrongCode_Title", resourceCulture);
            }
        }
        
        public static string SSO_MigrationWindow_GetCode_Hint {
            get {
                return ResourceManager.GetString("SSO_MigrationWindow_GetCode_Hint", resourceCulture);
            }
        }
        
        public static string SSO_MigrationWindow_GetCode_Title {
            get {
                return ResourceManager.GetString("SSO_MigrationWindow_GetCode_Title", resourceCulture);
            }
        }
        
        public static string SSO_MigrationWindow_GetPassword_CodeSent_Toast {
            get {
                return ResourceManager.GetString("SSO_MigrationWindow_GetPassword_CodeSent_Toast", resourceCulture);
            }
        }
        
        public static string SSO_MigrationWindow_GetPassword_ErrorWrongPassword_Message {
            get {
                return ResourceManager.GetString("SSO_MigrationWindow_GetPassword_ErrorWrongPassword_Message", resourceCulture);
            }
        }
        
        public static string SSO_MigrationWindow_GetPassword_ErrorWrongPassword_Title {
            get {
                return ResourceManager.GetString("SSO_MigrationWindow_GetPassword_ErrorWrongPassword_Title", resourceCulture);
            }
        }
        
        public static string SSO_MigrationWindow_GetPassword_ForgetPassword_Label {
            get {
                return ResourceManager.GetString("SSO_MigrationWindow_GetPassword_ForgetPassword_Label", resourceCulture);
            }
        }
        
        public static string SSO_MigrationWindow_GetPassword_Hint {
            get {
                return ResourceManager.GetString("SSO_MigrationWindow_GetPassword_Hint", resourceCulture);
            }
        }
        
        public static string SSO_MigrationWindow_GetPassword_NextButton {
            get {
                return ResourceManager.GetString("SSO_MigrationWindow_GetPassword_NextButton", resourceCulture);
            }
        }
        
        public static string SSO_MigrationWindow_GetPassword_RememberPassword_Label {
            get {
                return ResourceManager.GetString("SSO_MigrationWindow_GetPassword_RememberPassword_Label", resourceCulture);
            }
        }
        
        public static string SSO_MigrationWindow_GetPassword_SendCodeButton {
            get {
                return ResourceManager.GetString("SSO_MigrationWindow_GetPassword_SendCodeButton", resourceCulture);
            }
        }
        
        public static string SSO_MigrationWindow_GetPassword_Title {
            get {
                return ResourceManager.GetString("SSO_MigrationWindow_GetPassword_Title", resourceCulture);
            }
        }
        
        public static string SSO_MigrationWindow_Logout_Dialog_ButtonNegative {
            get {
                return ResourceManager.GetString("SSO_MigrationWindow_Logout_Dialog_ButtonNegative", resourceCulture);
            }
        }
        
        public static string SSO_MigrationWindow_Logout_Dialog_ButtonPositive {
            get {
                return ResourceManager.GetString("SSO_MigrationWindow_Logout_Dialog_ButtonPositive", resourceCulture);
            }
        }
        
        public static string SSO_MigrationWindow_Logout_Dialog_Message {
            get {
                return ResourceManager.GetString("SSO_MigrationWindow_Logout_Dialog_Message", resourceCulture);
            }
        }
        
        public static string SSO_MigrationWindow_Logout_Dialog_Title {
            get {
                return ResourceManager.GetString("SSO_MigrationWindow_Logout_Dialog_Title", resourceCulture);
            }
        }
        
        public static string SSO_MigrationWindow_NewPassword_ErrorWrongCode_Message {
            get {
                return ResourceManager.GetString("SSO_MigrationWindow_NewPassword_ErrorWrongCode_Message", resourceCulture);
            }
        }
        
        public static string SSO_MigrationWindow_NewPassword_ErrorWrongCode_Title {
            get {
                return ResourceManager.GetString("SSO_MigrationWindow_NewPassword_ErrorWrongCode_Title", resourceCulture);
            }
        }
        
        public static string SSO_MigrationWindow_PasswordChangedSuccessfull_Toast {
            get {
                return ResourceManager.GetString("SSO_MigrationWindow_PasswordChangedSuccessfull_Toast", resourceCulture);
            }
        }
        
        public static string SSO_MigrationWindow_WebView_Loading {
            get {
                return ResourceManager.GetString("SSO_MigrationWindow_WebView_Loading", resourceCulture);
            }
        }
        
        public static string SSO_Registration_LoginWithSsoPossible_Description {
            get {
                return ResourceManager.GetString("SSO_Registration_LoginWithSsoPossible_Description", resourceCulture);
            }
        }
        
        public static string SSO_Registration_LoginWithSsoPossible_Title {
            get {
                return ResourceManager.GetString("SSO_Registration_LoginWithSsoPossible_Title", resourceCulture);
            }
        }
        
        public static string StartSyncErrorToast_FileSystemError {
            get {
                return ResourceManager.GetString("StartSyncErrorToast_FileSystemError", resourceCulture);
            }
        }
        
        public static string StartSyncErrorToast_GeneralError {
            get {
                return ResourceManager.GetString("StartSyncErrorToast_GeneralError", resourceCulture);
            }
        }
        
        public static string StopSync_DeleteLocal {
            get {
                return ResourceManager.GetString("StopSync_DeleteLocal", resourceCulture);
            }
        }
        
        public static string StopSync_DeleteLocalConfirm {
            get {
                return ResourceManager.GetString("StopSync_DeleteLocalConfirm", resourceCulture);
            }
        }
        
        public static string StopSync_DeleteLocalDescription {
            get {
                return ResourceManager.GetString("StopSync_DeleteLocalDescription", resourceCulture);
            }
        }
        
        public static string StopSync_DeleteLocalFolder {
            get {
                return ResourceManager.GetString("StopSync_DeleteLocalFolder", resourceCulture);
            }
        }
        
        public static string StopSync_DisableSyncing {
            get {
                return ResourceManager.GetString("StopSync_DisableSyncing", resourceCulture);
            }
        }
        
        public static string StopSync_DisableSyncingAndDelete {
            get {
                return ResourceManager.GetString("StopSync_DisableSyncingAndDelete", resourceCulture);
            }
        }
        
        public static string StopSync_WarningDescription {
            get {
                return ResourceManager.GetString("StopSync_WarningDescription", resourceCulture);
            }
        }
        
        public static string StopSync_WarningDescriptionContinue {
            get {
                return ResourceManager.GetString("StopSync_WarningDescriptionContinue", resourceCulture);
            }
        }
        
        public static string StopSync_WarningHeader {
            get {
                return ResourceManager.GetString("StopSync_WarningHeader", resourceCulture);
            }
        }
        
        public static string StopSync_WindowHeader {
            get {
                return ResourceManager.GetString("StopSync_WindowHeader", resourceCulture);
            }
        }

        public static string Subfolder_CreateClassicFolderDialog_Button {
            get {
                return ResourceManager.GetString("Subfolder_CreateClassicFolderDialog_Button", resourceCulture);
            }
        }

        public static string Subfolder_CreateClassicFolderDialog_Message {
            get {
                return ResourceManager.GetString("Subfolder_CreateClassicFolderDialog_Message", resourceCulture);
            }
        }

        public static string Subfolder_CreateClassicFolderDialog_Title {
            get {
                return ResourceManager.GetString("Subfolder_CreateClassicFolderDialog_Title", resourceCulture);
            }
        }
        
        public static string Subfolder_CreateClassicFolderDialog_v3_Message_1 {
            get {
                return ResourceManager.GetString("Subfolder_CreateClassicFolderDialog_v3_Message_1", resourceCulture);
            }
        }

        public static string Subfolder_CreateClassicFolderDialog_v3_Message_1_V2 {
            get {
                return ResourceManager.GetString("Subfolder_CreateClassicFolderDialog_v3_Message_1_V2", resourceCulture);
            }
        }

        public static string Subfolder_CreateClassicFolderDialog_v3_Message_1_V3 {
            get {
                return ResourceManager.GetString("Subfolder_CreateClassicFolderDialog_v3_Message_1_V3", resourceCulture);
            }
        }
        
        public static string Subfolder_CreateClassicFolderDialog_v3_Message_2 {
            get {
                return ResourceManager.GetString("Subfolder_CreateClassicFolderDialog_v3_Message_2", resourceCulture);
            }
        }
        
        public static string Subfolder_CreateClassicFolderDialog_v3_Message_3 {
            get {
                return ResourceManager.GetString("Subfolder_CreateClassicFolderDialog_v3_Message_3", resourceCulture);
            }
        }
        
        public static string Subfolder_CreateFolderChooser_Label_Folder {
            get {
                return ResourceManager.GetString("Subfolder_CreateFolderChooser_Label_Folder", resourceCulture);
            }
        }
        
        public static string Subfolder_CreateFolderChooser_Label_SubFolder {
            get {
                return ResourceManager.GetString("Subfolder_CreateFolderChooser_Label_SubFolder", resourceCulture);
            }
        }
        
        public static string Subfolder_CreateFolderDialog_Title {
            get {
                return ResourceManager.GetString("Subfolder_CreateFolderDialog_Title", resourceCulture);
            }
        }

        public static string Subfolder_CreateFolderDialog_WithInviteSection_Button {
            get {
                return ResourceManager.GetString("Subfolder_CreateFolderDialog_WithInviteSection_Button", resourceCulture);
            }
        }
        
        public static string Subfolder_CreateFolderDialog_WithInviteSection_Subtitle1 {
            get {
                return ResourceManager.GetString("Subfolder_CreateFolderDialog_WithInviteSection_Subtitle1", resourceCulture);
            }
        }
        
        public static string Subfolder_CreateFolderDialog_WithInviteSection_Subtitle2 {
            get {
                return ResourceManager.GetString("Subfolder_CreateFolderDialog_WithInviteSection_Subtitle2", resourceCulture);
            }
        }

        public static string Subfolder_CreateFolderDialog_WithInviteSection_Title {
            get {
                return ResourceManager.GetString("Subfolder_CreateFolderDialog_WithInviteSection_Title", resourceCulture);
            }
        }
        
        public static string Subfolder_CreateFolderDialog_WithLinkSection_Button {
            get {
                return ResourceManager.GetString("Subfolder_CreateFolderDialog_WithLinkSection_Button", resourceCulture);
            }
        }

        public static string Subfolder_CreateFolderDialog_WithLinkSection_Subtitle1 {
            get {
                return ResourceManager.GetString("Subfolder_CreateFolderDialog_WithLinkSection_Subtitle1", resourceCulture);
            }
        }
        
        public static string Subfolder_CreateFolderDialog_WithLinkSection_Subtitle2 {
            get {
                return ResourceManager.GetString("Subfolder_CreateFolderDialog_WithLinkSection_Subtitle2", resourceCulture);
            }
        }

        public static string Subfolder_CreateFolderDialog_WithLinkSection_Title {
            get {
                return ResourceManager.GetString("Subfolder_CreateFolderDialog_WithLinkSection_Title", resourceCulture);
            }
        }
        public static string Subfolder_DeleteFolder_Dialog_GoToFileRequests_BtnTitle {
            get {
                return ResourceManager.GetString("Subfolder_DeleteFolder_Dialog_GoToFileRequests_BtnTitle", resourceCulture);
            }
        }
        
        public static string Subfolder_DeleteFolder_Dialog_Message {
            get {
                return ResourceManager.GetString("Subfolder_DeleteFolder_Dialog_Message", resourceCulture);
            }
        }
        
        public static string Subfolder_DeleteFolder_Dialog_Message_FileRequest {
            get {
                return ResourceManager.GetString("Subfolder_DeleteFolder_Dialog_Message_FileRequest", resourceCulture);
            }
        }
        
        public static string Subfolder_DeleteFolder_Dialog_Message_Mixed {
            get {
                return ResourceManager.GetString("Subfolder_DeleteFolder_Dialog_Message_Mixed", resourceCulture);
            }
        }
        
        public static string Subfolder_DeleteFolder_Dialog_Title {
            get {
                return ResourceManager.GetString("Subfolder_DeleteFolder_Dialog_Title", resourceCulture);
            }
        }
        
        public static string Subfolder_EmptyTrashDialog_Message {
            get {
                return ResourceManager.GetString("Subfolder_EmptyTrashDialog_Message", resourceCulture);
            }
        }
        
        public static string Subfolder_EmptyTrashDialog_Ok {
            get {
                return ResourceManager.GetString("Subfolder_EmptyTrashDialog_Ok", resourceCulture);
            }
        }
        
        public static string Subfolder_EmptyTrashDialog_Title {
            get {
                return ResourceManager.GetString("Subfolder_EmptyTrashDialog_Title", resourceCulture);
            }
        }
        
        public static string Subfolder_EmptyView_NewType_Label {
            get {
                return ResourceManager.GetString("Subfolder_EmptyView_NewType_Label", resourceCulture);
            }
        }
        
        public static string Subfolder_EmptyView_OldType_Label {
            get {
                return ResourceManager.GetString("Subfolder_EmptyView_OldType_Label", resourceCulture);
            }
        }
        
        public static string Subfolder_FolderStructureChangesDialog_ChangesApplied {
            get {
                return ResourceManager.GetString("Subfolder_FolderStructureChangesDialog_ChangesApplied", resourceCulture);
            }
        }
        
        public static string Subfolder_FolderStructureChangesDialog_GotItButton {
            get {
                return ResourceManager.GetString("Subfolder_FolderStructureChangesDialog_GotItButton", resourceCulture);
            }
        }
        
        public static string Subfolder_FolderStructureChangesDialog_LocationsChanged {
            get {
                return ResourceManager.GetString("Subfolder_FolderStructureChangesDialog_LocationsChanged", resourceCulture);
            }
        }
        
        public static string Subfolder_FolderStructureChangesDialog_Message {
            get {
                return ResourceManager.GetString("Subfolder_FolderStructureChangesDialog_Message", resourceCulture);
            }
        }
        
        public static string Subfolder_FolderStructureChangesDialog_SyncingDisabled {
            get {
                return ResourceManager.GetString("Subfolder_FolderStructureChangesDialog_SyncingDisabled", resourceCulture);
            }
        }
        
        public static string Subfolder_FolderStructureChangesDialog_Title {
            get {
                return ResourceManager.GetString("Subfolder_FolderStructureChangesDialog_Title", resourceCulture);
            }
        }
        
        public static string Subfolder_InvitationError_AlreadySubfolderMember {
            get {
                return ResourceManager.GetString("Subfolder_InvitationError_AlreadySubfolderMember", resourceCulture);
            }
        }
        
        public static string Subfolder_InvitationError_AlreadySubfolderMember_OnlyOne {
            get {
                return ResourceManager.GetString("Subfolder_InvitationError_AlreadySubfolderMember_OnlyOne", resourceCulture);
            }
        }
        
        public static string Subfolder_InvitationFailed_NotZenlavoUsers_Message_Plural {
            get {
                return ResourceManager.GetString("Subfolder_InvitationFailed_NotZenlavoUsers_Message_Plural", resourceCulture);
            }
        }
        
        public static string Subfolder_InvitationFailed_NotZenlavoUsers_Message_Singular {
            get {
                return ResourceManager.GetString("Subfolder_InvitationFailed_NotZenlavoUsers_Message_Singular", resourceCulture);
            }
        }
        
        public static string Subfolder_InvitationFailed_NotZenlavoUsers_Title {
            get {
                return ResourceManager.GetString("Subfolder_InvitationFailed_NotZenlavoUsers_Title", resourceCulture);
            }
        }
        
        public static string Subfolder_LinkCreateError {
            get {
                return ResourceManager.GetString("Subfolder_LinkCreateError", resourceCulture);
            }
        }
        
        public static string Subfolder_Members {
            get {
                return ResourceManager.GetString("Subfolder_Members", resourceCulture);
            }
        }
        
        public static string Subfolder_MemberSheet_OnlySubfolderMember_OwnerYou {
            get {
                return ResourceManager.GetString("Subfolder_MemberSheet_OnlySubfolderMember_OwnerYou", resourceCulture);
            }
        }
        
        public static string Subfolder_MemberSheet_ParentMember_InfoBadge {
            get {
                return ResourceManager.GetString("Subfolder_MemberSheet_ParentMember_InfoBadge", resourceCulture);
            }
        }
        
        public static string Subfolder_MemberSheet_ParentMember_Unknown_InfoBadge {
            get {
                return ResourceManager.GetString("Subfolder_MemberSheet_ParentMember_Unknown_InfoBadge", resourceCulture);
            }
        }
        
        public static string Subfolder_MemberSheet_ShowSubfolderMembers {
            get {
                return ResourceManager.GetString("Subfolder_MemberSheet_ShowSubfolderMembers", resourceCulture);
            }
        }
        
        public static string Subfolder_MoveCopy_Warning_MoveFromShared {
            get {
                return ResourceManager.GetString("Subfolder_MoveCopy_Warning_MoveFromShared", resourceCulture);
            }
        }
        
        public static string Subfolder_MoveCopy_Warning_MoveFromSharedToShared {
            get {
                return ResourceManager.GetString("Subfolder_MoveCopy_Warning_MoveFromSharedToShared", resourceCulture);
            }
        }
        
        public static string Subfolder_MoveCopy_Warning_MoveFromSharedToShared_Copy {
            get {
                return ResourceManager.GetString("Subfolder_MoveCopy_Warning_MoveFromSharedToShared_Copy", resourceCulture);
            }
        }
        
        public static string Subfolder_MoveCopy_Warning_MoveToShared {
            get {
                return ResourceManager.GetString("Subfolder_MoveCopy_Warning_MoveToShared", resourceCulture);
            }
        }
        
        public static string Subfolder_MoveCopy_Warning_MoveToShared_Copy {
            get {
                return ResourceManager.GetString("Subfolder_MoveCopy_Warning_MoveToShared_Copy", resourceCulture);
            }
        }
        
        public static string Subfolder_MoverError_Dialog_Message {
            get {
                return ResourceManager.GetString("Subfolder_MoverError_Dialog_Message", resourceCulture);
            }
        }
        
        public static string Subfolder_MoverError_Dialog_Title {
            get {
                return ResourceManager.GetString("Subfolder_MoverError_Dialog_Title", resourceCulture);
            }
        }
        
        public static string Subfolder_RemoveTooltip_Dialog_ButtonAll {
            get {
                return ResourceManager.GetString("Subfolder_RemoveTooltip_Dialog_ButtonAll", resourceCulture);
            }
        }
        
        public static string Subfolder_RemoveTooltip_Dialog_ButtonHereOnly {
            get {
                return ResourceManager.GetString("Subfolder_RemoveTooltip_Dialog_ButtonHereOnly", resourceCulture);
            }
        }
        
        public static string Subfolder_RemoveTooltip_Dialog_Title {
            get {
                return ResourceManager.GetString("Subfolder_RemoveTooltip_Dialog_Title", resourceCulture);
            }
        }
        
        public static string Subfolder_RenameError_Dialog_Message {
            get {
                return ResourceManager.GetString("Subfolder_RenameError_Dialog_Message", resourceCulture);
            }
        }
        
        public static string Subfolder_RenameError_Dialog_Title {
            get {
                return ResourceManager.GetString("Subfolder_RenameError_Dialog_Title", resourceCulture);
            }
        }
        
        public static string SubFolder_Share_FakeDoor_Description {
            get {
                return ResourceManager.GetString("SubFolder_Share_FakeDoor_Description", resourceCulture);
            }
        }
        
        public static string SubFolder_Share_FakeDoor_Title {
            get {
                return ResourceManager.GetString("SubFolder_Share_FakeDoor_Title", resourceCulture);
            }
        }
        
        public static string Subfolder_SubfolderMembers_Tooltip {
            get {
                return ResourceManager.GetString("Subfolder_SubfolderMembers_Tooltip", resourceCulture);
            }
        }
        
        public static string Subfolder_SubfolderShared {
            get {
                return ResourceManager.GetString("Subfolder_SubfolderShared", resourceCulture);
            }
        }
        
        public static string Subfolder_WhatsNew_Message_FirstLine_1 {
            get {
                return ResourceManager.GetString("Subfolder_WhatsNew_Message_FirstLine_1", resourceCulture);
            }
        }
        
        public static string Subfolder_WhatsNew_Message_FirstLine_2 {
            get {
                return ResourceManager.GetString("Subfolder_WhatsNew_Message_FirstLine_2", resourceCulture);
            }
        }
        
        public static string Subfolder_WhatsNew_Message_Rest {
            get {
                return ResourceManager.GetString("Subfolder_WhatsNew_Message_Rest", resourceCulture);
            }
        }
        
        public static string Subfolder_WhatsNew_Title {
            get {
                return ResourceManager.GetString("Subfolder_WhatsNew_Title", resourceCulture);
            }
        }
        
        public static string SubfolderVSH_InfoDialog_Description {
            get {
                return ResourceManager.GetString("SubfolderVSH_InfoDialog_Description", resourceCulture);
            }
        }
        
        public static string SubfolderVSH_InfoDialog_Parent {
            get {
                return ResourceManager.GetString("SubfolderVSH_InfoDialog_Parent", resourceCulture);
            }
        }
        
        public static string SubfolderVSH_InfoDialog_Subfolder {
            get {
                return ResourceManager.GetString("SubfolderVSH_InfoDialog_Subfolder", resourceCulture);
            }
        }
        
        public static string SubfolderVSH_InfoDialog_Subsubfolder {
            get {
                return ResourceManager.GetString("SubfolderVSH_InfoDialog_Subsubfolder", resourceCulture);
            }
        }
        
        public static string SubfolderVSH_InfoDialog_Title {
            get {
                return ResourceManager.GetString("SubfolderVSH_InfoDialog_Title", resourceCulture);
            }
        }
        
        public static string SubscriptionType_Business {
            get {
                return ResourceManager.GetString("SubscriptionType_Business", resourceCulture);
            }
        }
        
        public static string SubscriptionType_Free {
            get {
                return ResourceManager.GetString("SubscriptionType_Free", resourceCulture);
            }
        }
        
        public static string SubscriptionType_Pro {
            get {
                return ResourceManager.GetString("SubscriptionType_Pro", resourceCulture);
            }
        }
        
        public static string Support_MessageSubject {
            get {
                return ResourceManager.GetString("Support_MessageSubject", resourceCulture);
            }
        }
    }
}
#pragma warning restore 1591
