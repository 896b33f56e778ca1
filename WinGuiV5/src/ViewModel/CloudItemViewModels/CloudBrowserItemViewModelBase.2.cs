/*
 * Holds the shared state and sort contract for items shown in a cloud browser list. Each item gets
 * a tresor id, a relative path and a trash flag at construction, and these never change
 * afterwards. Subclasses supply the name, the group type and the sort keys. Selection and
 * drop-hover flags raise change notifications only when their stored value actually changes.
 * Subclasses also decide whether an item may be selected, what a double-click does and which
 * content type a selection represents.
 */
using Zenlavo.AsyncCore.ManagedWrapper;

namespace WinGuiV5.ViewModel.CloudItemViewModels
{
    public abstract class CloudBrowserItemViewModelBase : ViewModelBase, ICloudBrowserItemViewModel, ISelectedContentOperator
    {
        private bool _isSelected;

        private bool _isDropHovered;

        public TresorId TresorId { get; }

        public string RelPath { get; }

        public bool IsTrash { get; }

        public abstract string Name { get; }

        public abstract CloudBrowserGroupType GroupType { get; }

        public abstract string NameSorting { get; }

        /// <summary>
        /// The optional sort keys default to false or an empty string, so every subclass that does
        /// not override them has equal keys on these columns.
        /// </summary>
        public virtual bool LockSorting => false;

        public virtual string DataLocationSorting => string.Empty;

        public virtual string PathSorting { get; } = "";
        public abstract long ModificationDateSorting { get; }
        public abstract uint SharingSorting { get; }
        public abstract ulong SizeSorting { get; }

        public bool IsDropHovered
        {
            get
            {
                return _isDropHovered;
            }

            set
            {
                CloudBrowserItemViewModelBase viewModel = this;
                // Repeated writes of the same value skip both the assignment and the
                // PropertyChanged notification.
                if (!(_isDropHovered == value))
                {
                    _isDropHovered = value;
                    viewModel.NotifyPropertyChanged(nameof(IsDropHovered));
                }
            }
        }

        /// <summary>
        /// The IsSelected setter reads this on every change, so an override returning false stops
        /// the item from ever holding true.
        /// </summary>
        public virtual bool CanBeSelected => true;

        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }
            set
            {
                CloudBrowserItemViewModelBase viewModel = this;
                if (_isSelected != value)
                {
                    if (CanBeSelected)
                    {
                        _isSelected = value;
                        viewModel.NotifyPropertyChanged(nameof(IsSelected));
                    }
                    else
                    {
                        // When selection is not allowed, a write of true is stored as false but a
                        // notification is still raised, so a bound view that pushed true reads the
                        // property again and shows the item unselected.
                        _isSelected = false;
                        viewModel.NotifyPropertyChanged(nameof(IsSelected));
                    }
                }
            }
        }

        /// <summary>
        /// These identity values are stored only here, because the properties are get-only.
        /// </summary>
        protected CloudBrowserItemViewModelBase(TresorId tresorId, string relPath, bool isTrash)
        {
            TresorId = tresorId;
            RelPath = relPath;
            IsTrash = isTrash;
        }

        public abstract void HandleDoubleClick();

        public abstract SelectedContentType GetContentType();
    }
}
