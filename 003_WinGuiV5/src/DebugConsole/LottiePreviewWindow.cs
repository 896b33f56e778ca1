using System.Windows;

namespace WinGuiV5.DebugConsole
{
    /// <summary>
    /// Stands in for the debug console's Lottie animation preview (console command "lottie"): the
    /// preview needs a Lottie renderer, which is not rebuilt, so this is a plain empty window.
    /// </summary>
    public class LottiePreviewWindow : Window
    {
    }
}
