/*
 * Host a tree view binds to for expand, double-click and select commands; IsModifyEnabled is
 * settable.
 */
using System.Windows.Input;

namespace WinGuiV5.ViewModel
{
    public interface ITreeViewHostViewModel
    {
        bool IsModifyEnabled { get; set; }

        ICommand ExpandItemCommand { get; }
        ICommand DoubleClickItemCommand { get; }
        ICommand SelectedItemCommand { get; }

    }
}
