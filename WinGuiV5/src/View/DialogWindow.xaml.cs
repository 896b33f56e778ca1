/*
 * Shows a WPF dialog configured from a DialogParameters object and reports the user's choice both
 * through DialogResult and through flags written back onto that same object. The constructor
 * copies the parameters into dependency properties that the XAML binds to, then wires the button
 * commands to the private Ok, Cancel, CloseWindow, LinkButtonAction and ContactSupportAsync
 * handlers. On Loaded and on every size change the window is sized and placed relative to
 * HostWindowRectangle. If CountdownFrom is set, a one-second timer counts down and then calls Ok.
 * Closed undoes the event wiring and stops the timer, Unloaded notifies or disposes the
 * DataContext, and the toast members forward to the popupToast element.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using GalaSoft.MvvmLight.Ioc;
using Zenlavo.AsyncApi.Messages;
using WinGuiV5.Model.Commands;
using WinGuiV5.Model.ErrorHandlers;
using WinGuiV5.Services;
using WinGuiV5.Utilities;
using WinGuiV5.ViewModel;

namespace WinGuiV5.View {
    public partial class DialogWindow : Window, IToastHandler
    {
        /// <summary>
        /// Default of ContentMarginProperty, and the margin SetParameters applies unless
        /// NoContentAroundMargin is set.
        /// </summary>
        private static readonly Thickness NormalContentMargin = new Thickness(30, 30, 30, 0);
        private static readonly Thickness NoContentMargin = new Thickness(0);
        /// <summary>
        /// Default gaps kept between the host's content area and the dialog's top and bottom edges;
        /// parameters can replace them through TopOffset and BottomOffset.
        /// </summary>
        private static readonly int DefaultTopOffset = 42;
        private static readonly int DefaultBottomOffset = 42;

        /// <summary>
        /// Read by CalculateDimensions both to cap MaxHeight and to place Top, so changing it moves
        /// the dialog and shrinks its allowed height.
        /// </summary>
        public int TopOffset { get; set; } = DefaultTopOffset;
        public int BottomOffset { get; set; } = DefaultBottomOffset;

        /// <summary>
        /// Serves as both input and output: Cancel, CloseWindow and LinkButtonAction set
        /// WasCanceled, WasClosed and LinkButtonWasClicked on it, so the caller can read those
        /// flags once the dialog is gone.
        /// </summary>
        private readonly DialogParameters _parameters;
        /// <summary>
        /// Created only in DialogWindow_Loaded when CountdownFrom has a value, and null otherwise,
        /// which is why DialogWindow_Closed checks it before use.
        /// </summary>
        private System.Windows.Threading.DispatcherTimer _timer;

        public static readonly DependencyProperty OkCommandProperty = DependencyProperty.Register(nameof(OkCommand), typeof(ICommand), typeof(DialogWindow), new PropertyMetadata(null));
        public static readonly DependencyProperty CancelCommandProperty = DependencyProperty.Register(nameof(CancelCommand), typeof(ICommand), typeof(DialogWindow), new PropertyMetadata(null));
        public static readonly DependencyProperty CloseCommandProperty = DependencyProperty.Register(nameof(CloseCommand), typeof(ICommand), typeof(DialogWindow), new PropertyMetadata(null));
        public static readonly DependencyProperty ContactSupportCommandProperty = DependencyProperty.Register(nameof(ContactSupportCommand), typeof(ICommand), typeof(DialogWindow), new PropertyMetadata(null));
        public static readonly DependencyProperty LinkButtonCommandProperty = DependencyProperty.Register(nameof(LinkButtonCommand), typeof(ICommand), typeof(DialogWindow), new PropertyMetadata(null));
        public static readonly DependencyProperty OkTextProperty = DependencyProperty.Register(nameof(OkText), typeof(string), typeof(DialogWindow), new PropertyMetadata(null));
        public static readonly DependencyProperty CancelTextProperty = DependencyProperty.Register(nameof(CancelText), typeof(string), typeof(DialogWindow), new PropertyMetadata(null));
        public static readonly DependencyProperty IsCloseVisibleProperty = DependencyProperty.Register(nameof(IsCloseVisible), typeof(bool), typeof(DialogWindow), new PropertyMetadata(true));
        public static readonly DependencyProperty IsOkVisibleProperty = DependencyProperty.Register(nameof(IsOkVisible), typeof(bool), typeof(DialogWindow), new PropertyMetadata(false));
        public static readonly DependencyProperty IsCancelVisibleProperty = DependencyProperty.Register(nameof(IsCancelVisible), typeof(bool), typeof(DialogWindow), new PropertyMetadata(false));
        public static readonly DependencyProperty IconTypeProperty = DependencyProperty.Register(nameof(IconType), typeof(MessageBoxIconTypes), typeof(DialogWindow), new PropertyMetadata(MessageBoxIconTypes.None));
        public static readonly DependencyProperty DialogTitleProperty = DependencyProperty.Register(nameof(DialogTitle), typeof(string), typeof(DialogWindow), new PropertyMetadata(null));
        public static readonly DependencyProperty CountdownTextProperty = DependencyProperty.Register(nameof(CountdownText), typeof(string), typeof(DialogWindow), new PropertyMetadata(null));
        public static readonly DependencyProperty WarningTextProperty = DependencyProperty.Register(nameof(WarningText), typeof(string), typeof(DialogWindow), new PropertyMetadata(null));
        public static readonly DependencyProperty ThirdLineIsShowSupportProperty = DependencyProperty.Register(nameof(ThirdLineIsShowSupport), typeof(bool), typeof(DialogWindow), new PropertyMetadata(false));
        public static readonly DependencyProperty ShowSupportLineProperty = DependencyProperty.Register(nameof(ShowSupportLine), typeof(bool), typeof(DialogWindow), new PropertyMetadata(false));
        public static readonly DependencyProperty LinkButtonTextProperty = DependencyProperty.Register(nameof(LinkButtonText), typeof(string), typeof(DialogWindow), new PropertyMetadata(null));
        /// <summary>
        /// Defaults to true; when false, Ok, Cancel and CloseWindow all return without closing, and
        /// that includes the Ok call made when a countdown runs out.
        /// </summary>
        public static readonly DependencyProperty CanCloseProperty = DependencyProperty.Register(nameof(CanClose), typeof(bool), typeof(DialogWindow), new PropertyMetadata(true));
        public static readonly DependencyProperty AreButtonsSwappedProperty = DependencyProperty.Register(nameof(AreButtonsSwapped), typeof(bool), typeof(DialogWindow), new PropertyMetadata(false));
        public static readonly DependencyProperty ContentMarginProperty = DependencyProperty.Register(nameof(ContentMargin), typeof(Thickness), typeof(DialogWindow), new PropertyMetadata(NormalContentMargin));
        public static readonly DependencyProperty IsOkGrayProperty = DependencyProperty.Register(nameof(IsOkGray), typeof(bool), typeof(DialogWindow), new PropertyMetadata(false));
        public static readonly DependencyProperty AreButtonsVisibleProperty = DependencyProperty.Register(nameof(AreButtonsVisible), typeof(bool), typeof(DialogWindow), new PropertyMetadata(true));
        
        /// <summary>
        /// Seconds left before the automatic Ok; null means no timer is started. Timer_Tick
        /// decrements it.
        /// </summary>
        public int? CountdownFrom { get; set; }
        public object NavigationParameter { get; set; }
        /// <summary>
        /// The gap between this rectangle's height and ContentAreaHeight is treated as the host's
        /// title-bar height in CalculateDimensions.
        /// </summary>
        public Rect HostWindowRectangle { get; set; }
        public double ContentAreaHeight { get; set; }
        public Error.Types.ErrorCode ErrorCode { get; set; }
        public bool IsFullSize { get; set; } //Determines the initial layout setting (full width and height according to contents)

        public bool AreButtonsVisible {
            get { return (bool)GetValue(AreButtonsVisibleProperty); }
            set { SetValue(AreButtonsVisibleProperty, value); }
        }

        public bool IsOkGray {
            get { return (bool)GetValue(IsOkGrayProperty); }
            set { SetValue(IsOkGrayProperty, value); }
        }

        public bool AreButtonsSwapped {
            get { return (bool)GetValue(AreButtonsSwappedProperty); }
            set { SetValue(AreButtonsSwappedProperty, value); }
        }

        public string LinkButtonText {
            get { return (string)GetValue(LinkButtonTextProperty); }
            set { SetValue(LinkButtonTextProperty, value); }
        }

        public bool ShowSupportLine {
            get { return (bool)GetValue(ShowSupportLineProperty); }
            set { SetValue(ShowSupportLineProperty, value); }
        }

        public bool ThirdLineIsShowSupport {
            get { return (bool)GetValue(ThirdLineIsShowSupportProperty); }
            set { SetValue(ThirdLineIsShowSupportProperty, value); }
        }

        public ICommand ContactSupportCommand {
            get { return (ICommand)GetValue(ContactSupportCommandProperty); }
            set { SetValue(ContactSupportCommandProperty, value); }
        }

        public string WarningText {
            get { return (string)GetValue(WarningTextProperty); }
            set { SetValue(WarningTextProperty, value); }
        }

        public string CountdownText {
            get { return (string)GetValue(CountdownTextProperty); }
            set { SetValue(CountdownTextProperty, value); }
        }

        public string DialogTitle {
            get { return (string)GetValue(DialogTitleProperty); }
            set { SetValue(DialogTitleProperty, value); }
        }

        public MessageBoxIconTypes IconType {
            get { return (MessageBoxIconTypes)GetValue(IconTypeProperty); }
            set { SetValue(IconTypeProperty, value); }
        }

        public bool IsOkVisible {
            get { return (bool)GetValue(IsOkVisibleProperty); }
            set { SetValue(IsOkVisibleProperty, value); }
        }

        public bool IsCancelVisible {
            get { return (bool)GetValue(IsCancelVisibleProperty); }
            set { SetValue(IsCancelVisibleProperty, value); }
        }

        public ICommand OkCommand {
            get { return (ICommand)GetValue(OkCommandProperty); }
            set { SetValue(OkCommandProperty, value); }
        }

        public ICommand CancelCommand {
            get { return (ICommand)GetValue(CancelCommandProperty); }
            set { SetValue(CancelCommandProperty, value); }
        }

        public ICommand CloseCommand {
            get { return (ICommand)GetValue(CloseCommandProperty); }
            set { SetValue(CloseCommandProperty, value); }
        }

        public ICommand LinkButtonCommand {
            get { return (ICommand)GetValue(LinkButtonCommandProperty); }
            set { SetValue(LinkButtonCommandProperty, value); }
        }

        public string OkText {
            get { return (string)GetValue(OkTextProperty); }
            set { SetValue(OkTextProperty, value); }
        }

        public string CancelText {
            get { return (string)GetValue(CancelTextProperty); }
            set { SetValue(CancelTextProperty, value); }
        }

        public bool IsCloseVisible {
            get { return (bool)GetValue(IsCloseVisibleProperty); }
            set { SetValue(IsCloseVisibleProperty, value); }
        }

        public bool CanClose {
            get { return (bool)GetValue(CanCloseProperty); }
            set { SetValue(CanCloseProperty, value); }
        }

        public Thickness ContentMargin {
            get { return (Thickness)GetValue(ContentMarginProperty); }
            set { SetValue(ContentMarginProperty, value); }
        }

        private double _titleBarHeight;

        /// <summary>
        /// InitializeComponent must run first because SetParameters changes the named elements
        /// mainGrid and Border, and _parameters must be assigned before SetParameters because that
        /// method reads InitialHeight and InitialWidth through the field.
        /// </summary>
        public DialogWindow(DialogParameters parameters) {
            InitializeComponent();
            this._parameters = parameters;
            
            SetParameters(parameters);
            
            OkCommand = new DelegateCommand(_ => Ok());
            CloseCommand = new DelegateCommand(_ => CloseWindow());
            CancelCommand = new DelegateCommand(_ => Cancel());
            LinkButtonCommand = new DelegateCommand(_ => LinkButtonAction());
            ContactSupportCommand = new AsyncDelegateCommand(async _ => await ContactSupportAsync());
            
            Loaded += DialogWindow_Loaded;
            Unloaded += DialogWindow_Unloaded;
            SizeChanged += DialogWindow_SizeChanged;

            // Closed undoes the other subscriptions made here and stops the countdown timer, so a
            // closed dialog keeps no handlers. Unloaded comes after Closed, so it detaches itself.
            Closed += DialogWindow_Closed;
        }

        /// <summary>
        /// Stopping the timer here means a tick pending after close cannot call Ok on a window that
        /// has already closed.
        /// </summary>
        private void DialogWindow_Closed(object sender, EventArgs e) {
            if (_timer != null) {
                _timer.Tick -= Timer_Tick;
                _timer.Stop();
            }

            Loaded -= DialogWindow_Loaded;
            SizeChanged -= DialogWindow_SizeChanged;

            Closed -= DialogWindow_Closed;
        }

        /// <summary>
        /// Left depends on ActualWidth, so the dialog is re-centred each time its size changes, for
        /// example as content growth widens it.
        /// </summary>
        private void DialogWindow_SizeChanged(object sender, SizeChangedEventArgs e) => CalculateDimensions();

        /// <summary>
        /// Detaching first makes the handler run only once. The navigation callbacks, synchronous
        /// and then asynchronous, run in a fire-and-forget task wrapped by the error handler, so
        /// exceptions from them do not reach this handler.
        /// </summary>
        private void DialogWindow_Unloaded(object sender, RoutedEventArgs e) {
            Unloaded -= DialogWindow_Unloaded;
            if (DataContext is INavigable navigable) {
                TaskUtilities.FireAndForgetQuietAsync(ErrorHandlerUtils.HandleExceptionsAsync(async () => {
                    navigable.OnNavigatedFrom(NavigationParameter);
                    await navigable.OnNavigatedFromAsync(NavigationParameter);
                }));
            }

            if (DataContext is IDisposable disposable) disposable.Dispose();
        }

        /// <summary>
        /// The minimum size is applied here rather than in the constructor. The countdown label is
        /// shown at once: with CountdownFrom 5 it reads "(5)" before the first tick.
        /// </summary>
        private void DialogWindow_Loaded(object sender, RoutedEventArgs e) {
            this.ShowInTaskbar = false; //need to ignore a bug from MS. Without this line the icon will be shown after closing the window
            this.MinWidth = 430;
            this.MinHeight = 100;
            CalculateDimensions();
            if (CountdownFrom != null) {
                CountdownText = $"({CountdownFrom})";
                _timer = new System.Windows.Threading.DispatcherTimer();
                _timer.Interval = TimeSpan.FromSeconds(1);
                _timer.Tick += Timer_Tick;
                _timer.Start();
            }
        }

        /// <summary>
        /// Example: host 1000 by 800 at (100, 50), ContentAreaHeight 770, offsets 42 and 42. The
        /// title bar is 30, MaxHeight becomes 800 - 42 - 42 - 30 = 686, and Top becomes 50 + 30 +
        /// 42 = 122. With ActualWidth 430, Left is (1000 - 430) / 2 + 100 = 385. A MaxHeight or
        /// MaxWidth supplied in the parameters was already applied in SetParameters and is left
        /// alone here.
        /// </summary>
        private void CalculateDimensions() {
            _titleBarHeight = HostWindowRectangle.Height - ContentAreaHeight;
            if (_parameters.MaxHeight == null) {
                MaxHeight = HostWindowRectangle.Height - TopOffset - BottomOffset - _titleBarHeight;
            }
            if (_parameters.MaxWidth == null) {
                MaxWidth = HostWindowRectangle.Width;
            }

            // Full-size mode fixes the height at the cap and switches SizeToContent from Height to
            // Width, so only the width follows the content from then on.
            if (IsFullSize) {
                Height = MaxHeight;
                SizeToContent = SizeToContent.Width;
            }

            Top = HostWindowRectangle.Top + _titleBarHeight + TopOffset;
            Left = (HostWindowRectangle.Width - ActualWidth) / 2 + HostWindowRectangle.Left;
        }

        /// <summary>
        /// Starting from 5, the fifth tick shows "(0)", stops and unhooks the timer, then calls Ok.
        /// If CanClose is false, the timer stays stopped and the dialog stays open.
        /// </summary>
        private void Timer_Tick(object sender, EventArgs e) {
            CountdownFrom--;
            CountdownText = $"({CountdownFrom})";
            if (CountdownFrom < 1) {
                _timer.Tick -= Timer_Tick;
                _timer.Stop();
                Ok();
            }
        }

        /// <summary>
        /// Setting DialogResult on a window opened with ShowDialog closes it, and ShowDialog then
        /// returns true.
        /// </summary>
        private void Ok() {
            if (CanClose) DialogResult = true;
        }

        /// <summary>
        /// WasCanceled is set before DialogResult so the flag is already in place when the close
        /// triggered by DialogResult completes.
        /// </summary>
        private void Cancel() {
            if (!CanClose) return;
            _parameters.WasCanceled = true;
            DialogResult = false;
        }
        /// <summary>
        /// Besides CanClose, a VMBase data context can veto closing through its CanClose method.
        /// Close is called explicitly after the result and flag are set.
        /// </summary>
        private void CloseWindow() {
            if (!CanClose || this.DataContext is VMBase b && !b.CanClose()) return;
            DialogResult = null; //in order to tell that this dialog was close from outside, and it is not a false result
            _parameters.WasClosed = true;
            Close();
        }

        /// <summary>
        /// The flag is set even when Ok is then blocked by CanClose, so it can be true while the
        /// dialog is still open.
        /// </summary>
        private void LinkButtonAction() {
            _parameters.LinkButtonWasClicked = true;
            Ok();
        }

        /// <summary>
        /// The support text is the title, followed by a space and the view model's message when one
        /// is present. For example, title "Sync failed" with message "Disk full" gives "Sync failed
        /// Disk full"; an empty message adds nothing.
        /// </summary>
        private async Task ContactSupportAsync() {
            var exMessage = string.Empty;
            if (this.DataContext is DialogContentViewModel vm) {
                exMessage = string.IsNullOrEmpty(vm.Message) ? string.Empty : " " + vm.Message;
            }

            await CommonUtils.ContactSupportAsync(DialogTitle + exMessage, ErrorCode);
        }

        /// <summary>
        /// Called once from the constructor with the same object held in _parameters, so parameters
        /// and _parameters are interchangeable here.
        /// </summary>
        private void SetParameters(DialogParameters parameters) {
            // These are set to NaN if they are zero, 
            // because WPF cares about zero instead of NanN even if the StrictlyNormalize does not allow it
            Height = _parameters.InitialHeight != 0 ? _parameters.InitialHeight : Double.NaN;
            Width = _parameters.InitialWidth != 0 ? _parameters.InitialWidth : Double.NaN;

            IsFullSize = parameters.IsFullSize;
            // Full-size mode starts by sizing the height to content; CalculateDimensions later
            // replaces this with a fixed height and width-only sizing.
            SizeToContent = IsFullSize ? SizeToContent.Height : SizeToContent.WidthAndHeight;
            
            DialogTitle = parameters.DialogTitle;
            ResizeMode = parameters.ResizeMode;
            WindowStyle = parameters.WindowStyle;
            OkText = parameters.OkText;
            CancelText = parameters.CancelText;
            IsCloseVisible = parameters.IsCloseVisible;
            IsOkVisible = parameters.IsOkVisible;
            IsOkGray = parameters.IsOkGray;
            // The Cancel button is shown only when requested and given non-blank text;
            // whitespace-only text hides it.
            IsCancelVisible = parameters.IsCancelVisible && !string.IsNullOrWhiteSpace(parameters.CancelText);
            IconType = parameters.IconType;
            CountdownFrom = parameters.CountdownFrom;
            ErrorCode = parameters.ErrorCode;
            ShowSupportLine = parameters.ShowSupportLine;
            ThirdLineIsShowSupport = parameters.ThirdLineIsShowSupport;
            WarningText = parameters.WarningText;
            LinkButtonText = parameters.LinkButtonText;
            AreButtonsSwapped = parameters.AreButtonsSwapped;
            AreButtonsVisible = parameters.AreButtonsVisible;
            CanClose = parameters.CanClose;
            IsEnabled = parameters.IsEnabled;
            ContentMargin = parameters.NoContentAroundMargin ? NoContentMargin : NormalContentMargin;
            // Each override is applied only when the parameter has a value. MaxWidth and MaxHeight
            // set here are later kept by CalculateDimensions, because it recomputes only the
            // limits whose parameter is null.
            parameters.TopOffset?.Let(tO => TopOffset = tO);
            parameters.BottomOffset?.Let(bo => BottomOffset = bo);
            parameters.MaxWidth?.Let(mw => MaxWidth = mw);
            parameters.MaxHeight?.Let(mh => MaxHeight = mh);

            // WPF allows AllowsTransparency only when WindowStyle is None, which here comes from
            // parameters.WindowStyle. The window background is made transparent, and a 50-unit
            // margin is left at the sides and bottom around the rounded Border and its shadow.
            if (parameters.NewDesign) {
                AllowsTransparency = true;
                Background = Brushes.Transparent;

                mainGrid.Margin = new Thickness(50,0,50,50);
                Border.CornerRadius = new CornerRadius(5);
                Border.Effect = new System.Windows.Media.Effects.DropShadowEffect { BlurRadius = 50, Direction = -90, RenderingBias = System.Windows.Media.Effects.RenderingBias.Quality, ShadowDepth = 15, Color = System.Windows.Media.Colors.Gray };
                
            }
            
            // This block runs after the NewDesign block, so when both are set its zero margin and
            // transparent border brush win. It also overrides the IsCloseVisible value copied
            // above.
            if (parameters.IsBorderless) {
                AllowsTransparency = true;
                Background = Brushes.Transparent;
                
                mainGrid.Margin = new Thickness(0, 0, 0, 0);

                
                IsCloseVisible = false;
                
                Border.BorderBrush = Brushes.Transparent;
                
                Border.Effect = new System.Windows.Media.Effects.DropShadowEffect { BlurRadius = 50, Direction = -90, RenderingBias = System.Windows.Media.Effects.RenderingBias.Quality, ShadowDepth = 15, Color = System.Windows.Media.Colors.Gray };
            }
            
        }

        /// <summary>
        /// The toast members pass straight through to the popupToast element, letting this dialog
        /// act as an IToastHandler.
        /// </summary>
        public ToastMessage ActiveToast => popupToast.ActiveToast;
        
        public bool ShowToast(ToastMessage message) {
            return popupToast.ShowToast(message);
        }

        public Task HideToastAsync(int id) {
            return popupToast.HideToastAsync(id);
        }

        public void KillAllToasts() {
            popupToast.KillAllToasts();
        }

        public event Action ToastClicked {
            add => popupToast.ToastClicked += value;
            remove => popupToast.ToastClicked -= value;
        }

        /// <summary>
        /// Only the left Ctrl and left Shift keys count; with both held, T shows a fixed error
        /// toast through the IToastManager resolved from the SimpleIoc container.
        /// </summary>
        private void DW_PreviewKeyDown(object sender, KeyEventArgs e) {
            if (e.Key == Key.T && Keyboard.IsKeyDown(Key.LeftCtrl) && Keyboard.IsKeyDown(Key.LeftShift)) {
                SimpleIoc.Default.GetInstance<IToastManager>().ShowToastNotification("Test toast message", MessageBoxIconTypes.Error);
            }
        }
    }
}
