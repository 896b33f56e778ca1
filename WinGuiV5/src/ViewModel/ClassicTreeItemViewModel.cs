/*
 * A view model for one node of a folder tree, backed either by a TresorId or by a string container
 * id, that starts collapsed with placeholder children. CreateNewFolderAsync first picks a child
 * name not yet used, then asks the core service to create the new folder. When this node has the
 * default TresorId, it creates a tresor, whose type may come from a chooser dialog. Otherwise it
 * creates a directory under this node's RelPath. In both cases the new child node is added already
 * selected. A static depth-first search returns the first selected node in a tree.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using SmartFormat;
using GalaSoft.MvvmLight.Ioc;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Model.Commands;
using WinGuiV5.Properties;
using WinGuiV5.Services;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.AsyncApiExtensions;
using WinGuiV5.ViewModel.Share.Refactor;
using TresorId = Zenlavo.AsyncCore.ManagedWrapper.TresorId;
using TresorCreateChooserDialogResult = WinGuiV5.ViewModel.Share.Subfolder.FolderCreateChooserViewModel.Types.TresorCreateChooserDialogResult;

namespace WinGuiV5.ViewModel
{
    public class ClassicTreeItemViewModel : TreeViewItemViewModelBase
    {
        private ICommand _doubleClickCommand;

        public ICommand DoubleClickCommand
        {
            get { return _doubleClickCommand; }
            set
            {
                // Skips PropertyChanged when the same command instance is assigned again.
                if (Equals(_doubleClickCommand, value))
                    return;
                _doubleClickCommand = value;
                NotifyPropertyChanged(nameof(DoubleClickCommand));
            }
        }

        public ClassicTreeItemViewModel(ClassicTreeItemViewModel parent, TresorId tresorId, string name, string relPath,
            Action doubleClickHandler, bool isEnabled = true, bool isSelected = false)
            : base(parent, tresorId, name, relPath)
        {
            IsEnabled = isEnabled;
            IsInitiallySelected = isSelected;
            IsSelected = isSelected;
            IsExpanded = false;
            Children = SetLoadingChildren();
            // The handler may be null, and then the command does nothing; nodes added by
            // CreateNewFolderAsync pass null.
            DoubleClickCommand = new DelegateCommand(_ => { doubleClickHandler?.Invoke(); });
        }

        /// <summary>
        /// Same setup as the TresorId constructor, but the node is identified by a string container
        /// id.
        /// </summary>
        public ClassicTreeItemViewModel(ClassicTreeItemViewModel parent, string containerId, string name,
            string relPath,
            Action doubleClickHandler, bool isEnabled = true, bool isSelected = false)
            : base(parent, containerId, name, relPath)
        {
            IsEnabled = isEnabled;
            IsInitiallySelected = isSelected;
            IsSelected = isSelected;
            IsExpanded = false;
            Children = SetLoadingChildren();
            DoubleClickCommand = new DelegateCommand(_ => { doubleClickHandler?.Invoke(); });
        }

        /// <summary>
        /// Returning false marks this as a real node rather than a loading placeholder.
        /// </summary>
        public override bool ItemIsLoadingItem()
        {
            return false;
        }

        /// <summary>
        /// Compares names exactly, so case matters. For example, if the children hold the default
        /// name and the default name with " (1)", the loop tries 1 and then returns the name with "
        /// (2)".
        /// </summary>
        private string GetNewChildFolderName()
        {
            var temp = Resources.NewFolder_DefaultName;

            if (Children.All(x => x.OnlyName != temp))
                return temp;

            // Because of the post-increment, suffixes run from 1 to 100000 before the exception.
            var i = 0;
            while (i++ < 100000)
            {
                temp = Resources.NewFolder_DefaultName + " (" + i + ")";
                if (Children.All(x => x.OnlyName != temp))
                    return temp;
            }

            throw new Exception("Too many new folders.");
        }

        public async Task<bool> CreateNewFolderAsync(bool forceOldTresorCreate)
        {
            var oldName = OnlyName;
            // This call is outside the try block, so the exception from GetNewChildFolderName
            // reaches the caller instead of showing a toast.
            var newFolderName = GetNewChildFolderName();

            try
            {
                IsExpanded = true;
                var coreService = SimpleIoc.Default.GetInstance<ICoreService>();

                // A default TresorId means this node is not inside a tresor, so the new child is
                // itself created as a tresor.
                var isTresor = TresorId == default(TresorId);
                var isTresorCreationForced = coreService.Cache.UserspaceState.IsV3TresorCreationForced;
                // When the userspace state forces the newer type, no dialog is shown and
                // forceOldTresorCreate is ignored.
                var useNewTresorType = isTresorCreationForced;
                if (isTresor && !isTresorCreationForced)
                {
                    TresorCreateChooserDialogResult res;
                    if (forceOldTresorCreate)
                    {
                        res = TresorCreateChooserDialogResult.OldType;
                    }
                    else
                    {
                        res = await SimpleIoc.Default.GetInstance<IDialogService>().ShowTresorCreateChooserAsync();
                    }

                    // Closing the chooser returns false before anything is created, though the node stays
                    // expanded.
                    if (res == TresorCreateChooserDialogResult.Closed)
                        return false;
                    useNewTresorType = res == TresorCreateChooserDialogResult.NewType;
                }

                if (isTresor)
                {
                    var (tresorId, error) = await coreService.Core.CreateTresorAsync(newFolderName, null, useNewTresorType)
                        .CallAsync();
                    // An error result returns false without a toast or log entry, and no child is
                    // added.
                    if(error.IsError())
                        return false;

                    // A tresor child starts with an empty relative path, because it is the root of
                    // its own tresor.
                    Children.Add(new ClassicTreeItemViewModel(this, tresorId, newFolderName, string.Empty, null, true, true));
                }
                else
                {
                    var path = MyPath.Combine(false, RelPath, newFolderName);

                    // If CreateDirectoryAsync throws, only the started metric has been logged, and
                    // the catch block shows the toast.
                    UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.NewFolderStarted, new Dictionary<string, string>
                    {
                        {"source", MetricsHelper.SourceToString(MetricsSource.DestinationPicker)},
                        {"is_tresor", false.ToMetricsBool()},
                    });

                    await coreService.Core.CreateDirectoryAsync(TresorId, path);

                    UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.NewFolderFinished, new Dictionary<string, string>
                    {
                        {"is_tresor", false.ToMetricsBool()},
                        {"is_canceled", false.ToMetricsBool()}
                    });

                    var relPath = MyPath.Combine(false, RelPath, newFolderName);
                    Children.Add(new ClassicTreeItemViewModel(this, TresorId, newFolderName, relPath, null, true, true));
                }
            }
            catch (Exception e)
            {
                // Uses the rename error header, with this node's name as oldName and the attempted
                // folder name as newName.
                ToastManager.Instance.ShowToastNotification(Resources.RenameErrorHeader.FormatSmart(new { oldName, newName = newFolderName }), MessageBoxIconTypes.Error);
                await App.Current.Logger.LogErrorAsync("Failed to create new folder", e);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Searches in pre-order, checking a node before its children. Items that are not
        /// ClassicTreeItemViewModel are skipped together with their subtrees. Returns null when
        /// nothing is selected.
        /// </summary>
        public static ClassicTreeItemViewModel FindSelectedItemViewModel(IEnumerable<TreeViewItemViewModelBase> items)
        {
            foreach (var item in items)
            {
                if (item is ClassicTreeItemViewModel vm)
                {
                    if (vm.IsSelected)
                        return (ClassicTreeItemViewModel)item;

                    var res = FindSelectedItemViewModel(item.Children);
                    if (res != null)
                        return res;
                }
            }
            return null;
        }
    }
}
