namespace WinGuiV5.Windows.SelectedContents
{
    using System.Windows.Controls;

    /// <summary>
    /// Selected subfolder parent folder panel
    /// </summary>
    public partial class SelectedSubfolderParentFolder : UserControl
    {
        public SelectedSubfolderParentFolder()
        {
            this.InitializeComponent();
        }
    }
}
