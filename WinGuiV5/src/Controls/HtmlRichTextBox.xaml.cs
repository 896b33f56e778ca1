/*
 * Shows HTML text as a FlowDocument in a RichTextBox. Each new HtmlContent is converted by
 * HtmlHandler and replaces the document, using the formatter of a notification view model when
 * that is the DataContext. IsCentered and IsSizeToContentWidth adjust the result. Width is
 * recalculated after content changes, text edits and switching sizing on.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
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
        public static readonly DependencyProperty HtmlContentProperty = DependencyProperty.Register(nameof(HtmlContent), typeof(string), typeof(HtmlRichTextBox), new PropertyMetadata(string.Empty, HtmlContentChanged));

        public static readonly DependencyProperty IsCenteredProperty = DependencyProperty.Register(nameof(IsCentered), typeof(bool), typeof(HtmlRichTextBox), new PropertyMetadata(false, OnIsCenteredChanged));

        public static readonly DependencyProperty IsSizeToContentWidthProperty = DependencyProperty.Register(nameof(IsSizeToContentWidth), typeof(bool), typeof(HtmlRichTextBox), new PropertyMetadata(false, IsSizeToContentWidthChanged));

        public HtmlRichTextBox()
        {
            this.InitializeComponent();
        }

        public string HtmlContent
        {
            get { return (string)this.GetValue(HtmlContentProperty); }
            set { this.SetValue(HtmlContentProperty, value); }
        }

        public bool IsCentered
        {
            get { return (bool)this.GetValue(IsCenteredProperty); }
            set { this.SetValue(IsCenteredProperty, value); }
        }

        private static void OnIsCenteredChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is not HtmlRichTextBox control || e.NewValue is not true)
                return;

            // Only turning centering on acts here; setting it back to false leaves the current
            // alignment, and the next HtmlContent change centers only if IsCentered is true.
            control.RichText.Document.TextAlignment = TextAlignment.Center;
        }

        private static void HtmlContentChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is not HtmlRichTextBox control)
                return;

            var html = e.NewValue as string;
            try
            {
                HtmlExtraFormatter formatter = null;
                // With any other DataContext the formatter stays null.
                if (control.DataContext is NotificationItemViewModelBase vm) formatter = vm.Formatter;
                // A new document is built on each change, so alignment has to be reapplied below
                // rather than kept from the old document.
                var document = HtmlHandler.ToFlowDocument(html, formatter, UTMsource.Notification);
                // HTML Format cannot define center text so we have it general 
                if (control.IsCentered)
                    document.TextAlignment = TextAlignment.Center;

                control.RichText.Document = document;
                control.RecalculateTextWidth();
            }
            catch (Exception ex)
            {
                App.Current.Logger.LogErrorAsync(nameof(HtmlContentChanged), ex);
                // The failed HTML is shown as raw text in one paragraph, then the exception is
                // rethrown to whoever set HtmlContent. The log call is not awaited.
                control.RichText.Document.Blocks.Clear();
                control.RichText.Document.Blocks.Add(new Paragraph(new Run(html)));
                throw;
            }
        }

        public bool IsSizeToContentWidth
        {
            get { return (bool)this.GetValue(IsSizeToContentWidthProperty); }
            set { this.SetValue(IsSizeToContentWidthProperty, value); }
        }

        private static void IsSizeToContentWidthChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is not HtmlRichTextBox control)
                return;

            control.RecalculateTextWidth();
        }

        private void RichText_TextChanged(object sender, TextChangedEventArgs e)
        {
            this.RecalculateTextWidth();
        }

        private void RecalculateTextWidth()
        {
            // Without IsSizeToContentWidth the width is left to layout.
            if (!this.IsSizeToContentWidth)
                return;

            // Somehow GetFormattedText may fail, so put it in a try-catch block
            try
            {
                // Width is the measured text width plus 20, so text measuring 180 gives 200; if
                // measuring fails, a fixed 500 is used.
                this.RichText.Width = FlowDocumentExtensions.GetFormattedText(this.RichText.Document).WidthIncludingTrailingWhitespace + 20;
            }
            catch
            {
                this.RichText.Width = 500;
            }
        }
    }
}
