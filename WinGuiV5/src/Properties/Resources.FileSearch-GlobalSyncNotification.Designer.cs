#pragma warning disable 1591

namespace WinGuiV5.Properties {
    public partial class Resources {
        
        public static string FileSearch_ListSeparatorTresors {
            get {
                return ResourceManager.GetString("FileSearch_ListSeparatorTresors", resourceCulture);
            }
        }
        
        public static string FileSearch_NoResultsForQuery {
            get {
                return ResourceManager.GetString("FileSearch_NoResultsForQuery", resourceCulture);
            }
        }
        
        public static string FileSearch_SearchError {
            get {
                return ResourceManager.GetString("FileSearch_SearchError", resourceCulture);
            }
        }
        
        public static string FileSearchResult_EncryptedLinkInfo {
            get {
                return ResourceManager.GetString("FileSearchResult_EncryptedLinkInfo", resourceCulture);
            }
        }
        
        public static string FileSearchResult_Save {
            get {
                return ResourceManager.GetString("FileSearchResult_Save", resourceCulture);
            }
        }
        
        public static string FileSearchResult_SaveInfo {
            get {
                return ResourceManager.GetString("FileSearchResult_SaveInfo", resourceCulture);
            }
        }
        
        public static string FilesInError_Colliding {
            get {
                return ResourceManager.GetString("FilesInError_Colliding", resourceCulture);
            }
        }
        
        public static string FilesInError_CollidingDesc {
            get {
                return ResourceManager.GetString("FilesInError_CollidingDesc", resourceCulture);
            }
        }
        
        public static string FilesInError_DiskFull {
            get {
                return ResourceManager.GetString("FilesInError_DiskFull", resourceCulture);
            }
        }
        
        public static string FilesInError_DiskFullDesc {
            get {
                return ResourceManager.GetString("FilesInError_DiskFullDesc", resourceCulture);
            }
        }
        
        public static string FilesInError_ErrorCount {
            get {
                return ResourceManager.GetString("FilesInError_ErrorCount", resourceCulture);
            }
        }
        
        public static string FilesInError_FileOpen {
            get {
                return ResourceManager.GetString("FilesInError_FileOpen", resourceCulture);
            }
        }
        
        public static string FilesInError_FileOpenDesc {
            get {
                return ResourceManager.GetString("FilesInError_FileOpenDesc", resourceCulture);
            }
        }
        
        public static string FilesInError_FileSize {
            get {
                return ResourceManager.GetString("FilesInError_FileSize", resourceCulture);
            }
        }
        
        public static string FilesInError_FileSizeBalloonHeader {
            get {
                return ResourceManager.GetString("FilesInError_FileSizeBalloonHeader", resourceCulture);
            }
        }
        
        public static string FilesInError_FileSizeBalloonText {
            get {
                return ResourceManager.GetString("FilesInError_FileSizeBalloonText", resourceCulture);
            }
        }
        
        public static string FilesInError_FileSizeDesc1 {
            get {
                return ResourceManager.GetString("FilesInError_FileSizeDesc1", resourceCulture);
            }
        }
        
        public static string FilesInError_FileSizeDesc2 {
            get {
                return ResourceManager.GetString("FilesInError_FileSizeDesc2", resourceCulture);
            }
        }
        
        public static string FilesInError_FileSizeUpgrade {
            get {
                return ResourceManager.GetString("FilesInError_FileSizeUpgrade", resourceCulture);
            }
        }
        
        public static string FilesInError_FilesystemError {
            get {
                return ResourceManager.GetString("FilesInError_FilesystemError", resourceCulture);
            }
        }
        
        public static string FilesInError_FilesystemErrorDesc {
            get {
                return ResourceManager.GetString("FilesInError_FilesystemErrorDesc", resourceCulture);
            }
        }
        
        public static string FilesInError_InvalidFilePath {
            get {
                return ResourceManager.GetString("FilesInError_InvalidFilePath", resourceCulture);
            }
        }
        
        public static string FilesInError_InvalidFilePathDesc {
            get {
                return ResourceManager.GetString("FilesInError_InvalidFilePathDesc", resourceCulture);
            }
        }
        
        public static string FilesInError_LockedByApplication {
            get {
                return ResourceManager.GetString("FilesInError_LockedByApplication", resourceCulture);
            }
        }
        
