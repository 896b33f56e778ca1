namespace WinGuiV5.Properties {
    public partial class Resources {
        
        public static string SelectiveSync_ConfirmSelectiveSync {
            get {
                return ResourceManager.GetString("SelectiveSync_ConfirmSelectiveSync", resourceCulture);
            }
        }
        
        public static string SelectiveSync_ControlKeyInfo {
            get {
                return ResourceManager.GetString("SelectiveSync_ControlKeyInfo", resourceCulture);
            }
        }
        
        public static string SelectiveSync_ExplainText {
            get {
                return ResourceManager.GetString("SelectiveSync_ExplainText", resourceCulture);
            }
        }
        
        public static string SelectiveSync_ExplainTextMore {
            get {
                return ResourceManager.GetString("SelectiveSync_ExplainTextMore", resourceCulture);
            }
        }
        
        public static string SelectiveSync_FailedToSetConfig {
            get {
                return ResourceManager.GetString("SelectiveSync_FailedToSetConfig", resourceCulture);
            }
        }
        
        public static string SelectiveSync_Radio_DisableSync {
            get {
                return ResourceManager.GetString("SelectiveSync_Radio_DisableSync", resourceCulture);
            }
        }
        
        public static string SelectiveSync_Radio_SelectiveSync {
            get {
                return ResourceManager.GetString("SelectiveSync_Radio_SelectiveSync", resourceCulture);
            }
        }
        
        public static string SelectiveSync_Radio_SyncAll {
            get {
                return ResourceManager.GetString("SelectiveSync_Radio_SyncAll", resourceCulture);
            }
        }
        
        public static string SelectiveSync_RemoveFailed {
            get {
                return ResourceManager.GetString("SelectiveSync_RemoveFailed", resourceCulture);
            }
        }
        
        public static string SelectiveSync_StartSyncing {
            get {
                return ResourceManager.GetString("SelectiveSync_StartSyncing", resourceCulture);
            }
        }
        
        public static string SelectiveSync_TresorIsNotSelectiveSynced {
            get {
                return ResourceManager.GetString("SelectiveSync_TresorIsNotSelectiveSynced", resourceCulture);
            }
        }
        
        public static string SelectiveSync_WindowHeader {
            get {
                return ResourceManager.GetString("SelectiveSync_WindowHeader", resourceCulture);
            }
        }
        
        public static string SelectiveSync_WindowTitle {
            get {
                return ResourceManager.GetString("SelectiveSync_WindowTitle", resourceCulture);
            }
        }
        
        public static string SelectiveSyncMultipleFoldersModalHeader {
            get {
                return ResourceManager.GetString("SelectiveSyncMultipleFoldersModalHeader", resourceCulture);
            }
        }
        
        public static string SelectiveSyncThisFolderModalHeader {
            get {
                return ResourceManager.GetString("SelectiveSyncThisFolderModalHeader", resourceCulture);
            }
        }
        
        public static string Settings__About {
            get {
                return ResourceManager.GetString("Settings _About", resourceCulture);
            }
        }
        
        public static string Settings_AboutSpace {
            get {
                return ResourceManager.GetString("Settings_AboutSpace", resourceCulture);
            }
        }
        
        public static string Settings_AboutZenlavoPart1 {
            get {
                return ResourceManager.GetString("Settings_AboutZenlavoPart1", resourceCulture);
            }
        }
        
        public static string Settings_AboutZenlavoPart2 {
            get {
                return ResourceManager.GetString("Settings_AboutZenlavoPart2", resourceCulture);
            }
        }
        
        public static string Settings_AccountHeader {
            get {
                return ResourceManager.GetString("Settings_AccountHeader", resourceCulture);
            }
        }
        
        public static string Settings_Advanced_EnableDrive_Toogle {
            get {
                return ResourceManager.GetString("Settings_Advanced_EnableDrive_Toogle", resourceCulture);
            }
        }
        
        public static string Settings_Advanced_FileExplorer_Desc {
            get {
                return ResourceManager.GetString("Settings_Advanced_FileExplorer_Desc", resourceCulture);
            }
        }
        
        public static string Settings_Advanced_FileExplorer_Toggle {
            get {
                return ResourceManager.GetString("Settings_Advanced_FileExplorer_Toggle", resourceCulture);
            }
        }
        
        public static string Settings_AdvancedHeader {
            get {
                return ResourceManager.GetString("Settings_AdvancedHeader", resourceCulture);
            }
        }
        
        public static string Settings_AutologinPolicyIsTurnedOff {
            get {
                return ResourceManager.GetString("Settings_AutologinPolicyIsTurnedOff", resourceCulture);
            }
        }
        
        public static string Settings_Bandwidth_DownloadLimit {
            get {
                return ResourceManager.GetString("Settings_Bandwidth_DownloadLimit", resourceCulture);
            }
        }
        
        public static string Settings_Bandwidth_LimitScheduler {
            get {
                return ResourceManager.GetString("Settings_Bandwidth_LimitScheduler", resourceCulture);
            }
        }
        
        public static string Settings_Bandwidth_LimitScheduler_Limited {
            get {
                return ResourceManager.GetString("Settings_Bandwidth_LimitScheduler_Limited", resourceCulture);
            }
        }
        
        public static string Settings_Bandwidth_LimitSchedulerDescription {
            get {
                return ResourceManager.GetString("Settings_Bandwidth_LimitSchedulerDescription", resourceCulture);
            }
        }
        
        public static string Settings_Bandwidth_LimitSchedulerUnlimited {
            get {
                return ResourceManager.GetString("Settings_Bandwidth_LimitSchedulerUnlimited", resourceCulture);
            }
        }
        
        public static string Settings_Bandwidth_UploadLimit {
            get {
                return ResourceManager.GetString("Settings_Bandwidth_UploadLimit", resourceCulture);
            }
        }
        
        public static string Settings_BandwidthSaved {
            get {
                return ResourceManager.GetString("Settings_BandwidthSaved", resourceCulture);
            }
        }
        
        public static string Settings_BandwidthSaveFailed {
            get {
                return ResourceManager.GetString("Settings_BandwidthSaveFailed", resourceCulture);
            }
        }
        
        public static string Settings_BandwidthSpace {
            get {
                return ResourceManager.GetString("Settings_BandwidthSpace", resourceCulture);
            }
        }
        
        public static string Settings_CbfsRequiresAdminRights_Label {
            get {
                return ResourceManager.GetString("Settings_CbfsRequiresAdminRights_Label", resourceCulture);
            }
        }
        
        public static string Settings_ChangePasswordButton {
            get {
                return ResourceManager.GetString("Settings_ChangePasswordButton", resourceCulture);
            }
        }
        
        public static string Settings_CheckUpdates {
            get {
                return ResourceManager.GetString("Settings_CheckUpdates", resourceCulture);
            }
        }
        
        public static string Settings_DfoAdvanced {
            get {
                return ResourceManager.GetString("Settings_DfoAdvanced", resourceCulture);
            }
        }
        
        public static string Settings_DownloadingNewVersion {
            get {
                return ResourceManager.GetString("Settings_DownloadingNewVersion", resourceCulture);
            }
        }
        
        public static string Settings_Drm_Install {
            get {
                return ResourceManager.GetString("Settings_Drm_Install", resourceCulture);
            }
        }
        
        public static string Settings_Drm_ShowCredentials {
            get {
                return ResourceManager.GetString("Settings_Drm_ShowCredentials", resourceCulture);
            }
        }
        
        public static string Settings_DrmSpace {
            get {
                return ResourceManager.GetString("Settings_DrmSpace", resourceCulture);
            }
        }
        
        public static string Settings_DrmSpaceDetails {
            get {
                return ResourceManager.GetString("Settings_DrmSpaceDetails", resourceCulture);
            }
        }
        
        public static string Settings_General {
            get {
                return ResourceManager.GetString("Settings_General", resourceCulture);
            }
        }
        
        public static string Settings_General_CollectLogsForSupport {
            get {
                return ResourceManager.GetString("Settings_General_CollectLogsForSupport", resourceCulture);
            }
        }
        
        public static string Settings_General_EnableWebDav {
            get {
                return ResourceManager.GetString("Settings_General_EnableWebDav", resourceCulture);
            }
        }
        
        public static string Settings_General_EnableWebDav_More {
            get {
                return ResourceManager.GetString("Settings_General_EnableWebDav_More", resourceCulture);
            }
        }
        
        public static string Settings_General_EnableWebDavDetails {
            get {
                return ResourceManager.GetString("Settings_General_EnableWebDavDetails", resourceCulture);
            }
        }
        
        public static string Settings_General_Favorites {
            get {
                return ResourceManager.GetString("Settings_General_Favorites", resourceCulture);
            }
        }
        
        public static string Settings_General_Favorites_Details {
            get {
                return ResourceManager.GetString("Settings_General_Favorites_Details", resourceCulture);
            }
        }
        
        public static string Settings_General_FolderIcons {
            get {
                return ResourceManager.GetString("Settings_General_FolderIcons", resourceCulture);
            }
        }
        
        public static string Settings_General_FolderIconsDetails {
            get {
                return ResourceManager.GetString("Settings_General_FolderIconsDetails", resourceCulture);
            }
        }
        
        public static string Settings_General_RememberMe {
            get {
                return ResourceManager.GetString("Settings_General_RememberMe", resourceCulture);
            }
        }
        
        public static string Settings_General_SendErrorLogs {
            get {
                return ResourceManager.GetString("Settings_General_SendErrorLogs", resourceCulture);
            }
        }
        
        public static string Settings_General_SendErrorLogs_Tooltip {
            get {
                return ResourceManager.GetString("Settings_General_SendErrorLogs_Tooltip", resourceCulture);
            }
        }
        
        public static string Settings_General_SendLogs {
            get {
                return ResourceManager.GetString("Settings_General_SendLogs", resourceCulture);
            }
        }
        
        public static string Settings_General_SendMetrics {
            get {
                return ResourceManager.GetString("Settings_General_SendMetrics", resourceCulture);
            }
        }
        
        public static string Settings_General_SendMetrics_v2 {
            get {
                return ResourceManager.GetString("Settings_General_SendMetrics_v2", resourceCulture);
            }
        }
        
        public static string Settings_General_ShowDesktopNotifications {
            get {
                return ResourceManager.GetString("Settings_General_ShowDesktopNotifications", resourceCulture);
            }
        }
        
        public static string Settings_General_ZenlavoAutostart {
            get {
                return ResourceManager.GetString("Settings_General_ZenlavoAutostart", resourceCulture);
            }
        }
        
        public static string Settings_General_UpdateNotifications {
            get {
                return ResourceManager.GetString("Settings_General_UpdateNotifications", resourceCulture);
            }
        }
        
        public static string Settings_GeneralSettingsSpace {
            get {
                return ResourceManager.GetString("Settings_GeneralSettingsSpace", resourceCulture);
            }
        }
        
        public static string Settings_InstallingCbfsInProgress_Label {
            get {
                return ResourceManager.GetString("Settings_InstallingCbfsInProgress_Label", resourceCulture);
            }
        }
        
        public static string Settings_Language_ChangeConfirm {
            get {
                return ResourceManager.GetString("Settings_Language_ChangeConfirm", resourceCulture);
            }
        }
        
        public static string Settings_LanguageHeader {
            get {
                return ResourceManager.GetString("Settings_LanguageHeader", resourceCulture);
            }
        }
        
        public static string Settings_LanguageSelection {
            get {
                return ResourceManager.GetString("Settings_LanguageSelection", resourceCulture);
            }
        }
        
        public static string Settings_LogoutButton {
            get {
                return ResourceManager.GetString("Settings_LogoutButton", resourceCulture);
            }
        }
        
        public static string Settings_LogsSent {
            get {
                return ResourceManager.GetString("Settings_LogsSent", resourceCulture);
            }
        }
        
        public static string Settings_NetworkHeader {
            get {
                return ResourceManager.GetString("Settings_NetworkHeader", resourceCulture);
            }
        }
        
        public static string Settings_NewVersionAvailable {
            get {
                return ResourceManager.GetString("Settings_NewVersionAvailable", resourceCulture);
            }
        }
        
        public static string Settings_NoDrmCredentialsBody {
            get {
                return ResourceManager.GetString("Settings_NoDrmCredentialsBody", resourceCulture);
            }
        }
        
        public static string Settings_NoDrmCredentialsHeader {
            get {
                return ResourceManager.GetString("Settings_NoDrmCredentialsHeader", resourceCulture);
            }
        }
        
        public static string Settings_PrivacyPolicy {
            get {
                return ResourceManager.GetString("Settings_PrivacyPolicy", resourceCulture);
            }
        }
        
        public static string Settings_Proxy_Edit {
            get {
                return ResourceManager.GetString("Settings_Proxy_Edit", resourceCulture);
            }
        }
        
        public static string Settings_ProxySpace {
            get {
                return ResourceManager.GetString("Settings_ProxySpace", resourceCulture);
            }
        }
        
        public static string Settings_ProxyStateString {
            get {
                return ResourceManager.GetString("Settings_ProxyStateString", resourceCulture);
            }
        }
        
        public static string Settings_ProxyStateString_Authentication {
            get {
                return ResourceManager.GetString("Settings_ProxyStateString_Authentication", resourceCulture);
            }
        }
        
        public static string Settings_RegularSize {
            get {
                return ResourceManager.GetString("Settings_RegularSize", resourceCulture);
            }
        }
        
        public static string Settings_SaveLanguageFailed {
            get {
                return ResourceManager.GetString("Settings_SaveLanguageFailed", resourceCulture);
            }
        }
        
        public static string Settings_SendingLogs {
            get {
                return ResourceManager.GetString("Settings_SendingLogs", resourceCulture);
            }
        }
        
        public static string Settings_SendLogs {
            get {
                return ResourceManager.GetString("Settings_SendLogs", resourceCulture);
            }
        }
        
        public static string Settings_SendLogsDisableWarning {
            get {
                return ResourceManager.GetString("Settings_SendLogsDisableWarning", resourceCulture);
            }
        }
        
        public static string Settings_ShowContacts {
            get {
                return ResourceManager.GetString("Settings_ShowContacts", resourceCulture);
            }
        }
        
        public static string Settings_ShowRecents {
            get {
                return ResourceManager.GetString("Settings_ShowRecents", resourceCulture);
            }
        }
        
        public static string Settings_TemporarySize {
            get {
                return ResourceManager.GetString("Settings_TemporarySize", resourceCulture);
            }
        }
        
        public static string Settings_TermsOfUse {
            get {
                return ResourceManager.GetString("Settings_TermsOfUse", resourceCulture);
            }
        }
        
        public static string Settings_TrashSize {
            get {
                return ResourceManager.GetString("Settings_TrashSize", resourceCulture);
            }
        }
        
        public static string Settings_Troubleshooting_Description {
            get {
                return ResourceManager.GetString("Settings_Troubleshooting_Description", resourceCulture);
            }
        }
        
        public static string Settings_Troubleshooting_Report_Description {
            get {
                return ResourceManager.GetString("Settings_Troubleshooting_Report_Description", resourceCulture);
            }
        }
        
        public static string Settings_Troubleshooting_Report_Header {
            get {
                return ResourceManager.GetString("Settings_Troubleshooting_Report_Header", resourceCulture);
            }
        }
        
        public static string Settings_Troubleshooting_ReportIssue {
            get {
                return ResourceManager.GetString("Settings_Troubleshooting_ReportIssue", resourceCulture);
            }
        }
        
        public static string Settings_Troubleshooting_TabItem {
            get {
                return ResourceManager.GetString("Settings_Troubleshooting_TabItem", resourceCulture);
            }
        }
        
        public static string Settings_Troubleshooting_Tools {
            get {
                return ResourceManager.GetString("Settings_Troubleshooting_Tools", resourceCulture);
            }
        }
        
        public static string Settings_Troubleshooting_Tracing_Start {
            get {
                return ResourceManager.GetString("Settings_Troubleshooting_Tracing_Start", resourceCulture);
            }
        }
        
        public static string Settings_Troubleshooting_Tracing_Stop {
            get {
                return ResourceManager.GetString("Settings_Troubleshooting_Tracing_Stop", resourceCulture);
            }
        }
        
        public static string Settings_UpdateButton {
            get {
                return ResourceManager.GetString("Settings_UpdateButton", resourceCulture);
            }
        }
        
        public static string Settings_UpdateCbfs_Button {
            get {
                return ResourceManager.GetString("Settings_UpdateCbfs_Button", resourceCulture);
            }
        }
        
        public static string Settings_UpdateCheckTexting {
            get {
                return ResourceManager.GetString("Settings_UpdateCheckTexting", resourceCulture);
            }
        }
        
        public static string Settings_UpdateFailed {
            get {
                return ResourceManager.GetString("Settings_UpdateFailed", resourceCulture);
            }
        }
        
        public static string Settings_UpdatingRegularSize {
            get {
                return ResourceManager.GetString("Settings_UpdatingRegularSize", resourceCulture);
            }
        }
        
        public static string Settings_UpdatingStorage {
            get {
                return ResourceManager.GetString("Settings_UpdatingStorage", resourceCulture);
            }
        }
        
        public static string Settings_UpdatingTrashSize {
            get {
                return ResourceManager.GetString("Settings_UpdatingTrashSize", resourceCulture);
            }
        }
        
        public static string Settings_UpgradeDriveToCbfs_Button {
            get {
                return ResourceManager.GetString("Settings_UpgradeDriveToCbfs_Button", resourceCulture);
            }
        }
        
        public static string Settings_UsedStorage {
            get {
                return ResourceManager.GetString("Settings_UsedStorage", resourceCulture);
            }
        }
        
        public static string Settings_UserSpace {
            get {
                return ResourceManager.GetString("Settings_UserSpace", resourceCulture);
            }
        }
        
        public static string Settings_ViewTutorial {
            get {
                return ResourceManager.GetString("Settings_ViewTutorial", resourceCulture);
            }
        }
        
        public static string Settings_WebDavIssueAction {
            get {
                return ResourceManager.GetString("Settings_WebDavIssueAction", resourceCulture);
            }
        }
        
        public static string Settings_WebDavIssueHeader {
            get {
                return ResourceManager.GetString("Settings_WebDavIssueHeader", resourceCulture);
            }
        }
        
        public static string Settings_WebDavSectionHeader {
            get {
                return ResourceManager.GetString("Settings_WebDavSectionHeader", resourceCulture);
            }
        }
        
        public static string Settings_WebDavZenlavoDriveDetails {
            get {
                return ResourceManager.GetString("Settings_WebDavZenlavoDriveDetails", resourceCulture);
            }
        }
        
        public static string Settings_WebDavZenlavoDriveDetails_Cbfs {
            get {
                return ResourceManager.GetString("Settings_WebDavZenlavoDriveDetails_Cbfs", resourceCulture);
            }
        }
        
        public static string Settings_WebDavZenlavoDriveDetails_UpgradeAvailable {
            get {
                return ResourceManager.GetString("Settings_WebDavZenlavoDriveDetails_UpgradeAvailable", resourceCulture);
            }
        }
        
        public static string Settings_WebDavZenlavoDriveEnableToggle {
            get {
                return ResourceManager.GetString("Settings_WebDavZenlavoDriveEnableToggle", resourceCulture);
            }
        }
        
        public static string Settings_WebDavZenlavoDriveEnableToggle_2 {
            get {
                return ResourceManager.GetString("Settings_WebDavZenlavoDriveEnableToggle_2", resourceCulture);
            }
        }
        
        public static string ShareModel_ReaderCannotShare {
            get {
                return ResourceManager.GetString("ShareModel_ReaderCannotShare", resourceCulture);
            }
        }
        
        public static string ShareModel_ShareDisabledInOtherUploads {
            get {
                return ResourceManager.GetString("ShareModel_ShareDisabledInOtherUploads", resourceCulture);
            }
        }
        
        public static string ShareModel_ShareDisabledInOtherUploadsDescription {
            get {
                return ResourceManager.GetString("ShareModel_ShareDisabledInOtherUploadsDescription", resourceCulture);
            }
        }
        
        public static string SharePolicy_TresorCannotBeSharedBody {
            get {
                return ResourceManager.GetString("SharePolicy_TresorCannotBeSharedBody", resourceCulture);
            }
        }
        
        public static string SharePolicy_TresorCannotBeSharedHeader {
            get {
                return ResourceManager.GetString("SharePolicy_TresorCannotBeSharedHeader", resourceCulture);
            }
        }
        
        public static string SharingPolicy_AddPasswordToSaveLinkSettings_Title {
            get {
                return ResourceManager.GetString("SharingPolicy_AddPasswordToSaveLinkSettings_Title", resourceCulture);
            }
        }
        
        public static string SharingPolicy_CreateLinkError_Description {
            get {
                return ResourceManager.GetString("SharingPolicy_CreateLinkError_Description", resourceCulture);
            }
        }
        
        public static string SharingPolicy_CreateLinkError_Title {
            get {
                return ResourceManager.GetString("SharingPolicy_CreateLinkError_Title", resourceCulture);
            }
        }
        
        public static string SharingPolicy_EmailNotInPolicyAllowedList_Description {
            get {
                return ResourceManager.GetString("SharingPolicy_EmailNotInPolicyAllowedList_Description", resourceCulture);
            }
        }
        
        public static string SharingPolicy_InvitationFailed_Desc_Plural {
            get {
                return ResourceManager.GetString("SharingPolicy_InvitationFailed_Desc_Plural", resourceCulture);
            }
        }
        
        public static string SharingPolicy_InvitationFailed_Desc_Singular {
            get {
                return ResourceManager.GetString("SharingPolicy_InvitationFailed_Desc_Singular", resourceCulture);
            }
        }
        
        public static string SharingPolicy_InvitationFailed_Title {
            get {
                return ResourceManager.GetString("SharingPolicy_InvitationFailed_Title", resourceCulture);
            }
        }
        
        public static string SharingPolicy_ModifyLinkError_Description {
            get {
                return ResourceManager.GetString("SharingPolicy_ModifyLinkError_Description", resourceCulture);
            }
        }
        
        public static string SharingPolicy_ModifyLinkError_Title {
            get {
                return ResourceManager.GetString("SharingPolicy_ModifyLinkError_Title", resourceCulture);
            }
        }
        
        public static string SharingPolicy_RequiredByAdmin {
            get {
                return ResourceManager.GetString("SharingPolicy_RequiredByAdmin", resourceCulture);
            }
        }
        
        public static string SharingPolicy_UpdateAllowedUsers_ {
            get {
                return ResourceManager.GetString("SharingPolicy_UpdateAllowedUsers_", resourceCulture);
            }
        }
        
        public static string SharingPolicy_UpdateAllowedUsers_Button {
            get {
                return ResourceManager.GetString("SharingPolicy_UpdateAllowedUsers_Button", resourceCulture);
            }
        }
        
        public static string SharingPolicy_UpdateAllowedUsers_Description2 {
            get {
                return ResourceManager.GetString("SharingPolicy_UpdateAllowedUsers_Description2", resourceCulture);
            }
        }
        
        public static string SharingPolicy_UpdateAllowedUsers_FileDescription {
            get {
                return ResourceManager.GetString("SharingPolicy_UpdateAllowedUsers_FileDescription", resourceCulture);
            }
        }
        
        public static string SharingPolicy_UpdateAllowedUsers_FileDescription2 {
            get {
                return ResourceManager.GetString("SharingPolicy_UpdateAllowedUsers_FileDescription2", resourceCulture);
            }
        }
        
        public static string SharingPolicy_UpdateAllowedUsers_FolderDescription {
            get {
                return ResourceManager.GetString("SharingPolicy_UpdateAllowedUsers_FolderDescription", resourceCulture);
            }
        }
        
        public static string SharingPolicy_UpdateAllowedUsers_FolderDescription2 {
            get {
                return ResourceManager.GetString("SharingPolicy_UpdateAllowedUsers_FolderDescription2", resourceCulture);
            }
        }
        
        public static string SharingPolicy_UpdateAllowedUsers_Title {
            get {
                return ResourceManager.GetString("SharingPolicy_UpdateAllowedUsers_Title", resourceCulture);
            }
        }
        
        public static string SharingPolicy_UpdateAllowedUsers_Title2 {
            get {
                return ResourceManager.GetString("SharingPolicy_UpdateAllowedUsers_Title2", resourceCulture);
            }
        }
        
        public static string SharingPolicy_WhitelistModify_CreatorNotSubscriptionMember_Error {
            get {
                return ResourceManager.GetString("SharingPolicy_WhitelistModify_CreatorNotSubscriptionMember_Error", resourceCulture);
            }
        }
        
        public static string SharingPolicy_WhitelistResolve_Title {
            get {
                return ResourceManager.GetString("SharingPolicy_WhitelistResolve_Title", resourceCulture);
            }
        }
        
        public static string SharingPolicy_WhitelistToMembersOnly_Description {
            get {
                return ResourceManager.GetString("SharingPolicy_WhitelistToMembersOnly_Description", resourceCulture);
            }
        }
        
        public static string SharingPolicy_WhitelistToMembersOnly_Title {
            get {
                return ResourceManager.GetString("SharingPolicy_WhitelistToMembersOnly_Title", resourceCulture);
            }
        }
        
        public static string Shell_SyncedTresors {
            get {
                return ResourceManager.GetString("Shell_SyncedTresors", resourceCulture);
            }
        }
        
        public static string ShellExtension_CreateEncryptedLink {
            get {
                return ResourceManager.GetString("ShellExtension_CreateEncryptedLink", resourceCulture);
            }
        }
        
        public static string ShellExtension_CreateTresor {
            get {
                return ResourceManager.GetString("ShellExtension_CreateTresor", resourceCulture);
            }
        }
        
        public static string ShellExtension_CreateTresorAndShare {
            get {
                return ResourceManager.GetString("ShellExtension_CreateTresorAndShare", resourceCulture);
            }
        }
        
        public static string ShellExtension_OpenZenlavo {
            get {
                return ResourceManager.GetString("ShellExtension_OpenZenlavo", resourceCulture);
            }
        }
        
        public static string ShellExtension_SeeActivity {
            get {
                return ResourceManager.GetString("ShellExtension_SeeActivity", resourceCulture);
            }
        }
        
        public static string ShellExtension_SeeVersions {
            get {
                return ResourceManager.GetString("ShellExtension_SeeVersions", resourceCulture);
            }
        }
        
        public static string ShellExtension_ShareTresor {
            get {
                return ResourceManager.GetString("ShellExtension_ShareTresor", resourceCulture);
            }
        }
        
        public static string SignIn_Failed_NetworkProxy {
            get {
                return ResourceManager.GetString("SignIn_Failed_NetworkProxy", resourceCulture);
            }
        }
        
        public static string SignRequest_AutoRevokeDialog_Message {
            get {
                return ResourceManager.GetString("SignRequest_AutoRevokeDialog_Message", resourceCulture);
            }
        }
        
        public static string SignRequest_AutoRevokeDialog_Title {
            get {
                return ResourceManager.GetString("SignRequest_AutoRevokeDialog_Title", resourceCulture);
            }
        }
        
        public static string SignRequest_CloseDateTooltip_Closed {
            get {
                return ResourceManager.GetString("SignRequest_CloseDateTooltip_Closed", resourceCulture);
            }
        }
        
        public static string SignRequest_CloseDateTooltip_Expired {
            get {
                return ResourceManager.GetString("SignRequest_CloseDateTooltip_Expired", resourceCulture);
            }
        }
        
        public static string SignRequest_CloseDateTooltip_Pending {
            get {
                return ResourceManager.GetString("SignRequest_CloseDateTooltip_Pending", resourceCulture);
            }
        }
        
        public static string SignRequest_CloseDateTooltip_PendingUnlimited {
            get {
                return ResourceManager.GetString("SignRequest_CloseDateTooltip_PendingUnlimited", resourceCulture);
            }
        }
        
        public static string SignRequest_CloseDateTooltip_Signed {
            get {
                return ResourceManager.GetString("SignRequest_CloseDateTooltip_Signed", resourceCulture);
            }
        }
        
        public static string SignRequest_CloseNotAvailable_Dialog_Title {
            get {
                return ResourceManager.GetString("SignRequest_CloseNotAvailable_Dialog_Title", resourceCulture);
            }
        }
        
        public static string SignRequest_CloseRequestDialog_ButtonPositive {
            get {
                return ResourceManager.GetString("SignRequest_CloseRequestDialog_ButtonPositive", resourceCulture);
            }
        }
        
        public static string SignRequest_CloseRequestDialog_Message {
            get {
                return ResourceManager.GetString("SignRequest_CloseRequestDialog_Message", resourceCulture);
            }
        }
        
        public static string SignRequest_CloseRequestDialog_Title {
            get {
                return ResourceManager.GetString("SignRequest_CloseRequestDialog_Title", resourceCulture);
            }
        }
        
        public static string SignRequest_CoachMark_Admin_Message {
            get {
                return ResourceManager.GetString("SignRequest_CoachMark_Admin_Message", resourceCulture);
            }
        }
        
        public static string SignRequest_CoachMark_Admin_Title {
            get {
                return ResourceManager.GetString("SignRequest_CoachMark_Admin_Title", resourceCulture);
            }
        }
        
        public static string SignRequest_CoachMark_Assigned_Title {
            get {
                return ResourceManager.GetString("SignRequest_CoachMark_Assigned_Title", resourceCulture);
            }
        }
        
        public static string SignRequest_CoachMark_Button_GoToEsignRequests {
            get {
                return ResourceManager.GetString("SignRequest_CoachMark_Button_GoToEsignRequests", resourceCulture);
            }
        }
        
        public static string SignRequest_CoachMark_Button_GoToPolicies {
            get {
                return ResourceManager.GetString("SignRequest_CoachMark_Button_GoToPolicies", resourceCulture);
            }
        }
        
        public static string SignRequest_CoachMark_Individual_Message {
            get {
                return ResourceManager.GetString("SignRequest_CoachMark_Individual_Message", resourceCulture);
            }
        }
        
        public static string SignRequest_CoachMark_NotAvailable_Assigned_Message {
            get {
                return ResourceManager.GetString("SignRequest_CoachMark_NotAvailable_Assigned_Message", resourceCulture);
            }
        }
        
        public static string SignRequest_CoachMark_NotAvailable_Message {
            get {
                return ResourceManager.GetString("SignRequest_CoachMark_NotAvailable_Message", resourceCulture);
            }
        }
        
        public static string SignRequest_CoachMark_NotAvailable_Title {
            get {
                return ResourceManager.GetString("SignRequest_CoachMark_NotAvailable_Title", resourceCulture);
            }
        }
        
        public static string SignRequest_CoachMark_SignRequest_Individual_Message {
            get {
                return ResourceManager.GetString("SignRequest_CoachMark_SignRequest_Individual_Message", resourceCulture);
            }
        }
        
        public static string SignRequest_CoachMark_SignRequest_Individual_Title {
            get {
                return ResourceManager.GetString("SignRequest_CoachMark_SignRequest_Individual_Title", resourceCulture);
            }
        }
        
        public static string SignRequest_CoachMark_StartTrial_Button {
            get {
                return ResourceManager.GetString("SignRequest_CoachMark_StartTrial_Button", resourceCulture);
            }
        }
        
        public static string SignRequest_CreateDialog_AddEmails {
            get {
                return ResourceManager.GetString("SignRequest_CreateDialog_AddEmails", resourceCulture);
            }
        }
        
        public static string SignRequest_CreateDialog_AddYourselfAsSigner {
            get {
                return ResourceManager.GetString("SignRequest_CreateDialog_AddYourselfAsSigner", resourceCulture);
            }
        }
        
        public static string SignRequest_CreateDialog_ChangeButton {
            get {
                return ResourceManager.GetString("SignRequest_CreateDialog_ChangeButton", resourceCulture);
            }
        }
        
        public static string SignRequest_CreateDialog_Destination_Label {
            get {
                return ResourceManager.GetString("SignRequest_CreateDialog_Destination_Label", resourceCulture);
            }
        }
        
        public static string SignRequest_CreateDialog_DestinationPicker_Title {
            get {
                return ResourceManager.GetString("SignRequest_CreateDialog_DestinationPicker_Title", resourceCulture);
            }
        }
        
        public static string SignRequest_CreateDialog_EmailsSubtitle {
            get {
                return ResourceManager.GetString("SignRequest_CreateDialog_EmailsSubtitle", resourceCulture);
            }
        }
        
        public static string SignRequest_CreateDialog_HintText {
            get {
                return ResourceManager.GetString("SignRequest_CreateDialog_HintText", resourceCulture);
            }
        }
        
        public static string SignRequest_CreateDialog_LimitReached {
            get {
                return ResourceManager.GetString("SignRequest_CreateDialog_LimitReached", resourceCulture);
            }
        }
        
        public static string SignRequest_CreateDialog_LimitReached_Assigned {
            get {
                return ResourceManager.GetString("SignRequest_CreateDialog_LimitReached_Assigned", resourceCulture);
            }
        }
    }
}
