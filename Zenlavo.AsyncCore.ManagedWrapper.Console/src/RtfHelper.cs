/*
 * Renders a console line as a WPF document paragraph: the italic timestamp, a dash separator, then
 * one run per range.
 */
using System.Windows.Documents;
using System.Windows.Media;

namespace Zenlavo.AsyncCore.ManagedWrapper.Console
{
    public static class RtfHelper
    {
        public static Paragraph ToParagraph(this ILine line)
        {
            Paragraph paragraph = new Paragraph();
            paragraph.Inlines.Add(new Run
            {
                Text = line.Date.ToString("yyyy.MM.dd hh:mm:ss.fff"),
                FontStyle = System.Windows.FontStyles.Italic
            });
            paragraph.Inlines.Add(new Run {Text = " - "});
            foreach (IRange range in line)
            {
                Run run = new Run() {Text = range.Data};
                // Only ranges with a colour get a brush, so the others inherit the paragraph's
                // foreground.
                if (range.Color != null)
                    run.Foreground = new SolidColorBrush(range.Color.Value);
                paragraph.Inlines.Add(run);
            }

            return paragraph;
        }
    }
}