        public static string FilesInError_LockedByUnknown_application {
            get {
                return ResourceManager.GetString("FilesInError_LockedByUnknown application", resourceCulture);
            }
        }
        
        public static string FilesInError_MoreOccurences {
            get {
                return ResourceManager.GetString("FilesInError_MoreOccurences", resourceCulture);
            }
        }
        
        public static string FilesInError_NetworkDrive {
            get {
                return ResourceManager.GetString("FilesInError_NetworkDrive", resourceCulture);
            }
        }
        
        public static string FilesInError_NetworkDriveDesc {
            get {
                return ResourceManager.GetString("FilesInError_NetworkDriveDesc", resourceCulture);
            }
        }
        
        public static string FilesInError_PathLost {
            get {
                return ResourceManager.GetString("FilesInError_PathLost", resourceCulture);
            }
        }
        
        public static string FilesInError_PathLostDesc {
            get {
                return ResourceManager.GetString("FilesInError_PathLostDesc", resourceCulture);
            }
        }
        
        public static string FilesInError_Permission {
            get {
                return ResourceManager.GetString("FilesInError_Permission", resourceCulture);
            }
        }
        
        public static string FilesInError_PermissionDesc {
            get {
                return ResourceManager.GetString("FilesInError_PermissionDesc", resourceCulture);
            }
        }
        
        public static string FilesInError_Storage {
            get {
                return ResourceManager.GetString("FilesInError_Storage", resourceCulture);
            }
        }
        
        public static string FilesInError_StorageDesc {
            get {
                return ResourceManager.GetString("FilesInError_StorageDesc", resourceCulture);
            }
        }
        
        public static string FilesInError_SubfolderDelete {
            get {
                return ResourceManager.GetString("FilesInError_SubfolderDelete", resourceCulture);
            }
        }
        
        public static string FilesInError_SubfolderDeleteDesc {
            get {
                return ResourceManager.GetString("FilesInError_SubfolderDeleteDesc", resourceCulture);
            }
        }
        
        public static string FilesInError_UltraUnknownDesc {
            get {
                return ResourceManager.GetString("FilesInError_UltraUnknownDesc", resourceCulture);
            }
        }
        
        public static string FilesInError_Unknown {
            get {
                return ResourceManager.GetString("FilesInError_Unknown", resourceCulture);
            }
        }
        
        public static string FilesInError_UnknownDesc {
            get {
                return ResourceManager.GetString("FilesInError_UnknownDesc", resourceCulture);
            }
        }
        
        public static string FileVersion_VersionNoLongerAvailable {
            get {
                return ResourceManager.GetString("FileVersion_VersionNoLongerAvailable", resourceCulture);
            }
        }
        
        public static string FolderCreator_FolderNameCanNotBeEmpty {
            get {
                return ResourceManager.GetString("FolderCreator_FolderNameCanNotBeEmpty", resourceCulture);
            }
        }
        
        public static string FolderCreator_Header {
            get {
                return ResourceManager.GetString("FolderCreator_Header", resourceCulture);
            }
        }
        
        public static string FolderCreator_NameEmptyState {
            get {
                return ResourceManager.GetString("FolderCreator_NameEmptyState", resourceCulture);
            }
        }
        
        public static string FolderCreator_NameHint {
            get {
                return ResourceManager.GetString("FolderCreator_NameHint", resourceCulture);
            }
        }
        
        public static string FolderCreator_Title {
            get {
                return ResourceManager.GetString("FolderCreator_Title", resourceCulture);
            }
        }

        public static string FolderName_EndsWithADotCharacter {
            get {
                return ResourceManager.GetString("FolderName_EndsWithADotCharacter", resourceCulture);
            }
        }

        public static string FRL_AcceptProgress {
            get {
                return ResourceManager.GetString("FRL_AcceptProgress", resourceCulture);
            }
        }
        
        public static string FRL_AcceptProgress_Tresor {
            get {
                return ResourceManager.GetString("FRL_AcceptProgress_Tresor", resourceCulture);
            }
        }
        
        public static string FRL_AcceptSuccess {
            get {
                return ResourceManager.GetString("FRL_AcceptSuccess", resourceCulture);
            }
        }
        
