/*
 * Window that can shift its position once, when its native handle is first created. Callers store
 * offsets through SetTopAdjust or SetLeftAdjust beforehand, and the SourceInitialized handler
 * applies them.
 */
using System;
using System.Windows;

namespace WinGuiV5.Windows
{
    /// <summary>
    /// Interaction logic for GamificationWindow.xaml
    /// </summary>
    public partial class GamificationWindow : Window, IAdjustableWindow
    {
        /// <summary>
        /// -1 means no adjustment is set.
        /// </summary>
        private double adjustTop = -1;
        private double adjustLeft = -1;

        public GamificationWindow()
        {
            InitializeComponent();
            SourceInitialized += GamificationWindow_SourceInitialized;
        }

        /// <summary>
        /// The top offset takes precedence, so at most one axis moves. A left offset applies only
        /// above 0 or below -2; for example, -5 moves the window 5 units left, while -1 (the
        /// default) leaves it in place.
        /// </summary>
        private void GamificationWindow_SourceInitialized(object sender, EventArgs e)
        {
            if (adjustTop > 0)
            {
                Top += adjustTop;
            }
            else if (adjustLeft > 0)
            {
                Left += adjustLeft;
            }
            else if (adjustLeft < -2)
            {
                Left += adjustLeft;
            }

            // The handler unsubscribes itself, so offsets set after the first initialization have
            // no effect.
            SourceInitialized -= GamificationWindow_SourceInitialized;
        }

        public void SetTopAdjust(double value)
        {
            adjustTop = value;
        }

        public void SetLeftAdjust(double value)
        {
            adjustLeft = value;
        }
    }
}
