namespace WinGuiV5.Properties {
    public partial class Resources {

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

        public static string NewFolder_PreText {
            get {
                return ResourceManager.GetString("NewFolder_PreText", resourceCulture);
            }
        }

        public static string NewTresor_AddUser {
            get {
                return ResourceManager.GetString("NewTresor_AddUser", resourceCulture);
            }
        }

        public static string NewTresor_AlreadyTresor {
            get {
                return ResourceManager.GetString("NewTresor_AlreadyTresor", resourceCulture);
            }
        }

        public static string NewTresor_AndInvite {
            get {
                return ResourceManager.GetString("NewTresor_AndInvite", resourceCulture);
            }
        }

        public static string NewTresor_ChildOfTresor {
            get {
                return ResourceManager.GetString("NewTresor_ChildOfTresor", resourceCulture);
            }
        }

        public static string NewTresor_ChooseAnotherPath {
            get {
                return ResourceManager.GetString("NewTresor_ChooseAnotherPath", resourceCulture);
            }
        }

        public static string NewTresor_ConnectHelpTooltip {
            get {
                return ResourceManager.GetString("NewTresor_ConnectHelpTooltip", resourceCulture);
            }
        }

        public static string NewTresor_CreateAndShare {
            get {
                return ResourceManager.GetString("NewTresor_CreateAndShare", resourceCulture);
            }
        }

        public static string NewTresor_CreateButton {
            get {
                return ResourceManager.GetString("NewTresor_CreateButton", resourceCulture);
            }
        }

        public static string NewTresor_CreateDefault {
            get {
                return ResourceManager.GetString("NewTresor_CreateDefault", resourceCulture);
            }
        }

        public static string NewTresor_CreateHeader {
            get {
                return ResourceManager.GetString("NewTresor_CreateHeader", resourceCulture);
            }
        }

        public static string NewTresor_CreateNotSyncing {
            get {
                return ResourceManager.GetString("NewTresor_CreateNotSyncing", resourceCulture);
            }
        }

        public static string NewTresor_CreateSyncing {
            get {
                return ResourceManager.GetString("NewTresor_CreateSyncing", resourceCulture);
            }
        }

        public static string NewTresor_CreatingHeader {
            get {
                return ResourceManager.GetString("NewTresor_CreatingHeader", resourceCulture);
            }
        }

        public static string NewTresor_DialogTitle {
            get {
                return ResourceManager.GetString("NewTresor_DialogTitle", resourceCulture);
            }
        }

        public static string NewTresor_DRMInitializing {
            get {
                return ResourceManager.GetString("NewTresor_DRMInitializing", resourceCulture);
            }
        }

        public static string NewTresor_DRMText1 {
            get {
                return ResourceManager.GetString("NewTresor_DRMText1", resourceCulture);
            }
        }

        public static string NewTresor_DRMText2 {
            get {
                return ResourceManager.GetString("NewTresor_DRMText2", resourceCulture);
            }
        }

        public static string NewTresor_DrmToggleWarn_Body {
            get {
                return ResourceManager.GetString("NewTresor_DrmToggleWarn_Body", resourceCulture);
            }
        }

        public static string NewTresor_DrmToggleWarn_Header {
            get {
                return ResourceManager.GetString("NewTresor_DrmToggleWarn_Header", resourceCulture);
            }
        }

        public static string NewTresor_DrmToggleWarn_OK {
            get {
                return ResourceManager.GetString("NewTresor_DrmToggleWarn_OK", resourceCulture);
            }
        }

        public static string NewTresor_DropButton {
            get {
                return ResourceManager.GetString("NewTresor_DropButton", resourceCulture);
            }
        }

        public static string NewTresor_DropHeader {
            get {
                return ResourceManager.GetString("NewTresor_DropHeader", resourceCulture);
            }
        }

        public static string NewTresor_EmptyTresorName {
            get {
                return ResourceManager.GetString("NewTresor_EmptyTresorName", resourceCulture);
            }
        }

        public static string NewTresor_FailedToInvite {
            get {
                return ResourceManager.GetString("NewTresor_FailedToInvite", resourceCulture);
            }
        }

