/*
 * Draws guided hints over the main window: each public Show method clears any hint already on
 * screen, checks the window's state, and then highlights one control with a text bubble next to
 * it. When the state doesn't allow the requested hint, the method calls a fallback helper that
 * highlights a prerequisite step instead, such as the all-tresors navigation button, the
 * new-tresor button, the tresor list or the cloud browser. Every highlight works the same way: a
 * Rectangle is painted with a visual brush copied from the real control and placed at that
 * control's location. A popup built from a resource string is stacked above it, and the pair is
 * handed to showContent. The mainModel field, set in the constructor, supplies the view-model
 * state that drives these choices.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Threading;
using WinGuiV5.Controls;
using WinGuiV5.Model;
using WinGuiV5.Properties;
using WinGuiV5.Utilities;
using WinGuiV5.ViewModel;
using WinGuiV5.Windows;
using WinGuiV5.Windows.Components;


namespace WinGuiV5.ZenlavoModel
{
    /// <summary>
    /// Extends the coachmark base class. Element lookup, location, brush creation, popup generation
    /// and display all come from the base class, and this class only chooses what to highlight and
    /// where the bubble goes.
    /// </summary>
    class GamificationHandler : CoachmarkHandler
    {
        /// <summary>
        /// Names the hint the user originally asked for, so that a fallback can pick wording that
        /// explains why it is shown instead. showTresorsTab and showTresorList switch on it;
        /// showNewTresorFallback accepts it but always shows the same text.
        /// </summary>
        private enum FallbackSource
        {
            CreateTresor,
            ShareFile,
            ShareTresor,
            UploadFile
        }

        /// <summary>
        /// The host window goes to the base class; the main model is kept for the state checks made
        /// by every Show method except the two navigation-bar hints.
        /// </summary>
        public GamificationHandler(WindowHost hst, MainModel main) : base(hst)
        {
            mainModel = main;
        }

        /// <summary>
        /// Contains no await, so the whole body runs synchronously and the returned task is already
        /// complete when the call returns.
        /// </summary>
        public async Task ShowNewTresor()
        {
            // Clearing first keeps at most one hint on screen; every Show method starts this way.
            closeAllSimpleContents();

            var newTresorButton = getElement("newTresor") as HoverButton;
            var btnLoc = getLocation(newTresorButton);
            var mainWindowVM = newTresorButton?.DataContext as MainWindowViewModel;

            // The button's DataContext doubles as the source of the all-tresors flag, so a missing
            // button or a missing view model ends the method silently.
            if (mainWindowVM == null) return;

            // The new-tresor button only applies in the all-tresors view, so the user is first
            // pointed at the navigation button that opens it.
            if (!mainWindowVM.AllTresorsSelected)
            {
                showTresorsTab(FallbackSource.CreateTresor);
                return;
            }

            // The brush is a live image of the button. The Rectangle shows it at exactly the
            // button's size, so the highlight looks like the real control.
            var brush = createVisualBrushFromItem(newTresorButton);

            Rectangle rect = new Rectangle() { Fill = brush, Width = newTresorButton.ActualWidth, Height = newTresorButton.ActualHeight };
            // The three z-index values form a stack. The white grid is lowest, the button image is
            // one above it, and the popup is higher still, so the bubble is never covered by the
            // highlight.
            Panel.SetZIndex(rect, 2147483633);

            // The white background gives the copied button an opaque backdrop. Left/Top alignment
            // turns the margin into an absolute position equal to the button's location.
            Grid grid = new Grid() { Width = newTresorButton.ActualWidth, Height = newTresorButton.ActualHeight, HorizontalAlignment = System.Windows.HorizontalAlignment.Left, VerticalAlignment = VerticalAlignment.Top, Margin = new Thickness(btnLoc.X, btnLoc.Y, 0, 0), Background = System.Windows.Media.Brushes.White };
            Panel.SetZIndex(grid, 2147483632);
            grid.Children.Add(rect);

            var popup = generateSimpleContent(Resources.MasteringZenlavo_ToolTip_CreateTresor);
            popup.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            popup.VerticalAlignment = VerticalAlignment.Top;
            popup.MinWidth = 150;
            popup.MaxWidth = 300;
            popup.ArrowMargin = new Thickness(10, 0, 0, -1);
            Panel.SetZIndex(popup, 2147483636);

            // With top alignment the bubble starts 30 units below the button's top edge. The left
            // arrow margin of 10 keeps its arrow under the button's left side.
            popup.Margin = new Thickness(btnLoc.X, btnLoc.Y + 30, 0, 0);

            // The grid, not the bare rectangle, is passed as the highlight, because the grid
            // carries the position and the white backdrop.
            showContent(popup, grid, true);
        }

        /// <summary>
        /// Counts only TresorViewModel entries, so other kinds of items in the list don't make the
        /// check pass. An empty list gives false.
        /// </summary>
        private bool hasValidTresors()
        {
            return mainModel.MainWindowVM.TresorsVM.TresorList.Count(c => c is TresorViewModel) > 0;
        }

        /// <summary>
        /// The checks run in order: the all-tresors view must be open, at least one tresor must
        /// exist, and the cloud browser must have its file grid. Each failing step redirects to the
        /// matching fallback hint.
        /// </summary>
        public void ShowUploadFiles()
        {
            closeAllSimpleContents();

            if (!mainModel.MainWindowVM.AllTresorsSelected)
            {
                showTresorsTab(FallbackSource.UploadFile);
                return;
            }

            // With no tresor there is nothing to upload into, so the user is sent to create one
            // first.
            if (!hasValidTresors())
            {
                showNewTresorFallback(FallbackSource.UploadFile);
                return;
            }

            var tabBrowse = getElement("otherbrowse") as ContentControl;
            if (tabBrowse == null) return;

            Grid uploadFileGrid = null;
            // The cast gives null when the tab content isn't a CloudBrowser, and any exception
            // from the lookup is treated the same as not found.
            try
            {
                uploadFileGrid = getElement(tabBrowse.Content as CloudBrowser, "cloudBrowserRealContent") as Grid;
            }
            catch
            {
                uploadFileGrid = null;
            }

            // A missing file grid means no tresor is open in the browser, so the hint asks the
            // user to pick one from the list.
            if (uploadFileGrid == null)
            {
                showTresorList(FallbackSource.UploadFile);
                return;
            }

            // Positioning mirrors ShowNewTresor, except that the backdrop grid sits at the upload
            // button's location.
            var uploadButton = getElement(uploadFileGrid, "uploadButton") as HoverButton;
            var uploadBtnLocation = getLocation(uploadButton);


            var brush = createVisualBrushFromItem(uploadButton);

            Rectangle rect = new Rectangle() { Fill = brush, Width = uploadButton.ActualWidth, Height = uploadButton.ActualHeight };
            Panel.SetZIndex(rect, 2147483633);

            Grid grid = new Grid() { Width = uploadButton.ActualWidth, Height = uploadButton.ActualHeight, HorizontalAlignment = System.Windows.HorizontalAlignment.Left, VerticalAlignment = VerticalAlignment.Top, Margin = new Thickness(uploadBtnLocation.X, uploadBtnLocation.Y, 0, 0), Background = System.Windows.Media.Brushes.White };
            Panel.SetZIndex(grid, 2147483632);
            grid.Children.Add(rect);

            var popup = generateSimpleContent(Resources.MasteringZenlavo_ToolTip_UploadFile);
            popup.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            popup.VerticalAlignment = VerticalAlignment.Top;
            popup.MinWidth = 150;
            popup.MaxWidth = 300;
            popup.ArrowMargin = new Thickness(10, 0, 0, -1);
            Panel.SetZIndex(popup, 2147483636);

            popup.Margin = new Thickness(uploadBtnLocation.X, uploadBtnLocation.Y + 30, 0, 0);

            showContent(popup, grid, true);
        }

        /// <summary>
        /// Sharing a file needs, in order: the all-tresors view, at least one tresor, a selected
        /// tresor, and a file or folder selected inside it. The selection is read from the
        /// DataContext of the first child of the operations grid.
        /// </summary>
        public void ShowFileLinkSend()
        {
            closeAllSimpleContents();

            if (!mainModel.MainWindowVM.AllTresorsSelected)
            {
                showTresorsTab(FallbackSource.ShareFile);
                return;
            }

            if (!hasValidTresors())
            {
                // The fallback-source argument doesn't change the text here, because
                // showNewTresorFallback always uses its single resource.
                showNewTresorFallback(FallbackSource.UploadFile);
                return;
            }

            // With no tresor selected, the hint points at the tresor list with the file-sharing
            // wording.
            if (!mainModel.TresorsModel.TresorsVM.IsTresorSelected())
            {
                showTresorList(FallbackSource.ShareFile);
                return;
            }

            var selectedContentGrid = getElement("selectedContentOperationsGrid") as Grid;

            // A CommonTresorViewModel in the operations panel means a whole tresor is selected
            // rather than a file, so the user is asked to pick a file in the cloud browser.
            var fsEntryVM = ((selectedContentGrid?.Children[0] as ContentControl)?.Content as FrameworkElement)?.DataContext as CommonTresorViewModel;

            if (fsEntryVM != null)
            {
                showCloudBrowser();
                return;
            }

            // Any other DataContext, including null, ends the method without a hint.
            if (!(((selectedContentGrid?.Children[0] as ContentControl)?.Content as FrameworkElement)?.DataContext is FsEntryViewModel))
            {
                return;
            }

            var item = (((selectedContentGrid?.Children[0] as ContentControl)?.Content as FrameworkElement)?.DataContext as FsEntryViewModel);

            var gridLoc = getLocation(selectedContentGrid);

            var brush = createVisualBrushFromItem(selectedContentGrid);

            // The highlight spans the operations panel's width on the right side and stretches
            // down from the panel's top, so it covers the panel to the bottom of the host.
            Rectangle rect = new Rectangle() { Fill = brush, Width = selectedContentGrid.ActualWidth, HorizontalAlignment = System.Windows.HorizontalAlignment.Right, VerticalAlignment = VerticalAlignment.Stretch, Margin = new Thickness(0, gridLoc.Y, 0, 0) };
            Panel.SetZIndex(rect, 2147483632);

            bool overFlow;
            // When the panel can't be clicked and the reason isn't overflow, the hint falls back
            // to the tresors tab. An overflowing panel still gets the normal hint.
            if (!IsElementClickable(CoachHostWindow, selectedContentGrid, out overFlow) && !overFlow)
            {
                showTresorsTab(FallbackSource.ShareFile);
                return;
            }

            var popup = generateSimpleContent(Resources.MasteringZenlavo_ToolTip_ShareFile);
            popup.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
            popup.VerticalAlignment = VerticalAlignment.Top;
            popup.MinWidth = 150;
            popup.MaxWidth = 300;
            popup.ArrowMargin = new Thickness(190, 0, 0, -1);
            Panel.SetZIndex(popup, 2147483636);

            // The bubble's vertical offset depends on the panel layout. A file whose host is
            // synced locally uses 261 and any other file uses 219. For example, with the panel at
            // Y = 100, a locally synced file puts the bubble at 361.
            var gridHeight = item?.Host.IsSyncedLocally == true ? 261 : 219;

            // Folders always use 219, whatever their sync state.
            if (item is FsDirectoryViewModel) gridHeight = 219;

            // Right alignment with a right margin of 10 keeps the bubble near the window's right
            // edge. The arrow margin of 190 moves its arrow toward the bubble's right side.
            popup.Margin = new Thickness(0, gridLoc.Y + gridHeight, 10, 0);

            showContent(popup, rect, true);
        }

        /// <summary>
        /// Sharing a tresor needs the all-tresors view, at least one tresor, and a tresor (not a
        /// file) selected in the operations panel.
        /// </summary>
        public void ShowTresorShare()
        {
            closeAllSimpleContents();

            if (!mainModel.MainWindowVM.AllTresorsSelected)
            {
                showTresorsTab(FallbackSource.ShareTresor);
                return;
            }

            if (!hasValidTresors())
            {
                showNewTresorFallback(FallbackSource.UploadFile);
                return;
            }

            // Unlike ShowFileLinkSend, there is no null check on the grid before its size and
            // location are read.
            var selectedContentGrid = getElement("selectedContentOperationsGrid") as Grid;
            var gridLoc = getLocation(selectedContentGrid);

            var brush = createVisualBrushFromItem(selectedContentGrid);

            Rectangle rect = new Rectangle() { Fill = brush, Width = selectedContentGrid.ActualWidth, HorizontalAlignment = System.Windows.HorizontalAlignment.Right, VerticalAlignment = VerticalAlignment.Stretch, Margin = new Thickness(0, gridLoc.Y, 0, 0) };
            Panel.SetZIndex(rect, 2147483632);

            // If the selection is empty or not a tresor, give a warning.
            if (!mainModel.TresorsModel.TresorsVM.IsTresorSelected()
                || ((((selectedContentGrid?.Children[0] as ContentControl)?.Content) as FrameworkElement)?.DataContext is
                    FsEntryViewModel))
            {
                showTresorList(FallbackSource.ShareTresor);
                return;
            }

            // Otherwise a tresor is selected.
            if (!(
                (((selectedContentGrid?.Children[0] as ContentControl)?.Content) as FrameworkElement)?.DataContext is
                CommonTresorViewModel))
            {
                // A selection that is neither a file entry nor a tresor view model leads back to
                // the tresors tab.
                showTresorsTab(FallbackSource.ShareTresor);
                return;
            }

            var popup = generateSimpleContent(Resources.MasteringZenlavo_ToolTip_ShareTresor);
            popup.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
            popup.VerticalAlignment = VerticalAlignment.Top;
            popup.MinWidth = 150;
            popup.MaxWidth = 300;
            popup.ArrowMargin = new Thickness(190, 0, 0, -1);
            Panel.SetZIndex(popup, 2147483636);

            // A tresor selection always uses the larger offset, matching the locally synced file
            // case in ShowFileLinkSend.
            var gridHeight = 261;

            popup.Margin = new Thickness(0, gridLoc.Y + gridHeight, 10, 0);

            showContent(popup, rect, true);
        }

        /// <summary>
        /// Needs no view-model state: it only looks up the navigation bar and its account button,
        /// and ends silently when the bar is missing.
        /// </summary>
        public void ShowVisitMyAccount()
        {
            closeAllSimpleContents();

            var navbar = getElement("navigationBar") as NavigationBar;
            if (navbar == null) return;

            var btn = getElement(navbar.Content as Grid, "MyAccountButton") as Button;
            var location = getLocation(btn);

            var brush = createVisualBrushFromItem(btn);

            // The navigation-bar highlight is a fixed 48 by 48 square at the left edge (X = 0),
            // aligned vertically with the button.
            Rectangle rect = new Rectangle() { Fill = brush, Width = 48, Height = 48, HorizontalAlignment = System.Windows.HorizontalAlignment.Left,
                VerticalAlignment = VerticalAlignment.Top, Margin = new Thickness(0, location.Y, 0, 0) };
            Panel.SetZIndex(rect, 2147483632);

            // The distance from the button's top to the bottom of the host content lets the
            // bottom-aligned bubble be positioned from below.
            var bottomMargin = (CoachHostWindow.Content as FrameworkElement).ActualHeight - location.Y;

            var popup = generateSimpleContent(Resources.MasteringZenlavo_ToolTip_VisitMyAccount);
            popup.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            popup.VerticalAlignment = VerticalAlignment.Bottom;
            popup.MinWidth = 150;
            popup.MaxWidth = 250;
            popup.ArrowDirection = PopupArrowDirection.Bottom;
            popup.ArrowMargin = new Thickness(16, -9, 0, 0);
            Panel.SetZIndex(popup, 2147483637);

            // The bubble's bottom edge ends up 10 units below the button's top. For example, with
            // content 800 high and the button at Y = 700, bottomMargin is 100 and the margin is
            // 90, so the bubble ends at Y = 710 with its arrow pointing down at the button.
            popup.Margin = new Thickness(location.X + 2, 0, 0, bottomMargin-10);

            showContent(popup, rect, true);
        }

        /// <summary>
        /// Uses the same layout as ShowVisitMyAccount, with the admin-center button and its own
        /// text.
        /// </summary>
        public void ShowAdminCenter(bool userAssignMode = false)
        {
            closeAllSimpleContents();

            var navbar = getElement("navigationBar") as NavigationBar;
            if (navbar == null) return;

            var btn = getElement(navbar.Content as Grid, "AdminCenterButton") as Button;
            var location = getLocation(btn);

            var brush = createVisualBrushFromItem(btn);

            Rectangle rect = new Rectangle()
            {
                Fill = brush,
                Width = 48,
                Height = 48,
                HorizontalAlignment = System.Windows.HorizontalAlignment.Left,
                VerticalAlignment = VerticalAlignment.Top,
                Margin = new Thickness(0, location.Y, 0, 0)
            };
            Panel.SetZIndex(rect, 2147483632);

            var popup = generateSimpleContent(Resources.MasteringZenlavo_ToolTip_VisitAdminCenter);
            popup.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            popup.VerticalAlignment = VerticalAlignment.Bottom;
            popup.MinWidth = 150;
            popup.MaxWidth = 250;
            popup.ArrowDirection = PopupArrowDirection.Bottom;

            var bottomMargin = (CoachHostWindow.Content as FrameworkElement).ActualHeight - location.Y;

            popup.ArrowMargin = new Thickness(16, -9, 0, 0);
            Panel.SetZIndex(popup, 2147483637);

            popup.Margin = new Thickness(location.X + 2, 0, 0, bottomMargin-10);

            showContent(popup, rect, true);
        }

        /// <summary>
        /// Shows the tresors one.
        /// </summary>
        /// <param name="fallbackSource">The fallback source.</param>
        private void showTresorsTab(FallbackSource fallbackSource)
        {
            // Clears again because other fallbacks call this method directly. A second clear after
            // the caller's clear is harmless.
            closeAllSimpleContents();

            var navbar = getElement("navigationBar") as NavigationBar;
            if (navbar == null) return;

            var btn = getElement(navbar.Content as Grid, "AllTresorsButton") as ToggleButton;
            var location = getLocation(btn);

            var brush = createVisualBrushFromItem(btn);

            Rectangle rect = new Rectangle()
            {
                Fill = brush,
                Width = 48,
                Height = 48,
                HorizontalAlignment = System.Windows.HorizontalAlignment.Left,
                VerticalAlignment = VerticalAlignment.Top,
                Margin = new Thickness(0, location.Y, 0, 0)
            };
            Panel.SetZIndex(rect, 2147483632);

            // Starts with the create-tresor wording, so a source without its own branch still gets
            // a text. Each listed source swaps in its own navigation hint.
            var description = Resources.MasteringZenlavo_CreateTresor_NavigateToTresorsTabDescription;
            if (fallbackSource == FallbackSource.CreateTresor)
            {
                description = Resources.MasteringZenlavo_CreateTresor_NavigateToTresorsTabDescription;
            }
            else if (fallbackSource == FallbackSource.ShareTresor)
            {
                description = Resources.MasteringZenlavo_ShareTresor_NavigateToTresorsTabDescription;
            }
            else if (fallbackSource == FallbackSource.ShareFile)
            {
                description = Resources.MasteringZenlavo_ShareFile_NavigateToTresorsTabDescription;
            }
            else if (fallbackSource == FallbackSource.UploadFile)
            {
                description = Resources.MasteringZenlavo_UploadFile_NavigateToTresorsTabDescription;
            }

            var popup = generateSimpleContent(
                description);
            popup.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            popup.VerticalAlignment = VerticalAlignment.Top;
            popup.MinWidth = 150;
            popup.MaxWidth = 200;
            popup.ArrowMargin = new Thickness(16, 0, 0, -1);
            Panel.SetZIndex(popup, 2147483637);

            // The bubble sits 38 units below the button's top edge, just under the 48-high
            // highlight, and 2 units right of the button.
            popup.Margin = new Thickness(location.X + 2, location.Y + 38, 0, 0);

            showContent(popup, rect, true);
        }

        /// <summary>
        /// Shows the new tresor fallback.
        /// </summary>
        /// <param name="fallbackSource">The fallback source.</param>
        private void showNewTresorFallback(FallbackSource fallbackSource)
        {
            // Mirrors ShowNewTresor but shows the first-create-tresor text. It is used when an
            // action needs a tresor and none exists.
            closeAllSimpleContents();

            var newTresorButton = getElement("newTresor") as HoverButton;
            var btnLoc = getLocation(newTresorButton);
            var mainWindowVM = newTresorButton?.DataContext as MainWindowViewModel;

            if (mainWindowVM == null) return;

            // Even this fallback falls back further, to the tresors tab, when the all-tresors view
            // isn't open.
            if (!mainWindowVM.AllTresorsSelected)
            {
                showTresorsTab(FallbackSource.CreateTresor);
                return;
            }

            var brush = createVisualBrushFromItem(newTresorButton);

            Rectangle rect = new Rectangle() { Fill = brush, Width = newTresorButton.ActualWidth, Height = newTresorButton.ActualHeight };
            Panel.SetZIndex(rect, 2147483633);

            Grid grid = new Grid() { Width = newTresorButton.ActualWidth, Height = newTresorButton.ActualHeight, HorizontalAlignment = System.Windows.HorizontalAlignment.Left, VerticalAlignment = VerticalAlignment.Top, Margin = new Thickness(btnLoc.X, btnLoc.Y, 0, 0), Background = System.Windows.Media.Brushes.White };
            Panel.SetZIndex(grid, 2147483632);
            grid.Children.Add(rect);

            var popup = generateSimpleContent(Resources.MasteringZenlavo_FirstCreateTresorFallback);
            popup.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            popup.VerticalAlignment = VerticalAlignment.Top;
            popup.MinWidth = 150;
            popup.MaxWidth = 300;
            popup.ArrowMargin = new Thickness(10, 0, 0, -1);
            Panel.SetZIndex(popup, 2147483636);

            popup.Margin = new Thickness(btnLoc.X, btnLoc.Y + 30, 0, 0);

            showContent(popup, grid, true);
        }

        /// <summary>
        /// Shows the tresor list.
        /// </summary>
        /// <param name="fallbackSource">The fallback source.</param>
        private void showTresorList(FallbackSource fallbackSource)
        {
            // Does not clear existing hints itself, so it relies on every caller having cleared
            // them already. The list element's name comes from getTresorListName.
            var tresorList = getElement(getTresorListName()) as UserControl;
            if (tresorList == null) return;

            var listLoc = getLocation(tresorList);

            // The list is only meaningful in the all-tresors view, so otherwise the navigation
            // hint is shown instead.
            if (!mainModel.MainWindowVM.AllTresorsSelected)
            {
                showTresorsTab(FallbackSource.CreateTresor);
                return;
            }

            var brush = createVisualBrushFromItem(tresorList);

            Rectangle rect = new Rectangle() { Fill = brush, Width = tresorList.ActualWidth, HorizontalAlignment = System.Windows.HorizontalAlignment.Left, VerticalAlignment = VerticalAlignment.Stretch, Margin = new Thickness(listLoc.X, listLoc.Y, 0, 0) };
            Panel.SetZIndex(rect, 2147483632);

            var description = Resources.MasteringZenlavo_ShareTresor_SelectTresor;
            if (fallbackSource == FallbackSource.ShareTresor)
            {
                description = Resources.MasteringZenlavo_ShareTresor_SelectTresor;
            }
            else if (fallbackSource == FallbackSource.ShareFile)
            {
                description = Resources.MasteringZenlavo_ShareFile_SelectTresor;
            }
            else if (fallbackSource == FallbackSource.UploadFile)
            {
                description = Resources.MasteringZenlavo_UploadFile_SelectTresor;
            }
            var popup = generateSimpleContent(description);
            popup.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            popup.VerticalAlignment = VerticalAlignment.Top;
            popup.MinWidth = 150;
            popup.MaxWidth = 300;
            popup.ArrowMargin = new Thickness(10, 0, 0, -1);
            Panel.SetZIndex(popup, 2147483636);
            // Called after the popup is built and before the bubble is placed. The placement below
            // depends only on the list's location and size and the tresorListOffset field.
            SelectFirstTresor();

            // Two candidate tops: a position 96 below the list's top plus 48 for each unit of
            // tresorListOffset, and 150 above the list's bottom.
            var tresorListRelativeMargin = listLoc.Y + 96 + tresorListOffset * 48;
            var buildInListBottomMargin = tresorList.ActualHeight + listLoc.Y - 150;

            // The smaller value wins, so the bubble never starts lower than 150 above the list's
            // bottom. For example, with the list at Y = 100 and 400 high and an offset of 2, the
            // candidates are 292 and 350, giving 292. A list only 200 high gives 150 instead.
            var top = Math.Min(tresorListRelativeMargin, buildInListBottomMargin);

            popup.Margin = new Thickness(listLoc.X + 15, top, 10, 0);

            showContent(popup, rect, true);
        }

        /// <summary>
        /// Asks the user to pick a file in the cloud browser. It prefers the real file grid, then
        /// the empty-browser placeholder, and falls back to the tresor list when neither is found.
        /// </summary>
        private void showCloudBrowser()
        {
            closeAllSimpleContents();

            var cloudbrowser = getElement("otherbrowse") as ContentControl;
            var vm = cloudbrowser?.DataContext as MainWindowViewModel;
            if (vm == null) return;

            if (!vm.AllTresorsSelected)
            {
                showTresorsTab(FallbackSource.ShareFile);
                return;
            }

            var cloudBrowserLoc = getLocation(cloudbrowser);

            // As in ShowUploadFiles, a failed cast or lookup counts as not found.
            Grid browserContent = null;
            try
            {
                browserContent = getElement(cloudbrowser.Content as CloudBrowser, "cloudBrowserRealContent") as Grid;
            }
            catch
            {
                browserContent = null;
            }

            // A tresor with no files shows a placeholder grid, which is highlighted instead of the
            // file grid.
            if (browserContent == null)
            {
                browserContent = getElement("emptyCloudBrowser") as Grid;
            }

            if (browserContent == null)
            {
                showTresorList(FallbackSource.ShareFile);
                return;
            }

            var browserContentLoc = getLocation(browserContent);

            // A location of (0, 0), or any negative Y with X equal to it, is treated as not yet
            // laid out. The browser's own location moved down 48 is used instead.
            if (Math.Abs(browserContentLoc.X - browserContentLoc.Y) < double.Epsilon && browserContentLoc.Y < double.Epsilon)
            {
                browserContentLoc = cloudBrowserLoc;
                browserContentLoc.Y += 48;
            }

            var brush = createVisualBrushFromItem(browserContent);

            // The right margin of 220 keeps the stretched highlight clear of the operations panel
            // on the right.
            var popupLeftMarginCorrection = 220;

            Rectangle rect = new Rectangle() { Fill = brush,
                HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch,
                VerticalAlignment = VerticalAlignment.Stretch,
                Margin = new Thickness(browserContentLoc.X, browserContentLoc.Y, popupLeftMarginCorrection, 0) };
            Panel.SetZIndex(rect, 2147483632);

            var popup = generateSimpleContent(Resources.MasteringZenlavo_SelectFileDescription);
            popup.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            popup.VerticalAlignment = VerticalAlignment.Top;
            popup.MinWidth = 150;
            popup.MaxWidth = 300;
            popup.ArrowMargin = new Thickness(10, 0, 0, -1);
            Panel.SetZIndex(popup, 2147483636);

            // The bubble sits 30 units right of and 140 units below the content's top-left corner.
            popup.Margin = new Thickness(browserContentLoc.X + 30, browserContentLoc.Y + 140, 0, 0);

            showContent(popup, rect, true);
        }

        /// <summary>
        /// Closes the gamification popup.
        /// </summary>
        public void CloseAll()
        {
            // Any exception while clearing is swallowed, so callers can close hints in any state
            // without handling errors.
            try
            {
                closeAllSimpleContents();
            }
            catch
            {
                // ignored
            }
        }
    }
}
