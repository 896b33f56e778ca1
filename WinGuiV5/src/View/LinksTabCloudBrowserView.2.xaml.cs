/*
 * Concrete cloud browser view: its DataContext serves as the view model, the toolbar is the XAML
 * element named Toolbar, and each WPF event handler forwards to the shared base-class logic.
 */
using System.Windows;
using System.Windows.Input;
using WinGuiV5.ViewModel;

namespace WinGuiV5.View
{
    public partial class LinksTabCloudBrowserView
    {
        /// <summary>
        /// A direct cast, so a DataContext of any other type throws InvalidCastException when a
        /// handler reads it.
        /// </summary>
        protected override TresorsPage2ViewModel ViewModel => (TresorsPage2ViewModel)DataContext;

        protected override Components.CloudBrowserToolbar GetToolbar()
        {
            return Toolbar;
        }

        public LinksTabCloudBrowserView()
        {
            InitializeComponent();
        }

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
