using Zenlavo.AsyncApi.Messages;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace WinGuiV5.ViewModel
{
    /// <summary>
    /// Properties to access relevant version activity data.
    /// </summary>
    internal interface IVersionActivityViewModel
    {
        /// <summary>
        /// Gets the command that downloads the selected file with a selectfile dialog, or without.
        /// </summary>
        ICommand DownloadCommand { get; set; }
    }
}
