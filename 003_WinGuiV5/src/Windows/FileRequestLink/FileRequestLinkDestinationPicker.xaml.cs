using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Controls;
using WinGuiV5.ViewModel;
using WinGuiV5.ViewModel.FileRequestLink;

namespace WinGuiV5.Windows.FileRequestLink
{
    public partial class FileRequestLinkDestinationPicker
    {
        /// <summary>
        /// Code-behind for the destination folder picker; only loads its XAML.
        /// </summary>
        public FileRequestLinkDestinationPicker()
        {
            InitializeComponent();
        }

        // As TreeViewInPlaceEditControl does for its host: a selection enables choosing and reaches
        // the view model; an expanded folder loads its children.
        private void TreeView_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            if (!(DataContext is ITreeViewHostViewModel vm)) return;
            vm.IsModifyEnabled = true;
            vm.SelectedItemCommand?.Execute(e.NewValue as ClassicTreeItemViewModel);
        }

        private void TreeView_Expanded(object sender, RoutedEventArgs e) =>
            (DataContext as ITreeViewHostViewModel)?.ExpandItemCommand?.Execute((e.OriginalSource as TreeViewItem)?.DataContext as ClassicTreeItemViewModel);
    }
}
