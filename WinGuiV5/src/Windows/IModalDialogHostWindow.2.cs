using System;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace WinGuiV5.Windows
{
    /// <summary>
    /// Describes the relation of a window child-elements a Modal Dialog would need.
    /// </summary>
    public interface IModalDialogHostWindow
    {
        /// <summary>
        /// The usercontrol to be shown as the Dialog Content inside the
        /// underlying Windows border object
        /// </summary>
        UserControl ModalContent { set;get;}

        /// <summary>
        /// Controls the fade out animation of the underlying Window's blur rectangle (and maybe more)
        /// </summary>
        Storyboard GetFadeOutRect();

        /// <summary>
        /// Controls the fade in animation of the underlying Window's blur rectangle (and maybe more)
        /// </summary>
        Storyboard GetFadeInRect();

        /// <summary>
        /// Disables the content focus hint on the mainwindow (while the veil is on).
        /// </summary>
        void DisableMainContentFocus();

        /// <summary>
        /// Tells the mainview not to worry about obnoxious mouse events anymore.
        /// </summary>
        void EnableMainContentFocus();

        /// <summary>
        /// Gets the underlying Window's blur rectangle object
        /// </summary>
        Grid GetBackgroundRect();

        /// <summary>
        /// Gets the underlying window's border element
        /// </summary>
        ContentControl GetModalContentControl();

        /// <summary>
        /// Event to raise on any mouse down event on the ModalWindow background rectangle
        /// </summary>
        event Action BackgroundRectClicked;
    }
}
