namespace WinGuiV5.Properties {
    public partial class Resources {
        
        public static string CloudBrowser_FileContextMenu_Open {
            get {
                return ResourceManager.GetString("CloudBrowser_FileContextMenu_Open", resourceCulture);
            }
        }
        
        public static string CloudBrowser_FileContextMenu_RemoveDrm {
            get {
                return ResourceManager.GetString("CloudBrowser_FileContextMenu_RemoveDrm", resourceCulture);
            }
        }
        
        public static string CloudBrowser_FileContextMenu_Rename {
            get {
                return ResourceManager.GetString("CloudBrowser_FileContextMenu_Rename", resourceCulture);
            }
        }
        
        public static string CloudBrowser_FileContextMenu_SeeVersions {
            get {
                return ResourceManager.GetString("CloudBrowser_FileContextMenu_SeeVersions", resourceCulture);
            }
        }
        
        public static string CloudBrowser_FileContextMenu_UnLock {
            get {
                return ResourceManager.GetString("CloudBrowser_FileContextMenu_UnLock", resourceCulture);
            }
        }
        
        public static string CloudBrowser_FileDelete_Confirm {
            get {
                return ResourceManager.GetString("CloudBrowser_FileDelete_Confirm", resourceCulture);
            }
        }
        
        public static string CloudBrowser_FileDelete_ConfirmMultiple {
            get {
                return ResourceManager.GetString("CloudBrowser_FileDelete_ConfirmMultiple", resourceCulture);
            }
        }
        
        public static string CloudBrowser_FileDelete_UnknownError {
            get {
                return ResourceManager.GetString("CloudBrowser_FileDelete_UnknownError", resourceCulture);
            }
        }
        
        public static string CloudBrowser_FileDeleteNoPermission {
            get {
                return ResourceManager.GetString("CloudBrowser_FileDeleteNoPermission", resourceCulture);
            }
        }
        
        public static string CloudBrowser_FileInfo_Modified {
            get {
                return ResourceManager.GetString("CloudBrowser_FileInfo_Modified", resourceCulture);
            }
        }
        
        public static string CloudBrowser_FileInfoLoadFailed {
            get {
                return ResourceManager.GetString("CloudBrowser_FileInfoLoadFailed", resourceCulture);
            }
        }
        
        public static string CloudBrowser_FileInfoLoading {
            get {
                return ResourceManager.GetString("CloudBrowser_FileInfoLoading", resourceCulture);
            }
        }
        
        public static string CloudBrowser_FileNotFoundInCloud_DownloadInstead {
            get {
                return ResourceManager.GetString("CloudBrowser_FileNotFoundInCloud_DownloadInstead", resourceCulture);
            }
        }
        
        public static string CloudBrowser_FileOpen_CannotFindFile {
            get {
                return ResourceManager.GetString("CloudBrowser_FileOpen_CannotFindFile", resourceCulture);
            }
        }
        
        public static string CloudBrowser_FileOpen_DrmNotReady {
            get {
                return ResourceManager.GetString("CloudBrowser_FileOpen_DrmNotReady", resourceCulture);
            }
        }
        
        public static string CloudBrowser_FileOpen_DrmPermissionSetting {
            get {
                return ResourceManager.GetString("CloudBrowser_FileOpen_DrmPermissionSetting", resourceCulture);
            }
        }
        
        public static string CloudBrowser_FileOpen_NoDefaultProgram {
            get {
                return ResourceManager.GetString("CloudBrowser_FileOpen_NoDefaultProgram", resourceCulture);
            }
        }
        
        public static string CloudBrowser_FileOpen_NoDefaultProgramEverywhere {
            get {
                return ResourceManager.GetString("CloudBrowser_FileOpen_NoDefaultProgramEverywhere", resourceCulture);
            }
        }
        
        public static string CloudBrowser_FileOpen_UnknownError {
            get {
                return ResourceManager.GetString("CloudBrowser_FileOpen_UnknownError", resourceCulture);
            }
        }
        
        public static string CloudBrowser_FilePathPossiblyTooLong {
            get {
                return ResourceManager.GetString("CloudBrowser_FilePathPossiblyTooLong", resourceCulture);
            }
        }
        
