namespace WinGuiV5.Windows.Parts
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for SingleFileRequestItem.xaml
    /// </summary>
    public partial class SingleFileRequestItem : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SingleFileRequestItem" /> class.
        /// </summary>
        public SingleFileRequestItem()
        {
            // Builds an empty grid for one file request row.
            this.InitializeComponent();
        }
    }
}
