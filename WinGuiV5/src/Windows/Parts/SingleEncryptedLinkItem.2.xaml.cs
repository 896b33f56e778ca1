/*
 * Declares a control with no behavior beyond loading its markup in the constructor.
 */
using System.Windows;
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
