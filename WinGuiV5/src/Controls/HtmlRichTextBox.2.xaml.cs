/*
 * A RichTextBox that renders an HTML string. Each HtmlContent change is converted by HtmlHandler
 * into a FlowDocument and shown in RichText; the formatter of a NotificationItemViewModelBase data
 * context is used when there is one. IsCentered centers the document text. IsSizeToContentWidth
 * makes the width follow the measured text, recalculated after new content, on text edits and when
 * the flag changes. A failed conversion logs the error, shows the raw HTML as plain text and
 * rethrows.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using WinGuiV5.Controls;
using WinGuiV5.Services;
using WinGuiV5.ThirdParty;
using WinGuiV5.ViewModel.NotificationFramework;

namespace WinGuiV5.Controls
{
    /// <summary>
    /// Interaction logic for HtmlRichTextBox.xaml
    /// </summary>
    public partial class HtmlRichTextBox : RichTextBox
    {
        public HtmlRichTextBox()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Html content property with change handling.
        /// </summary>
        public static readonly DependencyProperty HtmlContentProperty = DependencyProperty.Register("HtmlContent",
            typeof(string), typeof(HtmlRichTextBox), new PropertyMetadata(string.Empty, HtmlContentChanged));

        /// <summary>
        /// Html content property.
        /// </summary>
        public string HtmlContent
        {
            get => (string)GetValue(HtmlContentProperty);
            set => SetValue(HtmlContentProperty, value);
        }

        /// <summary>
        /// IsCentered property.
        /// </summary>
        public static readonly DependencyProperty IsCenteredProperty =
            DependencyProperty.Register("IsCentered", typeof(bool), typeof(HtmlRichTextBox),
                new PropertyMetadata(false, OnIsCenteredChanged));

        /// <summary>
        /// Is Centered Property.
        /// </summary>
        public bool IsCentered
        {
            get => (bool)GetValue(IsCenteredProperty);
            set => SetValue(IsCenteredProperty, value);
        }

        static void OnIsCenteredChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is HtmlRichTextBox control)
            {
                // Only true acts, so turning IsCentered off leaves the current alignment
                // unchanged. The next HtmlContent change builds a new document that is centered
                // only if the flag is still true.
                if ((bool)e.NewValue)
                {
                    control.RichText.Document.TextAlignment = TextAlignment.Center;
                }
            }
        }

        static void HtmlContentChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is HtmlRichTextBox control)
            {
                var html = e.NewValue as string;
                try
                {
                    HtmlExtraFormatter formatter = null;
                    // The data context is read when the content changes, so content set before the
                    // DataContext arrives is converted with a null formatter.
                    var notificationVM = control.DataContext as NotificationItemViewModelBase;

                    if (notificationVM != null)
                    {
                        formatter = notificationVM.Formatter;
                    }

                    var doc = HtmlHandler.ToFlowDocument(html, formatter, UTMsource.Notification);

                    // The new document replaces the old one, so centering must be applied again
                    // here; OnIsCenteredChanged only acts when the flag itself changes.
                    if (control.IsCentered)
                    {
                        doc.TextAlignment = TextAlignment.Center;
                    }
                    control.RichText.Document = doc;
                    control.RecalculateTextWidth();
                }
                catch (Exception ex)
                {
                    App.Current.Logger.LogErrorAsync("HtmlContentChanged", ex);
                    // The fallback clears the blocks of the current document and adds the raw html
                    // as a single paragraph of plain text. The exception is still rethrown to the
                    // caller.
                    control.RichText.Document.Blocks.Clear();
                    control.RichText.Document.Blocks.Add(new Paragraph(new Run(html)));
                    throw;
                }
            }
        }

        /// <summary>
        /// IsSizeToContentWidth Dependency property.
        /// </summary>
        public static readonly DependencyProperty IsSizeToContentWidthProperty = DependencyProperty.Register("IsSizeToContentWidth",
            typeof(bool), typeof(HtmlRichTextBox), new PropertyMetadata(false, IsSizeToContentWidthChanged));

        public bool IsSizeToContentWidth
        {
            get => (bool)GetValue(IsSizeToContentWidthProperty);
            set => SetValue(IsSizeToContentWidthProperty, value);
        }

        static void IsSizeToContentWidthChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is HtmlRichTextBox control)
            {
                control.RecalculateTextWidth();
            }
        }

        /// <summary>
        /// Edits to the text resize the box while IsSizeToContentWidth is true.
        /// </summary>
        private void RichText_TextChanged(object sender, TextChangedEventArgs e)
        {
            RecalculateTextWidth();
        }

        private void RecalculateTextWidth()
        {
            // Without the flag, the width is left as it is, including any width set by an earlier
            // recalculation.
            if (IsSizeToContentWidth)
            {
                try
                {
                    // Adds 20 to the measured width including trailing spaces; for example, text
                    // measured at 180 gets width 200. Any failure while measuring falls back to a
                    // fixed width of 500.
                    RichText.Width = RichText.Document.GetFormattedText().WidthIncludingTrailingWhitespace + 20;
                }
                catch
                {
                    RichText.Width = 500;
                }
            }
        }
    }
}
