/*
 * Tracks the progress of one transfer group for a rename progress dialog by listening to core
 * transfer-group events from construction on. Events are ignored until a caller sets
 * TransferGroupId to a non-default Id. Matching state events are run on the GUI thread and copied
 * into Progress, the item counts and RemainingTime, which feed the ProgressText and
 * RemainingTimeText strings. When the matching group is removed, both handlers are detached and
 * the Id is reset, so later events no longer reach this instance. OnNavigatedTo only takes a
 * header string.
 */
using GalaSoft.MvvmLight.Ioc;
using System;
using System.Windows.Input;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Model.Commands;
using WinGuiV5.Properties;
using WinGuiV5.Services;
using WinGuiV5.Utilities;

namespace WinGuiV5.ViewModel
{
    public class RenameProgressDialogViewModel : DialogViewModel
    {
        private readonly ICoreService _coreService;

        private Id _transferGroupId;
        private double _progress;
        private string _header;
        private ulong _allItemsCount;
        private ulong _completedItemsCount;
        /// <summary>
        /// Starts true; CloseCommand sets it to false just before CloseDialog.
        /// </summary>
        private bool _isOpen = true;
        private TimeSpan _remainingTime;
        private bool _isProgressTextVisible;
        private ICommand _closeCommand;

        public Id TransferGroupId {
            get { return _transferGroupId; }
            set {
                if(_transferGroupId == value)
                    return;

                _transferGroupId = value;
                NotifyPropertyChanged();
            }
        }

        public double Progress {
            get { return _progress; }
            set {
                if(_progress == value)
                    return;

                _progress = value;
                NotifyPropertyChanged();
            }
        }

        public string Header {
            get { return _header; }
            set {
                if (string.Equals(_header, value, StringComparison.Ordinal)) return;
                _header = value;
                NotifyPropertyChanged();
            }
        }

        public ulong AllItemsCount {
            get { return _allItemsCount; }
            private set {
                if(_allItemsCount == value)
                    return;

                _allItemsCount = value;
                // ProgressText is built from both counts, so each count setter also raises a
                // change for it.
                NotifyPropertyChanged(nameof(ProgressText));
                NotifyPropertyChanged();
            }
        }

        public ulong CompletedItemsCount {
            get { return _completedItemsCount; }
            private set {
                if (_completedItemsCount == value)
                    return;

                _completedItemsCount = value;
                NotifyPropertyChanged(nameof(ProgressText));
                NotifyPropertyChanged();
            }
        }

        public bool IsOpen {
            get { return _isOpen; }
            set {
                if(_isOpen == value)
                    return;

                _isOpen = value;
                NotifyPropertyChanged();
            }
        }

        public TimeSpan RemainingTime {
            get { return _remainingTime; }
            private set {
                if(_remainingTime.Equals(value))
                    return;

                _remainingTime = value;
                // RemainingTimeText is derived from this value, so its change is raised with it.
                NotifyPropertyChanged(nameof(RemainingTimeText));
                NotifyPropertyChanged();
            }
        }

        public bool IsProgressTextVisible {
            get { return _isProgressTextVisible; }
            set {
                if(_isProgressTextVisible == value)
                    return;

                _isProgressTextVisible = value;
                NotifyPropertyChanged();
            }
        }

        public string ProgressText {
            get { return SmartFormat.Smart.Format(Resources.MoveCopyRename_Items_Moved, CompletedItemsCount, AllItemsCount); }
        }

        public ICommand CloseCommand {
            get => _closeCommand;
            set {
                if (Equals(_closeCommand, value)) return;
                _closeCommand = value;
                NotifyPropertyChanged();
            }
        }

        public string RemainingTimeText
        {
            get
            {
                // Below one second, including the zero it holds before any state event, the
                // estimating text is shown. Above 60 seconds, minutes are rounded with
                // Math.Round's default to-even rule: 90 s is 1.5 min and gives 2, and 150 s is 2.5
                // min and also gives 2. Exactly 60 s, and anything from 1 s up to that, uses the
                // seconds text.
                if (RemainingTime.TotalSeconds < 1)
                    return Resources.MoveCopyRename_Estimating;

                if (RemainingTime.TotalSeconds > 60)
                    return SmartFormat.Smart.Format(Resources.MoveCopyRename_TimeLeft_Min, Math.Round(RemainingTime.TotalMinutes));

                return SmartFormat.Smart.Format(Resources.MoveCopyRename_TimeLeft_Sec, RemainingTime.TotalSeconds);
            }
        }

        public RenameProgressDialogViewModel() {
            // Resolves the core service from the default container and subscribes at once, so
            // events arrive even before TransferGroupId is set. The Id check in each handler
            // filters them out until then.
            _coreService = SimpleIoc.Default.GetInstance<ICoreService>();
            _coreService.Core.TransferGroupStateEvent += Core_TransferGroupStateEvent;
            _coreService.Core.TransferGroupRemovedEvent += Core_TransferGroupRemovedEvent;

            CloseCommand = new DelegateCommand(arg => {
                IsOpen = false;
                CloseDialog();
            });
        }

        public override void OnNavigatedTo(object parameter) {
            if (parameter is string str)
                Header = str;
        }

        private void Core_TransferGroupRemovedEvent(CoreBase core, ProtoWrapper<Empty> arg) {
            // Only the removal of the tracked group detaches the handlers; removal of any other
            // group is ignored.
            if (TransferGroupId != default(Id) && arg?.Id == TransferGroupId) {
                _coreService.Core.TransferGroupStateEvent -= Core_TransferGroupStateEvent;
                _coreService.Core.TransferGroupRemovedEvent -= Core_TransferGroupRemovedEvent;
                TransferGroupId = default(Id);
            }
        }

        private void Core_TransferGroupStateEvent(CoreBase core, ProtoWrapper<TransferGroupState> arg) {
            if (TransferGroupId != default(Id) && arg?.Id == TransferGroupId) {
                // Updates are run through RunOnGui so that bound properties change on the GUI
                // thread.
                DispatcherExtensions.RunOnGui(() => {
                    // The percentage is floored: 7 of 9 items gives 77.7… and shows 77. The
                    // division is done in double, so an AllItems of 0 yields NaN or infinity
                    // instead of throwing.
                    Progress = Math.Floor((double)arg.Proto.CompletedItems / arg.Proto.AllItems * 100.0);
                    AllItemsCount = arg.Proto.AllItems;
                    CompletedItemsCount = arg.Proto.CompletedItems;
                    // The state's RemainingTime is read as a number of seconds.
                    RemainingTime = TimeSpan.FromSeconds(arg.Proto.RemainingTime);
                    // These repeat what the setters raise, and they also fire when a setter
                    // skipped an unchanged value.
                    NotifyPropertyChanged(nameof(Progress));
                    NotifyPropertyChanged(nameof(RemainingTime));
                    NotifyPropertyChanged(nameof(ProgressText));
                });               
            }
        }
    }
}
