/*
 * Backs the dialog that creates or modifies a file request link. InitializeModify or one of the
 * two InitializeCreate overloads must run first. Each one sets the mode, the destination (tresor,
 * name and relative path) and the email verification flags, reading the verification defaults and
 * permissions from the core service's cached userspace state. Each initializer wires ActionCommand
 * to run the caller's async action with IsBusy set for the duration. Derived texts such as Header,
 * Destination, ActionButtonTitle and ChangeDestinationText have no fields of their own. Every
 * setter they depend on raises a notification for them too, so the bound UI recomputes them.
 */
using System;
using System.Reactive.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using GalaSoft.MvvmLight.Ioc;
using SmartFormat;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Metrics;
using WinGuiV5.Metrics.FileRequest;
using WinGuiV5.Model.Commands;
using WinGuiV5.Services;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.AsyncApiExtensions;
using WinGuiV5.ViewModel.Controls;

namespace WinGuiV5.ViewModel.FileRequestLink
{
    public class FileRequestLinkSettingsViewModel : ViewModelBase
    {
        private readonly ICoreService _coreService;

        public FileRequestLinkSettingsViewModel()
        {
            // The core service is taken from the default SimpleIoc container when the object is
            // built; the initializers read its Cache.UserspaceState each time they run.
            _coreService = SimpleIoc.Default.GetInstance<ICoreService>();
        }

        private bool isBusy;
        public bool IsBusy
        {
            get => isBusy;
            set
            {
                if (isBusy == value)
                {
                    return;
                }

                isBusy = value;
                // Header and ActionButtonTitle both change wording while busy, so they are
                // refreshed together with IsBusy.
                NotifyPropertyChanged(nameof(Header));
                NotifyPropertyChanged(nameof(ActionButtonTitle));
                NotifyPropertyChanged(nameof(IsBusy));
            }
        }

        private TresorId _tresorId;
        public TresorId TresorId
        {
            get => _tresorId;
            set
            {
                if (_tresorId == value)
                {
                    return;
                }

                _tresorId = value;
                // Destination, Header and ChangeDestinationText all test whether TresorId is still
                // default, so all three refresh when it changes.
                NotifyPropertyChanged(nameof(Destination));
                NotifyPropertyChanged(nameof(Header));
                NotifyPropertyChanged(nameof(ChangeDestinationText));
                NotifyPropertyChanged(nameof(TresorId));
            }
        }

        private string _tresorName;

        public string TresorName
        {
            get => _tresorName;
            set
            {
                if (string.Equals(_tresorName, value, StringComparison.Ordinal))
                {
                    return;
                }

                _tresorName = value;
                NotifyPropertyChanged(nameof(Destination));
                NotifyPropertyChanged(nameof(Header));
                NotifyPropertyChanged(nameof(TresorName));
            }
        }

        private string _relPath;

        public string RelPath
        {
            get => _relPath;
            set
            {
                if (string.Equals(_relPath, value, StringComparison.Ordinal))
                {
                    return;
                }

                _relPath = value;
                NotifyPropertyChanged(nameof(Destination));
                NotifyPropertyChanged(nameof(Header));
                NotifyPropertyChanged(nameof(RelPath));
            }
        }

        public string Destination
        {
            get
            {
                // When the destination can still be chosen and no tresor has been picked yet, a
                // placeholder is shown instead of an empty name.
                if (CanChangeDestination && TresorId == default)
                {
                    return Properties.Resources.FRL_Create_DestinationPlaceholder;
                }

                // With no relative path the destination is the tresor itself; otherwise it is the
                // name that MyPath.GetFileName takes from RelPath.
                return string.IsNullOrEmpty(RelPath)
                    ? TresorName
                    : MyPath.GetFileName(RelPath, false);
            }
        }

        private string title;

        public string Title
        {
            get => title;
            set
            {
                if (string.Equals(title, value, StringComparison.Ordinal))
                {
                    return;
                }

                title = value;
                // IsCreateEnabled is computed from the title, so it is notified here as well.
                NotifyPropertyChanged(nameof(IsCreateEnabled));
                NotifyPropertyChanged(nameof(Title));
            }
        }

