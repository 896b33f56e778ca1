/*
 * Extends the simple ad hoc item with per-file lists and its own error rule. Files are tracked in
 * AdhocFiles and failed files in AdhocErrorFiles. IsInError is computed from those lists,
 * ErrorCode and TransferType instead of from a stored flag. Adding or removing failed files raises
 * IsInError and ErrorCode notifications. BadgeType adds an animation choice for downloads and
 * uploads that are still running.
 */
using GalaSoft.MvvmLight;
using Google.Protobuf.Collections;
using SmartFormat;
using System;
using System.Linq;
using System.Linq.Expressions;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using Zenlavo.AsyncCore.ManagedWrapper.Console;
using WinGuiV5.MarkupExtensions;
using WinGuiV5.Model.Commands;
using WinGuiV5.Properties;
using WinGuiV5.Utilities;

using System.Collections.ObjectModel;

namespace WinGuiV5.ViewModel.GlobalSyncStatusViewModels
{
    internal sealed class AdhocTresorGlobalSyncStatusItemViewModel : AdhocSimpleTresorGlobalSyncStatusItemViewModel
    {
        /// <summary>
        /// Both lists start empty, so until files are added IsInError depends only on ErrorCode and
        /// TransferType.
        /// </summary>
        private ObservableCollection<SyncFileItemViewModel> adhocFiles = new ObservableCollection<SyncFileItemViewModel>();
        public ObservableCollection<SyncFileItemViewModel> AdhocFiles
        {
            get { return adhocFiles; }
            set
            {
                if (Object.Equals(adhocFiles, value)) return;
                adhocFiles = value;
                NotifyPropertyChanged(nameof(IsInError));
                NotifyPropertyChanged(nameof(AdhocFiles));
            }
        }

        private ObservableCollection<SyncFileItemViewModel> adhocErrorFiles = new ObservableCollection<SyncFileItemViewModel>();
        public ObservableCollection<SyncFileItemViewModel> AdhocErrorFiles
        {
            get { return adhocErrorFiles; }
            set
            {
                if (Object.Equals(adhocErrorFiles, value)) return;
                adhocErrorFiles = value;
                NotifyPropertyChanged(nameof(IsInError));
                NotifyPropertyChanged(nameof(AdhocErrorFiles));
            }
        }

        /// <summary>
        /// Canceled uploads never count as errors: for Encryption, an ErrorCode of
        /// OperationCanceled, or a non-empty AdhocFiles in which every file has error code
        /// OperationCanceled, makes this false. Otherwise the item is in error when ErrorCode is
        /// set, or when failed files exist and AdhocFiles is empty. Example: 2 error files and 0
        /// files gives true, while 2 error files and 1 file gives false. The flag stored by the
        /// inherited setter is not read.
        /// </summary>
        public override bool IsInError => !(TransferType == TransferGroupState.Types.Type.Encryption && (ErrorCode == Error.Types.ErrorCode.OperationCanceled || (AdhocFiles.Count > 0 && AdhocFiles.All(x => x.Error?.Code == Error.Types.ErrorCode.OperationCanceled)))) && ((AdhocErrorFiles.Count > 0 && AdhocFiles.Count == 0) || ErrorCode.HasValue);

        public AdhocTresorGlobalSyncStatusBadgeType BadgeType
        {
            get
            {
                // An unfinished item, including one in error, falls through to the type switch.
                if (IsFinished)
                {
                    return AdhocTresorGlobalSyncStatusBadgeType.StillBadge;
                }

                switch (TransferType)
                {
                    case TransferGroupState.Types.Type.Decryption:
                    case TransferGroupState.Types.Type.Download:
                        return AdhocTresorGlobalSyncStatusBadgeType.DownloadingAnimation;
                    case TransferGroupState.Types.Type.Encryption:
                        return AdhocTresorGlobalSyncStatusBadgeType.UploadingAnimation;
                    // Types other than downloads and uploads are logged and get the still badge.
                    default:
                        App.Current.Logger.LogErrorAsync($"IMPORTANT! AdhocTresorGlobalSyncStatusBadgeType unhandled transfer type {TransferType}");
                        return AdhocTresorGlobalSyncStatusBadgeType.StillBadge;
                }
            }
        }

        public AdhocTresorGlobalSyncStatusItemViewModel(IRefreshUpdater iru, Id transferGroupId, string tresorName, TransferGroupState.Types.Type type, bool isRename, int totalCount, string targetName, string nameIfOneItem = "", bool? isDirectoryIfOneItem = null) : base(iru, transferGroupId, type, totalCount, isRename, tresorName, targetName, nameIfOneItem, isDirectoryIfOneItem)
        {
            TotalCount = totalCount;
            // Subscribes to the initial error list, so adding or removing failed files re-raises
            // IsInError and ErrorCode.
            this.AdhocErrorFiles.CollectionChanged += AdhocErrorFiles_CollectionChanged;
        }

        private void AdhocErrorFiles_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            NotifyPropertyChanged(() => IsInError);
            NotifyPropertyChanged(() => ErrorCode);
        }
    }
}