        public static string FRL_Action_AcceptAll {
            get {
                return ResourceManager.GetString("FRL_Action_AcceptAll", resourceCulture);
            }
        }
        
        public static string FRL_Action_AcceptSelected {
            get {
                return ResourceManager.GetString("FRL_Action_AcceptSelected", resourceCulture);
            }
        }
        
        public static string FRL_Action_DiscardSelected {
            get {
                return ResourceManager.GetString("FRL_Action_DiscardSelected", resourceCulture);
            }
        }
        
        public static string FRL_Action_DownloadAll {
            get {
                return ResourceManager.GetString("FRL_Action_DownloadAll", resourceCulture);
            }
        }
        
        public static string FRL_Action_DownloadSelected {
            get {
                return ResourceManager.GetString("FRL_Action_DownloadSelected", resourceCulture);
            }
        }
        
        public static string FRL_Action_ViewFiles {
            get {
                return ResourceManager.GetString("FRL_Action_ViewFiles", resourceCulture);
            }
        }
        
        public static string FRL_ClosedHeader {
            get {
                return ResourceManager.GetString("FRL_ClosedHeader", resourceCulture);
            }
        }
        
        public static string FRL_CloseDialog_Desc {
            get {
                return ResourceManager.GetString("FRL_CloseDialog_Desc", resourceCulture);
            }
        }
        
        public static string FRL_CloseDialog_Title {
            get {
                return ResourceManager.GetString("FRL_CloseDialog_Title", resourceCulture);
            }
        }
        
        public static string FRL_CloseRequest_BtnTitle {
            get {
                return ResourceManager.GetString("FRL_CloseRequest_BtnTitle", resourceCulture);
            }
        }
        
        public static string FRL_ContextMenu_AcceptAllPending {
            get {
                return ResourceManager.GetString("FRL_ContextMenu_AcceptAllPending", resourceCulture);
            }
        }
        
        public static string FRL_ContextMenu_CloseFileRequest {
            get {
                return ResourceManager.GetString("FRL_ContextMenu_CloseFileRequest", resourceCulture);
            }
        }
        
        public static string FRL_ContextMenu_DeleteFileRequest {
            get {
                return ResourceManager.GetString("FRL_ContextMenu_DeleteFileRequest", resourceCulture);
            }
        }
        
        public static string FRL_ContextMenu_DownloadAllPending {
            get {
                return ResourceManager.GetString("FRL_ContextMenu_DownloadAllPending", resourceCulture);
            }
        }
        
        public static string FRL_ContextMenu_Modify {
            get {
                return ResourceManager.GetString("FRL_ContextMenu_Modify", resourceCulture);
            }
        }
        
        public static string FRL_ContextMenu_OpenInCloudBrowser {
            get {
                return ResourceManager.GetString("FRL_ContextMenu_OpenInCloudBrowser", resourceCulture);
            }
        }
        
        public static string FRL_ContextMenu_ViewPendingFiles {
            get {
                return ResourceManager.GetString("FRL_ContextMenu_ViewPendingFiles", resourceCulture);
            }
        }
        
        public static string FRL_Create_ChangeDestination {
            get {
                return ResourceManager.GetString("FRL_Create_ChangeDestination", resourceCulture);
            }
        }
        
        public static string FRL_Create_ChooseDestination {
            get {
                return ResourceManager.GetString("FRL_Create_ChooseDestination", resourceCulture);
            }
        }
        
        public static string FRL_Create_DestinationPlaceholder {
            get {
                return ResourceManager.GetString("FRL_Create_DestinationPlaceholder", resourceCulture);
            }
        }
        
        public static string FRL_Create_NoDestinationErrorToast {
            get {
                return ResourceManager.GetString("FRL_Create_NoDestinationErrorToast", resourceCulture);
            }
        }
        
        public static string FRL_CreateDialog_VerificationDescription {
            get {
                return ResourceManager.GetString("FRL_CreateDialog_VerificationDescription", resourceCulture);
            }
        }
        
        public static string FRL_CreateFileRequestLinkBtnTitle {
            get {
                return ResourceManager.GetString("FRL_CreateFileRequestLinkBtnTitle", resourceCulture);
            }
        }
        
        public static string FRL_CreateLinkHeader {
            get {
                return ResourceManager.GetString("FRL_CreateLinkHeader", resourceCulture);
            }
        }
        
