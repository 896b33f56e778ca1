namespace WinGuiV5.Properties {
    public partial class Resources {
        
        public static string LL_ShareExistingLinkNoExpiration {
            get {
                return ResourceManager.GetString("LL_ShareExistingLinkNoExpiration", resourceCulture);
            }
        }
        
        public static string LL_ShareExistingLinkPasswordOFF {
            get {
                return ResourceManager.GetString("LL_ShareExistingLinkPasswordOFF", resourceCulture);
            }
        }
        
        public static string LL_ShareExistingLinkPasswordON {
            get {
                return ResourceManager.GetString("LL_ShareExistingLinkPasswordON", resourceCulture);
            }
        }
        
        public static string LL_Success_PasswordWarning {
            get {
                return ResourceManager.GetString("LL_Success_PasswordWarning", resourceCulture);
            }
        }
        
        public static string LL_TooManyBadPasswordTries {
            get {
                return ResourceManager.GetString("LL_TooManyBadPasswordTries", resourceCulture);
            }
        }
        
        public static string LL_TresorLinkAlternativeLink {
            get {
                return ResourceManager.GetString("LL_TresorLinkAlternativeLink", resourceCulture);
            }
        }
        
        public static string LL_TresorLinkHeader {
            get {
                return ResourceManager.GetString("LL_TresorLinkHeader", resourceCulture);
            }
        }
        
        public static string LL_UpgradeText_AccessLogsDisabled {
            get {
                return ResourceManager.GetString("LL_UpgradeText_AccessLogsDisabled", resourceCulture);
            }
        }
        
        public static string LL_UpgradeText_SettingsAndAccessLogsDisabled {
            get {
                return ResourceManager.GetString("LL_UpgradeText_SettingsAndAccessLogsDisabled", resourceCulture);
            }
        }
        
        public static string LL_UpgradeText_SettingsDisabled {
            get {
                return ResourceManager.GetString("LL_UpgradeText_SettingsDisabled", resourceCulture);
            }
        }
        
        public static string LL_UpgradeTextCreate_SettingsAndAccessLogsDisabled {
            get {
                return ResourceManager.GetString("LL_UpgradeTextCreate_SettingsAndAccessLogsDisabled", resourceCulture);
            }
        }
        
        public static string LL_UploadHeader {
            get {
                return ResourceManager.GetString("LL_UploadHeader", resourceCulture);
            }
        }
        
        public static string LL_UploadProgress {
            get {
                return ResourceManager.GetString("LL_UploadProgress", resourceCulture);
            }
        }
        
        public static string LL_UploadToOtherUploadsHeader {
            get {
                return ResourceManager.GetString("LL_UploadToOtherUploadsHeader", resourceCulture);
            }
        }
        
        public static string Login_DeviceLimitHit {
            get {
                return ResourceManager.GetString("Login_DeviceLimitHit", resourceCulture);
            }
        }
        
        public static string Login_EmailEmptyState {
            get {
                return ResourceManager.GetString("Login_EmailEmptyState", resourceCulture);
            }
        }
        
        public static string Login_EmptyPasswordState {
            get {
                return ResourceManager.GetString("Login_EmptyPasswordState", resourceCulture);
            }
        }
        
        public static string Login_FatalError {
            get {
                return ResourceManager.GetString("Login_FatalError", resourceCulture);
            }
        }
        
        public static string Login_Initializing {
            get {
                return ResourceManager.GetString("Login_Initializing", resourceCulture);
            }
        }
        
        public static string Login_LoggingInText {
            get {
                return ResourceManager.GetString("Login_LoggingInText", resourceCulture);
            }
        }
        
        public static string Login_LoginButton {
            get {
                return ResourceManager.GetString("Login_LoginButton", resourceCulture);
            }
        }
        
        public static string Login_LoginDisabled {
            get {
                return ResourceManager.GetString("Login_LoginDisabled", resourceCulture);
            }
        }
        
        public static string Login_LoginFailed {
            get {
                return ResourceManager.GetString("Login_LoginFailed", resourceCulture);
            }
        }
        
        public static string Login_NetworkError {
            get {
                return ResourceManager.GetString("Login_NetworkError", resourceCulture);
            }
        }
        
        public static string Login_NewToZenlavo {
            get {
                return ResourceManager.GetString("Login_NewToZenlavo", resourceCulture);
            }
        }
        
        public static string Login_RememberMe {
            get {
                return ResourceManager.GetString("Login_RememberMe", resourceCulture);
            }
        }
        
        public static string Login_SignUp {
            get {
                return ResourceManager.GetString("Login_SignUp", resourceCulture);
            }
        }
        
        public static string Login_TimeError {
            get {
                return ResourceManager.GetString("Login_TimeError", resourceCulture);
            }
        }
        
        public static string Login_TimeError_Header {
            get {
                return ResourceManager.GetString("Login_TimeError_Header", resourceCulture);
            }
        }
        
        public static string Login_WrongEmailFormat {
            get {
                return ResourceManager.GetString("Login_WrongEmailFormat", resourceCulture);
            }
        }
        
        public static string Login_WrongEmailOrPassword {
            get {
                return ResourceManager.GetString("Login_WrongEmailOrPassword", resourceCulture);
            }
        }
        
        public static string MainModel_InitFailed {
            get {
                return ResourceManager.GetString("MainModel_InitFailed", resourceCulture);
            }
        }
        
        public static string MainModel_LogoutFailed {
            get {
                return ResourceManager.GetString("MainModel_LogoutFailed", resourceCulture);
            }
        }
        
        public static string MainWindow_AdditionalContentEmpty {
            get {
                return ResourceManager.GetString("MainWindow_AdditionalContentEmpty", resourceCulture);
            }
        }
        
        public static string MainWindow_Downloading {
            get {
                return ResourceManager.GetString("MainWindow_Downloading", resourceCulture);
            }
        }
        
        public static string MainWindow_DownloadingDecrypting {
            get {
                return ResourceManager.GetString("MainWindow_DownloadingDecrypting", resourceCulture);
            }
        }
        
        public static string MainWindow_DrmServerDown {
            get {
                return ResourceManager.GetString("MainWindow_DrmServerDown", resourceCulture);
            }
        }
        
        public static string MainWindow_Entries {
            get {
                return ResourceManager.GetString("MainWindow_Entries", resourceCulture);
            }
        }
        
        public static string MainWindow_Entry {
            get {
                return ResourceManager.GetString("MainWindow_Entry", resourceCulture);
            }
        }
        
        public static string MainWindow_FiredOrDeleted_Hover_1 {
            get {
                return ResourceManager.GetString("MainWindow_FiredOrDeleted_Hover_1", resourceCulture);
            }
        }
        
        public static string MainWindow_FiredOrDeleted_Hover_2 {
            get {
                return ResourceManager.GetString("MainWindow_FiredOrDeleted_Hover_2", resourceCulture);
            }
        }
        
        public static string MainWindow_FiredOrDeleted_Hover_3 {
            get {
                return ResourceManager.GetString("MainWindow_FiredOrDeleted_Hover_3", resourceCulture);
            }
        }
        
        public static string MainWindow_FiredOrDeleted_Leave {
            get {
                return ResourceManager.GetString("MainWindow_FiredOrDeleted_Leave", resourceCulture);
            }
        }
        
        public static string MainWindow_Indexing {
            get {
                return ResourceManager.GetString("MainWindow_Indexing", resourceCulture);
            }
        }
        
        public static string MainWindow_InvitationButton_Accept {
            get {
                return ResourceManager.GetString("MainWindow_InvitationButton_Accept", resourceCulture);
            }
        }
        
        public static string MainWindow_InvitationButton_Decline {
            get {
                return ResourceManager.GetString("MainWindow_InvitationButton_Decline", resourceCulture);
            }
        }
        
        public static string MainWindow_InvitationButton_Details {
            get {
                return ResourceManager.GetString("MainWindow_InvitationButton_Details", resourceCulture);
            }
        }
        
        public static string MainWindow_InvitationButton_Remove {
            get {
                return ResourceManager.GetString("MainWindow_InvitationButton_Remove", resourceCulture);
            }
        }
        
        public static string MainWindow_InvitationHover_1 {
            get {
                return ResourceManager.GetString("MainWindow_InvitationHover_1", resourceCulture);
            }
        }
        
        public static string MainWindow_InvitationHover_2 {
            get {
                return ResourceManager.GetString("MainWindow_InvitationHover_2", resourceCulture);
            }
        }
        
        public static string MainWindow_LoadingTresorList {
            get {
                return ResourceManager.GetString("MainWindow_LoadingTresorList", resourceCulture);
            }
        }
        
        public static string MainWindow_LoadingTresors {
            get {
                return ResourceManager.GetString("MainWindow_LoadingTresors", resourceCulture);
            }
        }
        
        public static string MainWindow_Navigation_Account {
            get {
                return ResourceManager.GetString("MainWindow_Navigation_Account", resourceCulture);
            }
        }
        
        public static string MainWindow_Navigation_Admin {
            get {
                return ResourceManager.GetString("MainWindow_Navigation_Admin", resourceCulture);
            }
        }
        
        public static string MainWindow_Navigation_Contacts {
            get {
                return ResourceManager.GetString("MainWindow_Navigation_Contacts", resourceCulture);
            }
        }
        
        public static string MainWindow_Navigation_Links {
            get {
                return ResourceManager.GetString("MainWindow_Navigation_Links", resourceCulture);
            }
        }
        
        public static string MainWindow_Navigation_Settings {
            get {
                return ResourceManager.GetString("MainWindow_Navigation_Settings", resourceCulture);
            }
        }
        
        public static string MainWindow_Navigation_Tresors {
            get {
                return ResourceManager.GetString("MainWindow_Navigation_Tresors", resourceCulture);
            }
        }
        
        public static string MainWindow_Navigation_ViewTutorial {
            get {
                return ResourceManager.GetString("MainWindow_Navigation_ViewTutorial", resourceCulture);
            }
        }
        
        public static string MainWindow_NewLink {
            get {
                return ResourceManager.GetString("MainWindow_NewLink", resourceCulture);
            }
        }
        
        public static string MainWindow_NewLinkDrop {
            get {
                return ResourceManager.GetString("MainWindow_NewLinkDrop", resourceCulture);
            }
        }
        
        public static string MainWindow_NewTresor {
            get {
                return ResourceManager.GetString("MainWindow_NewTresor", resourceCulture);
            }
        }
        
        public static string MainWindow_NewTresor_Desc {
            get {
                return ResourceManager.GetString("MainWindow_NewTresor_Desc", resourceCulture);
            }
        }
        
        public static string MainWindow_NewTresorDisabled_Limit {
            get {
                return ResourceManager.GetString("MainWindow_NewTresorDisabled_Limit", resourceCulture);
            }
        }
        
        public static string MainWindow_NewTresorDisabled_Limit_Desc1 {
            get {
                return ResourceManager.GetString("MainWindow_NewTresorDisabled_Limit_Desc1", resourceCulture);
            }
        }
        
        public static string MainWindow_NewTresorDisabled_Limit_Desc2 {
            get {
                return ResourceManager.GetString("MainWindow_NewTresorDisabled_Limit_Desc2", resourceCulture);
            }
        }
        
        public static string MainWindow_NewTresorDisabled_Policy {
            get {
                return ResourceManager.GetString("MainWindow_NewTresorDisabled_Policy", resourceCulture);
            }
        }
        
        public static string MainWindow_NewTresorDisabled_Policy_Desc1 {
            get {
                return ResourceManager.GetString("MainWindow_NewTresorDisabled_Policy_Desc1", resourceCulture);
            }
        }
        
        public static string MainWindow_NewTresorDisabled_Policy_Desc2 {
            get {
                return ResourceManager.GetString("MainWindow_NewTresorDisabled_Policy_Desc2", resourceCulture);
            }
        }
        
        public static string MainWindow_NewTresorDrop {
            get {
                return ResourceManager.GetString("MainWindow_NewTresorDrop", resourceCulture);
            }
        }
        
        public static string MainWindow_NewTresorTooltip {
            get {
                return ResourceManager.GetString("MainWindow_NewTresorTooltip", resourceCulture);
            }
        }
        
        public static string MainWindow_NoResults_Part1 {
            get {
                return ResourceManager.GetString("MainWindow_NoResults_Part1", resourceCulture);
            }
        }
        
        public static string MainWindow_NoResults_Part2 {
            get {
                return ResourceManager.GetString("MainWindow_NoResults_Part2", resourceCulture);
            }
        }
        
        public static string MainWindow_OpenBusinessInvitation {
            get {
                return ResourceManager.GetString("MainWindow_OpenBusinessInvitation", resourceCulture);
            }
        }
        
        public static string MainWindow_SearchResults {
            get {
                return ResourceManager.GetString("MainWindow_SearchResults", resourceCulture);
            }
        }
        
        public static string MainWindow_SearchTresorsEmptyState {
            get {
                return ResourceManager.GetString("MainWindow_SearchTresorsEmptyState", resourceCulture);
            }
        }
        
        public static string MainWindow_SeparatorOtherNotPinned {
            get {
                return ResourceManager.GetString("MainWindow_SeparatorOtherNotPinned", resourceCulture);
            }
        }
        
        public static string MainWindow_SeparatorPinned {
            get {
                return ResourceManager.GetString("MainWindow_SeparatorPinned", resourceCulture);
            }
        }
        
        public static string MainWindow_SeparatorShared {
            get {
                return ResourceManager.GetString("MainWindow_SeparatorShared", resourceCulture);
            }
        }
        
        public static string MainWindow_SeparatorYour {
            get {
                return ResourceManager.GetString("MainWindow_SeparatorYour", resourceCulture);
            }
        }
        
        public static string MainWindow_ShouldUpgrade {
            get {
                return ResourceManager.GetString("MainWindow_ShouldUpgrade", resourceCulture);
            }
        }
        
        public static string MainWindow_StatusIfLimitReached {
            get {
                return ResourceManager.GetString("MainWindow_StatusIfLimitReached", resourceCulture);
            }
        }
        
        public static string MainWindow_StorageLimit {
            get {
                return ResourceManager.GetString("MainWindow_StorageLimit", resourceCulture);
            }
        }
        
        public static string MainWindow_SyncingCurrently {
            get {
                return ResourceManager.GetString("MainWindow_SyncingCurrently", resourceCulture);
            }
        }
        
        public static string MainWindow_SyncingNow {
            get {
                return ResourceManager.GetString("MainWindow_SyncingNow", resourceCulture);
            }
        }
        
        public static string MainWindow_SyncStatus {
            get {
                return ResourceManager.GetString("MainWindow_SyncStatus", resourceCulture);
            }
        }
        
        public static string MainWindow_Title_Basic {
            get {
                return ResourceManager.GetString("MainWindow_Title_Basic", resourceCulture);
            }
        }
        
        public static string MainWindow_Title_Business {
            get {
                return ResourceManager.GetString("MainWindow_Title_Business", resourceCulture);
            }
        }
        
        public static string MainWindow_Title_Premium {
            get {
                return ResourceManager.GetString("MainWindow_Title_Premium", resourceCulture);
            }
        }
        
        public static string MainWindow_Tresor_DeleteTresor {
            get {
                return ResourceManager.GetString("MainWindow_Tresor_DeleteTresor", resourceCulture);
            }
        }
        
        public static string MainWindow_TresorButton_Activity {
            get {
                return ResourceManager.GetString("MainWindow_TresorButton_Activity", resourceCulture);
            }
        }
        
        public static string MainWindow_TresorButton_Activity_Tooltip {
            get {
                return ResourceManager.GetString("MainWindow_TresorButton_Activity_Tooltip", resourceCulture);
            }
        }
        
        public static string MainWindow_TresorButton_CopyTresorPath {
            get {
                return ResourceManager.GetString("MainWindow_TresorButton_CopyTresorPath", resourceCulture);
            }
        }
        
        public static string MainWindow_TresorButton_Delete {
            get {
                return ResourceManager.GetString("MainWindow_TresorButton_Delete", resourceCulture);
            }
        }
        
        public static string MainWindow_TresorButton_Disconnect {
            get {
                return ResourceManager.GetString("MainWindow_TresorButton_Disconnect", resourceCulture);
            }
        }
        
        public static string MainWindow_TresorButton_Leave {
            get {
                return ResourceManager.GetString("MainWindow_TresorButton_Leave", resourceCulture);
            }
        }
        
        public static string MainWindow_TresorButton_More {
            get {
                return ResourceManager.GetString("MainWindow_TresorButton_More", resourceCulture);
            }
        }
        
        public static string MainWindow_TresorButton_Open {
            get {
                return ResourceManager.GetString("MainWindow_TresorButton_Open", resourceCulture);
            }
        }
        
        public static string MainWindow_TresorButton_RemoveDrm {
            get {
                return ResourceManager.GetString("MainWindow_TresorButton_RemoveDrm", resourceCulture);
            }
        }
        
        public static string MainWindow_TresorButton_Rename {
            get {
                return ResourceManager.GetString("MainWindow_TresorButton_Rename", resourceCulture);
            }
        }
        
        public static string MainWindow_TresorButton_SelectiveSync {
            get {
                return ResourceManager.GetString("MainWindow_TresorButton_SelectiveSync", resourceCulture);
            }
        }
        
        public static string MainWindow_TresorButton_Share {
            get {
                return ResourceManager.GetString("MainWindow_TresorButton_Share", resourceCulture);
            }
        }
        
        public static string MainWindow_TresorButton_Share_Tooltip {
            get {
                return ResourceManager.GetString("MainWindow_TresorButton_Share_Tooltip", resourceCulture);
            }
        }
        
        public static string MainWindow_TresorButton_Sync {
            get {
                return ResourceManager.GetString("MainWindow_TresorButton_Sync", resourceCulture);
            }
        }
        
        public static string MainWindow_TresorButton_Sync_Tooltip {
            get {
                return ResourceManager.GetString("MainWindow_TresorButton_Sync_Tooltip", resourceCulture);
            }
        }
        
        public static string MainWindow_TresorButton_SyncNow {
            get {
                return ResourceManager.GetString("MainWindow_TresorButton_SyncNow", resourceCulture);
            }
        }
        
        public static string MainWindow_TresorInfo_Downloading {
            get {
                return ResourceManager.GetString("MainWindow_TresorInfo_Downloading", resourceCulture);
            }
        }
        
        public static string MainWindow_TresorInfo_DownloadingChanges {
            get {
                return ResourceManager.GetString("MainWindow_TresorInfo_DownloadingChanges", resourceCulture);
            }
        }
        
        public static string MainWindow_TresorInfo_Drm1 {
            get {
                return ResourceManager.GetString("MainWindow_TresorInfo_Drm1", resourceCulture);
            }
        }
        
        public static string MainWindow_TresorInfo_Drm2 {
            get {
                return ResourceManager.GetString("MainWindow_TresorInfo_Drm2", resourceCulture);
            }
        }
        
        public static string MainWindow_TresorInfo_Drm3 {
            get {
                return ResourceManager.GetString("MainWindow_TresorInfo_Drm3", resourceCulture);
            }
        }
        
        public static string MainWindow_TresorInfo_Drm4 {
            get {
                return ResourceManager.GetString("MainWindow_TresorInfo_Drm4", resourceCulture);
            }
        }
        
        public static string MainWindow_TresorInfo_Drm5 {
            get {
                return ResourceManager.GetString("MainWindow_TresorInfo_Drm5", resourceCulture);
            }
        }
        
        public static string MainWindow_TresorInfo_Drm6 {
            get {
                return ResourceManager.GetString("MainWindow_TresorInfo_Drm6", resourceCulture);
            }
        }
        
        public static string MainWindow_TresorInfo_Drm7 {
            get {
                return ResourceManager.GetString("MainWindow_TresorInfo_Drm7", resourceCulture);
            }
        }
        
        public static string MainWindow_TresorInfo_Drm8 {
            get {
                return ResourceManager.GetString("MainWindow_TresorInfo_Drm8", resourceCulture);
            }
        }
        
        public static string MainWindow_TresorInfo_Drm9 {
            get {
                return ResourceManager.GetString("MainWindow_TresorInfo_Drm9", resourceCulture);
            }
        }
        
        public static string MainWindow_TresorInfo_DrmInstall {
            get {
                return ResourceManager.GetString("MainWindow_TresorInfo_DrmInstall", resourceCulture);
            }
        }
        
        public static string MainWindow_TresorInfo_Idle {
            get {
                return ResourceManager.GetString("MainWindow_TresorInfo_Idle", resourceCulture);
            }
        }
        
        public static string MainWindow_TresorInfo_Indexing {
            get {
                return ResourceManager.GetString("MainWindow_TresorInfo_Indexing", resourceCulture);
            }
        }
        
        public static string MainWindow_TresorInfo_NoSync1 {
            get {
                return ResourceManager.GetString("MainWindow_TresorInfo_NoSync1", resourceCulture);
            }
        }
        
        public static string MainWindow_TresorInfo_NoSync2 {
            get {
                return ResourceManager.GetString("MainWindow_TresorInfo_NoSync2", resourceCulture);
            }
        }
        
        public static string MainWindow_TresorInfo_NoSync3 {
            get {
                return ResourceManager.GetString("MainWindow_TresorInfo_NoSync3", resourceCulture);
            }
        }
        
        public static string MainWindow_TresorInfo_NotSyncing {
            get {
                return ResourceManager.GetString("MainWindow_TresorInfo_NotSyncing", resourceCulture);
            }
        }
        
        public static string MainWindow_TresorInfo_Uploading {
            get {
                return ResourceManager.GetString("MainWindow_TresorInfo_Uploading", resourceCulture);
            }
        }
        
        public static string MainWindow_TresorLimit_Upgrade {
            get {
                return ResourceManager.GetString("MainWindow_TresorLimit_Upgrade", resourceCulture);
            }
        }
        
        public static string MainWindow_Tresors {
            get {
                return ResourceManager.GetString("MainWindow_Tresors", resourceCulture);
            }
        }
        
        public static string MainWindow_Upgrade_Feature1 {
            get {
                return ResourceManager.GetString("MainWindow_Upgrade_Feature1", resourceCulture);
            }
        }
        
        public static string MainWindow_Upgrade_Feature2 {
            get {
                return ResourceManager.GetString("MainWindow_Upgrade_Feature2", resourceCulture);
            }
        }
        
        public static string MainWindow_Upgrade_Feature3 {
            get {
                return ResourceManager.GetString("MainWindow_Upgrade_Feature3", resourceCulture);
            }
        }
        
        public static string MainWindow_Upgrade_Feature4 {
            get {
                return ResourceManager.GetString("MainWindow_Upgrade_Feature4", resourceCulture);
            }
        }
        
        public static string MainWindow_Upgrade_Feature5 {
            get {
                return ResourceManager.GetString("MainWindow_Upgrade_Feature5", resourceCulture);
            }
        }
        
        public static string MainWindow_Upgrade_Feature6 {
            get {
                return ResourceManager.GetString("MainWindow_Upgrade_Feature6", resourceCulture);
            }
        }
        
        public static string MainWindow_Upgrade_Features {
            get {
                return ResourceManager.GetString("MainWindow_Upgrade_Features", resourceCulture);
            }
        }
        
        public static string MainWindow_Uploading {
            get {
                return ResourceManager.GetString("MainWindow_Uploading", resourceCulture);
            }
        }
        
        public static string MainWindow_UploadingEncrypting {
            get {
                return ResourceManager.GetString("MainWindow_UploadingEncrypting", resourceCulture);
            }
        }
        
        public static string MarketingWhatsNew_ButtonText {
            get {
                return ResourceManager.GetString("MarketingWhatsNew_ButtonText", resourceCulture);
            }
        }
        
        public static string MasteringZenlavo_CompletedWindowTitle {
            get {
                return ResourceManager.GetString("MasteringZenlavo_CompletedWindowTitle", resourceCulture);
            }
        }
        
        public static string MasteringZenlavo_ContinueBody_Basic {
            get {
                return ResourceManager.GetString("MasteringZenlavo_ContinueBody_Basic", resourceCulture);
            }
        }
        
        public static string MasteringZenlavo_ContinueBody_Business {
            get {
                return ResourceManager.GetString("MasteringZenlavo_ContinueBody_Business", resourceCulture);
            }
        }
        
        public static string MasteringZenlavo_ContinueHeader {
            get {
                return ResourceManager.GetString("MasteringZenlavo_ContinueHeader", resourceCulture);
            }
        }
        
        public static string MasteringZenlavo_CreateTresor_NavigateToTresorsTabDescription {
            get {
                return ResourceManager.GetString("MasteringZenlavo_CreateTresor_NavigateToTresorsTabDescription", resourceCulture);
            }
        }
        
        public static string MasteringZenlavo_ExploreDescription_Progress {
            get {
                return ResourceManager.GetString("MasteringZenlavo_ExploreDescription_Progress", resourceCulture);
            }
        }
        
        public static string MasteringZenlavo_ExploreDescription_Success {
            get {
                return ResourceManager.GetString("MasteringZenlavo_ExploreDescription_Success", resourceCulture);
            }
        }
        
        public static string MasteringZenlavo_ExploreHeader_Part1 {
            get {
                return ResourceManager.GetString("MasteringZenlavo_ExploreHeader_Part1", resourceCulture);
            }
        }
        
        public static string MasteringZenlavo_ExploreHeader_Part2 {
            get {
                return ResourceManager.GetString("MasteringZenlavo_ExploreHeader_Part2", resourceCulture);
            }
        }
        
        public static string MasteringZenlavo_ExploreHeaderSuccess {
            get {
                return ResourceManager.GetString("MasteringZenlavo_ExploreHeaderSuccess", resourceCulture);
            }
        }
        
        public static string MasteringZenlavo_FirstCreateTresorFallback {
            get {
                return ResourceManager.GetString("MasteringZenlavo_FirstCreateTresorFallback", resourceCulture);
            }
        }
        
        public static string MasteringZenlavo_ItemDescription_Account {
            get {
                return ResourceManager.GetString("MasteringZenlavo_ItemDescription_Account", resourceCulture);
            }
        }
        
        public static string MasteringZenlavo_ItemDescription_AdminCenter {
            get {
                return ResourceManager.GetString("MasteringZenlavo_ItemDescription_AdminCenter", resourceCulture);
            }
        }
        
        public static string MasteringZenlavo_ItemDescription_Created {
            get {
                return ResourceManager.GetString("MasteringZenlavo_ItemDescription_Created", resourceCulture);
            }
        }
        
        public static string MasteringZenlavo_ItemDescription_Desktop {
            get {
                return ResourceManager.GetString("MasteringZenlavo_ItemDescription_Desktop", resourceCulture);
            }
        }
        
        public static string MasteringZenlavo_ItemDescription_Link {
            get {
                return ResourceManager.GetString("MasteringZenlavo_ItemDescription_Link", resourceCulture);
            }
        }
        
        public static string MasteringZenlavo_ItemDescription_Mobile {
            get {
                return ResourceManager.GetString("MasteringZenlavo_ItemDescription_Mobile", resourceCulture);
            }
        }
        
        public static string MasteringZenlavo_ItemDescription_Shared {
            get {
                return ResourceManager.GetString("MasteringZenlavo_ItemDescription_Shared", resourceCulture);
            }
        }
        
        public static string MasteringZenlavo_ItemDescription_Unknown {
            get {
                return ResourceManager.GetString("MasteringZenlavo_ItemDescription_Unknown", resourceCulture);
            }
        }
        
        public static string MasteringZenlavo_ItemDescription_Uploaded {
            get {
                return ResourceManager.GetString("MasteringZenlavo_ItemDescription_Uploaded", resourceCulture);
            }
        }
        
        public static string MasteringZenlavo_ItemDescription_UserAdded {
            get {
                return ResourceManager.GetString("MasteringZenlavo_ItemDescription_UserAdded", resourceCulture);
            }
        }
        
        public static string MasteringZenlavo_ItemDescription_Web {
            get {
                return ResourceManager.GetString("MasteringZenlavo_ItemDescription_Web", resourceCulture);
            }
        }
        
        public static string MasteringZenlavo_ItemHeader_Account {
            get {
                return ResourceManager.GetString("MasteringZenlavo_ItemHeader_Account", resourceCulture);
            }
        }
        
        public static string MasteringZenlavo_ItemHeader_AdminCenter {
            get {
                return ResourceManager.GetString("MasteringZenlavo_ItemHeader_AdminCenter", resourceCulture);
            }
        }
        
        public static string MasteringZenlavo_ItemHeader_Create {
            get {
                return ResourceManager.GetString("MasteringZenlavo_ItemHeader_Create", resourceCulture);
            }
        }
        
        public static string MasteringZenlavo_ItemHeader_Desktop {
            get {
                return ResourceManager.GetString("MasteringZenlavo_ItemHeader_Desktop", resourceCulture);
            }
        }
        
        public static string MasteringZenlavo_ItemHeader_Link {
            get {
                return ResourceManager.GetString("MasteringZenlavo_ItemHeader_Link", resourceCulture);
            }
        }
        
        public static string MasteringZenlavo_ItemHeader_Mobile {
            get {
                return ResourceManager.GetString("MasteringZenlavo_ItemHeader_Mobile", resourceCulture);
            }
        }
        
        public static string MasteringZenlavo_ItemHeader_Share {
            get {
                return ResourceManager.GetString("MasteringZenlavo_ItemHeader_Share", resourceCulture);
            }
        }
        
        public static string MasteringZenlavo_ItemHeader_Unknown {
            get {
                return ResourceManager.GetString("MasteringZenlavo_ItemHeader_Unknown", resourceCulture);
            }
        }
        
        public static string MasteringZenlavo_ItemHeader_Upload {
            get {
                return ResourceManager.GetString("MasteringZenlavo_ItemHeader_Upload", resourceCulture);
            }
        }
        
        public static string MasteringZenlavo_ItemHeader_UserAdded {
            get {
                return ResourceManager.GetString("MasteringZenlavo_ItemHeader_UserAdded", resourceCulture);
            }
        }
        
        public static string MasteringZenlavo_ItemHeader_Web {
            get {
                return ResourceManager.GetString("MasteringZenlavo_ItemHeader_Web", resourceCulture);
            }
        }
        
        public static string MasteringZenlavo_NavigateToTresorsTabHeader {
            get {
                return ResourceManager.GetString("MasteringZenlavo_NavigateToTresorsTabHeader", resourceCulture);
            }
        }
        
        public static string MasteringZenlavo_Navigation_InProgress {
            get {
                return ResourceManager.GetString("MasteringZenlavo_Navigation_InProgress", resourceCulture);
            }
        }
        
        public static string MasteringZenlavo_Navigation_InProgressDesc {
            get {
                return ResourceManager.GetString("MasteringZenlavo_Navigation_InProgressDesc", resourceCulture);
            }
        }
        
        public static string MasteringZenlavo_Navigation_Success {
            get {
                return ResourceManager.GetString("MasteringZenlavo_Navigation_Success", resourceCulture);
            }
        }
        
        public static string MasteringZenlavo_Navigation_SuccessDesc {
            get {
                return ResourceManager.GetString("MasteringZenlavo_Navigation_SuccessDesc", resourceCulture);
            }
        }
        
        public static string MasteringZenlavo_Progress_Part1 {
            get {
                return ResourceManager.GetString("MasteringZenlavo_Progress_Part1", resourceCulture);
            }
        }
        
        public static string MasteringZenlavo_Progress_Part2 {
            get {
                return ResourceManager.GetString("MasteringZenlavo_Progress_Part2", resourceCulture);
            }
        }
        
        public static string MasteringZenlavo_Progress_Part3 {
            get {
                return ResourceManager.GetString("MasteringZenlavo_Progress_Part3", resourceCulture);
            }
        }
        
        public static string MasteringZenlavo_ReminderBody {
            get {
                return ResourceManager.GetString("MasteringZenlavo_ReminderBody", resourceCulture);
            }
        }
        
        public static string MasteringZenlavo_ReminderForContinue {
            get {
                return ResourceManager.GetString("MasteringZenlavo_ReminderForContinue", resourceCulture);
            }
        }
        
        public static string MasteringZenlavo_ReminderHeader {
            get {
                return ResourceManager.GetString("MasteringZenlavo_ReminderHeader", resourceCulture);
            }
        }
        
        public static string MasteringZenlavo_SelectFileDescription {
            get {
                return ResourceManager.GetString("MasteringZenlavo_SelectFileDescription", resourceCulture);
            }
        }
        
        public static string MasteringZenlavo_SelectTresorForSharingDescription {
            get {
                return ResourceManager.GetString("MasteringZenlavo_SelectTresorForSharingDescription", resourceCulture);
            }
        }
        
        public static string MasteringZenlavo_ShareFile_NavigateToTresorsTabDescription {
            get {
                return ResourceManager.GetString("MasteringZenlavo_ShareFile_NavigateToTresorsTabDescription", resourceCulture);
            }
        }
        
        public static string MasteringZenlavo_ShareFile_SelectTresor {
            get {
                return ResourceManager.GetString("MasteringZenlavo_ShareFile_SelectTresor", resourceCulture);
            }
        }
    }
}