        public static string CloudBrowser_FilePathPossiblyTooLongDescription {
            get {
                return ResourceManager.GetString("CloudBrowser_FilePathPossiblyTooLongDescription", resourceCulture);
            }
        }
        
        public static string CloudBrowser_FileSave_CannotFindInCloud {
            get {
                return ResourceManager.GetString("CloudBrowser_FileSave_CannotFindInCloud", resourceCulture);
            }
        }
        
        public static string CloudBrowser_FileSave_SaveDialogHeader {
            get {
                return ResourceManager.GetString("CloudBrowser_FileSave_SaveDialogHeader", resourceCulture);
            }
        }
        
        public static string CloudBrowser_FileUpload_Drm_SyncOff {
            get {
                return ResourceManager.GetString("CloudBrowser_FileUpload_Drm_SyncOff", resourceCulture);
            }
        }
        
        public static string CloudBrowser_FirstTimeLockAppeared_Dialog_Content_File {
            get {
                return ResourceManager.GetString("CloudBrowser_FirstTimeLockAppeared_Dialog_Content_File", resourceCulture);
            }
        }
        
        public static string CloudBrowser_FirstTimeLockAppeared_Dialog_Label_EditingNow {
            get {
                return ResourceManager.GetString("CloudBrowser_FirstTimeLockAppeared_Dialog_Label_EditingNow", resourceCulture);
            }
        }
        
        public static string CloudBrowser_FirstTimeLockAppeared_Dialog_Label_File {
            get {
                return ResourceManager.GetString("CloudBrowser_FirstTimeLockAppeared_Dialog_Label_File", resourceCulture);
            }
        }
        
        public static string CloudBrowser_FirstTimeLockAppeared_Dialog_Label_Until {
            get {
                return ResourceManager.GetString("CloudBrowser_FirstTimeLockAppeared_Dialog_Label_Until", resourceCulture);
            }
        }
        
        public static string CloudBrowser_FirstTimeLockAppeared_Dialog_MessageLong_1 {
            get {
                return ResourceManager.GetString("CloudBrowser_FirstTimeLockAppeared_Dialog_MessageLong_1", resourceCulture);
            }
        }
        
        public static string CloudBrowser_FirstTimeLockAppeared_Dialog_MessageLong_2 {
            get {
                return ResourceManager.GetString("CloudBrowser_FirstTimeLockAppeared_Dialog_MessageLong_2", resourceCulture);
            }
        }
        
        public static string CloudBrowser_FirstTimeLockAppeared_Dialog_MessageLong_3 {
            get {
                return ResourceManager.GetString("CloudBrowser_FirstTimeLockAppeared_Dialog_MessageLong_3", resourceCulture);
            }
        }
        
        public static string CloudBrowser_FirstTimeLockAppeared_Dialog_Title {
            get {
                return ResourceManager.GetString("CloudBrowser_FirstTimeLockAppeared_Dialog_Title", resourceCulture);
            }
        }
        
        public static string CloudBrowser_FolderCreationFailed {
            get {
                return ResourceManager.GetString("CloudBrowser_FolderCreationFailed", resourceCulture);
            }
        }
        
        public static string CloudBrowser_FolderDelete_ConfirmMultiple {
            get {
                return ResourceManager.GetString("CloudBrowser_FolderDelete_ConfirmMultiple", resourceCulture);
            }
        }
        
        public static string CloudBrowser_FolderDeleteNoPermission {
            get {
                return ResourceManager.GetString("CloudBrowser_FolderDeleteNoPermission", resourceCulture);
            }
        }
        
        public static string CloudBrowser_FolderDescription {
            get {
                return ResourceManager.GetString("CloudBrowser_FolderDescription", resourceCulture);
            }
        }
        
        public static string CloudBrowser_FolderUploadSingleAllowed {
            get {
                return ResourceManager.GetString("CloudBrowser_FolderUploadSingleAllowed", resourceCulture);
            }
        }
        
        public static string CloudBrowser_FolderWithSameNameExists {
            get {
                return ResourceManager.GetString("CloudBrowser_FolderWithSameNameExists", resourceCulture);
            }
        }
        
        public static string CloudBrowser_GoBackToSearchResults {
            get {
                return ResourceManager.GetString("CloudBrowser_GoBackToSearchResults", resourceCulture);
            }
        }
        