        public static string NewTresor_Folder {
            get {
                return ResourceManager.GetString("NewTresor_Folder", resourceCulture);
            }
        }

        public static string NewTresor_FolderEmptyState {
            get {
                return ResourceManager.GetString("NewTresor_FolderEmptyState", resourceCulture);
            }
        }

        public static string NewTresor_HelpTooltip {
            get {
                return ResourceManager.GetString("NewTresor_HelpTooltip", resourceCulture);
            }
        }

        public static string NewTresor_IgnoreEmailInField {
            get {
                return ResourceManager.GetString("NewTresor_IgnoreEmailInField", resourceCulture);
            }
        }

        public static string NewTresor_IllegalPathError {
            get {
                return ResourceManager.GetString("NewTresor_IllegalPathError", resourceCulture);
            }
        }

        public static string NewTresor_InviteOnlyManagers {
            get {
                return ResourceManager.GetString("NewTresor_InviteOnlyManagers", resourceCulture);
            }
        }

        public static string NewTresor_MemberLimitUpgradeOption {
            get {
                return ResourceManager.GetString("NewTresor_MemberLimitUpgradeOption", resourceCulture);
            }
        }

        public static string NewTresor_NoModeSelectedError {
            get {
                return ResourceManager.GetString("NewTresor_NoModeSelectedError", resourceCulture);
            }
        }

        public static string NewTresor_ParentOfTresor {
            get {
                return ResourceManager.GetString("NewTresor_ParentOfTresor", resourceCulture);
            }
        }

        public static string NewTresor_PathcontainsInvalidChars {
            get {
                return ResourceManager.GetString("NewTresor_PathcontainsInvalidChars", resourceCulture);
            }
        }

        public static string NewTresor_PathDriveDoesNotExist {
            get {
                return ResourceManager.GetString("NewTresor_PathDriveDoesNotExist", resourceCulture);
            }
        }

        public static string NewTresor_PathIsInvalid {
            get {
                return ResourceManager.GetString("NewTresor_PathIsInvalid", resourceCulture);
            }
        }

        public static string NewTresor_PathIsNetworkPath {
            get {
                return ResourceManager.GetString("NewTresor_PathIsNetworkPath", resourceCulture);
            }
        }

        public static string NewTresor_PathNotEmptyWarning {
            get {
                return ResourceManager.GetString("NewTresor_PathNotEmptyWarning", resourceCulture);
            }
        }

        public static string NewTresor_PathTooLong {
            get {
                return ResourceManager.GetString("NewTresor_PathTooLong", resourceCulture);
            }
        }

        public static string NewTresor_ResumeEditingInvite {
            get {
                return ResourceManager.GetString("NewTresor_ResumeEditingInvite", resourceCulture);
            }
        }

        public static string NewTresor_ShareWith {
            get {
                return ResourceManager.GetString("NewTresor_ShareWith", resourceCulture);
            }
        }

        public static string NewTresor_ShareWithEmptyState {
            get {
                return ResourceManager.GetString("NewTresor_ShareWithEmptyState", resourceCulture);
            }
        }

        public static string NewTresor_SyncLater {
            get {
                return ResourceManager.GetString("NewTresor_SyncLater", resourceCulture);
            }
        }

        public static string NewTresor_TresorName {
            get {
                return ResourceManager.GetString("NewTresor_TresorName", resourceCulture);
            }
        }

        public static string NewTresor_TresorNameEmptyState {
            get {
                return ResourceManager.GetString("NewTresor_TresorNameEmptyState", resourceCulture);
            }
        }

        public static string NewTresor_TryingToMountZenlavoDriveFolders {
            get {
                return ResourceManager.GetString("NewTresor_TryingToMountZenlavoDriveFolders", resourceCulture);
            }
        }

        public static string NewTresor_UnsavedInvites {
            get {
                return ResourceManager.GetString("NewTresor_UnsavedInvites", resourceCulture);
            }
        }

        public static string NewTresor_UserAlreadyInvited {
            get {
                return ResourceManager.GetString("NewTresor_UserAlreadyInvited", resourceCulture);
            }
        }

