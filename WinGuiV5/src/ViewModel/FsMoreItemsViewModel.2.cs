/*
 * Backs the action area above the item list: it holds the selected file and folder counts, builds
 * a header text from them, and exposes download, delete, permanent-delete and restore commands.
 * The main constructor copies the selection state from a host CloudBrowserViewModel. It wires each
 * command to pass the host's SelectedItems to the matching host command, then turns
 * IsOperationsAvailable off. Every setter returns early on an unchanged value and otherwise raises
 * a change notification. The count setters also notify the values computed from them.
 */
#region

using System.Linq;
using System.Windows.Input;
using WinGuiV5.Model;
using static SmartFormat.Smart;

#endregion

namespace WinGuiV5.ViewModel {
    /// <summary>
    /// Headers, statistics and actions in the more items section right above the item list
    /// </summary>
    public class FsMoreItemsViewModel : ViewModelBase {
        int _selectedFileCount;
        int _selectedDirectoryCount;
        ICommand _downloadItemsCommand;
        ICommand _deleteItemsCommand;
        ICommand _deleteItemsPermanentlyCommand;
        ICommand _restoreCommand;
        /// <summary>
        /// Set only by the parameterised constructor; the parameterless constructor leaves it null
        /// and assigns no commands.
        /// </summary>
        readonly CloudBrowserViewModel hostViewModel;
        /// <summary>
        /// The three trash flags are copied as given from the constructor; nothing here keeps them
        /// mutually exclusive.
        /// </summary>
        bool _isOnlyTrashedItems;
        bool _isTrashedAndNormalItems;
        bool _isOnlyNormalItems;

        /// <summary>
        /// Header for the action menu above the item list (depends on the number of selected items)
        /// </summary>
        public string Header => SelectedFileCount > 0 && SelectedDirectoryCount > 0
            ? Format("{0} {0:file|files} and {1} {1:folder|folders}", SelectedFileCount, SelectedDirectoryCount)
            : SelectedFileCount > 0
                ? Format("{0} {0:file|files} selected", SelectedFileCount)
                : SelectedDirectoryCount > 0 ? Format("{0} {0:folder|folders} selected", SelectedDirectoryCount) : "No selected items";

        /// <summary>
        /// Header picks one of four texts from this count and SelectedDirectoryCount, using
        /// SmartFormat's plural choice. For example, 1 file and 3 folders gives "1 file and 3
        /// folders", 2 files and 0 folders gives "2 files selected", and 0 and 0 gives "No selected
        /// items".
        /// </summary>
        public int SelectedFileCount {
            get => _selectedFileCount;
            set {
                if (_selectedFileCount == value) {
                    return;
                }

                _selectedFileCount = value;
                // Header and SelectedItemCount are computed from this count and hold no state, so
                // bindings only refresh them if they are notified here too.
                NotifyPropertyChanged("Header");
                NotifyPropertyChanged("SelectedItemCount");
                NotifyPropertyChanged("SelectedFileCount");
            }
        }

        public int SelectedDirectoryCount {
            get => _selectedDirectoryCount;
            set {
                if (_selectedDirectoryCount == value) {
                    return;
                }

                // Same pattern as SelectedFileCount: the derived Header and SelectedItemCount must
                // be re-notified alongside the count itself.
                _selectedDirectoryCount = value;
                NotifyPropertyChanged("Header");
                NotifyPropertyChanged("SelectedItemCount");
                NotifyPropertyChanged("SelectedDirectoryCount");
            }
        }

        public int SelectedItemCount => SelectedFileCount + SelectedDirectoryCount;

        public ICommand DownloadItemsCommand {
            get => _downloadItemsCommand;
            set {
                if (Equals(_downloadItemsCommand, value)) {
                    return;
                }

                _downloadItemsCommand = value;
                NotifyPropertyChanged("DownloadItemsCommand");
            }
        }

        public ICommand DeleteItemsCommand {
            get => _deleteItemsCommand;
            set {
                if (Equals(_deleteItemsCommand, value)) {
                    return;
                }

                _deleteItemsCommand = value;
                NotifyPropertyChanged("DeleteItemsCommand");
            }
        }

