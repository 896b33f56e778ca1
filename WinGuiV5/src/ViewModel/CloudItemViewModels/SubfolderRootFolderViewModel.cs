/*
 * Represents a container folder that stands in for the tresors located beneath it in a cloud
 * browser listing. The constructor collects those tresors through ITresorService and summarizes
 * them: the total used size, pinned or synced if any tresor is, and the data center of the first
 * one. Its group in the listing depends on the pin state and a grouping mode read from the global
 * SortMode. SetGroupingByCommand writes that mode, refreshes global state and broadcasts
 * CloudBrowserGroupingChanged, which each registered folder receives to update its own mode.
 * Double-clicking opens the container at this path, while copy and move are refused.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using GalaSoft.MvvmLight.Ioc;
using SmartFormat;
using WinGuiV5.Enums;
using WinGuiV5.MessengerMessages;
using WinGuiV5.Model.Commands;
using WinGuiV5.Model.ErrorHandlers;
using WinGuiV5.Services;
using WinGuiV5.ZenlavoModel;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.AsyncApiExtensions;
using WinGuiV5.Utilities.PathUtilities;

namespace WinGuiV5.ViewModel.CloudItemViewModels
{
    public class SubfolderRootFolderViewModel : CloudBrowserItemViewModelBase, ICloudBrowserHostDirectoryViewModel, ISelectedContentOperator
    {
        private CloudBrowserGroupingType _groupingType;

        public string ContainerId { get; }

        public override string Name { get; }

        private CloudBrowserGroupingType GroupingType
        {
            get => _groupingType;
            set
            {
                if (_groupingType == value)
                    return;
                _groupingType = value;
                // GroupType is derived from this mode, so its binding needs a notice too.
                NotifyPropertyChanged(nameof(GroupType));
                NotifyPropertyChanged(nameof(GroupingType));
            }
        }

        public override CloudBrowserGroupType GroupType
        {
            get
            {
                // Pinned folders go to the starred group whatever the grouping mode; a value
                // outside the four handled modes throws ArgumentOutOfRangeException.
                if (IsPinned)
                    return CloudBrowserGroupType.Starred;
                switch (GroupingType)
                {
                    case CloudBrowserGroupingType.Type:
                        return CloudBrowserGroupType.FolderNewType;
                    case CloudBrowserGroupingType.Owner:
                        return CloudBrowserGroupType.DirectorySharedWithYou;
                    case CloudBrowserGroupingType.Synced:
                        return IsSyncOn ? CloudBrowserGroupType.DirectorySynced : CloudBrowserGroupType.DirectoryNotSynced;
                    case CloudBrowserGroupingType.Off:
                        return CloudBrowserGroupType.Directory;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
        }

        public override string NameSorting => Name;

        public override long ModificationDateSorting => 0; // Not applicable

        public override uint SharingSorting => 0;

        public override ulong SizeSorting { get; }

        public bool IsPinned { get; }

        public bool IsSyncOn { get; }

        public string DataLocation { get; }

        public string DataLocationAlpha2 { get; }

        public string DataLocationToolTip => Smart.Format(Properties.Resources.DataLocationToolTip, DataLocation);

        public string SizeText { get; }

        public bool AreEditActionsVisible => true;

        public ICommand UploadFilesCommand { get; }
        public ICommand UploadFolderCommand { get; }
        public ICommand SetGroupingByCommand { get; }

        public SubfolderRootFolderViewModel(string containerId, string relPath, bool isTrash)
            : base(tresorId: default, relPath: relPath, isTrash: isTrash)
        {
            ContainerId = containerId;
            Name = relPath.GetFileName();
            // SortMode is cast to the grouping enum by numeric value, so the two enums must keep
            // matching values.
            GroupingType = (CloudBrowserGroupingType)App.Current.Global.GlobalSpecificData.SortMode;

            var tresorService = SimpleIoc.Default.GetInstance<ITresorService>();
            var tresors = tresorService.GetSubfolderParentTresors(ContainerId, RelPath).ToList();
            // With no tresors found, size stays 0, pin and sync stay false, and SizeText and both
            // data location values stay null.
            if (tresors.Count > 0)
            {
                // Used sizes are summed as ulong; for example, tresors of 100 and 250 give 350.
                var size = tresors.Aggregate(0ul, (current, tresor) => current + tresor.Proto.UsedSize);
                SizeSorting = size;
                SizeText = CommonUtils.GetTresorSizeText(size);
                IsPinned = tresors.Any(x => x.Proto.IsPinned);
                IsSyncOn = tresors.Any(x => x.Proto.SyncIsOn());
                DataLocation = tresors.First().Proto.GetLocalizedDataCenterName();
                DataLocationAlpha2 = tresors.First().Proto.GetDataCenterAlpha2Code();
            }

            MessengerInstance.Register<CloudBrowserGroupingChanged>(this, (msg) =>
            {
                GroupingType = (CloudBrowserGroupingType)msg.Type;
            });

            SetGroupingByCommand = new AsyncDelegateCommand(async (arg) =>
            {
                // arg must be a boxed grouping value; it is recast to SortType by numeric value
                // before being stored.
                var sortType = (SortType)(CloudBrowserGroupingType)arg;
                App.Current.Global.GlobalSpecificData.SortMode = sortType;
                await CoreBase.GetGlobalStateAsync();
                // The broadcast reaches this folder too, so its own GroupingType changes through
                // the registered handler, not here.
                MessengerInstance.Send(new CloudBrowserGroupingChanged((CloudBrowserGroupingType)arg));
            });

            UploadFilesCommand = new DelegateCommand(null);
            UploadFolderCommand = new DelegateCommand(null);
        }

        public override void HandleDoubleClick()
        {
            // The navigation runs without being awaited; its exceptions are routed through
            // ErrorHandlerUtils.
            TaskUtilities.FireAndForgetBackgroundAsync(ErrorHandlerUtils.HandleExceptionsAsync(async () => await SimpleIoc.Default.GetInstance<ICloudBrowserService>().ShowCloudBrowserAsync(ContainerId, RelPath)));
        }

        public override SelectedContentType GetContentType()
        {
            return SelectedContentType.SubfolderParent;
        }

        public override CanCopyResult CanCopy()
        {
            // Copy and move report IsFakeItem because the entry summarizes tresors instead of
            // being an item inside one.
            return CanCopyResult.IsFakeItem;
        }

        public override CanMoveResult CanMove()
        {
            return CanMoveResult.IsFakeItem;
        }
    }
}
