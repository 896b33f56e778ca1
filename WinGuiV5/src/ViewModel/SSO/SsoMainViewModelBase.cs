/*
 * Holds the step currently on screen in the SSO migration dialog and swaps it between fixed
 * logout, start and success steps, or an error step built on demand. ViewModelCurrent tells sub
 * view models through ISsoSubViewModel when they are attached or detached. While a step is kept in
 * ViewModelPrevious for the logout prompt or an error, the close command is disabled, and
 * restoring that step clears it again. Derived classes supply RestartFlow and call FinishFlow and
 * ShowErrorMessage. Logging out goes through a sign-out dialog whose callback asks the core to log
 * out and then closes two dialogs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Ioc;
using Zenlavo.AsyncApi.Messages;
using static Zenlavo.AsyncApi.Messages.Error.Types;
using static Zenlavo.AsyncApi.Messages.Logout.Types;
using WinGuiV5.Model.Commands;
using WinGuiV5.Properties;
using WinGuiV5.Services;
using WinGuiV5.Utilities;


namespace WinGuiV5.ViewModel.SSO
{
    internal abstract class SsoMainViewModelBase : ViewModelBase
    {
        private SsoMigrationStepViewModel ViewModelLogoutStep { get; }
        private SsoMigrationStepViewModel ViewModelFirstStep { get; }
        private SsoMigrationStepViewModel ViewModelSuccessStep { get; }

        public DelegateCommand CommandClose { get; }

        private ViewModelBase viewModelCurrent;
        /// <summary>
        /// The old step is detached before the field changes, and the new one is attached after the
        /// change is announced. Assigning the same instance again does neither.
        /// </summary>
        public ViewModelBase ViewModelCurrent
        {
            get => viewModelCurrent;
            protected set
            {
                if (Equals(viewModelCurrent, value))
                    return;

                (viewModelCurrent as ISsoSubViewModel)?.OnDetached();

                viewModelCurrent = value;
                NotifyPropertyChanged();

                (viewModelCurrent as ISsoSubViewModel)?.OnAttached();
            }
        }

        private ViewModelBase viewModelPrevious;
        private ViewModelBase ViewModelPrevious
        {
            get => viewModelPrevious;
            set
            {
                if (Equals(viewModelPrevious, value))
                    return;

                viewModelPrevious = value;
                NotifyPropertyChanged();

                // Close is enabled exactly while no previous step is kept. This stops the logout
                // prompt or an error step from being stacked on top of each other through the
                // close button.
                IsCloseDisabled = ViewModelPrevious != null;
            }
        }

        private bool isCloseDisabled;
        private bool IsCloseDisabled
        {
            get => isCloseDisabled;
            set
            {
                if (isCloseDisabled == value)
                    return;

                isCloseDisabled = value;
                NotifyPropertyChanged();

                // Raising CanExecuteChanged makes buttons bound to CommandClose query canExecute
                // again.
                CommandClose.RaiseCanExecuteChanged();
            }
        }

        protected SsoMainViewModelBase
        (
            SsoDialogParams dialogLogout,
            SsoDialogParams dialogStart,
            SsoDialogParams dialogFinish,
            ICoreService coreService,
            ILoginService loginService,
            IUserSpecificObjectsService userService,
            IToastManager toastManager,
            IDialogService dialogService
        )
        {
            // Close does not close the dialog. It keeps the current step and shows the logout
            // confirmation in its place.
            CommandClose = new DelegateCommand
            (
                execute: _ =>
                {
                    ViewModelPrevious = ViewModelCurrent;
                    ViewModelCurrent = ViewModelLogoutStep;
                },
                canExecute: () => !IsCloseDisabled
            );

            ViewModelLogoutStep = new SsoMigrationStepViewModel
            {
                Title = dialogLogout.Title,
                Message = dialogLogout.Message,
                ButtonNegativeText = dialogLogout.ButtonNegativeText,
                ButtonPositiveText = dialogLogout.ButtonPositiveText,
                CommandButtonNegative = new AsyncDelegateCommand
                (
                    async a =>
                    {
                        // The negative button on the logout prompt performs the logout and then
                        // returns to the kept step. The positive button only returns to that step.
                        await LogoutAsync(coreService, loginService, userService, toastManager, dialogService);
                        RestorePreviousViewModel();
                    }
                ),
                CommandButtonPositive = new DelegateCommand(a => RestorePreviousViewModel())
            };
            // The start step has a single button, and that button hands control to the derived
            // class's restart.
            ViewModelFirstStep = new SsoMigrationStepViewModel
            {
                Title = dialogStart.Title,
                Message = dialogStart.Message,
                ButtonNegativeText = dialogStart.ButtonNegativeText,
                CommandButtonNegative = new DelegateCommand(_ => RestartFlow())
            };
            // The success step's button closes the topmost dialog.
            ViewModelSuccessStep = new SsoMigrationStepViewModel
            {
                Title = dialogFinish.Title,
                Message = dialogFinish.Message,
                ButtonNegativeText = dialogFinish.ButtonNegativeText,
                CommandButtonNegative = new DelegateCommand(_ => dialogService.CloseLastDialog())
            };

            ViewModelCurrent = ViewModelFirstStep;
        }

        protected void FinishFlow()
        {
            // Close is disabled here without keeping a previous step. If ViewModelPrevious is
            // already null, its setter returns early on the next null assignment, so this flag
            // stays set.
            IsCloseDisabled = true;
            ViewModelCurrent = ViewModelSuccessStep;
        }

        protected abstract void RestartFlow();

        /// <summary>
        /// Shows the kept step again and clears it, which re-enables close through the
        /// ViewModelPrevious setter.
        /// </summary>
        private void RestorePreviousViewModel()
        {
            ViewModelCurrent = ViewModelPrevious;
            ViewModelPrevious = null;
        }

        /// <summary>
        /// Returns a task that completes only when the error step's button is pressed, so a caller
        /// that awaits it pauses until the user dismisses the error. When no title is given, the
        /// title falls back to UnknownError.
        /// </summary>
        protected Task ShowErrorMessage(string title = null, string message = null, ErrorCode errorCode = ErrorCode.General, bool restartFlow = false)
        {
            // The completion source is set up with the error step, and its Task is returned.
            return new TaskCompletionSource<object>().Also
            (
                completion =>
                {
                    ViewModelPrevious = ViewModelCurrent;
                    ViewModelCurrent = new SsoMigrationStepViewModel
                    {
                        Title = title ?? Resources.UnknownError,
                        Message = message,
                        ButtonNegativeText = Resources.MessageBox_OK,
                        IsXMarkVisible = true,
                        CommandButtonNegative = new DelegateCommand(_ =>
                        {
                            // When restartFlow is true, the derived class restarts the flow
                            // instead of returning to the kept step.
                            if (restartFlow)
                                RestartFlow();
                            else
                                RestorePreviousViewModel();

                            // TrySetResult does not throw if the button is pressed again after the
                            // task has completed.
                            completion.TrySetResult(null);
                        })
                    };
                }
            ).Task;
        }

        /// <summary>
        /// Collects the user's synced folders and shows the sign-out dialog. That dialog runs
        /// LogoutAction with the chosen mode, toast text and metrics source.
        /// </summary>
        private static async Task LogoutAsync
        (
            ICoreService coreService,
            ILoginService loginService,
            IUserSpecificObjectsService userService,
            IToastManager toastManager,
            IDialogService dialogService
        )
        {
            // The query keeps only tresors that have a value, have sync on and whose non-UNC path
            // exists. It is evaluated lazily and is materialized by ToList below.
            var list = userService.UserSpecificObjects.Tresors
                .Where(x => (x.Value != null) && x.Value.SyncIsOn())
                .Select(x => x.Value.SyncPathNonUnc()).Where(Directory.Exists);

            await dialogService.ShowDialogAsync
            (
                dataContext: SimpleIoc.Default.GetNewInstance<SignOutViewModel>(),
                navigationParameter: new SignOutViewModelNavigationParameter
                {
                    Email = userService.UserSpecificObjects.Email,
                    SyncedTresorPathList = list.ToList(),
                    LogoutAction = async (Mode mode, string modeStr, string toast, MetricsSource metricsSource) =>
                    {
                        // The unlink metric is logged with the mode string before the logout is
                        // attempted, whatever its outcome.
                        var metrics = new Dictionary<string, string>
                        {
                            ["type"] = modeStr
                        };
                        UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_v3_Unlink, metrics);

                        try
                        {
                            // The login window and the success toast show only if the core
                            // reports no error; the dialogs below close either way.
                            var loggedOut = !(await coreService.Core.LogoutAsync(mode)).Error.IsError();
                            if (loggedOut)
                                await loginService.GoToLoginWindowAsync(false, logoutMode: mode);

                            // These calls close the two topmost dialogs whether or not the core
                            // reported an error. If an exception is thrown earlier, they are
                            // skipped.
                            dialogService.CloseLastDialog(false);
                            dialogService.CloseLastDialog(false);
                            if (loggedOut)
                                toastManager.ShowToastNotification(toast, MessageBoxIconTypes.Success);
                        }
                        catch (Exception e)
                        {
                            // Exceptions are logged and not rethrown, so the callback completes
                            // normally.
                            await App.Current.Logger.LogErrorAsync("Error while logging out", e);
                        }
                    }
                }
            );
        }
    }
}
