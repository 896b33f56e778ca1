/*
 * Code-behind for a cloud-browser view on the links tab. It supplies the inherited browsing logic
 * with its view model and toolbar, and routes each drag and key event to the inherited handler of
 * the same kind.
 */
using System.Windows;
using System.Windows.Input;
using WinGuiV5.View.Components;
using WinGuiV5.ViewModel;

namespace WinGuiV5.View
{
    public partial class LinksTabCloudBrowserView
    {
        /// <summary>
        /// Hard cast: a DataContext of another type throws InvalidCastException, and a null
        /// DataContext yields null.
        /// </summary>
        protected override TresorsPage2ViewModel ViewModel => (TresorsPage2ViewModel)DataContext;

        protected override CloudBrowserToolbar GetToolbar()
        {
            return Toolbar;
        }

        public LinksTabCloudBrowserView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Each wrapper only forwards to the inherited handler, so drag and key behaviour stays in
        /// the shared base logic.
        /// </summary>
        private void LinksTabCloudBrowserView_OnDragLeave(object sender, DragEventArgs e)
        {
            OnDragLeave(sender, e);
        }

        private void LinksTabCloudBrowserView_OnDragOver(object sender, DragEventArgs e)
        {
            OnDragOver(sender, e);
        }

        private void LinksTabCloudBrowserView_OnDrop(object sender, DragEventArgs e)
        {
            OnDrop(sender, e);
        }

        private void LinksTabCloudBrowserView_OnKeyUp(object sender, KeyEventArgs e)
        {
            OnKeyUp(sender, e);
        }

        private void LinksTabCloudBrowserView_OnKeyDown(object sender, KeyEventArgs e)
        {
            OnKeyDown(sender, e);
        }
    }
}