        public static string Nps_Description {
            get {
                return ResourceManager.GetString("Nps_Description", resourceCulture);
            }
        }

        public static string Nps_FailedToSendResponse {
            get {
                return ResourceManager.GetString("Nps_FailedToSendResponse", resourceCulture);
            }
        }

        public static string Nps_FeedbackQuestion {
            get {
                return ResourceManager.GetString("Nps_FeedbackQuestion", resourceCulture);
            }
        }

        public static string Nps_Likely {
            get {
                return ResourceManager.GetString("Nps_Likely", resourceCulture);
            }
        }

        public static string Nps_SendFeedback {
            get {
                return ResourceManager.GetString("Nps_SendFeedback", resourceCulture);
            }
        }

        public static string Nps_TextFieldEmptyState {
            get {
                return ResourceManager.GetString("Nps_TextFieldEmptyState", resourceCulture);
            }
        }

        public static string Nps_ThankYou {
            get {
                return ResourceManager.GetString("Nps_ThankYou", resourceCulture);
            }
        }

        public static string Nps_ThankYouDescription {
            get {
                return ResourceManager.GetString("Nps_ThankYouDescription", resourceCulture);
            }
        }

        public static string Nps_Title {
            get {
                return ResourceManager.GetString("Nps_Title", resourceCulture);
            }
        }

        public static string Nps_Unlikely {
            get {
                return ResourceManager.GetString("Nps_Unlikely", resourceCulture);
            }
        }

        public static string OtherUploads_AddFiles {
            get {
                return ResourceManager.GetString("OtherUploads_AddFiles", resourceCulture);
            }
        }

        public static string OtherUploads_AddFolder {
            get {
                return ResourceManager.GetString("OtherUploads_AddFolder", resourceCulture);
            }
        }

        public static string OtherUploads_AddMoreFiles {
            get {
                return ResourceManager.GetString("OtherUploads_AddMoreFiles", resourceCulture);
            }
        }

        public static string OtherUploads_Header {
            get {
                return ResourceManager.GetString("OtherUploads_Header", resourceCulture);
            }
        }

        public static string OtherUploads_LinkForMoreItemsInSyncedTresorDescription {
            get {
                return ResourceManager.GetString("OtherUploads_LinkForMoreItemsInSyncedTresorDescription", resourceCulture);
            }
        }

        public static string OtherUploads_LinkForMoreItemsInSyncedTresorHeader {
            get {
                return ResourceManager.GetString("OtherUploads_LinkForMoreItemsInSyncedTresorHeader", resourceCulture);
            }
        }

        public static string OtherUploads_ShowingLinksTab {
            get {
                return ResourceManager.GetString("OtherUploads_ShowingLinksTab", resourceCulture);
            }
        }

        public static string OtherUploads_ShowingLinksTabButton {
            get {
                return ResourceManager.GetString("OtherUploads_ShowingLinksTabButton", resourceCulture);
            }
        }

        public static string OtherUploads_ShowingTheTresor {
            get {
                return ResourceManager.GetString("OtherUploads_ShowingTheTresor", resourceCulture);
            }
        }

        public static string OtherUploads_ShowingTresorsTab {
            get {
                return ResourceManager.GetString("OtherUploads_ShowingTresorsTab", resourceCulture);
            }
        }

        public static string OtherUploads_ShowingTresorsTabButton {
            get {
                return ResourceManager.GetString("OtherUploads_ShowingTresorsTabButton", resourceCulture);
            }
        }

        public static string OtherUploads_SizeAndCount {
            get {
                return ResourceManager.GetString("OtherUploads_SizeAndCount", resourceCulture);
            }
        }

        public static string OtherUploads_UploadSuccessfulToast {
            get {
                return ResourceManager.GetString("OtherUploads_UploadSuccessfulToast", resourceCulture);
            }
        }

        public static string Outlook_AddinAlreadyInstalled {
            get {
                return ResourceManager.GetString("Outlook_AddinAlreadyInstalled", resourceCulture);
            }
        }

        public static string Outlook_FailedToStartInstaller {
            get {
                return ResourceManager.GetString("Outlook_FailedToStartInstaller", resourceCulture);
            }
        }

