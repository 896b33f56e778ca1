/*
 * Supplies fixed sample values for the send-link-in-email view at design time: a placeholder
 * header, a link, a file name and two true flags.
 */
namespace WinGuiV5.ViewModel
{
	internal class SendLinkInEmailViewModelDesignTime : SendLinkInEmailViewModel
	{
		public bool IsLinkAutoDeletionWarningVisible => true;

		public string Header { get; } = "xxxxxxxx xxxxxxxxxxxx xxxxxxxxxxxxxxx xxxxxxxxx xxxxxxxx xxxxxxxxxxx";

		public string LinkUrl { get; } = "https://files.example/";

		public string GuiPathName { get; } = "Sample Document.pdf";

		public bool IsSettingsAlreadyClicked { get; } = true;
	}
}