        public static string CloudBrowser_GridView {
            get {
                return ResourceManager.GetString("CloudBrowser_GridView", resourceCulture);
            }
        }
        
        public static string CloudBrowser_GroupFoldersBy {
            get {
                return ResourceManager.GetString("CloudBrowser_GroupFoldersBy", resourceCulture);
            }
        }
        
        public static string CloudBrowser_Grouping_Tooltip {
            get {
                return ResourceManager.GetString("CloudBrowser_Grouping_Tooltip", resourceCulture);
            }
        }
        
        public static string CloudBrowser_Header_Date {
            get {
                return ResourceManager.GetString("CloudBrowser_Header_Date", resourceCulture);
            }
        }
        
        public static string CloudBrowser_Header_Lock {
            get {
                return ResourceManager.GetString("CloudBrowser_Header_Lock", resourceCulture);
            }
        }
        
        public static string CloudBrowser_Header_Name {
            get {
                return ResourceManager.GetString("CloudBrowser_Header_Name", resourceCulture);
            }
        }
        
        public static string CloudBrowser_Header_Size {
            get {
                return ResourceManager.GetString("CloudBrowser_Header_Size", resourceCulture);
            }
        }
        
        public static string CloudBrowser_ImtesSelectedCount {
            get {
                return ResourceManager.GetString("CloudBrowser_ImtesSelectedCount", resourceCulture);
            }
        }
        
        public static string CloudBrowser_ListItem_Directory_MoreMenu_Tooltip {
            get {
                return ResourceManager.GetString("CloudBrowser_ListItem_Directory_MoreMenu_Tooltip", resourceCulture);
            }
        }
        
        public static string CloudBrowser_ListItem_File_MoreMenu_Tooltip {
            get {
                return ResourceManager.GetString("CloudBrowser_ListItem_File_MoreMenu_Tooltip", resourceCulture);
            }
        }
        
        public static string CloudBrowser_ListItem_MoreMenu_Share {
            get {
                return ResourceManager.GetString("CloudBrowser_ListItem_MoreMenu_Share", resourceCulture);
            }
        }
        
        public static string CloudBrowser_ListItem_MoreMenu_Share_CanNotShare {
            get {
                return ResourceManager.GetString("CloudBrowser_ListItem_MoreMenu_Share_CanNotShare", resourceCulture);
            }
        }
        
        public static string CloudBrowser_ListItem_MoreMenu_Share_CanNotShare_ToolTip {
            get {
                return ResourceManager.GetString("CloudBrowser_ListItem_MoreMenu_Share_CanNotShare_ToolTip", resourceCulture);
            }
        }
        
        public static string CloudBrowser_ListItem_MoreMenu_Share_CanShare {
            get {
                return ResourceManager.GetString("CloudBrowser_ListItem_MoreMenu_Share_CanShare", resourceCulture);
            }
        }
        
        public static string CloudBrowser_ListItem_MoreMenu_Share_CanShare_ToolTip {
            get {
                return ResourceManager.GetString("CloudBrowser_ListItem_MoreMenu_Share_CanShare_ToolTip", resourceCulture);
            }
        }
        
        public static string CloudBrowser_ListItem_MoreMenu_Share_CanShareV3_ToolTip {
            get {
                return ResourceManager.GetString("CloudBrowser_ListItem_MoreMenu_Share_CanShareV3_ToolTip", resourceCulture);
            }
        }
        
        public static string CloudBrowser_ListItem_MoreMenu_Share_Duplicate_1_ {
            get {
                return ResourceManager.GetString("CloudBrowser_ListItem_MoreMenu_Share_Duplicate[1]", resourceCulture);
            }
        }
        
        public static string CloudBrowser_ListView {
            get {
                return ResourceManager.GetString("CloudBrowser_ListView", resourceCulture);
            }
        }
        
        public static string CloudBrowser_LoadingContent {
            get {
                return ResourceManager.GetString("CloudBrowser_LoadingContent", resourceCulture);
            }
        }
        
        public static string CloudBrowser_LoadingContentFailed {
            get {
                return ResourceManager.GetString("CloudBrowser_LoadingContentFailed", resourceCulture);
            }
        }
        
