/*
 * Keeps the breadcrumb trail for the cloud browser in step with navigation and shortens it when it
 * does not fit. OnLoaded subscribes to the data context's NavigationFinished event and OnUnloaded
 * removes that subscription. Each finished navigation rebuilds Items from GetBreadcrumbs on the
 * GUI thread and arms a one-shot width check. The next size change of the list box uses up that
 * check and, if the crumbs overflow, replaces the leading crumbs with a single placeholder.
 * Subclasses supply the root button and list box, and may override how crumbs are derived from the
 * browser state.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using GalaSoft.MvvmLight.Ioc;
using Zenlavo.AsyncApi.Messages;
using WinGuiV5.Model;
using WinGuiV5.Services;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.PathUtilities;
using WinGuiV5.ViewModel;
using WinGuiV5.ViewModel.CloudItemViewModels;

namespace WinGuiV5.Windows.Components;

public class BreadcrumbsNavigationBase : UserControl
{
    private readonly ITresorService _tresorService;
    private readonly ICoreService _coreService;
    /// <summary>
    /// Set after each rebuild of Items and cleared by the first OnSizeChanged that follows, so
    /// trimming runs at most once per navigation and the size change caused by the trim itself does
    /// nothing.
    /// </summary>
    private bool _canCheckListWidth;

    public static readonly DependencyProperty ItemsProperty =
        DependencyProperty.Register("Items", typeof(ObservableCollection<BreadcrumbItemViewModel>),
            typeof(BreadcrumbsNavigation), new PropertyMetadata(null));

    /// <summary>
    /// A direct cast, so a data context of another type throws here; a null data context gives
    /// null, which the null-conditional calls in OnLoaded and OnUnloaded skip.
    /// </summary>
    protected TresorsPage2ViewModel ViewModel => (TresorsPage2ViewModel) DataContext;

    protected virtual Button MyRootButton { get; }

    protected virtual ListBox MyListBox { get; }

    public ObservableCollection<BreadcrumbItemViewModel> Items
    {
        get => (ObservableCollection<BreadcrumbItemViewModel>) GetValue(ItemsProperty);
        set => SetValue(ItemsProperty, value);
    }

    public BreadcrumbsNavigationBase()
    {
        _tresorService = SimpleIoc.Default.GetInstance<ITresorService>();
        _coreService = SimpleIoc.Default.GetInstance<ICoreService>();
        Items = new ObservableCollection<BreadcrumbItemViewModel>();
    }

    protected void OnLoaded(object sender, RoutedEventArgs e)
    {
        ViewModel?.Let(vm => vm.NavigationFinished += NavigationFinished);
    }

    protected void OnUnloaded(object sender, RoutedEventArgs e)
    {
        ViewModel?.Let(vm => vm.NavigationFinished -= NavigationFinished);
    }

    /// <summary>
    /// Crumbs are returned in display order. With a container id there is one crumb per sub path of
    /// RelPath in that container. Otherwise any cached ParentPath of the tresor adds leading crumbs
    /// in the tresor's container, then comes the tresor root (empty path), then one crumb per sub
    /// path of RelPath in the tresor.
    /// </summary>
    protected virtual List<BreadcrumbItemViewModel> GetBreadcrumbs(CloudBrowserState state)
    {
        var subRelPathList = RelPathUtils.GetAllSubRelPaths(state.RelPath);
        var result = new List<BreadcrumbItemViewModel>();
        if (!string.IsNullOrEmpty(state.ContainerId))
        {
            result.AddRange(subRelPathList
                .Select(subRelPath => new BreadcrumbItemViewModel(state.ContainerId, subRelPath, state.IsTrash)));
        }
        else
        {
            TresorState tresorStat = _coreService.Cache.Tresors[
                state.TresorId].Proto;

            if (!string.IsNullOrEmpty(tresorStat.ParentPath))
            {
                result.AddRange(RelPathUtils.GetAllSubRelPaths(tresorStat.ParentPath).Select(subRelPath =>
                    new BreadcrumbItemViewModel(tresorStat.ContainerId, subRelPath, state.IsTrash)));
            }

            result.Add(new BreadcrumbItemViewModel(state.TresorId, string.Empty, state.IsTrash));
            result.AddRange(subRelPathList
                .Select(subRelPath => new BreadcrumbItemViewModel(state.TresorId, subRelPath, state.IsTrash)));
        }

        return result;
    }

    private void NavigationFinished(CloudBrowserState state)
    {
        // Old crumbs are cleaned up on the calling thread before the GUI-thread clear drops them
        // from the bound collection.
        foreach (var item in Items)
        {
            item.Cleanup();
        }

        DispatcherExtensions.RunOnGui(() =>
        {
            Items.Clear();

            // The root storage area, and the tresor list above it, show no crumbs and do not arm
            // the width check.
            if (state.TresorId == _tresorService.GetRootTresorId() || state.TresorId == default && string.IsNullOrEmpty(state.ContainerId))
            {
                return;
            }

            foreach (var cloudLocationViewModel in GetBreadcrumbs(state))
            {
                Items.Add(cloudLocationViewModel);
            }

            _canCheckListWidth = true;
        });
    }

    protected void OnSizeChanged(object sender, SizeChangedEventArgs e)
    {
        DispatcherExtensions.RunOnGui(() =>
        {
            if (!_canCheckListWidth)
            {
                return;
            }

            _canCheckListWidth = false;

            // Nothing to trim while the space beside the root button is wider than the list.
            if (ActualWidth - MyRootButton.ActualWidth > MyListBox.ActualWidth)
            {
                return;
            }

            // Starts from the list width plus a fixed margin of 31 and subtracts crumb widths from
            // the left until what remains fits beside the root button. Example: control 400, root
            // button 100 (space 300), list 380, so 411; a first crumb of 120 leaves 291, 300 >
            // 291, so limit is 1.
            var availableWidth =
                31d +
                MyListBox.ActualWidth;

            int limit = 0;

            for (var i = 0; i < MyListBox.Items.Count; i++)
            {
                limit = i + 1;
                var listItem = (ListBoxItem) MyListBox.ItemContainerGenerator.ContainerFromItem(MyListBox.Items[i]);
                availableWidth -= listItem.ActualWidth;

                if (ActualWidth - MyRootButton.ActualWidth > availableWidth)
                {
                    break;
                }
            }

            // The placeholder takes index 0, so the crumbs to drop start at index 1; removing
            // index 1 limit times deletes the first limit crumbs and keeps the placeholder.
            Items.Insert(0, BreadcrumbItemViewModel.CreateTooLongPlaceholder());

            for (var i = 0; i < limit; i++)
            {
                Items.RemoveAt(1);
            }
        });
    }
}
