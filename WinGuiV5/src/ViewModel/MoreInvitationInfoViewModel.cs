/*
 * Backs a dialog that shows the details of a share invitation and lets the user accept or decline
 * it. OnNavigatedToAsync copies a navigation parameter into bindable properties, looks the tresor
 * up in the core service cache to detect data rooms and classic tresors for users forced to V3
 * creation, and picks a localized state message. The accept and decline commands send the TresorId
 * stored during navigation to the tresor service, so navigation must come before either command
 * runs. Both commands close the last dialog through the dialog service. Closing by other means is
 * refused until about one second after a successful navigation.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using GalaSoft.MvvmLight.Ioc;
using SmartFormat;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Services;
using WinGuiV5.Utilities;
using System.Windows.Media;
using WinGuiV5.MarkupExtensions;
using WinGuiV5.Utilities.AsyncApiExtensions;
using WinGuiV5.Properties;
using WinGuiV5.Model.Commands;

namespace WinGuiV5.ViewModel
{
    public class MoreInvitationInfoViewModel : ViewModelBase
    {
        /// <summary>
        /// Set only by the public constructor; the protected design-time constructor leaves it
        /// null, so OnNavigatedToAsync needs an instance built with the public constructor.
        /// </summary>
        private readonly ICoreService _coreService;
        private string _name;
        private TresorState.Types.State _state;
        /// <summary>
        /// False until SetCanCloseDelayedAsync sets it; nothing in this class sets it back to
        /// false.
        /// </summary>
        private bool _canClose;
        private bool _showSyncDialog;
        private TresorId _tresorId;
        private string _inviterName;
        private string _inviterEmail;
        private Roles _invitationRole;
        private string _stateString;
        private bool _isDataLocationVisible;
        private string _dataLocation;
        private bool _canAccept;
        private bool _isAccepting;
        private bool _isClassicTresorInvitationForV3ForcedUser;

        private bool _isDataroom;
        private ImageSource _iconDataLocation;
        private ICommand _acceptCommand;
        private ICommand _declineCommand;

        #region Properties

        /// <summary>
        /// Like the other setters here, returns early when the value is unchanged (ordinal
        /// comparison for strings), so bindings get no change notification for a repeated value.
        /// </summary>
        public string Name
        {
            get => _name;
            private set
            {
                if (string.Equals(_name, value, StringComparison.Ordinal))
                {
                    return;
                }

                _name = value;
                NotifyPropertyChanged();
            }
        }

        public TresorState.Types.State State
        {
            get => _state;
            set
            {
                if (_state == value)
                {
                    return;
                }

                _state = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Read by AcceptCommand after a successful acceptance to decide whether to open the
        /// connect dialog for the new tresor.
        /// </summary>
        private bool ShowSyncDialog
        {
            get => _showSyncDialog;
            set
            {
                if (_showSyncDialog == value)
                {
                    return;
                }

                _showSyncDialog = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Identifies the tresor for the accept and decline calls; it is assigned only in
        /// OnNavigatedToAsync.
        /// </summary>
        [SuppressMessage("ReSharper", "UnusedAutoPropertyAccessor.Local")]
        private TresorId TresorId
        {
            get => _tresorId;
            set
            {
                if (_tresorId == value)
                {
                    return;
                }

                _tresorId = value;
                NotifyPropertyChanged(nameof(TresorId));
            }
        }

        public string InviterName
        {
            get => _inviterName;
            private set
            {
                if (string.Equals(_inviterName, value, StringComparison.Ordinal))
                {
                    return;
                }

                _inviterName = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Also raises InviterInfo, because that text is formatted from the email on every read.
        /// </summary>
        public string InviterEmail
        {
            get => _inviterEmail;
            private set
            {
                if (string.Equals(_inviterEmail, value, StringComparison.Ordinal))
                {
                    return;
                }

                _inviterEmail = value;
                NotifyPropertyChanged(nameof(InviterInfo));
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Also raises InvitationRoleGui, whose localized text is derived from this role.
        /// </summary>
        public Roles InvitationRole
        {
            get => _invitationRole;
            private set
            {
                if (_invitationRole == value)
                {
                    return;
                }

                _invitationRole = value;
                NotifyPropertyChanged(nameof(InvitationRoleGui));
                NotifyPropertyChanged();
            }
        }

        public string StateString
        {
            get => _stateString;
            set
            {
                if (string.Equals(_stateString, value, StringComparison.Ordinal))
                {
                    return;
                }

                _stateString = value;
                NotifyPropertyChanged();
            }
        }

        private string _optionalShareMessageInner;
        /// <summary>
        /// Holds the raw message; bindings use OptionalShareMessage, which is derived from it and
        /// is notified by this setter.
        /// </summary>
        private string OptionalShareMessageInner
        {
            get => _optionalShareMessageInner;

            set
            {
                if (string.Equals(_optionalShareMessageInner, value, StringComparison.Ordinal))
                {
                    return;
                }

                _optionalShareMessageInner = value;
                NotifyPropertyChanged(nameof(OptionalShareMessage));
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Wraps a non-empty message in double quotes, for example Hi becomes "Hi"; a null or empty
        /// message yields an empty string, so no bare pair of quotes is shown.
        /// </summary>
        public string OptionalShareMessage =>
            !string.IsNullOrEmpty(OptionalShareMessageInner) ? $"\"{OptionalShareMessageInner}\"" : "";

        public bool IsDataLocationVisible
        {
            get => _isDataLocationVisible;
            private set
            {
                if (_isDataLocationVisible == value)
                {
                    return;
                }

                _isDataLocationVisible = value;
                NotifyPropertyChanged();
            }
        }

        public string DataLocation
        {
            get => _dataLocation;
            private set
            {
                if (string.Equals(_dataLocation, value, StringComparison.Ordinal))
                {
                    return;
                }

                _dataLocation = value;

                NotifyPropertyChanged();
            }
        }

        public bool CanAccept
        {
            get => _canAccept;
            private set
            {
                if (_canAccept == value)
                {
                    return;
                }

                _canAccept = value;

                NotifyPropertyChanged();
            }
        }

        public bool IsAccepting
        {
            get => _isAccepting;
            set
            {
                if (_isAccepting == value)
                {
                    return;
                }

                _isAccepting = value;

                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Formats the resource template with the inviter email through SmartFormat; it has no
        /// field and is recomputed on each read.
        /// </summary>
        public string InviterInfo => Resources.InvitationDetails_InvitedByInfo2.FormatSmart(InviterEmail);

        /// <summary>
        /// Runs the role through the localized enum converter with the current UI culture; if the
        /// converter returns null, the null-conditional call yields null instead of throwing.
        /// </summary>
        [SuppressMessage("Microsoft.Globalization", "CA1304:SpecifyCultureInfo", MessageId = "System.String.ToString")]
        public string InvitationRoleGui =>
            new Converters.LocalizedEnumConverter().Convert(InvitationRole, typeof(string),
                null, Thread.CurrentThread.CurrentUICulture)?.ToString();

        /// <summary>
        /// True only when the tresor is in the cache, is not V3, and the userspace forces V3 tresor
        /// creation; see OnNavigatedToAsync.
        /// </summary>
        public bool IsClassicTresorInvitationForV3ForcedUser
        {
            get => _isClassicTresorInvitationForV3ForcedUser;
            private set
            {
                if (_isClassicTresorInvitationForV3ForcedUser == value)
                {
                    return;
                }

                _isClassicTresorInvitationForV3ForcedUser = value;

                NotifyPropertyChanged();
            }
        }

        public bool IsDataroom
        {
            get => _isDataroom;
            set
            {
                if (_isDataroom == value)
                {
                    return;
                }

                _isDataroom = value;

                NotifyPropertyChanged();
            }
        }

        public ImageSource IconDataLocation
        {
            get => _iconDataLocation;
            private set
            {
                if (object.Equals(_iconDataLocation, value))
                {
                    return;
                }

                _iconDataLocation = value;

                NotifyPropertyChanged();
            }
        }



        public ICommand AcceptCommand
        {
            get => _acceptCommand;
            set
            {
                if (object.Equals(_acceptCommand, value))
                {
                    return;
                }

                _acceptCommand = value;

                NotifyPropertyChanged();
            }
        }

        public ICommand DeclineCommand
        {
            get => _declineCommand;
            set
            {
                if (object.Equals(_declineCommand, value))
                {
                    return;
                }

                _declineCommand = value;

                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Opens a fixed help page through CommonUtils.NavigateToWebsite, passing the App UTM
        /// source.
        /// </summary>
        public ICommand SubfolderShareLearnMoreCommand { get; }

        #endregion


        /// <summary>
        /// Required for design time only
        /// </summary>
        protected MoreInvitationInfoViewModel()
        { 
        }

        /// <summary>
        /// The tresor service comes from the SimpleIoc default container rather than from a
        /// parameter; the commands capture it and dialogService.
        /// </summary>
        public MoreInvitationInfoViewModel(IDialogService dialogService, ICoreService coreService)
        {
            _coreService = coreService;
            var tresorService = SimpleIoc.Default.GetInstance<ITresorService>();

            AcceptCommand = new AsyncDelegateCommand(async d =>
            {
                // Records whether the dialog was already closed with the service result, so the
                // finally block closes it with false only when acceptance threw first.
                bool isClosed = false;
                try
                {
                    // Stays true while the request runs; the finally block resets it even when the
                    // call throws.
                    IsAccepting = true;
                    UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType
                        .ExtendedMetrics_Invitation_Accept);
                    var result = await tresorService.AcceptInvitationAsync(TresorId);

                    // The dialog closes with the acceptance result before the optional follow-up,
                    // so the connect dialog only opens once this one is gone.
                    dialogService.CloseLastDialog(result);
                    isClosed = true;

                    // The follow-up runs only when acceptance returned true and the navigation
                    // parameter asked for the sync dialog.
                    if (result && ShowSyncDialog)
                    {
                        await tresorService.ConnectTresorWithNewTresorDialogAsync(TresorId, true);
                    }
                }
                finally
                {
                    IsAccepting = false;
                    // Example: if AcceptInvitationAsync throws, isClosed is still false, so the
                    // dialog closes with false; the exception still leaves the command delegate
                    // after this block.
                    if (!isClosed)
                    {
                        dialogService.CloseLastDialog(false);
                    }
                }
            });

            DeclineCommand = new AsyncDelegateCommand(async d =>
            {
                // Decline closes the dialog with false at once, waits 100 ms, and only then sends
                // the decline request; the dialog result does not depend on whether the decline
                // succeeds.
                dialogService.CloseLastDialog(false);
                await Task.Delay(100);

                await tresorService.DeclinePendingInvitationAsync(TresorId);
            });

            SubfolderShareLearnMoreCommand = new DelegateCommand(d => CommonUtils.NavigateToWebsite("https://vendor.example/r/subfolder-share", UTMsource.App));
             
        }

        /// <summary>
        /// Any other parameter type returns at once: the properties keep their previous values and
        /// the close timer is never started.
        /// </summary>
        public override Task OnNavigatedToAsync(object parameter)
        {
            if (!(parameter is MoreInvitationInfoViewModelNavigationParameter nav))
                return ViewModelBase.CompletedTask;

            Name = nav.TresorName;
            // Falls back to the email when the name is null, empty or whitespace, for example a
            // name of two spaces shows the email instead.
            InviterName = string.IsNullOrWhiteSpace(nav.InviterName) ? nav.InviterEmail : nav.InviterName;
            InviterEmail = nav.InviterEmail;

            // InviterName is already set at this point, which the state messages in the switch
            // below need.
            InvitationRole = nav.InvitationRole;
            OptionalShareMessageInner = nav.OptionalShareMessage;
            CanAccept = nav.CanAccept;
            IsDataLocationVisible = nav.IsDataLocationVisible;
            DataLocation = nav.DataLocation;
            State = nav.State;
            ShowSyncDialog = nav.ShowSyncDialog;
            TresorId = nav.TresorId;

            var forcedUser = _coreService.Cache.UserspaceState.IsV3TresorCreationForced;
            // When TryGetValue fails, isClassic is false and tresorStateHolder is null, so the
            // null-conditional below gives IsDataroom false.
            var isClassic = _coreService.Cache.Tresors.TryGetValue(nav.TresorId, out var tresorStateHolder) && !tresorStateHolder.Proto.IsV3();
            IsDataroom = tresorStateHolder?.Proto.IsDataRoom ?? false;
            IsClassicTresorInvitationForV3ForcedUser = isClassic && forcedUser;
            // The icon path is built from the flag code; for example, flag uae gives
            // ../Images/flags/dro-uae.png.
            IconDataLocation =
                new MultiDpiExtension("../Images/flags/dro-" + nav.DataLocationFlag + ".png")
                    .MyProvideValue();

            // Declined and Left share one message, and unrecognized states get the generic unknown
            // text. Invited and Normal leave StateString unchanged, which is null on a first
            // navigation.
            switch (State)
            {
                case TresorState.Types.State.Deleted:
                    StateString = Resources.InvitationNotification_InvitDelet.FormatSmart(InviterName);
                    break;
                case TresorState.Types.State.Declined:
                case TresorState.Types.State.Left:
                    StateString = Resources.InvitationNotification_InvitDecl.FormatSmart(InviterName);
                    break;
                case TresorState.Types.State.Expired:
                    StateString = Resources.Members_Notification_ExpiredFromInviter.FormatSmart(InviterName);
                    break;
                case TresorState.Types.State.Invited:
                case TresorState.Types.State.Normal:
                    break;
                default:
                    StateString = Resources.InvitationNotification_Unknown;
                    break;
            }

            // Runs without being awaited so navigation completes at once; each navigation starts
            // another timer, but all of them only set the flag to true.
            TaskUtilities.FireAndForgetQuietAsync(SetCanCloseDelayedAsync());
            return ViewModelBase.CompletedTask;
        }

        /// <summary>
        /// Waits one second, then allows the dialog to close.
        /// </summary>
        private async Task SetCanCloseDelayedAsync()
        {
            await Task.Delay(1000);
            _canClose = true;
        }


        /// <summary>
        /// Returns false for about one second after a successful navigation, and stays false when
        /// navigation received an unrecognized parameter.
        /// </summary>
        public override bool CanClose()
        {
            return _canClose;
        }
    }
}
