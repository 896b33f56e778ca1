/*
 * Lets the user place, move, resize and delete field placeholders over a rendered PDF for a sign
 * request, keeping the view model and three floating windows in step. On load it opens a web-view
 * window over AnchorMainWindow that shows the pages; once that window loads, a second window it
 * owns holds a canvas of placeholders inside a scroll viewer whose offsets are mirrored onto the
 * page list. Dragging an item from the init-element panel opens a third window the size of the
 * main dialog in which a copy follows the mouse; on release the drop point is re-read in canvas
 * coordinates and a placeholder is added. On the canvas a placeholder goes from hover (hit-zone
 * detection) to press, then to a drag once the mouse passes the system drag distance, with a
 * temporary copy whose geometry is written back on release. Zoom changes resize the canvas,
 * re-zoom the pages and rescale placeholder positions together.
 */
#region

using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using GalaSoft.MvvmLight.Ioc;
using WinGuiV5.Services;
using WinGuiV5.ViewModel;
using WinGuiV5.ViewModel.SignRequest;

#endregion

namespace WinGuiV5.Windows.PdfAnnotation
{
    public partial class SignRequestPdfAnnotationWindow : UserControl
    {
        /// <summary>
        /// Unzoomed gap between rendered pages; SetWebViewAndCanvasOverlaySize takes half of it off
        /// the document height when sizing the canvas.
        /// </summary>
        public static int PdfGapBetweenPages = 10;
        /// <summary>
        /// Unzoomed padding around the pages: the canvas width adds it on both sides, its left
        /// margin is one padding and its top margin one padding less one unit, all scaled by the
        /// zoom factor.
        /// </summary>
        public const int PdfPadding          = 5;
        /// <summary>
        /// Set when a left press lands on a placeholder; a drag begins only while this is set and
        /// the mouse has moved past the system minimum drag distance.
        /// </summary>
        private       bool _isMouseDownOnOverlayElementCanvas;
        /// <summary>
        /// Set by a Ctrl+press on the elements scroll viewer; while set, mouse moves pan the view
        /// instead of reaching the canvas.
        /// </summary>
        private       bool _isMouseDownWithCtrlOnOverlayElementCanvas;
        /// <summary>
        /// Once set, canvas mouse moves go to Drag instead of hover detection, so the hovered
        /// element and hit zone stay fixed until release.
        /// </summary>
        private       bool _isMouseDraggingOnOverlayElementCanvas;
        /// <summary>
        /// Placeholder under the mouse, found on each canvas mouse move; it is the target of press,
        /// drag and release, and is reset to null on every canvas mouse-up.
        /// </summary>
        private       ElementPlaceholder _hoveredElement;
        /// <summary>
        /// Copy shown while dragging; Drag changes only this copy, and its geometry is copied onto
        /// the hovered placeholder on release.
        /// </summary>
        private       ElementPlaceholder _overlayTempDraggingElement;
        /// <summary>
        /// Copy that follows the mouse in the new-element window while a field is dragged in from
        /// the init panel.
        /// </summary>
        private       ElementPlaceholder _overlayTempNewElement;
        /// <summary>
        /// Canvas position of the press, compared with the current position to decide when a drag
        /// starts.
        /// </summary>
        private       Point _startPoint;
        /// <summary>
        /// Shared by Ctrl-panning (scroll viewer coordinates) and dragging (canvas coordinates);
        /// each sets it when it starts, so deltas are always measured from the previous move in the
        /// same space.
        /// </summary>
        private       Point _lastMousePoint;
        /// <summary>
        /// Hit zone of the hovered placeholder; it is not recomputed during a drag, so the zone
        /// chosen at press time decides whether Drag moves or resizes.
        /// </summary>
        private       HitType _mouseHitType;
        /// <summary>
        /// Subtracted from the web view's size and added to the elements window's size.
        /// </summary>
        private const int ScrollBarWidth = 15;

        /// <summary>
        /// The web-view window is created on load and the elements window when the web view loads;
        /// the new-element window exists only during a drag from the init panel and is null
        /// otherwise, which stops a second one from opening.
        /// </summary>
        private DialogOverlayElements       _dialogOverlayElements;
        private DialogOverlayNewElement     _dialogOverlayNewElement;
        private DialogOverlayWebView        _dialogOverlayWebView;
        /// <summary>
        /// Scroll viewer inside the web view's page list, looked up from its visual tree; it
        /// follows the elements window's scroll offsets.
        /// </summary>
        private ScrollViewer                _scrollViewer;

        private Type[] _fieldExceptionalTypes = {Type.Email, Type.Date, Type.Name};

        /// <summary>
        /// Null when the DataContext is of any other type.
        /// </summary>
        private SignRequestAnnotationViewModel Context => DataContext as SignRequestAnnotationViewModel;

        private string Path => Context.Path;

        private double ZoomFactor => Context.ZoomFactor;

        private int ZoomLevelIndex => Context.ZoomLevelIndex;

