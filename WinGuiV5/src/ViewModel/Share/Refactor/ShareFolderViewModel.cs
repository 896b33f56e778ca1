/*
 * Maintains two member lists for one tresor folder: members of this path or a parent path, shown
 * through a sorted default collection view, and members of shared child subfolders. Core member
 * events are handled on the GUI thread by dropping the old view model with the same Id from both
 * lists and adding a freshly created one to the list it now belongs to. For datarooms, a command
 * fetches a deep link and opens it in the browser, and metrics are logged both when the view model
 * is constructed and when that link is opened. MembersComparator sets the display order of the
 * first list.
 */
namespace WinGuiV5.ViewModel.Share.Refactor
{
    using System;
    using System.Collections;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows.Data;
    using System.Windows.Input;
    using Zenlavo.AsyncApi.Messages;
    using Zenlavo.AsyncCore.ManagedWrapper;
    using WinGuiV5.Metrics.Engage;
    using WinGuiV5.Model.Commands;
    using WinGuiV5.Services;
    using WinGuiV5.Utilities;
    using WinGuiV5.Utilities.Observables;
    using WinGuiV5.ViewModel.Share.Refactor.Params;
    using WinGuiV5.Utilities.CollectionExtensions;
    using WinGuiV5.Utilities.AsyncApiExtensions;
    using WinGuiV5.Utilities.CSharpExtensions;


    public class ShareFolderViewModel : BaseShareViewModel
    {
        #region Fields

        private ICommand _openInEngageCommand;

        #endregion Fields

        #region Properties

        /// <summary>
        /// Holds members in arrival order; the ordering seen in the UI comes only from the
        /// collection view's CustomSort.
        /// </summary>
        public ObservableCollectionFast<MemberViewModel> MembersOfThisOrParentRelPath { get; } = new ObservableCollectionFast<MemberViewModel>();

        public virtual ICollectionView MembersOfThisOrParentRelPathCollectionView { get; }

        /// <summary>
        /// The same person can appear once per shared subfolder;
        /// CountMembersOfAnySharedChildSubFolder removes duplicates by Email, so one email in two
        /// subfolders counts once.
        /// </summary>
        public ObservableCollection<MemberViewModel> MembersOfAnySharedChildSubFolder { get; } = new ObservableCollection<MemberViewModel>();

        public ICommand OpenInEngageCommand
        {
            get { return this._openInEngageCommand; }
            set
            {
                if (object.Equals(this._openInEngageCommand, value))
                {
                    return;
                }

                this._openInEngageCommand = value;
                this.NotifyPropertyChanged("OpenInEngageCommand");
            }
        }

        /// <summary>
        /// Both the button text and the deep-link target switch on IsMemberListVisible.
        /// </summary>
        public string EngageShareText => this.IsMemberListVisible ? Properties.Resources.Members_Engage_Permission : Properties.Resources.Members_Engage_Invite;

        public bool HasPendingMembers => this.PendingMembersCount > 0;

        /// <summary>
        /// Counted by a full scan of the list on every read.
        /// </summary>
        public int PendingMembersCount => this.MembersOfThisOrParentRelPath.Count(x => x.IsPending);

        /// <summary>
        /// A single entry does not count as a visible member list; two or more do.
        /// </summary>
        public bool IsMemberListVisible => this.MembersOfThisOrParentRelPath.Count > 1;

        public bool HasAnySharedChildSubfolder => this.MembersOfAnySharedChildSubFolder.Count > 0;

        public int CountMembersOfAnySharedChildSubFolder => this.MembersOfAnySharedChildSubFolder.DistinctBy(member => member.Email).Count();

        public override string AccessibilityName => Properties.Resources.Accessibility_ShareFolderWindow_Name;

        #endregion Properties

        internal ShareFolderViewModel()
        {
        }

