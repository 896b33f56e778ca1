/*
 * Shows modal WPF dialogs over one host window and keeps them in a stack. ShowDialogAsync waits
 * until the host is visible, using a reset event that the host's IsVisibleChanged handler sets and
 * resets. It then builds a DialogWindow on the GUI dispatcher, registers its Closing and Closed
 * handlers, shows the host's shade and blocks in ShowDialog until the dialog closes. After that it
 * disposes the view model. The close methods either set DialogResult or call Close, and the Closed
 * handler removes the window and hides the shade once no dialogs remain. Initialize must run
 * before any show or close call, because the host field is used without a null check.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Forms;
using Zenlavo.AsyncApi.Messages.Error.Types;
using Zenlavo.AsyncApi.Messages.UserspaceState.Types;
using WinGuiV5.Enums;
using WinGuiV5.Model;
using WinGuiV5.Model.ErrorHandlers;
using WinGuiV5.Properties;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.CollectionExtensions;
using WinGuiV5.View;
using WinGuiV5.ViewModel;
using WinGuiV5.Windows;
using Application = System.Windows.Application;

namespace WinGuiV5.Services
{
    public class DialogService : IDialogService
    {
        /// <summary>
        /// Starts unsignaled, so a waiter blocks until the host next becomes visible. If the host
        /// is already visible, ShowDialogAsync skips the wait, so the event's initial state does
        /// not matter then.
        /// </summary>
        private readonly ManualResetEventSlim _hostVisibilityResetEvent;
        private WindowHost _hostWindow;

        /// <summary>
        /// Order is opening order: the last element is the newest, topmost dialog, which every
        /// "last dialog" method acts on.
        /// </summary>
        private readonly List<Window> _windows = new List<Window>();

        public DialogService()
        {
            _hostVisibilityResetEvent = new ManualResetEventSlim(false);
        }

        public void Initialize(WindowHost hostWindow)
        {
            _hostWindow = hostWindow;

            // Keeps the reset event in step with the host's visibility for the window's whole
            // lifetime; there is no matching unsubscribe here.
            _hostWindow.IsVisibleChanged += _hostWindow_IsVisibleChanged;
        }

        private void _hostWindow_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // NewValue arrives boxed as object, so the pattern both unboxes it and ignores any
            // non-bool value.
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

        /// <summary>
        /// True while any dialog is still in the list, which means until its Closed handler or
        /// CloseDialogs removes it.
        /// </summary>
        public bool IsModalDialogShowing()
        {
            return _windows.Count > 0;
        }

        public async System.Threading.Tasks.Task<bool?> ShowDialogAsync(ViewModelBase dataContext,
            DialogParameters dialogParameters = null, object navigationParameter = null)
        {
            // The window host window has been closed (mainly occurs on App Exit).
            if (Application.Current == null)
            {
                return null;
            }

            // ** COMMON DIALOG OPENING LOGIC **
            if (!_hostWindow.IsVisible)
            {
                // The blocking Wait runs on a thread-pool thread. IsVisibleChanged is raised on
                // the UI thread, and blocking that thread here would stop it from ever setting the
                // event.
                await System.Threading.Tasks.Task.Run(() => _hostVisibilityResetEvent.Wait());
            }

            if (!_hostWindow.IsActive)
            {
                _hostWindow.Activate();
            }

            // Called before GetWindowRectangle reads the host, so the dialog receives the host
            // bounds as they are after this adjustment.
            _hostWindow.FixWindowSizeAndLocation();

            if (dialogParameters == null)
            {
                dialogParameters = new DialogParameters();
            }

            // The lambda runs on the GUI thread once the dispatcher is idle. ShowDialog inside it
            // blocks in a nested message loop, so the awaited task completes only with the closed
            // dialog's result.
            var dialogResult = await DispatcherExtensions.RunOnGuiAsync(() =>
            {
                // A dimension of 0 counts as unspecified. If either is nonzero, for example
                // InitialHeight 400 and InitialWidth 0, sizing becomes Manual; otherwise the
                // dialog sizes to its content.
                bool initialHeightSpecified = false;
                bool initialWidthSpecified = false;

                if (dialogParameters.InitialHeight != 0)
                {
                    initialHeightSpecified = true;
                }

                if (dialogParameters.InitialWidth != 0)
                {
                    initialWidthSpecified = true;
                }

                var hostWindowRectangle = GetWindowRectangle(_hostWindow);

                // Without an initialized host there is no owner, and the dialog centres on the
                // screen. MaxHeight defaults to the content grid's height minus 70, so a 600-pixel
                // grid gives 530; MaxWidth is unbounded unless given.
                var dialog = new DialogWindow(dialogParameters)
                {
                    SizeToContent =
                        initialHeightSpecified || initialWidthSpecified ? SizeToContent.Manual : SizeToContent.WidthAndHeight,
                    DataContext = dataContext,
                    Owner = _hostWindow.IsInitialized ? _hostWindow : null,
                    Resources = Application.Current.Resources,
                    WindowStartupLocation =
                        _hostWindow.IsInitialized ? WindowStartupLocation.CenterOwner : WindowStartupLocation.CenterScreen,
                    NavigationParameter = navigationParameter,
                    HostWindowRectangle = hostWindowRectangle,
                    ContentAreaHeight = _hostWindow.mainGrid.ActualHeight,
                    MaxWidth = dialogParameters.MaxWidth ?? double.PositiveInfinity,
                    MaxHeight = dialogParameters.MaxHeight ?? (_hostWindow.mainGrid.ActualHeight - 70)
                };

                // Handlers and list entry must be in place before ShowDialog, because that call
                // does not return until the window has closed and window_Closed has already
                // removed it.
                dialog.Closing += window_Closing;
                dialog.Closed += window_Closed;
                _windows.Add(dialog);

                if (dataContext is INavigable navigable)
                {
                    // Navigation is started but not awaited, so ShowDialog is not held up by it.
                    // Its asynchronous part can keep running while the dialog is open, and
                    // exceptions go through HandleExceptionsAsync.
                    _ = TaskUtilities.FireAndForgetQuietAsync(
                        ErrorHandlerUtils.HandleExceptionsAsync(async () =>
                        {
                            navigable.OnNavigatedTo(navigationParameter);
                            await navigable.OnNavigatedToAsync(navigationParameter);
                        }, null),
                        null);
                }

                // The shade stays visible until the dialog list empties, in window_Closed, or
                // until CloseDialogs closes every remaining dialog.
                _hostWindow.Shade.Visibility = Visibility.Visible;

                return dialog.ShowDialog();
            }, System.Windows.Threading.DispatcherPriority.ApplicationIdle);

            // Disposal happens only after the dialog has closed. A failing Dispose is logged, and
            // the dialog result is still returned.
            if (dataContext is IDisposable disposable)
            {
                try
                {
                    disposable.Dispose();
                }
                catch (Exception ex)
                {
                    await App.Current.Logger.LogErrorAsync("Failed to dispose the viewmodel of dialog after close", ex);
                }
            }

            return dialogResult;
        }

        public async System.Threading.Tasks.Task<bool?> ShowDialogAsync<TViewModel>(object navigationParameter = null)
            where TViewModel : ViewModelBase
        {
            // Passing null parameters lets the core overload create a default DialogParameters.
            return await ShowDialogAsync<TViewModel>(null, navigationParameter);
        }

        public async System.Threading.Tasks.Task<bool?> ShowDialogAsync<TViewModel>(DialogParameters dialogParameters,
            object navigationParameter = null)
            where TViewModel : ViewModelBase
        {
            // GetNewInstance gives each dialog its own view model, so the Dispose after closing
            // does not touch an instance shared with other code.
            var vm = GalaSoft.MvvmLight.Ioc.SimpleIoc.Default.GetNewInstance<TViewModel>();
            return await ShowDialogAsync(vm, dialogParameters, navigationParameter);
        }

        public async System.Threading.Tasks.Task<bool?> ShowMessageAsync(string title, string message = null,
            string okText = null, string cancelText = null, ErrorCode errorCode = 0, bool showSupportLine = false,
            bool showThirdLineSupport = false, string warningText = null, string linkButtonText = null,
            MessageBoxIconTypes iconType = MessageBoxIconTypes.None, int? countDownFrom = null, int? offsetTop = null)
        {
            // Hyphens in the title become minus signs. Cancel is shown only when cancelText is
            // given, and the width is capped at 550.
            var parameters = new DialogParameters
            {
                DialogTitle = title?.Replace('-', '−'),
                IsCancelVisible = cancelText != null,
                CancelText = cancelText,
                IsOkVisible = true,
                Message = message,
                ErrorCode = errorCode,
                ShowSupportLine = showSupportLine,
                ThirdLineIsShowSupport = showThirdLineSupport,
                IconType = iconType,
                MaxWidth = 550,
                WarningText = warningText,
                LinkButtonText = linkButtonText,
                CountdownFrom = countDownFrom,
            };

            // When okText is null, the OK caption keeps whatever default DialogParameters has.
            if (okText != null)
            {
                parameters.OkText = okText;
            }

            // With no message there is no content view model, so the dialog shows only what the
            // parameters describe.
            var vm = message == null ? null : new DialogContentViewModel(message);
            return await ShowDialogAsync(vm, parameters);
        }

        public async System.Threading.Tasks.Task<bool?> ShowMessageAsync(DialogParameters dialogParameters)
        {
            // Same content rule as the other overload, but every other setting comes straight from
            // the caller's parameters.
            var vm = dialogParameters.Message == null ? null : new DialogContentViewModel(dialogParameters.Message);
            return await ShowDialogAsync(vm, dialogParameters);
        }

        public async System.Threading.Tasks.Task ShowErrorAsync(ErrorModel error)
        {
            var vm = new ErrorDialogViewModel
            {
                Error = error
            };

            var parameters = new DialogParameters
            {
                DialogTitle = error.Title,
                IsOkVisible = true,
                OkText = Resources.MessageBox_OK,
                IconType = MessageBoxIconTypes.Error
            };

            // The result is discarded; the dialog only informs the user.
            await ShowDialogAsync(vm, parameters);
        }

        public async System.Threading.Tasks.Task<Tuple<bool, DialogParameters>> ShowPremiumFeatureAsync(SubscriptionType plan,
            PremiumTopicType topic, bool canGoBackToLogs)
        {
            var vm = new PremiumFeatureViewModel(plan, topic);

            var parameters = new DialogParameters
            {
                DialogTitle = vm.Title,
                OkText = Resources.MessageBox_Upgrade,
                CancelText = canGoBackToLogs ? Resources.PremiumFeature_BackToLogs : null,
                IsOkVisible = true,
                IsCancelVisible = canGoBackToLogs
            };

            bool? result = await ShowDialogAsync(vm, parameters);

            // A null result, as when the app is exiting, counts as false. The same parameters
            // instance is handed back with the result.
            return new Tuple<bool, DialogParameters>(result.GetValueOrDefault(), parameters);
        }

        /// <summary>
        /// Setting DialogResult on a window shown with ShowDialog closes it, so Close is called
        /// only when no result is given. The work is marshalled to the GUI thread.
        /// </summary>
        private static void CloseWindow(Window window, bool? dialogResult = null)
        {
            if (window == null)
            {
                return;
            }

            DispatcherExtensions.RunOnGui(() =>
            {
                //NOTE: if the dialog's DialogResult is already set (in not modal dialogs), then don't set it to null, because Close() will do that on its own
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

        public void CloseLastDialog(bool? dialogResult = null)
        {
            if (_windows.Count == 0)
            {
                return;
            }

            // Acts only on the newest dialog, whatever its view model.
            CloseWindow(_windows.Last(), dialogResult);
        }

        public void CloseLastDialog<TViewModel>(bool? dialogResult = null, uint? vmId = null)
            where TViewModel : ViewModelBase
        {
            if (_windows.Count == 0)
            {
                return;
            }

            // Matches with "is", so derived view model types count. When vmId is given, the view
            // model's VmId must also equal it.
            bool TargetDialog(Window window)
            {
                if (!(window.DataContext is TViewModel viewModel))
                {
                    return false;
                }

                return vmId == null || viewModel.VmId == vmId;
            }

            // LastOrDefault picks the newest match. If nothing matches it yields null, and
            // CloseWindow then does nothing.
            CloseWindow(_windows.LastOrDefault(TargetDialog), dialogResult);
        }


        private void CloseDialogs(List<Window> windowsToClose, bool? dialogResult = null)
        {
            // True only when every tracked dialog is being closed: with 3 open and 3 to close the
            // shade is hidden, with 2 to close it stays.
            bool wasLastModal = _windows.Count == windowsToClose.Count;

            // Iterates a copy because CloseAllDialogs passes _windows itself, and the Remove below
            // would otherwise change the list being enumerated.
            foreach (var dialog in windowsToClose.ToList())
            {
                // Unhooking first means window_Closing cannot cancel these closes through
                // AllowGoBack, and window_Closed does not run; removal and the shade are handled
                // here instead.
                dialog.Closing -= window_Closing;
                dialog.Closed -= window_Closed;
                if (dialogResult != null)
                {
                    try
                    {
                        dialog.DialogResult = dialogResult;
                    }
                    catch
                    {
                        //DialogResult can be set only on modal dialogs, just ignore this exception
                    }
                }

                dialog.Close();
                _windows.Remove(dialog);
            }

            if (wasLastModal)
            {
                _hostWindow.Shade.Visibility = Visibility.Collapsed;
            }
        }

        public void CloseAllDialogs(bool? dialogResult = null)
        {
            // Hands over the live list, which is why CloseDialogs enumerates a copy.
            DispatcherExtensions.RunOnGui(() => { CloseDialogs(_windows, dialogResult); });
        }

        public void CloseAllDialogs(Type viewModelType, bool? dialogResult = null)
        {
            DispatcherExtensions.RunOnGui(() =>
            {
                // Compares exact runtime types, so unlike the generic overloads, subclasses of
                // viewModelType are not matched.
                var dialogsToClose = _windows
                    .Where(window => window.DataContext != null && window.DataContext.GetType() == viewModelType)
                    .ToList();

                if (dialogsToClose.IsEmpty())
                {
                    return;
                }

                CloseDialogs(dialogsToClose, dialogResult);
            });
        }

        public void CloseAllDialogs<TViewModel>(Func<TViewModel, bool> predicate, bool? dialogResult = null)
            where TViewModel : ViewModelBase
        {
            // The filter and predicate run on the caller's thread; only the closing is dispatched
            // to the GUI thread.
            var windowsToClose = _windows.Where(window =>
            {
                if (window.DataContext == null)
                {
                    return false;
                }

                if (!(window.DataContext is TViewModel vm))
                {
                    return false;
                }

                return predicate(vm);
            }).ToList();

            if (windowsToClose.IsEmpty())
            {
                return;
            }

            DispatcherExtensions.RunOnGui(() => { CloseDialogs(windowsToClose, dialogResult); });
        }

        /// <summary>
        /// Only a DialogWindow carries CanClose, so any other Window type at the top is left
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

                var window = _windows.Last();

                if (window is DialogWindow dw)
                {
                    dw.CanClose = canClose;
                }
            });
        }

        public void HideCloseButtonOnLastDialog()
        {
            // The list is read on the caller's thread; only the property change is dispatched.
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
            // Mirrors HideCloseButtonOnLastDialog: only the newest dialog is affected, and only
            // when it is a DialogWindow.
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

            // Exact type match; a subclass of viewModelType returns false.
            return viewModelType == window.DataContext.GetType();
        }

        /// <summary>
        /// Screen rectangle of the window in WPF units, passed to the dialog as
        /// HostWindowRectangle.
        /// </summary>
        private Rect GetWindowRectangle(Window window)
        {
            if (window.WindowState != WindowState.Maximized)
            {
                return new Rect(window.Left, window.Top, window.ActualWidth, window.ActualHeight);
            }

            // For a maximized window, the rectangle is the working area of the window's screen,
            // converted into WPF units. SystemParameters.WorkArea is used when no screen is found.
            var converter = ScreenBoundsConverter.Create(window);
            var currentScreen = window.GetScreenForWindow();
            var wpfRect = currentScreen != null
                ? converter.ConvertBounds(currentScreen.WorkingArea)
                : SystemParameters.WorkArea;

            return new Rect(wpfRect.Left, wpfRect.Top, wpfRect.Width, wpfRect.Height);
        }

        /// <summary>
        /// Only a true result is checked: with DialogResult true and AllowGoBack false the close is
        /// cancelled. False or null results always close.
        /// </summary>
        private void window_Closing(object sender, CancelEventArgs e)
        {
            if (!(sender is Window window) || window.DataContext == null)
            {
                return;
            }

            var navigable = window.DataContext as INavigable;
            if (window.DialogResult != null)
            {
                if (window.DialogResult.Value && navigable != null && !navigable.AllowGoBack())
                {
                    e.Cancel = true;
                }
            }
        }

        private void window_Closed(object sender, EventArgs e)
        {
            // The sender is the window that closed, which need not be the newest one.
            var window = (Window)sender;
            window.Closing -= window_Closing;
            window.Closed -= window_Closed;
            // Removing from the list is what makes later "last dialog" calls act on the next
            // dialog down.
            _windows.Remove(window);

            // The shade stays while a lower dialog is still open and is hidden only after the last
            // one closes.
            if (_windows.Count == 0)
            {
                _hostWindow.Shade.Visibility = Visibility.Collapsed;
            }
        }

        public T GetDialogViewModel<T>() where T : ViewModelBase
        {
            // Walks the snapshot from newest to oldest, so with two dialogs of type T the newer
            // one's view model is returned, and null if none matches.
            var array = _windows.ToArray();
            for (var i = _windows.Count; i > 0; i--)
            {
                var vm = array[i - 1].DataContext as T;
                if (vm != null)
                {
                    return vm;
                }
            }

            return null;
        }

        public Window GetDialog()
        {
            // Returns the oldest, bottom-most dialog, or null when none are open.
            return _windows.FirstOrDefault();
        }
    }
}