        public SignRequestPdfAnnotationWindow()
        {
            InitializeComponent();

            Loaded   += OnMainDialogLoaded;
            Unloaded += OnMainDialogUnloaded;

            // A left press reaching this bubbling handler clears the init-element selection.
            MouseLeftButtonDown +=
                delegate(object _, MouseButtonEventArgs __)
                {
                    Context.UnSelectInitElement();
                };

            // Previewed on every release, so a press released without a mouse move never opens the
            // new-element window in OnMainWindowMouseMove.
            PreviewMouseLeftButtonUp +=
                delegate(object _, MouseButtonEventArgs __)
                {
                    Context.IsInitElementPressed = false;
                };

            // The first move while an init element is pressed turns the press into a drag from the
            // panel.
            PreviewMouseMove +=
                delegate(object _, MouseEventArgs __)
                {
                    OnMainWindowMouseMove();
                };

            Forward.PreviewMouseLeftButtonUp +=
                delegate(object _, MouseButtonEventArgs __)
                {
                    // Scrolling to the page also raises ScrollChanged on the elements scroll
                    // viewer, which sets CurrentPageIndex again from the new offset.
                    var pageIndex = ++Context.CurrentPageIndex;
                    JumpToPage(pageIndex);
                };

            Backward.PreviewMouseLeftButtonUp +=
                delegate(object _, MouseButtonEventArgs __)
                {
                    var pageIndex = --Context.CurrentPageIndex;
                    JumpToPage(pageIndex);
                };

            ZoomIn.PreviewMouseLeftButtonUp +=
                delegate(object _, MouseButtonEventArgs __)
                {
                    // UpdateZoomLevel ignores indices outside ZoomLevels, so this does nothing at
                    // the highest level.
                    UpdateZoomLevel(ZoomLevelIndex + 1);
                };

            ZoomOut.PreviewMouseLeftButtonUp +=
                delegate(object _, MouseButtonEventArgs __)
                {
                    UpdateZoomLevel(ZoomLevelIndex - 1);
                };

            SelectedEmail.MouseLeftButtonUp +=
                delegate(object _, MouseButtonEventArgs __)
                {
                    PopupEmails.IsOpen = true;
                };

            ListBoxEmails.SelectionChanged +=
                delegate(object _, SelectionChangedEventArgs __)
                {
                    PopupEmails.IsOpen = false;
                    // Records the selector use before the first selected item becomes the new
                    // user.
                    SimpleIoc.Default.GetInstance<SignRequestCreationMetrics>().SelectorWasUsed();
                    SetSelectedUser(ListBoxEmails.SelectedItems[0] as User);
                };

            ListBoxEmailsFixed.SelectionChanged +=
                delegate(object _, SelectionChangedEventArgs __)
                {
                    SimpleIoc.Default.GetInstance<SignRequestCreationMetrics>().SelectorWasUsed();
                    // Same as the popup list but the list stays visible, so there is no popup to
                    // close.
                    SetSelectedUser(ListBoxEmailsFixed.SelectedItems[0] as User);
                };
        }

        /// <summary>
        /// Detaches the main dialog's LocationChanged handler before closing, so moving the dialog
        /// afterwards does not reposition a closed web-view window.
        /// </summary>
        private void OnMainDialogUnloaded(object sender, RoutedEventArgs __)
        {
            if (_dialogOverlayWebView?.Owner != null)
            {
                _dialogOverlayWebView.Owner.LocationChanged -= OnWebViewOwnerLocationChanged;
            }
            _dialogOverlayElements?.Close();
            _dialogOverlayNewElement?.Close();
            _dialogOverlayWebView?.Close();
        }

        /// <summary>
        /// Recolours every init element with the user's colour; the Email field's width is
        /// estimated from the address length: a 20-character address gives 20 * 6 / 0.75 = 160.
        /// </summary>
        private void SetSelectedUser(User user)
        {
            Context.SelectedUser = user;
            foreach (var keyValuePair in Context.InitElements)
            {
                keyValuePair.Value.FillColor = Context.SelectedUser.Color;
                if (keyValuePair.Value.Type.Equals(Type.Email))
                {
                    keyValuePair.Value.WidthInit = user.Email.Length * 6d / 0.75;
                }
            }
        }

        /// <summary>
        /// Indices outside ZoomLevels are ignored. The old factor is read before the index changes
        /// because ZoomFactor is derived from the index.
        /// </summary>
        private void UpdateZoomLevel(int newZoomLevelIndex)
        {
            if (newZoomLevelIndex < 0 || newZoomLevelIndex >= SignRequestAnnotationViewModel.ZoomLevels.Length)
            {
                return;
            }

            var oldZoomFactor = ZoomFactor;
            Context.ZoomLevelIndex = newZoomLevelIndex;

            // Resizes the canvas and pages before placeholders are rescaled so everything uses the
            // new factor.
            SetWebViewAndCanvasOverlaySize();
            UpdatePagesZoomLevel();

            foreach (var placeholderElement in Context.PlaceholderElements)
            {
                // Positions scale by the ratio of factors: X 100 going from factor 1.0 to 1.5
                // becomes 150; sizes follow from the ZoomFactor assignment.
                placeholderElement.X          = placeholderElement.X * (ZoomFactor / oldZoomFactor);
                placeholderElement.Y          = placeholderElement.Y * (ZoomFactor / oldZoomFactor);
                placeholderElement.ZoomFactor = ZoomFactor;
            }
        }

        /// <summary>
        /// Turns a press on an init element into a drag by opening a window the size of the main
        /// dialog in which a copy of the element follows the mouse.
        /// </summary>
        private void OnMainWindowMouseMove()
        {
            if (!Context.IsInitElementPressed)
            {
                return;
            }
            // Cleared at once so only the first move after the press can open the window.
            Context.IsInitElementPressed = false;

            var elementToShow = Context.GetSelectedInitElement();
            if (elementToShow == null)
            {
                return;
            }

            if (_dialogOverlayNewElement != null)
            {
                return;
            }

            var mainWindow = SimpleIoc.Default.GetInstance<IDialogService>().GetDialog(true);
            _dialogOverlayNewElement = new DialogOverlayNewElement
            {
                Owner  = mainWindow,
                Height = mainWindow.Height,
                Width  = mainWindow.Width
            };
            _dialogOverlayNewElement.PreviewMouseUp                  += OnNewElementDialogOverlayMouseUp;
            _dialogOverlayNewElement.PreviewMouseWheel               += OnNewElementDialogOverlayMouseWheel;
            // The copy starts empty and takes its size from the init element at the current zoom.
            _overlayTempNewElement
                = new ElementPlaceholder(0, 0, 0, 0, 1, new Color(), null, elementToShow.Type,
                    elementToShow.IsQualified);
            _overlayTempNewElement.AnimateFill(true);
            _overlayTempNewElement.UpdateSize(elementToShow, ZoomFactor);
            _dialogOverlayNewElement.PreviewMouseMove += OnNewElementDialogOverlayMouseMove;
            // Position and contents are set on Loaded, once the window exists on screen.
            _dialogOverlayNewElement.Loaded           += OnNewElementDialogOverlayLoaded;
            _dialogOverlayNewElement.Show();
        }

