using WinGuiV5.Properties;

namespace WinGuiV5.ViewModel.SSO
{
    /// <summary>
    /// Texts for one dialog. The button texts may be null; the first-step and success dialogs set
    /// only the negative button.
    /// </summary>
    internal class SsoDialogParams
    {
        public SsoDialogParams(
            string title,
            string message,
            string buttonPositiveText = null,
            string buttonNegativeText = null)
        {
            Title = title;
            Message = message;
            ButtonPositiveText = buttonPositiveText;
            ButtonNegativeText = buttonNegativeText;
        }

        /// <summary>
        /// Gets the title.
        /// </summary>
        public string Title { get; }

        /// <summary>
        /// Gets the messages.
        /// </summary>
        public string Message { get; }

        /// <summary>
        /// Gets the text of the positive button.
        /// </summary>
        public string ButtonPositiveText { get; }

        /// <summary>
        /// Gets the text of the negative button.
        /// </summary>
        public string ButtonNegativeText { get; }
    }
}
