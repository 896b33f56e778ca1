/*
 * Turns one active notification state into a ribbon and a dialog and reports user interactions
 * with them back to the core. The constructor captures the notification id, version and state,
 * builds the view model and routes its Action command: button view models go to ActionAsync as
 * ribbon actions, and the string "Dismiss" logs a ribbon close. InitializeAsync must run after
 * construction; it creates the ribbon first and then shows the dialog. A LogoutCanceledMessage
 * subscription reopens a non-dismissable dialog, and Dispose drops that subscription and closes
 * the dialog without counting it as a dismiss.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Threading;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Messaging;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Model.Commands;
using WinGuiV5.MessengerMessages;
using WinGuiV5.Services;
using WinGuiV5.Utilities;
using WinGuiV5.ViewModel.NotificationFramework;

namespace WinGuiV5.Model
{
    public class NotificationFrameworkModel : ZenlavoModelBase, IDisposable, INotificationFrameworkModel
    {
        private readonly IDialogService _dialogService;
        public NotificationFrameworkViewModel NotificationVm { get; set; }

        private NotificationRibbonModel NotificationRibbon { get; set; }

        public string NotificationId { get; private set; }

        public ulong NotificationVersion { get; private set; }
        private ActiveNotificationState TheNotification { get; }
        public ActiveNotificationState.Types.State NotificationState { get; }
        public bool IsDialogOpen => TheNotification.IsDialogDefined;
        /// <summary>
        /// Set from the constructor argument; when true, ShowDialogAsync pauses before it opens the
        /// dialog.
        /// </summary>
        private bool WasPreviousDialogOpen { get; }

        /// <summary>
        /// Resolves the dialog service from the IoC container, so that service must be registered
        /// before a model is built.
        /// </summary>
        public NotificationFrameworkModel(ActiveNotificationState proto, bool wasDialogOpen = false)
        {
            _dialogService = SimpleIoc.Default.GetInstance<IDialogService>();
            TheNotification = proto;
            NotificationId = proto.NotificationId;
            NotificationVersion = proto.Version;
            NotificationState = proto.State;
            NotificationVm = new NotificationFrameworkViewModel(proto);
            // Any argument other than a button view model or the exact string "Dismiss" is
            // ignored.
            NotificationVm.Action = new AsyncDelegateCommand(async arg =>
            {
                switch (arg)
                {
                    case NotificationFrameworkButtonViewModel vm:
                        await ActionAsync(vm, true);
                        break;
                    case "Dismiss":
                        await TheCore.LogNotificationEventAsync(NotificationId, NotificationVersion, TheNotification.State, NotificationEvent.Types.UiElementType.RibbonCloseButton, NotificationEvent.Types.Interaction.Dismiss);
                        break;
                }
            });
            WasPreviousDialogOpen = wasDialogOpen;
            // Stays registered until Dispose, because a canceled logout may need to put a modal
            // dialog back.
            Messenger.Default.Register<LogoutCanceledMessage>(this, _ => ShowDialogIfModalAfterLogoutCanceled());
        }

        /// <summary>
        /// Neither step runs in the constructor, so callers must await this once; the ribbon is set
        /// up before the dialog is shown.
        /// </summary>
        public async Task InitializeAsync()
        {
            await SetupRibbonIfNeededAsync(TheNotification);
            await ShowDialogIfNeededAsync(TheNotification, WasPreviousDialogOpen);
        }

        /// <summary>
        /// fromRibbon gates the Logout and ShowDetails paths. Events are logged with the
        /// NotificationId, NotificationVersion and NotificationState captured at construction, and
        /// exceptions end in the error log instead of propagating.
        /// </summary>
        public async Task ActionAsync(NotificationFrameworkButtonViewModel button, bool fromRibbon)
        {
            try
            {
                switch (button.Type)
                {
                    case ActiveNotificationState.Types.ButtonType.GotoLink:
                        // Opens the link, then leaves the switch so the click is logged in the
                        // same way as Close and Acknowledge.
                        CommonUtils.NavigateToWebsite(button.LinkTarget, UTMsource.Notification);
                        break;
                    case ActiveNotificationState.Types.ButtonType.Logout:
                        // Logout is acted on only from the ribbon; from anywhere else it returns
                        // with nothing logged.
                        if (!fromRibbon)
                        {
                            return;
                        }

                        // The callback gets a mode that is passed both to the core logout and to
                        // the login window. It logs the click itself, because the return below
                        // skips the common logging.
                        await LogoutInnerAsync(async (_, mode) =>
                        {
                            try
                            {
                                await TheCore.LogNotificationEventAsync(NotificationId, NotificationVersion, NotificationState, button.SourceType, button.Interaction);

                                // The login window opens only when the logout result carries no
                                // error.
                                if (!(await TheCore.LogoutAsync(mode)).Error.IsError())
                                {
                                    await SimpleIoc.Default.GetInstance<ILoginService>().GoToLoginWindowAsync(false, mode);
                                }
                            }
                            catch (Exception e)
                            {
                                await App.Current.Logger.LogErrorAsync($"Error while logging out from notification system.", e);
                            }
                        });
                        return;
                    case ActiveNotificationState.Types.ButtonType.ShowDetails:
                        // From the ribbon with a dialog defined, the core is asked again for the
                        // active notification state; if that request throws, the method returns
                        // and the click is not logged.
                        if (fromRibbon && TheNotification.IsDialogDefined)
                        {
                            try
                            {
                                await TheCore.GetActiveNotificationStateAsync();
                            }
                            catch (Exception e)
                            {
                                await App.Current.Logger.LogErrorAsync($"Cannot get active notification when clicking details on active notification.", e);
                                return;
                            }
                        }

                        break;
                    case ActiveNotificationState.Types.ButtonType.Close:
                    case ActiveNotificationState.Types.ButtonType.Acknowledge:
                        break;
                    // Any other button type returns without logging.
                    default:
                        return;
                }

                // log only after getting the active notification is called
                try
                {
                    await TheCore.LogNotificationEventAsync(NotificationId, NotificationVersion, NotificationState, button.SourceType, button.Interaction);
                }
                catch (Exception e)
                {
                    await App.Current.Logger.LogErrorAsync($"Failed to log action in notification system when {button.Interaction} used on {button.Type} and state is {button.SourceType} - {NotificationState}", e);
                }
            }
            catch (Exception ex)
            {
                await App.Current.Logger.LogErrorAsync($"Failed to process action in notification system when {button.Interaction} used on {button.Type} and state is {button.SourceType} - {NotificationState}", ex);
            }
        }

        #region helpers
        /// <summary>
        /// Only a notification with a bar gets a ribbon. The ribbon logs its own Show event during
        /// InitializeAsync, before its view model is attached. On failure the error is logged and
        /// the Ribbon property stays unset.
        /// </summary>
        private async Task SetupRibbonIfNeededAsync(ActiveNotificationState proto)
        {
            try
            {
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

        private void ShowDialogIfModalAfterLogoutCanceled()
        {
            // Only a dialog that cannot be dismissed is reopened; the show is fire-and-forget
            // because this message handler is synchronous.
            if (TheNotification.IsDialogDefined && !(TheNotification.Dialog.Dismissable))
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
        /// The work runs on the GUI thread at ApplicationIdle priority.
        /// </summary>
        private async Task ShowDialogAsync(ActiveNotificationState.Types.Dialog dialog, bool wasDialogOpen)
        {
            await RunTaskOnGuiAsync(async () =>
            {
                try
                {
                    // A notification dialog that is already open is closed first and counts as a
                    // previous dialog, which forces the pause below.
                    if (_dialogService.IsLastDialogHavingViewModelType(typeof(NotificationDialogViewModel)))
                    {
                        wasDialogOpen = true;
                        _dialogService.CloseLastDialog(false);
                    }

                    if (wasDialogOpen)
                    {
                        // Leaves a 150 ms gap between closing one dialog and opening the next; it
                        // is skipped when no dialog was open.
                        await Task.Delay(150);
                    }

                    var dialogInput = new NotificationDialogModelInputParameters
                    {
                        FrameworkModel = this,
                        FrameworkViewModel = NotificationVm,
                        Dialog = dialog
                    };

                    // Not awaited, so this GUI work completes without waiting for the dialog to
                    // close.
                    TaskUtilities.FireAndForgetQuietAsync(_dialogService.ShowDialogAsync<NotificationDialogViewModel>(dialogInput));
                }
                catch (Exception e)
                {
                    await App.Current.Logger.LogErrorAsync($"A really unexpected exception when opening notification system dialog.", e);
                }
            }, DispatcherPriority.ApplicationIdle);
        }

        public void CloseDialogWithoutDismiss()
        {
            // The flag tells the dialog view model not to treat this close as a user dismiss; when
            // no such view model exists, the last dialog is still closed.
            var vm = _dialogService.GetDialogViewModel<NotificationDialogViewModel>();
            if (vm != null)
            {
                vm.SkipDismissOnClosed = true;
            }

            _dialogService.CloseLastDialog(false);
        }

        public void Dispose()
        {
            // Unregistering first keeps a late LogoutCanceledMessage from reopening the dialog
            // that is being closed.
            Messenger.Default.Unregister<LogoutCanceledMessage>(this);
            CloseDialogWithoutDismiss();
        }
        #endregion
    }
}