        /// <summary>
        /// Places the window at the owner's top-left and places its anchor at AnchorMainWindow's
        /// offset within the owner, sized like the web view, so the anchor covers the same area as
        /// the PDF pages.
        /// </summary>
        private void OnNewElementDialogOverlayLoaded(object _, RoutedEventArgs __)
        {
            if (_dialogOverlayNewElement == null)
            {
                return;
            }

            if (_overlayTempNewElement == null)
            {
                return;
            }

            // setting size/position of overlay
            var pos = AnchorMainWindow.TranslatePoint(new Point(0, 0), _dialogOverlayWebView.Owner);

            _dialogOverlayNewElement.Left = _dialogOverlayNewElement.Owner.GetWindowLeft();
            _dialogOverlayNewElement.Top  = _dialogOverlayNewElement.Owner.GetWindowTop();

            _dialogOverlayNewElement.AnchorOverlayNewElement.UpdatePositionOnCanvas(pos);
            _dialogOverlayNewElement.AnchorOverlayNewElement.Width  = _dialogOverlayWebView.Width;
            _dialogOverlayNewElement.AnchorOverlayNewElement.Height = _dialogOverlayWebView.Height;

            // set position of overlay element (needed because of MouseMove is not triggered at the beginning)
            UpdateOverlayElementPosition();

            // Added after positioning, so the copy first appears centred under the mouse.
            _dialogOverlayNewElement.CanvasOverlayNewElement.Children.Add(_overlayTempNewElement.ElementToRender);
        }

        private void OnNewElementDialogOverlayMouseMove(object sender, MouseEventArgs e)
        {
            UpdateOverlayElementPosition();
        }

        /// <summary>
        /// Centres the copy on the mouse: mouse (200, 300) with a 100×40 render gives X 150, Y 280.
        /// </summary>
        private void UpdateOverlayElementPosition()
        {
            if (_dialogOverlayNewElement == null)
            {
                return;
            }
            if (_overlayTempNewElement == null)
            {
                return;
            }

            var mousePos = _dialogOverlayNewElement.CanvasOverlayNewElement.GetMousePosition();
            _overlayTempNewElement.X = mousePos.X - _overlayTempNewElement.RenderWidth  * 0.5;
            _overlayTempNewElement.Y = mousePos.Y - _overlayTempNewElement.RenderHeight * 0.5;
        }

        /// <summary>
        /// Finishes a drag from the init panel: a drop that misses the PDF area closes the window
        /// without adding anything; otherwise a placeholder is created where the copy was and
        /// selected.
        /// </summary>
        private void OnNewElementDialogOverlayMouseUp(object sender, MouseButtonEventArgs e)
        {
            if (_dialogOverlayNewElement == null)
            {
                return;
            }

            if (_dialogOverlayElements == null)
            {
                return;
            }

            if (_overlayTempNewElement == null)
            {
                return;
            }

            // Takes the init element and clears its selection before the bounds check, so a
            // dropped-outside drag also ends the selection.
            var element = Context.GetSelectedInitElement();
            Context.UnSelectInitElement();
            if (element == null)
            {
                return;
            }

            var overlayHeight = _dialogOverlayNewElement.AnchorOverlayNewElement.Height;
            var overlayWidth  = _dialogOverlayNewElement.AnchorOverlayNewElement.Width;
            var mousePosOnNewElement
                = _dialogOverlayNewElement.AnchorOverlayNewElement.GetMousePosition();
            var elementWidth  = _overlayTempNewElement.RenderWidth;
            var elementHeight = _overlayTempNewElement.RenderHeight;

            // Position relative to the anchor; the drop counts as outside only when the copy lies
            // wholly outside it. With an overlay 800 wide, a 100-wide copy and mouse X −60, x is
            // −110 and x + width is −10, so it is discarded.
            var x = mousePosOnNewElement.X - elementWidth  * 0.5;
            var y = mousePosOnNewElement.Y - elementHeight * 0.5;
            if (x + elementWidth <= 0 || y + elementHeight <= 0 || overlayWidth <= x || overlayHeight <= y)
            {
                // If placeholder element is outside of pdf placeholder box, then noop on windows,
                // because at the moment of the drop mouse is still on window
                _dialogOverlayNewElement?.Close();
                _dialogOverlayNewElement = null;
                return;
            }

            // Re-read in canvas coordinates because the canvas is scrolled and has margins, so
            // anchor coordinates do not match stored placeholder positions.
            var mousePosOnOverlayElement = _dialogOverlayElements.CanvasOverlayElements.GetMousePosition();
            var newPlaceholderX          = mousePosOnOverlayElement.X - elementWidth  * 0.5;
            var newPlaceholderY          = mousePosOnOverlayElement.Y - elementHeight * 0.5;

            // Takes the copy's unzoomed size, so the placeholder matches what was shown while
            // dragging.
            var elementPlaceholder = new ElementPlaceholder(
                _overlayTempNewElement.OriginalWidth,
                _overlayTempNewElement.OriginalHeight,
                newPlaceholderX,
                newPlaceholderY,
                ZoomFactor,
                element.FillColor,
                Context?.SelectedUser,
                element.Type,
                _overlayTempNewElement.IsQualified);

            // Added to the view model, drawn on the canvas, then selected, in that order.
            Context.AddPlaceHolderElement(elementPlaceholder);
            AddPlaceholderElementToOverlayElements(elementPlaceholder);
            Context.SelectPlaceHolderElement(elementPlaceholder);

            _dialogOverlayNewElement?.Close();
            _dialogOverlayNewElement = null;
        }

