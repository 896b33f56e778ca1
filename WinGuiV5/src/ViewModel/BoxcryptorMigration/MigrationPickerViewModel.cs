/*
 * Builds the folder picker for migration. The constructor looks for a ready removable drive whose
 * label contains the searched text and whose name contains "X". It turns each folder under each
 * provider directory into a FolderViewModel grouped by provider name. GroupStates,
 * SelectedFoldersCount and IsImportEnabled have no backing field and are recomputed on each read,
 * so NotifySelectionChanged raises them whenever item or group selection changes. Import passes
 * the selected directories to the migration service and then closes the dialog through the host.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Data;
using System.Windows.Input;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Model;
using WinGuiV5.Model.Commands;
using WinGuiV5.Properties;
using WinGuiV5.Services;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.CollectionExtensions;
using WinGuiV5.Utilities.Observables;

namespace WinGuiV5.ViewModel.BoxcryptorMigration
{
    public class MigrationPickerViewModel : ClosableViewModel
    {
        private readonly IMigrationHost _host;
        private readonly ITresorService _tresorService;
        private readonly ICoreService _coreService;
        private readonly IMigrationService _migrationService;

        /// <summary>
        /// Recomputed on each read, with one entry per distinct provider name in the order of
        /// Folders.
        /// </summary>
        public List<string> Groups => Folders.Select(a => a.Group).Distinct().ToList();

        /// <summary>
        /// Maps each group to a tri-state value: true when every folder in it is selected, false
        /// when none is, and null when only some are. Example: 2 of 3 selected gives null, 0 of 3
        /// gives false, and 3 of 3 gives true.
        /// </summary>
        public Dictionary<string, bool?> GroupStates => Groups.ToDictionary(a => a, groupName =>
        {
            var items = Folders
                .Where(folderViewModel => folderViewModel.Group == groupName)
                .ToList();

            var selected = items.Count(a => a.IsSelected);
            var all = items.Count();

            return selected != all
                ? selected == 0 ? false : (bool?)null
                : true;
        });

        public ICommand GroupSelectionChangedCommand { get; }
        public ICommand ImportCommand { get; }

        public int SelectedFoldersCount => Folders.Count(a => a.IsSelected);

        public bool IsImportEnabled => SelectedFoldersCount > 0;

        public ObservableCollectionFast<FolderViewModel> Folders { get; } =
            new ObservableCollectionFast<FolderViewModel>();

        public MigrationPickerViewModel(
            IMigrationHost host,
            ITresorService tresorService,
            ICoreService coreService,
            IMigrationService migrationService)
        {
            _host = host;
            _tresorService = tresorService;
            _coreService = coreService;
            _migrationService = migrationService;
            ImportCommand = new DelegateCommand(ImportAction);
            CloseCommand = new DelegateCommand(_ => host.Cancel());
            GroupSelectionChangedCommand = new DelegateCommand(GroupSelectionChanged);

            // Grouping is set up before any folder is added, so the default view groups the items
            // as they arrive.
            UpdateSortDescriptions();
            // Passed to every FolderViewModel, so a selection change on any item refreshes the
            // derived selection properties.
            var collectionChangedCommand = new DelegateCommand(_ => NotifySelectionChanged());

            var boxcryptorVolume = DriveInfo.GetDrives()
                .FirstOrDefault(a => a.IsReady
                                     && a.DriveType == DriveType.Removable
                                     && a.VolumeLabel.ToLower().Contains("boxcryptor")
                                     && a.Name.Contains("X"));

            if (boxcryptorVolume != null)
            {
                var providers = boxcryptorVolume.RootDirectory.GetDirectories();

                foreach (var provider in providers)
                {
                    var providerName = provider.Name;
                    var tresorFolder = provider;

                    // With only one provider directory, its folders are labeled with the default
                    // provider name instead of the directory name.
                    if (providers.Length == 1)
                    {
                        providerName = Resources.Migration_Default_Provider;
                    }
                    else if (provider.Name.ToLower().Contains("google drive"))
                    {
                        // For this provider the folders sit one level deeper. The first
                        // subdirectory whose name starts with a letter is used, and the provider
                        // directory itself is the fallback.
                        tresorFolder = provider.GetDirectories().FirstOrDefault(a => a.Name.IsNotNullOrEmpty() && char.IsLetter(a.Name[0])) ?? provider;
                    }

                    foreach (var folder in tresorFolder.GetDirectories())
                    {
                        Folders.Add(new FolderViewModel(folder, providerName, collectionChangedCommand));
                    }
                }
            }

            // Raises the derived properties once after loading, so the view shows the initial
            // counts even when no volume was found.
            collectionChangedCommand.Execute(null);
        }

        private void ImportAction(object obj)
        {
            // The selected directories are gathered from Folders as they are at click time, and
            // the dialog is then closed through the host.
            _migrationService.ImportAsync(Folders.Where(a => a.IsSelected).Select(a => a.DirectoryInfo));
            _host.Cancel();
        }

        private void GroupSelectionChanged(object obj)
        {
            // Ignores any parameter that is not a GroupViewModel.
            if (!(obj is GroupViewModel groupViewModel))
            {
                return;
            }

            // Copies the group's checkbox state onto every folder whose Group equals the group's
            // name.
            Folders.Where(a => a.Group == groupViewModel.Name).ForEach(a => a.IsSelected = groupViewModel.IsSelected);

            NotifySelectionChanged();
        }

        private void NotifySelectionChanged()
        {
            NotifyPropertyChanged(nameof(GroupStates));
            NotifyPropertyChanged(nameof(SelectedFoldersCount));
            NotifyPropertyChanged(nameof(IsImportEnabled));
        }


        private void UpdateSortDescriptions()
        {
            // Casts the default view of Folders to ListCollectionView, so that view must be of
            // that type.
            var collectionView = (ListCollectionView)CollectionViewSource.GetDefaultView(Folders);

            // Adds the Group description only when none exists, so repeated calls do not stack
            // groupings. Live grouping moves an item when its Group changes.
            if (collectionView.GroupDescriptions != null && collectionView.GroupDescriptions.IsEmpty())
            {
                collectionView.IsLiveGrouping = true;
                collectionView.GroupDescriptions.Add(new PropertyGroupDescription(nameof(FolderViewModel.Group)));
            }
        }
    }

    public class MigrationPickerViewModelDesignTime : MigrationPickerViewModel
    {
        public MigrationPickerViewModelDesignTime() : base(null, null, null, null)
        {
        }
    }
}
