/*
 * Names the seven cloud browser columns, Name through Path; values follow declaration order from
 * 0, so Name is the default.
 */
using System.Windows;
using System.Windows.Controls;
using WorkingWithFiles;
using WinGuiV5.Utilities;
using WinGuiV5.View.Edx.Collections;
using WinGui.Utilities.Tables;

namespace WinGuiV5.ViewModel.CloudItemViewModels
{
    public enum CloudBrowserColumns
    {
        Name,
        Sharing,
        ModificationDate,
        Size,
        Lock,
        Datacenter,
        Path
    }
}
