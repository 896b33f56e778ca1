using System;

namespace WinGuiV5.Windows
{
    /// <summary>
    /// Describes the minimum requirements for a viewmodel to control a modal view of the App
    /// </summary>
    public interface IModalViewModel
    {
        /// <summary>
        /// Sets the Action to signal the ending of the modal view
        /// </summary>
        /// <value>The ModalDialogResult to close the modal with</value>
        Action<ModalDialogResult> CloseDialog { set; get;}
    }
}
