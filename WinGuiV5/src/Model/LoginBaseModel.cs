/*
 * Shared base for login-type screens. It owns a VerificationViewModel whose commands go back
 * (logging out and returning to the main screen), resend the verification email, contact support,
 * and advance. SwitchScreen swaps the host window between the subclass's own view and the
 * verification view. The Next command releases a semaphore that FinishAsync waits on while
 * counting down, so the screen moves on after a click or after about five seconds. GetViewModel
 * returns the view model of the screen last requested. Subclasses supply the concrete view, its
 * view model, initialization and disposal.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Properties;
using WinGuiV5.ZenlavoModel;
using WinGuiV5.Utilities;
using WinGuiV5.ViewModel;
using WinGuiV5.Windows;
using static WinGuiV5.ViewModel.VerificationViewModel;

namespace WinGuiV5.Model
{
	internal abstract class LoginBaseModel : ZenlavoModelBase, ICreatableModel
	{
		public LoginBaseModel()
		{
			// These commands are built in the constructor, so they exist before any subclass
			// initialization runs.
			VerificationVM = new VerificationViewModel()
			{
				Back = new AsyncDelegateCommand(async (a) =>
				{
					UserSessionLogger.Instance.LogMetric(TRGUIMetricsType.TR_GUI_METRICS_VerifScreenEditEmailButton);
					await TheCore.LogoutAsync();
					SwitchScreen(LoginBaseScreen.MainScreen);
				}),
				ContactSupportCommand = new DelegateCommand((a) =>
				{
					UserSessionLogger.Instance.LogMetric(TRGUIMetricsType.TR_GUI_METRICS_VerifScreenSupportButton);
					CommonUtils.MailtoEmailAddress("support@vendor.example", Resources.Verification_ContactSupportEmailSubject, "", doNotUseClientNative: true, "https://support.vendor.example/requests/anonymous/new");

				}),
				EnterVerificationManually = new AsyncDelegateCommand(async (a) => await App.Current.Logger.LogError("EnterVerificationManually should not happen!")),
				VerifyCommand = new AsyncDelegateCommand(async (a) => await MessageBoxShows.ShowUnknownErrorDialogAsync(Resources.Error_OperationNotSupported, Resources.MessageBox_OK, MessageBoxIconTypes.Error)),
				ResendVerificationEmail = new AsyncDelegateCommand(async (a) =>
				{
					UserSessionLogger.Instance.LogMetric(TRGUIMetricsType.TR_GUI_METRICS_VerifScreenResendEmailButton);
					await VerifyResend();
				}),
				OpenConfirmationEmailAssistant = new DelegateCommand((a) => CommonUtils.ProcessStart("https://vendor.example/account/confirmation-assistant?id=" + CommonUtils.Base64Encode(VerificationVM.RegisteredEmail))),
				NextCommand = new DelegateCommand((a) => { nextSemaphore?.Release(); }),
			};
		}

		public abstract void Dispose();


		internal abstract ViewModelBase ConcreteViewModel { get; }
		internal abstract UserControl ConcreteWindow { get; }



		internal async Task FinishAsync()
		{
			// The wait starts once, before the loop, so a single release from NextCommand ends it.
			var task = nextSemaphore.WaitAsync();

			// Counts down from 5 to 1. Each pass sets the label, for example "Next (3)", then
			// waits up to one second or until Next is clicked.
			for (int i = 5; i >= 1; i--)
			{
				VerificationVM.NextButtonContent = $"{Resources.MessageBox_Next} ({i})";

				await Task.WhenAny(Task.Delay(1000), task);

				// Either test ends the countdown early. With no click, the loop runs out after its
				// fifth pass.
				if (nextSemaphore.CurrentCount == 1 || task.IsCompleted)
				{
					break;
				}
			}

			// Both exits end here, moving the view model from verified-and-registered to
			// verified-and-not-registered.
			VerificationVM.VerifiedAndRegistered = false;
			VerificationVM.VerifiedAndNotRegistered = true;
		}

		private async Task VerifyResend()
		{
			VerificationVM.ResendingVerificationEmail = true;
			try
			{
				await TheCore.SendVerificationEmailAsync();
			}
			catch (Exception e)
			{
				await App.Current.Logger.LogError("Resending verification email failed!", e);
			}
			finally
			{
				VerificationVM.ResendingVerificationEmail = false;
			}
		}
		/// <summary>
		/// The semaphore starts at zero with a maximum of one, so FinishAsync blocks until
		/// NextCommand releases it. A second release with no waiter in between throws
		/// SemaphoreFullException.
		/// </summary>
		private SemaphoreSlim nextSemaphore = new SemaphoreSlim(0, 1);

		internal enum LoginBaseScreen
		{
			MainScreen,
			VerifyScreen
		}
		internal VerificationViewModel VerificationVM { get; }
		private LoginBaseScreen CurrentScreen { get; set; }
		internal void SwitchScreen(LoginBaseScreen newScreen, IModelInputParameters parameters = null)
		{
			// A request for the screen already shown does nothing, so the verification view is not
			// rebuilt.
			if (newScreen != CurrentScreen)
			{
				RunOnGui(() =>
				{
					// If the main window is not a WindowHost, nothing is shown, but CurrentScreen
					// still changes.
					if (Application.Current.MainWindow is WindowHost windowHost)
					{
						switch (newScreen)
						{
							case LoginBaseScreen.MainScreen:
								windowHost.MainContent = ConcreteWindow;
								break;
							case LoginBaseScreen.VerifyScreen:
								// Without matching parameters, the view model keeps its previous
								// email and mode.
								if (parameters is LoginBaseModelInputParameters inputParams)
								{
									VerificationVM.Initialize(inputParams.Email, inputParams.IsLogin);
								}
								windowHost.MainContent = new VerificationWindow
								{

									DataContext = VerificationVM,

								};
								break;
							default:
								break;
						}
					}
				}, DispatcherPriority.ApplicationIdle);
				// CurrentScreen changes at once, while the view swap runs later on the GUI thread
				// at ApplicationIdle priority. GetViewModel can therefore report the new screen
				// before it appears.
				CurrentScreen = newScreen;
			}
		}

		public object GetViewModel()
		{
			switch (CurrentScreen)
			{
				case LoginBaseScreen.MainScreen: return ConcreteViewModel;
				case LoginBaseScreen.VerifyScreen: return VerificationVM;
				default:
					return null;
			}
		}

		public abstract void Initialize(IModelInputParameters parameters);
	}

	internal class LoginBaseModelInputParameters : IModelInputParameters
	{
		public string Email { get; set; }
		public bool IsLogin { get; set; }
	}
}
