/*
 * Shows a PDF page inside a WebView2 control. When an item loads, its page is saved once as a
 * single-page PDF file next to the view model's path, and the browser is sent to that file with
 * the viewer's toolbars hidden. The async load work runs without being awaited, and its try/catch
 * swallows every exception.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using System.Windows;
using GalaSoft.MvvmLight.Ioc;
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.Wpf;
using PdfSharp.Pdf;
using WinGuiV5.Utilities;

namespace WinGuiV5.Windows.PdfAnnotation
{
    public partial class DialogOverlayWebView : Window
    {
        private SignRequestAnnotationViewModel Context
        {
            get { return DataContext as SignRequestAnnotationViewModel; }
        }

        public DialogOverlayWebView()
        {
            InitializeComponent();
            // The view model comes from the shared container, so Context can cast DataContext back
            // to it.
            DataContext = SimpleIoc.Default.GetInstance<SignRequestAnnotationViewModel>();
        }

        private void OnItemLoaded(object sender, RoutedEventArgs e)
        {
            // A RoutedEventHandler cannot return a Task, so the load work is handed to a
            // fire-and-forget helper.
            TaskUtilities.FireAndForgetQuietAsync(Page_OnLoadedAsync(sender, e), null);
        }

        private void OnItemUnloaded(object sender, RoutedEventArgs e)
        {
        }

        private async Task Page_OnLoadedAsync(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!(sender is WebView2 webView)) return;
                // Each WebView2 is bound to a Page item; any other sender or data context is
                // ignored.
                if (!(webView.DataContext is Page page)) return;
                
                // For example, a Context.Path of doc.pdf and page Index 2 give doc.pdf.2.pdf.
                var path = $"{Context.Path}.{page.Index}.pdf";

                // The file is written only if it does not exist, so later loads reuse it.
                if (!File.Exists(path))
                {
                    var tmpdoc = new PdfDocument();
                    tmpdoc.AddPage(page.PdfPage);
                    tmpdoc.Save(path);
                }

                var e1 = await CoreWebView2Environment.CreateAsync(null, null, new CoreWebView2EnvironmentOptions("--enable-features=OverlayScrollbar"));

                await webView.EnsureCoreWebView2Async(e1);

                // The fragment tells the PDF viewer to hide its toolbar, navigation panes,
                // scrollbar, status bar and messages.
                webView.CoreWebView2.Navigate(@"file:\\" + path + @"#toolbar=0&navpanes=0&scrollbar=0&statusbar=0&messages=0&scrollbar=0");
            }
            catch { }
        }
    }
}
