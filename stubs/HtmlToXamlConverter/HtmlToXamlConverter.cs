// Stand-in for HtmlToXamlConverter of the WPF SDK sample "HtmlToXamlDemo" (namespace HtmlToXamlDemo):
// ConvertHtmlToXaml, the one member WinGuiV5 (ThirdParty/HtmlHandler) calls. Converts the HTML the
// client shows (notification and what's-new texts) into FlowDocument XAML: p/div, h1-h6, br, ul/ol/li,
// b/strong, i/em, u, a href, span; style, script and head contents are dropped; entities decoded.
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;

namespace HtmlToXamlDemo
{
    public static class HtmlToXamlConverter
    {
        private const string XamlNamespace = "http://schemas.microsoft.com/winfx/2006/xaml/presentation";
        private static readonly Regex Token = new Regex(@"<!--.*?-->|<(/?)([a-zA-Z0-9]+)([^>]*?)(/?)>|[^<]+|<", RegexOptions.Singleline);
        private static readonly Regex Href = new Regex(@"href\s*=\s*(?:""([^""]*)""|'([^']*)'|([^\s>]+))", RegexOptions.IgnoreCase);
        private static readonly HashSet<string> Dropped = new HashSet<string>(StringComparer.OrdinalIgnoreCase) { "style", "script", "head", "title" };
        private static readonly HashSet<string> Blocks = new HashSet<string>(StringComparer.OrdinalIgnoreCase) { "p", "div", "h1", "h2", "h3", "h4", "h5", "h6", "li", "blockquote" };

        /// <summary>
        /// The XAML of a FlowDocument (asFlowDocument) or of a Section holding the converted content.
        /// </summary>
        public static string ConvertHtmlToXaml(string htmlString, bool asFlowDocument)
        {
            var builder = new StringBuilder();
            using (var writer = XmlWriter.Create(builder, new XmlWriterSettings { OmitXmlDeclaration = true }))
            {
                writer.WriteStartElement(asFlowDocument ? "FlowDocument" : "Section", XamlNamespace);
                new Converter(writer).Convert(htmlString ?? string.Empty);
                writer.WriteEndElement();
            }

            return builder.ToString();
        }

        private class Converter
        {
            private readonly XmlWriter _writer;
            // open XAML elements: the HTML tag that opened each ("" for an implicit Paragraph)
            private readonly Stack<string> _open = new Stack<string>();
            private int _dropDepth;

            public Converter(XmlWriter writer)
            {
                _writer = writer;
            }

            private bool InParagraph => _open.Count > 0 && IsParagraphTag(_open.Peek());

            private static bool IsParagraphTag(string tag) => tag == "" || (Blocks.Contains(tag) && tag != "li" && tag != "div" && tag != "blockquote") || tag == "li-p";

            private bool InInlineContext => _open.Count > 0 && (InParagraph || !Blocks.Contains(_open.Peek()) && _open.Peek() != "ul" && _open.Peek() != "ol" && _open.Peek() != "li" && _open.Peek() != "div" && _open.Peek() != "blockquote");

            public void Convert(string html)
            {
                foreach (Match token in Token.Matches(html))
                {
                    if (token.Value.StartsWith("<!--", StringComparison.Ordinal))
                        continue;

                    if (!token.Groups[2].Success)
                    {
                        if (_dropDepth == 0)
                            Text(WebUtility.HtmlDecode(token.Value));
                        continue;
                    }

                    var tag = token.Groups[2].Value.ToLowerInvariant();
                    var closing = token.Groups[1].Value == "/";
                    var selfClosing = token.Groups[4].Value == "/";

                    if (Dropped.Contains(tag))
                    {
                        if (!selfClosing)
                            _dropDepth = Math.Max(0, _dropDepth + (closing ? -1 : 1));
                        continue;
                    }

                    if (_dropDepth > 0)
                        continue;

                    if (closing)
                        Close(tag);
                    else
                        Open(tag, token.Groups[3].Value, selfClosing);
                }

                while (_open.Count > 0)
                    Pop();
            }

