/*
 * Supplies small view-model types for selection lists of tresors and activity filters, plus an
 * equality comparer for activities. The two selectable view models share a pattern: every setter
 * returns early when the value is unchanged and otherwise stores it and raises
 * NotifyPropertyChanged. Each starts with IsSelected and OriginalSelected equal, so a later
 * difference means the selection was toggled.
 */
using System;
using System.Collections.Generic;
using Zenlavo.AsyncCore.ManagedWrapper;
using Garrimex.Asyncapi.Messages;

namespace WinGuiV5.ViewModel
{
    /// <summary>
    /// Treats two activities as the same item when their ObjectPath strings match, ignoring every
    /// other field. Both activities must be non-null.
    /// </summary>
    internal class RecentItemNameComparer : IEqualityComparer<ActivityGroup.Types.Activity>
    {
        public bool Equals(ActivityGroup.Types.Activity x, ActivityGroup.Types.Activity y)
        {
            // The static string.Equals does an ordinal comparison and returns true when both paths
            // are null.
            return string.Equals(x.ObjectPath, y.ObjectPath);
        }

        public int GetHashCode(ActivityGroup.Types.Activity obj)
        {
            // This hash depends only on ObjectPath so it agrees with Equals. A null ObjectPath
            // throws here, even though Equals accepts it.
            return obj.ObjectPath.GetHashCode();
        }
    }

    public class SelectableTresorViewModel : ViewModelBase
    {
        private ProtoWrapper<TresorState> _tresor;
        public ProtoWrapper<TresorState> Tresor
        {
            get { return _tresor; }
            set
            {
                // The static object.Equals returns true for the same reference or two nulls, and
                // otherwise defers to the wrapper's own Equals override.
                if (Equals(_tresor, value))
                    return;

                _tresor = value;
                NotifyPropertyChanged("Tresor");
            }
        }

        private bool _isSelected;
        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                if (_isSelected == value)
                    return;

                _isSelected = value;
                NotifyPropertyChanged("IsSelected");
            }
        }

        private bool _originalSelected;
        public bool OriginalSelected
        {
            get { return _originalSelected; }
            // The setter is private and only the constructor calls it, so the value stays at the
            // initial selection for the object's lifetime.
            private set
            {
                if (_originalSelected == value)
                    return;

                _originalSelected = value;
                NotifyPropertyChanged("OriginalSelected");
            }
        }

        public SelectableTresorViewModel(bool isSelected)
        {
            IsSelected = isSelected;
            OriginalSelected = isSelected;
        }
    }

    public class ActivityFilterViewModel : ViewModelBase
    {
        private ActivityGroup.Types.Action _activity;
        public ActivityGroup.Types.Action Activity
        {
            get { return _activity; }
            set
            {
                if (_activity == value)
                    return;

                _activity = value;
                // Activity_GUI is computed from Activity, so bindings to it must be told to
                // re-read it whenever Activity changes.
                NotifyPropertyChanged("Activity_GUI");
                NotifyPropertyChanged("Activity");
            }
        }
        public string Activity_GUI
        {
            get
            {
                switch (Activity)
                {
                    case ActivityGroup.Types.Action.Create:
                        return Properties.Resources.Recents_ActivityFilter_Create;
                    case ActivityGroup.Types.Action.Edit:
                        return Properties.Resources.Recents_ActivityFilter_Edit;
                    case ActivityGroup.Types.Action.Delete:
                        return Properties.Resources.Recents_ActivityFilter_Delete;
                    case ActivityGroup.Types.Action.Rename:
                        return Properties.Resources.Recents_ActivityFilter_Rename;
                    case ActivityGroup.Types.Action.Copy:
                        return Properties.Resources.Recents_ActivityFilter_Copy;
                    case ActivityGroup.Types.Action.Move:
                        return Properties.Resources.Recents_ActivityFilter_Move;
                    case ActivityGroup.Types.Action.Movetotrash:
                        return Properties.Resources.Recents_ActivityFilter_MoveToTrash;
                    case ActivityGroup.Types.Action.Restore:
                        return Properties.Resources.Recents_ActivityFilter_Restore;
                    // Any action without a case above, including values added later to the enum,
                    // shows as an empty label.
                    default:
                        return "";
                }
            }
        }

        private bool _isSelected;
        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                if (_isSelected == value)
                    return;

                _isSelected = value;
                NotifyPropertyChanged("IsSelected");
            }
        }

        private bool _originalSelected;
        public bool OriginalSelected
        {
            get { return _originalSelected; }
            // Unlike the tresor view model, this setter is public, so callers can move the
            // baseline, for example after applying the current selection.
            set
            {
                if (_originalSelected == value)
                    return;

                _originalSelected = value;
                NotifyPropertyChanged("OriginalSelected");
            }
        }

        public ActivityFilterViewModel(bool isSelected)
        {
            OriginalSelected = isSelected;
            IsSelected = isSelected;
        }

    }
}
