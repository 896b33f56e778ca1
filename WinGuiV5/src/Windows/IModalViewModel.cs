/*
 * A modal view model closes itself by invoking CloseDialog with a ModalDialogResult.
 */
using System;

namespace WinGuiV5.Windows
{
    public interface IModalViewModel
    {
        Action<ModalDialogResult> CloseDialog { get; set; }
    }

    public enum ModalDialogResult
    {
        Yes,
        No,
        Ok,
        Exit,
        Cancel
    }
}
