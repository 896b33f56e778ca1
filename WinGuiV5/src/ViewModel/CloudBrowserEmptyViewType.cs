using System.Windows;

namespace WinGuiV5.ViewModel
{
    /// <summary>
    /// Different user controls in cloud browser, can be replaced if needed.
    /// </summary>
    public enum CloudBrowserEmptyViewType
    {
        /// <summary>
        /// None is 0 and the default.
        /// </summary>
        None, Loading, Normal, NetworkError, Reader
    }
}
