/*
 * Drives a modal notification dialog. Navigation hands it a framework model and a dialog state,
 * from which it fills the caption, message, attachment and up to three buttons, and then it logs
 * that the dialog was shown. Button clicks and the dismiss on close both go through the single
 * Action command, which either logs the interaction or forwards it to the framework model. A
 * sign-out button instead closes this dialog and opens the sign-out dialog, passing LogoutAsync as
 * the callback. The isLoggingOut and SkipDismissOnClosed flags decide whether closing is logged as
 * a dismiss.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Ioc;
using WinGuiV5.Model;
using WinGuiV5.Model.Commands;
using WinGuiV5.Services;
using WinGuiV5.ThirdParty;
using WinGuiV5.Utilities;
using WinGuiV5.Windows;
using Zenlavo.AsyncApi.Messages;

namespace WinGuiV5.ViewModel.NotificationFramework
{
    public class NotificationDialogViewModel : NotificationItemViewModelBase
    {
        private readonly ICoreService _coreService;
        private readonly IUserSpecificObjectsService _userSpecificObjectsService;
        private readonly IDialogService _dialogService;
        private readonly ILoginService _loginService;
        private bool isSignOutMode;
        private string attachment;
        private Action<ModalDialogResult> closeDialog;
        /// <summary>
        /// Set on each navigation. Its notification id, version and state tag every logged event,
        /// and it runs the actions of buttons other than sign-out.
        /// </summary>
        private INotificationFrameworkModel frameworkModel;
        private bool skipDismissOnClosed;

        /// <summary>
        /// Closing is allowed only when the base class reports the dialog as dismissable with the X
        /// button. The same flag decides in OnNavigatedToAsync whether the host's close button is
        /// hidden.
        /// </summary>
        public override bool CanClose()
        {
            return IsDismissableWithXButton;
        }

        public bool IsSignOutMode
        {
            get => isSignOutMode;
            set
            {
                if (isSignOutMode == value)
                {
                    return;
                }
                isSignOutMode = value;
                // WindowWidth is derived from this flag, so bindings to it are notified as well.
                NotifyPropertyChanged(() => WindowWidth);
                NotifyPropertyChanged();
            }
        }

        public int WindowWidth => IsSignOutMode ? 442 : 750;

        public string Attachment
        {
            get => attachment;
            set
            {
                if (string.Equals(attachment, value, StringComparison.Ordinal))
                {
                    return;
                }

                attachment = value;
                // HasAttachment is derived from this value; for example, setting null or "" makes
                // it false.
                NotifyPropertyChanged(() => HasAttachment);
                NotifyPropertyChanged();
            }
        }

        public bool HasAttachment => !string.IsNullOrEmpty(Attachment);

        public bool HasAnimation => false;
        public string AnimationPath => string.Empty;

        public Action<ModalDialogResult> CloseDialog
        {
            get => closeDialog;
            set
            {
                if (Equals(closeDialog, value))
                {
                    return;
                }
                closeDialog = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// The null-lifted comparison gives true for a 400-character message, false for 401
        /// characters, and false when Message is null.
        /// </summary>
        public bool IsCenterAligned => Message?.Length <= 400;

        [Obsolete("For designer")]
        public NotificationDialogViewModel()
        {
            Button1 = new NotificationFrameworkButtonViewModel();
            Button2 = new NotificationFrameworkButtonViewModel();

            // Sample content for design time: not dismissable, with a warning icon and no
            // framework view model.
            Initialize(false, "A very long text that should be broken into 2 lines - a new feature added to Zenlavo: funny notes and other stuff to show to ANYONE. Yes, literally ANYONE. No Zenlavo registration required.", "Aprosag", ActiveNotificationState.Types.Icon.Warning);
        }

        private INotificationFrameworkModel FrameworkModel
        {
            get => frameworkModel;
            set
            {
                if (Equals(frameworkModel, value))
                {
                    return;
                }
                frameworkModel = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// When true, closing the dialog skips the Abandon event that OnNavigatedFromAsync would
        /// otherwise log through Action.
        /// </summary>
        public bool SkipDismissOnClosed
        {
            get => skipDismissOnClosed;
            set
            {
                if (skipDismissOnClosed == value)
                {
                    return;
                }
                skipDismissOnClosed = value;
                NotifyPropertyChanged();
            }
        }

        [PreferredConstructor]
        public NotificationDialogViewModel(ICoreService coreService, IUserSpecificObjectsService userSpecificObjectsService, IDialogService dialogService, ILoginService loginService)
        {
            _coreService = coreService;
            _userSpecificObjectsService = userSpecificObjectsService;
            _dialogService = dialogService;
            _loginService = loginService;
            // Each formatting rule is keyed by a predicate over WPF text elements. List items get
            // a top margin of 10 and lists get a marker offset of 10, and HtmlExtraFormatter
            // receives the rules.
            Dictionary<Func<System.Windows.Documents.TextElement, bool>, HtmlFormatInfo> formatRules = new Dictionary<Func<System.Windows.Documents.TextElement, bool>, HtmlFormatInfo>
            {
                {
                    x => x is System.Windows.Documents.ListItem,
                    new HtmlFormatInfo
                    {
                        Margin = new System.Windows.Thickness(0, 10, 0, 0)
                    }
                },
                {
                    x => x is System.Windows.Documents.List,
                    new HtmlFormatInfo
                    {
                        MarkerOffset = 10
                    }
                }
            };
            Formatter = new HtmlExtraFormatter(formatRules);
        }

        public override async Task OnNavigatedToAsync(object parameter)
        {
            if (parameter is not NotificationDialogModelInputParameters inputParameter)
            {
                throw new ArgumentException("NotificationFrameworkModel input parameter has an invalid type", nameof(parameter));
            }

            // This is stored before the null-state check, so a parameter without dialog state
            // still sets the framework model. In that case the buttons, the Action command and the
            // shown-event log are skipped.
            FrameworkModel = inputParameter.FrameworkModel;

            ActiveNotificationState.Types.Dialog dialogState = inputParameter.Dialog;
            if (dialogState == null)
            {
                return;
            }

            Initialize(dialogState.Dismissable, dialogState.Caption, dialogState.Message, dialogState.Icon, inputParameter.FrameworkViewModel);

            Attachment = dialogState.Attachment;

            // Only visible buttons replace the defaults, because the button constructor throws for
            // a hidden one. A dismissable dialog reports its buttons as Dismiss elements, and any
            // other dialog reports them as Dialog elements.
            if (dialogState.Button1?.IsVisible == true)
            {
                Button1 = new NotificationFrameworkButtonViewModel(dialogState.Button1, dialogState.Dismissable ? NotificationEvent.Types.UiElementType.Dismiss : NotificationEvent.Types.UiElementType.Dialog, NotificationEvent.Types.Interaction.Button1);
            }

            if (dialogState.Button2?.IsVisible == true)
            {
                Button2 = new NotificationFrameworkButtonViewModel(dialogState.Button2, dialogState.Dismissable ? NotificationEvent.Types.UiElementType.Dismiss : NotificationEvent.Types.UiElementType.Dialog, NotificationEvent.Types.Interaction.Button2);
            }

            if (dialogState.Button3?.IsVisible == true)
            {
                Button3 = new NotificationFrameworkButtonViewModel(dialogState.Button3, dialogState.Dismissable ? NotificationEvent.Types.UiElementType.Dismiss : NotificationEvent.Types.UiElementType.Dialog, NotificationEvent.Types.Interaction.Button3);
            }

            // The argument is either a button view model from a click or the string "Dismiss" from
            // closing; any other argument does nothing.
            Action = new AsyncDelegateCommand(async (arg) =>
            {
                if (arg is not NotificationFrameworkButtonViewModel act)
                {
                    // A close without a button click is logged as an Abandon interaction.
                    if (arg is string str && str == "Dismiss")
                    {
                        await _coreService.Core.LogNotificationEventAsync(FrameworkModel.NotificationId, FrameworkModel.NotificationVersion, FrameworkModel.NotificationState, IsDismissable ? NotificationEvent.Types.UiElementType.Dismiss : NotificationEvent.Types.UiElementType.Dialog, NotificationEvent.Types.Interaction.Abandon);
                    }

                    return;
                }

                // Sign-out buttons skip the framework model's action and start the sign-out flow
                // here instead.
                if (act.Type == ActiveNotificationState.Types.ButtonType.Signout)
                {
                    HandleSignOut();
                }
                else
                {
                    await FrameworkModel.ActionAsync(act, false);

                    if (IsDismissable && act.Type == ActiveNotificationState.Types.ButtonType.Link ) // Check the 'original' isDismissable because we hide the X button for the last dialog and this dialog is the only one
                    {
                        if (FrameworkModel is NotificationFrameworkModel nfm)
                        {
                            nfm.CloseDialogWithoutDismiss();
                        }
                    }
                }
            });

            // A dialog that cannot be closed with the X button also loses the dialog host's close
            // button, in line with CanClose.
            if (!IsDismissableWithXButton)
            {
                _dialogService.HideCloseButtonOnLastDialog();
            }

            // Logged after the buttons and the command are ready, once for each navigation that
            // carries dialog state.
            await _coreService.Core.LogNotificationEventAsync(FrameworkModel.NotificationId, FrameworkModel.NotificationVersion, FrameworkModel.NotificationState, IsDismissable ? NotificationEvent.Types.UiElementType.Dismiss : NotificationEvent.Types.UiElementType.Dialog, NotificationEvent.Types.Interaction.ShowDialog);
        }

        public override async Task OnNavigatedFromAsync(object parameter)
        {
            // HandleSignOut sets this flag, so the close done for sign-out is not logged as a
            // dismiss. Resetting it here makes the flag apply to one close only.
            if (isLoggingOut)
            {
                isLoggingOut = false;
                return;
            }

            if (SkipDismissOnClosed)
            {
                return;
            }

            // Goes through the command's "Dismiss" branch, which logs an Abandon interaction.
            Action.Execute("Dismiss");
        }

        private bool isLoggingOut = false;
        private void HandleSignOut()
        {
            // This must be set before CloseLastDialog, so that OnNavigatedFromAsync returns
            // without logging a dismiss if it runs for this close.
            isLoggingOut = true;
            IEnumerable<string> tresorPaths = null;

            CommonUtils.Backoff(() =>
            {
                var tresors = _userSpecificObjectsService.UserSpecificObjects.Tresors.ToArray();
                // The query is deferred over the array snapshot. The sync and Directory.Exists
                // filters run only when ToList is called below, after this dialog has been closed.
                tresorPaths = tresors.Where(x => x.Value != null && x.Value.SyncIsOn()).Select(x => x.Value.SyncPathNonUnc()).Where(System.IO.Directory.Exists);
            }, 5, 50);


            _dialogService.CloseLastDialog(false);

            // The sign-out dialog receives the email and the existing synced tresor folders.
            // LogoutAsync is passed as its callback, so the logout is still logged against this
            // notification.
            SignOutViewModelNavigationParameter parameters = new SignOutViewModelNavigationParameter()
            {
                Email = _userSpecificObjectsService.UserSpecificObjects.Email,
                SyncedTresorPathList = tresorPaths.ToList(),
                MetricsSource = MetricsSource.NotificationFrameWork,
                LogoutAction = LogoutAsync
            };
            _dialogService.ShowDialogAsync<SignOutViewModel>(parameters);
        }

        /// <summary>
        /// Runs when the sign-out dialog confirms. The unlink metric is logged before any step that
        /// can fail. If the logout response reports an error, the login window is skipped and the
        /// dialog still closes, but the success toast is not shown. Exceptions are only logged, and
        /// no toast is shown.
        /// </summary>
        private async Task LogoutAsync(Logout.Types.Mode mode, string modeStr, string toast, MetricsSource metricsSource = MetricsSource.NotificationFrameWork)
        {
            // The "type" key carries the mode text given by the caller, and the "source" key
            // carries the calling area, which defaults to the notification framework.
            Dictionary<string, string> metrics = new Dictionary<string, string> { { "type", modeStr }, { "source", metricsSource.SourceToString()} };
            UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_v3_Unlink, metrics, true);
            try
            {
                // The interaction is reported as whichever button slot holds the sign-out button.
                // GetLogoutButton throws if no slot does, and the catch below logs that as an
                // error.
                await _coreService.Core.LogNotificationEventAsync(FrameworkModel.NotificationId, FrameworkModel.NotificationVersion, FrameworkModel.NotificationState, IsDismissable ? NotificationEvent.Types.UiElementType.Dismiss : NotificationEvent.Types.UiElementType.Dialog, GetLogoutButton());

                Logout.Types.LogoutResponse logoutResponse = await _coreService.Core.LogoutAsync(mode);

                if (!logoutResponse.Error.IsError())
                {
                    await _loginService.GoToLoginWindowAsync(false, mode);
                }

                _dialogService.CloseLastDialog(false);
                if (!logoutResponse.Error.IsError())
                {
                    ToastManager.Instance.ShowToastNotification(toast, MessageBoxIconTypes.Success);
                }
            }
            catch (Exception exception)
            {
                await App.Current.Logger.LogErrorAsync("Error while logging out", exception);
            }
        }

        /// <summary>
        /// Checks Button1, Button2 and Button3 in that order and returns the first sign-out slot.
        /// For example, a link in Button1 and a sign-out button in Button2 gives Button2.
        /// </summary>
        private NotificationEvent.Types.Interaction GetLogoutButton()
        {
            if (Button1.Type == ActiveNotificationState.Types.ButtonType.Signout)
            {
                return NotificationEvent.Types.Interaction.Button1;
            }
            else if (Button2.Type == ActiveNotificationState.Types.ButtonType.Signout)
            {
                return NotificationEvent.Types.Interaction.Button2;
            }
            else if (Button3.Type == ActiveNotificationState.Types.ButtonType.Signout)
            {
                return NotificationEvent.Types.Interaction.Button3;
            }

            throw new InvalidOperationException("This is not a logoutable dialog!");
        }
    }
}