        public static string FRL_CreateLinkHeader_FromTab {
            get {
                return ResourceManager.GetString("FRL_CreateLinkHeader_FromTab", resourceCulture);
            }
        }
        
        public static string FRL_CreateNewFileRequestLinkBtnTitle {
            get {
                return ResourceManager.GetString("FRL_CreateNewFileRequestLinkBtnTitle", resourceCulture);
            }
        }
        
        public static string FRL_CreatingLinkHeader {
            get {
                return ResourceManager.GetString("FRL_CreatingLinkHeader", resourceCulture);
            }
        }
        
        public static string FRL_DeleteAllClosedDialog_Desc {
            get {
                return ResourceManager.GetString("FRL_DeleteAllClosedDialog_Desc", resourceCulture);
            }
        }
        
        public static string FRL_DeleteAllClosedDialog_Title {
            get {
                return ResourceManager.GetString("FRL_DeleteAllClosedDialog_Title", resourceCulture);
            }
        }
        
        public static string FRL_DeleteAllExpired_BtnTitle {
            get {
                return ResourceManager.GetString("FRL_DeleteAllExpired_BtnTitle", resourceCulture);
            }
        }
        
        public static string FRL_DeleteDialog_Desc {
            get {
                return ResourceManager.GetString("FRL_DeleteDialog_Desc", resourceCulture);
            }
        }
        
        public static string FRL_DeleteDialog_Title {
            get {
                return ResourceManager.GetString("FRL_DeleteDialog_Title", resourceCulture);
            }
        }
        
        public static string FRL_Destination {
            get {
                return ResourceManager.GetString("FRL_Destination", resourceCulture);
            }
        }
        
        public static string FRL_DestinationBroken_Header {
            get {
                return ResourceManager.GetString("FRL_DestinationBroken_Header", resourceCulture);
            }
        }
        
        public static string FRL_DestinationBroken_Warning {
            get {
                return ResourceManager.GetString("FRL_DestinationBroken_Warning", resourceCulture);
            }
        }
        
        public static string FRL_DestinationNotFound {
            get {
                return ResourceManager.GetString("FRL_DestinationNotFound", resourceCulture);
            }
        }
        
        public static string FRL_DiscardingProgressTitle {
            get {
                return ResourceManager.GetString("FRL_DiscardingProgressTitle", resourceCulture);
            }
        }
        
        public static string FRL_DiscardPendingWarning_Description {
            get {
                return ResourceManager.GetString("FRL_DiscardPendingWarning_Description", resourceCulture);
            }
        }
        
        public static string FRL_DiscardPendingWarning_Title {
            get {
                return ResourceManager.GetString("FRL_DiscardPendingWarning_Title", resourceCulture);
            }
        }
        
        public static string FRL_DownloadProgress {
            get {
                return ResourceManager.GetString("FRL_DownloadProgress", resourceCulture);
            }
        }
        
        public static string FRL_Email_Body {
            get {
                return ResourceManager.GetString("FRL_Email_Body", resourceCulture);
            }
        }
        
        public static string FRL_Email_Subject {
            get {
                return ResourceManager.GetString("FRL_Email_Subject", resourceCulture);
            }
        }
        
        public static string FRL_EmailNotification_ErrorDesc {
            get {
                return ResourceManager.GetString("FRL_EmailNotification_ErrorDesc", resourceCulture);
            }
        }
        
        public static string FRL_EmailNotification_ErrorTitle {
            get {
                return ResourceManager.GetString("FRL_EmailNotification_ErrorTitle", resourceCulture);
            }
        }
        
        public static string FRL_EmailVerificationDescription {
            get {
                return ResourceManager.GetString("FRL_EmailVerificationDescription", resourceCulture);
            }
        }
        
        public static string FRL_EmptyView_Title {
            get {
                return ResourceManager.GetString("FRL_EmptyView_Title", resourceCulture);
            }
        }
        
        public static string FRL_EmptyView_Title_Duplicate_1_ {
            get {
                return ResourceManager.GetString("FRL_EmptyView_Title_Duplicate[1]", resourceCulture);
            }
        }
        
        public static string FRL_EmptyView_Title_Plan {
            get {
                return ResourceManager.GetString("FRL_EmptyView_Title_Plan", resourceCulture);
            }
        }
        
