/*
 * Builds a ShareFolderViewModel whose state is filled in the parameterless constructor with fixed
 * values. The overridden get-only properties are assigned directly, and the userspace, tresor and
 * link states are built inline. A list of members under one relative path is sorted, copied into
 * the base collection and exposed through a sorted collection view. One more member goes into the
 * child subfolder collection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Data;
using Zenlavo.AsyncApi.Messages;
using WinGuiV5.Utilities;

namespace WinGuiV5.ViewModel.Share.Refactor
{
    public class ShareFolderViewModelDesignTime : ShareFolderViewModel
    {
        /// <summary>
        /// Overridden as get-only auto-properties, so only this constructor can assign them.
        /// </summary>
        protected override string RelPath { get; }
        protected override LiveLinkState LiveLinkState { get; }
        protected override TresorState TresorState { get; }
        public override ICollectionView MembersOfThisOrParentRelPathCollectionView { get; }

        public ShareFolderViewModelDesignTime()
        {
            UserspaceState = new UserspaceState()
            {
                SubscriptionType = UserspaceState.Types.SubscriptionType.Standard,
                TresorSharingPolicy = UserspaceState.Types.SharingPolicy.Plan,
            };

            TresorState = new TresorState()
            {
                CanCreateDirectoryLiveLink = true,
                Name = "TresorName ########################################################",
                Permission = TresorMemberState.Types.Permission.Admin,
                SpecialTresorType = TresorState.Types.SpecialTresorType.Favorite,
            };

            LiveLinkState = new LiveLinkState()
            {
                Url = "https://almafa.link.com ########################################################",
                Creator = new User(){Email = "link@create.com ########################################################"},
                State = LiveLinkState.Types.State.Enabled
            };

            // One constant path feeds RelPath, both comparators and the third argument of every
            // member, so they all refer to the same folder.
            const string relPathContainer = "Folder/Subfolder";
            RelPath = relPathContainer;

            var membersComparator = new MembersComparator(relPathContainer);

            // Members differ in state (Accepted, Waiting, Invited), in the second path argument
            // (container path or empty string) and in whether names are empty, giving the
            // comparator mixed input.
            var members = new List<MemberViewModelDesignTime>
            {
                new MemberViewModelDesignTime(new User(){ Email = "alma@fa.com", FirstName = "Alma", IsMe = true, LastName = "Fa"}, relPathContainer, relPathContainer, TresorMemberState.Types.State.Accepted, ""),
                new MemberViewModelDesignTime(new User(){ Email = "parent@folder.com", FirstName = "Parent", IsMe = false, LastName = "Folder"}, "", relPathContainer, TresorMemberState.Types.State.Accepted, ""),
                new MemberViewModelDesignTime(new User(){ Email = "akarmiaval@afa.com", FirstName = "", IsMe = false, LastName = ""}, relPathContainer, relPathContainer, TresorMemberState.Types.State.Waiting, "expired@url.com"),
                new MemberViewModelDesignTime(new User(){ Email = "akarmiavalexpired2@afa.com", FirstName = "", IsMe = false, LastName = ""}, "", relPathContainer, TresorMemberState.Types.State.Waiting, "expired2@url.com"),
                new MemberViewModelDesignTime(new User(){ Email = "barack@fa.com ############################################", FirstName = "", IsMe = false, LastName = ""}, relPathContainer, relPathContainer, TresorMemberState.Types.State.Invited, "invitationlink@url.com"),
                new MemberViewModelDesignTime(new User(){ Email = "korte@fa.com", FirstName = "Korte", IsMe = false, LastName = "Fa"}, relPathContainer, relPathContainer, TresorMemberState.Types.State.Accepted, ""),
                new MemberViewModelDesignTime(new User(){ Email = "c@fa.com", FirstName = "", IsMe = false, LastName = ""}, relPathContainer, relPathContainer, TresorMemberState.Types.State.Accepted, ""),
                new MemberViewModelDesignTime(new User(){ Email = "e@fa.com", FirstName = "E", IsMe = false, LastName = "E"}, relPathContainer, relPathContainer, TresorMemberState.Types.State.Accepted, ""),
                new MemberViewModelDesignTime(new User(){ Email = "d@fa.com", FirstName = "", IsMe = false, LastName = ""}, relPathContainer, relPathContainer, TresorMemberState.Types.State.Accepted, ""),
            };

            // Sorting before copying means the base collection already holds the comparator's
            // order, which the view shows if no CustomSort is set below.
            members.Sort(((x, y) => membersComparator.Compare(x, y)));

            MembersOfThisOrParentRelPath.AddRange(members);
            // The default view gets a fresh comparator for the same path as CustomSort when it is
            // a ListCollectionView, keeping members ordered inside the view.
            MembersOfThisOrParentRelPathCollectionView = CollectionViewSource.GetDefaultView(MembersOfThisOrParentRelPath)
                .Also((a) =>
                {
                    var cw = a as ListCollectionView;

                    // Other view types get no CustomSort and keep the collection's own order.
                    if (cw == null)
                    {
                        return;
                    }

                    cw.CustomSort = new MembersComparator(relPathContainer);
                });

            // Only one member goes into the child subfolder collection, with the same path
            // arguments as the accepted members above.
            MembersOfAnySharedChildSubFolder.Add(new MemberViewModelDesignTime(new User(){ Email = "aaa@fa.com", FirstName = "a", IsMe = false, LastName = "a"}, relPathContainer, relPathContainer, TresorMemberState.Types.State.Accepted, ""));
        }
    }
}