        public static string CloudBrowser_LockedFile_Popup_Message {
            get {
                return ResourceManager.GetString("CloudBrowser_LockedFile_Popup_Message", resourceCulture);
            }
        }
        
        public static string CloudBrowser_LockedFile_Popup_Title {
            get {
                return ResourceManager.GetString("CloudBrowser_LockedFile_Popup_Title", resourceCulture);
            }
        }
        
        public static string CloudBrowser_LockFile_Dialog_AskAutoShowCheckBox {
            get {
                return ResourceManager.GetString("CloudBrowser_LockFile_Dialog_AskAutoShowCheckBox", resourceCulture);
            }
        }
        
        public static string CloudBrowser_LockFile_Dialog_Label {
            get {
                return ResourceManager.GetString("CloudBrowser_LockFile_Dialog_Label", resourceCulture);
            }
        }
        
        public static string CloudBrowser_LockFile_Dialog_MessageLong {
            get {
                return ResourceManager.GetString("CloudBrowser_LockFile_Dialog_MessageLong", resourceCulture);
            }
        }
        
        public static string CloudBrowser_LockFile_Dialog_Positive {
            get {
                return ResourceManager.GetString("CloudBrowser_LockFile_Dialog_Positive", resourceCulture);
            }
        }
        
        public static string CloudBrowser_MoreDeletedItemsSelected {
            get {
                return ResourceManager.GetString("CloudBrowser_MoreDeletedItemsSelected", resourceCulture);
            }
        }
        
        public static string CloudBrowser_MoreFilesSelected {
            get {
                return ResourceManager.GetString("CloudBrowser_MoreFilesSelected", resourceCulture);
            }
        }
        
        public static string CloudBrowser_MoreFoldersSelected {
            get {
                return ResourceManager.GetString("CloudBrowser_MoreFoldersSelected", resourceCulture);
            }
        }
        
        public static string CloudBrowser_MoreItemsSelected {
            get {
                return ResourceManager.GetString("CloudBrowser_MoreItemsSelected", resourceCulture);
            }
        }
        
        public static string CloudBrowser_MultipleDeleteNoPermission {
            get {
                return ResourceManager.GetString("CloudBrowser_MultipleDeleteNoPermission", resourceCulture);
            }
        }
        
        public static string CloudBrowser_NewFolder {
            get {
                return ResourceManager.GetString("CloudBrowser_NewFolder", resourceCulture);
            }
        }
        
        public static string CloudBrowser_NewFolder_Tooltip {
            get {
                return ResourceManager.GetString("CloudBrowser_NewFolder_Tooltip", resourceCulture);
            }
        }
        
        public static string CloudBrowser_OpenInExplorer {
            get {
                return ResourceManager.GetString("CloudBrowser_OpenInExplorer", resourceCulture);
            }
        }
        
        public static string CloudBrowser_OpenNonExistentFolder {
            get {
                return ResourceManager.GetString("CloudBrowser_OpenNonExistentFolder", resourceCulture);
            }
        }
        
        public static string CloudBrowser_OpenNonLockedFile_Dialog_Label {
            get {
                return ResourceManager.GetString("CloudBrowser_OpenNonLockedFile_Dialog_Label", resourceCulture);
            }
        }
        
        public static string CloudBrowser_OpenNonLockedFile_Dialog_Message {
            get {
                return ResourceManager.GetString("CloudBrowser_OpenNonLockedFile_Dialog_Message", resourceCulture);
            }
        }
        
        public static string CloudBrowser_OpenNonLockedFile_Dialog_MessageLong_1 {
            get {
                return ResourceManager.GetString("CloudBrowser_OpenNonLockedFile_Dialog_MessageLong_1", resourceCulture);
            }
        }
        
        public static string CloudBrowser_OpenNonLockedFile_Dialog_MessageLong_2 {
            get {
                return ResourceManager.GetString("CloudBrowser_OpenNonLockedFile_Dialog_MessageLong_2", resourceCulture);
            }
        }
        
        public static string CloudBrowser_OpenNonLockedFile_Dialog_MessageLong_3 {
            get {
                return ResourceManager.GetString("CloudBrowser_OpenNonLockedFile_Dialog_MessageLong_3", resourceCulture);
            }
        }
        
