/*
 * A close-style button whose two drawn paths change stroke colour while the mouse is over it. Both
 * mouse events share one handler that reads IsMouseOver.
 */
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace WinGuiV5.Controls
{
	public partial class XButton : Button
	{
		/// <summary>
		/// Static brushes are shared by every instance; they are only assigned, never modified.
		/// </summary>
		private static Brush DefaultBrush { get; } = (SolidColorBrush)new BrushConverter().ConvertFrom("#999999");
		private static Brush HoverBrush { get; } = (SolidColorBrush)new BrushConverter().ConvertFrom("#343434");

		public XButton()
		{
			this.InitializeComponent();
			// Sets the initial colour, because no mouse event has fired yet.
			UpdatePathStrokes();
			this.MouseEnter += XButton_MouseEvent;
			this.MouseLeave += XButton_MouseEvent;
		}

		private void XButton_MouseEvent(object sender, MouseEventArgs e)
		{
			UpdatePathStrokes();
		}

		private void UpdatePathStrokes()
		{
			if (IsMouseOver)
			{
				Path1.Stroke = HoverBrush;
				Path2.Stroke = HoverBrush;
			}
			else
			{
				Path1.Stroke = DefaultBrush;
				Path2.Stroke = DefaultBrush;
			}
		}
	}
}
