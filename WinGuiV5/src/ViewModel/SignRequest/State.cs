/*
 * Enumerates where a sign request flow was entered from, what started its creation, and the
 * screens and events it passes through. Each member carries a snake_case EnumMember string that
 * serializers honouring EnumMemberAttribute emit instead of the C# name. State also repeats that
 * string as a DescriptionAttribute.
 */
using System.ComponentModel;
using System.Runtime.Serialization;

namespace WinGuiV5.ViewModel.SignRequest
{
    /// <summary>
    /// NavigationBar is 0, so default(SourceNavigation) is NavigationBar, not Unknown.
    /// </summary>
    public enum SourceNavigation
    {
        [EnumMember(Value = "navigation_bar")]
        NavigationBar,
        [EnumMember(Value = "context_menu_cloudbrowser")]
        CloudbrowserContextMenu,
        [EnumMember(Value = "details_more_cloudbrowser")]
        CloudbrowserDetailsPanel,
        [EnumMember(Value = "badge_file")]
        BadgeFile,
        [EnumMember(Value = "link_path")]
        LinkPath,
        [EnumMember(Value = "coachmarks")]
        Coachmark,
        [EnumMember(Value = "whats_new")]
        WhatsNew,
        [EnumMember(Value = "sign_request")]
        SignRequest,
        [EnumMember(Value = "unknown")]
        Unknown
    }

    /// <summary>
    /// SourceCreate shares context_menu_cloudbrowser and details_more_cloudbrowser with
    /// SourceNavigation, so the string alone does not tell which enum a value came from.
    /// </summary>
    public enum SourceCreate
    {
        [EnumMember(Value = "signrequesttab_createbutton")]
        SignRequestTabCreateButton,
        [EnumMember(Value = "signrequesttab_emptyscreen")]
        SignRequestTabEmptyScreen,
        [EnumMember(Value = "context_menu_cloudbrowser")]
        CloudbrowserContextMenu,
        [EnumMember(Value = "details_more_cloudbrowser")]
        CloudbrowserDetailsPanel,
        [EnumMember(Value = "gamification_step")]
        GamificationStep,
        [EnumMember(Value = "gamification_banner")]
        GamificationBanner,
        [EnumMember(Value = "drag_and_drop")]
        DragAndDrop,
        [EnumMember(Value = "unknown")]
        Unknown
    }

    /// <summary>
    /// Values follow declaration order: InitSelector is 0, SignRequestSignNow is 9 and Unknown is
    /// 10, with the later event members at 11 to 14. Inserting a member before Unknown shifts every
    /// number after it.
    /// </summary>
    public enum State
    {
        [Description("init_selector")]
        [EnumMember(Value = "init_selector")]
        InitSelector,
        [Description("source_selector_fromcloud")]
        [EnumMember(Value = "source_selector_fromcloud")]
        SourceSelectorFromCloud,
        [Description("source_selector_fromlocal")]
        [EnumMember(Value = "source_selector_fromlocal")]
        SourceSelectorFromLocal,
        [Description("destination_selector")]
        [EnumMember(Value = "destination_selector")]
        DestinationSelector,
        [Description("signrequest_settings")]
        [EnumMember(Value = "signrequest_settings")]
        SignRequestSettings,
        [Description("signrequest_fieldsetup")]
        [EnumMember(Value = "signrequest_fieldsetup")]
        SignRequestFieldSetup,
        [Description("signrequest_nosignature_warning")]
        [EnumMember(Value = "signrequest_nosignature_warning")]
        SignRequestNoSignatureWarning,
        [Description("signrequest_summary")]
        [EnumMember(Value = "signrequest_summary")]
        SignRequestSummary,
        [Description("signrequest_copylink")]
        [EnumMember(Value = "signrequest_copylink")]
        SignRequestCopyLink,
        [Description("signrequest_signnow")]
        [EnumMember(Value = "signrequest_signnow")]
        SignRequestSignNow,
        [Description("unknown")]
        [EnumMember(Value = "unknown")]
        Unknown,
        [Description("signrequest_settings_signer_added")]
        [EnumMember(Value = "signrequest_settings_signer_added")]
        SignRequestSettingsSignerAdded,
        [Description("signrequest_fieldsetup_field_added")]
        [EnumMember(Value = "signrequest_fieldsetup_field_added")]
        SignRequestFieldSetupFieldAdded,
        /// <summary>
        /// The member name ends in SelectorUsed while its string reads signer_selector_used; a
        /// serializer writes the string.
        /// </summary>
        [Description("signrequest_fieldsetup_signer_selector_used")]
        [EnumMember(Value = "signrequest_fieldsetup_signer_selector_used")]
        SignRequestFieldSetupSelectorUsed,
        [Description("file_selector_cancelled")]
        [EnumMember(Value = "file_selector_cancelled")]
        FileSelectorCancelled,
    }
}