        public ShareFolderViewModel(
                        IShareHost host,
                        ICoreService coreService,
                        IFileRequestService fileRequestService,
                        WinGuiV5.Services.Share.ILiveLinkService liveLinkService,
                        IDialogService dialogService,
                        ViewModelFactory viewModelFactory,
                        ShareFolderParameter parameter)
                : base(host, coreService, fileRequestService, liveLinkService, dialogService, viewModelFactory, parameter.TresorId, parameter.RelPath)
        {
            // CustomSort is applied only when the default view is a ListCollectionView; any other
            // view type keeps insertion order. The comparator gets the folder path so it can rank
            // parent-path members.
            this.MembersOfThisOrParentRelPathCollectionView = CollectionViewSource.GetDefaultView(this.MembersOfThisOrParentRelPath).Also(a =>
            {
                if (!(a is ListCollectionView view))
                {
                    return;
                }

                view.CustomSort = new MembersComparator(parameter.RelPath);
            });

            // Does nothing for non-dataroom tresors. The deep link targets Automation when the
            // member list is visible and MemberSheet otherwise. Any exception is logged and
            // swallowed; since the metric is logged after navigation, a failed request logs no
            // metric.
            this.OpenInEngageCommand = new AsyncDelegateCommand(async args =>
                {
                    if (!this.TresorState.IsDataRoom)
                    {
                        return;
                    }

                    try
                    {
                        CommonUtils.NavigateToWebsite((await this._coreService.Core.CreateDataRoomDeepLinkAsync(
                                                               parameter.TresorId,
                                                               this.IsMemberListVisible ? CreateDataRoomDeepLink.Types.DeepLinkTarget.Automation : CreateDataRoomDeepLink.Types.DeepLinkTarget.MemberSheet,
                                                               parameter.RelPath,
                                                               default)
                                                      ).Result.Url_,
                                                      UTMsource.App);
                        new EngageMetrics.Types.CloudBrowser_OpenEngageMembersModalInWeb
                                    {
                                        Variant = this.IsMemberListVisible ? WinGuiV5.Metrics.Engage.EngageMetrics.Types.Variant.Members : EngageMetrics.Types.Variant.Invite,
                                        ContainerId = this.TresorState.ContainerId
                                    }
                                   .Log();
                    }
                    catch (Exception e)
                    {
                        await App.Current.Logger.LogErrorAsync(
                                "failed to get Dataroom deeplink",
                                e);
                    }
                }, null);

            // Logged once, at construction and only for datarooms, using the variant from the
            // member count at that moment.
            if (this.TresorState.IsDataRoom)
            {
                new EngageMetrics.Types.CloudBrowser_EngageMembersModal
                            {
                                ContainerId = this.TresorState.ContainerId,
                                Variant = this.IsMemberListVisible ? WinGuiV5.Metrics.Engage.EngageMetrics.Types.Variant.Members : EngageMetrics.Types.Variant.Invite
                            }
                           .Log();
            }
        }

        #region Actions

        /// <summary>
        /// The member is replaced rather than updated in place: the old view model with the same Id
        /// is removed from both lists, then a new one is added to at most one list, with this or a
        /// parent path taking precedence over a child folder. For example, a member moved from a
        /// child folder into this folder leaves the child list and joins the main list, while a
        /// member that matches neither is simply dropped.
        /// </summary>
        protected override void CoreOnTresorMemberStateEvent(ProtoWrapper<TresorMemberState> memberNew)
        {
            DispatcherExtensions.RunOnGuiSafe(() =>
            {
                var memberCurrentFolder = this.MembersOfThisOrParentRelPath.FirstOrDefault(
                        memberCurrent => memberCurrent.MemberId == memberNew.Id);
                var memberCurrentChildFolder = this.MembersOfAnySharedChildSubFolder.FirstOrDefault(
                        memberCurrent => memberCurrent.MemberId == memberNew.Id);

                #region Check belongs

                var belongsToCurrentFolder = this.IsBelongToThisRelPathOrParentRelPath(memberNew);
                var belongsToChildFolder = this.IsBelongToChildRelPath(memberNew);

                #endregion Check belongs

                #region Handle lists

                this.MembersOfAnySharedChildSubFolder.Remove(memberCurrentChildFolder);
                this.MembersOfThisOrParentRelPath.Remove(memberCurrentFolder);

                if (belongsToCurrentFolder)
                {
                    this.MembersOfThisOrParentRelPath.Add(this.CreateTresorMemberViewModel(memberNew));
                }
                else if (belongsToChildFolder)
                {
                    this.MembersOfAnySharedChildSubFolder.Add(this.CreateTresorMemberViewModel(memberNew));
                }

                #endregion Handle lists
            });
        }

