using System;
using Zenlavo.AsyncApi.Messages;

namespace WinGuiV5.ViewModel.NotificationFramework
{
    /// <summary>
    /// The notification state names its ribbon colour as text; these turn that text (enum names,
    /// case-insensitive) and the icon into what the view models show.
    /// </summary>
    public static class NotificationFrameworkExtensions
    {
        /// <summary>
        /// The image file name part of an icon, e.g. Info gives "info".
        /// </summary>
        public static string ToImageString(this ActiveNotificationState.Types.Icon icon)
        {
            return icon.ToString().ToLowerInvariant();
        }

        /// <summary>
        /// Unknown text gives Blue, the first colour.
        /// </summary>
        public static NotificationFrameworkRibbonColor ToRibbonColor(this string color)
        {
            return Enum.TryParse(color, true, out NotificationFrameworkRibbonColor result) ? result : NotificationFrameworkRibbonColor.Blue;
        }
    }
}
