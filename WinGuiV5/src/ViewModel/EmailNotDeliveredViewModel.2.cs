/*
 * Drives the dialog shown when a verification email could not be delivered, filling the title,
 * message, button text, cursor and OK action from the navigation parameters. With a prefilled
 * address, OK contacts support. Otherwise OK closes the dialog and opens email editing, and a
 * click on the message contacts support. Each of these paths, and leaving the dialog, reports a
 * metric through LogAction, but only the first report per instance is sent.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using System.Windows.Input;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Model.Commands;
using WinGuiV5.Utilities;
using WinGuiV5.Controls;
using SmartFormat;
using WinGuiV5.Properties;
using WinGuiV5.Services;
using System.Windows.Automation;
using WinGuiV5.ZenlavoModel;
using System.Reactive.Subjects;
using System.Reactive.Linq;
using System.Reactive.Concurrency;
using System.Reactive.Threading.Tasks;
using System.Windows;
using WinGuiV5.MessengerMessages;
using System.Windows.Media.Animation;

namespace WinGuiV5.ViewModel
{
    public class EmailNotDeliveredViewModel : ViewModelBase
    {
        /// <summary>
        /// Passed as the navigation parameter; IsPrefilled chooses between the two dialog variants
        /// and is also reported as probablyHasSubscription in the metric.
        /// </summary>
        public class Parameters
        {
            public string Email { get; set; }
            public bool IsPrefilled { get; set; }
        }

        /// <summary>
        /// Set by the first LogAction call, so later actions on the same instance are not reported.
        /// </summary>
        private bool isActionMetricsSent;

        private readonly ILoginService _loginService;
        private readonly IDialogService _dialogService;

        /// <summary>
        /// Stays null until a navigation receives a Parameters instance; MessageClicked and
        /// LogAction need it to be set.
        /// </summary>
        private Parameters _parameters;

        private string _title;
        public string Title
        {
            get { return _title; }
            private set
            {
                if (string.Equals(_title, value, StringComparison.Ordinal)) return;
                _title = value;
                NotifyPropertyChanged(nameof(Title));
            }
        }

        private string _message;
        public string Message
        {
            get { return _message; }
            private set
            {
                if (string.Equals(_message, value, StringComparison.Ordinal)) return;
                _message = value;
                NotifyPropertyChanged(nameof(Message));
            }
        }

        private string _okButtonText;
        public string OkButtonText
        {
            get { return _okButtonText; }
            private set
            {
                if (string.Equals(_okButtonText, value, StringComparison.Ordinal)) return;
                _okButtonText = value;
                NotifyPropertyChanged(nameof(OkButtonText));
            }
        }

        private Cursor _cursorOnMessage;
        public Cursor CursorOnMessage
        {
            get { return _cursorOnMessage; }
            private set
            {
                if (Equals(_cursorOnMessage, value)) return;
                _cursorOnMessage = value;
                NotifyPropertyChanged(nameof(CursorOnMessage));
            }
        }

        private ICommand _okCommand;
        public ICommand OkCommand
        {
            get { return _okCommand; }
            private set
            {
                if (Equals(_okCommand, value)) return;
                _okCommand = value;
                NotifyPropertyChanged(nameof(OkCommand));
            }
        }

        public EmailNotDeliveredViewModel(ILoginService loginService, IDialogService dialogService)
        {
            _loginService = loginService;
            _dialogService = dialogService;
        }

        public override async Task OnNavigatedToAsync(object parameter)
        {
            // Any other parameter leaves every property and _parameters unchanged.
            if (!(parameter is Parameters typedParameter))
            {
                await Task.FromResult(true);
                return;
            }
            _parameters = typedParameter;

            Title = Resources.EmailNotDelivered_Title;

            if (_parameters.IsPrefilled)
            {
                // The only parameter in the resource text is made bold and then filled with the
                // email.
                var messageBase = ParamTextBlockHelpers.SurroundOnlyParameterWithBold(Resources.EmailNotDelivered_Prefilled_Message);
                Message = messageBase.FormatSmart(_parameters.Email);
                OkButtonText = Resources.MessageBox_ContactSupport;
                // An arrow cursor is used because the message has no click action in this variant;
                // MessageClicked returns at once.
                CursorOnMessage = Cursors.Arrow;
                OkCommand = new AsyncDelegateCommand(async _ =>
                {
                    LogAction("contact_support");
                    await CommonUtils.ContactSupportAsync(Title);
                    _dialogService.CloseLastDialog();
                });
            }
            else
            {
                // Parameter 0 becomes the bold email and parameter 1 the blue Part2 text, and
                // MessageClicked turns a click on the message into contact support.
                var messageBase = ParamTextBlockHelpers.SurroundIndexedParameterWithBold(Resources.EmailNotDelivered_NotPrefilled_Part1, 0);
                messageBase = ParamTextBlockHelpers.SurroundIndexedParameterWithZenlavoBlue(messageBase, 1);
                Message = messageBase.FormatSmart(_parameters.Email, Resources.EmailNotDelivered_NotPrefilled_Part2);
                OkButtonText = Resources.EmailNotDelivered_UpdateAccountDetails;
                CursorOnMessage = Cursors.Hand;
                OkCommand = new AsyncDelegateCommand(async _ =>
                {
                    LogAction("change_email");

                    // The dialog is closed and a 100 ms pause passes before EditEmailAsync starts,
                    // so the editing step begins only after this dialog has been closed.
                    _dialogService.CloseLastDialog();
                    await Task.Delay(100);

                    await _loginService.EditEmailAsync();
                });
            }
        }

        public override async Task OnNavigatedFromAsync(object parameter)
        {
            // Reported on navigation away after a valid navigation, but ignored once an OK or
            // message-click action has been reported.
            if (_parameters != null) LogAction("popup_canceled");

            await Task.FromResult(true);
        }

        /// <summary>
        /// Only the non-prefilled variant reacts: it starts contact support without awaiting it and
        /// leaves the dialog open.
        /// </summary>
        public void MessageClicked()
        {
            if (_parameters.IsPrefilled) return;
            LogAction("contact_support");
            TaskUtilities.FireAndForgetQuietAsync(CommonUtils.ContactSupportAsync(Title));
        }

        private void LogAction(string actionType)
        {
            // Example: pressing OK in the prefilled variant logs contact_support; the later
            // navigation away calls LogAction with popup_canceled, which returns here.
            if (isActionMetricsSent) return;
            isActionMetricsSent = true;
            var properties = new Dictionary<string, string>()
            {
                ["platform"] = "windows",
                ["actionType"] = actionType,
                ["probablyHasSubscription"] = _parameters.IsPrefilled.ToMetricsBool(),
                ["email"] = _parameters.Email,
            };
            // The properties include the raw email address taken from the navigation parameters.
            UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.VerificationEmailUndeliveredAction, properties, true);
        }
    }
}
