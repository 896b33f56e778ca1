/*
 * Answer to a delete-or-trash choice; None comes last, so the zero default is Delete, not None.
 */
using System.Windows.Controls.Primitives;
using Zenlavo.AsyncApi.Messages;
using WinGui.Utilities.ApiWrappers;
using WinGui.Utilities.Tables;
using WinGuiV5.View;
using WinGuiV5.View.Edx.Bindings;
using MessageBox = WinGuiV5.View.MessageBox;

namespace WinGuiV5.ViewModel
{
    internal enum DeleteOrTrashResult
    {
        Delete,
        Trash,
        None
    }
}