        public static string CloudBrowser_OpenNonLockedFile_Dialog_Negative {
            get {
                return ResourceManager.GetString("CloudBrowser_OpenNonLockedFile_Dialog_Negative", resourceCulture);
            }
        }
        
        public static string CloudBrowser_OpenNonLockedFile_Dialog_Positive {
            get {
                return ResourceManager.GetString("CloudBrowser_OpenNonLockedFile_Dialog_Positive", resourceCulture);
            }
        }
        
        public static string CloudBrowser_OpenNonLockedFile_Dialog_Title {
            get {
                return ResourceManager.GetString("CloudBrowser_OpenNonLockedFile_Dialog_Title", resourceCulture);
            }
        }
        
        public static string CloudBrowser_OpenNonLockedFile_Dialog_Title2 {
            get {
                return ResourceManager.GetString("CloudBrowser_OpenNonLockedFile_Dialog_Title2", resourceCulture);
            }
        }
        
        public static string CloudBrowser_ReaderUpload {
            get {
                return ResourceManager.GetString("CloudBrowser_ReaderUpload", resourceCulture);
            }
        }
        
        public static string CloudBrowser_RenameFileFailed {
            get {
                return ResourceManager.GetString("CloudBrowser_RenameFileFailed", resourceCulture);
            }
        }
        
        public static string CloudBrowser_RenameFileFailedSameName {
            get {
                return ResourceManager.GetString("CloudBrowser_RenameFileFailedSameName", resourceCulture);
            }
        }
        
        public static string CloudBrowser_SelectedDirectory_DownloadButton {
            get {
                return ResourceManager.GetString("CloudBrowser_SelectedDirectory_DownloadButton", resourceCulture);
            }
        }
        
        public static string CloudBrowser_SelectedFile_DrmInfo {
            get {
                return ResourceManager.GetString("CloudBrowser_SelectedFile_DrmInfo", resourceCulture);
            }
        }
        
        public static string CloudBrowser_SelectedFile_FileIsNotShared {
            get {
                return ResourceManager.GetString("CloudBrowser_SelectedFile_FileIsNotShared", resourceCulture);
            }
        }
        
        public static string CloudBrowser_SelectedFile_FileIsShared {
            get {
                return ResourceManager.GetString("CloudBrowser_SelectedFile_FileIsShared", resourceCulture);
            }
        }
        
        public static string CloudBrowser_SelectedFile_LinkInfo {
            get {
                return ResourceManager.GetString("CloudBrowser_SelectedFile_LinkInfo", resourceCulture);
            }
        }
        
        public static string CloudBrowser_SelectedFile_LoadingShareInfo {
            get {
                return ResourceManager.GetString("CloudBrowser_SelectedFile_LoadingShareInfo", resourceCulture);
            }
        }
        
        public static string CloudBrowser_SelectedFile_LoadingVersionCount {
            get {
                return ResourceManager.GetString("CloudBrowser_SelectedFile_LoadingVersionCount", resourceCulture);
            }
        }
        
        public static string CloudBrowser_SelectedFile_VersionInfo {
            get {
                return ResourceManager.GetString("CloudBrowser_SelectedFile_VersionInfo", resourceCulture);
            }
        }
        
        public static string CloudBrowser_SelectiveSyncIgnoredFolderOpenError {
            get {
                return ResourceManager.GetString("CloudBrowser_SelectiveSyncIgnoredFolderOpenError", resourceCulture);
            }
        }
        
        public static string CloudBrowser_SyncThisTresor {
            get {
                return ResourceManager.GetString("CloudBrowser_SyncThisTresor", resourceCulture);
            }
        }
        
        public static string CloudBrowser_TooManyFilesError {
            get {
                return ResourceManager.GetString("CloudBrowser_TooManyFilesError", resourceCulture);
            }
        }
        
        public static string CloudBrowser_TresorsPathItem {
            get {
                return ResourceManager.GetString("CloudBrowser_TresorsPathItem", resourceCulture);
            }
        }
        
        public static string CloudBrowser_Upload {
            get {
                return ResourceManager.GetString("CloudBrowser_Upload", resourceCulture);
            }
        }
        
        public static string CloudBrowser_Upload_ToolTip {
            get {
                return ResourceManager.GetString("CloudBrowser_Upload_ToolTip", resourceCulture);
            }
        }
        