        /// <summary>
        /// Removes by Id from both lists on the GUI thread; an Id found in neither list leaves the
        /// lists unchanged.
        /// </summary>
        protected override void CoreOnTresorMemberRemovedEvent(ProtoWrapper<Empty> memberRemoved)
        {
            DispatcherExtensions.RunOnGuiSafe(() =>
            {
                var memberToRemove = this.MembersOfThisOrParentRelPath.FirstOrDefault(
                        member => member.MemberId == memberRemoved.Id);
                var memberToRemoveChildFolder = this.MembersOfAnySharedChildSubFolder.FirstOrDefault(
                        member => member.MemberId == memberRemoved.Id);

                this.MembersOfThisOrParentRelPath.Remove(memberToRemove);
                this.MembersOfAnySharedChildSubFolder.Remove(memberToRemoveChildFolder);
            });
        }

        #endregion Actions
    }

    /// <summary>
    /// Sorts members by these criteria, each applied only when the ones before it tie: the current
    /// user first, then owners, then members not inherited from a parent path, then invitation
    /// state, then members with a name, then the names themselves.
    /// </summary>
    public class MembersComparator : IComparer
    {
        public MembersComparator(string relPath)
        {
            this.RelPath = relPath;
        }

        private string RelPath { get; }

        /// <summary>
        /// Accepted sorts before InvitationSent, which sorts before InvitationExpired.
        /// </summary>
        private int StateToOrder(TresorMemberState.Types.State state)
        {
            switch (state)
            {
                case TresorMemberState.Types.State.Accepted:
                    return 1;

                case TresorMemberState.Types.State.InvitationSent:
                    return 2;

                case TresorMemberState.Types.State.InvitationExpired:
                    return 3;

                default:
                    // Any other state sorts after the known states.
                    return 4;
            }
        }

        public int Compare(MemberViewModel xMember, MemberViewModel yMember)
        {
            var userX = xMember.User;
            var userY = yMember.User;

            if (userX.IsMe != userY.IsMe)
            {
                // A negative result puts x first, so the current user always leads.
                return !userX.IsMe ? 1 : -1;
            }

            if (xMember.IsOwner != yMember.IsOwner)
            {
                return !xMember.IsOwner ? 1 : -1;
            }

            // parent member
            var listitemX = xMember.MemberState;
            var listitemY = yMember.MemberState;

            var xParent = listitemX.IsBelongToParentRelPathOf(this.RelPath, onlyUnknownParent: false);
            var yParent = listitemY.IsBelongToParentRelPathOf(this.RelPath, onlyUnknownParent: false);
            if (xParent != yParent)
            {
                // When x belongs to a parent path and y does not, yParent is false and the result
                // is 1, so inherited members sort after direct ones.
                return !yParent ? 1 : -1;
            }

            // state
            var x = this.StateToOrder(listitemX.State);
            var y = this.StateToOrder(listitemY.State);
            if (x != y)
            {
                // x and y already differ here, so this returns 1 exactly when x has the larger
                // order; for example Accepted (1) against InvitationExpired (3) gives -1.
                return x >= y ? 1 : -1;
            }

            // name

            var hasNameX = userX.HasName();
            var hasNameY = userY.HasName();
            if (hasNameX != hasNameY)
            {
                // Members without a name go after those that have one.
                return !hasNameX ? 1 : -1;
            }

            var nameX = userX.GetName();
            var nameY = userY.GetName();

            return nameX.CompareTo(nameY);
        }

        /// <summary>
        /// Entry point used by ListCollectionView; if either item is not a MemberViewModel the two
        /// compare as equal.
        /// </summary>
        public int Compare(object x, object y)
        {
            if (!(x is MemberViewModel xMember))
            {
                return 0;
            }

            if (!(y is MemberViewModel yMember))
            {
                return 0;
            }

            return this.Compare(xMember, yMember);
        }
    }
}
