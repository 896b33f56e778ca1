/*
 * Subclass of SendLinkInEmailViewModel whose get-only properties always return the fixed values
 * set below.
 */
using WinGuiV5.ViewModel.Email;

namespace WinGuiV5.ViewModel.DesignTime
{
    class SendLinkInEmailViewModelDesignTime : SendLinkInEmailViewModel
    {
        public string Header { get; } = "xxxxxxxx xxxxxxxxxxxx xxxxxxxxxxxxxxx xxxxxxxxx xxxxxxxx xxxxxxxxxxx";
        public string LinkUrl { get; } = "https://files.example/";
        public string GuiPathName { get; } = "Jane Doe.pdf";
        /// <summary>
        /// The leading space lets this text follow another label part directly.
        /// </summary>
        public string SettingsLabelPart2 { get; } = " 5 times, for 20 days";
        public bool IsSettingsAlreadyClicked { get; } = true;

    }
}