        /// <summary>
        /// A null or empty title keeps the create button disabled.
        /// </summary>
        public bool IsCreateEnabled => !string.IsNullOrEmpty(Title);

        private bool _isModifying;
        public bool IsModifying
        {
            get => _isModifying;
            private set
            {
                if (_isModifying == value)
                {
                    return;
                }

                _isModifying = value;
                NotifyPropertyChanged(nameof(Header));
                NotifyPropertyChanged(nameof(ActionButtonTitle));
                NotifyPropertyChanged(nameof(IsModifying));
            }
        }

        /// <summary>
        /// A single instance lives as long as this view model; in this class only InitializeModify
        /// configures it.
        /// </summary>
        public ExpirationViewModel ExpirationViewModel { get; } = new ExpirationViewModel();

        private bool _isEmailVerificationVisible;
        public bool IsEmailVerificationVisible
        {
            get => _isEmailVerificationVisible;
            set
            {
                if (_isEmailVerificationVisible == value)
                {
                    return;
                }

                _isEmailVerificationVisible = value;
                NotifyPropertyChanged(nameof(IsEmailVerificationVisible));
            }
        }

        public string Header
        {
            get
            {
                // The quoted destination goes in an anonymous object so that SmartFormat can fill
                // a placeholder named Destination in the resource strings; it is built even for
                // the branches that do not use it.
                var destination = new { Destination = $"\"{Destination}\"" };

                // Modify mode takes precedence over busy, and busy takes precedence over the two
                // create headers, so a busy modification keeps the modify header.
                if (IsModifying)
                {
                    return Properties.Resources.FRL_ModifyLinkHeader;
                }
                else if (IsBusy)
                {
                    return Properties.Resources.FRL_CreatingLinkHeader.FormatSmart(destination);
                }
                else if (CanChangeDestination)
                {
                    return Properties.Resources.FRL_CreateLinkHeader_FromTab;
                }
                else
                {
                    return Properties.Resources.FRL_CreateLinkHeader.FormatSmart(destination);
                }
            }
        }

        /// <summary>
        /// Four outcomes: busy and modifying, busy and creating, idle and modifying, idle and
        /// creating.
        /// </summary>
        public string ActionButtonTitle =>
            IsBusy
                ? IsModifying
                        ? Properties.Resources.ELC_Modifying
                        : Properties.Resources.Tresor_State_Creating
                : IsModifying
                        ? Properties.Resources.MessageBox_Modify
                        : Properties.Resources.MessageBox_Create;

        private ICommand _actionCommand;
        public ICommand ActionCommand
        {
            get => _actionCommand;
            private set
            {
                if (Equals(_actionCommand, value))
                {
                    return;
                }

                _actionCommand = value;
                NotifyPropertyChanged(nameof(ActionCommand));
            }
        }

        private ICommand _changeDestinationCommand;
        public ICommand ChangeDestinationCommand
        {
            get => _changeDestinationCommand;
            private set
            {
                if (Equals(_changeDestinationCommand, value))
                {
                    return;
                }

                _changeDestinationCommand = value;
                NotifyPropertyChanged(nameof(ChangeDestinationCommand));
            }
        }

        private bool _isVerificationRequired;
        public bool IsVerificationRequired
        {
            get => _isVerificationRequired;
            set
            {
                if (_isVerificationRequired == value)
                {
                    return;
                }

                _isVerificationRequired = value;
                // The text explaining why verification cannot be changed depends on this flag.
                NotifyPropertyChanged(nameof(CannotModifyEmailVerificationText));
                NotifyPropertyChanged(nameof(IsVerificationRequired));
            }
        }

        private bool _canModifyEmailVerification;
        public bool CanModifyEmailVerification
        {
            get => _canModifyEmailVerification;
            set
            {
                if (_canModifyEmailVerification == value)
                {
                    return;
                }

                _canModifyEmailVerification = value;
                NotifyPropertyChanged(nameof(CanModifyEmailVerification));
            }
        }

        private bool _didModifyEmailVerification;
        public bool DidModifyEmailVerification
        {
            get => _didModifyEmailVerification;
            set
            {
                if (_didModifyEmailVerification == value)
                {
                    return;
                }

                _didModifyEmailVerification = value;
                NotifyPropertyChanged(nameof(DidModifyEmailVerification));
            }
        }

