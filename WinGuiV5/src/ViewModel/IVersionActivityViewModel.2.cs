/*
 * Declares an internal contract with one settable DownloadCommand.
 */
using System.Windows.Input;
using WinGuiV5.Drive;
using WinGuiV5.Model;
using WinGuiV5.Utilities;

namespace WinGuiV5.ViewModel
{
    internal interface IVersionActivityViewModel
    {
        ICommand DownloadCommand { get; set; }
    }
}
