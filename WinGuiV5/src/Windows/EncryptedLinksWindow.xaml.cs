/*
 * Code-behind for a WPF page that lists links and passes the user's input to the
 * EncryptedLinksViewModel held in DataContext. Loaded wires drag-and-drop, the item-collection
 * listener, column updates driven by the view model's NotOnlyMyLinks flag, and the
 * ForceUpdateSelecteds callback; Unloaded removes most of these again. Dropping exactly one
 * existing local path asks ILiveLinkService to create a link, while keyboard, selection and
 * sort-header events are forwarded to the view model. Context menus for one or several selected
 * links are built in code and anchored to the selected row's template. A delayed, debounced
 * routine shifts the header grid so its columns stay aligned when the list shows a vertical
 * scrollbar.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using GalaSoft.MvvmLight.Ioc;
using SmartFormat;
using Zenlavo.AsyncApi.Messages;
using WinGuiV5.Controls;
using WinGuiV5.Converters;
using WinGuiV5.Enums;
using WinGuiV5.Model;
using WinGuiV5.Properties;
using WinGuiV5.Services;
using WinGuiV5.Services.Share;
using WinGuiV5.Styles;
using WinGuiV5.ZenlavoModel;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.AsyncApiExtensions;
using WinGuiV5.Utilities.Observables;
using WinGuiV5.View;
using WinGuiV5.ViewModel;
using ErrorCode = Zenlavo.AsyncApi.Messages.Error.Types.ErrorCode;
using ViewBase = WinGuiV5.View.ViewBase;

namespace WinGuiV5.Windows
{
    /// <summary>
    /// Interaction logic for EncryptedLinksWindow.xaml
    /// </summary>
    public partial class EncryptedLinksWindow : ViewBase, INotifyPropertyChanged
    {
        /// <summary>
        /// Null when DataContext is not an EncryptedLinksViewModel, so most handlers below test
        /// DataContext themselves instead of using this.
        /// </summary>
        public WinGuiV5.ViewModel.EncryptedLinksViewModel VM => DataContext as WinGuiV5.ViewModel.EncryptedLinksViewModel;
        private readonly INavigationService _navigationService;
        /// <summary>
        /// Re-entrancy flag for UpdateHeaderAsync. While it is set, further calls return at once,
        /// so a burst of size or collection changes triggers a single delayed header update.
        /// </summary>
        private bool aggr;
        /// <summary>
        /// Backing instances for the created-column bindings. UpdateColumns changes their Data in
        /// place rather than replacing the instances, so bindings keep pointing at the same
        /// objects.
        /// </summary>
        private ObservableField<GridLength> _createdColumnWidth = new ObservableField<GridLength>();
        private ObservableField<double> _createdColumnMaxWidth = new ObservableField<double>();

        public EncryptedLinksWindow()
        {
            InitializeComponent();
            // Resolved from the MvvmLight default container at construction time.
            _navigationService = GalaSoft.MvvmLight.Ioc.SimpleIoc.Default.GetInstance<INavigationService>();
            // Event wiring happens in Loaded and is removed in Unloaded, which ties it to each
            // load cycle rather than to the object's lifetime.
            Loaded += EncryptedLinksWindow_Loaded;
            Unloaded += EncryptedLinksWindow_Unloaded;
            IsSubPage = true;
            Model = new EncryptedLinkModel();
        }

        /// <summary>
        /// Column and selection wiring happens only if DataContext is already the view model at
        /// load time. A context assigned later gets no column updates and no ForceUpdateSelecteds
        /// delegate from here.
        /// </summary>
        private void EncryptedLinksWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // Reset here because DragEnter switches AllowDrop off for rejected data.
            AllowDrop = true;

            Drop += EncryptedLinksWindow_Drop;
            DragEnter += EncryptedLinksWindow_DragEnter;
            DragLeave += EncryptedLinksWindow_DragLeave;
            DragOver += EncryptedLinksWindow_DragOver;

            ((INotifyCollectionChanged)LinksBox.Items).CollectionChanged += EncryptedLinksWindow_CollectionChanged;

            if (DataContext is EncryptedLinksViewModel context)
            {
                // The callback reads DataContext again instead of reusing the captured context, so
                // it works against whatever context is current when NotOnlyMyLinks changes.
                context.OnDangerousPropertyChanged(x => x.NotOnlyMyLinks, () =>
                {
                    if (!(DataContext is EncryptedLinksViewModel current)) return;
                    UpdateColumns(current.NotOnlyMyLinks);
                });

                // The callback above handles later changes; this call sets the columns for the
                // value the view model has now.
                UpdateColumns(context.NotOnlyMyLinks);

                // Lets the view model ask the view to highlight a given set of items.
                context.ForceUpdateSelecteds = UpdateSelecteds;
            }
        }

        /// <summary>
        /// Sets IsHighlightedSelected to true on every list item found in toSelect, using the
        /// list's equality. It never clears the flag on other items and does not change the
        /// ListBox's own selection.
        /// </summary>
        private void UpdateSelecteds(List<ILinkViewModel> toSelect)
        {
            foreach (var linkvm in LinksBox.Items)
            {
                if (toSelect.Contains(linkvm as ILinkViewModel))
                {
                    ((ILinkViewModel)linkvm).IsHighlightedSelected = true;
                }
            }
        }


        private void EncryptedLinksWindow_DragOver(object sender, DragEventArgs e)
        {
        }

        /// <summary>
        /// Example: true gives a max width of +∞ and a width of 2*, so the column takes two star
        /// shares of the free space; false gives a width of 0 px and a max of 0, which hides the
        /// column.
        /// </summary>
        private void UpdateColumns(bool notOnlyMyLinks)
        {
            if (notOnlyMyLinks)
            {
                CreatedColumnMaxWidth.Data = double.PositiveInfinity;
                CreatedColumnWidth.Data = new GridLength(2, GridUnitType.Star);
            }
            else
            {
                CreatedColumnMaxWidth.Data = 0;
                CreatedColumnWidth.Data = new GridLength(0, GridUnitType.Pixel);
            }
        }

        public ObservableField<GridLength> CreatedColumnWidth
        {
            get { return _createdColumnWidth; }
            // The setter replaces the whole instance and raises PropertyChanged. UpdateColumns
            // does not use it; it changes Data on the existing instance.
            set
            {
                if (Equals(_createdColumnWidth, value)) return;
                _createdColumnWidth = value;
                OnPropertyChanged();
            }
        }

        public ObservableField<double> CreatedColumnMaxWidth
        {
            get { return _createdColumnMaxWidth; }
            set
            {
                if (Equals(_createdColumnMaxWidth, value)) return;
                _createdColumnMaxWidth = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Adding, removing or resetting items can make the vertical scrollbar appear or disappear,
        /// so every collection change schedules a header realignment.
        /// </summary>
        private void EncryptedLinksWindow_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // The task is started and not awaited, so the collection-change notification returns
            // at once.
            TaskUtilities.FireAndForgetQuietAsync(UpdateHeaderAsync(LinksBox));
        }

        /// <summary>
        /// Default margin for the hover element is (-20, -5, 0, 0), which pulls it left and up.
        /// </summary>
        public static readonly DependencyProperty HoverMarginProperty =
            DependencyProperty.Register(
                "HoverMargin",
                typeof(Thickness),
                typeof(EncryptedLinksWindow),
                new PropertyMetadata(new Thickness(-20, -5, 0, 0))
            );

        public Thickness HoverMargin
        {
            get { return (Thickness)GetValue(HoverMarginProperty); }
            set
            {
                // Equal values are skipped. PropertyChanged is raised only when the value goes
                // through this CLR setter, not when a binding or a direct SetValue changes it.
                if (HoverMargin == value) return;
                SetValue(HoverMarginProperty, value);
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Removes the Drop, DragEnter and DragLeave handlers added in Loaded, so a later Loaded
        /// does not attach them twice.
        /// </summary>
        private void EncryptedLinksWindow_Unloaded(object sender, RoutedEventArgs e)
        {
            Drop -= EncryptedLinksWindow_Drop;
            DragEnter -= EncryptedLinksWindow_DragEnter;
            DragLeave -= EncryptedLinksWindow_DragLeave;

            // Any exception from removing the collection listener is swallowed, so unloading still
            // completes.
            try
            {
                ((INotifyCollectionChanged)LinksBox.Items).CollectionChanged -= EncryptedLinksWindow_CollectionChanged;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Decides whether a drag can be accepted. Non-file data, an empty file list, or a tooltip
        /// failure rejects the drag. Files are accepted with the "new link" tooltip when the WebDav
        /// drive is unavailable or none of the paths lies on it.
        /// </summary>
        private void EncryptedLinksWindow_DragEnter(object sender, DragEventArgs e)
        {
            // Set on every rejection path; the block at the end acts on it.
            var bad = false;
            // Check for local file drop
            if (e.Data.GetDataPresent(DataFormats.FileDrop, true))
            {
                // Attempt to access dropped files data
                if (e.Data.GetData(DataFormats.FileDrop, true) is string[] files && files.Length > 0)
                {
                    // Example: if the drive is available and one of the dropped paths is a WebDav
                    // path, this test fails and bad stays false. No tooltip is shown and e.Effects
                    // is left as it was.
                    if (!WebDavUiHandler.DriveAvailable || files.All(x => !WebDavUiHandler.IsWebDavPath(x)))
                    {
                        try
                        {
                            var message = Properties.Resources.MainWindow_NewLink + " " + Properties.Resources.MainWindow_NewLinkDrop;
                            (App.Current.MainWindow as WindowHost)?.UpdateDragDropTooltipText(message, DragAndDropOperations.Link);
                            // Returning here skips the rejection block, so the drag keeps its
                            // default effect.
                            return;
                        }
                        catch
                        {
                            bad = true;
                        }
                    }
                }
                else
                {
                    bad = true;
                }
            }
            else
            {
                bad = true;
            }


            // Rejection shows no drop cursor and switches AllowDrop off, so this element gets no
            // Drop. DragLeave, Drop or the next Loaded switches it back on.
            if (bad)
            {
                e.Effects = DragDropEffects.None;
                e.Handled = true;
                AllowDrop = false;
            }
        }

        private void EncryptedLinksWindow_DragLeave(object sender, DragEventArgs e)
        {
            // Undoes any rejection made in DragEnter and hides the tooltip it may have shown.
            AllowDrop = true;
            (App.Current.MainWindow as WindowHost)?.DeactivateDragDropTooltip();
        }

        private void EncryptedLinksWindow_Drop(object sender, DragEventArgs e)
        {
            // Re-enabled first so that the next drag starts from an accepting state.
            AllowDrop = true;

            //Deactivate tooltip
            (App.Current.MainWindow as WindowHost)?.DeactivateDragDropTooltip();


            string[] filesDropped;
            // If reading the dropped data throws, the drop is ignored without any message.
            try
            {
                filesDropped = e.Data.GetData(DataFormats.FileDrop) as string[];
            }
            catch (Exception)
            {
                return;
            }

            if (filesDropped == null) return;

            if (DataContext is EncryptedLinksViewModel context && filesDropped.Length > 0)
            {
                // BeginInvoke queues the work, so the drop handler returns before the paths are
                // checked on disk and the link is requested.
                App.Current.Dispatcher.BeginInvoke(
                    new Action(
                        () =>
                        {
                            var folders = new List<string>();

                            // Both folders and files are collected despite the list's name; paths
                            // that no longer exist are skipped silently.
                            foreach (var folderPath in filesDropped)
                            {
                                if (!Directory.Exists(folderPath) && !File.Exists(folderPath))
                                {
                                    continue;
                                }

                                folders.Add(folderPath);
                            }

                            // Example: dropping a.txt and a folder gives two entries and the
                            // "unsupported" toast; one existing path plus one missing path gives
                            // one entry and creates the link. With no entries, only the window
                            // activation below runs.
                            if (folders.Count > 0)
                            {
                                if (folders.Count == 1)
                                {
                                    // Exactly one existing path creates a link. The task runs
                                    // without being awaited and is tagged with DropOnLinks as its
                                    // metrics source.
                                    TaskUtilities.FireAndForgetSafeAsync(SimpleIoc.Default.GetInstance<ILiveLinkService>().CreateLiveLinkAsync(folders[0], MetricsSource.DropOnLinks));
                                }
                                else
                                {
                                    ToastManager.Instance.ShowToastNotification(Properties.Resources.Misc_Unsupported, MessageBoxIconTypes.Error);
                                }
                            }

                            try
                            {
                                // Brings the main window forward after the drop; any failure to
                                // activate it is ignored.
                                App.Current.MainWindow?.Activate();
                            }
                            catch (Exception)
                            {
                            }
                        }));
            }
        }

        /// <summary>
        /// Ctrl+F expands the search box but does not set e.Handled, so the key keeps routing. F5
        /// runs a forced refresh and is marked handled.
        /// </summary>
        private void Grid_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (!(DataContext is EncryptedLinksViewModel viewModel)) return;

            // This is a bitwise test, so Ctrl combined with other modifiers also counts as Ctrl.
            bool isCtrl = (Keyboard.Modifiers & ModifierKeys.Control) != 0;
            switch (e.Key)
            {
            case Key.F:
                if (!isCtrl) break;

                SearchBox.Expand();


                break;
            case Key.F5:
                viewModel.ForceRefreshCommand.Execute(this);
                e.Handled = true;
                break;
            }
        }

        /// <summary>
        /// The Apps (menu) key opens a context menu without the mouse, anchored at the selected
        /// row. The key is marked handled even when the single selected item is not a
        /// LiveLinkViewModel, in which case no menu opens.
        /// </summary>
        private void mainGrid_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (!(DataContext is EncryptedLinksViewModel context)) return;

            if (e.Key == Key.Apps)
            {
                e.Handled = true;
                // More than one selected item takes priority over the single-item menu.
                if (LinksBox.SelectedItems?.Count > 1)
                {
                    ShowMultipleLinkContextMenu();
                }
                else if (LinksBox.SelectedItem is LiveLinkViewModel liveLink)
                {
                    ShowSingleLinkContextMenu(LinksBox.SelectedItem as LiveLinkViewModel);
                }
            }
        }

        private void LinksBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!(DataContext is EncryptedLinksViewModel context)) return;

            // Added and removed items are converted to ILinkViewModel; entries of any other type
            // become null before they reach UpdateSelectedItems.
            var added = (e.AddedItems as object[]).ToList().Select(x => x as ILinkViewModel).ToArray();
            var removed = (e.RemovedItems as object[]).ToList().Select(x => x as ILinkViewModel).ToArray();

            context.UpdateSelectedItems(added, removed);
        }

        /// <summary>
        /// A group header button is shown only when its group's name is a BoolToStringReturnValue
        /// whose inner value is true. Groups named by any other type keep their visibility
        /// unchanged.
        /// </summary>
        private void Button_Initialized(object sender, EventArgs e)
        {
            var button = sender as Button;
            var groupName = ((button?.DataContext as CollectionViewGroup)?.Name as BoolToStringReturnValue);
            if (groupName != null)
            {
                button.Visibility = groupName.GetInnerValue() ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        #region Sorting

        /// <summary>
        /// Each sort header's tri-state change maps to one LinkSortModes value, and the new TriBool
        /// state is passed on as it is.
        /// </summary>
        private void nameSort_IsIncreasingChanged(object sender, TriBoolChangedEventArgs arg)
        {
            ChangeSortingMode(LinkSortModes.Name, arg.NewValue);
        }

        private void expireSort_IsIncreasingChanged(object sender, TriBoolChangedEventArgs arg)
        {
            ChangeSortingMode(LinkSortModes.Expiry, arg.NewValue);
        }

        private void createdSort_IsIncreasingChanged(object sender, TriBoolChangedEventArgs arg)
        {
            ChangeSortingMode(LinkSortModes.Creation, arg.NewValue);
        }

        private void createdBySort_IsIncreasingChanged(object sender, TriBoolChangedEventArgs arg)
        {
            ChangeSortingMode(LinkSortModes.Creator, arg.NewValue);
        }

        /// <summary>
        /// Does nothing when no view model is attached.
        /// </summary>
        private void ChangeSortingMode(LinkSortModes mode, TriBool newValue)
        {
            (DataContext as EncryptedLinksViewModel)?.ChangeSortingMode(mode, newValue);
        }

        private void openedSort_IsIncreasingChanged(object sender, TriBoolChangedEventArgs arg)
        {
            ChangeSortingMode(LinkSortModes.Opened, arg.NewValue);
        }

        private void tresorNameSort_IsIncreasingChanged(object sender, TriBoolChangedEventArgs arg)
        {
            ChangeSortingMode(LinkSortModes.TresorName, arg.NewValue);
        }

        #endregion

        #region Header position

        /// <summary>
        /// A size change can show or hide the vertical scrollbar, so the header needs realigning.
        /// </summary>
        private void LinksBox_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            var listbox = sender as ListBox;
            TaskUtilities.FireAndForgetQuietAsync(UpdateHeaderAsync(listbox));
        }

        /// <summary>
        /// Waits 230 ms so that layout can settle, then finds the ScrollViewer by walking the
        /// ListBox template (ListBox → Border → ScrollViewer). Example: with the scrollbar visible,
        /// the header gets a right margin of 15 so its columns sit over the rows; without it, the
        /// margin is 0.
        /// </summary>
        private async Task UpdateHeaderAsync(ListBox lb)
        {
            if (aggr) return;
            aggr = true;

            await Task.Delay(230);

            try
            {
                ScrollViewer sv = (ScrollViewer)VisualTreeHelper.GetChild((Border)VisualTreeHelper.GetChild(lb, 0), 0);
                if (sv.ComputedVerticalScrollBarVisibility == Visibility.Visible)
                {
                    headerGrid.Margin = new Thickness(0, 1, 15, 0);
                }
                else
                {
                    headerGrid.Margin = new Thickness(0, 1, 0, 0);
                }
            }
            catch { }
            finally
            {
                // Cleared in finally so that later changes can schedule a new update even after a
                // failure.
                aggr = false;
            }
        }

        #endregion



        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName fills in the calling property's name when no name is passed.
        /// </summary>
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }


        /// <summary>
        /// Records metrics for a revoke or remove click. The event type depends on CanInactivate,
        /// and the link kind is sent as "file", "folder" or "tresor". Only menu items whose
        /// DataContext is a LinkViewModel are recorded.
        /// </summary>
        private void MenuItem_OnClick_1(object sender, RoutedEventArgs e)
        {
            if ((sender as MenuItem)?.DataContext is LinkViewModel lvm)

            {
                UserSessionLogger.Helper.AddFlow(MetricsFlow.LiveLinkFlow,
                    lvm.CanInactivate ? ExtendedMetricsType.ShareFilePage_RevokeLink : ExtendedMetricsType.ShareFilePage_PermanextlyRevokeLink,
                    MetricsSource.ContextMenuLinks,
                    lvm.IsFileLink ? "file" : (lvm.IsDirectoryLinkButNotTresor ? "folder" : "tresor"),
                    true);
                UserSessionLogger.Helper.UpdateProperty(MetricsFlow.LiveLinkFlow, "other_uploads", lvm.IsInOtherUploads.ToMetricsBool());
                var core = SimpleIoc.Default.GetInstance<ICoreService>();
                // The auto-deletion setting is read from the core service's cached userspace state
                // at the time of the click.
                UserSessionLogger.Helper.UpdateProperty(MetricsFlow.LiveLinkFlow, "temporary_uploads", core.Cache.UserspaceState.IsLiveLinkAutoDeletionEnabled.ToMetricsBool());
            }
        }

        /// <summary>
        /// A left click either shows the policy error, when creating links is not allowed, or opens
        /// the button's own context menu.
        /// </summary>
        private void HoverButton_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (DataContext is EncryptedLinksViewModel context)
            {
                if (!context.CanCreateLiveLinks)
                {
                    MessageBoxShows.ShowUnknownErrorDialog(Properties.Resources.LL_DisabledByPolicy, Properties.Resources.MessageBox_OK,
                        MessageBoxIconTypes.Error);
                }
                else
                {
                    if (sender is HoverButton button)
                    {
                        if (button?.ContextMenu != null)
                        {
                            // Context menus are not part of the visual tree, so they do not
                            // inherit DataContext; the button's context is copied across before
                            // the menu opens.
                            button.ContextMenu.DataContext = button.DataContext;
                            button.ContextMenu.IsOpen = true;
                        }
                    }
                }
            }
        }

        private void EmptyView_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            (DataContext as EncryptedLinksViewModel).NewLinkCommand.Execute(null);
        }

        private void RemoveAllButton_Click(object sender, RoutedEventArgs e)
        {
            if (DataContext is EncryptedLinksViewModel context)
            {
                context.RemoveAllExpiredCommand.Execute(this);
            }
        }

        /// <summary>
        /// A right click on a row opens the single-link menu at the mouse pointer, and the event is
        /// marked handled so no other menu opens.
        /// </summary>
        private void Grid_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            ShowSingleLinkContextMenu((sender as Grid).DataContext as ILinkViewModel, false);
            e.Handled = true;
        }

        /// <summary>
        /// Builds the single-link menu, or defers to the multi-link menu when more than one item is
        /// selected. The menu's DataContext is link, but its anchor is the container of
        /// LinksBox.SelectedItem; if that container cannot be found, no menu is shown.
        /// </summary>
        private void ShowSingleLinkContextMenu(ILinkViewModel link, bool openAtSelectedItem = true)
        {
            if (!(DataContext is EncryptedLinksViewModel context)) return;

            if (context.SelectedItems?.Count > 1)
            {
                ShowMultipleLinkContextMenu(openAtSelectedItem);
                return;
            }

            if (!(link is LinkViewModel item)) return;

            var contextMenuStyle = (Style)App.Current.Resources["ZenlavoContextMenuStyle"];
            var menuItemStyle = (Style)App.Current.Resources["ZenlavoContextMenuItemStyle"];
            var separatorStyle = (Style)App.Current.Resources["SeparatorContextMenuStyle"];
            var contextMenu = new ContextMenu()
            {
                Style = contextMenuStyle,
                Placement = PlacementMode.Bottom,
                DataContext = link,
                MinWidth = 160,
                HorizontalOffset = openAtSelectedItem ? 20 : 0
            };
            AutomationProperties.SetAutomationId(contextMenu, "SingleLinkContextMenu");
            var selIndex = LinksBox.SelectedItem;
            // Forces layout so that ContainerFromItem can return a generated container for the
            // selected item.
            LinksBox.UpdateLayout();
            if (!(LinksBox.ItemContainerGenerator.ContainerFromItem(selIndex) is ListBoxItem selectedItem)) return;

            // Walks ListBoxItem → Border → ContentPresenter → root element. If the template has
            // another shape, PlacementTarget stays unset.
            if (VisualTreeHelper.GetChild(selectedItem, 0) is Border cmb)
            {
                if (VisualTreeHelper.GetChild(cmb, 0) is ContentPresenter cp)
                {
                    var rootGrid = VisualTreeHelper.GetChild(cp, 0);
                    if (rootGrid != null)
                    {
                        contextMenu.PlacementTarget = rootGrid as Grid;
                    }
                }
            }

            if (!openAtSelectedItem)
            {
                contextMenu.Placement = PlacementMode.MousePoint;
            }


            // Copy, email and edit are hidden for expired links; access logs are always shown.
            var copyLink = new MenuItem()
            {
                Style = menuItemStyle,
                Header = Properties.Resources.ELC_CopyToClipboard,
                Visibility = item.IsExpired ? Visibility.Collapsed : Visibility.Visible,
                Command = item.GetFullShareUrlCommand,
                CommandParameter = MetricsSource.ContextMenuLinks
            };
            AutomationProperties.SetAutomationId(copyLink, "CopyLink");
            ContextMenuItemDependencies.SetInnerImage(copyLink, "link");
            contextMenu.Items.Add(copyLink);

            var sendEmail = new MenuItem()
            {
                Style = menuItemStyle,
                Header = Properties.Resources.ELC_Selected_SendInEmail,
                Visibility = item.IsExpired ? Visibility.Collapsed : Visibility.Visible,
                Command = item.EmailLinkCommand,
                CommandParameter = MetricsSource.ContextMenuLinks
            };
            AutomationProperties.SetAutomationId(sendEmail, "EmailLink");
            ContextMenuItemDependencies.SetInnerImage(sendEmail, "email");
            contextMenu.Items.Add(sendEmail);

            var accessLogs = new MenuItem()
            {
                Style = menuItemStyle,
                Header = Properties.Resources.AccessLogs_Button,
                Command = item.AccessLogsCommand,
                CommandParameter = MetricsSource.ContextMenuLinks
            };
            AutomationProperties.SetAutomationId(accessLogs, "AccessLogs");
            ContextMenuItemDependencies.SetInnerImage(accessLogs, "access logs");
            contextMenu.Items.Add(accessLogs);

            var editLink = new MenuItem()
            {
                Style = menuItemStyle,
                Header = Properties.Resources.ELC_Selected_EditLink,
                Visibility = item.IsExpired ? Visibility.Collapsed : Visibility.Visible,
                IsEnabled = item.CanModify,
                Command = item.EditLinkCommand,
                CommandParameter = MetricsSource.ContextMenuLinks
            };

            AutomationProperties.SetAutomationId(editLink, "LinkSettings");
            ContextMenuItemDependencies.SetInnerImage(editLink, "link edit");
            contextMenu.Items.Add(editLink);



            var core = SimpleIoc.Default.GetInstance<ICoreService>();
            var userspaceState = core.Cache.UserspaceState;
            // Revoke or remove is hidden only when the link is expired, permanent deletion is not
            // allowed (not ErrorCode.Ok), and the inactive-link feature flag is on. Example: an
            // expired link with the flag off still shows "Remove".
            var showrvk = !link.IsExpired || userspaceState.CanDeletePermanently == ErrorCode.Ok ||
                             !userspaceState.HasInactiveLiveLinkEnabledFeatureFlag();
            var rvk = new MenuItem()
            {
                Style = menuItemStyle,
                Header = item.IsExpired ? Properties.Resources.MessageBox_Remove : Properties.Resources.ELC_Link_Revoke,
                Visibility = showrvk ? Visibility.Visible : Visibility.Collapsed,
                IsEnabled = item.CanRemove,
                Command = item.RevokeSharedFileCommand,
                Foreground = Application.Current.Resources["ZenlavoRed"] as Brush,
                CommandParameter = MetricsSource.ContextMenuLinks
            };
            AutomationProperties.SetAutomationId(rvk, "RevokeLink");
            ContextMenuItemDependencies.SetInnerImage(rvk, "link revoke");
            // The metrics handler is attached to each new menu and detached on the first Closed
            // event, so repeated openings do not stack handlers.
            rvk.Click += MenuItem_OnClick_1;
            contextMenu.Items.Add(rvk);



            contextMenu.ListenOnceRouted("Closed", (sndr, rgs) =>
            {
                rvk.Click -= MenuItem_OnClick_1;
            });

            if (contextMenu.HasItems)
            {
                contextMenu.IsOpen = true;
            }
        }

        /// <summary>
        /// Shows a menu only when every selected item is a LinkViewModel and they are all expired
        /// or all active; a mixed or untyped selection gets no menu.
        /// </summary>
        private void ShowMultipleLinkContextMenu(bool openAtSelectedItem = true)
        {
            if (!(DataContext is EncryptedLinksViewModel context)) return;
            var multipleExpired = context.SelectedItems.All(x => (x as LinkViewModel)?.IsExpired == true);
            var multipleActive = context.SelectedItems.All(x => (x as LinkViewModel)?.IsExpired == false);
            if (!multipleActive && !multipleExpired)
            {
                return;
            }

            var core = SimpleIoc.Default.GetInstance<ICoreService>();
            var userspaceState = core.Cache.UserspaceState;
            // Applies the same hiding rule as the single-link menu: for all-expired items it stops
            // when permanent deletion is not allowed and the feature flag is on.
            if (multipleExpired && userspaceState.CanDeletePermanently != ErrorCode.Ok && userspaceState.HasInactiveLiveLinkEnabledFeatureFlag())
            {
                return;
            }

            var contextMenuStyle = (Style)App.Current.Resources["ZenlavoContextMenuStyle"];
            var menuItemStyle = (Style)App.Current.Resources["ZenlavoContextMenuItemStyle"];
            var contextMenu = new ContextMenu()
            {
                Style = contextMenuStyle,
                Placement = PlacementMode.Bottom,
                MinWidth = 160,
                HorizontalOffset = openAtSelectedItem ? 20 : 0
            };
            AutomationProperties.SetAutomationId(contextMenu, "MultipleLinkContextMenu");
            var selIndex = LinksBox.SelectedItem;
            LinksBox.UpdateLayout();
            if (!(LinksBox.ItemContainerGenerator.ContainerFromItem(selIndex) is ListBoxItem selectedItem)) return;

            if (VisualTreeHelper.GetChild(selectedItem, 0) is Border cmb)
            {
                if (VisualTreeHelper.GetChild(cmb, 0) is ContentPresenter cp)
                {
                    var rootGrid = VisualTreeHelper.GetChild(cp, 0);
                    if (rootGrid != null)
                    {
                        contextMenu.PlacementTarget = rootGrid as Grid;
                    }
                }
            }

            // The count is placed into the SmartFormat header text; for example, three selected
            // links pass 3.
            var selectedCount = context.SelectedItems.Count;
            if (!openAtSelectedItem)
            {
                contextMenu.Placement = PlacementMode.MousePoint;
            }


            var rvk = new MenuItem()
            {
                Style = menuItemStyle,
                Header = multipleExpired ? Smart.Format(Properties.Resources.Links_ContextMenuRemoveExpiredLinks, selectedCount) : Smart.Format(Properties.Resources.Links_ContextMenuRevokeActiveLinks, selectedCount),
                Command = multipleActive ? context.RemoveAllSelectedCommand : context.RemoveAllSelectedExpiredCommand,
                Foreground = Application.Current.Resources["ZenlavoRed"] as Brush,
                CommandParameter = context.SelectedItems
            };
            AutomationProperties.SetAutomationId(rvk, "RevokeLinks");
            ContextMenuItemDependencies.SetInnerImage(rvk, "link revoke");
            rvk.Click += MenuItem_OnClick_1;
            contextMenu.Items.Add(rvk);



            contextMenu.ListenOnceRouted("Closed", (sndr, rgs) =>
            {
                rvk.Click -= MenuItem_OnClick_1;
            });

            if (contextMenu.HasItems)
            {
                contextMenu.IsOpen = true;
            }
        }

        /// <summary>
        /// The event is marked handled when there is no view model or link creation is disallowed,
        /// which keeps the button's context menu from opening on a right click.
        /// </summary>
        private void HoverButton_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            var _e = DataContext as EncryptedLinksViewModel;
            e.Handled = _e?.CanCreateLiveLinks != true;
        }

        /// <summary>
        /// Double-clicking a row runs its OpenLocationCommand; rows whose DataContext is not a
        /// LinkViewModel are ignored.
        /// </summary>
        private void ListItem_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (!((sender as ListBoxItem)?.DataContext is LinkViewModel context)) return;
            context.OpenLocationCommand.Execute(null);
        }
    }
}
