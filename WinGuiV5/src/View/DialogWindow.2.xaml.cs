/*
 * Shows a configurable dialog whose look and buttons come from a DialogParameters object. The
 * constructor copies those parameters into dependency properties and plain properties, then wires
 * the OK, Cancel, Close, link-button and contact-support commands. On load and on every size
 * change the window sizes and places itself from HostWindowRectangle and ContentAreaHeight, so
 * both should be set before it is shown. An optional countdown ticks once a second and ends by
 * calling Ok. Each action writes its outcome flag back into the shared parameters object, and
 * unload notifies an INavigable DataContext and disposes an IDisposable one.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Threading;
using GalaSoft.MvvmLight.Ioc;
using Zenlavo.AsyncApi.Messages;
using WinGuiV5.Model.Commands;
using WinGuiV5.Model.ErrorHandlers;
using WinGuiV5.Services;
using WinGuiV5.Utilities;
using WinGuiV5.ViewModel;
using DataFormats = System.Windows.Forms.DataFormats;
using Forms = System.Windows.Forms;

namespace WinGuiV5.View
{
  /// <summary>
  /// Interaction logic for DialogWindow.xaml
  /// </summary>

  public partial class DialogWindow : Window
    {
        #region Dependency properties

        /// <summary>
        /// Left, top and right padding of 30 with none at the bottom. Used as the ContentMargin
        /// default and whenever NoContentAroundMargin is false.
        /// </summary>
        private static readonly Thickness NormalContentMargin = new Thickness(30, 30, 30, 0);
        /// <summary>
        /// Used instead of NormalContentMargin when the parameters ask for no margin around the
        /// content.
        /// </summary>
        private static readonly Thickness NoContentMargin = new Thickness(0, 0, 0, 0);

        /// <summary>
        /// These seed TopOffset and BottomOffset. Both are subtracted from the host height when the
        /// max height is computed.
        /// </summary>
        private static readonly int DefaultTopOffset = 42;
        private static readonly int DefaultBottomOffset = 42;

        /// <summary>
        /// Each command property starts null. The constructor replaces OK, Cancel, Close, link and
        /// contact-support with handlers on this window.
        /// </summary>
        public static readonly DependencyProperty OkCommandProperty = DependencyProperty.Register(
          "OkCommand", typeof(ICommand), typeof(DialogWindow), new PropertyMetadata(null));

        public static readonly DependencyProperty CancelCommandProperty = DependencyProperty.Register(
          "CancelCommand", typeof(ICommand), typeof(DialogWindow), new PropertyMetadata(null));

        public static readonly DependencyProperty CloseCommandProperty = DependencyProperty.Register(
        "CloseCommand", typeof(ICommand), typeof(DialogWindow), new PropertyMetadata(null));

        public static readonly DependencyProperty ContactSupportCommandProperty = DependencyProperty.Register(
            "ContactSupportCommand", typeof(ICommand), typeof(DialogWindow), new PropertyMetadata(null));

        public static readonly DependencyProperty LinkButtonCommandProperty = DependencyProperty.Register(
          "LinkButtonCommand", typeof(ICommand), typeof(DialogWindow), new PropertyMetadata(null));

        public static readonly DependencyProperty OkTextProperty = DependencyProperty.Register(
          "OkText", typeof(string), typeof(DialogWindow), new PropertyMetadata(null));

        public static readonly DependencyProperty CancelTextProperty = DependencyProperty.Register(
          "CancelText", typeof(string), typeof(DialogWindow), new PropertyMetadata(null));

        /// <summary>
        /// Close defaults to visible while OK and Cancel default to hidden. SetParameters
        /// overwrites all three from the parameters.
        /// </summary>
        public static readonly DependencyProperty IsCloseVisibleProperty = DependencyProperty.Register(
          "IsCloseVisible", typeof(bool), typeof(DialogWindow), new PropertyMetadata(true));

        public static readonly DependencyProperty IsOkVisibleProperty = DependencyProperty.Register(
          "IsOkVisible", typeof(bool), typeof(DialogWindow), new PropertyMetadata(false));

        public static readonly DependencyProperty IsCancelVisibleProperty = DependencyProperty.Register(
          "IsCancelVisible", typeof(bool), typeof(DialogWindow), new PropertyMetadata(false));

        public static readonly DependencyProperty IconTypeProperty = DependencyProperty.Register(
          "IconType", typeof(MessageBoxIconTypes), typeof(DialogWindow), new PropertyMetadata(MessageBoxIconTypes.None));

        public static readonly DependencyProperty DialogTitleProperty = DependencyProperty.Register(
          "DialogTitle", typeof(string), typeof(DialogWindow), new PropertyMetadata(null));

        /// <summary>
        /// Stays null unless a countdown is given. On load it becomes "(n)" and is rewritten on
        /// each tick.
        /// </summary>
        public static readonly DependencyProperty CountdownTextProperty = DependencyProperty.Register(
          "CountdownText", typeof(string), typeof(DialogWindow), new PropertyMetadata(null));

        public static readonly DependencyProperty WarningTextProperty = DependencyProperty.Register(
            "WarningText", typeof(string), typeof(DialogWindow), new PropertyMetadata(null));

        public static readonly DependencyProperty ThirdLineIsShowSupportProperty = DependencyProperty.Register(
            "ThirdLineIsShowSupport", typeof(bool), typeof(DialogWindow), new PropertyMetadata(false));

        public static readonly DependencyProperty ShowSupportLineProperty = DependencyProperty.Register(
            "ShowSupportLine", typeof(bool), typeof(DialogWindow), new PropertyMetadata(false));

        public static readonly DependencyProperty LinkButtonTextProperty = DependencyProperty.Register(
          "LinkButtonText", typeof(string), typeof(DialogWindow), new PropertyMetadata(null));

        /// <summary>
        /// Ok, Cancel and CloseWindow all check this first, so false blocks every way of closing,
        /// including the countdown's automatic OK.
        /// </summary>
        public static readonly DependencyProperty CanCloseProperty = DependencyProperty.Register(
          "CanClose", typeof(bool), typeof(DialogWindow), new PropertyMetadata(true));

        public static readonly DependencyProperty AreButtonsSwappedProperty = DependencyProperty.Register(
          "AreButtonsSwapped", typeof(bool), typeof(DialogWindow), new PropertyMetadata(false));

        public static readonly DependencyProperty PromoContentVmProperty = DependencyProperty.Register(
          "PromoContentVm", typeof(ViewModelBase), typeof(DialogWindow), new PropertyMetadata(null));

        /// <summary>
        /// The margin fields are declared above this registration because static initialisers run
        /// in textual order. Placed below it, the default would be an all-zero Thickness.
        /// </summary>
        public static readonly DependencyProperty ContentMarginProperty = DependencyProperty.Register(
          "ContentMargin", typeof(Thickness), typeof(DialogWindow), new PropertyMetadata(NormalContentMargin));

        /// <summary>
        /// These wrappers only forward to GetValue and SetValue. Bindings set the dependency
        /// property directly, so any logic added here would be skipped.
        /// </summary>
        public bool AreButtonsSwapped
        {
            get => (bool)GetValue(AreButtonsSwappedProperty);
            set => SetValue(AreButtonsSwappedProperty, value);
        }

        public ViewModelBase PromoContentVm
        {
            get => (ViewModelBase)GetValue(PromoContentVmProperty);
            set => SetValue(PromoContentVmProperty, value);
        }

        public string LinkButtonText
        {
            get => (string)GetValue(LinkButtonTextProperty);
            set => SetValue(LinkButtonTextProperty, value);
        }

        public bool ShowSupportLine
        {
            get => (bool)GetValue(ShowSupportLineProperty);
            set => SetValue(ShowSupportLineProperty, value);
        }

        public bool ThirdLineIsShowSupport
        {
            get => (bool)GetValue(ThirdLineIsShowSupportProperty);
            set => SetValue(ThirdLineIsShowSupportProperty, value);
        }

        public ICommand ContactSupportCommand
        {
            get => (ICommand)GetValue(ContactSupportCommandProperty);
            set => SetValue(ContactSupportCommandProperty, value);
        }

        public string WarningText
        {
            get => (string)GetValue(WarningTextProperty);
            set => SetValue(WarningTextProperty, value);
        }

        public string CountdownText
        {
            get => (string)GetValue(CountdownTextProperty);
            set => SetValue(CountdownTextProperty, value);
        }

        public string DialogTitle
        {
            get => (string)GetValue(DialogTitleProperty);
            set => SetValue(DialogTitleProperty, value);
        }

        public MessageBoxIconTypes IconType
        {
            get => (MessageBoxIconTypes)GetValue(IconTypeProperty);
            set => SetValue(IconTypeProperty, value);
        }

        public bool IsOkVisible
        {
            get => (bool)GetValue(IsOkVisibleProperty);
            set => SetValue(IsOkVisibleProperty, value);
        }

        public bool IsCancelVisible
        {
            get => (bool)GetValue(IsCancelVisibleProperty);
            set => SetValue(IsCancelVisibleProperty, value);
        }

        public ICommand OkCommand
        {
            get => (ICommand)GetValue(OkCommandProperty);
            set => SetValue(OkCommandProperty, value);
        }

        public ICommand CancelCommand
        {
            get => (ICommand)GetValue(CancelCommandProperty);
            set => SetValue(CancelCommandProperty, value);
        }

        public ICommand CloseCommand
        {
            get => (ICommand)GetValue(CloseCommandProperty);
            set => SetValue(CloseCommandProperty, value);
        }

        public ICommand LinkButtonCommand
        {
            get => (ICommand)GetValue(LinkButtonCommandProperty);
            set => SetValue(LinkButtonCommandProperty, value);
        }

        public string OkText
        {
            get => (string)GetValue(OkTextProperty);
            set => SetValue(OkTextProperty, value);
        }

        public string CancelText
        {
            get => (string)GetValue(CancelTextProperty);
            set => SetValue(CancelTextProperty, value);
        }

        public bool IsCloseVisible
        {
            get => (bool)GetValue(IsCloseVisibleProperty);
            set => SetValue(IsCloseVisibleProperty, value);
        }

        public bool CanClose
        {
            get => (bool)GetValue(CanCloseProperty);
            set => SetValue(CanCloseProperty, value);
        }

        public Thickness ContentMargin
        {
            get => (Thickness)GetValue(ContentMarginProperty);
            set => SetValue(ContentMarginProperty, value);
        }

        #endregion
        /// <summary>
        /// Shared with the caller, who reads WasCanceled, WasClosed and LinkButtonWasClicked from
        /// it once the dialog ends.
        /// </summary>
        private readonly DialogParameters _parameters;
        /// <summary>
        /// Stays null when no countdown is requested; the Closed handler checks for that.
        /// </summary>
        private DispatcherTimer _timer;
        /// <summary>
        /// Recomputed on every size change from the host rectangle and the content area height.
        /// </summary>
        private double _titleBarHeight;

        #region Initialization

        public DialogWindow(DialogParameters parameters)
        {
            // Runs first so named XAML elements and bindings exist before any property is set.
            InitializeComponent();
            _parameters = parameters;

            // SetParameters reads the _parameters field for the initial size, so the field must be
            // assigned before this call.
            SetParameters(parameters);

            // The command parameter is ignored; each command simply calls its action method.
            OkCommand = new DelegateCommand(_ => Ok());
            CloseCommand = new DelegateCommand(_ => CloseWindow());
            CancelCommand = new DelegateCommand(_ => Cancel());
            LinkButtonCommand = new DelegateCommand(_ => LinkButtonAction());
            // Contact support is async so the dialog stays responsive while it runs.
            ContactSupportCommand = new AsyncDelegateCommand(async (_) => await ContactSupportAsync());
            // Unloaded removes itself when it fires, and Closed removes the Loaded, SizeChanged
            // and Closed handlers.
            Loaded += DialogWindow_Loaded;
            Unloaded += DialogWindow_Unloaded;
            SizeChanged += DialogWindow_SizeChanged;
            Closed += DialogWindow_Closed;
		}

        /// <summary>
        /// The timer holds a handler on this window, so it is stopped and unhooked here or it would
        /// keep ticking after close.
        /// </summary>
        private void DialogWindow_Closed(object sender, EventArgs e)
        {
            // The timer is created only on load with a countdown, so it may not exist.
            if (_timer != null)
            {
                _timer.Tick -= Timer_Tick;
                _timer.Stop();
            }

            // Unloaded is left out here because its handler already unhooked itself.
            Loaded -= DialogWindow_Loaded;
            SizeChanged -= DialogWindow_SizeChanged;
            Closed -= DialogWindow_Closed;
        }

        private void DialogWindow_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            CalculateDimensions();
        }

        /// <summary>
        /// Navigation-away is fire-and-forget with errors swallowed, so Dispose below may run
        /// before OnNavigatedFromAsync finishes.
        /// </summary>
        private void DialogWindow_Unloaded(object sender, RoutedEventArgs e)
        {
            // Unhooking first makes the navigation and dispose steps run at most once.
            Unloaded -= DialogWindow_Unloaded;
            if (DataContext is INavigable navigable)
            {
                ErrorHandlerUtils.HandleExceptionsAsync(async () =>
                    {
                        // The synchronous and asynchronous notifications both get the same
                        // NavigationParameter, in that order.
                        navigable.OnNavigatedFrom(NavigationParameter);
                        await navigable.OnNavigatedFromAsync(NavigationParameter);
                    }, null)
                    .FireAndForgetQuietAsync();
            }

            // Disposal is independent of the INavigable check, so a DataContext that is only
            // disposable is still disposed.
            if (DataContext is IDisposable disposable)
            {
                disposable.Dispose();
            }
        }

        private void DialogWindow_Loaded(object sender, RoutedEventArgs e)
        {
          // These floor values apply to every dialog whatever the parameters say. The first
          // dimension pass runs here, before the first size change.
          ShowInTaskbar = false;
          MinWidth = 430;
          MinHeight = 100;
          CalculateDimensions();

            // The countdown starts on load, not in the constructor, so it counts only while the
            // dialog is visible.
            if (CountdownFrom.HasValue)
            {
                CountdownText = $"({CountdownFrom})";
                _timer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(1) };
                _timer.Tick += Timer_Tick;
                _timer.Start();
            }
        }

        /// <summary>
        /// Title bar height is inferred as host height minus its content area, e.g. 700 - 660 = 40.
        /// Max height is then 700 - 42 - 42 - 40 = 576 with default offsets.
        /// </summary>
        private void CalculateDimensions()
        {
            // A host smaller than its content area would give a negative title bar height and push
            // the max height up.
            _titleBarHeight = HostWindowRectangle.Height - ContentAreaHeight;
            // Max height is usable screen area height - dialog title bar height - top and bottom offset
            if (_parameters.MaxHeight == null)
            {
                // Only computed when the caller gave no max height; an explicit one set in
                // SetParameters is kept.
                MaxHeight = HostWindowRectangle.Height - TopOffset - BottomOffset - _titleBarHeight;
            }
            if (_parameters.MaxWidth == null)
            {
                // Without an explicit max width, the dialog may grow to the host's full width but
                // no wider.
                MaxWidth = HostWindowRectangle.Width;
            }
            // Full-size dialogs fill the max height and size only their width to content.
            if (IsFullSize)
            {
                // Fixes the height at the computed or given max, and only the width follows the
                // content.
                Height = MaxHeight;
                SizeToContent = SizeToContent.Width;
            }
            // Dialog opens on top middle of containing window
            Top = HostWindowRectangle.Top + _titleBarHeight + TopOffset;
            // Centred horizontally in the host, e.g. host left 100, width 1000, dialog 430: left =
            // (1000 - 430) / 2 + 100 = 385. Runs on every size change, so it re-centres as content
            // grows.
            Left = (HostWindowRectangle.Width - ActualWidth) / 2 + HostWindowRectangle.Left;
        }
        
        #endregion

        #region Action methods

        /// <summary>
        /// Counts down once a second. At zero, Ok() runs as if the user pressed OK, so a CanClose
        /// of false keeps the dialog open at "(0)".
        /// </summary>
        private void Timer_Tick(object sender, EventArgs e)
        {
            // Worked case from 3: load shows "(3)", ticks show "(2)", "(1)" and "(0)", and Ok runs
            // on the third tick, about three seconds in. A start of 0 shows "(-1)" before Ok.
            CountdownFrom = CountdownFrom == null ? null : (int?)(CountdownFrom - 1);
            CountdownText = $"({CountdownFrom})";
            if (CountdownFrom < 1)
            {
                // The timer is stopped before Ok, so a dialog kept open by CanClose false stops
                // counting.
                _timer.Tick -= Timer_Tick;
                _timer.Stop();
                Ok();
            }
        }

        /// <summary>
        /// Setting DialogResult closes a modal dialog; CanClose false makes OK do nothing.
        /// </summary>
        private void Ok()
        {
            // When CanClose is false, OK does nothing and leaves DialogResult unchanged.
            if (CanClose)
            {
                DialogResult = true;
            }
        }

        private void Cancel()
        {
            if (!CanClose)
            {
                return;
            }
            // The flag is written to the shared parameters before closing, so the caller can read
            // it once the dialog ends.
            _parameters.WasCanceled = true;
            DialogResult = false;
        }

        /// <summary>
        /// Close needs both the window's CanClose and, when the DataContext is a VMBase, that view
        /// model's consent. Its null result is marked by WasClosed.
        /// </summary>
        private void CloseWindow()
        {
            // The window's CanClose is tested first, and the view model's CanClose is asked only
            // when that passes.
            if (CanClose && !(DataContext is VMBase vm && !vm.CanClose()))
            {
                // A null result is kept apart from OK (true) and Cancel (false), and WasClosed
                // records which one happened.
                DialogResult = null;
                _parameters.WasClosed = true;
                Close();
            }
        }

        /// <summary>
        /// The link button closes like OK; callers tell the two apart only by LinkButtonWasClicked.
        /// </summary>
        private void LinkButtonAction()
        {
            // Set before Ok, so it stays true even when CanClose is false and the dialog stays
            // open.
            _parameters.LinkButtonWasClicked = true;
            Ok();
        }

        private async System.Threading.Tasks.Task ContactSupportAsync()
        {
            // Stays empty for any DataContext that is not a DialogContentViewModel, so only the
            // title is sent.
            var userMessage = string.Empty;

            if (DataContext is DialogContentViewModel vm)
            {
                // The dialog message is added after the title with one space, and only when
                // non-empty.
                userMessage = string.IsNullOrEmpty(vm.Message) ? string.Empty : " " + vm.Message;
            }

            // With title "Sync failed" and message "Disk full", the text sent is "Sync failed Disk
            // full", together with this dialog's ErrorCode.
            await CommonUtils.ContactSupportAsync(DialogTitle + userMessage, ErrorCode);
        }

        #endregion

        /// <summary>
        /// Sets dependency properties
        /// </summary>
        /// <param name="parameters"></param>
        private void SetParameters(DialogParameters parameters)
        {
            // Zero means unset: NaN size lets SizeToContent decide.
            Height = _parameters.InitialHeight != 0 ? _parameters.InitialHeight : double.NaN;
            // Same zero-means-unset rule as the height: a NaN width leaves the size to
            // SizeToContent.
            Width = _parameters.InitialWidth != 0 ? _parameters.InitialWidth : double.NaN;

            // IsFullSize is set before the next line so SizeToContent can be chosen from it;
            // CalculateDimensions uses it again later.
            IsFullSize = parameters.IsFullSize;

            // Full-size dialogs fit only their width to content, and others fit both width and
            // height.
            SizeToContent = IsFullSize ? SizeToContent.Width : SizeToContent.WidthAndHeight;
            DialogTitle = parameters.DialogTitle;
            ResizeMode = parameters.ResizeMode;
            WindowStyle = parameters.WindowStyle;
            OkText = parameters.OkText;
            CancelText = parameters.CancelText;
            IsCloseVisible = parameters.IsCloseVisible;
            // OK visibility is taken as given, unlike Cancel, which also needs a label.
            IsOkVisible = parameters.IsOkVisible;
            // Cancel is shown only with non-blank text, so a caller asking for it without a label
            // gets no button.
            IsCancelVisible = parameters.IsCancelVisible && !string.IsNullOrWhiteSpace(parameters.CancelText);
            IconType = parameters.IconType;
            // Copied only; the timer is started from this value in DialogWindow_Loaded.
            CountdownFrom = parameters.CountdownFrom;
            // Later passed to CommonUtils.ContactSupportAsync along with the dialog text.
            ErrorCode = parameters.ErrorCode;
            ShowSupportLine = parameters.ShowSupportLine;
            ThirdLineIsShowSupport = parameters.ThirdLineIsShowSupport;
            WarningText = parameters.WarningText;
            LinkButtonText = parameters.LinkButtonText;
            AreButtonsSwapped = parameters.AreButtonsSwapped;
            PromoContentVm = parameters.PromoContentVm;
            // Set after the visibility flags and read on each close attempt, so a caller can
            // change it while the dialog is open.
            CanClose = parameters.CanClose;
            // A dialog built with IsEnabled false takes no input until it is enabled.
            IsEnabled = parameters.IsEnabled;
            // Picks one of the two static margins; NoContentAroundMargin true removes all padding
            // around the content.
            ContentMargin = parameters.NoContentAroundMargin ? NoContentMargin : NormalContentMargin;


            // Offsets must be set before load, as CalculateDimensions reads them for max height
            // and top position.
            parameters.TopOffset?.Let(to => TopOffset = to);
            // Each offset is set only when given; otherwise the default of 42 stays.
            parameters.BottomOffset?.Let(bo => BottomOffset = bo);

            // An explicit max size is set here, and CalculateDimensions then skips the matching
            // computation because the parameter is non-null.
            parameters.MaxWidth?.Let(mw => MaxWidth = mw);
            parameters.MaxHeight?.Let(mh => MaxHeight = mh);
        }

        /// <summary>
        /// Null means no countdown. Timer_Tick lowers it by one each second.
        /// </summary>
        public int? CountdownFrom { get; set; }

        /// <summary>
        /// Space kept between the host's title bar and the dialog's top, also subtracted from the
        /// max height.
        /// </summary>
        public int TopOffset { get; set; } = DefaultTopOffset;

        /// <summary>
        /// Subtracted from the max height along with TopOffset and the title bar height.
        /// </summary>
        public int BottomOffset { get; set; } = DefaultBottomOffset;

        /// <summary>
        /// Passed unchanged to both navigation-away notifications on unload.
        /// </summary>
        public object NavigationParameter { get; set; }

        /// <summary>
        /// Screen bounds of the host window; CalculateDimensions uses them for max size and for
        /// centring.
        /// </summary>
        public Rect HostWindowRectangle { get; set; }

        /// <summary>
        /// Height of the host's content area; the host height minus this is taken as the title bar
        /// height.
        /// </summary>
        public double ContentAreaHeight { get; set; }

        /// <summary>
        /// Copied from the parameters and sent with contact-support requests.
        /// </summary>
        public Error.Types.ErrorCode ErrorCode { get; set; }

        /// <summary>
        /// Read in SetParameters for SizeToContent and in CalculateDimensions to pin the height to
        /// the max.
        /// </summary>
        public bool IsFullSize { get; set; }
    }
}