        public static string FRL_EmptyView_Title_Plan_AssignedUser {
            get {
                return ResourceManager.GetString("FRL_EmptyView_Title_Plan_AssignedUser", resourceCulture);
            }
        }
        
        public static string FRL_EmptyView_Title_Policy {
            get {
                return ResourceManager.GetString("FRL_EmptyView_Title_Policy", resourceCulture);
            }
        }
        
        public static string FRL_ErrorToast_DownloadSingleFile {
            get {
                return ResourceManager.GetString("FRL_ErrorToast_DownloadSingleFile", resourceCulture);
            }
        }
        
        public static string FRL_FileRequestsListBtnTitle {
            get {
                return ResourceManager.GetString("FRL_FileRequestsListBtnTitle", resourceCulture);
            }
        }
        
        public static string FRL_FilterToCheckShowAllUserFRLs {
            get {
                return ResourceManager.GetString("FRL_FilterToCheckShowAllUserFRLs", resourceCulture);
            }
        }
        
        public static string FRL_GlobalInfo_Description {
            get {
                return ResourceManager.GetString("FRL_GlobalInfo_Description", resourceCulture);
            }
        }
        
        public static string FRL_GlobalInfo_Description_Duplicate_1_ {
            get {
                return ResourceManager.GetString("FRL_GlobalInfo_Description_Duplicate[1]", resourceCulture);
            }
        }
        
        public static string FRL_GlobalInfo_Title {
            get {
                return ResourceManager.GetString("FRL_GlobalInfo_Title", resourceCulture);
            }
        }
        
        public static string FRL_GlobalInfo_Title_Duplicate_1_ {
            get {
                return ResourceManager.GetString("FRL_GlobalInfo_Title_Duplicate[1]", resourceCulture);
            }
        }
        
        public static string FRL_GoToFileRequestsBtnTitle {
            get {
                return ResourceManager.GetString("FRL_GoToFileRequestsBtnTitle", resourceCulture);
            }
        }
        
        public static string FRL_LinkCopiedHeader {
            get {
                return ResourceManager.GetString("FRL_LinkCopiedHeader", resourceCulture);
            }
        }
        
        public static string FRL_LinkTitleDescription {
            get {
                return ResourceManager.GetString("FRL_LinkTitleDescription", resourceCulture);
            }
        }
        
        public static string FRL_ListHeaders_Destination {
            get {
                return ResourceManager.GetString("FRL_ListHeaders_Destination", resourceCulture);
            }
        }
        
        public static string FRL_ListHeaders_LastUpload {
            get {
                return ResourceManager.GetString("FRL_ListHeaders_LastUpload", resourceCulture);
            }
        }
        
        public static string FRL_ListHeaders_LastUpload_Duplicate_1_ {
            get {
                return ResourceManager.GetString("FRL_ListHeaders_LastUpload_Duplicate[1]", resourceCulture);
            }
        }
        
        public static string FRL_ListHeaders_Name {
            get {
                return ResourceManager.GetString("FRL_ListHeaders_Name", resourceCulture);
            }
        }
        
        public static string FRL_ListHeaders_Name_Duplicate_1_ {
            get {
                return ResourceManager.GetString("FRL_ListHeaders_Name_Duplicate[1]", resourceCulture);
            }
        }
        
        public static string FRL_ListHeaders_PendingFiles {
            get {
                return ResourceManager.GetString("FRL_ListHeaders_PendingFiles", resourceCulture);
            }
        }
        
        public static string FRL_ListHeaders_PendingFiles_Duplicate_1_ {
            get {
                return ResourceManager.GetString("FRL_ListHeaders_PendingFiles_Duplicate[1]", resourceCulture);
            }
        }
        
        public static string FRL_Modify_VerificationDisabled {
            get {
                return ResourceManager.GetString("FRL_Modify_VerificationDisabled", resourceCulture);
            }
        }
        
        public static string FRL_Modify_VerificationRequired {
            get {
                return ResourceManager.GetString("FRL_Modify_VerificationRequired", resourceCulture);
            }
        }
        
        public static string FRL_ModifyDestination_Title {
            get {
                return ResourceManager.GetString("FRL_ModifyDestination_Title", resourceCulture);
            }
        }
        
        public static string FRL_ModifyLinkHeader {
            get {
                return ResourceManager.GetString("FRL_ModifyLinkHeader", resourceCulture);
            }
        }
        
