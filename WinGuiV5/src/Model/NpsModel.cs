/*
 * Runs an NPS survey dialog. Initialize builds five commands on the view model, and each one
 * either submits the chosen rating and opinion text or cancels the survey, then closes the dialog.
 * Both paths run inside DoTaskAsync and log any exception from the core call. The flag resets and
 * the close are queued onto the GUI thread at application-idle priority. The commands exist only
 * after Initialize has received CurrentUserInputParameters.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Threading;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.ZenlavoModel;
using WinGuiV5.Utilities;
using WinGuiV5.ViewModel;
using WinGuiV5.Windows;

namespace WinGuiV5.Model
{
    internal class NpsModel : ZenlavoModelBase, ICreatableModel, IDisposable
    {
        public NpsViewModel NpsVM { get; } = new NpsViewModel();

        private UserSpecificObjects CurrentUser { get; set; }

        /// <summary>
        /// Cancels by passing true, a zero rating and null text to the core. The GUI step sits
        /// outside the try block, so the dialog closes whether or not that call throws.
        /// </summary>
        private async Task cancelSurveyAndClose()
        {
            await DoTaskAsync(async () =>
            {
                try
                {
                    await CoreBase.CompleteNpsSurveyAsync(true, 0, null);
                }
                catch (Exception e)
                {
                    await App.Current.Logger.LogError("Failed to cancel NPS survey!", e);
                }

                RunOnGui(() =>
                {
                    NpsVM.SendingResponse = false;
                    NpsVM.ClosingWindow = false;
                    NpsVM.Close(ModalDialogResult.Exit);
                }, DispatcherPriority.ApplicationIdle);
            });
        }

        /// <summary>
        /// Submits the rating, cast to uint, along with the opinion text. The success and failure
        /// branches each clear both busy flags and close the dialog on their own.
        /// </summary>
        private async Task completeSurveyAndClose()
        {
            await DoTaskAsync(async () =>
            {
                try
                {
                    await CoreBase.CompleteNpsSurveyAsync(false, (uint)NpsVM.SelectedRating, NpsVM.OpinionText);
                    // The thank-you toast appears only when the core call returned without
                    // throwing.
                    ToastManager.Instance.ShowToastNotification(Properties.Resources.Nps_ThankYou, MessageBoxIconTypes.Success);
                    RunOnGui(() =>
                    {
                        NpsVM.SendingResponse = false;
                        NpsVM.ClosingWindow = false;
                        NpsVM.Close(ModalDialogResult.Exit);
                    }, DispatcherPriority.ApplicationIdle);
                }
                catch (Exception e)
                {
                    await App.Current.Logger.LogError("Failed to complete NPS survey!", e);
                    // On failure the dialog still closes, and an error dialog then reports that
                    // the response could not be sent.
                    RunOnGui(() =>
                    {
                        NpsVM.SendingResponse = false;
                        NpsVM.ClosingWindow = false;
                        NpsVM.Close(ModalDialogResult.Exit);
                        MessageBoxShows.ShowUnknownErrorDialog(Properties.Resources.Nps_FailedToSendResponse, Properties.Resources.MessageBox_OK, MessageBoxIconTypes.Error, true, "");
                    }, DispatcherPriority.ApplicationIdle);
                }
            });
        }

        public object GetViewModel()
        {
            return NpsVM;
        }

        public void Initialize(IModelInputParameters parameters)
        {
            // Any other parameter type returns here before a command is created, so none of the
            // five is assigned.
            if (!(parameters is CurrentUserInputParameters))
            {
                return;
            }
            CurrentUser = (parameters as CurrentUserInputParameters).CurrentUser;

            // The submitting commands set SendingResponse first, and the cancelling ones set
            // ClosingWindow. The completion helpers clear both flags again on the GUI thread.
            NpsVM.CloseAfterRatedCommand = new AsyncDelegateCommand(async a =>
            {
                NpsVM.SendingResponse = true;
                await completeSurveyAndClose();
            });

            NpsVM.LaterCommand = new AsyncDelegateCommand(async a =>
            {
                NpsVM.ClosingWindow = true;
                await cancelSurveyAndClose();
            });

            NpsVM.SendFeedbackCommand = new AsyncDelegateCommand(async a =>
            {
                NpsVM.SendingResponse = true;
                await completeSurveyAndClose();
            });

            // Unlike the other submitting command, this one sets no busy flag before submitting.
            NpsVM.ExitOnFeedbackCommand = new AsyncDelegateCommand(async a =>
            {
                await completeSurveyAndClose();
            });

            NpsVM.ExitOnRatingCommand = new AsyncDelegateCommand(async a =>
            {
                NpsVM.ClosingWindow = true;
                await cancelSurveyAndClose();
            });
        }

        public void Dispose()
        {
        }
    }
}
