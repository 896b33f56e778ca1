/*
 * Code-behind for a file details control. Once loaded, it asks the IFsFileViewModel in DataContext
 * to load file info. Its menu items run the view model's download, copy, move and delete commands,
 * and other handlers record usage or LiveLinkFlow metrics. The file commands receive this control
 * as their parameter, while the link commands receive the view model itself. A DataContext of
 * another type makes each command handler do nothing.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using WinGuiV5.UserActionFsm;
using WinGuiV5.Utilities;
using WinGuiV5.ViewModel;
using ContextMenu = System.Windows.Controls.ContextMenu;
using MenuItem = System.Windows.Controls.MenuItem;
using SelectionMode = WinGuiV5.ZenlaVoemCatalog.SelectionMode;
using UserControl = System.Windows.Controls.UserControl;

namespace WinGuiV5.Windows.SelectedContents
{
  /// <summary>
  /// Interaction logic for SelectedFile.xaml
  /// </summary>
  public partial class SelectedFile : UserControl
  {
    public SelectedFile()
    {
      InitializeComponent();
      // DataContext is usually inherited after construction, so the file-info load is deferred to
      // Loaded.
      Loaded += SelectedFile_Loaded;
    }

    private void SelectedFile_Loaded(object sender, RoutedEventArgs e)
    {
      var vm = (DataContext as IFsFileViewModel);

      vm?.LoadFileInfoCommand.Execute(null);
    }

    private void open_Click(object sender, RoutedEventArgs e)
    {
      UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_v2_CloudBrowser_RightClick_OpenFile);
    }

    private void fileLink_Click(object sender, RoutedEventArgs e)
    {
      UserSessionLogger.Helper.AddFlow(MetricsFlow.LiveLinkFlow, ExtendedMetricsType.LinkCreated, MetricsSource.DetailsMore);
      UserSessionLogger.Helper.UpdateProperty(MetricsFlow.LiveLinkFlow, "files", "1");

    }

    private void downloadForcedMenuItem_Click(object sender, RoutedEventArgs e)
    {
      // The metric is logged first, so it is recorded even when there is no view model to run the
      // download.
      UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_v2_CloudBrowser_RightClick_Download);
      (DataContext as IFsFileViewModel)?.DownloadFilesCommand.Execute(this);
    }

    private void copyMenuItem_Click(object sender, RoutedEventArgs e)
    {
      (DataContext as IFsFileViewModel)?.CopyFilesCommand.Execute(this);
    }

    private void moveMenuItem_Click(object sender, RoutedEventArgs e)
    {
      (DataContext as IFsFileViewModel)?.MoveFilesCommand.Execute(this);
    }

    private void deleteMenuItem_Click(object sender, RoutedEventArgs e)
    {
      UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_v2_CloudBrowser_RightClick_Delete);

      (DataContext as IFsFileViewModel)?.DeleteFilesCommand.Execute(this);
    }

    private void seeVersions_Click(object sender, RoutedEventArgs e)
    {
      UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_v2_CloudBrowser_RightClick_Versions);
    }

    private void TextBlock_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
      var vm = DataContext as IFsFileViewModel;

      // Two guards stop the encrypted-link command: a missing view model, then IsDateAvailable
      // being false.
      if (vm == null)
      {
        return;
      }

      if (!vm.IsDateAvailable)
      {
        return;
      }

      vm.EncryptedLinkCommand.Execute(vm);
    }

    private void TextBlock_PreviewMouseLeftButtonDown_1(object sender, MouseButtonEventArgs e)
    {
      if (!(DataContext is IFsFileViewModel vm))
        return;

      // The copy metric is recorded only after a view model is found, and before the link URL
      // command runs.
      UserSessionLogger.Helper.AddFlow(MetricsFlow.LiveLinkFlow, ExtendedMetricsType.LinkCopied, MetricsSource.Details, "file");
      vm.GetLinkUrlCommand.Execute(vm);
    }

    private void MenuItem_Click(object sender, RoutedEventArgs e)
    {
      UserSessionLogger.Helper.AddFlow(MetricsFlow.LiveLinkFlow, ExtendedMetricsType.LinkCopied, MetricsSource.DetailsMore, "file");

    }

    private void MenuItem_Click_1(object sender, RoutedEventArgs e)
    {
      UserSessionLogger.Helper.AddFlow(MetricsFlow.LiveLinkFlow, ExtendedMetricsType.LinkRevoked, MetricsSource.DetailsMore, "file");
    }

    private void HoverButton_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
      // Matches fileLink_Click except that the source is DetailsButton; both set "files" to "1"
      // for one file.
      UserSessionLogger.Helper.AddFlow(MetricsFlow.LiveLinkFlow, ExtendedMetricsType.LinkCreated, MetricsSource.DetailsButton);
      UserSessionLogger.Helper.UpdateProperty(MetricsFlow.LiveLinkFlow, "files", "1");
    }

    private void FileListItemCopyPath_FromMore(object sender, RoutedEventArgs e)
    {
      // Tags the copy-path click as a file action taken from the more menu.
      UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_ZenlavoPath_CopyPathClicked, new() {
        { "type", "file" },
        { "location", "more_menu" },
      });
    }
  }
}