            private void Text(string text)
            {
                text = Regex.Replace(text, @"\s+", " ");
                if (text.Trim().Length == 0 && !InInlineContext)
                    return;

                EnsureInline();
                _writer.WriteStartElement("Run", XamlNamespace);
                _writer.WriteString(text);
                _writer.WriteEndElement();
            }

            /// <summary>
            /// Inline content needs a Paragraph: inside a list item or at the top an implicit one is opened.
            /// </summary>
            private void EnsureInline()
            {
                if (InInlineContext)
                    return;

                if (_open.Count > 0 && (_open.Peek() == "ul" || _open.Peek() == "ol"))
                    Open("li", string.Empty, false);

                _writer.WriteStartElement("Paragraph", XamlNamespace);
                _open.Push(_open.Count > 0 && _open.Peek() == "li" ? "li-p" : "");
            }

            private void Open(string tag, string attributes, bool selfClosing)
            {
                switch (tag)
                {
                    case "br":
                        EnsureInline();
                        _writer.WriteStartElement("LineBreak", XamlNamespace);
                        _writer.WriteEndElement();
                        return;
                    case "p":
                    case "div":
                    case "blockquote":
                    case "h1":
                    case "h2":
                    case "h3":
                    case "h4":
                    case "h5":
                    case "h6":
                        while (InInlineContext)
                            Pop();
                        if (_open.Count > 0 && (_open.Peek() == "ul" || _open.Peek() == "ol"))
                            Open("li", string.Empty, false);
                        _writer.WriteStartElement(tag == "div" || tag == "blockquote" ? "Section" : "Paragraph", XamlNamespace);
                        if (tag[0] == 'h')
                        {
                            _writer.WriteAttributeString("FontWeight", "Bold");
                            _writer.WriteAttributeString("FontSize", (22 - 2 * (tag[1] - '0')).ToString());
                        }
                        break;
                    case "ul":
                    case "ol":
                        while (InInlineContext)
                            Pop();
                        _writer.WriteStartElement("List", XamlNamespace);
                        _writer.WriteAttributeString("MarkerStyle", tag == "ol" ? "Decimal" : "Disc");
                        break;
                    case "li":
                        while (_open.Count > 0 && _open.Peek() != "ul" && _open.Peek() != "ol")
                            Pop();
                        if (_open.Count == 0)
                        {
                            _writer.WriteStartElement("List", XamlNamespace);
                            _open.Push("ul");
                        }
                        _writer.WriteStartElement("ListItem", XamlNamespace);
                        break;
                    case "b":
                    case "strong":
                    case "i":
                    case "em":
                    case "u":
                    case "a":
                    case "span":
                        EnsureInline();
                        _writer.WriteStartElement(tag == "b" || tag == "strong" ? "Bold" : tag == "i" || tag == "em" ? "Italic" : tag == "u" ? "Underline" : tag == "a" ? "Hyperlink" : "Span", XamlNamespace);
                        // Only href is read from the attributes; style and all other attributes
                        // are ignored in this stub, unlike the SDK sample, which applies inline
                        // CSS such as fonts and colours.
                        var href = tag == "a" ? Href.Match(attributes) : null;
                        if (href != null && href.Success)
                        {
                            var uri = WebUtility.HtmlDecode(href.Groups[1].Success ? href.Groups[1].Value : href.Groups[2].Success ? href.Groups[2].Value : href.Groups[3].Value);
                            if (Uri.TryCreate(uri, UriKind.Absolute, out _))
                                _writer.WriteAttributeString("NavigateUri", uri);
                        }
                        break;
                    default:
                        // Table tags also land here, so cell text runs on inside the surrounding
                        // paragraph in this stub, unlike the SDK sample, which builds a XAML
                        // Table.
                        return; // unknown tags are transparent: their content is kept
                }

                _open.Push(tag);
                if (selfClosing)
                    Close(tag);
            }

            private void Close(string tag)
            {
                if (!_open.Contains(tag))
                    return;

                while (_open.Count > 0)
                {
                    var top = _open.Peek();
                    Pop();
                    if (top == tag)
                        return;
                }
            }

            private void Pop()
            {
                _open.Pop();
                _writer.WriteEndElement();
            }
        }
    }
}
