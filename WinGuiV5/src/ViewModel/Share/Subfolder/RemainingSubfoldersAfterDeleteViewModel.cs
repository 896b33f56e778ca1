/*
 * Dialog that lists the subfolders remaining under a folder after a delete, with flags telling the
 * view whether they are shared, have file request links, or both. The constructor builds the list
 * from the given subfolder paths or, when none are given, from the tresor's cached member states
 * that lie below RelPath. The list is shown through a collection view sorted by
 * SubfoldersComparator. The file-requests command closes the dialog, then navigates either to a
 * link created by the current user or to the general link list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Model;
using WinGuiV5.Model.Commands;
using WinGuiV5.Services;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.AsyncApiExtensions;
using WinGuiV5.Utilities.CollectionExtensions;
using WinGuiV5.Utilities.Observables;

namespace WinGuiV5.ViewModel.Share.Subfolder
{
    public class RemainingSubfoldersAfterDeleteViewModel : DialogViewModel
    {
        private readonly ICoreService _coreService;
        private readonly IFileRequestService _fileRequestService;
        private readonly TresorId _tresorId;
        private readonly INavigationService _navigationService;

        public string RelPath { get; }
        private ProtoWrapper<TresorState> TresorStateWrapper { get; }
        public virtual ICollectionView SubfoldersCollectionView { get; }
        public ObservableCollectionFast<SubfolderViewModel> Subfolders { get; } = new ObservableCollectionFast<SubfolderViewModel>();

        public bool IsSubfoldersSharedOnly { get; }
        public bool IsSubfoldersHaveFileRequestLinksOnly { get; }
        public bool IsSubfoldersSharedAndHaveFileRequestLink { get; }
        public bool IsOnlyFileRequestLinks { get; }

        public ICommand CommandOK { get; }
        public ICommand OpenLearnMoreCommand { get; }
        public ICommand GoToFileRequestsCommand { get; }

        protected RemainingSubfoldersAfterDeleteViewModel()
        {
        }

        /// <summary>
        /// Throws ArgumentException when the tresor is not in the core cache, before any field is
        /// assigned.
        /// </summary>
        public RemainingSubfoldersAfterDeleteViewModel(ICoreService coreService, IFileRequestService fileRequestService, INavigationService navigationService, ILogger logger, TresorId tresorId, string relPath, ICollection<string> subfolders)
        {
            if (!coreService.Cache.Tresors.TryGetValue(tresorId, out var tresorStateWrapper))
            {
                throw new ArgumentException("There is no tresor with given tresor Id");
            }

            logger.LogDebug(nameof(RemainingSubfoldersAfterDeleteViewModel) + ".ctor()", new object[] { relPath, subfolders });
            this._coreService = coreService;
            this._fileRequestService = fileRequestService;
            this._navigationService = navigationService;
            this._tresorId = tresorId;
            this.RelPath = relPath;
            this.TresorStateWrapper = tresorStateWrapper;

            if (subfolders.IsNotEmpty())
            {
                Subfolders.AddRange(subfolders.Select(relPathSubFolder => new SubfolderViewModel(_fileRequestService, _coreService, _tresorId, RelPath, relPathSubFolder)));

                // Example: subfolder A shared without a link and B with a link but not shared give
                // IsOnlyFileRequestLinks false, both 'any' values true, and so only
                // IsSubfoldersSharedAndHaveFileRequestLink true. When no subfolder is shared or
                // linked, all four flags stay false.
                IsOnlyFileRequestLinks = Subfolders.All(x => x.HasFileRequestLink && !x.IsShared);
                bool isAnyFileRequestLink = IsOnlyFileRequestLinks || Subfolders.Any(x => x.HasFileRequestLink);
                bool isAnySharedFolder = Subfolders.Any(x => x.IsShared);

                // At most one of these three flags is true, since they split on the two 'any'
                // values.
                IsSubfoldersSharedAndHaveFileRequestLink = isAnySharedFolder && isAnyFileRequestLink;
                IsSubfoldersSharedOnly = isAnySharedFolder && !isAnyFileRequestLink;
                IsSubfoldersHaveFileRequestLinksOnly = !isAnySharedFolder && isAnyFileRequestLink;
                App.Current.Logger.LogDebug(nameof(RemainingSubfoldersAfterDeleteViewModel) + ".ctor().2", new object[] { IsOnlyFileRequestLinks, IsSubfoldersSharedAndHaveFileRequestLink, IsSubfoldersSharedOnly, IsSubfoldersHaveFileRequestLinksOnly });
            }
            else
            {
                // With no paths given, the tresor's cached members are passed once through
                // OnTresorMemberStateEvent, which keeps only children of RelPath and one entry per
                // path. The four flags are not computed on this branch and stay false.
                coreService.Cache.TresorMembers.GetOrAddNew((TresorId)tresorStateWrapper).ForEach(OnTresorMemberStateEvent);
            }

            // Also runs the lambda on the default view and returns it; the custom sort is set only
            // when that view is a ListCollectionView.
            SubfoldersCollectionView = System.Windows.Data.CollectionViewSource.GetDefaultView(Subfolders).Also(a =>
            {
                if (!(a is System.Windows.Data.ListCollectionView listCollectionView)) return;
                listCollectionView.CustomSort = new SubfoldersComparator();
            });


            CommandOK = new DelegateCommand(_ => CloseDialog());
            OpenLearnMoreCommand = new DelegateCommand(_ => CommonUtils.NavigateToWebsite("https://support.example/r/cannot-delete-subfolder", UTMsource.App));

            GoToFileRequestsCommand = new AsyncDelegateCommand(async _ =>
            {
                // Left at its default unless a link is found; HasValue then decides between the
                // two navigation targets.
                Id fileRequestLinkId = default;
                // Walks Subfolders in insertion order, not the sorted view order, and stops at the
                // first subfolder holding a link whose creator is the current user.
                foreach (SubfolderViewModel subfolder in Subfolders)
                {
                    var fileRequestLinkStates = _fileRequestService
                        .GetAllFileRequestLinks(tresorId, subfolder.RelPath)
                        .Where(x => x.Proto.Creator.IsMe)
                        .ToList();
                    if (fileRequestLinkStates.Count > 0)
                    {
                        fileRequestLinkId = fileRequestLinkStates.First().Id;
                        break;
                    }
                }

                // The dialog closes before either navigation is awaited.
                CloseDialog();
                if (fileRequestLinkId.HasValue)
                {
                    await _fileRequestService.NavigateToFileRequestAsync(fileRequestLinkId);
                }
                else
                {
                    await _navigationService.NavigateAsync("FileRequestLinks");
                }
            });
        }

        /// <summary>
        /// Runs through RunOnGuiSafe because it changes Subfolders, which the view is bound to.
        /// Members outside RelPath's children and paths already listed are ignored, so several
        /// members of one subfolder yield a single entry.
        /// </summary>
        private void OnTresorMemberStateEvent(ProtoWrapper<TresorMemberState> memberNew)
        {
            DispatcherExtensions.RunOnGuiSafe(() =>
            {
                if (!IsBelongToChildRelPath(memberNew))
                {
                    return;
                }

                if (Subfolders.Any(subfolder => subfolder.RelPath == memberNew.Proto.RelPath))
                {
                    return;
                }

                Subfolders.Add(new SubfolderViewModel(_fileRequestService, _coreService, _tresorId, RelPath, memberNew.Proto.RelPath));
            });
        }

        private bool IsBelongToChildRelPath(ProtoWrapper<TresorMemberState> a)
        {
            return a.Proto.IsBelongToChildRelPathOf(RelPath);
        }
    }

    /// <summary>
    /// Design-time data: eleven shared, linked subfolders built with the service-free constructor,
    /// plus fixed flag values that hide the base ones.
    /// </summary>
    public class RemainingSubfoldersAfterDeleteViewModelDesignTime : RemainingSubfoldersAfterDeleteViewModel
    {
        public override ICollectionView SubfoldersCollectionView { get; }
        public bool IsSubfoldersSharedAndHaveFileRequestLink { get; } = true;
        public bool IsSubfoldersHaveFileRequestLinksOnly { get; }
        public bool IsOnlyFileRequestLinks { get; } = true;

        public RemainingSubfoldersAfterDeleteViewModelDesignTime()
        {
            SubfolderViewModel CreateVm(string relPath)
            {
                return new SubfolderViewModel(relPath, isShared: true, hasFileRequestLink: true);
            }

            Subfolders.Add(CreateVm("almafa/kortefa/barackfa"));
            Subfolders.Add(CreateVm("almafa/kortefa/barackfa1"));
            Subfolders.Add(CreateVm("almafa/kortefa/barackfa2"));
            Subfolders.Add(CreateVm("almafa/kortefa/barackfa3"));
            Subfolders.Add(CreateVm("almafa/kortefa/barackfa4"));
            Subfolders.Add(CreateVm("almafa/kortefa/barackfa5"));
            Subfolders.Add(CreateVm("almafa/kortefa/barackfa6"));
            Subfolders.Add(CreateVm("almafa/kortefa/barackfa7"));
            Subfolders.Add(CreateVm("almafa/kortefa/barackfa8"));
            Subfolders.Add(CreateVm("almafa/kortefa/barackfa9"));
            Subfolders.Add(CreateVm("almafa/kortefa/barackfa0"));

            // No custom sort is set here, so items show in the order they were added.
            SubfoldersCollectionView = System.Windows.Data.CollectionViewSource.GetDefaultView(Subfolders);
        }
    }
}