        /// <summary>
        /// The value comes from the creation metric in InitializeCreateCommon; InitializeModify
        /// does not assign it.
        /// </summary>
        private ModifiableMetricProperty<string> _hasEmailVerification;
        public ModifiableMetricProperty<string> HasEmailVerification
        {
            get => _hasEmailVerification;
            private set
            {
                if (Equals(_hasEmailVerification, value))
                {
                    return;
                }

                _hasEmailVerification = value;
                NotifyPropertyChanged(nameof(HasEmailVerification));
            }
        }

        private int SecondsToDays(ulong seconds)
        {
            // Rounds to the nearest whole day with Math.Round's default rounding to even, so
            // 129600 s (1.5 days) gives 2 and 216000 s (2.5 days) also gives 2.
            return (int)Math.Round(TimeSpan.FromSeconds(seconds).TotalDays);
        }

        public void InitializeModify(ProtoWrapper<FileRequestLinkState> fileRequest, string tresorName, FileRequestModified metric, Func<object, Task> action, Action changeDestination)
        {
            // Modify mode always allows the destination to be changed through the callback given
            // below.
            IsModifying = true;
            CanChangeDestination = true;
            TresorId = fileRequest.TresorId;
            TresorName = tresorName;
            RelPath = fileRequest.Proto.Path;
            Title = fileRequest.Proto.Title;

            var userspaceState = _coreService.Cache.UserspaceState;
            IsVerificationRequired = fileRequest.Proto.IsVerified;
            CanModifyEmailVerification = userspaceState.CanModifyFileRequestLinkVerificationStatus;
            // The email verification section stays hidden when modifying, whatever the permissions
            // allow.
            IsEmailVerificationVisible = false;

            var currentExpirationDate = fileRequest.Proto.IsExpirationDateSet ? fileRequest.Proto.ExpirationDate : 0;
            // Seconds left until the current expiration date; this is negative if the date has
            // already passed.
            var currentExpirationTimeInSeconds = fileRequest.Proto.IsExpirationDateSet ? currentExpirationDate - DateTime.Now.ToUnixTime() : 0;

            // With no expiration date set, the default duration from the userspace state is used
            // as the starting value. A date that has already passed gives a negative difference,
            // which is treated as 0.
            var currentExpirationInDays = SecondsToDays(fileRequest.Proto.IsExpirationDateSet ? (ulong)Math.Max(0L, currentExpirationTimeInSeconds) : userspaceState.DefaultFileRequestLinkExpirationTime);
            // Remaining allowance is the creation time plus the maximum lifetime minus now. For
            // example, with a 30-day maximum (2592000 s) and a link created 10 days ago, 1728000 s
            // remain, which is 20 days. A current expiration of 25 days is then reduced to 20 by
            // the Math.Min below.
            var remainingExpirationTime = fileRequest.Proto.CreationDate + (long)userspaceState.MaximumFileRequestLinkExpirationTime - DateTime.Now.ToUnixTime();
            var maximumExpirationInDays = SecondsToDays((ulong)Math.Max(0L, remainingExpirationTime));
            currentExpirationInDays = Math.Min(currentExpirationInDays, maximumExpirationInDays);

            // A fresh metric property is attached to the modification metric and then passed to
            // the expiration view model's Initialize as its metric.
            metric.Expiration = new ModifiableMetricProperty<string>("expiration", "modified_expiration", ExpirationViewModel.GetExpirationMetricValue());
            // The allowed range runs from 1 day up to the remaining allowance; whether the toggle
            // and the day input are enabled follows the userspace permissions.
            ExpirationViewModel.Initialize(fileRequest.Proto.IsExpirationDateSet, currentExpirationInDays, minimumValue: 1, maximumValue: maximumExpirationInDays, isToggleEnabled: userspaceState.CanModifyFileRequestLinkExpirationTimeToggle, isInputEnabled: userspaceState.CanModifyFileRequestLinkExpirationTimeDays, metric: metric.Expiration);

            ActionCommand = new AsyncDelegateCommand(async arg => {
                // IsBusy is set before awaiting, so the busy header and button title show until
                // the caller's action completes.
                IsBusy = true;

                // Perform time-consuming Create/Modify here so IsBusy is updated until the link is finished being created
                await action.Invoke(arg);

                IsBusy = false;
            });

            ChangeDestinationCommand = new DelegateCommand(_ => {
                // Properties will be updated when choosing another tresor/folder
                changeDestination.Invoke();
            });
        }

