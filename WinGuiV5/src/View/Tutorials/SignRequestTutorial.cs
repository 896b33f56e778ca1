/*
 * Picks and shows one of three one-time coachmarks beside the e-sign requests tab: one for users
 * who have a document to sign, one when simple document signing is enabled, and one when it is
 * not. The choice of text and buttons within each case depends on the user type from the
 * Extensions helper. Each case has its own "already appeared" flag in the global data, so it is
 * shown at most once. The popup's buttons lead to the sign requests page, an external help page,
 * or a trial page whose address is fetched from the account portal in the background.
 */
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Shapes;
using Zenlavo.AsyncApi.Messages;
using WinGuiV5.Controls;
using WinGuiV5.Properties;
using WinGuiV5.Services;
using WinGuiV5.ZenlavoModel;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.AsyncApiExtensions;
using WinGuiV5.ViewModel.SignRequest;
using WinGuiV5.Windows.Components;
using UserspaceStateExtensions = WinGuiV5.Utilities.AsyncApiExtensions.UserspaceStateExtensions;

namespace WinGuiV5.View.Tutorials
{
	public class SignRequestTutorial : CoachmarkHandler
	{
		public static class Types
		{
			public enum UserType
			{
				Admin,
				CoAdmin,
				Assigned,
				Individual
			}
		}

		private readonly IWindowService _windowService;
		private readonly ISignRequestService _signRequestService;
		private readonly ICoreService _coreService;
		private readonly IUserSpecificObjectsService _userSpecificObjectsService;

		/// <summary>
		/// Both properties read through the user-specific objects service on each access, so they
		/// reflect whatever objects the service holds at that moment.
		/// </summary>
		public UserspaceState UserspaceState => _userSpecificObjectsService.UserSpecificObjects.UserspaceState;

		public GlobalData GlobalData => _userSpecificObjectsService.UserSpecificObjects.Global.GlobalSpecificData;

		public SignRequestTutorial(IWindowService windowService, ISignRequestService signRequestService,
			ICoreService coreService, IUserSpecificObjectsService userSpecificObjectsService) : base(windowService.GetHost())
		{
			_windowService = windowService;
			_signRequestService = signRequestService;
			_coreService = coreService;
			_userSpecificObjectsService = userSpecificObjectsService;
		}