        public static string Outlook_InstallCompleted {
            get {
                return ResourceManager.GetString("Outlook_InstallCompleted", resourceCulture);
            }
        }

        public static string Outlook_InstallFailed {
            get {
                return ResourceManager.GetString("Outlook_InstallFailed", resourceCulture);
            }
        }

        public static string Outlook_InstallPlugin {
            get {
                return ResourceManager.GetString("Outlook_InstallPlugin", resourceCulture);
            }
        }

        public static string Outlook_InstallProgress {
            get {
                return ResourceManager.GetString("Outlook_InstallProgress", resourceCulture);
            }
        }

        public static string Outlook_InstallSuccessfulAdditional {
            get {
                return ResourceManager.GetString("Outlook_InstallSuccessfulAdditional", resourceCulture);
            }
        }

        public static string Outlook_LoggedOutDescription {
            get {
                return ResourceManager.GetString("Outlook_LoggedOutDescription", resourceCulture);
            }
        }

        public static string Outlook_LoggedOutHeader {
            get {
                return ResourceManager.GetString("Outlook_LoggedOutHeader", resourceCulture);
            }
        }

        public static string Outlook_NewVersionTooltipDescription {
            get {
                return ResourceManager.GetString("Outlook_NewVersionTooltipDescription", resourceCulture);
            }
        }

        public static string Outlook_NewVersionTooltipHeader {
            get {
                return ResourceManager.GetString("Outlook_NewVersionTooltipHeader", resourceCulture);
            }
        }

        public static string Outlook_RemovePlugin {
            get {
                return ResourceManager.GetString("Outlook_RemovePlugin", resourceCulture);
            }
        }

        public static string Outlook_SettingsDescription {
            get {
                return ResourceManager.GetString("Outlook_SettingsDescription", resourceCulture);
            }
        }

        public static string Outlook_SettingsHeader {
            get {
                return ResourceManager.GetString("Outlook_SettingsHeader", resourceCulture);
            }
        }

        public static string Outlook_UninstallFailedDescription {
            get {
                return ResourceManager.GetString("Outlook_UninstallFailedDescription", resourceCulture);
            }
        }

        public static string Outlook_UninstallFailedHeader {
            get {
                return ResourceManager.GetString("Outlook_UninstallFailedHeader", resourceCulture);
            }
        }

        public static string Outlook_UnknownErrorDescription {
            get {
                return ResourceManager.GetString("Outlook_UnknownErrorDescription", resourceCulture);
            }
        }

        public static string Outlook_UnknownErrorHeader {
            get {
                return ResourceManager.GetString("Outlook_UnknownErrorHeader", resourceCulture);
            }
        }

        public static string Outlook_UnsupportedDescription {
            get {
                return ResourceManager.GetString("Outlook_UnsupportedDescription", resourceCulture);
            }
        }

        public static string Outlook_UnsupportedHeader {
            get {
                return ResourceManager.GetString("Outlook_UnsupportedHeader", resourceCulture);
            }
        }

        public static string Outlook_UpdatePlugin {
            get {
                return ResourceManager.GetString("Outlook_UpdatePlugin", resourceCulture);
            }
        }

        public static string OwnershipTransfer_First_A {
            get {
                return ResourceManager.GetString("OwnershipTransfer_First_A", resourceCulture);
            }
        }

        public static string OwnershipTransfer_First_B {
            get {
                return ResourceManager.GetString("OwnershipTransfer_First_B", resourceCulture);
            }
        }

        public static string OwnershipTransfer_First_C {
            get {
                return ResourceManager.GetString("OwnershipTransfer_First_C", resourceCulture);
            }
        }

        public static string OwnershipTransfer_Ok {
            get {
                return ResourceManager.GetString("OwnershipTransfer_Ok", resourceCulture);
            }
        }

        public static string OwnershipTransfer_Question {
            get {
                return ResourceManager.GetString("OwnershipTransfer_Question", resourceCulture);
            }
        }

        public static string OwnershipTransfer_Second_A {
            get {
                return ResourceManager.GetString("OwnershipTransfer_Second_A", resourceCulture);
            }
        }