        /// <summary>
        /// Passes the negated wheel delta to the elements scroll viewer, so the pages can be
        /// scrolled while a new field is still held.
        /// </summary>
        private void OnNewElementDialogOverlayMouseWheel(object sender, MouseWheelEventArgs args)
        {
            _dialogOverlayElements.ScrollViewerOverlayElements.ScrollWithVerticalOffset(-args.Delta);
        }

        /// <summary>
        /// Places the selected init element where the empty canvas was clicked, with its
        /// bottom-left corner at the mouse: HeightInit 20 at zoom 1.5 with mouse (100, 400) gives X
        /// 100, Y 370.
        /// </summary>
        private void AddNewElementToDialogOverlayFromClick()
        {
            if (_dialogOverlayElements == null)
            {
                return;
            }

            var element = Context.GetSelectedInitElement();
            Context.UnSelectInitElement();
            if (element == null)
            {
                return;
            }

            var newPlaceholderHeight = element.HeightInit * ZoomFactor;
            var posOverlayElement    = _dialogOverlayElements.CanvasOverlayElements.GetMousePosition();
            var newPlaceholderX      = posOverlayElement.X;
            var newPlaceholderY      = posOverlayElement.Y - newPlaceholderHeight;

            var elementPlaceholder = new ElementPlaceholder(
                element.WidthInit,
                element.HeightInit,
                newPlaceholderX,
                newPlaceholderY,
                ZoomFactor, element.FillColor,
                Context?.SelectedUser,
                element.Type,
                element.IsQualified);

            Context.AddPlaceHolderElement(elementPlaceholder);
            AddPlaceholderElementToOverlayElements(elementPlaceholder);
            Context.SelectPlaceHolderElement(elementPlaceholder);
        }

        /// <summary>
        /// Fills the init panel, selects the first user (Users must not be empty), then opens the
        /// web-view window owned by the main dialog; the elements window follows once that window
        /// loads.
        /// </summary>
        private void OnMainDialogLoaded(object sender, RoutedEventArgs e)
        {
            ReloadInitElements();
            SetSelectedUser(Context.Users[0]);

            var mainWindow = SimpleIoc.Default.GetInstance<IDialogService>().GetDialog(true);
            _dialogOverlayWebView = new DialogOverlayWebView
            {
                Owner = mainWindow,
                DataContext = Context
            };
            _dialogOverlayWebView.Owner.LocationChanged += OnWebViewOwnerLocationChanged;
            _dialogOverlayWebView.Loaded                += OnDialogOverlayWebViewLoaded;
            _dialogOverlayWebView.Show();
        }

        /// <summary>
        /// Has the view model rebuild the init elements, adds each to the panel and plays a short
        /// nudge animation on it.
        /// </summary>
        private void ReloadInitElements()
        {
            Context.ReAddInitElements();

            var initList = Context.InitElements.Values.ToList();
            for (var i = 0; i < initList.Count; i++)
            {
                var elementInit = initList[i];
                StackPanelInitElements.Children.Add(elementInit.ElementToRender);
                // The translate must stay the fourth child, because the animation's property path
                // addresses Children[3].
                var tg        = new TransformGroup();
                var translate = new TranslateTransform(0, 0);
                tg.Children.Add(new ScaleTransform());
                tg.Children.Add(new SkewTransform());
                tg.Children.Add(new RotateTransform());
                tg.Children.Add(translate);
                elementInit.ElementToRender.RenderTransform = tg;

                // Each element moves 10 units right over 0.25 s and back; starts are staggered 0.1
                // s apart after 1 s, so the third element (i = 2) starts at 1.2 s.
                var animation = new DoubleAnimation(10, TimeSpan.FromSeconds(0.25));
                var sb        = new Storyboard();
                sb.Children.Add(animation);
                sb.BeginTime   = TimeSpan.FromSeconds(1.0 + i * 0.1);
                sb.AutoReverse = true;
                Storyboard.SetTarget(animation, elementInit.ElementToRender);
                Storyboard.SetTargetProperty(
                    animation,
                    new PropertyPath("(UIElement.RenderTransform).(TransformGroup.Children)[3].(TranslateTransform.X)"));
                sb.Begin();
            }
        }

        /// <summary>
        /// Has the view model rebuild the placeholders and draws each on the canvas; it runs when
        /// the elements window loads, so placeholders added earlier appear then.
        /// </summary>
        private void ReloadPlaceholderElements()
        {
            Context.ReAddPlaceholderElements();

            foreach (var element in Context.PlaceholderElements)
            {
                _dialogOverlayElements.CanvasOverlayElements.Children.Add(element.ElementToRender);
            }
        }

        private void OnWebViewOwnerLocationChanged(object sender, EventArgs e)
        {
            SetDialogWebViewPosition();
        }

        /// <summary>
        /// Keeps the web-view window over AnchorMainWindow on screen: the owner's left/top plus the
        /// anchor's offset inside the owner.
        /// </summary>
        private void SetDialogWebViewPosition()
        {
            var offset = AnchorMainWindow.TranslatePoint(new Point(0, 0), _dialogOverlayWebView.Owner);
            _dialogOverlayWebView.Left = _dialogOverlayWebView.Owner.GetWindowLeft() + offset.X;
            _dialogOverlayWebView.Top  = _dialogOverlayWebView.Owner.GetWindowTop()  + offset.Y;
        }

        /// <summary>
        /// The elements window follows its owner, the web-view window, whenever that moves.
        /// </summary>
        private void OnDialogOverlayGrandWindowOwnerLocationChanged(object sender, EventArgs e)
        {
            SetDialogOverlayPosition();
        }

        /// <summary>
        /// Aligns the elements window with the web-view window's top-left.
        /// </summary>
        private void SetDialogOverlayPosition()
        {
            if (_dialogOverlayElements == null)
            {
                return;
            }

            _dialogOverlayElements.Left = _dialogOverlayElements.Owner.GetWindowLeft();
            _dialogOverlayElements.Top  = _dialogOverlayElements.Owner.GetWindowTop();
        }

