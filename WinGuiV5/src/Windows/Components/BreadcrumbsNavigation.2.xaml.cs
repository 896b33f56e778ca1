/*
 * Breadcrumb bar that hands its XAML root button and list box to the base class. It forwards the
 * Loaded, Unloaded and list box SizeChanged events to base handlers, which follow navigation and
 * shorten the trail.
 */
using System.Windows;
using System.Windows.Controls;
using WinGuiV5.ViewModel.CloudItemViewModels;

namespace WinGuiV5.Windows.Components
{
    public partial class BreadcrumbsNavigation : BreadcrumbsNavigationBase
    {
        /// <summary>
        /// The base getters return null unless overridden, so these overrides are what let the base
        /// width check reach the named XAML elements.
        /// </summary>
        protected override Button MyRootButton => RootButton;
        protected override ListBox MyListBox => ListBox;

        public BreadcrumbsNavigation()
        {
            InitializeComponent();
        }

        private void BreadcrumbsNavigation_OnLoaded(object sender, RoutedEventArgs e)
        {
            OnLoaded(sender, e);
        }

        private void BreadcrumbsNavigation_OnUnloaded(object sender, RoutedEventArgs e)
        {
            OnUnloaded(sender, e);
        }

        private void ListBox_OnSizeChanged(object sender, SizeChangedEventArgs e)
        {
            OnSizeChanged(sender, e);
        }
    }
}
