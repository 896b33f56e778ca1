/*
 * Code-behind for a link details control bound to a LinkViewModel. It selects text-box contents,
 * opens the link's location from the path text, records LiveLinkFlow metrics and sets
 * Host.LinkActionSource. Each metric handler labels the link "file" if it is a file link.
 * Otherwise it uses "folder" if IsDirectoryLinkButNotTresor is true, and "tresor" if not. It also
 * records whether the link is in other uploads. The metric handlers return early when DataContext
 * is not a LinkViewModel.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using WinGuiV5.Utilities;
using WinGuiV5.ViewModel;

namespace WinGuiV5.Windows.SelectedContents
{
  /// <summary>
  /// Interaction logic for SelectedEncryptedLink.xaml
  /// </summary>
  public partial class SelectedEncryptedLink : System.Windows.Controls.UserControl
  {
    public SelectedEncryptedLink()
    {
      InitializeComponent();
    }

    private void SelectAllLink(object sender, RoutedEventArgs e)
    {
      (sender as TextBox)?.SelectAll();
    }


    /// <summary>
    /// A click on an unfocused box is marked handled and focus is set directly, so the click cannot
    /// move the caret or clear a selection. Once the box holds keyboard focus, clicks pass through
    /// normally.
    /// </summary>
    private void TextBox_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
      var tb = sender as TextBox;
      if (tb != null && !tb.IsKeyboardFocusWithin)
      {
        e.Handled = true;
        tb.Focus();
      }
    }

    private void MainGrid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
      // Moves keyboard focus to MainGrid, away from a focused link text box.
      MainGrid.Focus();
    }

    private void HoverButton_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
      if (!(this.DataContext is LinkViewModel linkViewModel))
        return;

      // Example of the label: a directory link that is not a tresor gives "folder", and a link
      // that is neither a file nor such a directory gives "tresor".
      Utilities.UserSessionLogger.Helper.AddFlow(Utilities.MetricsFlow.LiveLinkFlow, Utilities.ExtendedMetricsType.LinkCopied, Utilities.MetricsSource.ContextMenuLinks, linkViewModel.IsFileLink ? "file" : linkViewModel.IsDirectoryLinkButNotTresor ? "folder" : "tresor");
      Utilities.UserSessionLogger.Helper.UpdateProperty(MetricsFlow.LiveLinkFlow, "other_uploads", linkViewModel.IsInOtherUploads ? "yes" : "no");
    }

    private void HoverButton_PreviewMouseLeftButtonDown_1(object sender, MouseButtonEventArgs e)
    {
      if (!(this.DataContext is LinkViewModel linkViewModel))
        return;

      Utilities.UserSessionLogger.Helper.AddFlow(Utilities.MetricsFlow.LiveLinkFlow, Utilities.ExtendedMetricsType.LinkModified, Utilities.MetricsSource.Details, linkViewModel.IsFileLink ? "file" : linkViewModel.IsDirectoryLinkButNotTresor ? "folder" : "tresor");
      Utilities.UserSessionLogger.Helper.UpdateProperty(MetricsFlow.LiveLinkFlow, "other_uploads", linkViewModel.IsInOtherUploads ? "yes" : "no");
    }

    private void Path_OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
      var tb = sender as TextBlock;
      // The view model is read from the clicked TextBlock's own DataContext, not this control's,
      // and is passed as the command parameter.
      var vm = tb?.DataContext as LinkViewModel;
      vm?.OpenLocationCommand.Execute(vm);
    }

    private void HoverButton_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
    {
      if (!(this.DataContext is LinkViewModel linkViewModel))
        return;

      // Records a copy on mouse-up with source Details, while the mouse-down handler above records
      // a copy with source ContextMenuLinks.
      Utilities.UserSessionLogger.Helper.AddFlow(Utilities.MetricsFlow.LiveLinkFlow, Utilities.ExtendedMetricsType.LinkCopied, Utilities.MetricsSource.Details, linkViewModel.IsFileLink ? "file" : linkViewModel.IsDirectoryLinkButNotTresor ? "folder" : "tresor");
      Utilities.UserSessionLogger.Helper.UpdateProperty(MetricsFlow.LiveLinkFlow, "other_uploads", linkViewModel.IsInOtherUploads ? "yes" : "no");
    }

    private void HoverButton_PreviewMouseLeftButtonUp_1(object sender, MouseButtonEventArgs e)
    {
      if (!(this.DataContext is LinkViewModel linkViewModel))
        return;

      // Same pattern as the copy handlers, recording a revocation with source Details.
      Utilities.UserSessionLogger.Helper.AddFlow(Utilities.MetricsFlow.LiveLinkFlow, Utilities.ExtendedMetricsType.LinkRevoked, Utilities.MetricsSource.Details, linkViewModel.IsFileLink ? "file" : linkViewModel.IsDirectoryLinkButNotTresor ? "folder" : "tresor");
      Utilities.UserSessionLogger.Helper.UpdateProperty(MetricsFlow.LiveLinkFlow, "other_uploads", linkViewModel.IsInOtherUploads ? "yes" : "no");
    }

    /// <summary>
    /// Preview mouse-down fires before the button's Click, so the LinkActionSource tag is set before the action
    /// it labels.
    /// </summary>
    private void HoverButton_PreviewMouseLeftButtonDown_2(object sender, MouseButtonEventArgs e)
    {
      (DataContext as LinkViewModel).Host.LinkActionSource = "details_button";
    }

    /// <summary>
    /// Tags the source as the open-count hyperlink during the preview phase, before the hyperlink's
    /// own click handling runs.
    /// </summary>
    private void ZenlavoHyperlink_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
      (DataContext as LinkViewModel).Host.LinkActionSource = "details_open_count";
    }

    private void MenuItem_Click(object sender, RoutedEventArgs e)
    {
      if (!(DataContext is LinkViewModel vm))
        return;

      // Tags link actions started from the more menu.
      vm.Host.LinkActionSource = "details_more";
    }
  }
}