        /// <summary>
        /// Positions and sizes the web view, finds the page list's scroll viewer, then creates the
        /// elements window it owns and wires its scroll and mouse handlers.
        /// </summary>
        private void OnDialogOverlayWebViewLoaded(object sender, RoutedEventArgs e)
        {
            if (_dialogOverlayWebView == null)
            {
                return;
            }

            SetDialogWebViewPosition();
            SetDialogWebViewSize();

            // Takes the list's first visual child as a Decorator holding the ScrollViewer; if the
            // template differs, _scrollViewer stays unset.
            if (VisualTreeHelper.GetChild(_dialogOverlayWebView.ListPages, 0) is Decorator border)
            {
                _scrollViewer = border.Child as ScrollViewer;
            }

            _dialogOverlayElements = new DialogOverlayElements {Owner = _dialogOverlayWebView};
            _dialogOverlayElements.Owner.LocationChanged += OnDialogOverlayGrandWindowOwnerLocationChanged;
            _dialogOverlayElements.ScrollViewerOverlayElements.ScrollChanged
                += (_, args) => OnScrollViewerOverlayElementsScrollChanged(args);
            _dialogOverlayElements.ScrollViewerOverlayElements.PreviewMouseWheel
                += (_, args) => OnScrollViewerOverlayElementsPreviewMouseWheel(args);
            _dialogOverlayElements.ScrollViewerOverlayElements.PreviewMouseMove
                += (_, args) => OnScrollViewerOverlayElementsPreviewMouseMove(args);
            _dialogOverlayElements.ScrollViewerOverlayElements.PreviewMouseDown
                += (_, args) => OnScrollViewerOverlayElementsPreviewMouseDown(args);
            _dialogOverlayElements.ScrollViewerOverlayElements.PreviewMouseUp
                += (_, args) => OnScrollViewerOverlayElementsPreviewMouseUp(args);
            _dialogOverlayElements.KeyDown += OnKeyDownOnDialogOverlayElements;
            _dialogOverlayElements.Loaded  += OnDialogOverlayElementsLoaded;
            // The canvas is sized before Show so its dimensions are ready on first layout.
            SetWebViewAndCanvasOverlaySize();
            _dialogOverlayElements.Show();
        }

        /// <summary>
        /// Ends a Ctrl-pan: clears the cursor override and mouse capture; marking it handled keeps
        /// the canvas handlers below from also seeing the release.
        /// </summary>
        private void OnScrollViewerOverlayElementsPreviewMouseUp(RoutedEventArgs args)
        {
            if (!_isMouseDownWithCtrlOnOverlayElementCanvas)
            {
                return;
            }
            _isMouseDownWithCtrlOnOverlayElementCanvas = false;
            Mouse.OverrideCursor                       = null;
            Mouse.Capture(null);
            args.Handled = true;
        }

        /// <summary>
        /// Only Ctrl on its own starts a pan; Ctrl+Shift does not. Capturing the mouse keeps moves
        /// arriving when the pointer leaves the viewer, and marking it handled stops the canvas
        /// from selecting or dragging.
        /// </summary>
        private void OnScrollViewerOverlayElementsPreviewMouseDown(RoutedEventArgs args)
        {
            if (Keyboard.Modifiers != ModifierKeys.Control)
            {
                return;
            }

            _isMouseDownWithCtrlOnOverlayElementCanvas = true;
            _lastMousePoint                            = _dialogOverlayElements.ScrollViewerOverlayElements.GetMousePosition();
            _dialogOverlayElements.ScrollViewerOverlayElements.CaptureMouse();
            args.Handled = true;
        }

        /// <summary>
        /// Implements drag screen like 'page.js-style': (CTRL + mouse drag)
        /// More details here: pdf.viewer.js: 4343
        /// </summary>
        /// <param name="args">MouseEvent args</param>
        private void OnScrollViewerOverlayElementsPreviewMouseMove(RoutedEventArgs args)
        {
            if (!_isMouseDownWithCtrlOnOverlayElementCanvas)
            {
                return;
            }

            // Read in scroll viewer coordinates, the same space the press recorded _lastMousePoint
            // in.
            var pos    = Mouse.GetPosition(_dialogOverlayElements.ScrollViewerOverlayElements);
            var x      = pos.X;
            var y      = pos.Y;
            var deltaX = x - _lastMousePoint.X;
            var deltaY = y - _lastMousePoint.Y;

            _lastMousePoint = new Point(x, y);
            // Scrolls against the movement so content follows the hand: moving the mouse 30 down
            // scrolls 30 up.
            _dialogOverlayElements.ScrollViewerOverlayElements.ScrollWithVerticalOffset(-deltaY);
            _dialogOverlayElements.ScrollViewerOverlayElements.ScrollWithHorizontalOffset(-deltaX);
            Mouse.OverrideCursor = Cursors.ScrollAll;
            args.Handled         = true;
        }

        /// <summary>
        /// Ctrl+wheel changes zoom by one step per wheel event regardless of delta size; marking it
        /// handled stops normal scrolling.
        /// </summary>
        private void OnScrollViewerOverlayElementsPreviewMouseWheel(MouseWheelEventArgs args)
        {
            if (Keyboard.Modifiers != ModifierKeys.Control)
            {
                return;
            }

            UpdateZoomLevel(ZoomLevelIndex + (args.Delta > 0 ? 1 : -1));
            args.Handled = true;
        }

        /// <summary>
        /// Mirrors the offsets onto the page list so the pages stay under the transparent canvas,
        /// derives the current page from the vertical offset and stores both offsets so a reloaded
        /// elements window can restore them.
        /// </summary>
        private void OnScrollViewerOverlayElementsScrollChanged(ScrollChangedEventArgs args)
        {
            _scrollViewer.ScrollToVerticalOffset(args.VerticalOffset);
            _scrollViewer.ScrollToHorizontalOffset(args.HorizontalOffset);

            var ( currentPageIndex,  _) = Context.GetPageFromY(args.VerticalOffset);
            Context.CurrentPageIndex    = currentPageIndex;
            Context.VerticalOffset      = args.VerticalOffset;
            Context.HorizontalOffset    = args.HorizontalOffset;
        }

