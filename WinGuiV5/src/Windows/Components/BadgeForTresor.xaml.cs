using System.Windows.Controls;

namespace WinGuiV5.Windows.Components
{
	/// <summary>
	/// Interaction logic for BadgeForTresor.xaml
	/// </summary>
	public partial class BadgeForTresor : UserControl
	{
		/// <summary>
		/// Display-only control; the constructor does nothing beyond loading its XAML layout.
		/// </summary>
		public BadgeForTresor()
		{
			InitializeComponent();
		}
	}
}
