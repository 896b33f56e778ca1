/*
 * Drives the dialog shown when a verification email could not be delivered. OnNavigatedToAsync
 * takes a Parameters object and fills in the title, message, button text, cursor and OK command.
 * IsPrefilled chooses between two variants: one contacts support, the other edits the email
 * address. Bold and colored markup is inserted around the format placeholders before SmartFormat
 * fills them. LogAction sends at most one action metric per instance, so whichever happens first
 * among OK, a message click or closing is the only one recorded.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using Zenlavo.AsyncApi.Messages;
using WinGuiV5.Properties;
using WinGuiV5.Services;
using WinGuiV5.Utilities;
using S = SmartFormat.Smart;
using M = WinGuiV5.Model.Commands;
using C = WinGuiV5.Controls;

namespace WinGuiV5.ViewModel
{
    public class EmailNotDeliveredViewModel : ViewModelBase
    {
        /// <summary>
        /// This is the navigation argument. Email fills the message, and IsPrefilled picks the
        /// dialog variant and is reported as probablyHasSubscription.
        /// </summary>
        public class Parameters
        {
            public string Email { get; set; }

            public bool IsPrefilled { get; set; }
        }

        private readonly ILoginService _loginService;
        private readonly IDialogService _dialogService;

        private Parameters _parameters;

        /// <summary>
        /// Set by the first LogAction call and never reset, so one instance reports a single
        /// action.
        /// </summary>
        private bool isActionMetricsSent = false;

        #region Properties

        private string _title;
        public string Title
        {
            get => _title;
            private set
            {
                if (string.Equals(_title, value, System.StringComparison.Ordinal))
                {
                    return;
                }

                _title = value;
                NotifyPropertyChanged(nameof(Title));
            }
        }

        private string _message;
        public string Message
        {
            get => _message;
            private set
            {
                if (string.Equals(_message, value, System.StringComparison.Ordinal))
                {
                    return;
                }

                _message = value;
                NotifyPropertyChanged(nameof(Message));
            }
        }

        private string _okButtonText;
        public string OkButtonText
        {
            get => _okButtonText;
            private set
            {
                if (string.Equals(_okButtonText, value, System.StringComparison.Ordinal))
                {
                    return;
                }

                _okButtonText = value;
                NotifyPropertyChanged(nameof(OkButtonText));
            }
        }

        private Cursor _cursorOnMessage;
        /// <summary>
        /// Arrow in the prefilled variant. Hand in the other variant, where clicking the message
        /// contacts support through MessageClicked.
        /// </summary>
        public Cursor CursorOnMessage
        {
            get => _cursorOnMessage;
            private set
            {
                if (object.Equals(_cursorOnMessage, value))
                {
                    return;
                }

                _cursorOnMessage = value;
                NotifyPropertyChanged(nameof(CursorOnMessage));
            }
        }

        private ICommand _okCommand;
        public ICommand OkCommand
        {
            get => _okCommand;
            private set
            {
                if (object.Equals(_okCommand, value))
                {
                    return;
                }

                _okCommand = value;
                NotifyPropertyChanged(nameof(OkCommand));
            }
        }

        #endregion

        public EmailNotDeliveredViewModel(ILoginService loginService, IDialogService dialogService)
        {
            _loginService = loginService;
            _dialogService = dialogService;
        }

        #region Overrides

        public override async Task OnNavigatedToAsync(object parameter)
        {
            // Any other argument leaves every property unset and _parameters null, so navigating
            // away later logs nothing.
            if (!(parameter is Parameters p))
            {
                await Task.FromResult(true);
                return;
            }
            _parameters = p;

            Title = Resources.EmailNotDelivered_Title;

            if (_parameters.IsPrefilled)
            {
                // Only the single placeholder is bolded, and SmartFormat then puts the email
                // address into it.
                var message = C.ParamTextBlockHelpers.SurroundOnlyParameterWithBold(Resources.EmailNotDelivered_Prefilled_Message);
                Message = S.Format(message, _parameters.Email);
                OkButtonText = Resources.MessageBox_ContactSupport;
                CursorOnMessage = Cursors.Arrow;

                OkCommand = new M.AsyncDelegateCommand(async _ =>
                {
                    // Logging first claims the once-only metric, so the cancel attempt in
                    // OnNavigatedFromAsync sends nothing.
                    LogAction("contact_support");
                    await Utilities.CommonUtils.ContactSupportAsync(Title, Error.Types.ErrorCode.UserAccountDoesNotExist);
                    // The dialog closes only after the support request has completed.
                    _dialogService.CloseLastDialog();
                });
            }
            else
            {
                // Placeholder 0 is made bold and placeholder 1 gets the blue style. The format
                // call then fills them with the email address and the second part of the resource
                // text.
                var message = C.ParamTextBlockHelpers.SurroundIndexedParameterWithBold(Resources.EmailNotDelivered_NotPrefilled_Part1, 0);
                message = C.ParamTextBlockHelpers.SurroundIndexedParameterWithZenlavoBlue(message, 1);
                Message = S.Format(message, _parameters.Email, Resources.EmailNotDelivered_NotPrefilled_Part2);
                OkButtonText = Resources.EmailNotDelivered_UpdateAccountDetails;
                CursorOnMessage = Cursors.Hand;

                OkCommand = new M.AsyncDelegateCommand(async _ =>
                {
                    LogAction("change_email");
                    // The dialog closes first, and the email edit starts 100 ms later.
                    _dialogService.CloseLastDialog();

                    await Task.Delay(100);
                    await _loginService.EditEmailAsync();
                });
            }
        }

        public override async Task OnNavigatedFromAsync(object parameter)
        {
            // Runs on every navigation away after a valid navigation, including after an OK action.
            // Because LogAction sends only once, popup_canceled is recorded only when no action came first.
            if (_parameters != null) LogAction("popup_canceled");
            await Task.FromResult(true);
        }

        #endregion

        public void MessageClicked()
        {
            // Message clicks are ignored in the prefilled variant, where support is reached
            // through the OK button.
            if (_parameters.IsPrefilled)
            {
                return;
            }

            LogAction("contact_support");
            // Unlike the OK command, this keeps the dialog open and does not await the request.
            TaskUtilities.FireAndForgetQuietAsync(Utilities.CommonUtils.ContactSupportAsync(Title, Error.Types.ErrorCode.UserAccountDoesNotExist));
        }

        private void LogAction(string actionType)
        {
            // Only the first action per instance is sent, and later calls, popup_canceled
            // included, are dropped.
            if (isActionMetricsSent)
            {
                return;
            }
            isActionMetricsSent = true;

            // probablyHasSubscription mirrors IsPrefilled, converted with ToMetricsBool.
            UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.VerificationEmailUndeliveredAction,
                new Dictionary<string, string>
                {
                    { "platform", "windows" },
                    { "actionType", actionType },
                    { "probablyHasSubscription", _parameters.IsPrefilled.ToMetricsBool() },
                }, true);
        }
    }
}
