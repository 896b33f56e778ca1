namespace WinGuiV5.Windows.SelectedContents
{
    using System.Windows.Controls;

    /// <summary>
    /// Selected sign request panel
    /// </summary>
    public partial class SelectedSignRequestLink : UserControl
    {
        public SelectedSignRequestLink()
        {
            this.InitializeComponent();
        }
    }
}
