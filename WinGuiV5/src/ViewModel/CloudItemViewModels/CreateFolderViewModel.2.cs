/*
 * Backs a placeholder row in the cloud browser where the user names a new folder. When the name
 * text box becomes visible it gets focus with its text selected. A name that contains a line
 * break, or a call to CreateCommand, runs CreateAsync: it checks the name, asks the core to create
 * the directory under the parent path, and reports the result with a toast and, on success, a
 * FolderCreated message. Escape or an empty name sends CancelFolderCreation instead, and
 * IsCreating stops the creation from running twice.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Controls;
using System.Windows.Input;
using GalaSoft.MvvmLight.Ioc;
using SmartFormat;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Model.Commands;
using WinGuiV5.MessengerMessages;
using WinGuiV5.Properties;
using WinGuiV5.Services;
using WinGuiV5.ZenlavoModel;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.PathUtilities;

namespace WinGuiV5.ViewModel.CloudItemViewModels
{
    public class CreateFolderViewModel : ViewModelBase, ICloudBrowserItemViewModel, ISelectedContentOperator
    {
        protected readonly ICoreService _coreService;

        /// <summary>
        /// Starts as true, so the placeholder appears already selected.
        /// </summary>
        private bool IsSelectedInternal = true;
        private bool IsCreatingInternal;
        private ICommand CreateCommandInternal;

        public virtual TresorId TresorId { get; }
        public virtual string RelPath { get; }
        public bool IsTrash => false;
        public bool IsSelected
        {
            get => IsSelectedInternal;
            set
            {
                if (IsSelectedInternal == value)
                {
                    return;
                }

                IsSelectedInternal = value;
                NotifyPropertyChanged(nameof(IsSelected));
            }
        }
        public bool CanBeSelected => true;

        /// <summary>
        /// The getter always returns false, so setting false does nothing and setting true only
        /// raises a notification while the value read stays false.
        /// </summary>
        public bool IsDropHovered
        {
            get => false;
            set
            {
                if (IsDropHovered == value)
                {
                    return;
                }

                NotifyPropertyChanged(nameof(IsDropHovered));
            }
        }
        /// <summary>
        /// A value that contains Environment.NewLine is not stored. It runs CreateCommand with the
        /// name set before, so a typed line break acts as a submit and never becomes part of the
        /// name.
        /// </summary>
        public string Name
        {
            get => NameInternal;
            set
            {
                if (string.Equals(NameInternal, value, StringComparison.Ordinal))
                {
                    return;
                }

                if (value.Contains(Environment.NewLine))
                {
                    CreateCommand.Execute(null);
                    return;
                }

                NameInternal = value;

                NotifyPropertyChanged(nameof(Name));
            }
        }

        /// <summary>
        /// Starts as the localized default folder name, which the text box selects so that typing
        /// replaces it.
        /// </summary>
        private string NameInternal = Resources.NewFolder_DefaultName;

        public bool IsCreating
        {
            get => IsCreatingInternal;
            set
            {
                if (IsCreatingInternal == value)
                {
                    return;
                }

                IsCreatingInternal = value;
                NotifyPropertyChanged(nameof(IsCreating));
            }
        }
        public CloudBrowserGroupType GroupType => CloudBrowserGroupType.NewFolder;
        /// <summary>
        /// Constant sort keys, because the placeholder has no real data for any column.
        /// </summary>
        public string NameSorting => string.Empty;
        public string PathSorting => string.Empty;
        public long ModificationDateSorting => 0;
        public uint SharingSorting => 0;
        public ulong SizeSorting => 0;
        public bool LockSorting => false;
        public string DataLocationSorting => string.Empty;
        public ICommand CreateCommand
        {
            get => CreateCommandInternal;
            protected set
            {
                if (Equals(CreateCommandInternal, value))
                {
                    return;
                }

                CreateCommandInternal = value;

                NotifyPropertyChanged(nameof(CreateCommand));
            }
        }
        public ICommand PreviewKeyDownCommand { get; }
        public ICommand NameTextBoxIsVisibleChangedCommand { get; }

        /// <summary>
        /// The parent path is stored as RelPath, and CreateAsync builds the new folder's path from
        /// it.
        /// </summary>
        public CreateFolderViewModel(TresorId tresorId, string parentRelPath)
        {
            TresorId = tresorId;
            RelPath = parentRelPath;

            _coreService = SimpleIoc.Default.GetInstance<ICoreService>();

            CreateCommand = new AsyncDelegateCommand(CreateAsync);
            PreviewKeyDownCommand = new DelegateCommand(PreviewKeyDown);
            NameTextBoxIsVisibleChangedCommand = new DelegateCommand(NameTextBoxIsVisibleChanged);
        }

        protected void CancelCreation()
        {
            MessengerInstance.Send(new CancelFolderCreation());
        }

        private void PreviewKeyDown(object arg)
        {
            if (!(arg is KeyEventArgs e))
            {
                return;
            }

            if (e.Key == Key.Escape)
            {
                // IsCreating is set here and never reset, so any later CreateAsync call returns at
                // once instead of creating a folder after the cancel.
                IsCreating = true;
                CancelCreation();
            }
        }

        private static void NameTextBoxIsVisibleChanged(object arg)
        {
            if (!(arg is TextBox t))
            {
                return;
            }

            t.SelectAll();
            t.Focus();
        }

        /// <summary>
        /// The guard and the flag set right after it block a second run while the first is in
        /// progress, for example when Enter is pressed twice.
        /// </summary>
        protected virtual async Task CreateAsync(object arg)
        {
            if (IsCreating)
            {
                return;
            }

            IsCreating = true;

            // This return is outside the try, so the finally does not run and IsCreating stays
            // true after the cancel.
            if (string.IsNullOrEmpty(Name))
            {
                CancelCreation();
                return;
            }

            try
            {
                // A non-null result is the error text to show; null means the name is accepted.
                string validateFolderName = SimpleIoc.Default.GetInstance<IValidatorService>().ValidateFolderName(Name, null, RelPath);

                if (validateFolderName != null)
                {
                    ToastManager.Instance.ShowToastNotification(validateFolderName, MessageBoxIconTypes.Error);
                    // Returning inside the try still runs the finally, so IsCreating goes back to
                    // false and the user can correct the name and try again.
                    return;
                }

                string relPath = RelPathUtils.Combine(RelPath, Name);
                await _coreService.Core.CreateDirectoryAsync(TresorId, relPath);

                ToastManager.Instance.ShowToastNotification(Resources.Toast_FolderCreated.FormatSmart(Name), MessageBoxIconTypes.Success);

                MessengerInstance.Send(new FolderCreated(TresorId, relPath));
            }
            catch
            {
                // Reached on any exception from validation, directory creation or messaging; it is
                // shown as a failure toast and does not escape the command.
                ToastManager.Instance.ShowToastNotification(Smart.Format(Resources.CloudBrowser_FolderCreationFailed, Name), MessageBoxIconTypes.Error);
            }
            finally
            {
                IsCreating = false;
            }
        }

        public void HandleDoubleClick()
        {
        }
        /// <summary>
        /// Lets selection handling tell this placeholder apart from real items.
        /// </summary>
        public SelectedContentType GetContentType() => SelectedContentType.CreateFolder;
    }
}
