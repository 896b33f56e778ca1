/*
 * Switches the stroke of the button's two paths between DefaultBrush and HoverBrush as the mouse
 * enters and leaves, reading IsMouseOver each time.
 */
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace WinGuiV5.Controls
{
    public partial class XButton : Button
    {
        /// <summary>
        /// Both brushes are static, so every XButton shares the same two instances.
        /// </summary>
        private static Brush DefaultBrush { get; } = (SolidColorBrush)new BrushConverter().ConvertFrom("#999999");
        private static Brush HoverBrush { get; } = (SolidColorBrush)new BrushConverter().ConvertFrom("#343434");

        public XButton()
        {
            this.InitializeComponent();
            // Sets the starting stroke now; otherwise nothing would set it until the mouse first
            // enters.
            this.UpdatePathStrokes();
            this.MouseEnter += new MouseEventHandler(this.XButton_MouseEvent);
            this.MouseLeave += new MouseEventHandler(this.XButton_MouseEvent);
        }

        private void XButton_MouseEvent(object sender, MouseEventArgs e)
        {
            this.UpdatePathStrokes();
        }

        private void UpdatePathStrokes()
        {
            if (this.IsMouseOver)
            {
                this.Path1.Stroke = HoverBrush;
                this.Path2.Stroke = HoverBrush;
            }
            else
            {
                this.Path1.Stroke = DefaultBrush;
                this.Path2.Stroke = DefaultBrush;
            }
        }
    }
}
