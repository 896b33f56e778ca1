namespace WinGuiV5.Properties {
    public partial class Resources {
        
        public static string MessageBox_EditEmail {
            get {
                return ResourceManager.GetString("MessageBox_EditEmail", resourceCulture);
            }
        }
        
        public static string MessageBox_EditEmailDescription {
            get {
                return ResourceManager.GetString("MessageBox_EditEmailDescription", resourceCulture);
            }
        }
        
        public static string MessageBox_EditEmailTitle {
            get {
                return ResourceManager.GetString("MessageBox_EditEmailTitle", resourceCulture);
            }
        }
        
        public static string MessageBox_Exit {
            get {
                return ResourceManager.GetString("MessageBox_Exit", resourceCulture);
            }
        }
        
        public static string MessageBox_Finish {
            get {
                return ResourceManager.GetString("MessageBox_Finish", resourceCulture);
            }
        }
        
        public static string MessageBox_InvalidEmail {
            get {
                return ResourceManager.GetString("MessageBox_InvalidEmail", resourceCulture);
            }
        }
        
        public static string MessageBox_Later {
            get {
                return ResourceManager.GetString("MessageBox_Later", resourceCulture);
            }
        }
        
        public static string MessageBox_Modify {
            get {
                return ResourceManager.GetString("MessageBox_Modify", resourceCulture);
            }
        }
        
        public static string MessageBox_Next {
            get {
                return ResourceManager.GetString("MessageBox_Next", resourceCulture);
            }
        }
        
        public static string MessageBox_No {
            get {
                return ResourceManager.GetString("MessageBox_No", resourceCulture);
            }
        }
        
        public static string MessageBox_OK {
            get {
                return ResourceManager.GetString("MessageBox_OK", resourceCulture);
            }
        }
        
        public static string MessageBox_OpenProxy {
            get {
                return ResourceManager.GetString("MessageBox_OpenProxy", resourceCulture);
            }
        }
        
        public static string MessageBox_Overwrite {
            get {
                return ResourceManager.GetString("MessageBox_Overwrite", resourceCulture);
            }
        }
        
        public static string MessageBox_OverwriteAll {
            get {
                return ResourceManager.GetString("MessageBox_OverwriteAll", resourceCulture);
            }
        }
        
        public static string MessageBox_Proceed {
            get {
                return ResourceManager.GetString("MessageBox_Proceed", resourceCulture);
            }
        }
        
        public static string MessageBox_ReadMore {
            get {
                return ResourceManager.GetString("MessageBox_ReadMore", resourceCulture);
            }
        }
        
        public static string MessageBox_Remove {
            get {
                return ResourceManager.GetString("MessageBox_Remove", resourceCulture);
            }
        }
        
        public static string MessageBox_Restart {
            get {
                return ResourceManager.GetString("MessageBox_Restart", resourceCulture);
            }
        }
        
        public static string MessageBox_Send {
            get {
                return ResourceManager.GetString("MessageBox_Send", resourceCulture);
            }
        }
        
        public static string MessageBox_ShowTheseItems {
            get {
                return ResourceManager.GetString("MessageBox_ShowTheseItems", resourceCulture);
            }
        }
        
        public static string MessageBox_ShutdownAnyway {
            get {
                return ResourceManager.GetString("MessageBox_ShutdownAnyway", resourceCulture);
            }
        }
        
        public static string MessageBox_Skip {
            get {
                return ResourceManager.GetString("MessageBox_Skip", resourceCulture);
            }
        }
        
        public static string MessageBox_SkipConflicts {
            get {
                return ResourceManager.GetString("MessageBox_SkipConflicts", resourceCulture);
            }
        }
        
        public static string MessageBox_SyncPaused {
            get {
                return ResourceManager.GetString("MessageBox_SyncPaused", resourceCulture);
            }
        }
        
        public static string MessageBox_Title {
            get {
                return ResourceManager.GetString("MessageBox_Title", resourceCulture);
            }
        }
        
        public static string MessageBox_TryAgain {
            get {
                return ResourceManager.GetString("MessageBox_TryAgain", resourceCulture);
            }
        }
        
        public static string MessageBox_UnsavedChanges {
            get {
                return ResourceManager.GetString("MessageBox_UnsavedChanges", resourceCulture);
            }
        }
        
        public static string MessageBox_Upgrade {
            get {
                return ResourceManager.GetString("MessageBox_Upgrade", resourceCulture);
            }
        }
        
        public static string MessageBox_VisitAccount {
            get {
                return ResourceManager.GetString("MessageBox_VisitAccount", resourceCulture);
            }
        }
        
        public static string MessageBox_Wait {
            get {
                return ResourceManager.GetString("MessageBox_Wait", resourceCulture);
            }
        }
        
        public static string MessageBox_Yes {
            get {
                return ResourceManager.GetString("MessageBox_Yes", resourceCulture);
            }
        }
        
        public static string Migration_Default_Provider {
            get {
                return ResourceManager.GetString("Migration_Default_Provider", resourceCulture);
            }
        }
        
        public static string Migration_FinishDialog_Message {
            get {
                return ResourceManager.GetString("Migration_FinishDialog_Message", resourceCulture);
            }
        }
        
        public static string Migration_FinishDialog_PositiveButton {
            get {
                return ResourceManager.GetString("Migration_FinishDialog_PositiveButton", resourceCulture);
            }
        }
        
        public static string Migration_FinishDialog_Title {
            get {
                return ResourceManager.GetString("Migration_FinishDialog_Title", resourceCulture);
            }
        }
        
        public static string Migration_ImportDialog_Message {
            get {
                return ResourceManager.GetString("Migration_ImportDialog_Message", resourceCulture);
            }
        }
        
        public static string Migration_ImportDialog_PositiveButton {
            get {
                return ResourceManager.GetString("Migration_ImportDialog_PositiveButton", resourceCulture);
            }
        }
        
        public static string Migration_ImportDialog_Title {
            get {
                return ResourceManager.GetString("Migration_ImportDialog_Title", resourceCulture);
            }
        }
        
        public static string Migration_MainLineInprogress {
            get {
                return ResourceManager.GetString("Migration_MainLineInprogress", resourceCulture);
            }
        }
        
        public static string Migration_MainLineWaiting {
            get {
                return ResourceManager.GetString("Migration_MainLineWaiting", resourceCulture);
            }
        }
        
        public static string Migration_MigrationFailedBody {
            get {
                return ResourceManager.GetString("Migration_MigrationFailedBody", resourceCulture);
            }
        }
        
        public static string Migration_MigrationFailedHeader {
            get {
                return ResourceManager.GetString("Migration_MigrationFailedHeader", resourceCulture);
            }
        }
        
        public static string Migration_MoreInfo {
            get {
                return ResourceManager.GetString("Migration_MoreInfo", resourceCulture);
            }
        }
        
        public static string Migration_MoreInfoHeader {
            get {
                return ResourceManager.GetString("Migration_MoreInfoHeader", resourceCulture);
            }
        }
        
        public static string Migration_PickerDialog_LabelCounter {
            get {
                return ResourceManager.GetString("Migration_PickerDialog_LabelCounter", resourceCulture);
            }
        }
        
        public static string Migration_Ribbon_Button {
            get {
                return ResourceManager.GetString("Migration_Ribbon_Button", resourceCulture);
            }
        }
        
        public static string Migration_Ribbon_Text {
            get {
                return ResourceManager.GetString("Migration_Ribbon_Text", resourceCulture);
            }
        }
        
        public static string Migration_StartMigrationNow {
            get {
                return ResourceManager.GetString("Migration_StartMigrationNow", resourceCulture);
            }
        }
        
        public static string Migration_SupportEmailBody {
            get {
                return ResourceManager.GetString("Migration_SupportEmailBody", resourceCulture);
            }
        }
        
        public static string Migration_SupportEmailSubject {
            get {
                return ResourceManager.GetString("Migration_SupportEmailSubject", resourceCulture);
            }
        }
        
        public static string Migration_WelcomeDialog_Message {
            get {
                return ResourceManager.GetString("Migration_WelcomeDialog_Message", resourceCulture);
            }
        }
        
        public static string Migration_WelcomeDialog_PositiveButton {
            get {
                return ResourceManager.GetString("Migration_WelcomeDialog_PositiveButton", resourceCulture);
            }
        }
        
        public static string Migration_WelcomeDialog_Title {
            get {
                return ResourceManager.GetString("Migration_WelcomeDialog_Title", resourceCulture);
            }
        }
        
        public static string Misc_CurrentDevice {
            get {
                return ResourceManager.GetString("Misc_CurrentDevice", resourceCulture);
            }
        }
        
        public static string Misc_DownloadedFileVersion {
            get {
                return ResourceManager.GetString("Misc_DownloadedFileVersion", resourceCulture);
            }
        }
        
        public static string Misc_DrmRightSettingLong {
            get {
                return ResourceManager.GetString("Misc_DrmRightSettingLong", resourceCulture);
            }
        }
        
        public static string Misc_ExitingApp {
            get {
                return ResourceManager.GetString("Misc_ExitingApp", resourceCulture);
            }
        }
        
        public static string Misc_GettingStarted {
            get {
                return ResourceManager.GetString("Misc_GettingStarted", resourceCulture);
            }
        }
        
        public static string Misc_Hours {
            get {
                return ResourceManager.GetString("Misc_Hours", resourceCulture);
            }
        }
        
        public static string Misc_InProgress {
            get {
                return ResourceManager.GetString("Misc_InProgress", resourceCulture);
            }
        }
        
        public static string Misc_LessThanOneMinute {
            get {
                return ResourceManager.GetString("Misc_LessThanOneMinute", resourceCulture);
            }
        }
        
        public static string Misc_Minutes {
            get {
                return ResourceManager.GetString("Misc_Minutes", resourceCulture);
            }
        }
        
        public static string Misc_NewFeature {
            get {
                return ResourceManager.GetString("Misc_NewFeature", resourceCulture);
            }
        }
        
        public static string Misc_NoDefaultBrowser {
            get {
                return ResourceManager.GetString("Misc_NoDefaultBrowser", resourceCulture);
            }
        }
        
        public static string Misc_NoSelected {
            get {
                return ResourceManager.GetString("Misc_NoSelected", resourceCulture);
            }
        }
        
        public static string Misc_NyikosLearnMore {
            get {
                return ResourceManager.GetString("Misc_NyikosLearnMore", resourceCulture);
            }
        }
        
        public static string Misc_OldTresorNotSupported {
            get {
                return ResourceManager.GetString("Misc_OldTresorNotSupported", resourceCulture);
            }
        }
        
        public static string Misc_OldTresorNotSupportedBody {
            get {
                return ResourceManager.GetString("Misc_OldTresorNotSupportedBody", resourceCulture);
            }
        }
        
        public static string Misc_PercentageText {
            get {
                return ResourceManager.GetString("Misc_PercentageText", resourceCulture);
            }
        }
        
        public static string Misc_Seconds {
            get {
                return ResourceManager.GetString("Misc_Seconds", resourceCulture);
            }
        }
        
        public static string Misc_SharedText {
            get {
                return ResourceManager.GetString("Misc_SharedText", resourceCulture);
            }
        }
        
        public static string Misc_StorageReceived_BalloonBody {
            get {
                return ResourceManager.GetString("Misc_StorageReceived_BalloonBody", resourceCulture);
            }
        }
        
        public static string Misc_StorageReceived_BalloonHeader {
            get {
                return ResourceManager.GetString("Misc_StorageReceived_BalloonHeader", resourceCulture);
            }
        }
        
        public static string Misc_Tomorrow {
            get {
                return ResourceManager.GetString("Misc_Tomorrow", resourceCulture);
            }
        }
        
        public static string Misc_ZenlavoFavoritesDescription {
            get {
                return ResourceManager.GetString("Misc_ZenlavoFavoritesDescription", resourceCulture);
            }
        }
        
        public static string Misc_Unavailable {
            get {
                return ResourceManager.GetString("Misc_Unavailable", resourceCulture);
            }
        }
        
        public static string Misc_Unsupported {
            get {
                return ResourceManager.GetString("Misc_Unsupported", resourceCulture);
            }
        }
        
        public static string Misc_You {
            get {
                return ResourceManager.GetString("Misc_You", resourceCulture);
            }
        }
        
        public static string ModifyLink_AccessLogsDisabled {
            get {
                return ResourceManager.GetString("ModifyLink_AccessLogsDisabled", resourceCulture);
            }
        }
        
        public static string ModifyLink_AccessLogsEnabled {
            get {
                return ResourceManager.GetString("ModifyLink_AccessLogsEnabled", resourceCulture);
            }
        }
        
        public static string ModifyLink_DownloadProtectionDisabled {
            get {
                return ResourceManager.GetString("ModifyLink_DownloadProtectionDisabled", resourceCulture);
            }
        }
        
        public static string ModifyLink_DownloadProtectionEnabled {
            get {
                return ResourceManager.GetString("ModifyLink_DownloadProtectionEnabled", resourceCulture);
            }
        }
        
        public static string ModifyLink_EmailNotificationDisabled {
            get {
                return ResourceManager.GetString("ModifyLink_EmailNotificationDisabled", resourceCulture);
            }
        }
        
        public static string ModifyLink_EmailNotificationEnabled {
            get {
                return ResourceManager.GetString("ModifyLink_EmailNotificationEnabled", resourceCulture);
            }
        }
        
        public static string ModifyLink_EmailVerificationDisabled {
            get {
                return ResourceManager.GetString("ModifyLink_EmailVerificationDisabled", resourceCulture);
            }
        }
        
        public static string ModifyLink_EmailVerificationEnabled {
            get {
                return ResourceManager.GetString("ModifyLink_EmailVerificationEnabled", resourceCulture);
            }
        }
        
        public static string ModifyLink_PageViewTrackingDisabled {
            get {
                return ResourceManager.GetString("ModifyLink_PageViewTrackingDisabled", resourceCulture);
            }
        }
        
        public static string ModifyLink_PageViewTrackingEnabled {
            get {
                return ResourceManager.GetString("ModifyLink_PageViewTrackingEnabled", resourceCulture);
            }
        }
        
        public static string ModifyLink_Watermark_Modify_1 {
            get {
                return ResourceManager.GetString("ModifyLink_Watermark_Modify_1", resourceCulture);
            }
        }
        
        public static string ModifyLink_Watermark_Modify_2 {
            get {
                return ResourceManager.GetString("ModifyLink_Watermark_Modify_2", resourceCulture);
            }
        }
        
        public static string ModifyLink_Watermark_Modify_3 {
            get {
                return ResourceManager.GetString("ModifyLink_Watermark_Modify_3", resourceCulture);
            }
        }
        
        public static string ModifyLink_WatermarkDisabled {
            get {
                return ResourceManager.GetString("ModifyLink_WatermarkDisabled", resourceCulture);
            }
        }
        
        public static string ModifyLink_WatermarkEnabled {
            get {
                return ResourceManager.GetString("ModifyLink_WatermarkEnabled", resourceCulture);
            }
        }
        
        public static string ModifyLink_YouCanNotModify {
            get {
                return ResourceManager.GetString("ModifyLink_YouCanNotModify", resourceCulture);
            }
        }
        
        public static string MoreInvitationInfo_Accept {
            get {
                return ResourceManager.GetString("MoreInvitationInfo_Accept", resourceCulture);
            }
        }
        
        public static string MoreInvitationInfo_As {
            get {
                return ResourceManager.GetString("MoreInvitationInfo_As", resourceCulture);
            }
        }
        
        public static string MoreInvitationInfo_By {
            get {
                return ResourceManager.GetString("MoreInvitationInfo_By", resourceCulture);
            }
        }
        
        public static string MoreInvitationInfo_Header {
            get {
                return ResourceManager.GetString("MoreInvitationInfo_Header", resourceCulture);
            }
        }
        
        public static string MoreInvitationInfo_Message {
            get {
                return ResourceManager.GetString("MoreInvitationInfo_Message", resourceCulture);
            }
        }
        
        public static string MoreInvitationInfo_Title {
            get {
                return ResourceManager.GetString("MoreInvitationInfo_Title", resourceCulture);
            }
        }
        
        public static string MoreInvitationInfo_To {
            get {
                return ResourceManager.GetString("MoreInvitationInfo_To", resourceCulture);
            }
        }
        
        public static string MountTresor_InvalidCharactersWarningDesc {
            get {
                return ResourceManager.GetString("MountTresor_InvalidCharactersWarningDesc", resourceCulture);
            }
        }
        
        public static string MountTresor_InvalidCharactersWarningTitle {
            get {
                return ResourceManager.GetString("MountTresor_InvalidCharactersWarningTitle", resourceCulture);
            }
        }
        
        public static string Move_DescriptionOnConflict {
            get {
                return ResourceManager.GetString("Move_DescriptionOnConflict", resourceCulture);
            }
        }
        
        public static string Move_DescriptionOnConflict_Resolve {
            get {
                return ResourceManager.GetString("Move_DescriptionOnConflict_Resolve", resourceCulture);
            }
        }
        
        public static string Move_ErrorTitle_More {
            get {
                return ResourceManager.GetString("Move_ErrorTitle_More", resourceCulture);
            }
        }
        
        public static string Move_ErrorTitle_Single {
            get {
                return ResourceManager.GetString("Move_ErrorTitle_Single", resourceCulture);
            }
        }
        
        public static string Move_FolderIntoItself {
            get {
                return ResourceManager.GetString("Move_FolderIntoItself", resourceCulture);
            }
        }
        
        public static string Move_KeepAll {
            get {
                return ResourceManager.GetString("Move_KeepAll", resourceCulture);
            }
        }
        
        public static string Move_KeepBoth {
            get {
                return ResourceManager.GetString("Move_KeepBoth", resourceCulture);
            }
        }
        
        public static string Move_ResolveConflicts {
            get {
                return ResourceManager.GetString("Move_ResolveConflicts", resourceCulture);
            }
        }
        
        public static string Move_Skip {
            get {
                return ResourceManager.GetString("Move_Skip", resourceCulture);
            }
        }
        
        public static string Move_SkipItems {
            get {
                return ResourceManager.GetString("Move_SkipItems", resourceCulture);
            }
        }
        
        public static string Move_SuccessToast_MultipleItems {
            get {
                return ResourceManager.GetString("Move_SuccessToast_MultipleItems", resourceCulture);
            }
        }
        
        public static string Move_SuccessToast_OneItem {
            get {
                return ResourceManager.GetString("Move_SuccessToast_OneItem", resourceCulture);
            }
        }
        
        public static string MoveConfirm_Title {
            get {
                return ResourceManager.GetString("MoveConfirm_Title", resourceCulture);
            }
        }
        
        public static string MoveConfirm_Title_MultipleItems {
            get {
                return ResourceManager.GetString("MoveConfirm_Title_MultipleItems", resourceCulture);
            }
        }
        
        public static string MoveCopy_ApplyForAll {
            get {
                return ResourceManager.GetString("MoveCopy_ApplyForAll", resourceCulture);
            }
        }
        
        public static string MoveCopy_CancelWarningToolTip {
            get {
                return ResourceManager.GetString("MoveCopy_CancelWarningToolTip", resourceCulture);
            }
        }
        
        public static string MoveCopy_ConflictingFileTextBegin {
            get {
                return ResourceManager.GetString("MoveCopy_ConflictingFileTextBegin", resourceCulture);
            }
        }
        
        public static string MoveCopy_ConflictingFileTextEnd {
            get {
                return ResourceManager.GetString("MoveCopy_ConflictingFileTextEnd", resourceCulture);
            }
        }
        
        public static string MoveCopy_CopyingItems {
            get {
                return ResourceManager.GetString("MoveCopy_CopyingItems", resourceCulture);
            }
        }
        
        public static string MoveCopy_DataLocationWarning {
            get {
                return ResourceManager.GetString("MoveCopy_DataLocationWarning", resourceCulture);
            }
        }
        
        public static string MoveCopy_DataLocationWarning_Copy {
            get {
                return ResourceManager.GetString("MoveCopy_DataLocationWarning_Copy", resourceCulture);
            }
        }
        
        public static string MoveCopy_Error_IsSynced {
            get {
                return ResourceManager.GetString("MoveCopy_Error_IsSynced", resourceCulture);
            }
        }
        
        public static string MoveCopy_Error_ItemDoesNotExist {
            get {
                return ResourceManager.GetString("MoveCopy_Error_ItemDoesNotExist", resourceCulture);
            }
        }
        
        public static string MoveCopy_Error_MoveBetweenTresors_Drm {
            get {
                return ResourceManager.GetString("MoveCopy_Error_MoveBetweenTresors_Drm", resourceCulture);
            }
        }
        
        public static string MoveCopy_Error_MoveBetweenTresors_NoPermanentDeletion {
            get {
                return ResourceManager.GetString("MoveCopy_Error_MoveBetweenTresors_NoPermanentDeletion", resourceCulture);
            }
        }
        
        public static string MoveCopy_Error_MoveIntoCurrentFolder {
            get {
                return ResourceManager.GetString("MoveCopy_Error_MoveIntoCurrentFolder", resourceCulture);
            }
        }
        
        public static string MoveCopy_Error_MoveSharedTresor {
            get {
                return ResourceManager.GetString("MoveCopy_Error_MoveSharedTresor", resourceCulture);
            }
        }
        
        public static string MoveCopy_Error_MoveSpecialTresor {
            get {
                return ResourceManager.GetString("MoveCopy_Error_MoveSpecialTresor", resourceCulture);
            }
        }
        
        public static string MoveCopy_Error_MoveToDifferentDataLocation {
            get {
                return ResourceManager.GetString("MoveCopy_Error_MoveToDifferentDataLocation", resourceCulture);
            }
        }
        
        public static string MoveCopy_Error_MoveViewerInSourceTresor {
            get {
                return ResourceManager.GetString("MoveCopy_Error_MoveViewerInSourceTresor", resourceCulture);
            }
        }
        
        public static string MoveCopy_Error_MoveViewerInTargetTresor {
            get {
                return ResourceManager.GetString("MoveCopy_Error_MoveViewerInTargetTresor", resourceCulture);
            }
        }
        
        public static string MoveCopy_FailedToInitialize {
            get {
                return ResourceManager.GetString("MoveCopy_FailedToInitialize", resourceCulture);
            }
        }
        
        public static string MoveCopy_FailedToMoveCopy {
            get {
                return ResourceManager.GetString("MoveCopy_FailedToMoveCopy", resourceCulture);
            }
        }
        
        public static string MoveCopy_ItemsComplete {
            get {
                return ResourceManager.GetString("MoveCopy_ItemsComplete", resourceCulture);
            }
        }
        
        public static string MoveCopy_KeepBoth {
            get {
                return ResourceManager.GetString("MoveCopy_KeepBoth", resourceCulture);
            }
        }
        
        public static string MoveCopy_MoreFilesHeaderContinuation {
            get {
                return ResourceManager.GetString("MoveCopy_MoreFilesHeaderContinuation", resourceCulture);
            }
        }
        
        public static string MoveCopy_MoveFilesToRootError {
            get {
                return ResourceManager.GetString("MoveCopy_MoveFilesToRootError", resourceCulture);
            }
        }
        
        public static string MoveCopy_MovingItems {
            get {
                return ResourceManager.GetString("MoveCopy_MovingItems", resourceCulture);
            }
        }
        
        public static string MoveCopy_OverwriteFailed {
            get {
                return ResourceManager.GetString("MoveCopy_OverwriteFailed", resourceCulture);
            }
        }
        
        public static string MoveCopy_Renaming {
            get {
                return ResourceManager.GetString("MoveCopy_Renaming", resourceCulture);
            }
        }
        
        public static string MoveCopy_SameFolderSelectedError {
            get {
                return ResourceManager.GetString("MoveCopy_SameFolderSelectedError", resourceCulture);
            }
        }
        
        public static string MoveCopy_SelectButton {
            get {
                return ResourceManager.GetString("MoveCopy_SelectButton", resourceCulture);
            }
        }
        
        public static string MoveCopy_SkipThisFile {
            get {
                return ResourceManager.GetString("MoveCopy_SkipThisFile", resourceCulture);
            }
        }
        
        public static string MoveCopy_Toast_CopiedToClipboard {
            get {
                return ResourceManager.GetString("MoveCopy_Toast_CopiedToClipboard", resourceCulture);
            }
        }
        
        public static string MoveCopy_Toast_CutToClipboard {
            get {
                return ResourceManager.GetString("MoveCopy_Toast_CutToClipboard", resourceCulture);
            }
        }
        
        public static string MoveCopy_TrashWarning {
            get {
                return ResourceManager.GetString("MoveCopy_TrashWarning", resourceCulture);
            }
        }
        
        public static string MoveCopy_Warning_MoveFromShared {
            get {
                return ResourceManager.GetString("MoveCopy_Warning_MoveFromShared", resourceCulture);
            }
        }
        
        public static string MoveCopy_Warning_MoveFromSharedToShared {
            get {
                return ResourceManager.GetString("MoveCopy_Warning_MoveFromSharedToShared", resourceCulture);
            }
        }
        
        public static string MoveCopy_Warning_MoveToShared {
            get {
                return ResourceManager.GetString("MoveCopy_Warning_MoveToShared", resourceCulture);
            }
        }
        
        public static string MoveCopy_WindowHeader {
            get {
                return ResourceManager.GetString("MoveCopy_WindowHeader", resourceCulture);
            }
        }
        
        public static string MoveCopy_WindowTitle {
            get {
                return ResourceManager.GetString("MoveCopy_WindowTitle", resourceCulture);
            }
        }
        
        public static string MoveCopyModel_Copy_DistinctTresors {
            get {
                return ResourceManager.GetString("MoveCopyModel_Copy_DistinctTresors", resourceCulture);
            }
        }
        
        public static string MoveCopyModel_Copy_ReaderPermission {
            get {
                return ResourceManager.GetString("MoveCopyModel_Copy_ReaderPermission", resourceCulture);
            }
        }
        
        public static string MoveCopyModel_Move_DistinctTresors {
            get {
                return ResourceManager.GetString("MoveCopyModel_Move_DistinctTresors", resourceCulture);
            }
        }
        
        public static string MoveCopyModel_Move_ReaderPermission {
            get {
                return ResourceManager.GetString("MoveCopyModel_Move_ReaderPermission", resourceCulture);
            }
        }
        
        public static string MoveCopyRename_ConfirmListHeader {
            get {
                return ResourceManager.GetString("MoveCopyRename_ConfirmListHeader", resourceCulture);
            }
        }
        
        public static string MoveCopyRename_CopyWarning_Versions {
            get {
                return ResourceManager.GetString("MoveCopyRename_CopyWarning_Versions", resourceCulture);
            }
        }
        
        public static string MoveCopyRename_DontShow {
            get {
                return ResourceManager.GetString("MoveCopyRename_DontShow", resourceCulture);
            }
        }
        
        public static string MoveCopyRename_Estimating {
            get {
                return ResourceManager.GetString("MoveCopyRename_Estimating", resourceCulture);
            }
        }
        
        public static string MoveCopyRename_Items_Copied {
            get {
                return ResourceManager.GetString("MoveCopyRename_Items_Copied", resourceCulture);
            }
        }
        
        public static string MoveCopyRename_Items_Deleted {
            get {
                return ResourceManager.GetString("MoveCopyRename_Items_Deleted", resourceCulture);
            }
        }
        
        public static string MoveCopyRename_Items_Moved {
            get {
                return ResourceManager.GetString("MoveCopyRename_Items_Moved", resourceCulture);
            }
        }
        
        public static string MoveCopyRename_Items_Restored {
            get {
                return ResourceManager.GetString("MoveCopyRename_Items_Restored", resourceCulture);
            }
        }
        
        public static string MoveCopyRename_LinkWarning_Delete {
            get {
                return ResourceManager.GetString("MoveCopyRename_LinkWarning_Delete", resourceCulture);
            }
        }
        
        public static string MoveCopyRename_LinkWarning_Move {
            get {
                return ResourceManager.GetString("MoveCopyRename_LinkWarning_Move", resourceCulture);
            }
        }
        
        public static string MoveCopyRename_LinkWarning_Rename {
            get {
                return ResourceManager.GetString("MoveCopyRename_LinkWarning_Rename", resourceCulture);
            }
        }
        
        public static string MoveCopyRename_TimeLeft_Min {
            get {
                return ResourceManager.GetString("MoveCopyRename_TimeLeft_Min", resourceCulture);
            }
        }
        
        public static string MoveCopyRename_TimeLeft_Sec {
            get {
                return ResourceManager.GetString("MoveCopyRename_TimeLeft_Sec", resourceCulture);
            }
        }
        
        public static string MoveCopyRename_Warning {
            get {
                return ResourceManager.GetString("MoveCopyRename_Warning", resourceCulture);
            }
        }
        
        public static string MoveCopyRename_Warning_Delete {
            get {
                return ResourceManager.GetString("MoveCopyRename_Warning_Delete", resourceCulture);
            }
        }
        
        public static string MoveCopyRename_Warning_Links {
            get {
                return ResourceManager.GetString("MoveCopyRename_Warning_Links", resourceCulture);
            }
        }
        
        public static string MoveCopyRename_Warning_Links_Sign {
            get {
                return ResourceManager.GetString("MoveCopyRename_Warning_Links_Sign", resourceCulture);
            }
        }
        
        public static string MoveCopyRename_Warning_Resync {
            get {
                return ResourceManager.GetString("MoveCopyRename_Warning_Resync", resourceCulture);
            }
        }
        
        public static string MoveCopyRename_Warning_Versions {
            get {
                return ResourceManager.GetString("MoveCopyRename_Warning_Versions", resourceCulture);
            }
        }
        
        public static string MoveRename_Warning_Lock {
            get {
                return ResourceManager.GetString("MoveRename_Warning_Lock", resourceCulture);
            }
        }
        
        public static string MustSetupTFA_ButtonDescription {
            get {
                return ResourceManager.GetString("MustSetupTFA_ButtonDescription", resourceCulture);
            }
        }
        
        public static string MustSetupTFA_ButtonText {
            get {
                return ResourceManager.GetString("MustSetupTFA_ButtonText", resourceCulture);
            }
        }
        
        public static string MustSetupTFA_ContactSysAdmin {
            get {
                return ResourceManager.GetString("MustSetupTFA_ContactSysAdmin", resourceCulture);
            }
        }
        
        public static string MustSetupTFA_Description1 {
            get {
                return ResourceManager.GetString("MustSetupTFA_Description1", resourceCulture);
            }
        }
        
        public static string MustSetupTFA_Description2 {
            get {
                return ResourceManager.GetString("MustSetupTFA_Description2", resourceCulture);
            }
        }
        
        public static string MustSetupTFA_Header {
            get {
                return ResourceManager.GetString("MustSetupTFA_Header", resourceCulture);
            }
        }
        
        public static string MustSetupTFA_LearnMoreBtn {
            get {
                return ResourceManager.GetString("MustSetupTFA_LearnMoreBtn", resourceCulture);
            }
        }
        
        public static string Navigation_HelpCenter {
            get {
                return ResourceManager.GetString("Navigation_HelpCenter", resourceCulture);
            }
        }
        
        public static string Navigation_HelpCenter_Tooltip {
            get {
                return ResourceManager.GetString("Navigation_HelpCenter_Tooltip", resourceCulture);
            }
        }
        
        public static string NetworkError {
            get {
                return ResourceManager.GetString("NetworkError", resourceCulture);
            }
        }
        
        public static string NetworkError_Resolving {
            get {
                return ResourceManager.GetString("NetworkError_Resolving", resourceCulture);
            }
        }
        
        public static string NetworkError_SSLActionButtonText {
            get {
                return ResourceManager.GetString("NetworkError_SSLActionButtonText", resourceCulture);
            }
        }
        
        public static string NetworkError_TryNowButtonTitle {
            get {
                return ResourceManager.GetString("NetworkError_TryNowButtonTitle", resourceCulture);
            }
        }
        
        public static string NetworkStatus_FirewallError {
            get {
                return ResourceManager.GetString("NetworkStatus_FirewallError", resourceCulture);
            }
        }
        
        public static string NetworkStatus_GeneralError {
            get {
                return ResourceManager.GetString("NetworkStatus_GeneralError", resourceCulture);
            }
        }
        
        public static string NetworkStatus_ProxyError {
            get {
                return ResourceManager.GetString("NetworkStatus_ProxyError", resourceCulture);
            }
        }
        
        public static string NetworkStatus_SSLError {
            get {
                return ResourceManager.GetString("NetworkStatus_SSLError", resourceCulture);
            }
        }
        
        public static string NetworkStatus_VisitStatusPage {
            get {
                return ResourceManager.GetString("NetworkStatus_VisitStatusPage", resourceCulture);
            }
        }
        
        public static string New_Badge {
            get {
                return ResourceManager.GetString("New_Badge", resourceCulture);
            }
        }
        
        public static string NewFeature_EmailVerificationForLiveLinks {
            get {
                return ResourceManager.GetString("NewFeature_EmailVerificationForLiveLinks", resourceCulture);
            }
        }
    }
}
