/*
 * Lists the members of shared subfolders beneath a folder, grouped per subfolder and shown through
 * a view sorted by SubfoldersComparator. A member state event from the base class adds the member
 * to its subfolder, creating that subfolder entry on first sight, or updates an existing member in
 * place. A removal event drops the member everywhere, removes emptied subfolders and returns to
 * the folder's share view once no member remains. Both handlers make their changes through
 * RunOnGuiSafe.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Linq;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Model.Commands;
using WinGuiV5.Services;
using WinGuiV5.Services.Share;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.CollectionExtensions;
using WinGuiV5.Utilities.Observables;
using WinGuiV5.Utilities.PathUtilities;
using WinGuiV5.ViewModel.Share.Refactor;

namespace WinGuiV5.ViewModel.Share.Subfolder
{
    public class SubfolderMembersViewModel : BaseShareViewModel
    {
        /// <summary>
        /// Counts people, not memberships: an email in several subfolders counts once, and
        /// lower-casing merges addresses that differ only in case.
        /// </summary>
        public int CountOfSubfolderMembers => Subfolders
            .SelectMany(subfolder => subfolder.Members)
            .DistinctBy(member => member.Email.ToLower())
            .Count();

        public ICollectionView SubfoldersCollectionView { get; }

        public ObservableCollectionFast<SubfolderViewModel> Subfolders { get; } = new ObservableCollectionFast<SubfolderViewModel>();

        internal SubfolderMembersViewModel()
        {
        }

        public SubfolderMembersViewModel(IShareHost host, ICoreService coreService, IFileRequestService fileRequestService, ILiveLinkService liveLinkService, IDialogService dialogService, ViewModelFactory viewModelFactory, Types.ParamSubfolderMembersViewModel parameter)
            : base(host, coreService, fileRequestService, liveLinkService, dialogService, viewModelFactory, parameter.TresorId, parameter.RelPath)
        {
            SubfoldersCollectionView = System.Windows.Data.CollectionViewSource.GetDefaultView(Subfolders).Also(a =>
            {
                if (!(a is System.Windows.Data.ListCollectionView listCollectionView)) return;
                listCollectionView.CustomSort = new SubfoldersComparator();
            });
            // Closing returns to the folder's share view instead of just closing.
            CloseCommand = new DelegateCommand(this.NavigateBackAction);
        }

        private void NavigateBackAction(object a = default)
        {
            // Opens the share view for the same tresor and path, with the metrics source marked
            // Unknown.
            _host.ShareFolder(new Refactor.Params.ShareFolderParameter((TresorId)TresorStateWrapper, RelPath, MetricsSource.Unknown));
        }

        protected override void CoreOnTresorMemberStateEvent(ProtoWrapper<TresorMemberState> memberNew)
        {
            DispatcherExtensions.RunOnGuiSafe(() =>
            {
                if (!IsBelongToChildRelPath(memberNew))
                {
                    return;
                }

                // Finds the subfolder entry by rel path, with the factory supplying a new one when
                // none matches, so the first member of a path creates its row.
                var subfolder = Subfolders.GetOrAddNew(
                    subfolder => subfolder.RelPath == memberNew.Proto.RelPath,
                    () => new SubfolderViewModel(_fileRequestService, _coreService, memberNew.TresorId, RelPath, memberNew.Proto.RelPath)
                );

                // Members are matched on MemberId; an existing one is updated in place so its view
                // model is kept.
                var memberViewModel = subfolder.Members.FirstOrDefault(memberCurrent => memberCurrent.MemberId == memberNew.Id);
                if (memberViewModel != null)
                {
                    memberViewModel.Update(memberNew);
                    return;
                }

                subfolder.Members.Add(CreateTresorMemberViewModel(memberNew));
            });
        }

        protected override void CoreOnTresorMemberRemovedEvent(ProtoWrapper<Empty> memberRemoved)
        {
            DispatcherExtensions.RunOnGuiSafe(() =>
            {
                foreach (SubfolderViewModel subfolder in Subfolders)
                {
                    // The removal event carries only an Id, so every subfolder is searched.
                    subfolder.Members.Remove(member => member.MemberId == memberRemoved.Id);
                }

                // Empty subfolders are copied to a list first, so Subfolders is not modified while
                // being enumerated.
                var emptySubfolders = Subfolders.Where(subfolder => subfolder.Members.IsEmpty()).ToList();
                Subfolders.RemoveRange(emptySubfolders);
                // Also fires when Subfolders ends up empty, returning the user to the share view.
                if (!Subfolders.SelectMany(subfolder => subfolder.Members).Any())
                {
                    NavigateBackAction();
                }
            });
        }


        public static class Types
        {
            public class ParamSubfolderMembersViewModel
            {
                public string RelPath { get; }
                public TresorId TresorId { get; }

                public ParamSubfolderMembersViewModel(TresorId tresorId, string relPath)
                {
                    this.RelPath = relPath;
                    this.TresorId = tresorId;
                }
            }
        }
    }

    /// <summary>
    /// Orders subfolders by their path elements one at a time, so a parent sorts before its
    /// children. For 'a/b' and 'a/b/c', 'a' and 'b' match, then 'a/b' runs out first and gets -1.
    /// For 'a/c' against 'a/b/z', 'c' is compared with 'b', which puts 'a/b/z' first. Anything that
    /// is not a SubfolderViewModel compares equal.
    /// </summary>
    public class SubfoldersComparator : IComparer
    {
        public int Compare(object x, object y)
        {
            if (!(x is SubfolderViewModel subfolderA))
            {
                return 0;
            }

            if (!(y is SubfolderViewModel subfolderB))
            {
                return 0;
            }

            var subPathsA = RelPathUtils.GetAllRelPathElements(subfolderA.RelPath);
            var subPathsB = RelPathUtils.GetAllRelPathElements(subfolderB.RelPath);

            while (true)
            {
                var subPathA = subPathsA.RemoveOrNull(0);
                var subPathB = subPathsB.RemoveOrNull(0);

                // Both paths exhausted at the same step means every element matched, so they are
                // equal.
                if (subPathA == null && subPathB == null)
                {
                    return 0;
                }
                else if (subPathA == subPathB)
                {
                    continue;
                }

                if (subPathA == null)
                {
                    return -1;
                }

                if (subPathB == null)
                {
                    return 1;
                }

                return subPathA.CompareTo(subPathB);
            }
        }
    }

    public class SubfolderMembersViewModelDesignTime : SubfolderMembersViewModel
    {
    }
}
