namespace WinGuiV5.Windows.Share
{
    using System.Windows.Controls;

    /// <summary>
    /// Window for creating a new Live Link
    /// </summary>
    public partial class SimplifiedCreateLiveLink : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SimplifiedCreateLiveLink" /> class.
        /// </summary>
        public SimplifiedCreateLiveLink()
        {
            // Builds the empty MainGrid declared in the XAML; this view adds no logic of its own.
            this.InitializeComponent();
        }
    }
}
