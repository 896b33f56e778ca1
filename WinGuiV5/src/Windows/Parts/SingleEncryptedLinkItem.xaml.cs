/*
 * Code-behind for an encrypted link list item; the constructor only loads its XAML layout.
 */
using System.Windows.Controls;

namespace WinGuiV5.Windows.Parts
{
    /// <summary>
    /// Interaction logic for SingleEncryptedLinkItem.xaml
    /// </summary>
    public partial class SingleEncryptedLinkItem : UserControl
    {
        public SingleEncryptedLinkItem()
        {
            InitializeComponent();
        }
    }
}
