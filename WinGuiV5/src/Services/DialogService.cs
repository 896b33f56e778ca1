/*
 * Shows modal WPF dialogs over a single host window and keeps a stack of the open ones, newest
 * last, so that later calls can find, close or change the top dialog or the dialogs of a given
 * view model type. ShowDialogAsync is the single path by which a dialog opens: it moves to the GUI
 * thread, applies the popup rate limit, waits until the host is visible, builds a DialogWindow,
 * adds it to the stack, raises shades and blocks in ShowDialog until the window closes. Initialize
 * must run before any dialog is shown, because every path reads the host window. Dialogs leave the
 * stack either through the Closed handler or through CloseDialogs, which first detaches the
 * handlers and removes the windows itself. The host shade is collapsed once the stack empties.
 */
using GalaSoft.MvvmLight.Ioc;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Threading;
using Zenlavo.AsyncApi.Messages;
using WinGuiV5.DebugConsole;
using WinGuiV5.Enums;
using WinGuiV5.Model.ErrorHandlers;
using WinGuiV5.Properties;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.CollectionExtensions;
using WinGuiV5.View;
using WinGuiV5.ViewModel;
using WinGuiV5.Windows;

namespace WinGuiV5.Services
{
    public class DialogService : IDialogService, IModalDialogHandler
    {
        /// <summary>
        /// Stack of open dialog windows in opening order; Last() is the topmost dialog. It is added
        /// to only in ShowDialogAsync and removed from in window_Closed and CloseDialogs.
        /// </summary>
        private readonly List<Window> _windows = new List<Window>();

        /// <summary>
        /// Set while the host window is visible and reset while it is hidden, so ShowDialogAsync
        /// can wait for the host to reappear before opening a dialog.
        /// </summary>
        private readonly ManualResetEventSlim _hostVisibilityResetEvent;
        private WindowHost _hostWindow;
        /// <summary>
        /// Time of the last ResetPopupTimeout call. It starts at DateTime.MinValue, so the first
        /// popup always passes the frequency check.
        /// </summary>
        private DateTime _popupShownDate;

        /// <summary>
        /// A popup may open only when all three conditions hold: the restriction state is Active,
        /// no dialog is open, and either the debug bypass is on or more than PopupFrequency has
        /// passed since the last reset.
        /// </summary>
        public bool CanShowPopup => SimpleIoc.Default.GetInstance<ICoreService>().Cache.UserspaceState.RestrictionState == UserspaceState.Types.RestrictionState.Active &&
                                    !IsAnyDialogOpened() &&
                                    (SimpleIoc.Default.GetInstance<IDebugService>().IsBypassPopupTimeoutEnabled || DateTime.Now - _popupShownDate > Consts.PopupFrequency);

        public DialogService()
        {
            _hostVisibilityResetEvent = new ManualResetEventSlim(false);
        }

        /// <summary>
        /// Must be called before any dialog is shown. Only later visibility changes reach the reset
        /// event, so ShowDialogAsync checks IsVisible directly before it waits.
        /// </summary>
        public void Initialize(WindowHost hostWindow)
        {
            _hostWindow = hostWindow;
            _hostWindow.IsVisibleChanged += _hostWindow_IsVisibleChanged;
        }

        public void ResetPopupTimeout()
        {
            _popupShownDate = DateTime.Now;
        }

