/*
 * Describes one subfolder row: display strings derived from its rel path and container, an icon,
 * shared and file-request-link flags, and a member list sorted by MembersComparator. The
 * service-based constructor reads the cache and services once, so the flags and icon do not change
 * afterwards. The obsolete constructor needs no services and sets only the path, flags and a fixed
 * shared icon, leaving the container, tresor name and members view unset.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Media;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.MarkupExtensions;
using WinGuiV5.Model;
using WinGuiV5.Services;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.PathUtilities;
using WinGuiV5.ViewModel.Share.Refactor;
using static WinGuiV5.Utilities.SubfolderUtil;

namespace WinGuiV5.ViewModel.Share.Subfolder
{
    public class SubfolderViewModel : ViewModelBase
    {
        public string RelPath { get; }
        public string RelPathContainer { get; }
        public string TresorName { get; }
        /// <summary>
        /// Spaces out separators for display, e.g. 'a/b' becomes 'a / b'.
        /// </summary>
        public string SubfolderName => RelPath.Replace("/", " / ");
        public string RelPathInsideContainer => RelPathUtils.RemoveStartingPath(RelPath, RelPathContainer);
        public string ContainerName => RelPathUtils.GetFileName(RelPathContainer);

        /// <summary>
        /// An empty or null container means the subfolder sits at the tresor root, so the tresor
        /// name takes the container name's place.
        /// </summary>
        public string RelPathInsideContainerWithContainerName => RelPathUtils.Combine(
            RelPathContainer.IsNullOrEmpty() ? TresorName : ContainerName,
            RelPathInsideContainer
        );

        public bool HasFileRequestLink { get; }
        public bool IsShared { get; }
        public ObservableCollection<MemberViewModel> Members { get; } = new ObservableCollection<MemberViewModel>();
        public ImageSource Icon { get; }
        public ICollectionView MembersCollectionView { get; }

        [Obsolete]
        public SubfolderViewModel(string relPath, bool isShared, bool hasFileRequestLink)
        {
            this.RelPath = relPath;
            this.IsShared = isShared;
            this.HasFileRequestLink = hasFileRequestLink;
            this.Icon = new MultiDpiExtension(ImagePath("subfolder-shared")).MyProvideValue();
        }
        
        public SubfolderViewModel(IFileRequestService fileRequestService, ICoreService coreService, TresorId tresorId, string relPathContainer, string relPath)
        {
            // Parent path plus name when the tresor is cached, otherwise an empty string.
            this.TresorName = coreService.Cache.Tresors.TryGetValue(tresorId, out var tresorStateWrapper)
                ? RelPathUtils.Combine(tresorStateWrapper.Proto.ParentPath, tresorStateWrapper.Proto.Name)
                : string.Empty;

            this.RelPath = relPath;

            // Only the first item of the returned pair, the image tag, is used; it selects the
            // icon file through ImagePath.
            string imageTag = GetFolderImageTagAndShareText(tresorId, relPath).Item1;

            this.Icon = new MultiDpiExtension(ImagePath(imageTag)).MyProvideValue();

            this.RelPathContainer = relPathContainer;
            this.HasFileRequestLink = fileRequestService.HasFileRequestLink(tresorId, relPath);
            this.IsShared = IsThisOrParentShared(tresorId, this.RelPath);
            MembersCollectionView = System.Windows.Data.CollectionViewSource.GetDefaultView(Members)
                .Also(a =>
                {
                    if (!(a is System.Windows.Data.ListCollectionView collectionView)) return;
                    collectionView.CustomSort = new MembersComparator(relPath);
                });
        }

        private string ImagePath(string imageTag)
        {
            return "../Images/simpleview/win-" + imageTag + "-list.png";
        }
    }
}