		/// <summary>
		/// Returns true only when a popup was actually shown. It returns false when the navigation
		/// bar or tab button is missing or hidden, or when the selected coachmark has already
		/// appeared. Runs on the GUI thread and passes the lambda's result back.
		/// </summary>
		public bool TryToShow(bool needToSign = false)
		{
			return DispatcherExtensions.RunOnGui(() =>
			{
				if (!(GetElement("navigationBar") is NavigationBar navigationBarElement))
					return false;

				if (!(GetElement(navigationBarElement.Content as Grid, "SignRequestButton") is ToggleButton signRequestTabButton))
					return false;

				// A hidden tab would leave the arrow pointing at nothing, so no coachmark is
				// shown.
				if (!signRequestTabButton.IsVisible)
					return false;

				CoachPopup content;
				// needToSign takes priority: this branch is chosen whatever the signing-enabled
				// state, and it uses its own once-only flag.
				if (needToSign)
				{
					if (GlobalData.IsSignCoachMarkNeedToSignAppeared)
						return false;

					// The flag is set before the popup is built and shown, so this coachmark is
					// marked as seen as soon as this point is reached.
					GlobalData.IsSignCoachMarkNeedToSignAppeared = true;

					switch (UserspaceState.GetUserType())
					{
						case Types.UserType.Assigned:
							content = GenerateSimpleContent(Resources.SignRequest_CoachMark_SignRequest_Individual_Title,
								Resources.SignRequest_CoachMark_SignRequest_Individual_Message,
								Resources.SignRequest_CoachMark_Button_GoToEsignRequests, GoToSignRequestsAction, LearnMoreAction);
							break;
						default:
							content = GenerateSimpleContent(Resources.SignRequest_CoachMark_SignRequest_Individual_Title,
								Resources.SignRequest_CoachMark_SignRequest_Individual_Message,
								Resources.SignRequest_CoachMark_Button_GoToEsignRequests, GoToSignRequestsAction, LearnMoreAction);
							break;
					}
				}
				else if (UserspaceStateExtensions.IsSimpleDocumentSigningEnabled(UserspaceState))
				{
					if (GlobalData.IsSignCoachMarkAvailableAppeared)
						return false;
					
					GlobalData.IsSignCoachMarkAvailableAppeared = true;

					// Owners and co-admins share the admin text; assigned users get their own
					// title; individuals use the admin title with the individual message.
					switch (UserspaceState.GetUserType())
					{
						case Types.UserType.Admin:
						case Types.UserType.CoAdmin:
							content = GenerateSimpleContent(Resources.SignRequest_CoachMark_Admin_Title, 
								Resources.SignRequest_CoachMark_Admin_Message, Resources.SignRequest_CoachMark_Button_GoToEsignRequests, 
								GoToSignRequestsAction, null);
							break;
						case Types.UserType.Assigned:
							content = GenerateSimpleContent(Resources.SignRequest_CoachMark_Assigned_Title,
								Resources.SignRequest_CoachMark_Individual_Message, Resources.SignRequest_CoachMark_Button_GoToEsignRequests,
								GoToSignRequestsAction, null);
							break;
						default:
							content = GenerateSimpleContent(Resources.SignRequest_CoachMark_Admin_Title,
								Resources.SignRequest_CoachMark_Individual_Message, Resources.SignRequest_CoachMark_Button_GoToEsignRequests,
								GoToSignRequestsAction, null);
							break;
					}
				}
				else
				{
					// Signing not available: assigned users are only offered a help link, while
					// others get a start-trial button with help as the second action.
					if (GlobalData.IsSignCoachMarkNavigatedAppeared)
						return false;
					
					GlobalData.IsSignCoachMarkNavigatedAppeared = true;

					switch (UserspaceState.GetUserType())
					{
						case Types.UserType.Assigned:
							content = GenerateSimpleContent(Resources.SignRequest_CoachMark_NotAvailable_Title,
								Resources.SignRequest_CoachMark_NotAvailable_Assigned_Message,
								Resources.Common_LearnMore, LearnMoreAction, null);
							break;
						default:
							content = GenerateSimpleContent(Resources.SignRequest_CoachMark_NotAvailable_Title,
								Resources.SignRequest_CoachMark_NotAvailable_Message, Resources.SignRequest_CoachMark_StartTrial_Button,
								StartTrialAction, LearnMoreAction);
							break;
					}
				}

				if (content == null)
					return false;

				var overlay = new Rectangle
				{
					Fill = CreateVisualBrushFromItem(signRequestTabButton),
					Width = signRequestTabButton.ActualWidth,
					Height = signRequestTabButton.ActualHeight,
					HorizontalAlignment = HorizontalAlignment.Left,
					VerticalAlignment = VerticalAlignment.Top,
					Margin = new System.Windows.Thickness(0, GetLocation(signRequestTabButton).Y, 0, 0)
				};
				Panel.SetZIndex(overlay, 2147483632);
				
				content.HorizontalAlignment = HorizontalAlignment.Left;
				content.VerticalAlignment = VerticalAlignment.Top;
				content.MinWidth = 400;
				content.MaxWidth = 400;
				content.MinHeight = 200;
				content.MaxHeight = 200;
				content.ArrowDirection = PopupArrowDirection.Left;
				content.ArrowMargin = new System.Windows.Thickness(0, -48, -1, 0);
				// The popup starts at the button's right edge. Its top is placed so the
				// 200-pixel-high popup is centred on the button: for Y = 300 and a 40-pixel
				// button, top = 300 - 100 + 20 = 220, and the centre is 320, the middle of the
				// button.
				content.Margin = new System.Windows.Thickness(signRequestTabButton.ActualWidth,
					GetLocation(signRequestTabButton).Y - 100 + signRequestTabButton.ActualHeight / 2, 0, 0);
				Panel.SetZIndex(content, 2147483637);

				// Any open coachmark is closed before the new one is shown, so only one is on
				// screen.
				CloseContent();

				ShowContent(content, overlay, true);
				return true;
			});
		}

		private void GoToSignRequestsAction()
		{
			// Navigates to the sign requests page with the default item, tagged as coming from a
			// coachmark.
			_signRequestService.NavigateAndSelectItem(default, SourceNavigation.Coachmark);
			HideCoachmarks();
		}

		private void LearnMoreAction()
		{
			CommonUtils.NavigateToWebsite("https://vendor.example/r/esignature", UTMsource.App);
			HideCoachmarks();
		}

		private void StartTrialAction()
		{
			// Hides the coachmark at once; the portal address is then fetched on a background
			// task, so the click does not wait for the network.
			HideCoachmarks();

			TaskUtilities.FireAndForgetQuietAsync(Task.Run(async () =>
			{
				var accountPortalUrlResult = await _coreService.Core.GetAccountPortalUrlAsync(GetAccountPortalUrl.Types.Subpage.Esign)
					.CallAsync<GetAccountPortalUrlResult, Url>();
				// When no address comes back, nothing is opened and the user sees no further
				// response.
				if (accountPortalUrlResult.Item1 == null)
					return;

				// Adds an "open-esign-trial=Upsell" query parameter to the portal address before
				// opening it in the browser.
				CommonUtils.NavigateToWebsite(new System.Uri(accountPortalUrlResult.Item1.Url_).ExtendQuery(new System.Collections.Generic.Dictionary<string, string>
				{
					{ "open-esign-trial", "Upsell" }
				}).ToString(), UTMsource.App);
			}));
		}
	}
}