        public static string FRL_OpenHeader {
            get {
                return ResourceManager.GetString("FRL_OpenHeader", resourceCulture);
            }
        }
        
        public static string FRL_PendingModal_FileNameListHeader {
            get {
                return ResourceManager.GetString("FRL_PendingModal_FileNameListHeader", resourceCulture);
            }
        }
        
        public static string FRL_PendingModal_Title {
            get {
                return ResourceManager.GetString("FRL_PendingModal_Title", resourceCulture);
            }
        }
        
        public static string FRL_PendingModal_UploadDateListHeader {
            get {
                return ResourceManager.GetString("FRL_PendingModal_UploadDateListHeader", resourceCulture);
            }
        }
        
        public static string FRL_PendingModal_UploaderListHeader {
            get {
                return ResourceManager.GetString("FRL_PendingModal_UploaderListHeader", resourceCulture);
            }
        }
        
        public static string FRL_PermissionError {
            get {
                return ResourceManager.GetString("FRL_PermissionError", resourceCulture);
            }
        }
        
        public static string FRL_PermissionError_Description {
            get {
                return ResourceManager.GetString("FRL_PermissionError_Description", resourceCulture);
            }
        }
        
        public static string FRL_PremiumFeature_AssignedUser_Description {
            get {
                return ResourceManager.GetString("FRL_PremiumFeature_AssignedUser_Description", resourceCulture);
            }
        }
        
        public static string FRL_PremiumFeature_Description {
            get {
                return ResourceManager.GetString("FRL_PremiumFeature_Description", resourceCulture);
            }
        }
        
        public static string FRL_PromoteShareDialog_Desc {
            get {
                return ResourceManager.GetString("FRL_PromoteShareDialog_Desc", resourceCulture);
            }
        }
        
        public static string FRL_PromoteShareDialog_DontShow {
            get {
                return ResourceManager.GetString("FRL_PromoteShareDialog_DontShow", resourceCulture);
            }
        }
        
        public static string FRL_PromoteShareDialog_GotIt {
            get {
                return ResourceManager.GetString("FRL_PromoteShareDialog_GotIt", resourceCulture);
            }
        }
        
        public static string FRL_PromoteShareDialog_Title {
            get {
                return ResourceManager.GetString("FRL_PromoteShareDialog_Title", resourceCulture);
            }
        }
        
        public static string FRL_PromoteShareDialog_ViewAndShareMembers {
            get {
                return ResourceManager.GetString("FRL_PromoteShareDialog_ViewAndShareMembers", resourceCulture);
            }
        }
        
        public static string FRL_PromoteShareDialog_ViewMembers {
            get {
                return ResourceManager.GetString("FRL_PromoteShareDialog_ViewMembers", resourceCulture);
            }
        }
        
        public static string FRL_Tab_CreateNewButton {
            get {
                return ResourceManager.GetString("FRL_Tab_CreateNewButton", resourceCulture);
            }
        }
        
        public static string FRL_TitleDescription {
            get {
                return ResourceManager.GetString("FRL_TitleDescription", resourceCulture);
            }
        }
        
        public static string FRL_TitlePlaceholder {
            get {
                return ResourceManager.GetString("FRL_TitlePlaceholder", resourceCulture);
            }
        }
        
        public static string FRL_Toast_CloseError {
            get {
                return ResourceManager.GetString("FRL_Toast_CloseError", resourceCulture);
            }
        }
        
        public static string FRL_Toast_CloseSuccessful {
            get {
                return ResourceManager.GetString("FRL_Toast_CloseSuccessful", resourceCulture);
            }
        }
        
        public static string FRL_Toast_DeleteError {
            get {
                return ResourceManager.GetString("FRL_Toast_DeleteError", resourceCulture);
            }
        }
        
        public static string FRL_Toast_DeleteSuccessful {
            get {
                return ResourceManager.GetString("FRL_Toast_DeleteSuccessful", resourceCulture);
            }
        }
        
        public static string FRL_Toast_DiscardFilesSuccess {
            get {
                return ResourceManager.GetString("FRL_Toast_DiscardFilesSuccess", resourceCulture);
            }
        }
        
