using System.Windows;
using System.Windows.Controls;
using WinGuiV5.ViewModel;

namespace WinGuiV5.Windows.SignRequest
{
    /// <summary>
    /// View of SignRequestSourcePickerViewModel (shown through its DataTemplate in App.xaml).
    /// </summary>
    public partial class SignRequestSourcePickerView : UserControl
    {
        #region CTOR
        public SignRequestSourcePickerView()
        {
            this.InitializeComponent();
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
        #endregion
    }
}
