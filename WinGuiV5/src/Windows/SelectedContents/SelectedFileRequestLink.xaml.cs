/*
 * Details panel for a selected file request link; each click handler checks that the data context
 * is a FileRequestLinkViewModel, then either opens its more menu or runs one of its commands,
 * tagging the action with a metrics source.
 */
namespace WinGuiV5.Windows.SelectedContents
{
    using System.Security.Cryptography.X509Certificates;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using GalaSoft.MvvmLight.Ioc;
    using ViewModel.FileRequestLink;
    using WinGuiV5.View.ContextMenuFactory;
    using WinGuiV5.Utilities;
    using ViewModel;
    using Utilities;
    using Model;
    using Model.ErrorHandlers;

    /// <summary>
    /// Selected Tresor item panel
    /// </summary>
    public partial class SelectedFileRequestLink : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SelectedFileRequestLink" /> class.
        /// </summary>
        public SelectedFileRequestLink()
        {
            this.InitializeComponent();
        }

        private void MoreMenuButton_OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (!(this.DataContext is FileRequestLinkViewModel vm))
            {
                return;
            }

            // The menu comes from the factory in the shared container and opens at once when
            // IsOpen is set; it is tagged DetailsMore rather than Details.
            SimpleIoc.Default.GetInstance<FileRequestLinkContextMenuFactory>()
                .GetContextMenu(vm, FileRequestLinkContextMenuFactory.Usage.MoreMenu, MetricsSource.DetailsMore).IsOpen = true;
        }

        private void UrlText_OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (!(this.DataContext is FileRequestLinkViewModel vm))
            {
                return;
            }

            // If the command is not set, the null-conditional call ignores the click; Details is
            // passed as the command parameter.
            vm.CopyLinkCommand?.Execute(MetricsSource.Details);
        }

        private void DestinationText_OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (!(this.DataContext is FileRequestLinkViewModel vm))
            {
                return;
            }

            vm.OpenInCloudBrowserCommand?.Execute(MetricsSource.Details);
        }
    }
}
