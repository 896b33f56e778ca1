using GalaSoft.MvvmLight.Ioc;
using WinGuiV5.Services;

namespace WinGuiV5.Utilities
{
    /// <summary>
    /// The tray icon's balloon tips for code that has no ISystrayService injected: Instance is the
    /// registered ISystrayService, which owns the tray icon.
    /// </summary>
    public static class NotifyIconManager
    {
        public static ISystrayService Instance => SimpleIoc.Default.GetInstance<ISystrayService>();
    }
}
