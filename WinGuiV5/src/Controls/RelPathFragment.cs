/*
 * Bindable item for one piece of a relative path: it holds the fragment text, its position and
 * whether it is the final piece. ViewModelBase change notifications are raised only when a value
 * actually changes.
 */
using System;
using WinGuiV5.ViewModel;

namespace WinGuiV5.Controls
{
    public class RelPathFragment : ViewModelBase
    {
        private string pathFragment;
        private int index;
        private bool isLast;

        public string PathFragment
        {
            get { return pathFragment; }
            set
            {
                // Ordinal comparison, so a change in letter case alone still counts as a change
                // and notifies.
                if (string.Equals(pathFragment, value, StringComparison.Ordinal))
                    return;

                pathFragment = value;
                NotifyPropertyChanged("PathFragment");
            }
        }

        public int Index
        {
            get { return index; }
            set
            {
                if (index == value)
                    return;

                index = value;
                NotifyPropertyChanged("Index");
            }
        }

        public bool IsLast
        {
            get { return isLast; }
            set
            {
                if (isLast == value)
                    return;

                isLast = value;
                NotifyPropertyChanged("IsLast");
            }
        }

        /// <summary>
        /// Assigns through the setters; an index of 0 or a null fragment matches the defaults and
        /// raises nothing, and IsLast stays false until set.
        /// </summary>
        public RelPathFragment(string pathFragment, int index)
        {
            PathFragment = pathFragment;
            Index = index;
        }
    }
}
