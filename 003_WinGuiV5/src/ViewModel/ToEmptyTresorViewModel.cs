using Zenlavo.AsyncCore.ManagedWrapper;

namespace WinGuiV5.ViewModel
{
    /// <summary>
    /// One tresor in the empty-trashes dialog: its trash size and whether the user picked it.
    /// A tresor whose trash can be emptied starts picked; a reader's tresor cannot be picked.
    /// </summary>
    public class ToEmptyTresorViewModel : ViewModelBase
    {
        public ToEmptyTresorViewModel(TresorId id, string name, bool isReader, ulong deletedItemInBytes, bool isShared, bool canEmptyTrash)
        {
            Id = id;
            Name = name;
            IsReader = isReader;
            DeletedItemInBytes = deletedItemInBytes;
            IsShared = isShared;
            CanEmptyTrash = canEmptyTrash;
            isSelected = canEmptyTrash && !isReader;
        }

        public TresorId Id { get; }

        public string Name { get; }

        public bool IsReader { get; }

        public ulong DeletedItemInBytes { get; }

        public bool IsShared { get; }

        public bool CanEmptyTrash { get; }

        private bool isSelected;

        public bool IsSelected
        {
            get => isSelected;
            set
            {
                if (isSelected == value)
                {
                    return;
                }

                isSelected = value;
                NotifyPropertyChanged();
            }
        }
    }
}
