/*
 * Code-behind for a navigation bar control that turns mouse and keyboard input into commands on
 * the MainWindowViewModel found in DataContext, or on its MasteringVm. Hovering the sync progress
 * bar refreshes the global sync status and opens a popup if the status is visible, and leaving the
 * bar closes it; both steps go through one shared queue. Gamification item tooltips are positioned
 * by UpdateOffset, first from an estimate based on the description length and later from the real
 * width that ToolTip_Loaded stores in a static map shared by every instance. The profile button
 * builds a fresh context menu on mouse release, or on Return or Space.
 */
namespace WinGuiV5.Windows.Components
{
    using Controls;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using System.Windows;
    using System.Windows.Automation;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Input;
    using System.Windows.Media;
    using WinGuiV5.Services;
    using WinGuiV5.Styles;
    using WinGuiV5.Utilities;
    using WinGuiV5.Utilities.AsyncApiExtensions;
    using WinGuiV5.ViewModel;
    using static WinGuiV5.Utilities.AsyncApiExtensions.GamificationExtensions;
    using static WinGuiV5.Utilities.AsyncApiExtensions.GamificationExtensions.GamificationEvent;
    public partial class NavigationBar : UserControl, INotifyPropertyChanged
    {
        private bool isLeftBigExtended = false;
        
        /// <summary>
        /// Measured tooltip widths keyed by gamification event. The map is static, so a width
        /// measured in one NavigationBar is reused by all of them, and this code only adds or
        /// overwrites entries.
        /// </summary>
        private static readonly Dictionary<GamificationEvent, double> PopupMap = new();

        private const double TooltipWidthFallback = 280;
        private const double FixaciosKoefficiens = 3;
        /// <summary>
        /// Both sync-bar mouse handlers enqueue their open or close step here, each with
        /// QueuePolicy.Wait.
        /// </summary>
        private readonly AsyncQueue _globalSyncStatusVisibilityQueue = new AsyncQueue(1, 1);

        /// <summary>
        /// Set to an empty delegate so OnPropertyChanged can raise it without a null check when
        /// nothing has subscribed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        public NavigationBar()
        {
            InitializeComponent();
            // Starts hidden; the gamification button's mouse enter and leave handlers show and
            // hide it.
            this.GamificationDismissButton.Visibility = Visibility.Hidden;
        }
        public bool IsLeftBigExtended
        {
            get
            {
                return this.isLeftBigExtended;
            }
            set
            {
                // Assigning the same value returns early, so bindings are not notified when
                // nothing changed.
                if (this.isLeftBigExtended == value) return;
                this.isLeftBigExtended = value;
                this.OnPropertyChanged();
            }
        }
        /// <summary>
        /// CallerMemberName supplies the calling property's name, so setters call this with no
        /// argument.
        /// </summary>
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        private bool HitTestTrue()
        {
            return true;
        } 

        private void masteringZenlavoButton_Click(object sender, RoutedEventArgs e)
        {
            // Only a metric is logged here; the click itself triggers no navigation in this code.
            UserSessionLogger.Instance.LogMetricAlways(GamificationMetricsType.GamificationMetrics_NavigationBarItemClicked, null);
        }
        
        private void SyncProgressBar_MouseEnter(object sender, MouseEventArgs e)
        {
            // Without a MainWindowViewModel as DataContext there is no status to show, so the
            // hover does nothing.
            if (!(this.DataContext is MainWindowViewModel dc)) return;

            // The popup opens only after UpdateAsync has refreshed the status, and only if
            // IsVisible is true afterwards. FireAndForgetQuietAsync lets the handler return
            // without awaiting the queued work.
            _globalSyncStatusVisibilityQueue.QueueAsync(async () =>
            {
                await dc.GlobalSyncStatus.UpdateAsync();
                if (dc.GlobalSyncStatus.IsVisible)
                {
                    this.GlobalSyncStatusPopup.IsOpen = true;
                }
            }, QueuePolicy.Wait).FireAndForgetQuietAsync();
        }
        private void SyncProgressBar_MouseLeave(object sender, MouseEventArgs e)
        {
            _globalSyncStatusVisibilityQueue.QueueAsync((Action)(() =>
            {
                // Moving from the bar onto the popup raises MouseLeave on the bar. Checking
                // IsMouseOver on both keeps the popup open in that case.
                if (this.SyncProgressBar.IsMouseOver || this.GlobalSyncStatusPopup.IsMouseOver) return;
                if(this.GlobalSyncStatusPopup.IsOpen) this.GlobalSyncStatusPopup.IsOpen = false;
            }),QueuePolicy.Wait).FireAndForgetQuietAsync();
        }
        /// <summary>
        /// Only the mobile-install and web-login items act on a left-button press; the other events
        /// act on hover in theGamificationName_MouseEnter.
        /// </summary>
        private void Grid_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var vm = (this.DataContext as MainWindowViewModel)?.MasteringVm;
            var gameItem = (sender as FrameworkElement)?.DataContext as GameItemViewModel;
            if (gameItem == null || vm == null)
                return;

