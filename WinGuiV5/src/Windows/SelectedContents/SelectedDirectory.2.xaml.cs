/*
 * Code-behind for a folder details control. Once loaded, it asks the IFsDirectoryViewModel in
 * DataContext to load file info. Its mouse and menu handlers either run one of the view model's
 * commands or record a usage metric. Each command handler looks up the view model at click time,
 * so a DataContext of another type makes the click do nothing. The metric-only handlers add a
 * LiveLinkFlow step (created, copied or modified) tagged with where the click came from, and link
 * creation also sets "folders" to "1".
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Input;
using WinGuiV5.Controls;
using WinGuiV5.Properties;
using WinGuiV5.UserActionFsm;
using WinGuiV5.Utilities;
using WinGuiV5.ViewModel;
using Application = System.Windows.Application;
using ContextMenu = System.Windows.Controls.ContextMenu;
using MenuItem = System.Windows.Controls.MenuItem;
using SelectionMode = WinGuiV5.ZenlaVoemCatalog.SelectionMode;
using UserControl = System.Windows.Controls.UserControl;

namespace WinGuiV5.Windows.SelectedContents
{
  /// <summary>
  /// Interaction logic for SelectedDirectory.xaml
  /// </summary>
  public partial class SelectedDirectory : UserControl
  {
    public SelectedDirectory()
    {
      InitializeComponent();

      // DataContext is usually inherited from the parent after construction, so the load waits for
      // Loaded instead of running here.
      Loaded += SelectedDirectory_Loaded;
    }

    private void SelectedDirectory_Loaded(object sender, RoutedEventArgs e)
    {
      var vm = (DataContext as IFsDirectoryViewModel);

      // Loaded can fire again if the control is removed and re-added to the visual tree, so this
      // command may run more than once per instance.
      vm?.LoadFileInfoCommand.Execute(null);
    }

    private void open_Click(object sender, RoutedEventArgs e)
    {
      UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_v2_CloudBrowser_RightClick_Open);
    }

    private void TextBlock_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
      var vm = DataContext as IFsDirectoryViewModel;
      // The view model is passed as its own command parameter, as in the other command handlers
      // here.
      vm?.ShareFolderTrueCommand.Execute(vm);
    }

    private void tresorPath_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
      var vm = DataContext as IFsDirectoryViewModel;
      vm?.OpenFolderLocallyCommand.Execute(vm);
    }

    private void TextBlock_PreviewMouseLeftButtonDown_1(object sender, MouseButtonEventArgs e)
    {
      // The copy metric is added before the command runs, and is added even when no view model is
      // present.
      UserSessionLogger.Helper.AddFlow(MetricsFlow.LiveLinkFlow, ExtendedMetricsType.LinkCopied, MetricsSource.Details, "folder");
      var vm = DataContext as IFsDirectoryViewModel;
      vm?.GetLinkUrlCommand.Execute(vm);
    }

    private void MenuItem_Click(object sender, RoutedEventArgs e)
    {
      // Together with the hover-button handler below, this records link creation for one folder;
      // the two differ only in the source, DetailsMore versus DetailsButton.
      UserSessionLogger.Helper.AddFlow(MetricsFlow.LiveLinkFlow, ExtendedMetricsType.LinkCreated, MetricsSource.DetailsMore);
      UserSessionLogger.Helper.UpdateProperty(MetricsFlow.LiveLinkFlow, "folders", "1");
    }

    private void MenuItem_Click_1(object sender, RoutedEventArgs e)
    {
      UserSessionLogger.Helper.AddFlow(MetricsFlow.LiveLinkFlow, ExtendedMetricsType.LinkCopied, MetricsSource.DetailsMore, "folder");
    }

    private void MenuItem_Click_2(object sender, RoutedEventArgs e)
    {
      UserSessionLogger.Helper.AddFlow(MetricsFlow.LiveLinkFlow, ExtendedMetricsType.LinkModified, MetricsSource.DetailsMore, "folder");
    }

    private void HoverButton_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
      UserSessionLogger.Helper.AddFlow(MetricsFlow.LiveLinkFlow, ExtendedMetricsType.LinkCreated, MetricsSource.DetailsButton);
      UserSessionLogger.Helper.UpdateProperty(MetricsFlow.LiveLinkFlow, "folders", "1");
    }

    private void FolderListItemCopyPath_FromMore(object sender, RoutedEventArgs e)
    {
      // The dictionary tags the copy-path click as a folder action taken from the more menu.
      UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_ZenlavoPath_CopyPathClicked, new() {
        { "type", "folder"},
        { "location", "more_menu"},
      });
    }
  }
}