        private void _hostWindow_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue is bool isVisible)
            {
                if (isVisible)
                {
                    _hostVisibilityResetEvent.Set();
                }
                else
                {
                    _hostVisibilityResetEvent.Reset();
                }
            }
        }

        public bool IsModalDialogShowing()
        {
            return _windows.Count > 0;
        }

        /// <summary>
        /// The returned task completes only after the dialog has closed. It yields null when there
        /// is no application, when a popup is suppressed, or when the parameters report WasClosed;
        /// otherwise it yields ShowDialog's result.
        /// </summary>
        public async Task<bool?> ShowDialogAsync(ViewModelBase dataContext, DialogParameters dialogParameters = null, object navigationParameter = null)
        {
            if (Application.Current == null)
            {
                return null;
            }

            // The host window is read below, so a call from another thread comes to the GUI thread first.
            if (!Application.Current.Dispatcher.CheckAccess())
            {
                return await DispatcherExtensions.RunOnGuiAsync(() => ShowDialogAsync(dataContext, dialogParameters, navigationParameter));
            }

            // Popup view models go through the rate limit, and a popup that passes it restarts the
            // timeout so that the next popup has to wait again.
            if (dataContext is IPopup)
            {
                if (!CanShowPopup)
                {
                    if (SimpleIoc.Default.GetInstance<IDebugService>().IsPopupTimeoutToastEnabled)
                    {
                        ToastManager.Instance.ShowToastNotification("Prevented " + dataContext.GetType().Name + " from popping", MessageBoxIconTypes.Warning);
                    }

                    return null;
                }

                ResetPopupTimeout();
            }

            // The wait runs on a pool thread so the GUI thread keeps pumping messages and can make
            // the host visible; waiting on the GUI thread itself could never end.
            if (!_hostWindow.IsVisible)
            {
                await Task.Run(() => _hostVisibilityResetEvent.Wait());
            }

            if (!_hostWindow.IsActive)
            {
                _hostWindow.Activate();
            }

            _hostWindow.FixWindowSizeAndLocation();

            if (dialogParameters == null)
            {
                dialogParameters = new DialogParameters();
            }

            // ApplicationIdle priority lets pending layout and input finish first. ShowDialog runs
            // a nested message loop, so this task completes only when the window closes.
            var dialogResult = await DispatcherExtensions.RunOnGuiAsync(() =>
            {
                var heightSet = false;
                var widthSet = false;

                // A non-zero initial size switches sizing to Manual; for example, InitialHeight
                // 400 with InitialWidth 0 still gives Manual, and only 0 and 0 gives
                // WidthAndHeight.
                if (dialogParameters.InitialHeight != 0)
                {
                    heightSet = true;
                }

                if (dialogParameters.InitialWidth != 0)
                {
                    widthSet = true;
                }

                var hostWindowRect = GetWindowRectangle(_hostWindow);

                // Without MaxHeight in the parameters, the dialog is capped 70 below the host's
                // content grid, for example 600 gives 530. A host that is not initialized yet
                // gives no owner and a centered dialog.
                var window = new DialogWindow(dialogParameters)
                {
                    SizeToContent = heightSet || widthSet ? SizeToContent.Manual : SizeToContent.WidthAndHeight,
                    DataContext = dataContext,
                    Owner = _hostWindow.IsInitialized ? _hostWindow : null,
                    Resources = Application.Current.Resources,
                    WindowStartupLocation = _hostWindow.IsInitialized ? WindowStartupLocation.Manual : WindowStartupLocation.CenterScreen,
                    NavigationParameter = navigationParameter,
                    HostWindowRectangle = hostWindowRect,
                    MaxWidth = dialogParameters.MaxWidth ?? double.PositiveInfinity,
                    ContentAreaHeight = _hostWindow.mainGrid.ActualHeight,
                    MaxHeight = dialogParameters.MaxHeight ?? _hostWindow.mainGrid.ActualHeight - 70
                };

                // A null view model, or one without accessibility support, gets the common dialog
                // name. Full support adds help text on top of the view model's own name.
                if (dataContext == null || dataContext.AccessiblitySupportLevel == AccessibilitySupportLevel.None)
                {
                    AutomationProperties.SetName(window, Resources.Accessibility_CommonDialog_Name);
                }
                else
                {
                    AutomationProperties.SetName(window, dataContext.AccessibilityName);
                    if (dataContext.AccessiblitySupportLevel == AccessibilitySupportLevel.Full)
                    {
                        AutomationProperties.SetHelpText(window, dataContext.AccessibilityHelpText);
                    }
                }

                // Dialog views that close through IDialogUserControl.HostWindow: under a DialogWindow that is this service.
                window.Loaded += (sender, args) => { if (FindVisualChildHelper.GetFirstChildOfType<FrameworkElement>(window.dialogContent) is IDialogUserControl dialogView) dialogView.HostWindow = this; };
                window.Closing += window_Closing;
                window.Closed += window_Closed;

                // Read before the new window is added, so this is the dialog that was on top until
                // now, or null when the stack is empty.
                var activeDialogWindow = _windows.IsNotEmpty() ? _windows.Last() as DialogWindow : null;

                _windows.Add(window);

                // The lambda writes to the captured dataContext parameter, so the DialogViewModel
                // and INavigable checks, the error log and the dispose step after the await all
                // see the unwrapped item. The window's DataContext stays the wrapper.
                if (dataContext is IWrapper wrapper)
                {
                    dataContext = wrapper.Item;
                }

                if (dataContext is DialogViewModel dvm)
                {
                    dvm.OnCloseDialogRequest += (sender, args) => window?.Close();
                }

                if (dataContext is INavigable navigable)
                {
                    // Navigation hooks start before ShowDialog and are not awaited, because
                    // ShowDialog blocks until close. Exceptions go to ErrorHandlerUtils instead of
                    // the caller.
                    ErrorHandlerUtils.HandleExceptionsAsync(async () =>
                    {
                        navigable.OnNavigatedTo(navigationParameter);
                        await navigable.OnNavigatedToAsync(navigationParameter);
                    }).FireAndForgetQuietAsync();
                }

                // The dialog below and the host are shaded while the new dialog is open. The lower
                // dialog's shade is collapsed in finally once ShowDialog returns; the host shade
                // waits until the stack is empty.
                if (activeDialogWindow != null)
                {
                    activeDialogWindow.Shade.Visibility = Visibility.Visible;
                }

                _hostWindow.Shade.Visibility = Visibility.Visible;

                bool? result = null;
                try
                {
                    result = window.ShowDialog();
                }
                catch (Exception ex)
                {
                    // The failed window is still last in the stack, so CloseLastDialog targets it,
                    // and the result stays null.
                    App.Current.Logger.LogErrorAsync($"unable to show dialog <{dataContext?.GetType().Name}>", ex).FireAndForgetQuietAsync();
                    ToastManager.Instance.ShowToastNotification(Resources.UnknownError_ContactSupport, MessageBoxIconTypes.Error);
                    CloseLastDialog();
                }
                finally
                {
                    if (activeDialogWindow != null)
                    {
                        activeDialogWindow.Shade.Visibility = Visibility.Collapsed;
                    }
                }

                return result;
            }, DispatcherPriority.ApplicationIdle);

            // The unwrapped item is disposed after close. A disposal failure is only logged, and
            // the dialog result is still returned.
            if (dataContext is IDisposable dialogViewModel)
            {
                try
                {
                    dialogViewModel.Dispose();
                }
                catch (Exception ex)
                {
                    await App.Current.Logger.LogErrorAsync("Failed to dispose the viewmodel of dialog after close", ex);
                }
            }

            if (dialogParameters.WasClosed)
            {
                dialogResult = null;
            }

            return dialogResult;
        }

        /// <summary>
        /// Passes no parameters, so the main overload creates default ones.
        /// </summary>
        public async Task<bool?> ShowDialogAsync<TViewModel>(object navigationParameter = null) where TViewModel : ViewModelBase
        {
            return await ShowDialogAsync<TViewModel>(null, navigationParameter);
        }

        public async Task<bool?> ShowDialogAsync<TViewModel>(DialogParameters dialogParameters, object navigationParameter = null) where TViewModel : ViewModelBase
        {
            // GetNewInstance gives a fresh view model for each call, which the main overload
            // disposes after close when it is IDisposable.
            var viewModel = SimpleIoc.Default.GetNewInstance<TViewModel>();
            return await ShowDialogAsync(viewModel, dialogParameters, navigationParameter);
        }

        public async Task<bool?> ShowMessageAsync(string title, string message = null, string okText = null, string cancelText = null, Zenlavo.AsyncApi.Messages.Error.Types.ErrorCode errorCode = Zenlavo.AsyncApi.Messages.Error.Types.ErrorCode.NONE, bool showSupportLine = false, bool showThirdLineSupport = false, string warningText = null, string linkButtonText = null, MessageBoxIconTypes iconType = MessageBoxIconTypes.None, int? countDownFrom = null, bool isOkGray = false, int? offsetTop = null, int maxWidth = 550)
        {
            // Hyphens in the title become U+2212 minus signs. Cancel shows only when cancelText is
            // given, and OK is always visible.
            var parameters = new DialogParameters
            {
                DialogTitle = title?.Replace('-', '\u2212'),
                IsCancelVisible = cancelText != null,
                CancelText = cancelText,
                IsOkVisible = true,
                IsOkGray = isOkGray,
                Message = message,
                ErrorCode = errorCode,
                ShowSupportLine = showSupportLine,
                ThirdLineIsShowSupport = showThirdLineSupport,
                IconType = iconType,
                MaxWidth = maxWidth,
                WarningText = warningText,
                LinkButtonText = linkButtonText,
                CountdownFrom = countDownFrom,
                TopOffset = offsetTop
            };
            // OK text is set only when given, so DialogParameters keeps its own default otherwise.
            if (okText != null)
            {
                parameters.OkText = okText;
            }

            // With no message the dialog opens with a null view model and falls back to the common
            // accessible name.
            var dialogContentVM = message == null ? null : new DialogContentViewModel(message);
            if (dialogContentVM != null)
            {
                dialogContentVM.AccessibilityName = Resources.Accessibility_MessageDialog_Name;
            }

            return await ShowDialogAsync(dialogContentVM, parameters);
        }

        public async Task<bool?> ShowMessageAsync(DialogParameters dialogParameters)
        {
            var dialogContentVM = dialogParameters.Message == null ? null : new DialogContentViewModel(dialogParameters.Message);
            if (dialogContentVM != null)
            {
                dialogContentVM.AccessibilityName = Resources.Accessibility_MessageDialog_Name;
            }

            return await ShowDialogAsync(dialogContentVM, dialogParameters);
        }

        /// <summary>
        /// The result is awaited but dropped, so callers only learn when the error dialog has
        /// closed.
        /// </summary>
        public async Task ShowErrorAsync(Model.ErrorModel error)
        {
            var vm = new ErrorDialogViewModel
            {
                Error = error
            };

            vm.AccessibilityName = Resources.Accessibility_ErrorDialog_Name;

            var parameters = new DialogParameters
            {
                DialogTitle = error.Title,
                IsOkVisible = true,
                OkText = Resources.MessageBox_OK,
                IconType = MessageBoxIconTypes.Error,
            };

            await ShowDialogAsync(vm, parameters);
        }

        public async Task<Tuple<bool, DialogParameters>> ShowPremiumFeatureAsync(UserspaceState.Types.SubscriptionType plan, PremiumTopicType topic, bool canGoBackToLogs)
        {
            var vm = new PremiumFeatureViewModel(plan, topic);
            var parameters = new DialogParameters
            {
                DialogTitle = vm.Title,
                OkText = Resources.MessageBox_Upgrade,
                CancelText = canGoBackToLogs ? Resources.PremiumFeature_BackToLogs : null,
                IsOkVisible = true,
                IsCancelVisible = canGoBackToLogs,
            };
            // A null result, from a suppressed or WasClosed dialog, counts as false. The
            // parameters are returned so the caller can read their state after close.
            var result = await ShowDialogAsync(vm, parameters) ?? false;
            return new Tuple<bool, DialogParameters>(result, parameters);
        }

        /// <summary>
        /// Runs on the GUI thread. A non-null result is set as DialogResult, which ends a WPF modal
        /// dialog with that value; null just calls Close. A null window does nothing.
        /// </summary>
        private static void CloseWindow(Window window, bool? dialogResult = null)
        {
            if (window == null)
            {
                return;
            }

            DispatcherExtensions.RunOnGui(() =>
            {
                if (dialogResult != null)
                {
                    window.DialogResult = dialogResult;
                }
                else
                {
                    window.Close();
                }
            });
        }

        // Closes the dialog that hosts the view, so a view whose view model has already closed it closes nothing else.
        void IModalDialogHandler.ReportBlockingDialogResultAndClose(ModalDialogResult result, IDialogUserControl controlToClose) => CloseWindow(_windows.LastOrDefault(w => w.IsAncestorOf((DependencyObject)controlToClose)), result.IsTrue() ? true : result == ModalDialogResult.Exit ? (bool?)null : false);
        void IModalDialogHandler.CloseWithoutReportingNonblockingDialogResult(IDialogUserControl controlToClose) => CloseWindow(_windows.LastOrDefault(w => w.IsAncestorOf((DependencyObject)controlToClose)));
        /// <summary>
        /// The flag is ignored, and every dialog closes without a result.
        /// </summary>
        void IModalDialogHandler.CloseAllDialogs(bool killSuperBlockingToo) => CloseAllDialogs();
        // Dialog views are shown through ShowDialogAsync with their view model, never through the handler.
        Task<ModalDialogResult> IModalDialogHandler.ShowModalDialogQuestionAsync(IQuestionDialogUserControl dialogContent) => throw new NotSupportedException();
        Task<ModalDialogResult> IModalDialogHandler.ShowSuperBlockingModalDialogQuestionAsync(IQuestionDialogUserControl dialogContent) => throw new NotSupportedException();
        void IModalDialogHandler.ShowModalDialogQuestion(IQuestionDialogUserControl dialogContent) => throw new NotSupportedException();
        Task<ModalDialogResult> IModalDialogHandler.ShowModalDialogAsync(ISimpleDialogUserControl dialogContent) => throw new NotSupportedException();
        void IModalDialogHandler.ShowModalDialog(ISimpleDialogUserControl dialogContent) => throw new NotSupportedException();

        /// <summary>
        /// Closes the topmost dialog, or does nothing when the stack is empty.
        /// </summary>
        public void CloseLastDialog(bool? dialogResult = null)
        {
            if (_windows.Count == 0)
            {
                return;
            }

            CloseWindow(_windows.Last(), dialogResult);
        }

        /// <summary>
        /// Picks the newest dialog whose DataContext is TViewModel, matching VmId as well when vmId
        /// is given. With no match, LastOrDefault gives null and CloseWindow returns.
        /// </summary>
        public void CloseLastDialog<TViewModel>(bool? dialogResult = null, uint? vmId = null) where TViewModel : ViewModelBase
        {
            if (_windows.Count == 0)
            {
                return;
            }

            CloseWindow(_windows.LastOrDefault(window =>
            {
                if (!(window.DataContext is TViewModel model))
                {
                    return false;
                }

                if (vmId != null)
                {
                    return model.VmId == (uint)vmId;
                }

                return true;
            }), dialogResult);
        }

        public bool IsAnyDialogOpened()
        {
            return _windows.IsNotEmpty();
        }

        /// <summary>
        /// Handlers are detached before closing, so Closing cannot cancel the close and Closed does
        /// not remove the window a second time; removal happens here instead. The ToList copy
        /// matters because windowsToClose may be _windows itself.
        /// </summary>
        private void CloseDialogs(List<Window> windowsToClose, bool? dialogResult = null)
        {
            // Decided before the loop by comparing counts: the host shade is collapsed only when
            // the given list covers the whole stack.
            var allDialogsClosed = _windows.Count == windowsToClose.Count;

            foreach (var window in windowsToClose.ToList())
            {
                window.Closing -= window_Closing;
                window.Closed -= window_Closed;

                if (dialogResult != null)
                {
                    // Any exception from setting DialogResult is swallowed, and the window is
                    // still closed.
                    try
                    {
                        window.DialogResult = dialogResult;
                    }
                    catch { }
                }

                window.Close();
                _windows.Remove(window);
            }

            if (allDialogsClosed)
            {
                _hostWindow.Shade.Visibility = Visibility.Collapsed;
            }
        }

        public void CloseAllDialogs(bool? dialogResult = null)
        {
            DispatcherExtensions.RunOnGui(() =>
            {
                CloseDialogs(_windows, dialogResult);
            });
        }

        /// <summary>
        /// Matches the exact runtime type, so subclasses of viewModelType stay open.
        /// </summary>
        public void CloseAllDialogs(Type viewModelType, bool? dialogResult = null)
        {
            DispatcherExtensions.RunOnGui(() =>
            {
                var windowsToClose = _windows
                    .Where(window => window.DataContext != null && window.DataContext.GetType() == viewModelType)
                    .ToList();

                if (windowsToClose.IsEmpty())
                {
                    return;
                }

                CloseDialogs(windowsToClose, dialogResult);
            });
        }

        /// <summary>
        /// Closes only the host; dialogResult is not used.
        /// </summary>
        public void CloseHostWindow(bool? dialogResult = null)
        {
            DispatcherExtensions.RunOnGui(() =>
            {
                _hostWindow.Close();
            });
        }

        /// <summary>
        /// The filter runs on the calling thread, while the closing is dispatched to the GUI
        /// thread.
        /// </summary>
        public void CloseAllDialogs<TViewModel>(Func<TViewModel, bool> predicate, bool? dialogResult = null) where TViewModel : ViewModelBase
        {
            var windowsToClose = _windows.Where(window => window.DataContext != null && window.DataContext is TViewModel vm && predicate(vm)).ToList();

            if (windowsToClose.IsEmpty())
            {
                return;
            }

            DispatcherExtensions.RunOnGui(() =>
            {
                CloseDialogs(windowsToClose, dialogResult);
            });
        }

        /// <summary>
        /// The stack is read on the GUI thread. A top window that is not a DialogWindow is left
        /// unchanged.
        /// </summary>
        public void SetCanCloseLastDialog(bool canClose)
        {
            DispatcherExtensions.RunOnGui(() =>
            {
                if (_windows.Count <= 0)
                {
                    return;
                }

                if (_windows.Last() is DialogWindow dw)
                {
                    dw.CanClose = canClose;
                }
            });
        }

        /// <summary>
        /// The stack is read on the calling thread; only the property change is dispatched.
        /// </summary>
        public void HideCloseButtonOnLastDialog()
        {
            if (_windows.Count <= 0)
            {
                return;
            }

            var window = _windows.Last();
            if (window is DialogWindow dw)
            {
                DispatcherExtensions.RunOnGui(() => dw.IsCloseVisible = false);
            }
        }

        public void ShowCloseButtonOnLastDialog()
        {
            if (_windows.Count <= 0)
            {
                return;
            }

            var window = _windows.Last();
            if (window is DialogWindow dw)
            {
                DispatcherExtensions.RunOnGui(() => dw.IsCloseVisible = true);
            }
        }

        /// <summary>
        /// Exact type comparison, so a subclass of viewModelType returns false, as does a top
        /// dialog with no DataContext.
        /// </summary>
        public bool IsLastDialogHavingViewModelType(Type viewModelType)
        {
            if (_windows.Count == 0)
            {
                return false;
            }

            var window = _windows.Last();
            if (window.DataContext == null)
            {
                return false;
            }

            return viewModelType == window.DataContext.GetType();
        }

        /// <summary>
        /// Gives the host's area for placing the dialog. For a maximized host, Left and Top do not
        /// describe the visible area, so the working area of the host's screen is used, converted
        /// by ScreenBoundsConverter, or SystemParameters.WorkArea when no screen is found.
        /// </summary>
        private Rect GetWindowRectangle(Window window)
        {
            var result = new Rect(window.Left, window.Top, window.ActualWidth, window.ActualHeight);

            if (window.WindowState == WindowState.Maximized)
            {
                var sbc = ScreenBoundsConverter.Create(window);

                var screen = window.GetScreenForWindow();
                var bounds = screen != null ? sbc.ConvertBounds(screen.WorkingArea) : SystemParameters.WorkArea;

                result = new Rect(bounds.Left, bounds.Top, bounds.Width, bounds.Height);
            }

            return result;
        }

        /// <summary>
        /// Cancels an OK-style close, where DialogResult is true, when the window's DataContext is
        /// INavigable and AllowGoBack returns false. Any other close goes ahead.
        /// </summary>
        private void window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (!(sender is Window window) || window.DataContext == null)
            {
                return;
            }

            var navigable = window.DataContext as INavigable;

            if (window.DialogResult != null && (bool)window.DialogResult)
            {
                // Dialog was closed with Ok button or similar
                if (navigable != null && !navigable.AllowGoBack())
                {
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// Detaches both handlers and pops the window for closes that bypass CloseDialogs. The host
        /// shade is collapsed once the stack is empty.
        /// </summary>
        private void window_Closed(object sender, EventArgs e)
        {
            var window = (Window)sender;
            window.Closing -= window_Closing;
            window.Closed -= window_Closed;
            _windows.Remove(window);

            if (_windows.Count == 0)
            {
                _hostWindow.Shade.Visibility = Visibility.Collapsed;
            }

            // A closing window that carries an active toast has the last toast dismissed and a new
            // one shown with the same message and type.
            if (window is IToastHandler toastHandler)
            {
                var toast = toastHandler.ActiveToast;
                if (toast != null)
                {
                    ToastManager.Instance.DismissLastToast();
                    ToastManager.Instance.ShowToastNotification(toast.Message, toast.Type);
                }
            }
        }

        /// <summary>
        /// Walks a snapshot from the top down and returns the newest match. For stack [A: X, B: Y,
        /// C: X], asking for X returns C's view model; no match gives null.
        /// </summary>
        public T GetDialogViewModel<T>() where T : ViewModelBase
        {
            var windowsArr = _windows.ToArray();
            for (int i = _windows.Count; i > 0; --i)
            {
                if (windowsArr[i - 1].DataContext is T viewModel)
                {
                    return viewModel;
                }
            }

            return null;
        }

        /// <summary>
        /// false returns the oldest open dialog and true the topmost; both give null when none is
        /// open.
        /// </summary>
        public Window GetDialog(bool last = false)
        {
            if (!last)
            {
                return _windows.FirstOrDefault();
            }

            return _windows.LastOrDefault();
        }
    }
}
