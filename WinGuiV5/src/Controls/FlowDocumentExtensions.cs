/*
 * Converts a FlowDocument into one FormattedText that keeps each Run's font, size, brush, stretch
 * and decorations. GetRunsAndParagraphs walks the document in order. GetText and GetFormattedText
 * each consume that walk and must count characters the same way, so every style range lines up
 * with its text.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Documents;
using System.Windows.Media;

namespace WinGuiV5.Controls {
    public static class FlowDocumentExtensions {
        /// <summary>
        /// A Run or Paragraph is yielded when the pointer reaches its closing tag, so each appears
        /// once and a paragraph comes after all of its runs. Runs nested in other inline elements
        /// are still found, but the enclosing elements themselves are skipped.
        /// </summary>
        private static IEnumerable<TextElement> GetRunsAndParagraphs(FlowDocument doc) {
            var position = doc.ContentStart;
            while (position != null && position.CompareTo(doc.ContentEnd) <= 0) {
                if (position.GetPointerContext(LogicalDirection.Forward) == TextPointerContext.ElementEnd) {
                    var run = position.Parent as Run;
                    if (run != null) {
                        yield return run;
                    }
                    else {
                        var pr = position.Parent as Paragraph;
                        if (pr != null) {
                            yield return pr;
                        }
                    }
                }
                position = position.GetNextContextPosition(LogicalDirection.Forward);
            }
        }

        public static FormattedText GetFormattedText(this FlowDocument doc) {
            if (doc == null) {
                throw new ArgumentNullException("doc");
            }

            var ft = new FormattedText(
                GetText(doc),
                System.Globalization.CultureInfo.CurrentCulture,
                doc.FlowDirection,
                new Typeface(doc.FontFamily, doc.FontStyle, doc.FontWeight, doc.FontStretch),
                doc.FontSize,
                doc.Foreground);

            // Example: a paragraph with runs "Hi" and "you" gives the text "Hiyou" plus a newline.
            // The runs are styled at offset 0 with length 2 and at offset 2 with length 3, and the
            // paragraph end advances the offset by the newline's length.
            var offset = 0;
            foreach (var element in GetRunsAndParagraphs(doc)) {
                var run = element as Run;
                if (run != null) {
                    var length = run.Text.Length;
                    ft.SetFontFamily(run.FontFamily, offset, length);
                    ft.SetFontStyle(run.FontStyle, offset, length);
                    ft.SetFontWeight(run.FontWeight, offset, length);
                    ft.SetFontSize(run.FontSize, offset, length);

                    ft.SetForegroundBrush(run.Foreground, offset, length);
                    ft.SetFontStretch(run.FontStretch, offset, length);
                    ft.SetTextDecorations(run.TextDecorations, offset, length);
                    offset += length;
                }
                else offset += Environment.NewLine.Length;
            }

            return ft;
        }

        private static string GetText(FlowDocument doc) {
            var str = new StringBuilder();
            foreach (var element in GetRunsAndParagraphs(doc)) {
                var run = element as Run;
                str.Append(run == null ? Environment.NewLine : run.Text);
            }
            return str.ToString();
        }
    }
}
