/*
 * Converts an HTML string to a WPF FlowDocument: spaces inside tag brackets are stripped, a fixed
 * stylesheet is prepended, and the markup goes through HtmlToXamlConverter and XamlReader. Two
 * walks over the document's logical tree follow. One routes every hyperlink click to the app's
 * website navigation with the given UTMsource value. The other runs only when a formatter is
 * given, and applies the first matching rule to each text element.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Windows.Documents;
using HtmlToXamlDemo;
using WinGuiV5.Services;
using WinGuiV5.Utilities;
using System.Windows;
using System.Windows.Markup;

namespace WinGuiV5.ThirdParty
{
    internal static class HtmlHandler
    {
        /// <summary>
        /// Fixed styles for body text, list items, bold text and h1–h4 headings, prepended to every
        /// input.
        /// </summary>
        private const string Css = "<style type=\"text/css\">\r\nbody {font-size:13.0px; line-height:18.0px; }\r\nli {margin-bottom:1em; }\r\nstrong {font-weight:500; }\r\nh1 {font-size:15.0px; line-height:20.0px; font-weight:600; text-align:center; margin-left:50.0px; margin-right:50px; margin-top:10.0px; margin-bottom:10px; }\r\nh2 {font-size:13.0px; line-height:17.0px; font-weight:400; text-align:center; margin-left:50.0px; margin-right:50px; margin-top:10.0px; margin-bottom:10px; }\r\nh3 {font-size:13.0px; line-height:17.0px; font-weight:600; margin-bottom:8.0px; }\r\nh4 {font-size:13.0px; line-height:17.0px; font-weight:400; margin-bottom:8.0px; }\r\np {}\r\n</style>";

        public static FlowDocument ToFlowDocument(string html, HtmlExtraFormatter formatter = null,
            UTMsource sourceForInnerLinks = UTMsource.App)
        {
            html = Css + FixHtmlFormat(html);
            // If the parsed root is not a FlowDocument this is null; both later passes then do
            // nothing and null is returned.
            FlowDocument flowDocument = XamlReader.Parse(HtmlToXamlConverter.ConvertHtmlToXaml(html, true)) as FlowDocument;

            //add some functionality
            try
            {
                // Each pass has its own try block, so a failure in one is logged and the other
                // still runs.
                HyperlinksSubscriptions(flowDocument, sourceForInnerLinks);
            }
            catch (Exception ex)
            {
                App.Current.Logger.LogErrorAsync("Unable to add subscriptions to links.", ex);
            }

            if (formatter != null)
            {
                try
                {
                    FormatInlines(flowDocument, formatter);
                }
                catch (Exception ex)
                {
                    App.Current.Logger.LogErrorAsync("Unable to apply html extra formatters.", ex);
                }
            }
            return flowDocument;
        }

        private static void FormatInlines(FlowDocument flowDocument, HtmlExtraFormatter formatter)
        {
            if (flowDocument == null)
                return;

            var rules = GetVisualChildren(flowDocument);

            foreach (var item in rules)
            {
                // Takes the first rule, in the dictionary's enumeration order, whose predicate
                // accepts the element; items that are not TextElements match no rule.
                var rule = formatter.FormatRules.FirstOrDefault(x => item is TextElement t && x.Key(t));

                // With no match, FirstOrDefault yields the default pair with a null key and value,
                // which is skipped.
                if (!rule.Equals(default(KeyValuePair<Func<TextElement, bool>, HtmlFormatInfo>)))
                    ApplyFormat(item as TextElement, rule.Value);
            }
        }

        private static void ApplyFormat(TextElement item, HtmlFormatInfo formatter)
        {
            if (item == null || formatter == null)
                return;

            if (formatter.Foreground != null)
                item.Foreground = formatter.Foreground;

            // Foreground applies to any TextElement; margin only to ListItem, Paragraph and List;
            // marker offset and start index only to List.
            switch (item)
            {
                case ListItem lI:
                    {
                        if (formatter.Margin != null)
                            lI.Margin = formatter.Margin.Value;
                    }
                    break;

                case Paragraph p:
                    {
                        if (formatter.Margin != null)
                            p.Margin = formatter.Margin.Value;
                    }
                    break;

                case List l:
                    {
                        if (formatter.Margin != null)
                            l.Margin = formatter.Margin.Value;
                        if (formatter.MarkerOffset != null)
                            l.MarkerOffset = formatter.MarkerOffset.Value;
                        if (formatter.ListStartNumber != null)
                            l.StartIndex = formatter.ListStartNumber.Value;
                    }
                    break;
            }
        }

        /// <summary>
        /// Removes spaces right after '&lt;', after '&lt;/' and right before '&gt;', leaving text
        /// between tags alone; for example "&lt; p &gt;x&lt; / p &gt;" becomes
        /// "&lt;p&gt;x&lt;/p&gt;". Null or empty input is returned unchanged.
        /// </summary>
        private static string FixHtmlFormat(string input)
        {
            if (string.IsNullOrEmpty(input))
            {
                return input;
            }

            string result = input;
            for (int i = 0; i < result.Length; i++)
            {
                if (result[i] == '<')
                {
                    while (result.Length > (i + 1) && result[i + 1] == ' ')
                    {
                        result = result.Remove(i + 1, 1);
                    }
                }

                // Follows the '<' step, so in "< / b" the '/' now sits next to '<' and the spaces
                // after it are removed too.
                if (result.Length > (i + 1) && result[i] == '<' && result[i + 1] == '/')
                {
                    while (result.Length > (i + 2) && result[i + 2] == ' ')
                    {
                        result = result.Remove(i + 2, 1);
                    }
                }

                if (result[i] == '>')
                {
                    while (i > 0 && result[i - 1] == ' ')
                    {
                        // Stepping i back keeps it on the '>' while the spaces before it are
                        // removed.
                        result = result.Remove(i - 1, 1); --i;
                    }
                }
            }

            return result;
        }

        private static void HyperlinksSubscriptions(FlowDocument flowDocument, UTMsource sourceForInnerLinks = UTMsource.App)
        {
            if (flowDocument == null)
                return;

            GetVisualChildren(flowDocument).OfType<Hyperlink>().ToList().ForEach(i =>
            {
                // Each click opens the link's absolute URI through CommonUtils.NavigateToWebsite,
                // tagged with the sourceForInnerLinks value given to ToFlowDocument.
                i.RequestNavigate += (_, args) =>
                {
                    CommonUtils.NavigateToWebsite(args.Uri.AbsoluteUri, sourceForInnerLinks);
                };
            });
        }

        /// <summary>
        /// Yields every logical-tree descendant of root, each parent before its children; children
        /// that are not DependencyObjects, such as strings, are skipped.
        /// </summary>
        private static IEnumerable<DependencyObject> GetVisualChildren(DependencyObject root, int depth = 0)
        {
            foreach (DependencyObject child in LogicalTreeHelper.GetChildren(root).OfType<DependencyObject>())
            {
                yield return child;
                foreach (DependencyObject c in GetVisualChildren(child, depth + 1))
                {
                    yield return c;
                }
            }
        }

    }

}
