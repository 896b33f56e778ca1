/*
 * Turns one active-notification state from the core into UI, an optional ribbon and an optional
 * dialog that share one NotificationFrameworkViewModel. It sends button presses back to the core
 * as logged notification events, and handles website, logout and details buttons along the way.
 * Callers construct the model, await InitializeAsync, which sets up the ribbon before the dialog,
 * and later call Dispose to drop the messenger registration and close the dialog. While the model
 * is alive, a canceled logout reshows a dialog that cannot be dismissed. NotificationRibbonModel
 * holds the ribbon view model and logs the ribbon's creation using the framework's id, version and
 * state.
 */
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Threading;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.MessengerMessages;
using WinGuiV5.Model.Commands;
using WinGuiV5.Services;
using WinGuiV5.Utilities;
using WinGuiV5.ViewModel.NotificationFramework;
using static Zenlavo.AsyncApi.Messages.Logout.Types;
using static Zenlavo.AsyncApi.Messages.ActiveNotificationState.Types;
using static Zenlavo.AsyncApi.Messages.NotificationEvent.Types;

namespace WinGuiV5.Model
{
    /// <summary>
    /// Notification framework model is responsible for showing notification dialogs and ribbons (red, yellow or green), translating ribbon and dialog buttons to core requests,
    /// then after logging optionally log out
    /// </summary>
    public class NotificationFrameworkModel : ZenlavoModelBase, IDisposable, INotificationFrameworkModel
    {
        public NotificationFrameworkViewModel NotificationVm { get; set; }

        /// <summary>
        /// Resolved from the IoC container in the constructor and used to find, close and show
        /// notification dialogs.
        /// </summary>
        readonly IDialogService _dialogService;

        NotificationRibbonModel NotificationRibbon { get; set; }

        public string NotificationId { get; private set; }
        public UInt64 NotificationVersion { get; private set; }
        /// <summary>
        /// Raw state from the core, kept for the object's lifetime; the dialog and bar data and
        /// their defined flags are read from it.
        /// </summary>
        ActiveNotificationState TheNotification { get; }

        public ActiveNotificationState.Types.State NotificationState { get; }
        /// <summary>
        /// True whenever the notification defines a dialog, whether or not a dialog window is
        /// currently shown.
        /// </summary>
        public bool IsDialogOpen => TheNotification.IsDialogDefined;
        /// <summary>
        /// Passed to the first ShowDialogAsync call so the dialog gets the short delay even when no
        /// notification dialog is on top.
        /// </summary>
        bool WasPreviousDialogOpen { get; }

        public NotificationFrameworkModel(ActiveNotificationState proto, bool wasDialogOpen = false)
        {
            _dialogService = SimpleIoc.Default.GetInstance<IDialogService>();
            TheNotification = proto;

            NotificationId = proto.NotificationId.ToString();
            // The version arrives as a string, and anything that does not parse as an unsigned
            // 64-bit number becomes 0, e.g. "-1" gives 0.
            NotificationVersion = ulong.TryParse(proto.Version, out var version) ? version : 0;
            NotificationState = proto.State;
            NotificationVm = new NotificationFrameworkViewModel(proto);

            // The shared command takes either a button view model, handled as a ribbon press with
            // fromRibbon set to true, or a string equal to the Dismiss enum name, which only logs
            // an X-button event; any other argument does nothing.
            NotificationVm.Action = new AsyncDelegateCommand(async (arg) =>
            {
                if (arg is NotificationFrameworkButtonViewModel button)
                {
                    await ActionAsync(button, true);
                }
                else if (arg is string strType && (strType == ButtonType.Dismiss.ToString()))
                {
                    await TheCore.LogNotificationEventAsync(NotificationId, NotificationVersion, TheNotification.State, NotificationEvent.Types.UiElementType.Xbutton, NotificationEvent.Types.Interaction.Xbutton);
                }
            });
            WasPreviousDialogOpen = wasDialogOpen;
            // The registration is keyed on this instance, and Dispose removes it.
            Messenger.Default.Register<LogoutCanceledMessage>(this, _ => { ShowDialogIfModalAfterLogoutCanceled(); });
        }

        /// <summary>
        /// The ribbon comes first so its Created event is logged and NotificationVm.Ribbon is set
        /// before the dialog is queued; ribbon errors are caught inside, so the dialog still shows.
        /// </summary>
        public async Task InitializeAsync()
        {
            await SetupRibbonIfNeededAsync(TheNotification);
            await ShowDialogIfNeededAsync(TheNotification, WasPreviousDialogOpen);
        }

