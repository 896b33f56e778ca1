using System.IO;
using System.Windows.Input;

namespace WinGuiV5.ViewModel.BoxcryptorMigration
{
    /// <summary>
    /// One folder of the Boxcryptor drive in the migration picker, grouped by its provider. A
    /// change of IsSelected runs the picker's selection-changed command.
    /// </summary>
    public class FolderViewModel : ViewModelBase
    {
        private readonly ICommand _selectionChangedCommand;
        private bool _isSelected;

        public FolderViewModel(DirectoryInfo directoryInfo, string group, ICommand selectionChangedCommand)
        {
            DirectoryInfo = directoryInfo;
            Group = group;
            _selectionChangedCommand = selectionChangedCommand;
        }

        public DirectoryInfo DirectoryInfo { get; }

        public string Group { get; }

        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                if (_isSelected == value) return;
                _isSelected = value;
                NotifyPropertyChanged(nameof(IsSelected));
                _selectionChangedCommand?.Execute(this);
            }
        }
    }

    /// <summary>
    /// A provider group of the migration picker with the checked state its header asks for.
    /// </summary>
    public class GroupViewModel
    {
        public GroupViewModel(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public bool IsSelected { get; set; }
    }
}