        public static string CloudBrowser_UploadConflict_ {
            get {
                return ResourceManager.GetString("CloudBrowser_UploadConflict_", resourceCulture);
            }
        }
        
        public static string CloudBrowser_UploadConflict_DirMatchesFile {
            get {
                return ResourceManager.GetString("CloudBrowser_UploadConflict_DirMatchesFile", resourceCulture);
            }
        }
        
        public static string CloudBrowser_UploadConflict_FileMatchesDir {
            get {
                return ResourceManager.GetString("CloudBrowser_UploadConflict_FileMatchesDir", resourceCulture);
            }
        }
        
        public static string CloudBrowser_UploadConflict_MatchingFiles {
            get {
                return ResourceManager.GetString("CloudBrowser_UploadConflict_MatchingFiles", resourceCulture);
            }
        }
        
        public static string CloudBrowser_UploadFiles {
            get {
                return ResourceManager.GetString("CloudBrowser_UploadFiles", resourceCulture);
            }
        }
        
        public static string CloudBrowser_UploadFolder {
            get {
                return ResourceManager.GetString("CloudBrowser_UploadFolder", resourceCulture);
            }
        }
        
        public static string CloudBrowser_UploadInProgress {
            get {
                return ResourceManager.GetString("CloudBrowser_UploadInProgress", resourceCulture);
            }
        }
        
        public static string CloudBrowser_VersionInfoForSelectedFile {
            get {
                return ResourceManager.GetString("CloudBrowser_VersionInfoForSelectedFile", resourceCulture);
            }
        }
        
        public static string CloudBrowser_VersionPlural {
            get {
                return ResourceManager.GetString("CloudBrowser_VersionPlural", resourceCulture);
            }
        }
        
        public static string CloudBrowser_VersionSingle {
            get {
                return ResourceManager.GetString("CloudBrowser_VersionSingle", resourceCulture);
            }
        }
        
        public static string CloudBrowser_ViewAs {
            get {
                return ResourceManager.GetString("CloudBrowser_ViewAs", resourceCulture);
            }
        }
        
        public static string Coachmarks_Step1_TresorDescription {
            get {
                return ResourceManager.GetString("Coachmarks_Step1_TresorDescription", resourceCulture);
            }
        }
        
        public static string Coachmarks_Step1_TresorHeader_Multi {
            get {
                return ResourceManager.GetString("Coachmarks_Step1_TresorHeader_Multi", resourceCulture);
            }
        }
        
        public static string Coachmarks_Step1_TresorHeader_Single {
            get {
                return ResourceManager.GetString("Coachmarks_Step1_TresorHeader_Single", resourceCulture);
            }
        }
        
        public static string Coachmarks_Step2_ShareDescription {
            get {
                return ResourceManager.GetString("Coachmarks_Step2_ShareDescription", resourceCulture);
            }
        }
        
        public static string Coachmarks_Step2_ShareHeader {
            get {
                return ResourceManager.GetString("Coachmarks_Step2_ShareHeader", resourceCulture);
            }
        }
        
        public static string Coachmarks_Step3_NewTresorDescription {
            get {
                return ResourceManager.GetString("Coachmarks_Step3_NewTresorDescription", resourceCulture);
            }
        }
        
        public static string Coachmarks_Step3_NewTresorHeader {
            get {
                return ResourceManager.GetString("Coachmarks_Step3_NewTresorHeader", resourceCulture);
            }
        }
        
        public static string Coachmarks_Step4_CloudBrowserDescription {
            get {
                return ResourceManager.GetString("Coachmarks_Step4_CloudBrowserDescription", resourceCulture);
            }
        }
        
        public static string Coachmarks_Step4_CloudBrowserHeader {
            get {
                return ResourceManager.GetString("Coachmarks_Step4_CloudBrowserHeader", resourceCulture);
            }
        }
        
        public static string Coachmarks_Step5_ShareFileDescription {
            get {
                return ResourceManager.GetString("Coachmarks_Step5_ShareFileDescription", resourceCulture);
            }
        }
        
        public static string Coachmarks_Step5_ShareFileHeader {
            get {
                return ResourceManager.GetString("Coachmarks_Step5_ShareFileHeader", resourceCulture);
            }
        }
        