        public static string FRL_Toast_DownloadPendingFilesError {
            get {
                return ResourceManager.GetString("FRL_Toast_DownloadPendingFilesError", resourceCulture);
            }
        }
        
        public static string FRL_Toast_DownloadPendingFilesSuccess {
            get {
                return ResourceManager.GetString("FRL_Toast_DownloadPendingFilesSuccess", resourceCulture);
            }
        }
        
        public static string FRL_WhatsNew_Bar {
            get {
                return ResourceManager.GetString("FRL_WhatsNew_Bar", resourceCulture);
            }
        }
        
        public static string General_ItemsFiltered {
            get {
                return ResourceManager.GetString("General_ItemsFiltered", resourceCulture);
            }
        }
        
        public static string General_LoggingOut {
            get {
                return ResourceManager.GetString("General_LoggingOut", resourceCulture);
            }
        }
        
        public static string GeneralPopup_SeeLinksInAction {
            get {
                return ResourceManager.GetString("GeneralPopup_SeeLinksInAction", resourceCulture);
            }
        }
        
        public static string GeneralPopup_Title {
            get {
                return ResourceManager.GetString("GeneralPopup_Title", resourceCulture);
            }
        }
        
        public static string Generic_Error {
            get {
                return ResourceManager.GetString("Generic_Error", resourceCulture);
            }
        }
        
        public static string Global_AfterAuthSessionUnstable {
            get {
                return ResourceManager.GetString("Global_AfterAuthSessionUnstable", resourceCulture);
            }
        }
        
        public static string Global_AllFilesUpToDate {
            get {
                return ResourceManager.GetString("Global_AllFilesUpToDate", resourceCulture);
            }
        }
        
        public static string Global_CurrentVersionUnsupported_Updating {
            get {
                return ResourceManager.GetString("Global_CurrentVersionUnsupported_Updating", resourceCulture);
            }
        }
        
        public static string Global_EdxSystrayTooltip {
            get {
                return ResourceManager.GetString("Global_EdxSystrayTooltip", resourceCulture);
            }
        }
        
        public static string Global_Indexing {
            get {
                return ResourceManager.GetString("Global_Indexing", resourceCulture);
            }
        }
        
        public static string Global_ShutdownStillMigrating {
            get {
                return ResourceManager.GetString("Global_ShutdownStillMigrating", resourceCulture);
            }
        }
        
        public static string Global_ShutdownStillMigratingDescription {
            get {
                return ResourceManager.GetString("Global_ShutdownStillMigratingDescription", resourceCulture);
            }
        }
        
        public static string Global_ShutdownStillSyncing {
            get {
                return ResourceManager.GetString("Global_ShutdownStillSyncing", resourceCulture);
            }
        }
        
        public static string Global_ShutdownStillSyncingDescription {
            get {
                return ResourceManager.GetString("Global_ShutdownStillSyncingDescription", resourceCulture);
            }
        }
        
        public static string Global_ShutdownStillTranfer {
            get {
                return ResourceManager.GetString("Global_ShutdownStillTranfer", resourceCulture);
            }
        }
        
        public static string Global_ShutdownStillTranferDescription {
            get {
                return ResourceManager.GetString("Global_ShutdownStillTranferDescription", resourceCulture);
            }
        }
        
        public static string Global_SyncNoTresorsConnected {
            get {
                return ResourceManager.GetString("Global_SyncNoTresorsConnected", resourceCulture);
            }
        }
        
        public static string Global_SyncPaused {
            get {
                return ResourceManager.GetString("Global_SyncPaused", resourceCulture);
            }
        }
        
        public static string Global_SyncPreparing {
            get {
                return ResourceManager.GetString("Global_SyncPreparing", resourceCulture);
            }
        }
        
        public static string Global_SyncWaiting {
            get {
                return ResourceManager.GetString("Global_SyncWaiting", resourceCulture);
            }
        }
        
        public static string GlobalSyncNotification_FileChangeDownloaded {
            get {
                return ResourceManager.GetString("GlobalSyncNotification_FileChangeDownloaded", resourceCulture);
            }
        }
        
        public static string GlobalSyncNotification_FileChangeDownloaded_Named {
            get {
                return ResourceManager.GetString("GlobalSyncNotification_FileChangeDownloaded_Named", resourceCulture);
            }
        }
        
