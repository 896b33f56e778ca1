/*
 * Plain data classes passed as navigation parameters to view models. They carry settings for
 * business invitations, password changes, link and lock confirmations, connecting a tresor, and
 * creating or editing live links. The live link create and edit parameters share
 * CreateLiveLinksViewModelParameters, which carries the user's role. Only a few properties have
 * non-default initial values, noted where they occur.
 */
using System.Collections.Generic;
using Zenlavo.AsyncApi.Messages;
using WinGuiV5.Model.Commands;
using WinGuiV5.View;
using WinGuiV5.ZenlavoModel;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Utilities;
using static Zenlavo.AsyncApi.Messages.TresorMemberState.Types;
using TAS_LiveLinkState = Zenlavo.AsyncApi.Messages.LiveLinkState;
using TAS_LiveLinkState_Types = Zenlavo.AsyncApi.Messages.LiveLinkState.Types;
using WinGuiV5.Services;
using WinGuiV5.Model;
using WinGuiV5.Services.Share;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight;
using System.Windows;
using WinGuiV5.Utilities.CollectionExtensions;
using WinGuiV5.Properties;

namespace WinGuiV5.ViewModel
{
    /// <summary>
    /// HasPublicKey is a separate settable flag; it is not derived from PublicKey, so callers must
    /// keep the two consistent.
    /// </summary>
    public class BusinessInvitationViewModelNavigationParameter
    {
        public User DomainInviter { get; set; }
        public string DomainName { get; set; }
        public string UrlToSeePols { get; set; }
        public string YourEmail { get; set; }
        public bool IsUpdate { get; set; }
        public string PublicKey { get; set; }
        public bool HasPublicKey { get; set; }
        public string AdminEmail { get; set; }
        public bool IsSsoRegistration { get; set; }
    }

    public class ChangePasswordViewModelNavigationParameter
    {
        public string Email { get; set; }
    }

    /// <summary>
    /// Holds text fragments and a target URL for a confirmation that shows a link. Each fragment is
    /// null unless set.
    /// </summary>
    public class ConfirmWithLinkViewModelNaviagationParameter
    {
        public string SecondLineBefore { get; set; }
        public string SecondLineAfter { get; set; }
        public string LinkText { get; set; }
        public string Url { get; set; }
        public string FirstAndHalfLine { get; set; }
    }

    public class ConfirmWithLockViewModelNavigationParameter
    {
        public string FileName { get; set; }
        /// <summary>
        /// Defaults to For20Min when the caller does not choose a lock type.
        /// </summary>
        public LockType LockType { get; set; } = LockType.For20Min;
        public bool IsOpen { get; set; }
        public bool IsFirst { get; set; }
        public bool IsIgnored { get; set; }
    }

    /// <summary>
    /// TresorNameEnabled starts true, while BrowseEnabled and PathLocked start false.
    /// SelectiveSyncRelPaths stays null unless assigned.
    /// </summary>
    public class ConnectTresorViewModelNavigationParameter
    {
        public TresorId ConnectingTresorId { get; set; }
        public string DefaultTresorFolderLocation { get; set; }
        public string TresorName { get; set; }
        public bool BrowseEnabled { get; set; }
        public bool PathLocked { get; set; }
        public bool TresorNameEnabled { get; set; } = true;
        public string SuggestedMountPath { get; set; }
        public List<string> SelectiveSyncRelPaths { get; set; }
        public bool IsFromAcceptedInvitation { get; set; }
        public string ParentPath { get; set; }
    }

    /// <summary>
    /// Whitelist stays null unless assigned, and OwnPermission takes the enum's default value when
    /// not set.
    /// </summary>
    public class CreateLiveLinksViewModelCreateParameters : CreateLiveLinksViewModelParameters
    {
        public bool IsDir { get; set; }
        public bool IsTresorLink { get; set; }
        public string TresorNameIfTresorLink { get; set; }
        public string FileName { get; set; }
        public TresorMemberState.Types.Permission OwnPermission { get; set; }
        public List<string> Whitelist { get; set; }
    }

    /// <summary>
    /// EditingLinkData wraps the state of the live link being edited. IsCreateFlow is a separate
    /// flag set by the caller.
    /// </summary>
    public class CreateLiveLinksViewModelEditParameters : CreateLiveLinksViewModelParameters
    {
        public string TresorNameIfTresorLink { get; set; }
        public TresorMemberState.Types.Permission OwnPermission { get; set; }
        public ProtoWrapper<TAS_LiveLinkState> EditingLinkData { get; set; }
        public bool IsCreateFlow { get; set; }
        public string FileName { get; set; }
    }

    /// <summary>
    /// Base for the live link create and edit parameters; YourRole starts as Roles.Unknown until
    /// the caller sets it.
    /// </summary>
    public class CreateLiveLinksViewModelParameters
    {
        public Roles YourRole { get; set; } = Roles.Unknown;
    }
}
