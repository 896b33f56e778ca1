/*
 * Breadcrumb bar variant with no top-level crumb: it builds one crumb per sub path of the current
 * location. Unless the view model reports a multi-file auto-deletion link, it also drops the first
 * of those crumbs. Event wiring and width trimming come from the base class.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.ViewModel;
using WinGuiV5.ViewModel.CloudItemViewModels;

namespace WinGuiV5.Windows.Components
{
    public partial class LinkContentBreadcrumbsNavigation : BreadcrumbsNavigationBase
    {
        protected override Button MyRootButton => RootButton;
        protected override ListBox MyListBox => ListBox;

        public LinkContentBreadcrumbsNavigation()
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

        protected override List<BreadcrumbItemViewModel> GetBreadcrumbs(TresorId tresorId, string relPath,
            bool isTrash)
        {
            var paths = Utilities.PathUtilities.RelPathUtils.GetAllSubRelPaths(relPath);
            var breadcrumbs = new List<BreadcrumbItemViewModel>();
            breadcrumbs.AddRange(paths.Select(subRelPath => new BreadcrumbItemViewModel(tresorId, subRelPath, isTrash)));

            // A DataContext that is not a TresorsPage2ViewModel is handled like a link that is not
            // a multi-file auto-deletion link, so the first crumb is dropped in that case too.
            var vm = DataContext as TresorsPage2ViewModel;
            if (vm == null || !vm.IsInMultiFileAutoDeletionLink()) 
                breadcrumbs.RemoveAt(0);
            return breadcrumbs;
        }
    }
}