        public static string GlobalSyncNotification_FileChangeUploaded {
            get {
                return ResourceManager.GetString("GlobalSyncNotification_FileChangeUploaded", resourceCulture);
            }
        }
        
        public static string GlobalSyncNotification_FileChangeUploaded_Named {
            get {
                return ResourceManager.GetString("GlobalSyncNotification_FileChangeUploaded_Named", resourceCulture);
            }
        }
        
        public static string GlobalSyncNotification_FileConflictDownloaded {
            get {
                return ResourceManager.GetString("GlobalSyncNotification_FileConflictDownloaded", resourceCulture);
            }
        }
        
        public static string GlobalSyncNotification_FileConflictDownloaded_Named {
            get {
                return ResourceManager.GetString("GlobalSyncNotification_FileConflictDownloaded_Named", resourceCulture);
            }
        }
        
        public static string GlobalSyncNotification_FileDeleted {
            get {
                return ResourceManager.GetString("GlobalSyncNotification_FileDeleted", resourceCulture);
            }
        }
        
        public static string GlobalSyncNotification_FileDeleted_Named {
            get {
                return ResourceManager.GetString("GlobalSyncNotification_FileDeleted_Named", resourceCulture);
            }
        }
        
        public static string GlobalSyncNotification_FileDeleteFromCloud {
            get {
                return ResourceManager.GetString("GlobalSyncNotification_FileDeleteFromCloud", resourceCulture);
            }
        }
        
        public static string GlobalSyncNotification_FileDeleteFromCloud_Named {
            get {
                return ResourceManager.GetString("GlobalSyncNotification_FileDeleteFromCloud_Named", resourceCulture);
            }
        }
        
        public static string GlobalSyncNotification_FileDeleteLocally {
            get {
                return ResourceManager.GetString("GlobalSyncNotification_FileDeleteLocally", resourceCulture);
            }
        }
        
        public static string GlobalSyncNotification_FileDeleteLocally_Named {
            get {
                return ResourceManager.GetString("GlobalSyncNotification_FileDeleteLocally_Named", resourceCulture);
            }
        }
        
        public static string GlobalSyncNotification_FileDownloaded {
            get {
                return ResourceManager.GetString("GlobalSyncNotification_FileDownloaded", resourceCulture);
            }
        }
        
        public static string GlobalSyncNotification_FileDownloaded_Named {
            get {
                return ResourceManager.GetString("GlobalSyncNotification_FileDownloaded_Named", resourceCulture);
            }
        }
        
        public static string GlobalSyncNotification_FileMoved {
            get {
                return ResourceManager.GetString("GlobalSyncNotification_FileMoved", resourceCulture);
            }
        }
        
        public static string GlobalSyncNotification_FileMoved_Named {
            get {
                return ResourceManager.GetString("GlobalSyncNotification_FileMoved_Named", resourceCulture);
            }
        }
        
        public static string GlobalSyncNotification_FileMovedInCloud {
            get {
                return ResourceManager.GetString("GlobalSyncNotification_FileMovedInCloud", resourceCulture);
            }
        }
        
        public static string GlobalSyncNotification_FileMovedInCloud_Named {
            get {
                return ResourceManager.GetString("GlobalSyncNotification_FileMovedInCloud_Named", resourceCulture);
            }
        }
        
        public static string GlobalSyncNotification_FileNewDownloaded {
            get {
                return ResourceManager.GetString("GlobalSyncNotification_FileNewDownloaded", resourceCulture);
            }
        }
        
        public static string GlobalSyncNotification_FileNewDownloaded_Named {
            get {
                return ResourceManager.GetString("GlobalSyncNotification_FileNewDownloaded_Named", resourceCulture);
            }
        }
        
        public static string GlobalSyncNotification_FileNewUploaded {
            get {
                return ResourceManager.GetString("GlobalSyncNotification_FileNewUploaded", resourceCulture);
            }
        }
        
        public static string GlobalSyncNotification_FileNewUploaded_Named {
            get {
                return ResourceManager.GetString("GlobalSyncNotification_FileNewUploaded_Named", resourceCulture);
            }
        }
        
        public static string GlobalSyncNotification_FileUploaded {
            get {
                return ResourceManager.GetString("GlobalSyncNotification_FileUploaded", resourceCulture);
            }
        }
    }
}

#pragma warning restore 1591