        /// <summary>
        /// Handles one button press; Website, Unused, Dismiss and Ok fall out of the switch and
        /// then log the interaction with the notification's id, version and state. Logout logs
        /// inside its own callback and returns, and unlisted types return without logging. Any
        /// exception, navigation included, ends in the outer catch and is only logged.
        /// </summary>
        public async Task ActionAsync(NotificationFrameworkButtonViewModel button, bool fromRibbon)
        {
            try
            {
                switch (button.Type)
                {
                    case Zenlavo.AsyncApi.Messages.ActiveNotificationState.Types.ButtonType.Website:
                        CommonUtils.NavigateToWebsite(button.LinkTarget, UTMsource.Notification);
                        break;
                    case Zenlavo.AsyncApi.Messages.ActiveNotificationState.Types.ButtonType.Logout:
                        // A Logout press from a caller passing fromRibbon false is ignored, and no
                        // event is logged.
                        if (!fromRibbon)
                        {
                            return;
                        }
                        // The event is logged before logging out, and the login window opens only
                        // if LogoutAsync reports no error; exceptions inside the callback are
                        // logged, not rethrown.
                        await LogoutInnerAsync(MetricsSource.NotificationFrameWork, async (ads, mode) =>
                        {
                            try
                            {
                                await TheCore.LogNotificationEventAsync(NotificationId, NotificationVersion, NotificationState, button.SourceType, button.Interaction);
                                if (!(await TheCore.LogoutAsync(mode)).Error.IsError())
                                {
                                    await SimpleIoc.Default.GetInstance<ILoginService>().GoToLoginWindowAsync(false, mode);
                                }
                            }
                            catch (Exception ex)
                            {
                                await App.Current.Logger.LogErrorAsync("Error while logging out from notification system.", ex);
                            }
                        });
                        return;
                    case Zenlavo.AsyncApi.Messages.ActiveNotificationState.Types.ButtonType.Unused:
                        //if fromRibbon && dialog is defined (so showDetails must be the button)
                        if (fromRibbon && TheNotification.IsDialogDefined)
                        {
                            try
                            {
                                //get notification version right away, because log event needs that
                                //if call succeeds active notification was not yet dismissed, thus we can log event correctly
                                var xx = await TheCore.GetActiveNotificationStateAsync();
                            }
                            catch (Exception ex)
                            {
                                await App.Current.Logger.LogErrorAsync("Cannot get active notification when clicking details on active notification.", ex);
                                // A failed state fetch ends the handler here, so no event is
                                // logged for this press.
                                return;
                            }
                        }
                        break;
                    case Zenlavo.AsyncApi.Messages.ActiveNotificationState.Types.ButtonType.Dismiss:
                    case Zenlavo.AsyncApi.Messages.ActiveNotificationState.Types.ButtonType.Ok:
                        break;
                    // Button types not listed are neither acted on nor logged.
                    default:
                        return;
                }

                // A logging failure is caught on its own so its message can name the interaction,
                // button type and states.
                try
                {
                    await TheCore.LogNotificationEventAsync(NotificationId, NotificationVersion, NotificationState, button.SourceType, button.Interaction);
                }
                catch (Exception ex)
                {
                    await App.Current.Logger.LogErrorAsync($"Failed to log action in notification system when {button.Interaction} used on {button.Type} and state is {button.SourceType} - {NotificationState}", ex);
                }
            }
            catch (Exception ex)
            {
                await App.Current.Logger.LogErrorAsync($"Failed to process action in notification system when {button.Interaction} used on {button.Type} and state is {button.SourceType} - {NotificationState}", ex);
            }
        }

        private async Task SetupRibbonIfNeededAsync(ActiveNotificationState proto)
        {
            try
            {
                // The ribbon is built only when the notification defines a bar; if its
                // InitializeAsync throws, NotificationVm.Ribbon stays unset and the error is only
                // logged.
                if (proto.IsBarDefined)
                {
                    NotificationRibbon = new NotificationRibbonModel(proto.Bar, this, NotificationVm);
                    await NotificationRibbon.InitializeAsync();
                    NotificationVm.Ribbon = NotificationRibbon.NotificationRibbonVm;
                }
            }
            catch (Exception ex)
            {
                await App.Current.Logger.LogErrorAsync("Error when opening notification system ribbon.", ex);
            }
        }

