/*
 * Holds a table that maps WPF TextElement predicates to an HtmlFormatInfo of optional colour,
 * margin, marker offset and list start number. The constructor stores the given dictionary as is,
 * without copying it.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

namespace WinGuiV5.ThirdParty
{
    public class HtmlExtraFormatter
    {
        public Dictionary<Func<TextElement, bool>, HtmlFormatInfo> FormatRules { get; }

        public HtmlExtraFormatter(Dictionary<Func<TextElement, bool>, HtmlFormatInfo> formatRules)
        {
            FormatRules = formatRules;
        }
    }

    public class HtmlFormatInfo
    {
        public SolidColorBrush Foreground { get; set; }
        public Thickness? Margin { get; set; }
        public int? MarkerOffset { get; set; }
        public int? ListStartNumber { get; set; }
    }
}
