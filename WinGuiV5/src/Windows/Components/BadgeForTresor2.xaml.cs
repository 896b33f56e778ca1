/*
 * Code-behind for a user control that only loads its XAML markup.
 */
using System.Windows.Controls;

namespace WinGuiV5.Windows.Components;

public partial class BadgeForTresor2 : UserControl
{
    public BadgeForTresor2()
    {
        InitializeComponent();
    }
}