        public static string Coachmarks_Step6_GamificationDescription {
            get {
                return ResourceManager.GetString("Coachmarks_Step6_GamificationDescription", resourceCulture);
            }
        }
        
        public static string Coachmarks_Step6_GamificationHeader {
            get {
                return ResourceManager.GetString("Coachmarks_Step6_GamificationHeader", resourceCulture);
            }
        }
        
        public static string Coachmarks_WelcomeButton {
            get {
                return ResourceManager.GetString("Coachmarks_WelcomeButton", resourceCulture);
            }
        }
        
        public static string Coachmarks_WelcomeDescription {
            get {
                return ResourceManager.GetString("Coachmarks_WelcomeDescription", resourceCulture);
            }
        }
        
        public static string Coachmarks_WelcomeHeader {
            get {
                return ResourceManager.GetString("Coachmarks_WelcomeHeader", resourceCulture);
            }
        }
        
        public static string Common_LearnMore {
            get {
                return ResourceManager.GetString("Common_LearnMore", resourceCulture);
            }
        }
        
        public static string Common_PleaseTryAgain {
            get {
                return ResourceManager.GetString("Common_PleaseTryAgain", resourceCulture);
            }
        }
        
        public static string Confirm_Locked_Open_Message {
            get {
                return ResourceManager.GetString("Confirm_Locked_Open_Message", resourceCulture);
            }
        }
        
        public static string Confirm_Locked_Open_Positive {
            get {
                return ResourceManager.GetString("Confirm_Locked_Open_Positive", resourceCulture);
            }
        }
        
        public static string Confirm_Locked_Open_Title {
            get {
                return ResourceManager.GetString("Confirm_Locked_Open_Title", resourceCulture);
            }
        }
        
        public static string Consts_PaswordHintFull {
            get {
                return ResourceManager.GetString("Consts_PaswordHintFull", resourceCulture);
            }
        }
        
        public static string Contacts_Description {
            get {
                return ResourceManager.GetString("Contacts_Description", resourceCulture);
            }
        }
        
        public static string CooperativeLink_PremiumFeature_Description {
            get {
                return ResourceManager.GetString("CooperativeLink_PremiumFeature_Description", resourceCulture);
            }
        }
        
        public static string CooperativeLink_PremiumFeature_Subtitle {
            get {
                return ResourceManager.GetString("CooperativeLink_PremiumFeature_Subtitle", resourceCulture);
            }
        }
        
        public static string CooperativeLink_PremiumFeature_Title {
            get {
                return ResourceManager.GetString("CooperativeLink_PremiumFeature_Title", resourceCulture);
            }
        }
        
        public static string CooperativeLink_SettingsDescription {
            get {
                return ResourceManager.GetString("CooperativeLink_SettingsDescription", resourceCulture);
            }
        }
        
        public static string CooperativeLink_Text {
            get {
                return ResourceManager.GetString("CooperativeLink_Text", resourceCulture);
            }
        }
        
        public static string Copy_EttorTitle_More {
            get {
                return ResourceManager.GetString("Copy_EttorTitle_More", resourceCulture);
            }
        }
        
        public static string Copy_EttorTitle_Single {
            get {
                return ResourceManager.GetString("Copy_EttorTitle_Single", resourceCulture);
            }
        }
        
        public static string Copy_FailedToCopy {
            get {
                return ResourceManager.GetString("Copy_FailedToCopy", resourceCulture);
            }
        }
        
        public static string Copy_SuccessToast_MultipleItems {
            get {
                return ResourceManager.GetString("Copy_SuccessToast_MultipleItems", resourceCulture);
            }
        }
        
        public static string Copy_SuccessToast_OneItem {
            get {
                return ResourceManager.GetString("Copy_SuccessToast_OneItem", resourceCulture);
            }
        }
        
        public static string Copy_Warning_Lock {
            get {
                return ResourceManager.GetString("Copy_Warning_Lock", resourceCulture);
            }
        }
        
        public static string CopyConfirm_Title {
            get {
                return ResourceManager.GetString("CopyConfirm_Title", resourceCulture);
            }
        }
        
        public static string CopyConfirm_Title_MultipleItems {
            get {
                return ResourceManager.GetString("CopyConfirm_Title_MultipleItems", resourceCulture);
            }
        }
        
