/*
 * Code-behind for an invitation link list item; the constructor only loads its XAML layout.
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
