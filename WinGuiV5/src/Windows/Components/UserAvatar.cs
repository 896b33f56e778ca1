using System.Windows.Controls;

namespace WinGuiV5.Windows.Components
{
    /// <summary>
    /// The signed-in user's avatar (navigation bar, Edx page); shows its Content, the bound
    /// email.
    /// </summary>
    public class UserAvatar : UserControl
    {
    }
}
