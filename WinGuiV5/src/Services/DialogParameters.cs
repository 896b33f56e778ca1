using System.Windows;
using Zenlavo.AsyncApi.Messages;
using WinGuiV5.Utilities;
using WinGuiV5.ViewModel;

namespace WinGuiV5.Services
{
    public class DialogParameters
    {
        /// <summary>
        /// The header in the dialog box
        /// </summary>
        public string DialogTitle { get; set; }

        /// <summary>
        /// The message in the dialog box
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// Text of the OK button
        /// </summary>
        public string OkText { get; set; } = Properties.Resources.MessageBox_OK;
        
        /// <summary>
        /// Shows the close button; on by default.
        /// </summary>
        public bool IsCloseVisible { get; set; } = true;

        /// <summary>
        /// Text of the cancel button
        /// </summary>
        public string CancelText { get; set; }

        /// <summary>
        /// Displays the OK button in the dialog box
        /// </summary>
        public bool IsOkVisible { get; set; }

        /// <summary>
        /// Displays the cancel button in the dialog box
        /// </summary>
        public bool IsCancelVisible { get; set; }

        /// <summary>
        /// WPF window style used for the dialog window.
        /// </summary>
        public WindowStyle WindowStyle { get; set; }

        /// <summary>
        /// Displays ResizeMode dialog box
        /// </summary>
        public ResizeMode ResizeMode { get; set; }

        /// <summary>
        /// The minimum height, set if you want to increase the size of the Dialog Box
        /// </summary>
        public double InitialHeight { get; set; }

        /// <summary>
        /// Maximum height of the dialog box, if null, height is unlimited
        /// </summary>
        public double? MaxHeight { get; set; }

        /// <summary>
        /// Maximum width of the dialog box, if null, width is unlimited
        /// </summary>
        public double? MaxWidth { get; set; }

        /// <summary>
        /// The minimum width, set it if you want to increase the size of the Dialog Box
        /// </summary>
        public double InitialWidth { get; set; }

        /// <summary>
        /// The dialog box countdown
        /// </summary>
        public int? CountdownFrom { get; set; }

        /// <summary>
        /// Error code linked to the message shown in the dialog.
        /// </summary>
        public Error.Types.ErrorCode ErrorCode { get; set; }

        /// <summary>
        /// Show the third text / support line on the dialog box
        /// </summary>
        public bool ShowSupportLine { get; set; }

        /// <summary>
        /// Show the Frios link on the Third line, and not the default support link. Only if the ShowSupportLine is true
        /// </summary>
        public bool ThirdLineIsShowSupport { get; set; }

        /// <summary>
        /// Warning Text under OK/Cancel buttons
        /// </summary>
        public string WarningText { get; set; }

        /// <summary>
        /// Text of the second button that navigates away from the dialog; see LinkButtonWasClicked.
        /// </summary>
        public string LinkButtonText { get; set; }

        /// <summary>
        /// The dialog will fill the entire window
        /// </summary>
        public bool IsFullSize { get; set; }

        /// <summary>
        /// Icon shown in the dialog; none by default.
        /// </summary>
        public MessageBoxIconTypes IconType { get; set; } = MessageBoxIconTypes.None;

        /// <summary>
        /// Show the cancel or exit button 
        /// </summary>
        public bool CanClose { get; set; } = true;

        /// <summary>
        /// Shows the OK button grayed (DialogWindow.IsOkGray).
        /// </summary>
        public bool IsOkGray { get; set; }

        /// <summary>
        /// Swaps the positions of the OK and Cancel buttons.
        /// </summary>
        public bool AreButtonsSwapped { get; set; }

        /// <summary>
        /// Enabled by default.
        /// </summary>
        public bool IsEnabled { get; set; } = true;

        /// <summary>
        /// Put an arbitrary VM in the content, instead of the given parameters, the VM should send a message to close itself.
        /// </summary>
        public ViewModelBase PromoContentVm { get; set; }

        /// <summary>
        /// Border and Glass effect around the dialog content. Only for special dialogs.
        /// </summary>
        public bool NoContentAroundMargin { get; set; }

        /// <summary>
        /// A dialog without window chrome (DialogWindow reads it; the marketplace card sets it).
        /// </summary>
        public bool IsBorderless { get; set; }

        /// <summary>
        /// True if the second button is used to navigate away from the Dialog, default false. Only for specail DiaogBoxes
        /// that needs to check this
        /// </summary>
        public bool LinkButtonWasClicked { get; set; }

        /// <summary>
        /// True if the Dialog was closed by the red X, default false. Only for specail DiaogBoxes that needs to check this
        /// </summary>
        public bool WasClosed { get; set; }

        /// <summary>
        /// True if the Dialog was canceled by clicking the CancelButton according to the DialogButtonPosition, default false. 
        /// Only for specail DiaogBoxes that needs to check thiss
        /// </summary>
        public bool WasCanceled { get; set; }

        /// <summary>
        /// Top offset only for special dialogs. If null, the Start icon will be centered
        /// </summary>
        public int? TopOffset { get; set; }

        /// <summary>
        /// Bottom offset only for special dialogs. If null, the StartIcon will be centered
        /// </summary>
        public int? BottomOffset { get; set; }

        /// <summary>
        /// False hides the dialog's button row (DialogWindow.AreButtonsVisible).
        /// </summary>
        public bool AreButtonsVisible { get; set; } = true;

        /// <summary>
        /// The transparent, rounded, shadowed dialog frame of DialogWindow.
        /// </summary>
        public bool NewDesign { get; set; }
    }
}
