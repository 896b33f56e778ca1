using System.Windows;
using System.Windows.Controls;
using WinGuiV5.Utilities;

// ReSharper disable once CheckNamespace

namespace WinGuiV5.View
{
	/// <summary>
	/// Interaction logic for ProgressView.xaml
	/// </summary>
	public partial class ProgressView : UserControl
	{
		/// <summary>
		/// There is no logic here; all behaviour is declared in the XAML.
		/// </summary>
		public ProgressView() => InitializeComponent();
	}
}
