/*
 * Holds one queued toast's text, icon type and the id ToastManager uses to hide that toast.
 */
using WinGuiV5.ViewModel;

namespace WinGuiV5.Utilities
{
	public class ToastMessage
	{
		public string Message { get; set; }
		public MessageBoxIconTypes Type { get; set; }

		public int Id { get; set; }

		public ToastMessage(string message, MessageBoxIconTypes type, int id)
		{
			Message = message;
			Type = type;
			Id = id;
		}
	}
}
