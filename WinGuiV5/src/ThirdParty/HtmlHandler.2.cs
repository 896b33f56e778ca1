/*
 * Converts an HTML fragment into a WPF FlowDocument. The fixed CSS block is prepended and stray
 * spaces inside tag brackets are removed first. HtmlToXamlConverter then produces XAML, which
 * XamlReader parses. The document's logical tree is then walked twice: once to hook every
 * hyperlink to the site navigator, and once, if a formatter is given, to apply the first matching
 * format rule to each text element. Failures in either walk are logged and the document is still
 * returned. A parse failure is not caught here.
 */
namespace WinGuiV5.ThirdParty
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Markup;
    using System.Windows.Media;
    using WinGuiV5.Services;
    using WinGuiV5.Utilities;

    internal static class HtmlHandler
    {
        /// <summary>
        /// Prepended to every input, so the converter always sees these style rules ahead of the
        /// content.
        /// </summary>
        private const string Css = @"<style type=""text/css"">
body {font-size:13.0px; line-height:18.0px; }
li {margin-bottom:1em; }
strong {font-weight:500; }
h1 {font-size:15.0px; line-height:20.0px; font-weight:600; text-align:center; margin-left:50.0px; margin-right:50px; margin-top:10.0px; margin-bottom:10px; }
h2 {font-size:13.0px; line-height:17.0px; font-weight:400; text-align:center; margin-left:50.0px; margin-right:50px; margin-top:10.0px; margin-bottom:10px; }
h3 {font-size:13.0px; line-height:17.0px; font-weight:600; margin-bottom:8.0px; }
h4 {font-size:13.0px; line-height:17.0px; font-weight:400; margin-bottom:8.0px; }
p {}
</style>";

        public static FlowDocument ToFlowDocument(string html, HtmlExtraFormatter formatter = null, UTMsource sourceForInnerLinks = UTMsource.App)
        {
            // Only the caller's HTML is normalized; the CSS block is concatenated afterwards
            // unchanged.
            html = Css + FixHtmlFormat(html);
            string xamlString = HtmlToXamlDemo.HtmlToXamlConverter.ConvertHtmlToXaml(html, true);
            // The "as" cast yields null when the parsed root is not a FlowDocument. Both helpers
            // then return early, and null is returned.
            var flowDocument = XamlReader.Parse(xamlString) as FlowDocument;

            try
            {
                HyperlinksSubscriptions(flowDocument, sourceForInnerLinks);
            }
            catch (Exception ex)
            {
                // The log call is not awaited, so conversion continues without waiting for the
                // write.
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
            {
                return;
            }

            var visualChildren = GetVisualChildren(flowDocument).ToList();

            foreach (var item in visualChildren)
            {
                // The first rule whose predicate accepts the element wins, so the order of
                // FormatRules decides conflicts. Children that are not TextElements never match.
                var rule = formatter.FormatRules.FirstOrDefault(x =>
                {
                    if (!(item is TextElement element))
                    {
                        return false;
                    }

                    return x.Key(element);
                });

                // No match leaves FirstOrDefault returning a default pair with a null predicate
                // and null info, which is detected here.
                if (EqualityComparer<KeyValuePair<Func<TextElement, bool>, HtmlFormatInfo>>.Default.Equals(rule, default))
                {
                    continue;
                }

                // The cast holds because only TextElements can satisfy a rule.
                ApplyFormat((TextElement)item, rule.Value);
            }
        }

        private static void ApplyFormat(TextElement item, HtmlFormatInfo formatter)
        {
            if (item == null || formatter == null)
            {
                return;
            }

            // Foreground applies to any text element. Margin and list settings apply only to the
            // element types handled below.
            if (formatter.Foreground != null)
            {
                item.Foreground = formatter.Foreground;
            }

            switch (item)
            {
                // A ListItem or Paragraph without a Margin in the rule matches no case and keeps
                // its margin.
                case ListItem listItem when formatter.Margin.HasValue:
                    listItem.Margin = formatter.Margin.Value;
                    break;

                case Paragraph paragraph when formatter.Margin.HasValue:
                    paragraph.Margin = formatter.Margin.Value;
                    break;

                // For a List, each of the three settings is applied independently when present.
                case List list:
                {
                    if (formatter.Margin.HasValue)
                    {
                        list.Margin = formatter.Margin.Value;
                    }

                    if (formatter.MarkerOffset.HasValue)
                    {
                        list.MarkerOffset = formatter.MarkerOffset.Value;
                    }

                    if (formatter.ListStartNumber.HasValue)
                    {
                        list.StartIndex = formatter.ListStartNumber.Value;
                    }

                    break;
                }
            }
        }

        /// <summary>
        /// Strips spaces directly after '&lt;', after "&lt;/", and directly before '&gt;'. For
        /// example, "&lt; / p &gt;" becomes "&lt;/p &gt;" at the '&lt;' and then "&lt;/p&gt;" at
        /// the '&gt;'. Only the space character is removed, and any '&gt;' in plain text also loses
        /// the spaces before it.
        /// </summary>
        private static string FixHtmlFormat(string input)
        {
            if (string.IsNullOrEmpty(input))
            {
                return input;
            }

            var str = input;

            for (var i = 0; i < str.Length; i++)
            {
                if (str[i] == '<')
                {
                    while (str.Length > i + 1 && str[i + 1] == ' ')
                    {
                        str = str.Remove(i + 1, 1);
                    }
                }

                if (str.Length > i + 1 && str[i] == '<' && str[i + 1] == '/')
                {
                    while (str.Length > i + 2 && str[i + 2] == ' ')
                    {
                        str = str.Remove(i + 2, 1);
                    }
                }

                if (str[i] == '>')
                {
                    while (i > 0 && str[i - 1] == ' ')
                    {
                        str = str.Remove(i - 1, 1);
                        // Removing the character before the '>' shifts it left, so i is moved back
                        // to stay on it.
                        i--;
                    }
                }
            }

            return str;
        }

        private static void HyperlinksSubscriptions(FlowDocument flowDocument, UTMsource sourceForInnerLinks = UTMsource.App)
        {
            if (flowDocument == null)
            {
                return;
            }

            // Each hyperlink forwards its absolute URI, tagged with the given UTM source, to
            // CommonUtils.NavigateToWebsite. A fresh document is built per call, so each link gets
            // one handler.
            GetVisualChildren(flowDocument).OfType<Hyperlink>().ToList().ForEach(i =>
            {
                i.RequestNavigate += (_, args) => CommonUtils.NavigateToWebsite(args.Uri.AbsoluteUri, sourceForInnerLinks);
            });
        }

        /// <summary>
        /// Lazily yields all logical descendants depth-first, each parent before its children.
        /// Non-DependencyObject children such as raw strings are skipped.
        /// </summary>
        private static IEnumerable<DependencyObject> GetVisualChildren(DependencyObject root, int depth = 0)
        {
            foreach (var child in LogicalTreeHelper.GetChildren(root).OfType<DependencyObject>())
            {
                yield return child;
                foreach (var c in GetVisualChildren(child, depth + 1))
                {
                    yield return c;
                }
            }
        }
    }
}
