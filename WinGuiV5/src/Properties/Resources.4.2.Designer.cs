namespace WinGuiV5.Properties {
    public partial class Resources {

        public static string Invitation_BalloonHeader {
            get {
                return ResourceManager.GetString("Invitation_BalloonHeader", resourceCulture);
            }
        }

        public static string Invitation_CannotAcceptOrDecline {
            get {
                return ResourceManager.GetString("Invitation_CannotAcceptOrDecline", resourceCulture);
            }
        }

        public static string Invitation_DeclineConfirm {
            get {
                return ResourceManager.GetString("Invitation_DeclineConfirm", resourceCulture);
            }
        }

        public static string Invitation_DeclineConfirmButton {
            get {
                return ResourceManager.GetString("Invitation_DeclineConfirmButton", resourceCulture);
            }
        }

        public static string Invitation_DeclineConfirmCancel {
            get {
                return ResourceManager.GetString("Invitation_DeclineConfirmCancel", resourceCulture);
            }
        }

        public static string Invitation_DeclineFailed {
            get {
                return ResourceManager.GetString("Invitation_DeclineFailed", resourceCulture);
            }
        }

        public static string Invitation_EditorDescription {
            get {
                return ResourceManager.GetString("Invitation_EditorDescription", resourceCulture);
            }
        }

        public static string Invitation_EmailFieldEmptyState {
            get {
                return ResourceManager.GetString("Invitation_EmailFieldEmptyState", resourceCulture);
            }
        }

        public static string Invitation_EmailText {
            get {
                return ResourceManager.GetString("Invitation_EmailText", resourceCulture);
            }
        }

        public static string Invitation_EmptyInviteField {
            get {
                return ResourceManager.GetString("Invitation_EmptyInviteField", resourceCulture);
            }
        }

        public static string Invitation_FailedToInviteSomeUsers {
            get {
                return ResourceManager.GetString("Invitation_FailedToInviteSomeUsers", resourceCulture);
            }
        }

        public static string Invitation_Header {
            get {
                return ResourceManager.GetString("Invitation_Header", resourceCulture);
            }
        }

        public static string Invitation_InviteLink {
            get {
                return ResourceManager.GetString("Invitation_InviteLink", resourceCulture);
            }
        }

        public static string Invitation_Inviting {
            get {
                return ResourceManager.GetString("Invitation_Inviting", resourceCulture);
            }
        }

        public static string Invitation_ManagerDescription {
            get {
                return ResourceManager.GetString("Invitation_ManagerDescription", resourceCulture);
            }
        }

        public static string Invitation_OwnerDescription {
            get {
                return ResourceManager.GetString("Invitation_OwnerDescription", resourceCulture);
            }
        }

        public static string Invitation_Recipients {
            get {
                return ResourceManager.GetString("Invitation_Recipients", resourceCulture);
            }
        }

        public static string Invitation_Remove {
            get {
                return ResourceManager.GetString("Invitation_Remove", resourceCulture);
            }
        }

        public static string Invitation_SendOkay {
            get {
                return ResourceManager.GetString("Invitation_SendOkay", resourceCulture);
            }
        }

        public static string Invitation_Title {
            get {
                return ResourceManager.GetString("Invitation_Title", resourceCulture);
            }
        }

        public static string Invitation_ViewerDescription {
            get {
                return ResourceManager.GetString("Invitation_ViewerDescription", resourceCulture);
            }
        }

        public static string InvitationLink_Cancel {
            get {
                return ResourceManager.GetString("InvitationLink_Cancel", resourceCulture);
            }
        }

        public static string InvitationLink_CloseText {
            get {
                return ResourceManager.GetString("InvitationLink_CloseText", resourceCulture);
            }
        }

        public static string InvitationLink_Copied {
            get {
                return ResourceManager.GetString("InvitationLink_Copied", resourceCulture);
            }
        }

        public static string InvitationLink_Creating {
            get {
                return ResourceManager.GetString("InvitationLink_Creating", resourceCulture);
            }
        }

        public static string InvitationLink_Creation {
            get {
                return ResourceManager.GetString("InvitationLink_Creation", resourceCulture);
            }
        }

        public static string InvitationLink_DomainEmptyState {
            get {
                return ResourceManager.GetString("InvitationLink_DomainEmptyState", resourceCulture);
            }
        }

        public static string InvitationLink_DomainInvalid {
            get {
                return ResourceManager.GetString("InvitationLink_DomainInvalid", resourceCulture);
            }
        }

        public static string InvitationLink_DomainInvalidBody {
            get {
                return ResourceManager.GetString("InvitationLink_DomainInvalidBody", resourceCulture);
            }
        }

        public static string InvitationLink_DomainRestrictionWhenCreating {
            get {
                return ResourceManager.GetString("InvitationLink_DomainRestrictionWhenCreating", resourceCulture);
            }
        }

        public static string InvitationLink_Done {
            get {
                return ResourceManager.GetString("InvitationLink_Done", resourceCulture);
            }
        }

        public static string InvitationLink_Editor {
            get {
                return ResourceManager.GetString("InvitationLink_Editor", resourceCulture);
            }
        }

        public static string InvitationLink_EmailPlaceholder {
            get {
                return ResourceManager.GetString("InvitationLink_EmailPlaceholder", resourceCulture);
            }
        }

        public static string InvitationLink_EmailSubject {
            get {
                return ResourceManager.GetString("InvitationLink_EmailSubject", resourceCulture);
            }
        }

        public static string InvitationLink_Expired {
            get {
                return ResourceManager.GetString("InvitationLink_Expired", resourceCulture);
            }
        }

        public static string InvitationLink_ExtraOptions1 {
            get {
                return ResourceManager.GetString("InvitationLink_ExtraOptions1", resourceCulture);
            }
        }

        public static string InvitationLink_ExtraOptions2 {
            get {
                return ResourceManager.GetString("InvitationLink_ExtraOptions2", resourceCulture);
            }
        }

        public static string InvitationLink_FailedToCreate {
            get {
                return ResourceManager.GetString("InvitationLink_FailedToCreate", resourceCulture);
            }
        }

        public static string InvitationLink_FailedToModify {
            get {
                return ResourceManager.GetString("InvitationLink_FailedToModify", resourceCulture);
            }
        }

        public static string InvitationLink_Generating {
            get {
                return ResourceManager.GetString("InvitationLink_Generating", resourceCulture);
            }
        }

        public static string InvitationLink_Header {
            get {
                return ResourceManager.GetString("InvitationLink_Header", resourceCulture);
            }
        }

        public static string InvitationLink_InvitationDomain {
            get {
                return ResourceManager.GetString("InvitationLink_InvitationDomain", resourceCulture);
            }
        }

        public static string InvitationLink_InvitationType {
            get {
                return ResourceManager.GetString("InvitationLink_InvitationType", resourceCulture);
            }
        }

        public static string InvitationLink_InvitedUserCount {
            get {
                return ResourceManager.GetString("InvitationLink_InvitedUserCount", resourceCulture);
            }
        }

        public static string InvitationLink_InvitedUsersPreText {
            get {
                return ResourceManager.GetString("InvitationLink_InvitedUsersPreText", resourceCulture);
            }
        }

        public static string InvitationLink_LinkCopied {
            get {
                return ResourceManager.GetString("InvitationLink_LinkCopied", resourceCulture);
            }
        }

        public static string InvitationLink_LinkCreationFailed {
            get {
                return ResourceManager.GetString("InvitationLink_LinkCreationFailed", resourceCulture);
            }
        }

        public static string InvitationLink_LinkDomain {
            get {
                return ResourceManager.GetString("InvitationLink_LinkDomain", resourceCulture);
            }
        }

        public static string InvitationLink_LinkExpired {
            get {
                return ResourceManager.GetString("InvitationLink_LinkExpired", resourceCulture);
            }
        }

        public static string InvitationLink_LinkExpires {
            get {
                return ResourceManager.GetString("InvitationLink_LinkExpires", resourceCulture);
            }
        }

        public static string InvitationLink_LinkIsRemoved {
            get {
                return ResourceManager.GetString("InvitationLink_LinkIsRemoved", resourceCulture);
            }
        }

        public static string InvitationLink_LinkPrefix {
            get {
                return ResourceManager.GetString("InvitationLink_LinkPrefix", resourceCulture);
            }
        }

        public static string InvitationLink_LinkPreText {
            get {
                return ResourceManager.GetString("InvitationLink_LinkPreText", resourceCulture);
            }
        }

        public static string InvitationLink_LinkRevoked {
            get {
                return ResourceManager.GetString("InvitationLink_LinkRevoked", resourceCulture);
            }
        }

        public static string InvitationLink_LinkUnavailable {
            get {
                return ResourceManager.GetString("InvitationLink_LinkUnavailable", resourceCulture);
            }
        }

        public static string InvitationLink_LinkUrl {
            get {
                return ResourceManager.GetString("InvitationLink_LinkUrl", resourceCulture);
            }
        }

        public static string InvitationLink_LinkUserCount {
            get {
                return ResourceManager.GetString("InvitationLink_LinkUserCount", resourceCulture);
            }
        }

        public static string InvitationLink_Manager {
            get {
                return ResourceManager.GetString("InvitationLink_Manager", resourceCulture);
            }
        }

        public static string InvitationLink_ModifyHeader {
            get {
                return ResourceManager.GetString("InvitationLink_ModifyHeader", resourceCulture);
            }
        }

        public static string InvitationLink_Modifying {
            get {
                return ResourceManager.GetString("InvitationLink_Modifying", resourceCulture);
            }
        }

        public static string InvitationLink_NotSupported {
            get {
                return ResourceManager.GetString("InvitationLink_NotSupported", resourceCulture);
            }
        }

        public static string InvitationLink_OkayText {
            get {
                return ResourceManager.GetString("InvitationLink_OkayText", resourceCulture);
            }
        }

        public static string InvitationLink_PermissionHeader {
            get {
                return ResourceManager.GetString("InvitationLink_PermissionHeader", resourceCulture);
            }
        }

        public static string InvitationLink_Reader {
            get {
                return ResourceManager.GetString("InvitationLink_Reader", resourceCulture);
            }
        }

        public static string InvitationLink_RemoveConfirm {
            get {
                return ResourceManager.GetString("InvitationLink_RemoveConfirm", resourceCulture);
            }
        }

        public static string InvitationLink_RevokeConfirm {
            get {
                return ResourceManager.GetString("InvitationLink_RevokeConfirm", resourceCulture);
            }
        }

        public static string InvitationLink_RevokeFailed {
            get {
                return ResourceManager.GetString("InvitationLink_RevokeFailed", resourceCulture);
            }
        }

        public static string InvitationLink_SendEmailSubject {
            get {
                return ResourceManager.GetString("InvitationLink_SendEmailSubject", resourceCulture);
            }
        }

        public static string InvitationLink_UserCount {
            get {
                return ResourceManager.GetString("InvitationLink_UserCount", resourceCulture);
            }
        }

        public static string InvitationNotification_AlreadyDeclined {
            get {
                return ResourceManager.GetString("InvitationNotification_AlreadyDeclined", resourceCulture);
            }
        }

        public static string InvitationNotification_AlreadyMember {
            get {
                return ResourceManager.GetString("InvitationNotification_AlreadyMember", resourceCulture);
            }
        }

        public static string InvitationNotification_Expired {
            get {
                return ResourceManager.GetString("InvitationNotification_Expired", resourceCulture);
            }
        }

        public static string InvitationNotification_ExpiredReqNew {
            get {
                return ResourceManager.GetString("InvitationNotification_ExpiredReqNew", resourceCulture);
            }
        }

        public static string InvitationNotification_InitLeft {
            get {
                return ResourceManager.GetString("InvitationNotification_InitLeft", resourceCulture);
            }
        }

        public static string InvitationNotification_InvAlreadyMember {
            get {
                return ResourceManager.GetString("InvitationNotification_InvAlreadyMember", resourceCulture);
            }
        }

        public static string InvitationNotification_InvDeclined {
            get {
                return ResourceManager.GetString("InvitationNotification_InvDeclined", resourceCulture);
            }
        }

        public static string InvitationNotification_InvDeleted {
            get {
                return ResourceManager.GetString("InvitationNotification_InvDeleted", resourceCulture);
            }
        }

        public static string InvitationNotification_InvitDecl {
            get {
                return ResourceManager.GetString("InvitationNotification_InvitDecl", resourceCulture);
            }
        }

        public static string InvitationNotification_InvitDelet {
            get {
                return ResourceManager.GetString("InvitationNotification_InvitDelet", resourceCulture);
            }
        }

        public static string InvitationNotification_InvPermission {
            get {
                return ResourceManager.GetString("InvitationNotification_InvPermission", resourceCulture);
            }
        }

        public static string InvitationNotification_Unknown {
            get {
                return ResourceManager.GetString("InvitationNotification_Unknown", resourceCulture);
            }
        }

        public static string InvitationTresor_Expired {
            get {
                return ResourceManager.GetString("InvitationTresor_Expired", resourceCulture);
            }
        }

        public static string InvitationTresor_Revoked {
            get {
                return ResourceManager.GetString("InvitationTresor_Revoked", resourceCulture);
            }
        }

        public static string InviteMember_HelpTooltip {
            get {
                return ResourceManager.GetString("InviteMember_HelpTooltip", resourceCulture);
            }
        }

        public static string InviteMembers_NotAdded {
            get {
                return ResourceManager.GetString("InviteMembers_NotAdded", resourceCulture);
            }
        }

        public static string Language_ChangeDetected {
            get {
                return ResourceManager.GetString("Language_ChangeDetected", resourceCulture);
            }
        }

        public static string Language_ChangeDetectedApply {
            get {
                return ResourceManager.GetString("Language_ChangeDetectedApply", resourceCulture);
            }
        }

        public static string Link_EmptyStateDescription {
            get {
                return ResourceManager.GetString("Link_EmptyStateDescription", resourceCulture);
            }
        }

        public static string Link_EmptyStateHeader {
            get {
                return ResourceManager.GetString("Link_EmptyStateHeader", resourceCulture);
            }
        }

        public static string Link_FailedToRemoveExpired {
            get {
                return ResourceManager.GetString("Link_FailedToRemoveExpired", resourceCulture);
            }
        }

        public static string Link_PassworProtectedTooltip {
            get {
                return ResourceManager.GetString("Link_PassworProtectedTooltip", resourceCulture);
            }
        }

        public static string LinkCopyFailed_Description {
            get {
                return ResourceManager.GetString("LinkCopyFailed_Description", resourceCulture);
            }
        }

        public static string LinkCopyFailed_Header {
            get {
                return ResourceManager.GetString("LinkCopyFailed_Header", resourceCulture);
            }
        }

        public static string Links_CreatedHeader {
            get {
                return ResourceManager.GetString("Links_CreatedHeader", resourceCulture);
            }
        }

        public static string Links_DownloadsHeader {
            get {
                return ResourceManager.GetString("Links_DownloadsHeader", resourceCulture);
            }
        }

        public static string Links_EmptyStateButton {
            get {
                return ResourceManager.GetString("Links_EmptyStateButton", resourceCulture);
            }
        }

        public static string Links_ExpiredDescription {
            get {
                return ResourceManager.GetString("Links_ExpiredDescription", resourceCulture);
            }
        }

        public static string Links_ExpiryHeader {
            get {
                return ResourceManager.GetString("Links_ExpiryHeader", resourceCulture);
            }
        }

        public static string Links_FileHeader {
            get {
                return ResourceManager.GetString("Links_FileHeader", resourceCulture);
            }
        }

        public static string Links_GlobalInfoPart1 {
            get {
                return ResourceManager.GetString("Links_GlobalInfoPart1", resourceCulture);
            }
        }

        public static string Links_GlobalInfoPart2 {
            get {
                return ResourceManager.GetString("Links_GlobalInfoPart2", resourceCulture);
            }
        }

        public static string Links_LinkHeader {
            get {
                return ResourceManager.GetString("Links_LinkHeader", resourceCulture);
            }
        }

        public static string Links_NameHeader {
            get {
                return ResourceManager.GetString("Links_NameHeader", resourceCulture);
            }
        }

        public static string Links_OpenCountUnknown {
            get {
                return ResourceManager.GetString("Links_OpenCountUnknown", resourceCulture);
            }
        }

        public static string Links_OpenedHeader {
            get {
                return ResourceManager.GetString("Links_OpenedHeader", resourceCulture);
            }
        }

        public static string Links_RemoveAllExpired {
            get {
                return ResourceManager.GetString("Links_RemoveAllExpired", resourceCulture);
            }
        }

        public static string Links_RemoveAllExpired_Visible {
            get {
                return ResourceManager.GetString("Links_RemoveAllExpired_Visible", resourceCulture);
            }
        }

        public static string Links_TabHeader {
            get {
                return ResourceManager.GetString("Links_TabHeader", resourceCulture);
            }
        }

        public static string LinkViewModel_ExpirationDateText_Unlimited {
            get {
                return ResourceManager.GetString("LinkViewModel_ExpirationDateText_Unlimited", resourceCulture);
            }
        }

        public static string LiveLink_EmptyPasswordModification {
            get {
                return ResourceManager.GetString("LiveLink_EmptyPasswordModification", resourceCulture);
            }
        }

        public static string LL_AccessLogsCheckBox {
            get {
                return ResourceManager.GetString("LL_AccessLogsCheckBox", resourceCulture);
            }
        }

        public static string LL_AccessLogsTooltipDescription {
            get {
                return ResourceManager.GetString("LL_AccessLogsTooltipDescription", resourceCulture);
            }
        }

        public static string LL_ActivateButton {
            get {
                return ResourceManager.GetString("LL_ActivateButton", resourceCulture);
            }
        }

        public static string LL_ActivateLinkTooltip {
            get {
                return ResourceManager.GetString("LL_ActivateLinkTooltip", resourceCulture);
            }
        }

        public static string LL_ActiveHeader {
            get {
                return ResourceManager.GetString("LL_ActiveHeader", resourceCulture);
            }
        }

        public static string LL_CannotCreateTresorLinksPermission {
            get {
                return ResourceManager.GetString("LL_CannotCreateTresorLinksPermission", resourceCulture);
            }
        }

        public static string LL_CannotCreateTresorLinksSubscription {
            get {
                return ResourceManager.GetString("LL_CannotCreateTresorLinksSubscription", resourceCulture);
            }
        }

        public static string LL_CreatedbyHeader {
            get {
                return ResourceManager.GetString("LL_CreatedbyHeader", resourceCulture);
            }
        }

        public static string LL_CreateFileLinkHeader {
            get {
                return ResourceManager.GetString("LL_CreateFileLinkHeader", resourceCulture);
            }
        }

        public static string LL_CreateFileLinkHeader_Activating {
            get {
                return ResourceManager.GetString("LL_CreateFileLinkHeader_Activating", resourceCulture);
            }
        }

        public static string LL_CreateFileLinkNoPermission {
            get {
                return ResourceManager.GetString("LL_CreateFileLinkNoPermission", resourceCulture);
            }
        }

        public static string LL_CreateFolderLinkHeader {
            get {
                return ResourceManager.GetString("LL_CreateFolderLinkHeader", resourceCulture);
            }
        }

        public static string LL_CreateFolderLinkHeader_Activating {
            get {
                return ResourceManager.GetString("LL_CreateFolderLinkHeader_Activating", resourceCulture);
            }
        }

        public static string LL_CreateFolderLinkNoPermission {
            get {
                return ResourceManager.GetString("LL_CreateFolderLinkNoPermission", resourceCulture);
            }
        }

        public static string LL_CreateHeader {
            get {
                return ResourceManager.GetString("LL_CreateHeader", resourceCulture);
            }
        }

        public static string LL_CreateLinkUnhandledError {
            get {
                return ResourceManager.GetString("LL_CreateLinkUnhandledError", resourceCulture);
            }
        }

        public static string LL_CreateLinkWithViewerPermission {
            get {
                return ResourceManager.GetString("LL_CreateLinkWithViewerPermission", resourceCulture);
            }
        }

        public static string LL_CreateTresorLinkHeader {
            get {
                return ResourceManager.GetString("LL_CreateTresorLinkHeader", resourceCulture);
            }
        }

        public static string LL_CreateTresorLinkHeader_Activating {
            get {
                return ResourceManager.GetString("LL_CreateTresorLinkHeader_Activating", resourceCulture);
            }
        }

        public static string LL_CreatorOnShareScreen {
            get {
                return ResourceManager.GetString("LL_CreatorOnShareScreen", resourceCulture);
            }
        }

        public static string LL_DisabledByPolicy {
            get {
                return ResourceManager.GetString("LL_DisabledByPolicy", resourceCulture);
            }
        }

        public static string LL_DownloadCountLimitReached_Business {
            get {
                return ResourceManager.GetString("LL_DownloadCountLimitReached_Business", resourceCulture);
            }
        }

        public static string LL_DownloadLimitOff {
            get {
                return ResourceManager.GetString("LL_DownloadLimitOff", resourceCulture);
            }
        }

        public static string LL_DownloadsForUnlimited {
            get {
                return ResourceManager.GetString("LL_DownloadsForUnlimited", resourceCulture);
            }
        }

        public static string LL_DrmFoldersForbidden {
            get {
                return ResourceManager.GetString("LL_DrmFoldersForbidden", resourceCulture);
            }
        }

        public static string LL_DrmProtectedFilesForbidden {
            get {
                return ResourceManager.GetString("LL_DrmProtectedFilesForbidden", resourceCulture);
            }
        }

        public static string LL_DrmTresorsForbidden {
            get {
                return ResourceManager.GetString("LL_DrmTresorsForbidden", resourceCulture);
            }
        }

        public static string LL_EditConfirm {
            get {
                return ResourceManager.GetString("LL_EditConfirm", resourceCulture);
            }
        }

        public static string LL_EditHeader {
            get {
                return ResourceManager.GetString("LL_EditHeader", resourceCulture);
            }
        }

        public static string LL_EditLink {
            get {
                return ResourceManager.GetString("LL_EditLink", resourceCulture);
            }
        }

        public static string LL_EditLinkFailedHeader {
            get {
                return ResourceManager.GetString("LL_EditLinkFailedHeader", resourceCulture);
            }
        }

        public static string LL_EditLinkNoPermission {
            get {
                return ResourceManager.GetString("LL_EditLinkNoPermission", resourceCulture);
            }
        }

        public static string LL_EditLinkPlanError {
            get {
                return ResourceManager.GetString("LL_EditLinkPlanError", resourceCulture);
            }
        }

        public static string LL_EditLinkPlanForbidden {
            get {
                return ResourceManager.GetString("LL_EditLinkPlanForbidden", resourceCulture);
            }
        }

        public static string LL_EditLinkWarningOthers {
            get {
                return ResourceManager.GetString("LL_EditLinkWarningOthers", resourceCulture);
            }
        }

        public static string LL_EditLiveLinkButton {
            get {
                return ResourceManager.GetString("LL_EditLiveLinkButton", resourceCulture);
            }
        }

        public static string LL_EditPasswordEmptyState {
            get {
                return ResourceManager.GetString("LL_EditPasswordEmptyState", resourceCulture);
            }
        }

        public static string LL_ExpirationOff {
            get {
                return ResourceManager.GetString("LL_ExpirationOff", resourceCulture);
            }
        }

        public static string LL_ExpireDaysReaced_Business {
            get {
                return ResourceManager.GetString("LL_ExpireDaysReaced_Business", resourceCulture);
            }
        }

        public static string LL_ExpiredHeader {
            get {
                return ResourceManager.GetString("LL_ExpiredHeader", resourceCulture);
            }
        }

        public static string LL_ExpiresDays {
            get {
                return ResourceManager.GetString("LL_ExpiresDays", resourceCulture);
            }
        }

        public static string LL_ExplainLiveLinks_Part2_File {
            get {
                return ResourceManager.GetString("LL_ExplainLiveLinks_Part2_File", resourceCulture);
            }
        }

        public static string LL_ExplainLiveLinks_Part2_Folder {
            get {
                return ResourceManager.GetString("LL_ExplainLiveLinks_Part2_Folder", resourceCulture);
            }
        }

        public static string LL_FailedToActivateDescription {
            get {
                return ResourceManager.GetString("LL_FailedToActivateDescription", resourceCulture);
            }
        }

        public static string LL_FailedToActivateHeader {
            get {
                return ResourceManager.GetString("LL_FailedToActivateHeader", resourceCulture);
            }
        }

        public static string LL_FailedToPrepareLinkGeneral {
            get {
                return ResourceManager.GetString("LL_FailedToPrepareLinkGeneral", resourceCulture);
            }
        }

        public static string LL_FailedToRevoke {
            get {
                return ResourceManager.GetString("LL_FailedToRevoke", resourceCulture);
            }
        }

        public static string LL_FileLinkHeader {
            get {
                return ResourceManager.GetString("LL_FileLinkHeader", resourceCulture);
            }
        }

        public static string LL_FolderLinkHeader {
            get {
                return ResourceManager.GetString("LL_FolderLinkHeader", resourceCulture);
            }
        }

        public static string LL_GetLink {
            get {
                return ResourceManager.GetString("LL_GetLink", resourceCulture);
            }
        }

        public static string LL_LimitReached {
            get {
                return ResourceManager.GetString("LL_LimitReached", resourceCulture);
            }
        }

        public static string LL_LinkActivatedHeader {
            get {
                return ResourceManager.GetString("LL_LinkActivatedHeader", resourceCulture);
            }
        }

        public static string LL_LinkAlreadyExistsButCreating {
            get {
                return ResourceManager.GetString("LL_LinkAlreadyExistsButCreating", resourceCulture);
            }
        }

        public static string LL_LinkCopiedHeader {
            get {
                return ResourceManager.GetString("LL_LinkCopiedHeader", resourceCulture);
            }
        }

        public static string LL_LinkCreationForbiddenSubscription {
            get {
                return ResourceManager.GetString("LL_LinkCreationForbiddenSubscription", resourceCulture);
            }
        }

        public static string LL_LinkModifiedHeader {
            get {
                return ResourceManager.GetString("LL_LinkModifiedHeader", resourceCulture);
            }
        }

        public static string LL_LinkSeparator {
            get {
                return ResourceManager.GetString("LL_LinkSeparator", resourceCulture);
            }
        }

        public static string LL_LinksFilterToCheckShowAllUserLinks {
            get {
                return ResourceManager.GetString("LL_LinksFilterToCheckShowAllUserLinks", resourceCulture);
            }
        }

        public static string LL_LiveLinkClipboardCopyNotification {
            get {
                return ResourceManager.GetString("LL_LiveLinkClipboardCopyNotification", resourceCulture);
            }
        }

        public static string LL_Mail_Gmail {
            get {
                return ResourceManager.GetString("LL_Mail_Gmail", resourceCulture);
            }
        }

        public static string LL_Mail_Manual {
            get {
                return ResourceManager.GetString("LL_Mail_Manual", resourceCulture);
            }
        }

        public static string LL_Mail_Outlook {
            get {
                return ResourceManager.GetString("LL_Mail_Outlook", resourceCulture);
            }
        }

        public static string LL_Mail_OutlookWebApp {
            get {
                return ResourceManager.GetString("LL_Mail_OutlookWebApp", resourceCulture);
            }
        }

        public static string LL_Mail_Yahoo {
            get {
                return ResourceManager.GetString("LL_Mail_Yahoo", resourceCulture);
            }
        }

        public static string LL_MailBody_File {
            get {
                return ResourceManager.GetString("LL_MailBody_File", resourceCulture);
            }
        }

        public static string LL_MailBody_Folder {
            get {
                return ResourceManager.GetString("LL_MailBody_Folder", resourceCulture);
            }
        }

        public static string LL_MailBody_Tresor {
            get {
                return ResourceManager.GetString("LL_MailBody_Tresor", resourceCulture);
            }
        }

        public static string LL_MailSubject_File {
            get {
                return ResourceManager.GetString("LL_MailSubject_File", resourceCulture);
            }
        }

        public static string LL_MailSubject_Folder {
            get {
                return ResourceManager.GetString("LL_MailSubject_Folder", resourceCulture);
            }
        }

        public static string LL_MailSubject_Tresor {
            get {
                return ResourceManager.GetString("LL_MailSubject_Tresor", resourceCulture);
            }
        }

        public static string LL_ModifyLinkFailedDescription {
            get {
                return ResourceManager.GetString("LL_ModifyLinkFailedDescription", resourceCulture);
            }
        }

        public static string LL_ModifyLinkFailedHeader {
            get {
                return ResourceManager.GetString("LL_ModifyLinkFailedHeader", resourceCulture);
            }
        }

        public static string LL_ModifyLinkTooltip {
            get {
                return ResourceManager.GetString("LL_ModifyLinkTooltip", resourceCulture);
            }
        }

        public static string LL_ModifyWarnDescription {
            get {
                return ResourceManager.GetString("LL_ModifyWarnDescription", resourceCulture);
            }
        }

        public static string LL_ModifyWarnTitle {
            get {
                return ResourceManager.GetString("LL_ModifyWarnTitle", resourceCulture);
            }
        }

        public static string LL_NoLinkShareDetails {
            get {
                return ResourceManager.GetString("LL_NoLinkShareDetails", resourceCulture);
            }
        }

        public static string LL_NopermissionToCreateLink {
            get {
                return ResourceManager.GetString("LL_NopermissionToCreateLink", resourceCulture);
            }
        }

        public static string LL_NoPerrmissionToEdit {
            get {
                return ResourceManager.GetString("LL_NoPerrmissionToEdit", resourceCulture);
            }
        }

        public static string LL_OldTresorInvitationLinkHeader {
            get {
                return ResourceManager.GetString("LL_OldTresorInvitationLinkHeader", resourceCulture);
            }
        }

        public static string LL_OpenCountReachedButNotExpired {
            get {
                return ResourceManager.GetString("LL_OpenCountReachedButNotExpired", resourceCulture);
            }
        }

        public static string LL_OpenLimit {
            get {
                return ResourceManager.GetString("LL_OpenLimit", resourceCulture);
            }
        }

        public static string LL_OpenLimitMinimumLimitReached {
            get {
                return ResourceManager.GetString("LL_OpenLimitMinimumLimitReached", resourceCulture);
            }
        }

        public static string LL_OpenLimitOff {
            get {
                return ResourceManager.GetString("LL_OpenLimitOff", resourceCulture);
            }
        }

        public static string LL_PasswordEmptyState {
            get {
                return ResourceManager.GetString("LL_PasswordEmptyState", resourceCulture);
            }
        }

        public static string LL_PasswordEmptyStateWithError {
            get {
                return ResourceManager.GetString("LL_PasswordEmptyStateWithError", resourceCulture);
            }
        }

        public static string LL_PasswordOff {
            get {
                return ResourceManager.GetString("LL_PasswordOff", resourceCulture);
            }
        }

        public static string LL_Revoke_Header {
            get {
                return ResourceManager.GetString("LL_Revoke_Header", resourceCulture);
            }
        }

        public static string LL_RevokeLink {
            get {
                return ResourceManager.GetString("LL_RevokeLink", resourceCulture);
            }
        }

        public static string LL_RevokeLinkConfirm {
            get {
                return ResourceManager.GetString("LL_RevokeLinkConfirm", resourceCulture);
            }
        }

        public static string LL_RevokeWarningForOtherUsers {
            get {
                return ResourceManager.GetString("LL_RevokeWarningForOtherUsers", resourceCulture);
            }
        }

        public static string LL_SelectedLiveLinkCreatorOrModifier {
            get {
                return ResourceManager.GetString("LL_SelectedLiveLinkCreatorOrModifier", resourceCulture);
            }
        }

        public static string LL_SendInEmailButton {
            get {
                return ResourceManager.GetString("LL_SendInEmailButton", resourceCulture);
            }
        }

        public static string LL_SendInEmailHeader {
            get {
                return ResourceManager.GetString("LL_SendInEmailHeader", resourceCulture);
            }
        }

        public static string LL_ShareExistingLinkExpiration {
            get {
                return ResourceManager.GetString("LL_ShareExistingLinkExpiration", resourceCulture);
            }
        }
    }
}