            switch (gameItem.Event)
            {
                case MobileAppInstalled:
                    vm.ZenlavoMobileCommand.Execute(this);
                    break;
                case LoggedInFromWeb:
                    vm.ZenlavoWebCommand.Execute(this);
                    break;
            }
        }

        private void theGamificationName_MouseEnter(object sender, MouseEventArgs e)
        {
            var vm = (this.DataContext as MainWindowViewModel)?.MasteringVm;
            var gameItem = (sender as FrameworkElement)?.DataContext as GameItemViewModel;
            if (gameItem == null || vm == null)
                return;

            // Hovering an item runs the matching show command on MasteringVm. The desktop, mobile
            // and web events are listed with no action, and an event that isn't listed also does
            // nothing.
            switch (gameItem.Event)
            {
                case TresorCreated:
                    vm.ShowNewTresorCommand.Execute(this);
                    break;
                case FileUploaded:
                    vm.UploadFileCommand.Execute(this);
                    break;
                case TresorShared:
                    vm.ShowTresorShareCommand.Execute(this);
                    break;
                case EncryptedLinkCreated:
                    vm.ShowFileLinkSendCommand.Execute(this);
                    break;
                case MyAccountVisited:
                    vm.ShowVisitMyAccountCommand.Execute(this);
                   break;
                case AdminCenterVisited:
                    vm.ShowAdminCenterCommand.Execute(this);
                    break;
                case UserAssigned:
                    vm.ShowUserAssignCommand.Execute(this);
                    break;
                case DesktopAppInstalled:
                case MobileAppInstalled:
                case LoggedInFromWeb:
                    break;
            }
        }

        private void theGamificationName_MouseLeave(object sender, MouseEventArgs e)
        {
            var vm = (this.DataContext as MainWindowViewModel)?.MasteringVm;
            if (vm == null)
                return;

            // The tooltip is hidden on every leave, whatever item the pointer was over.
            vm.HideTooltipCommand.Execute(this);
        }

        private void theGamificationName_Loaded(object sender, RoutedEventArgs e)
        {
            var gamificationTextBlock = sender as TextBlock;

            this.UpdateOffset(gamificationTextBlock);
        }

        private void UpdateOffset(TextBlock tb)
        {
            // Only items with IsSelfPopup set get an offset. A sender that is null or not a
            // TextBlock also returns here.
            if(tb?.DataContext is not GameItemViewModel gi || !gi.IsSelfPopup) 
                return;

            var parentActualWidth = tb.ActualWidth;
            var gtxtbLen = gi.Description.Length;
            // Caps the length at 46, so long descriptions give the same estimate as a 46-character
            // one.
            gtxtbLen = gtxtbLen > 46 ? 46 : gtxtbLen;
            var popupWidthEstimated = gtxtbLen * 5.178571428571429 + 30;
            // A measured width from PopupMap takes priority. Otherwise the estimate is used unless
            // it falls below 50 or above TooltipWidthFallback, in which case 280 is used. Example:
            // a 20-character description gives 20 × 5.178571428571429 + 30 ≈ 133.57.
            var popupWidth = PopupMap.ContainsKey(gi.Event) ? PopupMap[gi.Event] :
                popupWidthEstimated < 50 || popupWidthEstimated > TooltipWidthFallback ? TooltipWidthFallback : popupWidthEstimated;
            // Continuing the example with a 100-wide TextBlock: offSet is 33.57 and the horizontal
            // offset becomes 100 + 16.79 + 3 ≈ 119.79. Both branches give the average of the two
            // widths plus FixaciosKoefficiens.
            if (parentActualWidth < popupWidth)
            {
                var offSet = popupWidth - parentActualWidth;
                ToolTipService.SetHorizontalOffset(tb, parentActualWidth + offSet / 2 + FixaciosKoefficiens);
            }
            else
            {
                var offSet = parentActualWidth - popupWidth;
                ToolTipService.SetHorizontalOffset(tb, popupWidth + offSet / 2 + FixaciosKoefficiens);
            }
        }