        public static string OwnershipTransfer_Second_B {
            get {
                return ResourceManager.GetString("OwnershipTransfer_Second_B", resourceCulture);
            }
        }

        public static string OwnershipTransfer_Second_C {
            get {
                return ResourceManager.GetString("OwnershipTransfer_Second_C", resourceCulture);
            }
        }

        public static string PasswordChange_InvalidPasswordChangeCode {
            get {
                return ResourceManager.GetString("PasswordChange_InvalidPasswordChangeCode", resourceCulture);
            }
        }

        public static string PasswordNotSet {
            get {
                return ResourceManager.GetString("PasswordNotSet", resourceCulture);
            }
        }

        public static string PathLost_Description {
            get {
                return ResourceManager.GetString("PathLost_Description", resourceCulture);
            }
        }

        public static string PathLost_Disconnect {
            get {
                return ResourceManager.GetString("PathLost_Disconnect", resourceCulture);
            }
        }

        public static string PathLost_Disconnect_Part1 {
            get {
                return ResourceManager.GetString("PathLost_Disconnect_Part1", resourceCulture);
            }
        }

        public static string PathLost_Disconnect_Part2 {
            get {
                return ResourceManager.GetString("PathLost_Disconnect_Part2", resourceCulture);
            }
        }

        public static string PathLost_Disconnect_Part3 {
            get {
                return ResourceManager.GetString("PathLost_Disconnect_Part3", resourceCulture);
            }
        }

        public static string PathLost_DoNothing {
            get {
                return ResourceManager.GetString("PathLost_DoNothing", resourceCulture);
            }
        }

        public static string PathLost_DoNothing_Part1 {
            get {
                return ResourceManager.GetString("PathLost_DoNothing_Part1", resourceCulture);
            }
        }

        public static string PathLost_DoNothing_Part2 {
            get {
                return ResourceManager.GetString("PathLost_DoNothing_Part2", resourceCulture);
            }
        }

        public static string PathLost_DoNothing_Part3 {
            get {
                return ResourceManager.GetString("PathLost_DoNothing_Part3", resourceCulture);
            }
        }

        public static string PathLost_DoNothing_Part4 {
            get {
                return ResourceManager.GetString("PathLost_DoNothing_Part4", resourceCulture);
            }
        }

        public static string PathLost_Header {
            get {
                return ResourceManager.GetString("PathLost_Header", resourceCulture);
            }
        }

        public static string PathLost_Reconnect {
            get {
                return ResourceManager.GetString("PathLost_Reconnect", resourceCulture);
            }
        }

        public static string PathLost_Reconnect_Part1 {
            get {
                return ResourceManager.GetString("PathLost_Reconnect_Part1", resourceCulture);
            }
        }

        public static string PathLost_Reconnect_Part2 {
            get {
                return ResourceManager.GetString("PathLost_Reconnect_Part2", resourceCulture);
            }
        }

        public static string PathLost_Title {
            get {
                return ResourceManager.GetString("PathLost_Title", resourceCulture);
            }
        }

        public static string Pending_BusinessMemberHeader {
            get {
                return ResourceManager.GetString("Pending_BusinessMemberHeader", resourceCulture);
            }
        }

        public static string Pending_EmptyStateButton {
            get {
                return ResourceManager.GetString("Pending_EmptyStateButton", resourceCulture);
            }
        }

        public static string Pending_EmptyStateDescription {
            get {
                return ResourceManager.GetString("Pending_EmptyStateDescription", resourceCulture);
            }
        }

        public static string Pending_EmptyStateHeader {
            get {
                return ResourceManager.GetString("Pending_EmptyStateHeader", resourceCulture);
            }
        }

        public static string Pending_GlobalSelectedPending {
            get {
                return ResourceManager.GetString("Pending_GlobalSelectedPending", resourceCulture);
            }
        }

        public static string Pending_LoadingPendingItems {
            get {
                return ResourceManager.GetString("Pending_LoadingPendingItems", resourceCulture);
            }
        }

        public static string Pending_MemberHeader {
            get {
                return ResourceManager.GetString("Pending_MemberHeader", resourceCulture);
            }
        }

