using System.Windows.Controls;

namespace WinGuiV5.Windows.Components
{
    /// <summary>
    /// The signed-in user's avatar in the navigation bar; shows whatever its DataContext is
    /// templated to.
    /// </summary>
    public class UserAvatar : UserControl
    {
    }
}