        private void ToolTip_Loaded(object sender, RoutedEventArgs e)
        {
            var tooltip = sender as ToolTip;

            if (tooltip == null)
                return;

            if (tooltip.DataContext is not GameItemViewModel gi)
                return;

            // The width is copied to the item even when it is zero. The map and the offset change
            // only for a width above 1e-9, so an unmeasured tooltip cannot overwrite a stored
            // width with zero.
            gi.PopupActualWidth = tooltip.ActualWidth;

            if (tooltip.ActualWidth > 1e-9)
            {
                PopupMap[gi.Event] = tooltip.ActualWidth;
                // Recomputes the offset with the measured width now in PopupMap. UpdateOffset
                // returns at once if the placement target is not a TextBlock.
                this.UpdateOffset((tooltip.PlacementTarget as TextBlock));
            }
        }

        private void ShowSettingsContextMenu(InputEventArgs e)
        {
            // Marking the event handled stops the mouse release or key press from reaching other
            // handlers. A null e skips this step.
            if (e != null) e.Handled = true;

            var vm = this.DataContext as MainWindowViewModel;

            if (vm == null)
                return;

            UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.Sidebar_NameClick, new Dictionary<string, string> { { "source", MetricsSource.Sidebar.SourceToString() } });

            var coreService = GalaSoft.MvvmLight.Ioc.SimpleIoc.Default.GetInstance<ICoreService>();
            var usState = coreService.Cache.UserspaceState;

            // A new menu is built on every call and placed at the mouse pointer.
            var menu = new ContextMenu
            {
                Placement = PlacementMode.MousePoint,
                Style = (Style)App.Current.Resources["ZenlavoContextMenuNavigationBarStyle"]
            };
            AutomationProperties.SetAutomationId(menu, "ProfileContextMenu");

            var accountPortal = new MenuItem()
            {
                Command = vm.AccountPortalCommand,
                Header = Properties.Resources.MainWindow_Navigation_Account,
                Style = (Style)App.Current.Resources["ZenlavoNavigationBarContextMenuItemStyle"]
            };
            AutomationProperties.SetAutomationId(accountPortal, "AccountPortalItem");
            ContextMenuItemDependencies.SetMenuItemImage(accountPortal, (ImageSource)App.Current.Resources["OpenInBrowserIcon_Gray"]);
            ContextMenuItemDependencies.SetIsImagedMenuItem(accountPortal, true);
            menu.Items.Add(accountPortal);

            var settings = new MenuItem
            {
                Command = vm.SettingsCommand,
                CommandParameter = MetricsSource.Sidebar,
                Header = Properties.Resources.MainWindow_Navigation_ApplicationSettings,
                Style = (Style)App.Current.Resources["ZenlavoNavigationBarContextMenuItemStyle"]
            };
            AutomationProperties.SetAutomationId(settings, "SettingsMenuItem");
            menu.Items.Add(settings);

            // The mastering entry is added only when the game is not already visible in the bar.
            if (!vm.IsMasteringZenlavoVisible)
            {
                var masteringZenlavoMenuItem = new MenuItem
                {
                    Command = vm.MasteringZenlavoGameCommand,
                    Header = Properties.Resources.MasteringZenlavo_WindowTitle,
                    Style = (Style)App.Current.Resources["ZenlavoNavigationBarContextMenuItemStyle"]
                };

                menu.Items.Add(masteringZenlavoMenuItem);
            }

            menu.IsOpen = true;

            // When the menu is opened from the keyboard, focus moves to the account portal item so
            // the user starts on an entry; opening with the mouse leaves focus alone.
            if (e is KeyEventArgs)
                ((MenuItem)menu.Items[0]).Focus();
        }

        private void gamificationButton_MouseLeave(object sender, MouseEventArgs e)
        {
            this.GamificationDismissButton.Visibility = Visibility.Hidden;
        }

        private void gamificationButton_MouseEnter(object sender, MouseEventArgs e)
        {
            this.GamificationDismissButton.Visibility = Visibility.Visible;

        }

        private void ProfileButton_OnPreviewMouseButtonUp(object sender, MouseButtonEventArgs e)
        {
            this.ShowSettingsContextMenu(e);
        }
        private void ProfileButton_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Only Return and Space open the menu; other keys pass through unhandled.
            if (e.Key == Key.Return || e.Key == Key.Space)
            {
                this.ShowSettingsContextMenu(e);
            }
        }
    }
}