        public static string CreateFileRequestTutorial_ShowCreateFileRequestButton_CTA {
            get {
                return ResourceManager.GetString("CreateFileRequestTutorial_ShowCreateFileRequestButton_CTA", resourceCulture);
            }
        }
        
        public static string CreateFileRequestTutorial_ShowCreateFileRequestButton_Message {
            get {
                return ResourceManager.GetString("CreateFileRequestTutorial_ShowCreateFileRequestButton_Message", resourceCulture);
            }
        }
        
        public static string CreateFileRequestTutorial_ShowCreateFileRequestButton_Title {
            get {
                return ResourceManager.GetString("CreateFileRequestTutorial_ShowCreateFileRequestButton_Title", resourceCulture);
            }
        }
        
        public static string CreateFileRequestTutorial_ShowCreateFileRequestDialogAndManage_CTA {
            get {
                return ResourceManager.GetString("CreateFileRequestTutorial_ShowCreateFileRequestDialogAndManage_CTA", resourceCulture);
            }
        }
        
        public static string CreateFileRequestTutorial_ShowCreateFileRequestDialogAndManage_Message {
            get {
                return ResourceManager.GetString("CreateFileRequestTutorial_ShowCreateFileRequestDialogAndManage_Message", resourceCulture);
            }
        }
        
        public static string CreateFileRequestTutorial_ShowCreateFileRequestDialogAndManage_Title {
            get {
                return ResourceManager.GetString("CreateFileRequestTutorial_ShowCreateFileRequestDialogAndManage_Title", resourceCulture);
            }
        }
        
        public static string CreateFileRequestTutorial_ShowFileRequestsTab_CTA {
            get {
                return ResourceManager.GetString("CreateFileRequestTutorial_ShowFileRequestsTab_CTA", resourceCulture);
            }
        }
        
        public static string CreateFileRequestTutorial_ShowFileRequestsTab_Message {
            get {
                return ResourceManager.GetString("CreateFileRequestTutorial_ShowFileRequestsTab_Message", resourceCulture);
            }
        }
        
        public static string CreateFileRequestTutorial_ShowFileRequestsTab_Title {
            get {
                return ResourceManager.GetString("CreateFileRequestTutorial_ShowFileRequestsTab_Title", resourceCulture);
            }
        }
        
        public static string CreateSignRequest_Annotation_DragLabel {
            get {
                return ResourceManager.GetString("CreateSignRequest_Annotation_DragLabel", resourceCulture);
            }
        }
        
        public static string CreateSignRequest_Annotation_SelectedSignerLabel {
            get {
                return ResourceManager.GetString("CreateSignRequest_Annotation_SelectedSignerLabel", resourceCulture);
            }
        }
        
        public static string CreateSignRequest_Continue {
            get {
                return ResourceManager.GetString("CreateSignRequest_Continue", resourceCulture);
            }
        }
        
        public static string CreateSignRequest_Create {
            get {
                return ResourceManager.GetString("CreateSignRequest_Create", resourceCulture);
            }
        }
        
        public static string CreateSignRequest_DestinationLabel {
            get {
                return ResourceManager.GetString("CreateSignRequest_DestinationLabel", resourceCulture);
            }
        }
        
        public static string CreateSignRequest_DestinationLabel_AllFiles {
            get {
                return ResourceManager.GetString("CreateSignRequest_DestinationLabel_AllFiles", resourceCulture);
            }
        }
        
        public static string CreateSignRequest_EncryptedPDF_Message {
            get {
                return ResourceManager.GetString("CreateSignRequest_EncryptedPDF_Message", resourceCulture);
            }
        }
        
        public static string CreateSignRequest_FlattenForms_Flattened_Message {
            get {
                return ResourceManager.GetString("CreateSignRequest_FlattenForms_Flattened_Message", resourceCulture);
            }
        }
        
        public static string CreateSignRequest_FlattenForms_FlattenedOrRemoved_Message {
            get {
                return ResourceManager.GetString("CreateSignRequest_FlattenForms_FlattenedOrRemoved_Message", resourceCulture);
            }
        }
        
        public static string CreateSignRequest_FlattenForms_Title {
            get {
                return ResourceManager.GetString("CreateSignRequest_FlattenForms_Title", resourceCulture);
            }
        }
    }
}
