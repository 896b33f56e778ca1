namespace WinGuiV5.Properties {
    public partial class Resources {

        public static string MainWindow_Navigation_Admin {
            get {
                return ResourceManager.GetString("MainWindow_Navigation_Admin", resourceCulture);
            }
        }
        
        public static string MainWindow_Navigation_Admin_ToolTip {
            get {
                return ResourceManager.GetString("MainWindow_Navigation_Admin_ToolTip", resourceCulture);
            }
        }
        
        public static string MainWindow_Navigation_ApplicationSettings {
            get {
                return ResourceManager.GetString("MainWindow_Navigation_ApplicationSettings", resourceCulture);
            }
        }
        
        public static string MainWindow_Navigation_Contacts {
            get {
                return ResourceManager.GetString("MainWindow_Navigation_Contacts", resourceCulture);
            }
        }
        
        public static string MainWindow_Navigation_Contacts_ToolTip {
            get {
                return ResourceManager.GetString("MainWindow_Navigation_Contacts_ToolTip", resourceCulture);
            }
        }
        
        public static string MainWindow_Navigation_FileRequests {
            get {
                return ResourceManager.GetString("MainWindow_Navigation_FileRequests", resourceCulture);
            }
        }
        
        public static string MainWindow_Navigation_FileRequests_ToolTip {
            get {
                return ResourceManager.GetString("MainWindow_Navigation_FileRequests_ToolTip", resourceCulture);
            }
        }
        
        public static string MainWindow_Navigation_Gamification_ToolTip {
            get {
                return ResourceManager.GetString("MainWindow_Navigation_Gamification_ToolTip", resourceCulture);
            }
        }
        
        public static string MainWindow_Navigation_Links {
            get {
                return ResourceManager.GetString("MainWindow_Navigation_Links", resourceCulture);
            }
        }
        
        public static string MainWindow_Navigation_Links_ToolTip {
            get {
                return ResourceManager.GetString("MainWindow_Navigation_Links_ToolTip", resourceCulture);
            }
        }
        
        public static string MainWindow_Navigation_Profile_ToolTip {
            get {
                return ResourceManager.GetString("MainWindow_Navigation_Profile_ToolTip", resourceCulture);
            }
        }
        
        public static string MainWindow_Navigation_Recents_ToolTip {
            get {
                return ResourceManager.GetString("MainWindow_Navigation_Recents_ToolTip", resourceCulture);
            }
        }
        
        public static string MainWindow_Navigation_Settings {
            get {
                return ResourceManager.GetString("MainWindow_Navigation_Settings", resourceCulture);
            }
        }
        
        public static string MainWindow_Navigation_SignRequests {
            get {
                return ResourceManager.GetString("MainWindow_Navigation_SignRequests", resourceCulture);
            }
        }
        
        public static string MainWindow_Navigation_SignRequests_Tooltip {
            get {
                return ResourceManager.GetString("MainWindow_Navigation_SignRequests_Tooltip", resourceCulture);
            }
        }
        
        public static string MainWindow_Navigation_Tresors {
            get {
                return ResourceManager.GetString("MainWindow_Navigation_Tresors", resourceCulture);
            }
        }
        
        public static string MainWindow_Navigation_Tresors_ToolTip {
            get {
                return ResourceManager.GetString("MainWindow_Navigation_Tresors_ToolTip", resourceCulture);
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
        
        public static string MainWindow_Ribbon_CbfsUpdateButton {
            get {
                return ResourceManager.GetString("MainWindow_Ribbon_CbfsUpdateButton", resourceCulture);
            }
        }
        
        public static string MainWindow_Ribbon_CbfsUpdateMessage {
            get {
                return ResourceManager.GetString("MainWindow_Ribbon_CbfsUpdateMessage", resourceCulture);
            }
        }
        
        public static string MainWindow_Ribbon_CbfsUpgradeButton {
            get {
                return ResourceManager.GetString("MainWindow_Ribbon_CbfsUpgradeButton", resourceCulture);
            }
        }
        
        public static string MainWindow_Ribbon_CbfsUpgradeDescription {
            get {
                return ResourceManager.GetString("MainWindow_Ribbon_CbfsUpgradeDescription", resourceCulture);
            }
        }
        
        public static string MainWindow_Ribbon_CbfsUpgradeTitle {
            get {
                return ResourceManager.GetString("MainWindow_Ribbon_CbfsUpgradeTitle", resourceCulture);
            }
        }
        
        public static string MainWindow_Ribbon_UnsupportedOsDescription {
            get {
                return ResourceManager.GetString("MainWindow_Ribbon_UnsupportedOsDescription", resourceCulture);
            }
        }
        
        public static string MainWindow_Ribbon_UnsupportedOsTitle {
            get {
                return ResourceManager.GetString("MainWindow_Ribbon_UnsupportedOsTitle", resourceCulture);
            }
        }
        
        public static string MainWindow_Search_ToolTip {
            get {
                return ResourceManager.GetString("MainWindow_Search_ToolTip", resourceCulture);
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
        
        public static string MainWindow_SeparatorEngageDocumentFolders {
            get {
                return ResourceManager.GetString("MainWindow_SeparatorEngageDocumentFolders", resourceCulture);
            }
        }
        
        public static string MainWindow_SeparatorEngageDocumentFoldersTemplate {
            get {
                return ResourceManager.GetString("MainWindow_SeparatorEngageDocumentFoldersTemplate", resourceCulture);
            }
        }
        
        public static string MainWindow_SeparatorFavorites {
            get {
                return ResourceManager.GetString("MainWindow_SeparatorFavorites", resourceCulture);
            }
        }
        
        public static string MainWindow_SeparatorFiles {
            get {
                return ResourceManager.GetString("MainWindow_SeparatorFiles", resourceCulture);
            }
        }
        
        public static string MainWindow_SeparatorFolders {
            get {
                return ResourceManager.GetString("MainWindow_SeparatorFolders", resourceCulture);
            }
        }
        
        public static string MainWindow_SeparatorNewFolderType {
            get {
                return ResourceManager.GetString("MainWindow_SeparatorNewFolderType", resourceCulture);
            }
        }
        
        public static string MainWindow_SeparatorNewFolderType_ {
            get {
                return ResourceManager.GetString("MainWindow_SeparatorNewFolderType_", resourceCulture);
            }
        }
        
        public static string MainWindow_SeparatorNewFolderType_Info {
            get {
                return ResourceManager.GetString("MainWindow_SeparatorNewFolderType_Info", resourceCulture);
            }
        }
        
        public static string MainWindow_SeparatorNewFolderType_Info2 {
            get {
                return ResourceManager.GetString("MainWindow_SeparatorNewFolderType_Info2", resourceCulture);
            }
        }
        
        public static string MainWindow_SeparatorNewFolderType_Tooltip_First {
            get {
                return ResourceManager.GetString("MainWindow_SeparatorNewFolderType_Tooltip_First", resourceCulture);
            }
        }
        
        public static string MainWindow_SeparatorNewFolderType_Tooltip_First_2 {
            get {
                return ResourceManager.GetString("MainWindow_SeparatorNewFolderType_Tooltip_First_2", resourceCulture);
            }
        }
        
        public static string MainWindow_SeparatorNewFolderType_Tooltip_First_ForcedV3 {
            get {
                return ResourceManager.GetString("MainWindow_SeparatorNewFolderType_Tooltip_First_ForcedV3", resourceCulture);
            }
        }
        
        public static string MainWindow_SeparatorNewFolderType_Tooltip_Second {
            get {
                return ResourceManager.GetString("MainWindow_SeparatorNewFolderType_Tooltip_Second", resourceCulture);
            }
        }
        
        public static string MainWindow_SeparatorNewFolderType_Tooltip_Second2 {
            get {
                return ResourceManager.GetString("MainWindow_SeparatorNewFolderType_Tooltip_Second2", resourceCulture);
            }
        }
        
        public static string MainWindow_SeparatorNotSynced {
            get {
                return ResourceManager.GetString("MainWindow_SeparatorNotSynced", resourceCulture);
            }
        }
        
        public static string MainWindow_SeparatorOldFolderType {
            get {
                return ResourceManager.GetString("MainWindow_SeparatorOldFolderType", resourceCulture);
            }
        }
        
        public static string MainWindow_SeparatorOldFolderType_ {
            get {
                return ResourceManager.GetString("MainWindow_SeparatorOldFolderType_", resourceCulture);
            }
        }
        
        public static string MainWindow_SeparatorOldFolderType_Info {
            get {
                return ResourceManager.GetString("MainWindow_SeparatorOldFolderType_Info", resourceCulture);
            }
        }
        
        public static string MainWindow_SeparatorOldFolderType_Info2 {
            get {
                return ResourceManager.GetString("MainWindow_SeparatorOldFolderType_Info2", resourceCulture);
            }
        }
        
        public static string MainWindow_SeparatorOldFolderType_Tooltip_First {
            get {
                return ResourceManager.GetString("MainWindow_SeparatorOldFolderType_Tooltip_First", resourceCulture);
            }
        }
        
        public static string MainWindow_SeparatorOldFolderType_Tooltip_First_2 {
            get {
                return ResourceManager.GetString("MainWindow_SeparatorOldFolderType_Tooltip_First_2", resourceCulture);
            }
        }
        
        public static string MainWindow_SeparatorOldFolderType_Tooltip_Second {
            get {
                return ResourceManager.GetString("MainWindow_SeparatorOldFolderType_Tooltip_Second", resourceCulture);
            }
        }
        
        public static string MainWindow_SeparatorOldFolderType_Tooltip_Second2 {
            get {
                return ResourceManager.GetString("MainWindow_SeparatorOldFolderType_Tooltip_Second2", resourceCulture);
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
        
        public static string MainWindow_SeparatorSynced {
            get {
                return ResourceManager.GetString("MainWindow_SeparatorSynced", resourceCulture);
            }
        }
        
        public static string MainWindow_SeparatorTransferred {
            get {
                return ResourceManager.GetString("MainWindow_SeparatorTransferred", resourceCulture);
            }
        }
        
        public static string MainWindow_SeparatorType_Info_LearnMore {
            get {
                return ResourceManager.GetString("MainWindow_SeparatorType_Info_LearnMore", resourceCulture);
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
        
        public static string MainWindow_Tresor_DeleteTresorPermanently {
            get {
                return ResourceManager.GetString("MainWindow_Tresor_DeleteTresorPermanently", resourceCulture);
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
        
        public static string MainWindow_TresorButton_CopyLink {
            get {
                return ResourceManager.GetString("MainWindow_TresorButton_CopyLink", resourceCulture);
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
        
        public static string MainWindow_TresorButton_More_ToolTip {
            get {
                return ResourceManager.GetString("MainWindow_TresorButton_More_ToolTip", resourceCulture);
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
        
        public static string MainWindow_TresorListHeader {
            get {
                return ResourceManager.GetString("MainWindow_TresorListHeader", resourceCulture);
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
        
        public static string Marketplace_AllAddons {
            get {
                return ResourceManager.GetString("Marketplace_AllAddons", resourceCulture);
            }
        }
        
        public static string Marketplace_Button_Install {
            get {
                return ResourceManager.GetString("Marketplace_Button_Install", resourceCulture);
            }
        }
        
        public static string Marketplace_Button_Remove {
            get {
                return ResourceManager.GetString("Marketplace_Button_Remove", resourceCulture);
            }
        }
        
        public static string Marketplace_Button_RequestAccess {
            get {
                return ResourceManager.GetString("Marketplace_Button_RequestAccess", resourceCulture);
            }
        }
        
        public static string Marketplace_Button_RequestSignatures {
            get {
                return ResourceManager.GetString("Marketplace_Button_RequestSignatures", resourceCulture);
            }
        }
        
        public static string Marketplace_EmailEncryption_Bulletpoint1 {
            get {
                return ResourceManager.GetString("Marketplace_EmailEncryption_Bulletpoint1", resourceCulture);
            }
        }
        
        public static string Marketplace_EmailEncryption_Bulletpoint2 {
            get {
                return ResourceManager.GetString("Marketplace_EmailEncryption_Bulletpoint2", resourceCulture);
            }
        }
        
        public static string Marketplace_EmailEncryption_Bulletpoint3 {
            get {
                return ResourceManager.GetString("Marketplace_EmailEncryption_Bulletpoint3", resourceCulture);
            }
        }
        
        public static string Marketplace_EmailEncryption_Bulletpoint4 {
            get {
                return ResourceManager.GetString("Marketplace_EmailEncryption_Bulletpoint4", resourceCulture);
            }
        }
        
        public static string Marketplace_EmailEncryption_Description {
            get {
                return ResourceManager.GetString("Marketplace_EmailEncryption_Description", resourceCulture);
            }
        }
        
        public static string Marketplace_EmailEncryption_DetailedDescription {
            get {
                return ResourceManager.GetString("Marketplace_EmailEncryption_DetailedDescription", resourceCulture);
            }
        }
        
        public static string Marketplace_EmailEncryption_Email_Body_RequestAccess {
            get {
                return ResourceManager.GetString("Marketplace_EmailEncryption_Email_Body_RequestAccess", resourceCulture);
            }
        }
        
        public static string Marketplace_EmailEncryption_Email_Subject_RequestAccess {
            get {
                return ResourceManager.GetString("Marketplace_EmailEncryption_Email_Subject_RequestAccess", resourceCulture);
            }
        }
        
        public static string Marketplace_EmailEncryption_Title {
            get {
                return ResourceManager.GetString("Marketplace_EmailEncryption_Title", resourceCulture);
            }
        }
        
        public static string Marketplace_Esign_Bulletpoint1 {
            get {
                return ResourceManager.GetString("Marketplace_Esign_Bulletpoint1", resourceCulture);
            }
        }
        
        public static string Marketplace_Esign_Bulletpoint2 {
            get {
                return ResourceManager.GetString("Marketplace_Esign_Bulletpoint2", resourceCulture);
            }
        }
        
        public static string Marketplace_Esign_Bulletpoint3 {
            get {
                return ResourceManager.GetString("Marketplace_Esign_Bulletpoint3", resourceCulture);
            }
        }
        
        public static string Marketplace_Esign_Bulletpoint4 {
            get {
                return ResourceManager.GetString("Marketplace_Esign_Bulletpoint4", resourceCulture);
            }
        }
        
        public static string Marketplace_Esign_Bulletpoint5 {
            get {
                return ResourceManager.GetString("Marketplace_Esign_Bulletpoint5", resourceCulture);
            }
        }
        
        public static string Marketplace_Esign_Description {
            get {
                return ResourceManager.GetString("Marketplace_Esign_Description", resourceCulture);
            }
        }
        
        public static string Marketplace_Esign_DetailedDescription {
            get {
                return ResourceManager.GetString("Marketplace_Esign_DetailedDescription", resourceCulture);
            }
        }
        
        public static string Marketplace_Esign_Email_Body_RequestAccess {
            get {
                return ResourceManager.GetString("Marketplace_Esign_Email_Body_RequestAccess", resourceCulture);
            }
        }
        
        public static string Marketplace_Esign_Email_Body_RequestSignatures {
            get {
                return ResourceManager.GetString("Marketplace_Esign_Email_Body_RequestSignatures", resourceCulture);
            }
        }
        
        public static string Marketplace_Esign_Email_Subject_RequestAccess {
            get {
                return ResourceManager.GetString("Marketplace_Esign_Email_Subject_RequestAccess", resourceCulture);
            }
        }
        
        public static string Marketplace_Esign_Email_Subject_RequestSignatures {
            get {
                return ResourceManager.GetString("Marketplace_Esign_Email_Subject_RequestSignatures", resourceCulture);
            }
        }
        
        public static string Marketplace_Esign_Title {
            get {
                return ResourceManager.GetString("Marketplace_Esign_Title", resourceCulture);
            }
        }
        
        public static string Marketplace_Gmail_Bulletpoint1 {
            get {
                return ResourceManager.GetString("Marketplace_Gmail_Bulletpoint1", resourceCulture);
            }
        }
        
        public static string Marketplace_Gmail_Bulletpoint2 {
            get {
                return ResourceManager.GetString("Marketplace_Gmail_Bulletpoint2", resourceCulture);
            }
        }
        
        public static string Marketplace_Gmail_Bulletpoint3 {
            get {
                return ResourceManager.GetString("Marketplace_Gmail_Bulletpoint3", resourceCulture);
            }
        }
        
        public static string Marketplace_Gmail_Description {
            get {
                return ResourceManager.GetString("Marketplace_Gmail_Description", resourceCulture);
            }
        }
        
        public static string Marketplace_Gmail_DetailedDescription {
            get {
                return ResourceManager.GetString("Marketplace_Gmail_DetailedDescription", resourceCulture);
            }
        }
        
        public static string Marketplace_Gmail_Title {
            get {
                return ResourceManager.GetString("Marketplace_Gmail_Title", resourceCulture);
            }
        }
        
        public static string Marketplace_Header {
            get {
                return ResourceManager.GetString("Marketplace_Header", resourceCulture);
            }
        }
        
        public static string Marketplace_Label_Available {
            get {
                return ResourceManager.GetString("Marketplace_Label_Available", resourceCulture);
            }
        }
        
        public static string Marketplace_Label_Enabled {
            get {
                return ResourceManager.GetString("Marketplace_Label_Enabled", resourceCulture);
            }
        }
        
        public static string Marketplace_Label_Installed {
            get {
                return ResourceManager.GetString("Marketplace_Label_Installed", resourceCulture);
            }
        }
        
        public static string Marketplace_Label_PurchaseNeeded {
            get {
                return ResourceManager.GetString("Marketplace_Label_PurchaseNeeded", resourceCulture);
            }
        }
        
        public static string Marketplace_OutlookAddin_Bulletpoint1 {
            get {
                return ResourceManager.GetString("Marketplace_OutlookAddin_Bulletpoint1", resourceCulture);
            }
        }
        
        public static string Marketplace_OutlookAddin_Bulletpoint2 {
            get {
                return ResourceManager.GetString("Marketplace_OutlookAddin_Bulletpoint2", resourceCulture);
            }
        }
        
        public static string Marketplace_OutlookAddin_Bulletpoint3 {
            get {
                return ResourceManager.GetString("Marketplace_OutlookAddin_Bulletpoint3", resourceCulture);
            }
        }
        
        public static string Marketplace_OutlookAddin_Description {
            get {
                return ResourceManager.GetString("Marketplace_OutlookAddin_Description", resourceCulture);
            }
        }
        
        public static string Marketplace_OutlookAddin_DetailedDescription {
            get {
                return ResourceManager.GetString("Marketplace_OutlookAddin_DetailedDescription", resourceCulture);
            }
        }
        
        public static string Marketplace_OutlookAddin_Title {
            get {
                return ResourceManager.GetString("Marketplace_OutlookAddin_Title", resourceCulture);
            }
        }
        
        public static string Marketplace_Teams_Bulletpoint1 {
            get {
                return ResourceManager.GetString("Marketplace_Teams_Bulletpoint1", resourceCulture);
            }
        }
    }
}