        public static string Pending_PendingTresorHeader {
            get {
                return ResourceManager.GetString("Pending_PendingTresorHeader", resourceCulture);
            }
        }

        public static string Pending_Selected_GlobalNotInvitedBusiness {
            get {
                return ResourceManager.GetString("Pending_Selected_GlobalNotInvitedBusiness", resourceCulture);
            }
        }

        public static string Pending_Selected_GlobalPendingBusinessMembers {
            get {
                return ResourceManager.GetString("Pending_Selected_GlobalPendingBusinessMembers", resourceCulture);
            }
        }

        public static string Pending_Selected_GlobalPendingMembers {
            get {
                return ResourceManager.GetString("Pending_Selected_GlobalPendingMembers", resourceCulture);
            }
        }

        public static string Pending_Selected_GlobalPendingTresorInvitations {
            get {
                return ResourceManager.GetString("Pending_Selected_GlobalPendingTresorInvitations", resourceCulture);
            }
        }

        public static string Pending_TabHeader {
            get {
                return ResourceManager.GetString("Pending_TabHeader", resourceCulture);
            }
        }

        public static string Policy_GoToLogin {
            get {
                return ResourceManager.GetString("Policy_GoToLogin", resourceCulture);
            }
        }

        public static string Policy_IpConflict1 {
            get {
                return ResourceManager.GetString("Policy_IpConflict1", resourceCulture);
            }
        }

        public static string Policy_IpConflict2 {
            get {
                return ResourceManager.GetString("Policy_IpConflict2", resourceCulture);
            }
        }

        public static string Policy_IpConflict3 {
            get {
                return ResourceManager.GetString("Policy_IpConflict3", resourceCulture);
            }
        }

        public static string Policy_LoadMainWindowFailed {
            get {
                return ResourceManager.GetString("Policy_LoadMainWindowFailed", resourceCulture);
            }
        }

        public static string Policy_LoginTimeout1 {
            get {
                return ResourceManager.GetString("Policy_LoginTimeout1", resourceCulture);
            }
        }

        public static string Policy_LoginTimeout2 {
            get {
                return ResourceManager.GetString("Policy_LoginTimeout2", resourceCulture);
            }
        }

        public static string Policy_PasswordChanged {
            get {
                return ResourceManager.GetString("Policy_PasswordChanged", resourceCulture);
            }
        }

        public static string Policy_PasswordChanged2 {
            get {
                return ResourceManager.GetString("Policy_PasswordChanged2", resourceCulture);
            }
        }

        public static string Policy_PasswordChanged3 {
            get {
                return ResourceManager.GetString("Policy_PasswordChanged3", resourceCulture);
            }
        }

        public static string Policy_PlatformConflict1 {
            get {
                return ResourceManager.GetString("Policy_PlatformConflict1", resourceCulture);
            }
        }

        public static string Policy_PlatformConflict2 {
            get {
                return ResourceManager.GetString("Policy_PlatformConflict2", resourceCulture);
            }
        }

        public static string Policy_PlatformConflict3 {
            get {
                return ResourceManager.GetString("Policy_PlatformConflict3", resourceCulture);
            }
        }

        public static string Policy_PlatformConflict4 {
            get {
                return ResourceManager.GetString("Policy_PlatformConflict4", resourceCulture);
            }
        }

        public static string Policy_RegionConflict1 {
            get {
                return ResourceManager.GetString("Policy_RegionConflict1", resourceCulture);
            }
        }

        public static string Policy_RegionConflict2 {
            get {
                return ResourceManager.GetString("Policy_RegionConflict2", resourceCulture);
            }
        }

        public static string Policy_RegionConflict3 {
            get {
                return ResourceManager.GetString("Policy_RegionConflict3", resourceCulture);
            }
        }

        public static string Policy_RememberMeWarningDescription {
            get {
                return ResourceManager.GetString("Policy_RememberMeWarningDescription", resourceCulture);
            }
        }

        public static string Policy_RememberMeWarningHeader {
            get {
                return ResourceManager.GetString("Policy_RememberMeWarningHeader", resourceCulture);
            }
        }

