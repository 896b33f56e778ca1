/*
 * Presents one file transfer in the global sync status list. It wraps a TransferState and exposes
 * the transfer's path, direction, progress and error as bindable properties, and it derives a
 * display name from the relative path. UpdateState replaces the wrapped state, and the private
 * State setter raises a change for every property read from it.
 */
using System;
using Zenlavo.AsyncApi.Messages;
using WinGuiV5.Utilities;

namespace WinGuiV5.ViewModel.GlobalSyncStatusViewModels
{
    public class SyncFileItemViewModel : ViewModelBase
    {
        private string name;
        private TransferState state;

        public string Name
        {
            get
            {
                return name;
            }

            private set
            {
                if (string.Equals(name, value, StringComparison.Ordinal))
                {
                    return;
                }

                name = value;
                this.NotifyPropertyChanged(() => this.Name);
            }
        }

        /// <summary>
        /// Private, so only UpdateState can change it; when Equals reports the new state equal to
        /// the current one, no notification is raised.
        /// </summary>
        private TransferState State
        {
            get
            {
                return state;
            }

            set
            {
                if (Equals(state, value))
                {
                    return;
                }

                state = value;
                NotifyPropertyChanged(() => RelPath);
                NotifyPropertyChanged(() => IsDirectory);
                NotifyPropertyChanged(() => Progress);
                NotifyPropertyChanged(() => ProgressGui);
                NotifyPropertyChanged(() => IsCloseToFinish);
                NotifyPropertyChanged(() => Error);
                NotifyPropertyChanged(() => IsInError);
                NotifyPropertyChanged(() => Type);
                NotifyPropertyChanged(() => TypeGui);
                NotifyPropertyChanged(() => State);
            }
        }

        public string RelPath
        {
            get { return State.RelPath; }
        }

        public bool IsDirectory
        {
            get { return State.IsDirectory; }
        }

        public double Progress
        {
            get { return State.Progress; }
        }

        public string ProgressGui
        {
            // Combines the direction arrow from TypeGui with the formatted percentage, so an
            // upload starts with the up arrow and a space.
            get { return TypeGui + CommonUtils.Percentage(Progress); }
        }

        public Error Error
        {
            get { return State.Error; }
        }

        public bool IsInError
        {
            get { return Error != null; }
        }

        public bool IsCloseToFinish
        {
            // True only when Progress is strictly above Consts.ProgressCountsAsFinishedThreshold;
            // a value equal to it does not count.
            get { return Progress > Consts.ProgressCountsAsFinishedThreshold; }
        }

        public TransferState.Types.Type Type
        {
            get { return State.Type; }
        }

        public string TypeGui
        {
            get
            {
                switch (Type)
                {
                    case TransferState.Types.Type.Download:
                        return "↓ ";
                    case TransferState.Types.Type.Upload:
                        return "↑ ";
                    // Transfer types other than Download and Upload get no arrow.
                    default:
                        return string.Empty;
                }
            }
        }

        public SyncFileItemViewModel(TransferState state)
        {
            UpdateState(state);
        }

        /// <summary>
        /// Name is read from the new RelPath after State is set. ProgressGui is raised again
        /// explicitly, so it refreshes even when the State setter returned early.
        /// </summary>
        public void UpdateState(TransferState state)
        {
            State = state;
            Name = MyPath.GetFileName(RelPath);
            NotifyPropertyChanged(() => ProgressGui);
        }
    }
}
