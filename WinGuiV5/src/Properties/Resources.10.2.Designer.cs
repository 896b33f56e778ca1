namespace WinGuiV5.Properties {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    public partial class Resources {
        public static string WebDav_ResolveIssueFailedDescription {
            get {
                return ResourceManager.GetString("WebDav_ResolveIssueFailedDescription", resourceCulture);
            }
        }
        public static string WebDav_ResolveIssueFailedHeader {
            get {
                return ResourceManager.GetString("WebDav_ResolveIssueFailedHeader", resourceCulture);
            }
        }
        public static string WebDAV_SettingsHeader {
            get {
                return ResourceManager.GetString("WebDAV_SettingsHeader", resourceCulture);
            }
        }
        public static string WebDav_StartWebDavFailedDescription {
            get {
                return ResourceManager.GetString("WebDav_StartWebDavFailedDescription", resourceCulture);
            }
        }
        public static string WebDav_StartWebDavFailedHeader {
            get {
                return ResourceManager.GetString("WebDav_StartWebDavFailedHeader", resourceCulture);
            }
        }
        public static string WebDav_ThumbnailSettingExplanation {
            get {
                return ResourceManager.GetString("WebDav_ThumbnailSettingExplanation", resourceCulture);
            }
        }
        public static string WebDAV_UnsupportedMoveRename {
            get {
                return ResourceManager.GetString("WebDAV_UnsupportedMoveRename", resourceCulture);
            }
        }
        public static string WebDav_UnsupportedOperationHeader {
            get {
                return ResourceManager.GetString("WebDav_UnsupportedOperationHeader", resourceCulture);
            }
        }
        public static string whats_new_folder_upload_description {
            get {
                return ResourceManager.GetString("whats_new_folder_upload_description", resourceCulture);
            }
        }
        public static string whats_new_folder_upload_title {
            get {
                return ResourceManager.GetString("whats_new_folder_upload_title", resourceCulture);
            }
        }
        public static string whats_new_move_copy_description {
            get {
                return ResourceManager.GetString("whats_new_move_copy_description", resourceCulture);
            }
        }
        public static string whats_new_move_copy_title {
            get {
                return ResourceManager.GetString("whats_new_move_copy_title", resourceCulture);
            }
        }
        public static string WhatsNew_AccessLogsDescription {
            get {
                return ResourceManager.GetString("WhatsNew_AccessLogsDescription", resourceCulture);
            }
        }
        public static string WhatsNew_AccessLogsHeader {
            get {
                return ResourceManager.GetString("WhatsNew_AccessLogsHeader", resourceCulture);
            }
        }
        public static string WhatsNew_Blog_SyncDescription {
            get {
                return ResourceManager.GetString("WhatsNew_Blog_SyncDescription", resourceCulture);
            }
        }
        public static string WhatsNew_Blog_SyncLinkButton {
            get {
                return ResourceManager.GetString("WhatsNew_Blog_SyncLinkButton", resourceCulture);
            }
        }
        public static string WhatsNew_Blog_SyncTitle {
            get {
                return ResourceManager.GetString("WhatsNew_Blog_SyncTitle", resourceCulture);
            }
        }
        public static string WhatsNew_FolderMove_Description {
            get {
                return ResourceManager.GetString("WhatsNew_FolderMove_Description", resourceCulture);
            }
        }
        public static string WhatsNew_FolderMove_Header {
            get {
                return ResourceManager.GetString("WhatsNew_FolderMove_Header", resourceCulture);
            }
        }
        public static string WhatsNew_FolderRename_Description {
            get {
                return ResourceManager.GetString("WhatsNew_FolderRename_Description", resourceCulture);
            }
        }
        public static string WhatsNew_FolderRename_Header {
            get {
                return ResourceManager.GetString("WhatsNew_FolderRename_Header", resourceCulture);
            }
        }
        public static string WhatsNew_Languages_Description {
            get {
                return ResourceManager.GetString("WhatsNew_Languages_Description", resourceCulture);
            }
        }
        public static string WhatsNew_Languages_Header {
            get {
                return ResourceManager.GetString("WhatsNew_Languages_Header", resourceCulture);
            }
        }
        public static string WhatsNew_LiveLinks_BulletFour {
            get {
                return ResourceManager.GetString("WhatsNew_LiveLinks_BulletFour", resourceCulture);
            }
        }
        public static string WhatsNew_LiveLinks_BulletOne {
            get {
                return ResourceManager.GetString("WhatsNew_LiveLinks_BulletOne", resourceCulture);
            }
        }
        public static string WhatsNew_LiveLinks_BulletThree {
            get {
                return ResourceManager.GetString("WhatsNew_LiveLinks_BulletThree", resourceCulture);
            }
        }
        public static string WhatsNew_LiveLinks_BulletTwo {
            get {
                return ResourceManager.GetString("WhatsNew_LiveLinks_BulletTwo", resourceCulture);
            }
        }
        public static string WhatsNew_LiveLinks_Header {
            get {
                return ResourceManager.GetString("WhatsNew_LiveLinks_Header", resourceCulture);
            }
        }
        public static string WhatsNew_LiveLinks_VisitBlig {
            get {
                return ResourceManager.GetString("WhatsNew_LiveLinks_VisitBlig", resourceCulture);
            }
        }
        public static string WhatsNew_Okay {
            get {
                return ResourceManager.GetString("WhatsNew_Okay", resourceCulture);
            }
        }
        public static string WhatsNew_Outlook_Description {
            get {
                return ResourceManager.GetString("WhatsNew_Outlook_Description", resourceCulture);
            }
        }
        public static string WhatsNew_Outlook_InstallLater {
            get {
                return ResourceManager.GetString("WhatsNew_Outlook_InstallLater", resourceCulture);
            }
        }
        public static string WhatsNew_Outlook_InstallTheAddin {
            get {
                return ResourceManager.GetString("WhatsNew_Outlook_InstallTheAddin", resourceCulture);
            }
        }
        public static string WhatsNew_Outlook_LearnMore {
            get {
                return ResourceManager.GetString("WhatsNew_Outlook_LearnMore", resourceCulture);
            }
        }
        public static string WhatsNew_Outlook_Title {
            get {
                return ResourceManager.GetString("WhatsNew_Outlook_Title", resourceCulture);
            }
        }
        public static string WhatsNew_OwnershipTransferDescription {
            get {
                return ResourceManager.GetString("WhatsNew_OwnershipTransferDescription", resourceCulture);
            }
        }
        public static string WhatsNew_OwnershipTransferTitle {
            get {
                return ResourceManager.GetString("WhatsNew_OwnershipTransferTitle", resourceCulture);
            }
        }
        public static string WhatsNew_Pending_Description {
            get {
                return ResourceManager.GetString("WhatsNew_Pending_Description", resourceCulture);
            }
        }
        public static string WhatsNew_Pending_Header {
            get {
                return ResourceManager.GetString("WhatsNew_Pending_Header", resourceCulture);
            }
        }
        public static string WhatsNew_PinTresor_Description {
            get {
                return ResourceManager.GetString("WhatsNew_PinTresor_Description", resourceCulture);
            }
        }
        public static string WhatsNew_PinTresor_Header {
            get {
                return ResourceManager.GetString("WhatsNew_PinTresor_Header", resourceCulture);
            }
        }
        public static string WhatsNew_Recents_Description {
            get {
                return ResourceManager.GetString("WhatsNew_Recents_Description", resourceCulture);
            }
        }
        public static string WhatsNew_Recents_Header {
            get {
                return ResourceManager.GetString("WhatsNew_Recents_Header", resourceCulture);
            }
        }
        public static string WhatsNew_Settings_Description {
            get {
                return ResourceManager.GetString("WhatsNew_Settings_Description", resourceCulture);
            }
        }
        public static string WhatsNew_Settings_Header {
            get {
                return ResourceManager.GetString("WhatsNew_Settings_Header", resourceCulture);
            }
        }
        public static string WhatsNew_Settings_OpenSettings {
            get {
                return ResourceManager.GetString("WhatsNew_Settings_OpenSettings", resourceCulture);
            }
        }
        public static string WhatsNew_Title {
            get {
                return ResourceManager.GetString("WhatsNew_Title", resourceCulture);
            }
        }
        public static string WhatsNew_ZenlavoPath_Description {
            get {
                return ResourceManager.GetString("WhatsNew_ZenlavoPath_Description", resourceCulture);
            }
        }
        public static string WhatsNew_ZenlavoPath_Header {
            get {
                return ResourceManager.GetString("WhatsNew_ZenlavoPath_Header", resourceCulture);
            }
        }
        public static string WhatsNew_WindowHeader {
            get {
                return ResourceManager.GetString("WhatsNew_WindowHeader", resourceCulture);
            }
        }
        public static string WhatsNewButtonText {
            get {
                return ResourceManager.GetString("WhatsNewButtonText", resourceCulture);
            }
        }
        public static string Wipe_AlsoDeleteLocalFoldersCheckbox {
            get {
                return ResourceManager.GetString("Wipe_AlsoDeleteLocalFoldersCheckbox", resourceCulture);
            }
        }
        public static string Wipe_Button_DeleteLocal {
            get {
                return ResourceManager.GetString("Wipe_Button_DeleteLocal", resourceCulture);
            }
        }
        public static string Wipe_Button_DeleteLocalConfirm {
            get {
                return ResourceManager.GetString("Wipe_Button_DeleteLocalConfirm", resourceCulture);
            }
        }
        public static string Wipe_Button_Logout {
            get {
                return ResourceManager.GetString("Wipe_Button_Logout", resourceCulture);
            }
        }
        public static string Wipe_Button_Unlink {
            get {
                return ResourceManager.GetString("Wipe_Button_Unlink", resourceCulture);
            }
        }
        public static string Wipe_DeleteFoldersConfirm {
            get {
                return ResourceManager.GetString("Wipe_DeleteFoldersConfirm", resourceCulture);
            }
        }
        public static string Wipe_DeleteLocalCheckboxDescription {
            get {
                return ResourceManager.GetString("Wipe_DeleteLocalCheckboxDescription", resourceCulture);
            }
        }
        public static string Wipe_DeleteLocalConfirmDescription {
            get {
                return ResourceManager.GetString("Wipe_DeleteLocalConfirmDescription", resourceCulture);
            }
        }
        public static string Wipe_Header_DeleteFolders {
            get {
                return ResourceManager.GetString("Wipe_Header_DeleteFolders", resourceCulture);
            }
        }
        public static string Wipe_Header_DeletingLocal {
            get {
                return ResourceManager.GetString("Wipe_Header_DeletingLocal", resourceCulture);
            }
        }
        public static string Wipe_Header_SigningOut {
            get {
                return ResourceManager.GetString("Wipe_Header_SigningOut", resourceCulture);
            }
        }
        public static string Wipe_Header_SignOut {
            get {
                return ResourceManager.GetString("Wipe_Header_SignOut", resourceCulture);
            }
        }
        public static string Wipe_Header_Unlinking {
            get {
                return ResourceManager.GetString("Wipe_Header_Unlinking", resourceCulture);
            }
        }
        public static string Wipe_UnlinkCheckboxContent {
            get {
                return ResourceManager.GetString("Wipe_UnlinkCheckboxContent", resourceCulture);
            }
        }
        public static string Wipe_UnlinkCheckboxDescription {
            get {
                return ResourceManager.GetString("Wipe_UnlinkCheckboxDescription", resourceCulture);
            }
        }
    }
}