        public static string Policy_SessionConflict1 {
            get {
                return ResourceManager.GetString("Policy_SessionConflict1", resourceCulture);
            }
        }

        public static string Policy_SessionConflict2 {
            get {
                return ResourceManager.GetString("Policy_SessionConflict2", resourceCulture);
            }
        }

        public static string Policy_TryAgain {
            get {
                return ResourceManager.GetString("Policy_TryAgain", resourceCulture);
            }
        }

        public static string Policy_TwoFactorConflict1 {
            get {
                return ResourceManager.GetString("Policy_TwoFactorConflict1", resourceCulture);
            }
        }

        public static string Policy_TwoFactorConflict2 {
            get {
                return ResourceManager.GetString("Policy_TwoFactorConflict2", resourceCulture);
            }
        }

        public static string Policy_TwoFactorConflict3 {
            get {
                return ResourceManager.GetString("Policy_TwoFactorConflict3", resourceCulture);
            }
        }

        public static string Policy_UserDisabled1 {
            get {
                return ResourceManager.GetString("Policy_UserDisabled1", resourceCulture);
            }
        }

        public static string Policy_UserDisabled2 {
            get {
                return ResourceManager.GetString("Policy_UserDisabled2", resourceCulture);
            }
        }

        public static string Policy_UserDisabled3 {
            get {
                return ResourceManager.GetString("Policy_UserDisabled3", resourceCulture);
            }
        }

        public static string PolicyConflict_LogoutFailed {
            get {
                return ResourceManager.GetString("PolicyConflict_LogoutFailed", resourceCulture);
            }
        }

        public static string Proxy_AuthWindowHeader {
            get {
                return ResourceManager.GetString("Proxy_AuthWindowHeader", resourceCulture);
            }
        }

        public static string Proxy_AuthWindowTitle {
            get {
                return ResourceManager.GetString("Proxy_AuthWindowTitle", resourceCulture);
            }
        }

        public static string Proxy_Autodetect {
            get {
                return ResourceManager.GetString("Proxy_Autodetect", resourceCulture);
            }
        }

        public static string Proxy_DetectedProxyBubbleBody {
            get {
                return ResourceManager.GetString("Proxy_DetectedProxyBubbleBody", resourceCulture);
            }
        }

        public static string Proxy_DetectedProxyBubbleHeader {
            get {
                return ResourceManager.GetString("Proxy_DetectedProxyBubbleHeader", resourceCulture);
            }
        }

        public static string Proxy_InvalidCredentialsBubbleBody {
            get {
                return ResourceManager.GetString("Proxy_InvalidCredentialsBubbleBody", resourceCulture);
            }
        }

        public static string Proxy_InvalidSettingsBubbleBody {
            get {
                return ResourceManager.GetString("Proxy_InvalidSettingsBubbleBody", resourceCulture);
            }
        }

        public static string Proxy_InvalidSettingsBubbleHeader {
            get {
                return ResourceManager.GetString("Proxy_InvalidSettingsBubbleHeader", resourceCulture);
            }
        }

        public static string Proxy_Manual {
            get {
                return ResourceManager.GetString("Proxy_Manual", resourceCulture);
            }
        }

        public static string Proxy_None {
            get {
                return ResourceManager.GetString("Proxy_None", resourceCulture);
            }
        }

        public static string Proxy_NoProxy {
            get {
                return ResourceManager.GetString("Proxy_NoProxy", resourceCulture);
            }
        }

        public static string Proxy_PasswordEmptyState {
            get {
                return ResourceManager.GetString("Proxy_PasswordEmptyState", resourceCulture);
            }
        }

        public static string Proxy_RememberProxyCredentials {
            get {
                return ResourceManager.GetString("Proxy_RememberProxyCredentials", resourceCulture);
            }
        }

        public static string Proxy_Settings_Autodetecting {
            get {
                return ResourceManager.GetString("Proxy_Settings_Autodetecting", resourceCulture);
            }
        }

        public static string Proxy_Settings_Header {
            get {
                return ResourceManager.GetString("Proxy_Settings_Header", resourceCulture);
            }
        }