        private void InitializeCreateCommon(FileRequestCreated metric, Func<object, Task> action)
        {
            IsModifying = false;
            // The metric property is kept so that ActionCommand can fill it in when the user
            // confirms.
            HasEmailVerification = metric.HasEmailVerification;

            var userspaceState = _coreService.Cache.UserspaceState;

            IsVerificationRequired = userspaceState.DefaultFileRequestLinkEmailVerificationEnabled;
            CanModifyEmailVerification = userspaceState.CanModifyFileRequestLinkVerificationStatus;
            // The verification option is shown only if it is on by default or the user is allowed
            // to change it; if neither holds, it is hidden.
            IsEmailVerificationVisible = IsVerificationRequired ||
                                         CanModifyEmailVerification;

            ActionCommand = new AsyncDelegateCommand(async arg =>
            {
                // Perform metric update here because it's easier to access bindings
                HasEmailVerification.Value = IsVerificationRequired.ToMetricsBool();
                HasEmailVerification.WasModified = DidModifyEmailVerification;

                IsBusy = true;

                // Perform time-consuming Create/Modify here so IsBusy is updated until the link is finished being created
                await action.Invoke(arg);

                IsBusy = false;
            });
        }

        /// <summary>
        /// Overload for a fixed destination. The destination cannot be changed and no
        /// ChangeDestinationCommand is assigned; the header names the given destination.
        /// </summary>
        public void InitializeCreate(TresorId tresorId, string tresorName, string relPath, FileRequestCreated metric, Func<object, Task> action)
        {
            InitializeCreateCommon(metric, action);
            // The common setup runs first and sets IsModifying to false; the destination values
            // are assigned afterwards.
            CanChangeDestination = false;
            TresorId = tresorId;
            TresorName = tresorName;
            RelPath = relPath;
        }

        /// <summary>
        /// Overload for when no destination is given. TresorId stays default until the callback
        /// sets it, so Destination shows the placeholder and ChangeDestinationText asks the user to
        /// choose one.
        /// </summary>
        public void InitializeCreate(FileRequestCreated metric, Func<object, Task> action, Action changeDestination)
        {
            InitializeCreateCommon(metric, action);
            CanChangeDestination = true;
            ChangeDestinationCommand = new DelegateCommand(_ => {
                // Properties will be updated when choosing another tresor/folder
                changeDestination.Invoke();
            });
        }

        private bool _canChangeDestination;
        public bool CanChangeDestination
        {
            get => _canChangeDestination;
            private set
            {
                if (_canChangeDestination == value)
                {
                    return;
                }

                _canChangeDestination = value;
                // Destination, Header and ChangeDestinationText all branch on this flag, so they
                // refresh with it.
                NotifyPropertyChanged(nameof(Destination));
                NotifyPropertyChanged(nameof(Header));
                NotifyPropertyChanged(nameof(ChangeDestinationText));
                NotifyPropertyChanged(nameof(CanChangeDestination));
            }
        }

        public string ChangeDestinationText
        {
            get
            {
                if (CanChangeDestination)
                {
                    // The text prompts the user to choose a destination while no tresor is set,
                    // and to change it once one has been picked.
                    return TresorId == default
                        ? Properties.Resources.FRL_Create_ChooseDestination
                        : Properties.Resources.FRL_Create_ChangeDestination;
                }

                // With a fixed destination there is nothing to offer, so the text is empty.
                return string.Empty;
            }
        }

        /// <summary>
        /// Explains the locked verification state according to whether verification is currently
        /// required.
        /// </summary>
        public string CannotModifyEmailVerificationText =>
            IsVerificationRequired
                ? Properties.Resources.FRL_Modify_VerificationRequired
                : Properties.Resources.FRL_Modify_VerificationDisabled;
    }
}
