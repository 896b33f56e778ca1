using System.Windows;
using System.Windows.Threading;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.CollectionExtensions;
using DispatcherPriority = System.Windows.Threading.DispatcherPriority;
using UserControl = System.Windows.Controls.UserControl;

namespace WinGuiV5.Controls
{
    /// <summary>
    /// Interaction logic for ImageAnimation.xaml
    /// </summary>
    public partial class ImageAnimation : UserControl
    {
    }
}
