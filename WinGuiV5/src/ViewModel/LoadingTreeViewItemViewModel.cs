/*
 * A disabled, unchecked tree node labelled with the loading text that sits under a parent as a
 * placeholder; ItemIsLoadingItem returns true so callers can tell it apart from real nodes.
 */
using WinGuiV5.Properties;
using Zenlavo.AsyncCore.ManagedWrapper;

namespace WinGuiV5.ViewModel
{
    public class LoadingTreeViewItemViewModel : TreeViewItemViewModelBase
    {
        private bool _IsChecked;
        public bool IsChecked
        {
            get { return _IsChecked; }
            set
            {
                if (_IsChecked == value) return;
                _IsChecked = value;
                NotifyPropertyChanged(nameof(IsChecked));
            }
        }

        public LoadingTreeViewItemViewModel(TreeViewItemViewModelBase parent) : base(parent, new TresorId(), Resources.ELC_Loading, Resources.ELC_Loading)
        {
            // Null children, so the placeholder has nothing to expand.
            Children = null;
            IsEnabled = false;
            IsChecked = false;
        }
        
        public override bool ItemIsLoadingItem()
        {
            return true;
        }
    }
}
