/*
 * Common base for rows in the cloud browser. It stores the item's tresor, relative path and trash
 * flag, and declares the sort keys and copy/move checks that subclasses supply. It also tracks
 * selection and drop-hover state with change notification. The details-more command resolves the
 * context menu factory from the container when it runs and opens the menu for this item.
 */
using System.Windows.Input;
using GalaSoft.MvvmLight.Ioc;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Enums;
using WinGuiV5.Model.Commands;
using WinGuiV5.Properties;
using WinGuiV5.View.ContextMenuFactory;
using WinGuiV5.Utilities;

namespace WinGuiV5.ViewModel.CloudItemViewModels
{
    public abstract class CloudBrowserItemViewModelBase : ViewModelBase, ICloudBrowserItemViewModel, ISelectedContentOperator
    {
        public TresorId TresorId { get; }
        public string RelPath { get; }
        public bool IsTrash { get; }

        public abstract string Name { get; }

        /// <summary>
        /// Defaults to the display name, and subclasses may override it.
        /// </summary>
        public virtual string AutomationId => Name;
        public abstract CloudBrowserGroupType GroupType { get; }

        public virtual bool LockSorting => false;
        public virtual bool IsFirstSorting => false;

        public abstract string NameSorting { get; }
        public abstract long ModificationDateSorting { get; }
        public abstract uint SharingSorting { get; }
        public abstract ulong SizeSorting { get; }
        public virtual string DataLocationSorting => string.Empty;
        public virtual string PathSorting { get; } = "";
        
        private bool _isSelected;
        private bool _isDropHovered;
        private ICommand _openDetailsMoreContextMenuCommand;

        protected CloudBrowserItemViewModelBase(TresorId tresorId, string relPath, bool isTrash)
        {
            TresorId = tresorId;
            RelPath = relPath;
            IsTrash = isTrash;

            OpenDetailsMoreContextMenuCommand = new DelegateCommand(_ => OpenDetailsMoreContextMenu());
        }

        public abstract void HandleDoubleClick();

        public bool IsDropHovered
        {
            get => _isDropHovered;
            set => SetField(ref _isDropHovered, value);
        }

        public virtual bool CanBeSelected => true;
        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                // Returns early when the value is unchanged, so no notification is raised.
                if (_isSelected == value)
                {
                    return;
                }

                if (CanBeSelected)
                {
                    SetField(ref _isSelected, value);
                }
                else
                {
                    _isSelected = false;
                    NotifyPropertyChanged(nameof(IsSelected));
                }
            }
        }
        public abstract CanCopyResult CanCopy();
        public abstract CanMoveResult CanMove();

        public void OpenDetailsMoreContextMenu()
        {
            // The factory is fetched on each call rather than held in a field, with DetailsMore
            // given as the metrics source.
            SimpleIoc.Default.GetInstance<CloudBrowserContextMenuFactory>().OpenContextMenu(this, MetricsSource.DetailsMore);
        }

        public ICommand OpenDetailsMoreContextMenuCommand
        {
            get => _openDetailsMoreContextMenuCommand;
            set => SetField(ref _openDetailsMoreContextMenuCommand, value);
        }

        public abstract SelectedContentType GetContentType();
    }
}
