/*
 * List item control whose code-behind only loads its XAML-defined content.
 */
using System.Windows.Controls;

namespace WinGuiV5.Windows.Parts
{
    /// <summary>
    /// Interaction logic for SingleInvitationLinkItem.xaml
    /// </summary>
    public partial class SingleInvitationLinkItem : UserControl
    {
        public SingleInvitationLinkItem()
        {
            InitializeComponent();
        }
    }
}