        public ICommand DeleteItemsPermanentlyCommand {
            get => _deleteItemsPermanentlyCommand;
            set {
                if (Equals(_deleteItemsPermanentlyCommand, value)) {
                    return;
                }

                _deleteItemsPermanentlyCommand = value;
                NotifyPropertyChanged("DeleteItemsPermanentlyCommand");
            }
        }

        public ICommand RestoreCommand {
            get => _restoreCommand;
            set {
                if (Equals(_restoreCommand, value)) {
                    return;
                }

                _restoreCommand = value;
                NotifyPropertyChanged("RestoreCommand");
            }
        }

        /// <summary>
        /// Fixed at true whatever the selection is.
        /// </summary>
        public bool IsDownloadAvailable => true;

        /// <summary>
        /// Starts true, so the parameterless constructor leaves operations enabled.
        /// </summary>
        bool _isOperationsAvailable = true;

        public bool IsOperationsAvailable {
            get => _isOperationsAvailable;
            set {
                if (_isOperationsAvailable == value) {
                    return;
                }

                _isOperationsAvailable = value;
                NotifyPropertyChanged("IsOperationsAvailable");
            }
        }

        public bool IsOnlyTrashedItems {
            get => _isOnlyTrashedItems;
            set {
                if (_isOnlyTrashedItems == value) {
                    return;
                }

                _isOnlyTrashedItems = value;
                NotifyPropertyChanged("IsOnlyTrashedItems");
            }
        }

        public bool IsTrashedAndNormalItems {
            get => _isTrashedAndNormalItems;
            set {
                if (_isTrashedAndNormalItems == value) {
                    return;
                }

                _isTrashedAndNormalItems = value;
                NotifyPropertyChanged("IsTrashedAndNormalItems");
            }
        }

        public bool IsOnlyNormalItems {
            get => _isOnlyNormalItems;
            set {
                if (_isOnlyNormalItems == value) {
                    return;
                }

                _isOnlyNormalItems = value;
                NotifyPropertyChanged("IsOnlyNormalItems");
            }
        }

        /// <summary>
        /// Uses fixed counts with no host, giving the header "5 files and 27 folders"; the command
        /// properties stay null.
        /// </summary>
        public FsMoreItemsViewModel() {
            SelectedFileCount = 5;
            SelectedDirectoryCount = 27;
        }

        public FsMoreItemsViewModel(CloudBrowserViewModel host, int fileCount, int dirCount, bool onlyTrash, bool mixed,
            bool onlyNotTrash) {
            // The flags are assigned before the host is stored; their setters only notify and do
            // not read the host.
            IsOnlyTrashedItems = onlyTrash;
            IsTrashedAndNormalItems = mixed;
            IsOnlyNormalItems = onlyNotTrash;

            hostViewModel = host;
            SelectedFileCount = fileCount;
            SelectedDirectoryCount = dirCount;

            // host must be non-null here. Operations are enabled only when no selected item is a
            // placeholder; an empty selection yields true, since All returns true for an empty
            // sequence.
            IsOperationsAvailable = host.SelectedItems.All(x => !x.IsPlaceholder);

            // The command argument is ignored. SelectedItems is read from the host when the
            // command runs, not when it is built, so it reflects the selection at click time.
            DownloadItemsCommand = new DelegateCommand(arg => {
                hostViewModel.DownloadFilesAndFoldersCommand.Execute(hostViewModel.SelectedItems);
                // Once any of the four commands has run, operations stay off. Nothing in this
                // class sets the flag back to true.
                IsOperationsAvailable = false;
            });

            DeleteItemsCommand = new DelegateCommand(arg => {
                hostViewModel.DeleteFilesAndFoldersCommand.Execute(hostViewModel.SelectedItems);
                IsOperationsAvailable = false;
            });

            RestoreCommand = new DelegateCommand(arg => {
                hostViewModel.RestoreCommand.Execute(hostViewModel.SelectedItems);
                IsOperationsAvailable = false;
            });

            DeleteItemsPermanentlyCommand = new DelegateCommand(arg => {
                hostViewModel.DeleteItemsPermanentlyCommand.Execute(hostViewModel.SelectedItems);
                IsOperationsAvailable = false;
            });
        }
    }
}
