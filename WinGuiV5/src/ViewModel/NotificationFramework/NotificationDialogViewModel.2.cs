/*
 * Backs a modal notification dialog. OnNavigatedToAsync unpacks the navigation parameters and
 * fills the caption, message, attachment and up to three buttons. It then builds the Action
 * command and logs an AppOpened event through the core service. Button presses come back through
 * Action, which logs a dismissal, starts the sign-out flow for a Logout button, or hands any other
 * button to the framework model. Sign-out closes this dialog and opens SignOutViewModel with a
 * LogoutAsync callback that logs the press, logs out and moves to the login window. The
 * _isLoggingOut and SkipDismissOnClosed flags decide whether leaving the dialog also runs the
 * Dismiss path.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Documents;
using GalaSoft.MvvmLight.Ioc;
using Zenlavo.AsyncApi.Messages;
using WinGuiV5.Model;
using WinGuiV5.Model.Commands;
using WinGuiV5.Services;
using WinGuiV5.ThirdParty;
using WinGuiV5.Utilities;
using WinGuiV5.Windows;

namespace WinGuiV5.ViewModel.NotificationFramework
{
    public class NotificationDialogViewModel : NotificationItemViewModelBase
    {
        private readonly ICoreService _coreService;
        private readonly IUserSpecificObjectsService _userSpecificObjectsService;
        private readonly IDialogService _dialogService;
        private readonly ILoginService _loginService;

        /// <summary>
        /// Set by HandleSignOut. The next OnNavigatedFromAsync clears it and skips the Dismiss
        /// path, so leaving the dialog to sign out is not logged as a dismissal.
        /// </summary>
        private bool _isLoggingOut;

        /// <summary>
        /// The window may be closed only when the notification allows the X button. The same flag
        /// decides in OnNavigatedToAsync whether the close button is hidden.
        /// </summary>
        public override bool CanClose() => IsDismissableWithXButton;

        private bool _isSignOutMode;

        public bool IsSignOutMode
        {
            get => _isSignOutMode;
            set
            {
                if (_isSignOutMode == value)
                {
                    return;
                }

                _isSignOutMode = value;
                // WindowWidth is computed from this flag, so its change is announced too: sign-out
                // mode gives 442, otherwise 750.
                NotifyPropertyChanged(() => WindowWidth);
                NotifyPropertyChanged(() => IsSignOutMode);
            }
        }

        public int WindowWidth => IsSignOutMode ? 442 : 750;

        private string _attachment;

        public string Attachment
        {
            get => _attachment;
            set
            {
                if (string.Equals(_attachment, value, StringComparison.Ordinal))
                {
                    return;
                }
                _attachment = value;
                // HasAttachment is derived from Attachment and has no setter of its own, so it is
                // raised here. Both null and empty give false.
                NotifyPropertyChanged(() => HasAttachment);
                NotifyPropertyChanged(() => Attachment);
            }
        }

        public bool HasAttachment => !string.IsNullOrEmpty(Attachment);

        public bool HasAnimation => false;

        public string AnimationPath => String.Empty;

        private Action<ModalDialogResult> _closeDialog;

        public Action<ModalDialogResult> CloseDialog
        {
            get => _closeDialog;
            set
            {
                if (Equals(_closeDialog, value))
                {
                    return;
                }
                _closeDialog = value;
                NotifyPropertyChanged(() => CloseDialog);
            }
        }

        /// <summary>
        /// This is a lifted comparison: a null Message gives false, a 400-character message gives
        /// true and a 401-character one gives false.
        /// </summary>
        public bool IsCenterAligned => Message?.Length <= 400;

        [System.Obsolete("For designer")]
        public NotificationDialogViewModel()
        {
            // Gives the designer two empty buttons and initializes the dialog as non-dismissable,
            // with the LogoMedium icon and no framework view model.
            this.Button1 = new NotificationFrameworkButtonViewModel();
            this.Button2 = new NotificationFrameworkButtonViewModel();
            Initialize(false, "A very long text that should be broken into 2 lines - a new feature added to Zenlavo: funny notes and other stuff to show to ANYONE. Yes, literally ANYONE. No Zenlavo registration required.", "Aprosag", ActiveNotificationState.Types.Icon.LogoMedium, null);
        }

        private INotificationFrameworkModel _frameworkModel;

        /// <summary>
        /// Supplies the notification id, version and state for every logged event and performs
        /// non-logout button actions. It is set first in OnNavigatedToAsync, before any logging.
        /// </summary>
        private INotificationFrameworkModel FrameworkModel
        {
            get => _frameworkModel;
            set
            {
                if (Equals(_frameworkModel, value))
                {
                    return;
                }
                _frameworkModel = value;
                NotifyPropertyChanged(() => FrameworkModel);
            }
        }

        private bool _skipDismissOnClosed;

        /// <summary>
        /// When true, OnNavigatedFromAsync returns without executing the Dismiss command.
        /// </summary>
        public bool SkipDismissOnClosed
        {
            get => _skipDismissOnClosed;
            set
            {
                if (_skipDismissOnClosed == value)
                {
                    return;
                }

                _skipDismissOnClosed = value;
                NotifyPropertyChanged(() => SkipDismissOnClosed);
            }
        }

        /// <summary>
        /// The MvvmLight SimpleIoc container chooses this constructor when it builds the view
        /// model, so the four services are injected.
        /// </summary>
        [PreferredConstructor]
        public NotificationDialogViewModel(ICoreService coreService, IUserSpecificObjectsService userSpecificObjectsService,
            IDialogService dialogService, ILoginService loginService)
        {
            _coreService = coreService;
            _userSpecificObjectsService = userSpecificObjectsService;
            _dialogService = dialogService;
            _loginService = loginService;
            // The formatter table maps element predicates to formatting: each ListItem gets a top
            // margin of 10 and each List a marker offset of 10.
            Formatter = new HtmlExtraFormatter(new Dictionary<Func<TextElement, bool>, HtmlFormatInfo>
            {
                {
                    x => x is ListItem,
                    new HtmlFormatInfo
                    {
                        Margin = new Thickness(0, 10, 0, 0)
                    }
                },
                {
                    x => x is List,
                    new HtmlFormatInfo
                    {
                        MarkerOffset = 10
                    }
                }
            });
        }

        public override async Task OnNavigatedToAsync(object parameter)
        {
            // Only NotificationDialogModelInputParameters is accepted. Anything else, including
            // null, throws ArgumentException.
            if (!(parameter is NotificationDialogModelInputParameters modelParameters))
            {
                throw new ArgumentException("NotificationFrameworkModel input parameter has an invalid type",
                    nameof(parameter));
            }

            FrameworkModel = modelParameters.FrameworkModel;
            var dialogViewmodel = modelParameters.Dialog;
            // Without dialog content, the method returns right after storing the framework model,
            // so no buttons, command or AppOpened event are set up.
            if (dialogViewmodel == null)
            {
                return;
            }

            Initialize(dialogViewmodel.Dismissable, dialogViewmodel.Caption, dialogViewmodel.Message,
                dialogViewmodel.Icon, modelParameters.FrameworkViewModel);

            Attachment = dialogViewmodel.Attachment;

            // Each slot is filled only when its source button exists and is visible, because the
            // button constructor throws for an invisible button. The slot fixes the reported
            // Interaction: slot 1 AccessConnectorUpdatePageButton, slot 2 DeviceUpdatePageButton,
            // slot 3 MissingFontPage. GetLogoutButton relies on the same mapping.
            if (dialogViewmodel.Button1?.IsVisible ?? false)
            {
                Button1 = new NotificationFrameworkButtonViewModel(dialogViewmodel.Button1,
                    dialogViewmodel.Dismissable ? NotificationEvent.Types.UiElementType.ButtonDismiss
                        : NotificationEvent.Types.UiElementType.ActionButton,
                    NotificationEvent.Types.Interaction.AccessConnectorUpdatePageButton);
            }

            if (dialogViewmodel.Button2?.IsVisible ?? false)
            {
                Button2 = new NotificationFrameworkButtonViewModel(dialogViewmodel.Button2,
                    dialogViewmodel.Dismissable ? NotificationEvent.Types.UiElementType.ButtonDismiss
                        : NotificationEvent.Types.UiElementType.ActionButton,
                    NotificationEvent.Types.Interaction.DeviceUpdatePageButton);
            }

            if (dialogViewmodel.Button3?.IsVisible ?? false)
            {
                Button3 = new NotificationFrameworkButtonViewModel(dialogViewmodel.Button3,
                    dialogViewmodel.Dismissable ? NotificationEvent.Types.UiElementType.ButtonDismiss
                        : NotificationEvent.Types.UiElementType.ActionButton,
                    NotificationEvent.Types.Interaction.MissingFontPage);
            }

            // The argument selects the path: a button view model runs its action, the string
            // "Dismiss" logs a ClosePageButton event, and any other argument does nothing.
            Action = new AsyncDelegateCommand(async arg =>
            {
                // Custom dismiss case
                if (!(arg is NotificationFrameworkButtonViewModel customButton))
                {
                    if (arg is string dismissCommand && dismissCommand == "Dismiss")
                    {
                        await _coreService.Core.LogNotificationEventAsync(FrameworkModel.NotificationId,
                            FrameworkModel.NotificationVersion, FrameworkModel.NotificationState,
                            IsDismissable ? NotificationEvent.Types.UiElementType.ButtonDismiss
                                : NotificationEvent.Types.UiElementType.ActionButton,
                            NotificationEvent.Types.Interaction.ClosePageButton);
                    }

                    return;
                }

                // Logout case
                if (customButton.Type == ActiveNotificationState.Types.ButtonType.Logout)
                {
                    // HandleSignOut is synchronous and does not wait for the sign-out dialog it
                    // opens.
                    HandleSignOut();
                }
                // Any other case
                else
                {
                    await FrameworkModel.ActionAsync(customButton, false);
                }
            });

            // hide close button if it is not dismissible
            if (!IsDismissableWithXButton)
            {
                _dialogService.HideCloseButtonOnLastDialog();
            }

            // The source type for the open event follows the same rule as the buttons:
            // ButtonDismiss for a dismissable notification, otherwise ActionButton.
            NotificationEvent.Types.UiElementType sourceTypeAppOpen = IsDismissable ? NotificationEvent.Types.UiElementType.ButtonDismiss : NotificationEvent.Types.UiElementType.ActionButton;

            await _coreService.Core.LogNotificationEventAsync(FrameworkModel.NotificationId,
                FrameworkModel.NotificationVersion, FrameworkModel.NotificationState, sourceTypeAppOpen,
                NotificationEvent.Types.Interaction.AppOpened);
        }

        public override async Task OnNavigatedFromAsync(object parameter)
        {
            // This is checked before SkipDismissOnClosed, so a pending sign-out flag is always
            // consumed on the first navigation away.
            if (_isLoggingOut)
            {
                _isLoggingOut = false;
                return;
            }
            if (SkipDismissOnClosed)
            {
                return;
            }
            // Any other way of leaving is treated as a dismissal and goes through the string path
            // of the Action command.
            Action.Execute("Dismiss");
        }

        /// <summary>
        /// Sets _isLoggingOut before closing this dialog. It then opens the sign-out dialog with
        /// the user's email, the synced tresor paths and LogoutAsync as the action to run.
        /// </summary>
        private void HandleSignOut()
        {
            _isLoggingOut = true;
            IEnumerable<string> tresorPaths = null;
            // The tresor collection is copied with ToArray inside CommonUtils.Backoff. The filter
            // keeps tresors with a value whose sync is on, maps each to its non-UNC sync path and
            // keeps paths that exist. The query is lazy, so Directory.Exists runs only when ToList
            // is called below.
            CommonUtils.Backoff(() =>
            {
                var tresors = _userSpecificObjectsService.UserSpecificObjects.Tresors.ToArray();
                tresorPaths = tresors.Where(x => x.Value != null && x.Value.SyncIsOn()).Select(x => x.Value.SyncPathNonUnc()).Where(Directory.Exists);
            }, 5, 50);

            _dialogService.CloseLastDialog(false);

            var parameter = new SignOutViewModelNavigationParameter
            {
                Email = _userSpecificObjectsService.UserSpecificObjects.Email,
                SyncedTresorPathList = tresorPaths.ToList(),
                LogoutAction = LogoutAsync
            };
            _dialogService.ShowDialogAsync<SignOutViewModel>(parameter);
        }

        /// <summary>
        /// Passed to the sign-out dialog as LogoutAction. modeStr becomes the "type" field of the
        /// unlink metric, which is logged before the try block and so is recorded even when logout
        /// fails.
        /// </summary>
        private async Task LogoutAsync(Logout.Types.Mode mode, string modeStr, string toast, MetricsSource metricsSource)
        {
            var eventData = new Dictionary<string, string>
            {
                { "type", modeStr }
            };
            UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_v3_Unlink, eventData);

            try
            {
                await _coreService.Core.LogNotificationEventAsync(FrameworkModel.NotificationId,
                    FrameworkModel.NotificationVersion, FrameworkModel.NotificationState,
                    IsDismissable
                        ? NotificationEvent.Types.UiElementType.ButtonDismiss
                        : NotificationEvent.Types.UiElementType.ActionButton,
                    GetLogoutButton());

                // The login window and the success toast are shown only when logout succeeded.
                // The dialog is closed either way.
                var res = await _coreService.Core.LogoutAsync(mode);
                // There was an error, do not go to login screen
                if (!res.Error.IsError())
                {
                    await _loginService.GoToLoginWindowAsync(false, logoutMode: mode);
                }
                // Runs whether or not logout succeeded; on success the login window has already
                // been opened. The toast follows only on success.
                _dialogService.CloseLastDialog(false);
                if (!res.Error.IsError())
                {
                    ToastManager.Instance.ShowToastNotification(toast, MessageBoxIconTypes.Success);
                }
            }
            catch (Exception ex)
            {
                // Exceptions from logging or logout are written to the app logger and not
                // rethrown. In that case this method does not close the dialog.
                await App.Current.Logger.LogErrorAsync("Error while logging out", ex);
            }
        }

        /// <summary>
        /// Checks slots 1 to 3 in order, so the first Logout button wins, and returns the
        /// interaction that slot was given in OnNavigatedToAsync. With no Logout button it throws
        /// InvalidOperationException.
        /// </summary>
        private NotificationEvent.Types.Interaction GetLogoutButton()
        {
            if (Button1.Type == ActiveNotificationState.Types.ButtonType.Logout)
            {
                return NotificationEvent.Types.Interaction.AccessConnectorUpdatePageButton;
            }
            if (Button2.Type == ActiveNotificationState.Types.ButtonType.Logout)
            {
                return NotificationEvent.Types.Interaction.DeviceUpdatePageButton;
            }
            if (Button3.Type == ActiveNotificationState.Types.ButtonType.Logout)
            {
                return NotificationEvent.Types.Interaction.MissingFontPage;
            }
            throw new InvalidOperationException("This is not a logoutable dialog!");
        }
    }
}
