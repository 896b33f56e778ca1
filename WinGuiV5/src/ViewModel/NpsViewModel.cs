using System;
using WinGuiV5.Windows;

namespace WinGuiV5.ViewModel
{
    /// <summary>
    /// The satisfaction survey (NpsWindow). Only the close callback is used by built code; the
    /// rating and commands were set by the left-out NpsModel.
    /// </summary>
    public class NpsViewModel : ViewModelBase
    {
        /// <summary>
        /// Set by the window; closes the dialog with the given result.
        /// </summary>
        public Action<ModalDialogResult> Close { get; set; }
    }
}
