/*
 * Represents one activity-type option in a filter list, pairing an action with a localized label
 * and a selection flag. OriginalSelected keeps the selection the item was created with, while
 * IsSelected tracks the current choice, which lets the two be compared to find or undo a pending
 * change. Each setter skips the change notification when the value is unchanged.
 */
using Zenlavo.AsyncApi.Messages;
using WinGuiV5.Properties;

namespace WinGuiV5.ViewModel
{
	public class ActivityFilterViewModel : ViewModelBase
    {
        private ActivityGroup.Types.Action _activity;
        private bool _isSelected;
        private bool _originalSelected;

        public ActivityGroup.Types.Action Activity
        {
            get
            {
                return _activity;
            }
            set
            {
                if (_activity == value) return;
                _activity = value;
                // ActivityGui is computed from Activity and has no setter of its own, so it must
                // be announced here or a bound label would keep showing the old text.
                NotifyPropertyChanged("ActivityGui");
                NotifyPropertyChanged("Activity");
            }
        }

        public string ActivityGui
        {
            get
            {
                // Each known action maps to its localized resource string. For example,
                // Action.MoveToTrash yields Recents_ActivityFilter_MoveToTrash, while
                // PermissionsAccepted uses the Accept entry rather than one named after itself.
                switch (Activity)
                {
                    case ActivityGroup.Types.Action.Create:
                        {
						    return Resources.Recents_ActivityFilter_Create;
                        }
                    case ActivityGroup.Types.Action.Edit:
                        {
						    return Resources.Recents_ActivityFilter_Edit;
                        }
                    case ActivityGroup.Types.Action.Delete:
                        {
						    return Resources.Recents_ActivityFilter_Delete;
                        }
                    case ActivityGroup.Types.Action.Rename:
                        {
						    return Resources.Recents_ActivityFilter_Rename;
                        }
                    case ActivityGroup.Types.Action.Copy:
                        {
						    return Resources.Recents_ActivityFilter_Copy;
                        }
                    case ActivityGroup.Types.Action.Move:
                        {
						    return Resources.Recents_ActivityFilter_Move;
                        }
                    case ActivityGroup.Types.Action.MoveToTrash:
                        {
						    return Resources.Recents_ActivityFilter_MoveToTrash;
                        }
                    case ActivityGroup.Types.Action.Restore:
                        {
						    return Resources.Recents_ActivityFilter_Restore;
                        }
                    case ActivityGroup.Types.Action.PermissionsAccepted:
                        {
						    return Resources.Recents_ActivityFilter_Accept;
                        }
                    // Any other action value yields an empty label rather than throwing.
                    default:
                        {
                            return "";
                        }
                }
            }
        }

        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }
            set
            {
                // Equal values return early, so assigning the current state raises no
                // PropertyChanged event.
                if (_isSelected == value) return;
                _isSelected = value;
                NotifyPropertyChanged("IsSelected");
            }
        }

        public bool OriginalSelected
        {
            get
            {
                return _originalSelected;
            }
            set
            {
                if (_originalSelected == value) return;
                _originalSelected = value;
                NotifyPropertyChanged("OriginalSelected");
            }
        }

        /// <summary>
        /// Both flags start with the same value, so a freshly built filter shows no difference
        /// between its original and current selection.
        /// </summary>
        public ActivityFilterViewModel(bool isSelected)
        {
            OriginalSelected = isSelected;
            IsSelected = isSelected;
        }
    }
}
