using System.ComponentModel;

namespace WinGuiV5.DebugConsole
{
    /// <summary>
    /// Console skins; the description is the resource dictionary file under DebugConsole/Styles.
    /// </summary>
    public enum ColorTheme
    {
        [Description("Default.xaml")]
        Default
    }
}