        public static string Proxy_Settings_PasswordRequiredCheckBox {
            get {
                return ResourceManager.GetString("Proxy_Settings_PasswordRequiredCheckBox", resourceCulture);
            }
        }

        public static string Proxy_Settings_Port {
            get {
                return ResourceManager.GetString("Proxy_Settings_Port", resourceCulture);
            }
        }

        public static string Proxy_Settings_Server {
            get {
                return ResourceManager.GetString("Proxy_Settings_Server", resourceCulture);
            }
        }

        public static string Proxy_Settings_SetProxy {
            get {
                return ResourceManager.GetString("Proxy_Settings_SetProxy", resourceCulture);
            }
        }

        public static string Proxy_Settings_SettingProxy {
            get {
                return ResourceManager.GetString("Proxy_Settings_SettingProxy", resourceCulture);
            }
        }

        public static string Proxy_Settings_Title {
            get {
                return ResourceManager.GetString("Proxy_Settings_Title", resourceCulture);
            }
        }

        public static string Proxy_Settings_Type {
            get {
                return ResourceManager.GetString("Proxy_Settings_Type", resourceCulture);
            }
        }

        public static string Proxy_UsernameEmptyState {
            get {
                return ResourceManager.GetString("Proxy_UsernameEmptyState", resourceCulture);
            }
        }

        public static string RecentGroup_MoreItems {
            get {
                return ResourceManager.GetString("RecentGroup_MoreItems", resourceCulture);
            }
        }

        public static string RecentGroup_MoreItemsMoreChanges {
            get {
                return ResourceManager.GetString("RecentGroup_MoreItemsMoreChanges", resourceCulture);
            }
        }

        public static string RecentGroup_MoreUnknown {
            get {
                return ResourceManager.GetString("RecentGroup_MoreUnknown", resourceCulture);
            }
        }

        public static string RecentItem_AndMore {
            get {
                return ResourceManager.GetString("RecentItem_AndMore", resourceCulture);
            }
        }

        public static string RecentItem_Copy {
            get {
                return ResourceManager.GetString("RecentItem_Copy", resourceCulture);
            }
        }

        public static string RecentItem_Copy_You {
            get {
                return ResourceManager.GetString("RecentItem_Copy_You", resourceCulture);
            }
        }

        public static string RecentItem_Create {
            get {
                return ResourceManager.GetString("RecentItem_Create", resourceCulture);
            }
        }

        public static string RecentItem_Create_You {
            get {
                return ResourceManager.GetString("RecentItem_Create_You", resourceCulture);
            }
        }

        public static string RecentItem_Delete {
            get {
                return ResourceManager.GetString("RecentItem_Delete", resourceCulture);
            }
        }

        public static string RecentItem_Delete_You {
            get {
                return ResourceManager.GetString("RecentItem_Delete_You", resourceCulture);
            }
        }

        public static string RecentItem_Edit {
            get {
                return ResourceManager.GetString("RecentItem_Edit", resourceCulture);
            }
        }

        public static string RecentItem_Edit_You {
            get {
                return ResourceManager.GetString("RecentItem_Edit_You", resourceCulture);
            }
        }

        public static string RecentItem_MoreItem {
            get {
                return ResourceManager.GetString("RecentItem_MoreItem", resourceCulture);
            }
        }

        public static string RecentItem_MoreUnknownItems {
            get {
                return ResourceManager.GetString("RecentItem_MoreUnknownItems", resourceCulture);
            }
        }

        public static string RecentItem_Move {
            get {
                return ResourceManager.GetString("RecentItem_Move", resourceCulture);
            }
        }

        public static string RecentItem_Move_You {
            get {
                return ResourceManager.GetString("RecentItem_Move_You", resourceCulture);
            }
        }

        public static string RecentItem_MoveToTrash {
            get {
                return ResourceManager.GetString("RecentItem_MoveToTrash", resourceCulture);
            }
        }

        public static string RecentItem_MoveToTrash_You {
            get {
                return ResourceManager.GetString("RecentItem_MoveToTrash_You", resourceCulture);
            }
        }
    }
}
