namespace WinGuiV5.Windows.Share
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for UpdateAllowedUsersListDialog
    /// </summary>
    public partial class UpdateAllowedUsersListDialog : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UpdateAllowedUsersListDialog" /> class.
        /// </summary>
        public UpdateAllowedUsersListDialog()
        {
            // Creates the tokenized recipient box; the code-behind holds no logic.
            this.InitializeComponent();
        }
    }
}
