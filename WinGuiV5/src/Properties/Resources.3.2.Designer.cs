namespace WinGuiV5.Properties {
    public partial class Resources {
        
        public static string CloudBrowser_FileOpen_UnknownError {
            get {
                return ResourceManager.GetString("CloudBrowser_FileOpen_UnknownError", resourceCulture);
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
        
        public static string CloudBrowser_Header_Date {
            get {
                return ResourceManager.GetString("CloudBrowser_Header_Date", resourceCulture);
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
        
        public static string Copy_FailedToCopy {
            get {
                return ResourceManager.GetString("Copy_FailedToCopy", resourceCulture);
            }
        }
        
        public static string CreditCardExpiration_ExpireButton {
            get {
                return ResourceManager.GetString("CreditCardExpiration_ExpireButton", resourceCulture);
            }
        }
        
        public static string CreditCardExpiration_ExpiredText {
            get {
                return ResourceManager.GetString("CreditCardExpiration_ExpiredText", resourceCulture);
            }
        }

        public static string CreditCardExpiration_ExpiredTextWithoutTheCancellationDate {
            get {
                return ResourceManager.GetString("CreditCardExpiration_ExpiredTextWithoutTheCancellationDate", resourceCulture);
            }
        }
        
        public static string CreditCardExpiration_FailedPayment {
            get {
                return ResourceManager.GetString("CreditCardExpiration_FailedPayment", resourceCulture);
            }
        }
        
        public static string CreditCardExpiration_WillExpireThisMonth {
            get {
                return ResourceManager.GetString("CreditCardExpiration_WillExpireThisMonth", resourceCulture);
            }
        }
        
        public static string DateTime_Future {
            get {
                return ResourceManager.GetString("DateTime_Future", resourceCulture);
            }
        }
        
        public static string DateTime_TheDayBeforeYesterday {
            get {
                return ResourceManager.GetString("DateTime_TheDayBeforeYesterday", resourceCulture);
            }
        }
        
        public static string DateTime_Today {
            get {
                return ResourceManager.GetString("DateTime_Today", resourceCulture);
            }
        }
        
        public static string DateTime_Tomorrow {
            get {
                return ResourceManager.GetString("DateTime_Tomorrow", resourceCulture);
            }
        }
        
        public static string DateTime_Unknow {
            get {
                return ResourceManager.GetString("DateTime_Unknow", resourceCulture);
            }
        }
        
        public static string DateTime_Yesterday {
            get {
                return ResourceManager.GetString("DateTime_Yesterday", resourceCulture);
            }
        }
        
        public static string DeletePermanentlyConfirmMultiple {
            get {
                return ResourceManager.GetString("DeletePermanentlyConfirmMultiple", resourceCulture);
            }
        }

        public static string DesktopNotification_Added {
            get {
                return ResourceManager.GetString("DesktopNotification_Added", resourceCulture);
            }
        }
        
        public static string DesktopNotification_AddedHeader {
            get {
                return ResourceManager.GetString("DesktopNotification_AddedHeader", resourceCulture);
            }
        }
        
        public static string DesktopNotification_AddedTo {
            get {
                return ResourceManager.GetString("DesktopNotification_AddedTo", resourceCulture);
            }
        }
        
        public static string DesktopNotification_Body_FileAdded {
            get {
                return ResourceManager.GetString("DesktopNotification_Body_FileAdded", resourceCulture);
            }
        }
        
        public static string DesktopNotification_Body_FileDeleted {
            get {
                return ResourceManager.GetString("DesktopNotification_Body_FileDeleted", resourceCulture);
            }
        }
        
        public static string DesktopNotification_Body_FilesAdded {
            get {
                return ResourceManager.GetString("DesktopNotification_Body_FilesAdded", resourceCulture);
            }
        }
        
        public static string DesktopNotification_Body_FilesAdded_MoreTresors {
            get {
                return ResourceManager.GetString("DesktopNotification_Body_FilesAdded_MoreTresors", resourceCulture);
            }
        }
        
        public static string DesktopNotification_Body_FilesDeleted {
            get {
                return ResourceManager.GetString("DesktopNotification_Body_FilesDeleted", resourceCulture);
            }
        }
        
        public static string DesktopNotification_Body_FilesDeleted_MoreTresors {
            get {
                return ResourceManager.GetString("DesktopNotification_Body_FilesDeleted_MoreTresors", resourceCulture);
            }
        }
        
        public static string DesktopNotification_Body_FilesUpdated {
            get {
                return ResourceManager.GetString("DesktopNotification_Body_FilesUpdated", resourceCulture);
            }
        }
        
        public static string DesktopNotification_Body_FilesUpdated_MoreTresors {
            get {
                return ResourceManager.GetString("DesktopNotification_Body_FilesUpdated_MoreTresors", resourceCulture);
            }
        }
        
        public static string DesktopNotification_Body_FileUpdated {
            get {
                return ResourceManager.GetString("DesktopNotification_Body_FileUpdated", resourceCulture);
            }
        }
        
        public static string DesktopNotification_Body_Mixed_FilesAddedDeleted {
            get {
                return ResourceManager.GetString("DesktopNotification_Body_Mixed_FilesAddedDeleted", resourceCulture);
            }
        }

        public static string DesktopNotification_Body_Mixed_FilesAddedDeleted_MoreTresors {
            get {
                return ResourceManager.GetString("DesktopNotification_Body_Mixed_FilesAddedDeleted_MoreTresors", resourceCulture);
            }
        }
        
        public static string DesktopNotification_Body_Mixed_FilesAddedUpdated {
            get {
                return ResourceManager.GetString("DesktopNotification_Body_Mixed_FilesAddedUpdated", resourceCulture);
            }
        }
        
        public static string DesktopNotification_Body_Mixed_FilesAddedUpdated_MoreTresors {
            get {
                return ResourceManager.GetString("DesktopNotification_Body_Mixed_FilesAddedUpdated_MoreTresors", resourceCulture);
            }
        }
        
        public static string DesktopNotification_Body_Mixed_FilesAddedUpdatedDeleted {
            get {
                return ResourceManager.GetString("DesktopNotification_Body_Mixed_FilesAddedUpdatedDeleted", resourceCulture);
            }
        }
        
        public static string DesktopNotification_Body_Mixed_FilesAddedUpdatedDeleted_MoreTresors {
            get {
                return ResourceManager.GetString("DesktopNotification_Body_Mixed_FilesAddedUpdatedDeleted_MoreTresors", resourceCulture);
            }
        }
        
        public static string DesktopNotification_Body_Mixed_FilesUpdatedDeleted {
            get {
                return ResourceManager.GetString("DesktopNotification_Body_Mixed_FilesUpdatedDeleted", resourceCulture);
            }
        }
        
        public static string DesktopNotification_Body_Mixed_FilesUpdatedDeleted_MoreTresors {
            get {
                return ResourceManager.GetString("DesktopNotification_Body_Mixed_FilesUpdatedDeleted_MoreTresors", resourceCulture);
            }
        }
        
        public static string DesktopNotification_ClickToView {
            get {
                return ResourceManager.GetString("DesktopNotification_ClickToView", resourceCulture);
            }
        }

        public static string DesktopNotification_Deleted {
            get {
                return ResourceManager.GetString("DesktopNotification_Deleted", resourceCulture);
            }
        }

        public static string DesktopNotification_DeletedHeader {
            get {
                return ResourceManager.GetString("DesktopNotification_DeletedHeader", resourceCulture);
            }
        }
        
        public static string DesktopNotification_File {
            get {
                return ResourceManager.GetString("DesktopNotification_File", resourceCulture);
            }
        }
        
        public static string DesktopNotification_FileMultiple {
            get {
                return ResourceManager.GetString("DesktopNotification_FileMultiple", resourceCulture);
            }
        }
        
        public static string DesktopNotification_FileMultiple_Header {
            get {
                return ResourceManager.GetString("DesktopNotification_FileMultiple_Header", resourceCulture);
            }
        }
        
        public static string DesktopNotification_FileMultipleWere {
            get {
                return ResourceManager.GetString("DesktopNotification_FileMultipleWere", resourceCulture);
            }
        }

        public static string DesktopNotification_FilesChanged {
            get {
                return ResourceManager.GetString("DesktopNotification_FilesChanged", resourceCulture);
            }
        }
        
        public static string DesktopNotification_Header_FileAdded {
            get {
                return ResourceManager.GetString("DesktopNotification_Header_FileAdded", resourceCulture);
            }
        }
        
        public static string DesktopNotification_Header_FileDeleted {
            get {
                return ResourceManager.GetString("DesktopNotification_Header_FileDeleted", resourceCulture);
            }
        }
        
        public static string DesktopNotification_Header_FilesAdded {
            get {
                return ResourceManager.GetString("DesktopNotification_Header_FilesAdded", resourceCulture);
            }
        }
        
        public static string DesktopNotification_Header_FilesChanged {
            get {
                return ResourceManager.GetString("DesktopNotification_Header_FilesChanged", resourceCulture);
            }
        }
        
        public static string DesktopNotification_Header_FilesDeleted {
            get {
                return ResourceManager.GetString("DesktopNotification_Header_FilesDeleted", resourceCulture);
            }
        }
        
        public static string DesktopNotification_Header_FilesUpdated {
            get {
                return ResourceManager.GetString("DesktopNotification_Header_FilesUpdated", resourceCulture);
            }
        }
        
        public static string DesktopNotification_Header_FileUpdated {
            get {
                return ResourceManager.GetString("DesktopNotification_Header_FileUpdated", resourceCulture);
            }
        }

        public static string DesktopNotification_Updated {
            get {
                return ResourceManager.GetString("DesktopNotification_Updated", resourceCulture);
            }
        }

        public static string DesktopNotification_UpdatedHeader {
            get {
                return ResourceManager.GetString("DesktopNotification_UpdatedHeader", resourceCulture);
            }
        }
        
        public static string DesktopNotifications_ChangesIn {
            get {
                return ResourceManager.GetString("DesktopNotifications_ChangesIn", resourceCulture);
            }
        }
        
        public static string DesktopNotifications_DeletedFrom {
            get {
                return ResourceManager.GetString("DesktopNotifications_DeletedFrom", resourceCulture);
            }
        }
        
        public static string Directory_upload_progress {
            get {
                return ResourceManager.GetString("Directory upload progress", resourceCulture);
            }
        }
        
        public static string DismissExpiredCard_DialogDesc {
            get {
                return ResourceManager.GetString("DismissExpiredCard_DialogDesc", resourceCulture);
            }
        }
        
        public static string DismissExpiredCard_DialogTitle {
            get {
                return ResourceManager.GetString("DismissExpiredCard_DialogTitle", resourceCulture);
            }
        }
        
        public static string DismissExpiredCard_RemindLater {
            get {
                return ResourceManager.GetString("DismissExpiredCard_RemindLater", resourceCulture);
            }
        }
        
        public static string DismissExpiredCard_UpdateBilling {
            get {
                return ResourceManager.GetString("DismissExpiredCard_UpdateBilling", resourceCulture);
            }
        }
        
        public static string DrmCredentials_Copy {
            get {
                return ResourceManager.GetString("DrmCredentials_Copy", resourceCulture);
            }
        }
        
        public static string DrmCredentials_DrmPassword {
            get {
                return ResourceManager.GetString("DrmCredentials_DrmPassword", resourceCulture);
            }
        }
        
        public static string DrmCredentials_DrmUsername {
            get {
                return ResourceManager.GetString("DrmCredentials_DrmUsername", resourceCulture);
            }
        }
        
        public static string DrmCredentials_Header {
            get {
                return ResourceManager.GetString("DrmCredentials_Header", resourceCulture);
            }
        }
        
        public static string DrmRemover_FailedToStart {
            get {
                return ResourceManager.GetString("DrmRemover_FailedToStart", resourceCulture);
            }
        }
        
        public static string DrmRemover_FileOpen {
            get {
                return ResourceManager.GetString("DrmRemover_FileOpen", resourceCulture);
            }
        }
        
        public static string DrmRemover_ForceRemoval {
            get {
                return ResourceManager.GetString("DrmRemover_ForceRemoval", resourceCulture);
            }
        }

        public static string DrmRemover_NoNet {
            get {
                return ResourceManager.GetString("DrmRemover_NoNet", resourceCulture);
            }
        }

        public static string DrmRemover_NoPermission {
            get {
                return ResourceManager.GetString("DrmRemover_NoPermission", resourceCulture);
            }
        }

        public static string DrmRemover_PrepareSuccess {
            get {
                return ResourceManager.GetString("DrmRemover_PrepareSuccess", resourceCulture);
            }
        }
        
        public static string DrmRemover_RemovalDialogTitle {
            get {
                return ResourceManager.GetString("DrmRemover_RemovalDialogTitle", resourceCulture);
            }
        }

        public static string DrmRemover_SyncOff {
            get {
                return ResourceManager.GetString("DrmRemover_SyncOff", resourceCulture);
            }
        }
        
        public static string DrmRemover_SyncProgress {
            get {
                return ResourceManager.GetString("DrmRemover_SyncProgress", resourceCulture);
            }
        }
        
        public static string DrmTutorial_InstallDrm {
            get {
                return ResourceManager.GetString("DrmTutorial_InstallDrm", resourceCulture);
            }
        }
        
        public static string DrmTutorial_InstallDrmLater {
            get {
                return ResourceManager.GetString("DrmTutorial_InstallDrmLater", resourceCulture);
            }
        }
        
        public static string DrmTutorial_Next {
            get {
                return ResourceManager.GetString("DrmTutorial_Next", resourceCulture);
            }
        }
        
        public static string DrmTutorial_Title {
            get {
                return ResourceManager.GetString("DrmTutorial_Title", resourceCulture);
            }
        }
        
        public static string el_cs {
            get {
                return ResourceManager.GetString("el.cs", resourceCulture);
            }
        }
        
        public static string ELC_ActiveSeparator {
            get {
                return ResourceManager.GetString("ELC_ActiveSeparator", resourceCulture);
            }
        }
        
        public static string ELC_Balloon_Body {
            get {
                return ResourceManager.GetString("ELC_Balloon_Body", resourceCulture);
            }
        }
        
        public static string ELC_Balloon_Header {
            get {
                return ResourceManager.GetString("ELC_Balloon_Header", resourceCulture);
            }
        }
        
        public static string ELC_BalloonTipBody {
            get {
                return ResourceManager.GetString("ELC_BalloonTipBody", resourceCulture);
            }
        }
        
        public static string ELC_BalloonTipHeader {
            get {
                return ResourceManager.GetString("ELC_BalloonTipHeader", resourceCulture);
            }
        }
        
        public static string ELC_Cancel {
            get {
                return ResourceManager.GetString("ELC_Cancel", resourceCulture);
            }
        }

        public static string ELC_CannotModifyWithPlan {
            get {
                return ResourceManager.GetString("ELC_CannotModifyWithPlan", resourceCulture);
            }
        }

        public static string ELC_CantCreateEncryptedLinksWithReader {
            get {
                return ResourceManager.GetString("ELC_CantCreateEncryptedLinksWithReader", resourceCulture);
            }
        }
        
        public static string ELC_CopyLinkButton {
            get {
                return ResourceManager.GetString("ELC_CopyLinkButton", resourceCulture);
            }
        }

        public static string ELC_CopyToClipboard {
            get {
                return ResourceManager.GetString("ELC_CopyToClipboard", resourceCulture);
            }
        }

        public static string ELC_Create {
            get {
                return ResourceManager.GetString("ELC_Create", resourceCulture);
            }
        }
        
        public static string ELC_DefaultHeader {
            get {
                return ResourceManager.GetString("ELC_DefaultHeader", resourceCulture);
            }
        }
        
        public static string ELC_DownloadedOnList {
            get {
                return ResourceManager.GetString("ELC_DownloadedOnList", resourceCulture);
            }
        }
        
        public static string ELC_DownloadedOnList_part1 {
            get {
                return ResourceManager.GetString("ELC_DownloadedOnList_part1", resourceCulture);
            }
        }

        public static string ELC_DownloadedOnListContinue {
            get {
                return ResourceManager.GetString("ELC_DownloadedOnListContinue", resourceCulture);
            }
        }

        public static string ELC_DownloadLimitReached_Business {
            get {
                return ResourceManager.GetString("ELC_DownloadLimitReached_Business", resourceCulture);
            }
        }

        public static string ELC_DownloadLimitReached_Plan {
            get {
                return ResourceManager.GetString("ELC_DownloadLimitReached_Plan", resourceCulture);
            }
        }

        public static string ELC_DroppedFilesNotInTresorError {
            get {
                return ResourceManager.GetString("ELC_DroppedFilesNotInTresorError", resourceCulture);
            }
        }

        public static string ELC_EditLink {
            get {
                return ResourceManager.GetString("ELC_EditLink", resourceCulture);
            }
        }

        public static string ELC_EditLinkHeader {
            get {
                return ResourceManager.GetString("ELC_EditLinkHeader", resourceCulture);
            }
        }
        
        public static string ELC_EmptyStateHeader {
            get {
                return ResourceManager.GetString("ELC_EmptyStateHeader", resourceCulture);
            }
        }
        
        public static string ELC_EmptyStateLine1 {
            get {
                return ResourceManager.GetString("ELC_EmptyStateLine1", resourceCulture);
            }
        }
        
        public static string ELC_EmptyStateLine2 {
            get {
                return ResourceManager.GetString("ELC_EmptyStateLine2", resourceCulture);
            }
        }

        public static string ELC_ExpirationUnlimited {
            get {
                return ResourceManager.GetString("ELC_ExpirationUnlimited", resourceCulture);
            }
        }
        
        public static string ELC_ExpiredOnList {
            get {
                return ResourceManager.GetString("ELC_ExpiredOnList", resourceCulture);
            }
        }
        
        public static string ELC_ExpiredSeparator {
            get {
                return ResourceManager.GetString("ELC_ExpiredSeparator", resourceCulture);
            }
        }
        
        public static string ELC_Expires {
            get {
                return ResourceManager.GetString("ELC_Expires", resourceCulture);
            }
        }

        public static string ELC_ExpiresIn {
            get {
                return ResourceManager.GetString("ELC_ExpiresIn", resourceCulture);
            }
        }
        
        public static string ELC_ExpiresOn {
            get {
                return ResourceManager.GetString("ELC_ExpiresOn", resourceCulture);
            }
        }
        
        public static string ELC_ExpiresOnList {
            get {
                return ResourceManager.GetString("ELC_ExpiresOnList", resourceCulture);
            }
        }

        public static string ELC_ExpiryLimitReached_Business {
            get {
                return ResourceManager.GetString("ELC_ExpiryLimitReached_Business", resourceCulture);
            }
        }

        public static string ELC_ExpiryModifyForbidden_Plan {
            get {
                return ResourceManager.GetString("ELC_ExpiryModifyForbidden_Plan", resourceCulture);
            }
        }

        public static string ELC_FailedToGetShareUrl {
            get {
                return ResourceManager.GetString("ELC_FailedToGetShareUrl", resourceCulture);
            }
        }

        public static string ELC_FailedToModify {
            get {
                return ResourceManager.GetString("ELC_FailedToModify", resourceCulture);
            }
        }

        public static string ELC_FailedToReset {
            get {
                return ResourceManager.GetString("ELC_FailedToReset", resourceCulture);
            }
        }
        
        public static string ELC_FailedToRevoke {
            get {
                return ResourceManager.GetString("ELC_FailedToRevoke", resourceCulture);
            }
        }
        
        public static string ELC_FailedToRevokeNetwork {
            get {
                return ResourceManager.GetString("ELC_FailedToRevokeNetwork", resourceCulture);
            }
        }

        public static string ELC_Finished {
            get {
                return ResourceManager.GetString("ELC_Finished", resourceCulture);
            }
        }
        
        public static string ELC_General_CountLimit {
            get {
                return ResourceManager.GetString("ELC_General_CountLimit", resourceCulture);
            }
        }
        
        public static string ELC_General_CountLimit_Business {
            get {
                return ResourceManager.GetString("ELC_General_CountLimit_Business", resourceCulture);
            }
        }

        public static string ELC_General_DrmFilesCannotBeShared {
            get {
                return ResourceManager.GetString("ELC_General_DrmFilesCannotBeShared", resourceCulture);
            }
        }

        public static string ELC_General_FileAlreadyShared {
            get {
                return ResourceManager.GetString("ELC_General_FileAlreadyShared", resourceCulture);
            }
        }

        public static string ELC_General_FileNotFound {
            get {
                return ResourceManager.GetString("ELC_General_FileNotFound", resourceCulture);
            }
        }

        public static string ELC_General_FileTooLarge {
            get {
                return ResourceManager.GetString("ELC_General_FileTooLarge", resourceCulture);
            }
        }

        public static string ELC_General_FileTooLarge_Business {
            get {
                return ResourceManager.GetString("ELC_General_FileTooLarge_Business", resourceCulture);
            }
        }

        public static string ELC_General_Unknown {
            get {
                return ResourceManager.GetString("ELC_General_Unknown", resourceCulture);
            }
        }
    }
}
