/*
 * Wraps one TransferState message as a bindable row in the sync status list, exposing its path,
 * direction, progress and error. UpdateState swaps in a new message, which raises notifications
 * for every property derived from it, and then recomputes the file name from the relative path.
 */
using System;
using Zenlavo.AsyncApi.Messages;
using WinGuiV5.Utilities;

namespace WinGuiV5.ViewModel.GlobalSyncStatusViewModels
{
    public class SyncFileItemViewModel : ViewModelBase
    {
        private TransferState state;
        private string name;

        /// <summary>
        /// Private, because the public members read through it; the setter therefore notifies every
        /// derived property, and it skips all of them when the new message is Equal to the current
        /// one.
        /// </summary>
        private TransferState State
        {
            get => state;
            set
            {
                if (Equals(state, value))
                {
                    return;
                }

                state = value;
                this.NotifyPropertyChanged(nameof(RelPath));
                this.NotifyPropertyChanged(nameof(IsDirectory));
                this.NotifyPropertyChanged(nameof(Progress));
                this.NotifyPropertyChanged(nameof(ProgressGui));
                this.NotifyPropertyChanged(nameof(IsCloseToFinish));
                this.NotifyPropertyChanged(nameof(Error));
                this.NotifyPropertyChanged(nameof(IsInError));
                this.NotifyPropertyChanged(nameof(Type));
                this.NotifyPropertyChanged(nameof(TypeGui));
                this.NotifyPropertyChanged(nameof(State));
            }
        }
        public string Name
        {
            get => name;
            private set
            {
                if (string.Equals(name, value, StringComparison.Ordinal)) return;
                name = value;
                this.NotifyPropertyChanged(nameof(Name));
            }
        }

        public string RelPath => State.RelPath;
        public bool IsDirectory => State.IsDirectory;
        public double Progress => State.Progress;
        public Error Error => State.Error;
        public TransferState.Types.Type Type => State.Type;

        /// <summary>
        /// A direction arrow followed by the text from CommonUtils.Percentage; any type other than
        /// Download or Upload gives only the percentage text.
        /// </summary>
        public string ProgressGui => TypeGui + CommonUtils.Percentage(Progress, 3);
        public bool IsInError => Error != null;

        /// <summary>
        /// True once Progress exceeds Consts.ProgressCountsAsFinishedThreshold; equal to the
        /// threshold still counts as unfinished.
        /// </summary>
        public bool IsCloseToFinish => Progress > Consts.ProgressCountsAsFinishedThreshold;

        public string TypeGui => Type switch
        {
            TransferState.Types.Type.Download => "↓ ",
            TransferState.Types.Type.Upload => "↑ ",
            _ => string.Empty
        };

        public SyncFileItemViewModel(TransferState state)
        {
            UpdateState(state);
        }

        public void UpdateState(TransferState state)
        {
            State = state;
            // The name is derived from RelPath, so it must be read after State is replaced.
            Name = MyPath.GetFileName(RelPath, false);
            // Raised even when the State setter returned early for an equal message.
            NotifyPropertyChanged(nameof(ProgressGui));
        }
    }
}
