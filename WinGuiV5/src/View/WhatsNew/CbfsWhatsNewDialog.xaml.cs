namespace WinGuiV5.View.WhatsNew
{
    /// <summary>
    /// Interaction logic for CbfsWhatsNewDialog.xaml
    /// </summary>
    public partial class CbfsWhatsNewDialog
    {
        public CbfsWhatsNewDialog()
        {
            // Builds the visual tree declared in the dialog markup; must run before any element is
            // touched.
            this.InitializeComponent();
        }
    }
}
