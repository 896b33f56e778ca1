/*
 * Optional formatting for one rule; HtmlHandler applies only the values that are set, each to the
 * element kinds that support it.
 */
using System.Windows;
using System.Windows.Media;

namespace WinGuiV5.ThirdParty
{
    public class HtmlFormatInfo
    {
        public SolidColorBrush Foreground { get; set; }

        public Thickness? Margin { get; set; }

        public int? MarkerOffset { get; set; }

        public int? ListStartNumber { get; set; }
    }
}