        /// <summary>
        /// Sizes and positions the window, hooks the canvas mouse handlers, restores the stored
        /// scroll offsets and redraws the placeholders.
        /// </summary>
        private void OnDialogOverlayElementsLoaded(object sender, RoutedEventArgs e)
        {
            if (_dialogOverlayElements == null)
            {
                return;
            }

            SetDialogOverlaySize();
            SetDialogOverlayPosition();

            _dialogOverlayElements.CanvasOverlayElements.PreviewMouseLeftButtonDown += OnMouseDownOnCanvas;
            _dialogOverlayElements.CanvasOverlayElements.PreviewMouseMove           += OnMouseMoveOnCanvas;
            _dialogOverlayElements.CanvasOverlayElements.PreviewMouseLeftButtonUp   += OnMouseUpOnCanvas;
            _dialogOverlayElements.CanvasOverlayElements.MouseLeave                 += OnMouseLeaveOnCanvas;

            _dialogOverlayElements.ScrollViewerOverlayElements.ScrollToVerticalOffset(Context.VerticalOffset);
            _dialogOverlayElements.ScrollViewerOverlayElements.ScrollToHorizontalOffset(Context.HorizontalOffset);
            ReloadPlaceholderElements();
        }

        private void SetDialogOverlaySize()
        {
            if (_dialogOverlayElements == null)
            {
                return;
            }
            // Add room for scrollbars
            _dialogOverlayElements.Height = _dialogOverlayElements.Owner.RenderSize.Height + ScrollBarWidth;
            // With the web view sized to the anchor less 15, a 785×585 owner gives 800×600,
            // reaching the anchor's right and bottom edges.
            _dialogOverlayElements.Width  = _dialogOverlayElements.Owner.RenderSize.Width  + ScrollBarWidth;
        }

        private void SetDialogWebViewSize()
        {
            // Keeps ScrollBarWidth free at the right and bottom of the anchor.
            _dialogOverlayWebView.Width  = AnchorMainWindow.ActualWidth  - ScrollBarWidth;
            _dialogOverlayWebView.Height = AnchorMainWindow.ActualHeight - ScrollBarWidth;
        }

        /// <summary>
        /// Sizes the canvas to the zoomed document and sets its margins; nothing happens until the
        /// elements window exists.
        /// </summary>
        private void SetWebViewAndCanvasOverlaySize()
        {
            if (_dialogOverlayElements == null)
            {
                return;
            }

            // Width uses the first page only: a page 612 wide at zoom 1.5 gives (612 + 10) * 1.5 =
            // 933; height 2000 gives (2000 − 5) * 1.5 = 2992.5.
            var width  = (Context.Pages[0].WidthOriginal + PdfPadding * 2) * ZoomFactor;
            var height = (Context.PdfDocumentHeight - PdfGapBetweenPages * 0.5) * ZoomFactor;

            // Set canvas height/width
            _dialogOverlayElements.CanvasOverlayElements.Width  = width;
            _dialogOverlayElements.CanvasOverlayElements.Height = height;

            // Rest sizes/offsets
            _dialogOverlayElements.CanvasOverlayElements.SetTopMargin((PdfPadding - 1) * ZoomFactor);
            // At zoom 1.5 the top margin is 6 and the left margin 7.5.
            _dialogOverlayElements.CanvasOverlayElements.SetLeftMargin(PdfPadding * 1 * ZoomFactor);
        }

        /// <summary>
        /// Sets the factor on each page and refreshes the list so the pages re-render at the new
        /// size.
        /// </summary>
        private void UpdatePagesZoomLevel()
        {
            foreach (var page in Context.Pages)
            {
                page.ZoomFactor = ZoomFactor;
            }

            _dialogOverlayWebView.ListPages.Items.Refresh();
        }

        /// <summary>
        /// Scrolls the elements viewer to the page's Y; its ScrollChanged handler then moves the
        /// page list to match.
        /// </summary>
        private void JumpToPage(int pageIndex)
        {
            var y = Context.GetYOfPage(pageIndex);
            _dialogOverlayElements.ScrollViewerOverlayElements.ScrollToVerticalOffset(y);
        }

        private void AddPlaceholderElementToOverlayElements(ElementPlaceholder elementPlaceholder)
        {
            // Before the elements window exists nothing is drawn; ReloadPlaceholderElements draws
            // all of them once it loads.
            _dialogOverlayElements?.CanvasOverlayElements.Children.Add(elementPlaceholder.ElementToRender);
        }

        /// <summary>
        /// Delete or Backspace removes the selected placeholder through the view model; other keys
        /// are ignored.
        /// </summary>
        private void OnKeyDownOnDialogOverlayElements(object sender, KeyEventArgs e)
        {
            if (e.Key != Key.Delete && e.Key != Key.Back)
            {
                return;
            }
            var elementPlaceholder = Context.GetSelectedPlaceHolderElement();
            if (elementPlaceholder != null)
            {
                Context.RemovePlaceHolderElement(elementPlaceholder);
            }
        }