        /// <summary>
        /// Runs on LogoutCanceledMessage and reshows only a defined dialog whose Dismissable flag
        /// is false; the task is not awaited, so the synchronous messenger handler does not wait on
        /// GUI work.
        /// </summary>
        private void ShowDialogIfModalAfterLogoutCanceled()
        {
            if (TheNotification.IsDialogDefined && !TheNotification.Dialog.Dismissable)
            {
                TaskUtilities.FireAndForgetQuietAsync(ShowDialogAsync(TheNotification.Dialog, false));
            }
        }

        private async Task ShowDialogIfNeededAsync(ActiveNotificationState proto, bool wasDialogOpen = false)
        {
            if (proto.IsDialogDefined)
            {
                await ShowDialogAsync(proto.Dialog, wasDialogOpen);
            }
        }

        /// <summary>
        /// If a notification dialog is already on top, it is closed and counted as previously open.
        /// For example, a reshow after a canceled logout closes the old window, waits 150 ms and
        /// opens a new one with the same Dialog data.
        /// </summary>
        private async Task ShowDialogAsync(ActiveNotificationState.Types.Dialog dialog, bool wasDialogOpen)
        {
            // show dialog with idle priority to queue it after dispatcher closes any previously opened dialog
            await RunTaskOnGuiAsync(async () =>
            {
                try
                {
                    if (_dialogService.IsLastDialogHavingViewModelType(typeof(NotificationDialogViewModel)))
                    {
                        wasDialogOpen = true;
                        _dialogService.CloseLastDialog(false);
                    }

                    //to re-animate the dialog properly, if it was opened before closing
                    if (wasDialogOpen)
                    {
                        // The pause applies when the caller passed true or when a notification
                        // dialog was just closed above; otherwise the dialog opens at once.
                        await Task.Delay(150);
                    }

                    var npm = new NotificationDialogModelInputParameters()
                    {
                        FrameworkModel = this,
                        FrameworkViewModel = NotificationVm,
                        Dialog = dialog
                    };
                    // Not awaited, so this GUI callback does not wait on the dialog's own task.
                    _dialogService.ShowDialogAsync<NotificationDialogViewModel>(npm).FireAndForgetQuietAsync();
                }
                catch (Exception ex)
                {
                     await App.Current.Logger.LogErrorAsync("A really unexpected exception when opening notification system dialog.", ex);
                }
            }, DispatcherPriority.ApplicationIdle);
        }

        /// <summary>
        /// close open dialog (if the dialog is open) not dismissing the notification
        /// </summary>
        public void CloseDialogWithoutDismiss()
        {
            // The flag is set on whatever notification dialog view model the service returns,
            // before closing, so that dialog's close handling skips the dismiss; the close itself
            // happens only if a notification dialog is the last dialog.
            var vm = _dialogService.GetDialogViewModel<NotificationDialogViewModel>();
            if (vm != null)
            {
                vm.SkipDismissOnClosed = true;
            }
            if (_dialogService.IsLastDialogHavingViewModelType(typeof(NotificationDialogViewModel)))
            {
                _dialogService.CloseLastDialog(false);
            }
        }

        /// <summary>
        /// Unregisters first so a logout cancel during teardown cannot queue a new dialog, then
        /// closes any open notification dialog without dismissing it.
        /// </summary>
        public void Dispose()
        {
            Messenger.Default.Unregister<LogoutCanceledMessage>(this);
            CloseDialogWithoutDismiss();
        }
    }

    #region models

    /// <summary>
    /// Holds the ribbon view model for one bar and logs the ribbon's creation to the core under the
    /// owning framework's notification id, version and state.
    /// </summary>
    class NotificationRibbonModel : ZenlavoModelBase
    {
        public NotificationRibbonViewModel NotificationRibbonVm { get; }
        ActiveNotificationState.Types.Bar Bar { get; }
        INotificationFrameworkModel Framework { get; }

        public NotificationRibbonModel(ActiveNotificationState.Types.Bar bar, INotificationFrameworkModel framework,
            INotificationFrameworkViewModel frameworkVm)
        {
            NotificationRibbonVm = new NotificationRibbonViewModel(bar, frameworkVm);
            Bar = bar;
            Framework = framework;
        }

        public async Task InitializeAsync()
        {
            // The reported element type is Xbutton when the bar can be dismissed and Unused
            // otherwise; exceptions propagate to the caller.
            await TheCore.LogNotificationEventAsync(Framework.NotificationId, Framework.NotificationVersion, Framework.NotificationState, Bar.Dismissable ? UiElementType.Xbutton : UiElementType.Unused, Interaction.Created);
        }
    }


    #endregion
}
