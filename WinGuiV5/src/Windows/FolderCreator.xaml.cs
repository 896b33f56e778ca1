/*
 * Code-behind for a user control that gives keyboard focus to its new-folder text box as soon as
 * the control has loaded.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace WinGuiV5.Windows
{
    /// <summary>
    /// Interaction logic for FolderCreator.xaml
    /// </summary>
    public partial class FolderCreator : UserControl
    {
        public FolderCreator ()
        {
            InitializeComponent();
            // Focus is set in Loaded rather than here because the text box cannot take keyboard
            // focus before it is in the visual tree.
            Loaded += FolderCreator_Loaded;
        }

        void FolderCreator_Loaded (object sender, RoutedEventArgs e)
        {
            Keyboard.Focus(newFolderBox);
        }
    }
}