        /// <summary>
        /// Classifies where a point falls on a placeholder: None outside it, a corner or edge
        /// within 10 canvas units of the border (not scaled by zoom), otherwise Body. Left is
        /// tested before right and top before bottom, so on very small elements those sides win.
        /// With X 100, Y 50, 200×40, point (105, 85) is 5 from the left and 5 from the bottom,
        /// giving Bl. Non-resizable elements always give Body; elements not vertically resizable
        /// collapse corners to L or R and top or bottom to Body.
        /// </summary>
        private static HitType SetHitType(ElementPlaceholder element, Point point)
        {
            var hit         = HitType.None;
            var left        = element.X;
            var top         = element.Y;
            var right       = left + element.RenderWidth;
            var bottom      = top + element.RenderHeight;
            const int delta = 10;

            if (point.X < left)
            {
                return hit; // Hit test fail
            }
            
            if (point.X > right)
            {
                return hit; // Hit test fail
            }

            if (point.Y < top)
            {
                return hit; // Hit test fail
            }

            if (point.Y > bottom)
            {
                return hit; // Hit test fail
            }

            if (point.X - left < delta)
            {
                if (point.Y - top < delta)
                {
                    hit =  HitType.Tl;
                }
                else
                {
                    hit = bottom - point.Y < delta ? HitType.Bl : HitType.L;
                }
            }
            else if (right - point.X < delta)
            {
                if (point.Y - top < delta)
                {
                    hit =  HitType.Tr;
                }
                else
                {
                    hit = bottom - point.Y < delta ? HitType.Br : HitType.R;
                }
            }
            else
            {
                if (point.Y - top < delta)
                {
                    hit = HitType.T;
                }
                else
                {
                    hit = bottom - point.Y < delta ? HitType.B : HitType.Body;
                }
            }

            if (!element.IsResizable)
            {
                hit = HitType.Body;
            }

            if (!element.IsVerticallyResizable)
            {
                if (hit == HitType.Tl || hit == HitType.Bl)
                {
                    hit = HitType.L;
                }
                else if (hit == HitType.Tr || hit == HitType.Br)
                {
                    hit = HitType.R;
                }
                else if (hit != HitType.L && hit != HitType.R)
                {
                    hit = HitType.Body;
                }
            }

            return hit;
        }

        /// <summary>
        /// Maps the hit zone to a resize or move cursor; None removes the application-wide override
        /// so normal cursors return, and the cursor is assigned only when it changes.
        /// </summary>
        private void SetMouseCursor()
        {
            Cursor cursor = Cursors.Arrow;
            switch (_mouseHitType)
            {
                case HitType.None:
                    Mouse.OverrideCursor = null;
                    return;
                case HitType.Body:
                    cursor = Cursors.SizeAll;
                    break;
                case HitType.Tl:
                case HitType.Br:
                    cursor = Cursors.SizeNWSE;
                    break;
                case HitType.Tr:
                case HitType.Bl:
                    cursor = Cursors.SizeNESW;
                    break;
                case HitType.T:
                case HitType.B:
                    cursor = Cursors.SizeNS;
                    break;
                case HitType.L:
                case HitType.R:
                    cursor = Cursors.SizeWE;
                    break;
            }

            if (Mouse.OverrideCursor != cursor)
            {
                Mouse.OverrideCursor = cursor;
            }
        }

        /// <summary>
        /// Always clears the placeholder selection first. On the background, an init element that
        /// is still selected is placed at the click. On a placeholder, it is selected and the press
        /// recorded; a drag starts only on a later move past the threshold. Capturing the mouse
        /// keeps moves and the release arriving even outside the canvas.
        /// </summary>
        private void OnMouseDownOnCanvas(object sender, MouseButtonEventArgs e)
        {
            Context.UnSelectPlaceHolderElement();
            if (_dialogOverlayElements == null)
            {
                return;
            }
            // Click on background
            if (_hoveredElement == null)
            {
                if (Context.GetSelectedInitElement() != null)
                {
                    AddNewElementToDialogOverlayFromClick();
                }

                return;
            }

            // Click on previously added element
            Context.UnSelectInitElement();
            Context.SelectPlaceHolderElement(_hoveredElement);

            _isMouseDownOnOverlayElementCanvas =  true;
            _startPoint                        =  e.GetPosition(_dialogOverlayElements.CanvasOverlayElements);
            _dialogOverlayElements.CanvasOverlayElements.CaptureMouse();
        }

        /// <summary>
        /// Enters drag mode, hides the original's popup and remove control, and adds a copy for
        /// Drag to change.
        /// </summary>
        private void StartDrag()
        {
            _isMouseDraggingOnOverlayElementCanvas = true;
            _lastMousePoint                        = _dialogOverlayElements.CanvasOverlayElements.GetMousePosition();

            if (_hoveredElement == null)
            {
                return;
            }
            _hoveredElement.ShowPopupIfSelected(false);
            _hoveredElement.ShowRemoveIfSelected(false);
            AddTempElementToOverlayElements();
        }

        /// <summary>
        /// Copies the hovered placeholder's position and size into a blank element; added last, it
        /// draws over the original.
        /// </summary>
        private void AddTempElementToOverlayElements()
        {
            if (_hoveredElement == null)
            {
                return;
            }

            _overlayTempDraggingElement = new ElementPlaceholder(0, 0, 0, 0, 1, new Color(),
                null, _hoveredElement.Type, _hoveredElement.IsQualified);
            _overlayTempDraggingElement.UpdatePositionAndSize(_hoveredElement);
            _overlayTempDraggingElement.AnimateFill(true);
            _dialogOverlayElements.CanvasOverlayElements.Children.Add(_overlayTempDraggingElement.ElementToRender);
        }

        private void OnMouseLeaveOnCanvas(object sender, MouseEventArgs e)
        {
            // Update MouseHitType as related element is no longer hovered and we will not get mouse move event
            _mouseHitType = HitType.None;
            SetMouseCursor();
        }

