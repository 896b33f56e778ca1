/*
 * A placeholder row for the search result list while a search is still running. It reports the
 * Loading group and content type, cannot be selected, ignores double clicks, and returns empty
 * names and default sort keys, so it sorts and groups apart from real results.
 */
using WinGuiV5.ViewModel.CloudItemViewModels;
using WinGuiV5.Windows.SelectedContents;

namespace WinGuiV5.ViewModel.Search.ViewModel {
    public class LoadingViewModel : CloudBrowserItemViewModelBase {
        public override string Name { get; } = "";

        public override CloudBrowserGroupType GroupType { get; } = CloudBrowserGroupType.Loading;

        public override string NameSorting { get; } = "";

        public LoadingViewModel() : base(new Zenlavo.AsyncCore.ManagedWrapper.TresorId(), "", false) { }

        public override long ModificationDateSorting { get; }

        public override uint SharingSorting { get; }
        public override ulong SizeSorting { get; }

        public override bool CanBeSelected => false;

        public override void HandleDoubleClick() { }

        public override SelectedContentType GetContentType() {
            return SelectedContentType.Loading;
        }
    }
}
