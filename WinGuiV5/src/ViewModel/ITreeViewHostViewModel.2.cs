/*
 * Declares a tree view host with a settable IsModifyEnabled flag and read-only commands for
 * expanding and double-clicking items.
 */
using Zenlavo.AsyncCore.ManagedWrapper;

using System.Windows;
using System.Windows.Threading;
using Zenlavo.AsyncApi.Messages;
using System.Windows.Input;
using WinGuiV5.Services;
using WinGuiV5.Utilities;
using WinGuiV5.ZenlavoModel;

namespace WinGuiV5.ViewModel
{
    public interface ITreeViewHostViewModel
    {
        bool IsModifyEnabled { get; set; }
        ICommand ExpandItemCommand { get; }
        ICommand DoubleClickItemCommand { get; }
    }
}
