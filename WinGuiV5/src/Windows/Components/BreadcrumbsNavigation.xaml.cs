/*
 * Connects a XAML breadcrumb bar to the shared breadcrumb behaviour in BreadcrumbsNavigationBase.
 * It hands its named root button and list box to the base class through the two overrides, and
 * forwards the loaded, unloaded and list size-changed events to the matching base handlers.
 */
using System.Windows;
using System.Windows.Controls;

namespace WinGuiV5.Windows.Components;

public partial class BreadcrumbsNavigation : BreadcrumbsNavigationBase
{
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
