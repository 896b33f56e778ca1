using System.Windows.Controls;

namespace WinGuiV5.Assets
{
    /// <summary>
    /// Interaction logic for BorderEllipseWhite.xaml
    /// </summary>
    public partial class BorderEllipseWhite : ContentControl
    {
        /// <summary>
        /// Look and layout come entirely from its XAML.
        /// </summary>
        public BorderEllipseWhite()
        {
            InitializeComponent();
        }
    }
}
