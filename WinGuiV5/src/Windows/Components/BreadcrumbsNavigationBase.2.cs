/*
 * Shared logic for breadcrumb bars bound to a TresorsPage2ViewModel. While loaded, the control
 * listens for the view model's NavigationFinished event and rebuilds Items on the GUI thread from
 * the new location, leaving the list empty at the root tresor. Each rebuild arms a one-shot flag.
 * The next list box size change then checks whether the trail fits beside the root button and, if
 * not, swaps leading crumbs for a placeholder. Subclasses supply the button and list box and may
 * override how crumbs are built.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using GalaSoft.MvvmLight.Ioc;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Services;
using WinGuiV5.Utilities;
using WinGuiV5.ViewModel;
using WinGuiV5.ViewModel.CloudItemViewModels;

namespace WinGuiV5.Windows.Components
{
    public class BreadcrumbsNavigationBase : UserControl
    {
        public static readonly DependencyProperty ItemsProperty = DependencyProperty.Register(
          "Items", typeof(ObservableCollection<BreadcrumbItemViewModel>), typeof(BreadcrumbsNavigation), new PropertyMetadata(null));

        private readonly ITresorService _tresorService;
        /// <summary>
        /// Set after each rebuild and cleared by the first size check that follows, so trimming
        /// happens at most once per navigation. The resize caused by trimming does not trim again.
        /// </summary>
        private bool _canCheckListWidth;

        protected TresorsPage2ViewModel ViewModel => (TresorsPage2ViewModel)DataContext;

        protected virtual Button MyRootButton { get; }
        protected virtual ListBox MyListBox { get; }

        public ObservableCollection<BreadcrumbItemViewModel> Items
        {
            get { return (ObservableCollection<BreadcrumbItemViewModel>)GetValue(ItemsProperty); }
            set { SetValue(ItemsProperty, value); }
        }

        public BreadcrumbsNavigationBase()
        {
            _tresorService = SimpleIoc.Default.GetInstance<ITresorService>();
            Items = new ObservableCollection<BreadcrumbItemViewModel>();
        }

        protected void OnLoaded(object sender, RoutedEventArgs e)
        {
            // Subscribes only if DataContext is already set at load time; OnUnloaded removes the
            // same handler, so an unloaded control stops receiving navigation events.
            ViewModel?.Let(vm => vm.NavigationFinished += NavigationFinished);
        }

        protected void OnUnloaded(object sender, RoutedEventArgs e)
        {
            ViewModel?.Let(vm => vm.NavigationFinished -= NavigationFinished);
        }

        /// <summary>
        /// Builds the trail as one crumb for the tresor's top level (empty path), followed by one
        /// crumb per sub path returned for relPath. Every crumb carries the current tresor id and
        /// trash flag.
        /// </summary>
        protected virtual List<BreadcrumbItemViewModel> GetBreadcrumbs(TresorId tresorId, string relPath,
            bool isTrash)
        {
            var paths = PathUtilities.RelPathUtils.GetAllSubRelPaths(relPath);
            var breadcrumbs = new List<BreadcrumbItemViewModel> { new BreadcrumbItemViewModel(tresorId, string.Empty, isTrash) };
            breadcrumbs.AddRange(paths.Select(subRelPath => new BreadcrumbItemViewModel(tresorId, subRelPath, isTrash)));
            return breadcrumbs;
        }

        private void NavigationFinished(TresorId tresorId, string relPath, bool isTrash)
        {
            // Runs on the GUI thread because Items feeds the list box. At the root tresor the
            // trail stays empty and the width check is not armed.
            DispatcherExtensions.RunOnGui(() =>
            {
                Items.Clear();
                if (tresorId == _tresorService.GetRootTresorId())
                    return;
                foreach (var breadcrumb in GetBreadcrumbs(tresorId, relPath, isTrash))
                    Items.Add(breadcrumb);
                _canCheckListWidth = true;
            });
        }

        protected void OnSizeChanged(object sender, SizeChangedEventArgs e)
        {
            DispatcherExtensions.RunOnGui(() =>
            {
                if (!_canCheckListWidth)
                    return;
                _canCheckListWidth = false;
                // Leaves the trail untouched when the width beside the root button exceeds the
                // list's width, meaning every crumb already fits.
                if (ActualWidth - MyRootButton.ActualWidth > MyListBox.ActualWidth)
                    return;

                // Starting from the list width plus 31, the loop subtracts item widths from the
                // left until the rest fits beside the root button. Example: control 500, root
                // button 100, list 600, items 150 each gives 631, then 481, then 331, which is
                // below 400, so two crumbs are hidden.
                var remainingWidth = 31 + MyListBox.ActualWidth;
                var itemsToHide = 0;
                for (var i = 0; i < MyListBox.Items.Count; i++)
                {
                    itemsToHide = i + 1;
                    var container = (ListBoxItem)MyListBox.ItemContainerGenerator.ContainerFromItem(MyListBox.Items[i]);
                    remainingWidth -= container.ActualWidth;
                    if (ActualWidth - MyRootButton.ActualWidth > remainingWidth)
                        break;
                }

                // The placeholder goes in at index 0, so removing index 1 itemsToHide times drops
                // the leading crumbs while the placeholder stays first.
                Items.Insert(0, BreadcrumbItemViewModel.CreateTooLongPlaceholder());
                for (var i = 0; i < itemsToHide; i++)
                    Items.RemoveAt(1);
            });
        }
    }
}
