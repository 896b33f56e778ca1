namespace WinGuiV5.Windows.SelectedContents
{
    using System.Windows.Controls;

    /// <summary>
    /// Selected item view for more link item
    /// </summary>
    public partial class SelectedMoreLinks : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SelectedMoreLinks" /> class.
        /// </summary>
        public SelectedMoreLinks()
        {
            // Builds an empty grid; the view is driven by its DataContext.
            this.InitializeComponent();
        }
    }
}
