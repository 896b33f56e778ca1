/*
 * Holds the predicate-to-format rules that HtmlHandler tests against each text element of a
 * converted document, applying the first matching rule's format.
 */
using System;
using System.Collections.Generic;
using System.Windows.Documents;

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
}
