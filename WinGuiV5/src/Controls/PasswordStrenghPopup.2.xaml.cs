/*
 * A popup whose content is defined entirely by its markup.
 */
using System.Windows.Controls.Primitives;

namespace WinGuiV5.Controls
{
	public partial class PasswordStrenghPopup : Popup
	{
		public PasswordStrenghPopup()
		{
			this.InitializeComponent();
		}
	}
}