        /// <summary>
        /// When not dragging, either starts a drag once the press has moved far enough or updates
        /// the hovered placeholder and its hit zone; while dragging, moves go to Drag.
        /// </summary>
        private void OnMouseMoveOnCanvas(object sender, MouseEventArgs e)
        {
            // Check which HitType is active
            var mousePoint = Mouse.GetPosition(_dialogOverlayElements.CanvasOverlayElements);
            if (!_isMouseDraggingOnOverlayElementCanvas)
            {
                if (_isMouseDownOnOverlayElementCanvas)
                {
                    // Movement beyond the system drag distance on either axis starts the drag.
                    if (Math.Abs(mousePoint.X - _startPoint.X) > SystemParameters.MinimumHorizontalDragDistance
                        || Math.Abs(mousePoint.Y - _startPoint.Y) > SystemParameters.MinimumVerticalDragDistance)
                    {
                        StartDrag();
                    }
                }
                else if (!Equals(e.Source, _dialogOverlayElements.CanvasOverlayElements))
                {
                    // The event source can be a child inside a placeholder's render, so it and up
                    // to three of its logical parents are compared with each placeholder's
                    // ElementToRender; anything nested deeper does not match.
                    var fe = e.Source as FrameworkElement;
                    _hoveredElement = Context.PlaceholderElements.FirstOrDefault(
                        element =>
                        {
                            if (ReferenceEquals(element.ElementToRender, fe))
                            {
                                return true;
                            }

                            var parent = fe?.Parent as FrameworkElement;
                            if (parent == null)
                            {
                                return false;
                            }
                            if (ReferenceEquals(element.ElementToRender, parent))
                            {
                                return true;
                            }

                            var grandParent = parent.Parent as FrameworkElement;
                            if (grandParent == null)
                            {
                                return false;
                            }
                            if (ReferenceEquals(element.ElementToRender, grandParent))
                            {
                                return true;
                            }

                            var greatGrandParent = grandParent.Parent as FrameworkElement;
                            if (greatGrandParent == null)
                            {
                                return false;
                            }
                            if (ReferenceEquals(element.ElementToRender, greatGrandParent))
                            {
                                return true;
                            }

                            return false;
                        });

                    if (_hoveredElement != null)
                    {
                        _mouseHitType = SetHitType(_hoveredElement, mousePoint);
                    }
                }
                else
                {
                    // Source is the canvas itself, so no placeholder is under the mouse.
                    _hoveredElement = null;
                    _mouseHitType   = HitType.None;
                }

                SetMouseCursor();
            }
            else
            {
                Drag();
            }
        }

        /// <summary>
        /// Moves or resizes the dragged copy of the hovered field by the mouse movement since the
        /// last call: the body moves it, an edge or corner resizes it from that side. The unzoomed
        /// height does not go below the field type's MinHeight.
        /// </summary>
        private void Drag()
        {
            if (_overlayTempDraggingElement == null)
            {
                return;
            }

            // Deltas are measured from the previous move, so each call applies only the latest
            // step.
            var mousePoint = _dialogOverlayElements.CanvasOverlayElements.GetMousePosition();
            var deltaX = mousePoint.X - _lastMousePoint.X;
            var deltaY = mousePoint.Y - _lastMousePoint.Y;
            _lastMousePoint = mousePoint;

            var element = _overlayTempDraggingElement;
            // X and Y are in zoomed canvas units while OriginalWidth/Height are unzoomed, so size
            // changes are divided by zoom: at zoom 2, dragging the left edge 20 right adds 20 to X
            // and takes 10 from OriginalWidth.
            var zoom = element.ZoomFactor;
            var left = _mouseHitType == HitType.Tl || _mouseHitType == HitType.Bl || _mouseHitType == HitType.L;
            var right = _mouseHitType == HitType.Tr || _mouseHitType == HitType.Br || _mouseHitType == HitType.R;
            var top = _mouseHitType == HitType.Tl || _mouseHitType == HitType.Tr || _mouseHitType == HitType.T;
            var bottom = _mouseHitType == HitType.Bl || _mouseHitType == HitType.Br || _mouseHitType == HitType.B;

            if (_mouseHitType == HitType.Body)
            {
                element.X += deltaX;
                element.Y += deltaY;
                return;
            }

            // Moving the left edge shifts X as well, so the right edge stays put; a step that
            // would make the width zero or less is skipped.
            if (left && element.OriginalWidth - deltaX / zoom > 0)
            {
                element.X += deltaX;
                element.OriginalWidth -= deltaX / zoom;
            }
            else if (right && element.OriginalWidth + deltaX / zoom > 0)
            {
                element.OriginalWidth += deltaX / zoom;
            }

            // The top edge also shifts Y; steps that would take the height below MinHeight are
            // skipped.
            if (top && element.OriginalHeight - deltaY / zoom >= element.MinHeight)
            {
                element.Y += deltaY;
                element.OriginalHeight -= deltaY / zoom;
            }
            else if (bottom && element.OriginalHeight + deltaY / zoom >= element.MinHeight)
            {
                element.OriginalHeight += deltaY / zoom;
            }
        }

        /// <summary>
        /// After a drag, writes the copy's unzoomed size into the init element of that type, so the
        /// next field taken from the panel starts at this size, then applies the copy to the
        /// placeholder, updates the view model, checks intersections and removes the copy. State
        /// and mouse capture are reset for a plain click too.
        /// </summary>
        private void OnMouseUpOnCanvas(object sender, MouseButtonEventArgs e)
        {
            if (_isMouseDraggingOnOverlayElementCanvas)
            {
                if (_hoveredElement != null && _overlayTempDraggingElement != null)
                {
                    var element = Context.InitElements[_overlayTempDraggingElement.Type];
                    element.WidthInit  = _overlayTempDraggingElement.OriginalWidth;
                    element.HeightInit = _overlayTempDraggingElement.OriginalHeight;
                    _hoveredElement.UpdatePositionAndSize(_overlayTempDraggingElement);
                    _hoveredElement.ShowPopupIfSelected(true);
                    _hoveredElement.ShowRemoveIfSelected(true);
                    Context.UpdatePlaceHolderElement(_hoveredElement);
                    Context.FindIntersections();
                    _overlayTempDraggingElement.RemoveElementRender();
                }
            }

            _overlayTempDraggingElement = null;
            _hoveredElement             = null;
            _isMouseDownOnOverlayElementCanvas     = false;
            _isMouseDraggingOnOverlayElementCanvas = false;
            Mouse.Capture(null);
        }

        /// <summary>
        /// Zone returned by SetHitType: Tl, Tr, Br and Bl are the corner bands, L, R, T and B the
        /// edge bands, Body the interior.
        /// </summary>
        private enum HitType
        {
            None,
            Body,
            Tl,
            Tr,
            Br,
            Bl,
            L,
            R,
            T,
            B
        }
    }
}
