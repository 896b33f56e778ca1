/*
 * Code-behind for a link details panel. Clicking the main grid moves keyboard focus to it. The
 * hover button's handler only records metrics: it adds a LiveLinkFlow event, then updates the
 * flow's "other_uploads" and "temporary_uploads" properties.
 */
using System.Windows.Input;
using WinGuiV5.Services;
using WinGuiV5.Utilities;
using WinGuiV5.ViewModel;

namespace WinGuiV5.Windows.SelectedContents
{
    /// <summary>
    ///     Interaction logic for SelectedEncryptedLink.xaml
    /// </summary>
    public partial class SelectedEncryptedLink
    {
        public SelectedEncryptedLink()
        {
            InitializeComponent();
        }

        private void MainGrid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            MainGrid.Focus();
        }

        private void HoverButton_PreviewMouseLeftButtonUp_1(object sender, MouseButtonEventArgs e)
        {
            if (!(DataContext is LinkViewModel viewModel))
            {
                return;
            }

            // The event type depends on CanInactivate: true logs a deactivate click and false an
            // activate click. The item kind is "file" for a file link, "folder" for a directory
            // link that is not a tresor, and "tresor" otherwise.
            UserSessionLogger.Helper.AddFlow(MetricsFlow.LiveLinkFlow, 
                viewModel.CanInactivate ? ExtendedMetricsType.LiveLinkDetailsContextMenuDeactivateLinkClick : ExtendedMetricsType.LiveLinkDetailsContextMenuActivateLinkClick,
                MetricsSource.Details,
                viewModel.IsFileLink ? "file" : viewModel.IsDirectoryLinkButNotTresor ? "folder" : "tresor",
                true);
            UserSessionLogger.Helper.UpdateProperty(MetricsFlow.LiveLinkFlow, "other_uploads", viewModel.IsInOtherUploads.ToMetricsBool());

            var coreService = GalaSoft.MvvmLight.Ioc.SimpleIoc.Default.GetInstance<ICoreService>();
            // The auto-deletion flag is read from the core service's cached userspace state at the
            // moment of the click.
            UserSessionLogger.Helper.UpdateProperty(MetricsFlow.LiveLinkFlow, "temporary_uploads", coreService.Cache.UserspaceState.IsLiveLinkAutoDeletionEnabled.ToMetricsBool());
        }
    }
}
