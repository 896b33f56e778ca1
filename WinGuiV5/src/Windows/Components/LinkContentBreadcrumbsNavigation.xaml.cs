/*
 * Breadcrumb bar for link content that reuses the base class's subscription and trimming
 * behaviour. It builds crumbs only from the relative path inside the tresor, with no container or
 * tresor-root crumb.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using WinGuiV5.Model;
using WinGuiV5.Utilities.PathUtilities;
using WinGuiV5.ViewModel;
using WinGuiV5.ViewModel.CloudItemViewModels;

namespace WinGuiV5.Windows.Components;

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

    protected override List<BreadcrumbItemViewModel> GetBreadcrumbs(CloudBrowserState state)
    {
        var subRelPathList = RelPathUtils.GetAllSubRelPaths(state.RelPath);
        var breadcrumbs = new List<BreadcrumbItemViewModel>();
        breadcrumbs.AddRange(subRelPathList
            .Select(subRelPath => new BreadcrumbItemViewModel(state.TresorId, subRelPath, state.IsTrash)));

        // The first sub-path crumb is dropped unless the data context is a TresorsPage2ViewModel
        // that reports a multi-file auto-deletion link, in which case every sub path keeps its
        // crumb.
        if (this.DataContext is not TresorsPage2ViewModel vm || !vm.IsInMultiFileAutoDeletionLink())
        {
            breadcrumbs.RemoveAt(0);
        }

        return breadcrumbs;
    }
}
