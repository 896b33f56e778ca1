using System.Windows;

namespace WinGuiV5.DebugConsole
{
    /// <summary>
    /// The debug console's Lottie animation preview (console command "lottie"): a plain empty
    /// window; the program has no Lottie renderer to play an animation with.
    /// </summary>
    public class LottiePreviewWindow : Window
    {
    }
}
