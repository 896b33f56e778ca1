/*
 * A window that shows a modal UserControl over a background rectangle. It can fade that rectangle
 * in or out, disable main content focus, and raise an event when the rectangle is clicked.
 */
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace WinGuiV5.Windows
{
    public interface IModalDialogHostWindow
    {
        UserControl ModalContent { get; set; }

        Storyboard GetFadeOutRect();

        Storyboard GetFadeInRect();

        void DisableMainContentFocus();

        void EnableMainContentFocus();

        Grid GetBackgroundRect();

        ContentControl GetModalContentControl();

        event System.Action BackgroundRectClicked;
    }
}
