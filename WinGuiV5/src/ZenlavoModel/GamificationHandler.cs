/*
 * Walks the user through product steps by drawing coachmarks over the main window. Most show
 * methods first close open simple contents and check that the navigation service is on the
 * "Tresors" sub page. If it is not, they redirect to a coachmark on the tresors tab button, worded
 * according to a FallbackSource value. On the right page they look up a named element, paint a
 * rectangle with a brush made from it, place a tooltip bubble relative to the element's location,
 * and hand both to ShowContent. Upload and share steps can fall through to the new-tresor or
 * tresor-list coachmarks. A separate async method flashes a green success bubble beside the
 * gamification list for three seconds.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Shapes;
using WinGuiV5.Controls;
using WinGuiV5.Model;
using WinGuiV5.Properties;
using WinGuiV5.ViewModel;
using WinGuiV5.ViewModel.Cell;
using WinGuiV5.Windows;
using WinGuiV5.Windows.Components;

namespace WinGuiV5.ZenlavoModel
{
    /// <summary>
    /// Relies on the inherited GetElement, GetLocation, CreateVisualBrushFromItem,
    /// GenerateSimpleContent and ShowContent helpers and on _navigationService to pick and place
    /// each coachmark.
    /// </summary>
    internal class GamificationHandler : CoachmarkHandler
    {
        /// <summary>
        /// Passes the window host and false to the base constructor and keeps the main model in
        /// MainModel.
        /// </summary>
        public GamificationHandler(WindowHost hst, MainModel main) : base(hst, false)
        {
            MainModel = main;
        }

        /// <summary>
        /// Highlights the new tresor button with a create-tresor tooltip. When the Tresors sub page
        /// is not shown, it points at the tresors tab instead.
        /// </summary>
        public void ShowNewTresor()
        {
            CloseAllSimpleContents();
            var newTresorButton = GetElement("newTresor") as HoverButton;
            // The location is read before the page check. Its X and Y later become the left and
            // top margins of both the backing grid and the bubble.
            var location = GetLocation(newTresorButton);

            if (_navigationService.CurrentSubPageKey != "Tresors")
            {
                ShowTresorsTab(FallbackSource.CreateTresor);
                return;
            }

            // The rectangle is filled with a brush made from the button and sized to the button's
            // actual size, so the highlight reproduces the button at its rendered dimensions.
            var backgroundBrush = CreateVisualBrushFromItem(newTresorButton);
            var highlightedItem = new Rectangle
            {
                Fill = backgroundBrush,
                Width = newTresorButton.ActualWidth,
                Height = newTresorButton.ActualHeight,
            };
            Panel.SetZIndex(highlightedItem, 2147483633);

            // A white grid of the same size, placed at the button's location, holds the rectangle
            // so the highlight has an opaque background behind the copied look.
            var grid = new Grid
            {
                Width = newTresorButton.ActualWidth,
                Height = newTresorButton.ActualHeight,
                HorizontalAlignment = HorizontalAlignment.Left,
                VerticalAlignment = VerticalAlignment.Top,
                Margin = new Thickness(location.X, location.Y, 0, 0),
                Background = Brushes.White
            };
            // Z-index values rise from this grid to the bubble set below, so within a shared panel
            // the tooltip is drawn over the highlighted area where they overlap.
            Panel.SetZIndex(grid, 2147483632);

            grid.Children.Add(highlightedItem);
            var simpleContent = GenerateSimpleContent(Resources.MasteringZenlavo_ToolTip_CreateTresor);
            simpleContent.HorizontalAlignment = HorizontalAlignment.Left;
            simpleContent.VerticalAlignment = VerticalAlignment.Top;
            simpleContent.MinWidth = 150;
            simpleContent.MaxWidth = 300;
            simpleContent.ArrowMargin = new Thickness(10, 0, 0, -1);
            Panel.SetZIndex(simpleContent, 2147483636);

            // The bubble sits 30 px below the button's top at the same left edge. A button at
            // (120, 40) gives a margin of (120, 70, 0, 0).
            simpleContent.Margin = new Thickness(location.X, (location.Y + 30), 0, 0);
            ShowContent(simpleContent, grid);
        }

        /// <summary>
        /// Checks run in order: Tresors sub page, HasValidTresors, the gridContainer element, then
        /// the upload button's visibility. Each failed check shows a different coachmark, or
        /// nothing when the container is missing.
        /// </summary>
        public void ShowUploadFiles()
        {
            CloseAllSimpleContents();

            if (_navigationService.CurrentSubPageKey != "Tresors")
            {
                ShowTresorsTab(FallbackSource.UploadFile);
                return;
            }

            if (!HasValidTresors())
            {
                ShowNewTresorFallback(FallbackSource.UploadFile);
                return;
            }

            // The upload button is searched only inside gridContainer, which is why that container
            // has to be found first.
            var contentGrid = GetElement("gridContainer") as System.Windows.Controls.Grid;
            if (contentGrid == null)
                return;

            var uploadFileButton = GetElement(contentGrid, "uploadButton") as HoverButton;
            // if the upload button is not visible, step on the tresorList
            if (!uploadFileButton.IsVisible)
            {
                ShowTresorList(FallbackSource.UploadFile);
                return;
            }

            // From here the steps match ShowNewTresor, with the upload button as target and the
            // upload tooltip text.
            var location = GetLocation(uploadFileButton);

            var backgroundBrush = CreateVisualBrushFromItem(uploadFileButton);
            var highlightedItem = new Rectangle
            {
                Fill = backgroundBrush,
                Width = uploadFileButton.ActualWidth,
                Height = uploadFileButton.ActualHeight,
            };
            Panel.SetZIndex(highlightedItem, 2147483633);

            var grid = new Grid
            {
                Width = uploadFileButton.ActualWidth,
                Height = uploadFileButton.ActualHeight,
                HorizontalAlignment = HorizontalAlignment.Left,
                VerticalAlignment = VerticalAlignment.Top,
                Margin = new Thickness(location.X, location.Y, 0, 0),
                Background = Brushes.White
            };
            Panel.SetZIndex(grid, 2147483632);

            grid.Children.Add(highlightedItem);
            var simpleContent = GenerateSimpleContent(Resources.MasteringZenlavo_ToolTip_UploadFile);
            simpleContent.HorizontalAlignment = HorizontalAlignment.Left;
            simpleContent.VerticalAlignment = VerticalAlignment.Top;
            simpleContent.MinWidth = 150;
            simpleContent.MaxWidth = 300;
            simpleContent.ArrowMargin = new Thickness(10, 0, 0, -1);
            Panel.SetZIndex(simpleContent, 2147483636);

            simpleContent.Margin = new Thickness(location.X, (location.Y + 30), 0, 0);
            ShowContent(simpleContent, grid);
        }

        public void ShowFileLinkSend()
        {
            CloseAllSimpleContents();

            if (_navigationService.CurrentSubPageKey != "Tresors")
            {
                // ShareFile selects the share-file wording for the tresors tab coachmark.
                this.ShowTresorsTab(FallbackSource.ShareFile);
                return;
            }

            if (!HasValidTresors())
            {
                this.ShowNewTresorFallback(FallbackSource.UploadFile);
                return;
            }
        }

        public void ShowTresorShare()
        {
            CloseAllSimpleContents();

            if (_navigationService.CurrentSubPageKey != "Tresors")
            {
                // ShareTresor selects the share-tresor wording for the tresors tab coachmark.
                this.ShowTresorsTab(FallbackSource.ShareTresor);
                return;
            }

            if (!HasValidTresors())
            {
                this.ShowNewTresorFallback(FallbackSource.UploadFile);
                return;
            }

            var rightBarContent = GetElement("selectedContentOperationsGrid") as System.Windows.Controls.Grid;
            var location = GetLocation(rightBarContent);

            var backgroundBrush = CreateVisualBrushFromItem(rightBarContent);
            var highlightedItem = new Rectangle
            {
                Fill = backgroundBrush,
                Width = rightBarContent.ActualWidth,
                HorizontalAlignment = HorizontalAlignment.Right,
                VerticalAlignment = VerticalAlignment.Stretch,
                Margin = new Thickness(0, location.Y, 0, 0),
            };
            Panel.SetZIndex(highlightedItem, 2147483632);
        }

        /// <summary>
        /// Shared by the navigation-bar steps. It highlights a 48 px tall strip, as wide as the
        /// element, at the element's Y with a left margin of 0. It then places a bubble above the
        /// strip with its arrow pointing down.
        /// </summary>
        private void ShowGamificationGuide(FrameworkElement element, string content)
        {
            var location = GetLocation(element);

            var backgroundBrush = CreateVisualBrushFromItem(element);
            var highlightedItem = new Rectangle
            {
                Fill = backgroundBrush,
                Width = element.ActualWidth,
                Height = 48,
                HorizontalAlignment = HorizontalAlignment.Left,
                VerticalAlignment = VerticalAlignment.Top,
                Margin = new Thickness(0, location.Y, 0, 0),
            };
            Panel.SetZIndex(highlightedItem, 2147483632);

            // The content's height is needed to turn the element's top into a bottom margin. If
            // the coach host window's content is not a FrameworkElement, no coachmark is shown.
            var parentElement = CoachHostWindow.Content as FrameworkElement;
            if (parentElement == null)
                return;
            var locationY = parentElement.ActualHeight - location.Y;

            var simpleContent = GenerateSimpleContent(content);
            simpleContent.HorizontalAlignment = HorizontalAlignment.Left;
            simpleContent.VerticalAlignment = VerticalAlignment.Bottom;
            simpleContent.MinWidth = 150;
            simpleContent.MaxWidth = 250;
            simpleContent.ArrowDirection = PopupArrowDirection.Bottom;
            simpleContent.ArrowMargin = new Thickness(16, -9, 0, 0);
            // The bubble is bottom-aligned with a bottom margin of (height − Y − 10), so its
            // bottom edge lands 10 px below the element's top. With content 800 tall and the
            // element at Y 700, locationY is 100, the bottom margin is 90 and the edge is at 710.
            // X is shifted 2 px right.
            simpleContent.Margin = new Thickness(location.X + 2, 0, 0, (locationY - 10));
            Panel.SetZIndex(simpleContent, 2147483637);

            ShowContent(simpleContent, highlightedItem);
        }

        /// <summary>
        /// Finds MyAccountButton inside the navigation bar's root grid and returns without showing
        /// anything if the bar or the button is missing.
        /// </summary>
        public void ShowVisitMyAccount()
        {
            this.CloseAllSimpleContents();

            var navigationBar = GetElement("navigationBar") as NavigationBar;
            if (navigationBar == null)
                return;
            var rootGrid = navigationBar.Content as Grid;
            var visitMyaccountButton = GetElement(rootGrid, "MyAccountButton") as Button;
            if (visitMyaccountButton == null)
                return;
            ShowGamificationGuide(visitMyaccountButton, Resources.MasteringZenlavo_ToolTip_VisitMyAccount);
        }

        /// <summary>
        /// Uses the same lookup as ShowVisitMyAccount, this time for AdminCenterButton, and shows
        /// the admin-center tooltip through ShowGamificationGuide.
        /// </summary>
        public void ShowAdminCenter(bool userAssignMode = false)
        {
            this.CloseAllSimpleContents();

            var navigationBar = GetElement("navigationBar") as NavigationBar;
            if (navigationBar == null)
                return;
            var rootGrid = navigationBar.Content as Grid;
            var adminCenterButton = GetElement(rootGrid, "AdminCenterButton") as Button;
            if (adminCenterButton == null)
                return;
            ShowGamificationGuide(adminCenterButton, Resources.MasteringZenlavo_ToolTip_VisitAdminCenter);
        }
        #region SPECIAL_ELEMENT

        /// <summary>
        /// Records which step caused a redirect, so ShowTresorsTab and ShowTresorList can pick
        /// matching tooltip text.
        /// </summary>
        enum FallbackSource
        {
            CreateTresor,
            ShareFile,
            ShareTresor,
            UploadFile,
        }

        /// <summary>
        /// Redirect target for steps started away from the Tresors page. It highlights the tresors
        /// tab toggle as a 48 px strip and shows text telling the user to open it.
        /// </summary>
        private void ShowTresorsTab(FallbackSource fallbackSource)
        {
            CloseAllSimpleContents();

            var navigationBar = GetElement("navigationBar") as NavigationBar;
            if (navigationBar == null)
            {
                return;
            }
            var rootGrid = navigationBar.Content as Grid;
            var tresorsTabButton = GetElement(rootGrid, "AllTresorsButton") as ToggleButton;
            var location = GetLocation(tresorsTabButton);

            var backgroundBrush = CreateVisualBrushFromItem(tresorsTabButton);
            // Width falls back to 48 when the toggle is not found. The strip starts at a left
            // margin of 0, at the toggle's Y.
            var highlightedItem = new Rectangle
            {

                Fill = backgroundBrush,
                Width = tresorsTabButton?.ActualWidth ?? 48,
                Height = 48,
                HorizontalAlignment = HorizontalAlignment.Left,
                VerticalAlignment = VerticalAlignment.Top,
                Margin = new Thickness(0, location.Y, 0, 0),
            };
            Panel.SetZIndex(highlightedItem, 2147483632);

            // Starting with the create-tresor text means any value the switch does not match keeps
            // that wording.
            var coachmarkText = Resources.MasteringZenlavo_CreateTresor_NavigateToTresorsTabDescription;
            switch (fallbackSource)
            {
                case FallbackSource.CreateTresor:
                    coachmarkText = Resources.MasteringZenlavo_CreateTresor_NavigateToTresorsTabDescription;
                    break;
                case FallbackSource.ShareTresor:
                    coachmarkText = Resources.MasteringZenlavo_ShareTresor_NavigateToTresorsTabDescription;
                    break;
                case FallbackSource.ShareFile:
                    coachmarkText = Resources.MasteringZenlavo_ShareFile_NavigateToTresorsTabDescription;
                    break;
                case FallbackSource.UploadFile:
                    coachmarkText = Resources.MasteringZenlavo_UploadFile_NavigateToTresorsTabDescription;
                    break;
            }
            var simpleContent = GenerateSimpleContent(coachmarkText);
            simpleContent.HorizontalAlignment = HorizontalAlignment.Left;
            simpleContent.VerticalAlignment = VerticalAlignment.Top;
            simpleContent.MinWidth = 150;
            simpleContent.MaxWidth = 200;
            simpleContent.ArrowMargin = new Thickness(16, 0, 0, -1);
            Panel.SetZIndex(simpleContent, 2147483637);

            // The bubble sits 38 px below the toggle's top and 2 px to the right. A toggle at (0,
            // 120) gives a margin of (2, 158, 0, 0), which overlaps the lower 10 px of the 48 px
            // strip.
            simpleContent.Margin = new Thickness(location.X + 2, (location.Y + 38), 0, 0);
            ShowContent(simpleContent, highlightedItem);
        }

        /// <summary>
        /// Uses the same layout as ShowNewTresor but with the first-create-tresor text. Callers
        /// reach it when HasValidTresors reports false.
        /// </summary>
        private void ShowNewTresorFallback(FallbackSource fallbackSource)
        {
            CloseAllSimpleContents();

            var newTresorButton = GetElement("newTresor") as HoverButton;

            var location = GetLocation(newTresorButton);

            // A missing button, or one whose DataContext is not a MainWindowViewModel, ends the
            // method without showing anything.
            if (!(newTresorButton?.DataContext is MainWindowViewModel))
            {
                return;
            }

            if (_navigationService.CurrentSubPageKey != "Tresors")
            {
                this.ShowTresorsTab(FallbackSource.CreateTresor);
                return;
            }

            var backgroundBrush = CreateVisualBrushFromItem(newTresorButton);
            var highlightedItem = new Rectangle
            {
                Fill = backgroundBrush,
                Width = newTresorButton.ActualWidth,
                Height = newTresorButton.ActualHeight,
            };
            Panel.SetZIndex(highlightedItem, 2147483633);

            var grid = new Grid
            {
                Width = newTresorButton.ActualWidth,
                Height = newTresorButton.ActualHeight,
                HorizontalAlignment = HorizontalAlignment.Left,
                VerticalAlignment = VerticalAlignment.Top,
                Margin = new Thickness(location.X, location.Y, 0, 0),
                Background = Brushes.White
            };
            Panel.SetZIndex(grid, 2147483632);

            grid.Children.Add(highlightedItem);
            var simpleContent = GenerateSimpleContent(Resources.MasteringZenlavo_FirstCreateTresorFallback);
            simpleContent.HorizontalAlignment = HorizontalAlignment.Left;
            simpleContent.VerticalAlignment = VerticalAlignment.Top;
            simpleContent.MinWidth = 150;
            simpleContent.MaxWidth = 300;
            simpleContent.ArrowMargin = new Thickness(10, 0, 0, -1);
            Panel.SetZIndex(simpleContent, 2147483636);

            simpleContent.Margin = new Thickness(location.X, (location.Y + 30), 0, 0);
            ShowContent(simpleContent, grid);
        }

        /// <summary>
        /// Highlights the tresor list control and selects its first tresor. Unlike the public
        /// steps, it does not close open contents itself; its callers do that first.
        /// </summary>
        private void ShowTresorList(FallbackSource fallbackSource)
        {
            // The element name comes from GetTresorListName, so the list is found under whichever
            // name that method returns.
            var contentGrid = GetElement(this.GetTresorListName()) as UserControl;
            if (contentGrid == null)
                return;
            var location = GetLocation(contentGrid);

            // Away from the Tresors page it redirects using the create-tresor wording.
            if (_navigationService.CurrentSubPageKey != "Tresors")
            {
                this.ShowTresorsTab(FallbackSource.CreateTresor);
                return;
            }

            var backgroundBrush = CreateVisualBrushFromItem(contentGrid);
            var highlightedItem = new Rectangle
            {
                Fill = backgroundBrush,
                Width = contentGrid.ActualWidth,
                HorizontalAlignment = HorizontalAlignment.Left,
                VerticalAlignment = VerticalAlignment.Stretch,
                Margin = new Thickness(location.X, location.Y, 0, 0),
            };
            Panel.SetZIndex(highlightedItem, 2147483632);

            // get message 
            var coachmarkText = Resources.MasteringZenlavo_ShareTresor_SelectTresor;
            // ShareTresor, and any source without its own branch such as CreateTresor, keep the
            // select-tresor text for sharing a tresor.
            if (fallbackSource == FallbackSource.ShareTresor)
                coachmarkText = Resources.MasteringZenlavo_ShareTresor_SelectTresor;
            else if (fallbackSource == FallbackSource.ShareFile)
                coachmarkText = Resources.MasteringZenlavo_ShareFile_SelectTresor;
            else if (fallbackSource == FallbackSource.UploadFile)
                coachmarkText = Resources.MasteringZenlavo_UploadFile_SelectTresor;

            var simpleContent = GenerateSimpleContent(coachmarkText);
            simpleContent.HorizontalAlignment = HorizontalAlignment.Left;
            simpleContent.VerticalAlignment = VerticalAlignment.Top;
            simpleContent.MinWidth = 150;
            simpleContent.MaxWidth = 300;
            simpleContent.ArrowMargin = new Thickness(10, 0, 0, -1);
            Panel.SetZIndex(simpleContent, 2147483636);

            // select the first tresor
            SelectFirstTresor();

            // The bubble goes two 48 px rows below the list's top plus TresorListOffset further
            // rows, capped at 150 px above the list's bottom. With Y 100, offset 2 and height 300,
            // yLocation is 292 and the limit is 250, so 250 is used.
            var yLocation = (location.Y + 48 + 48) + TresorListOffset * 48;
            var limitLocation = (contentGrid.ActualHeight + location.Y) - 150;
            var usedLocation = Math.Min(yLocation, limitLocation);
            simpleContent.Margin = new Thickness(location.X + 15, usedLocation, 0, 0);
            simpleContent.Padding = new Thickness(0, 0, 8, 0);
            ShowContent(simpleContent, highlightedItem);
        }

        /// <summary>
        /// Highlights the file area of the cloud browser for the share-file step. If no browser
        /// content is found, it falls back to the tresor list.
        /// </summary>
        private void ShowCloudBrowser()
        {
            this.CloseAllSimpleContents();

            // The full-size control is looked up before the page check. Its location serves as the
            // fallback position further down.
            var fullscreenContent = GetElement("fullSizeControl") as ContentControl;
            if (_navigationService.CurrentSubPageKey != "Tresors")
            {
                this.ShowTresorsTab(FallbackSource.ShareFile);
                return;
            }

            var location = GetLocation(fullscreenContent);

            // try to get the parent content
            Grid parentContent = null;
            // Any exception while reaching into the cloud browser counts as not found. The
            // emptyCloudBrowser grid is tried next, and the tresor list last.
            try
            {
                var cloudBrowser = GetElement(fullscreenContent, "cloudBrowser");
                parentContent = GetElement(cloudBrowser as CloudBrowser, "cloudBrowserRealContentParent") as Grid;
            }
            catch { parentContent = null; }
            // if empty
            if (parentContent == null)
            {
                parentContent = GetElement("emptyCloudBrowser") as Grid;
            }
            if (parentContent == null)
            {
                this.ShowTresorList(FallbackSource.ShareFile);
                return;
            }

            var gridLocation = GetLocation(parentContent);
            // A location whose X equals Y and whose Y is not above double.Epsilon, such as (0, 0),
            // is treated as unusable. The full-size control's location moved down 48 px is used
            // instead, so (10, 60) becomes (10, 108).
            if (Math.Abs(gridLocation.X - gridLocation.Y) < double.Epsilon && gridLocation.Y < double.Epsilon)
            {
                gridLocation = location;
                gridLocation.Y += 48.0;
            }

            var backgroundBrush = CreateVisualBrushFromItem(parentContent);
            // The highlight stretches from the grid's position toward the panel's bottom and stops
            // 220 px short of its right edge.
            var highlightedItem = new Rectangle
            {
                Fill = backgroundBrush,
                HorizontalAlignment = HorizontalAlignment.Stretch,
                VerticalAlignment = VerticalAlignment.Stretch,
                Margin = new Thickness(gridLocation.X, gridLocation.Y, 220, 0),
            };
            Panel.SetZIndex(highlightedItem, 2147483632);

            // The select-file text is shown with the bubble's left edge 30 px inside the
            // highlighted area.
            var simpleContent = GenerateSimpleContent(Resources.MasteringZenlavo_SelectFileDescription);
            simpleContent.HorizontalAlignment = HorizontalAlignment.Left;
            simpleContent.VerticalAlignment = VerticalAlignment.Top;
            simpleContent.MinWidth = 150;
            simpleContent.MaxWidth = 300;
            simpleContent.ArrowMargin = new Thickness(10, 0, 0, -1);
            Panel.SetZIndex(simpleContent, 2147483636);

            //100px should remain
            simpleContent.Margin = new Thickness(gridLocation.X + 30, (gridLocation.Y + 48 + 100), 0, 0);
            ShowContent(simpleContent, highlightedItem);
        }

        /// <summary>
        /// Shows a success bubble beside the gamification list at a row offset given by index.
        /// Nothing happens if the list is missing or not Visible.
        /// </summary>
        public async System.Threading.Tasks.Task ShowCompletedGamificaitonStepAsync(int index, string successString)
        {
            var navigationBar = GetElement("navigationBar") as NavigationBar;
            if (navigationBar == null)
                return;
            var rootGrid = navigationBar.Content as Grid;
            var navigationList = GetElement(rootGrid, "GamificationList") as ListBox;
            if (navigationList == null || navigationList.Visibility != Visibility.Visible)
            {
                return;
            }

            var gridLocation = GetLocation(navigationList);

            // Only the message and the ZenlavoToastGreen brush from application resources are
            // passed. Every other argument is null, false, zero or default.
            var createHere = GenerateContent(null, successString, null, default(MessageBoxButton), null, null, null, null, false, false, null, 0, 0, false, false, false, null, (Brush)Application.Current.Resources["ZenlavoToastGreen"]);

            createHere.HorizontalAlignment = HorizontalAlignment.Left;
            createHere.VerticalAlignment = VerticalAlignment.Top;
            createHere.MinWidth = 150;
            createHere.MaxWidth = 400;
            createHere.ArrowDirection = PopupArrowDirection.Left;
            createHere.ArrowMargin = new Thickness(10, 0, 0, -1);

            // Rows are 24 px apart, starting 12 px above the list's top. With the list at Y 200,
            // index 3 gives 260, and the left margin is fixed at 170.
            var locationY = (gridLocation.Y - 12) + 24 * index;
            createHere.Margin = new Thickness(170, locationY, 10, 0);
            Panel.SetZIndex(createHere, 2147483636);

            ShowContentSimple(createHere);
            // The bubble is collapsed after 3000 ms and then closed by its Id. The await returns
            // control to the caller while the bubble is visible.
            await System.Threading.Tasks.Task.Delay(3000);
            createHere.Visibility = Visibility.Collapsed;

            this.CloseSimpleContent(createHere.Id);
        }
        #endregion
        /// <summary>
        /// Closes every simple content and discards any exception, so callers do not need to handle
        /// a failure there.
        /// </summary>
        public void CloseAll()
        {
            try
            {
                this.CloseAllSimpleContents();
            }
            catch
            {
            }
        }


        private bool HasValidTresors()
        {
            return true;
        }

    }
}
