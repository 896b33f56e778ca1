/*
 * Drives a dialog for items whose names are invalid on the local file system. Initialize reads the
 * input parameters, builds the view model with a core-backed name-suggestion callback, and then
 * initCommands attaches the bulk rename, interrupt and single-item rename commands. Bulk rename
 * reloads the items from the sync transfer group, moves each parent folder's items in place under
 * new names, and updates progress from transfer callbacks. The groupId and interrupted fields link
 * bulk rename and interrupt: interrupt removes the current transfer group and stops the loop
 * before its next folder. Single rename checks the typed name, then moves the one item.
 */
using Google.Protobuf;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using SmartFormat;
using Zenlavo.AsyncCore.ManagedWrapper;
using Garrimex.Asyncapi.Messages;
using WinGuiV5.Utilities;
using WinGuiV5.ViewModel;
using WinGuiV5.Windows;
using Google.Protobuf.Collections;
using WinGuiV5.ZenlavoModel;

namespace WinGuiV5.Model
{
    class ResolveInvalidNamesModel : ZenlavoModelBase, ICreatableModel, IDisposable
    {
        public ResolveInvalidNamesViewModel ResolveInvalidNamesVM { get; set; }
        private TresorId tresorId;

        private ZenlavoModel.UserSpecificObjects CurrentUser;
        /// <summary>
        /// Holds the transfer group of the latest move. A Value of 0 means no move has been sent,
        /// which the interrupt command checks.
        /// </summary>
        Id groupId;

        /// <summary>
        /// Set by the interrupt command and never cleared, so a later bulk rename on this instance
        /// returns before its first folder.
        /// </summary>
        private bool interrupted = false;

        public void Initialize(IModelInputParameters parameters)
        {
            // The as cast yields null for any other parameter type, and the next line then throws
            // a NullReferenceException.
            var tmpParameters = parameters as ResolveInvalidNamesModelInputParameters;
            tresorId = tmpParameters.TresorId;
            CurrentUser = tmpParameters.CurrentUser;
            // The callback reduces the path to its last element with MyPath.GetFileName and
            // returns the core's suggested replacement for that element.
            this.ResolveInvalidNamesVM = new ResolveInvalidNamesViewModel(tmpParameters.Invalids, tmpParameters.RealInvalidItemCount, async (nameAndRel) =>
            {
                var fs = Zenlavo.AsyncCore.ManagedWrapper.CoreBase.GetLocallyInvalidPathElementFixSuggestionAsync(MyPath.GetFileName(nameAndRel));
                var res = await fs;
                return res.Result.Path; 
            });
            initCommands();
        }

        public void initCommands()
        {

            ResolveInvalidNamesVM.AutoRenameAllItemsCommand = new AsyncDelegateCommand(async (arg) =>
            {
                // These phase flags switch the dialog to its progress view before the slow lookup
                // below.
                ResolveInvalidNamesVM.RenameProgressPhase = true;
                ResolveInvalidNamesVM.ConfirmPhase = false;
                ResolveInvalidNamesVM.ResolveConflictPhase = false;

                // The items come fresh from the core's transfer states rather than from the view
                // model's list, each with a newly computed suggested name.
                var items = (await getAllInvalids());
                // One move takes a single source and target folder, so items are grouped by parent
                // path. For example, three invalid items in "a/b" and one in "c" give two
                // MoveAsync calls.
                var stuff = items.GroupBy(x => x.RelPathWithoutName);

                bool hadErrors = false;
                foreach (var group in stuff)
                {
                    // The flag is checked only between folders. A folder already sent keeps going
                    // until the interrupt removes its transfer group.
                    if (interrupted)
                        return;

                    InvalidItemNameViewModel[] tmpArr = group.ToArray();
                    List<Garrimex.Asyncapi.Messages.Move.Types.Item> itm = new List<Move.Types.Item>(tmpArr.Length);

                    foreach (var item in tmpArr)
                    {
                        var ext = CommonUtils.GetTrueExtension(item.OriginalName);
                        itm.Add(new Move.Types.Item()
                        {
                            SourceName = item.OriginalName,
                            TargetName = item.SuggestedName
                        });
                    }

                    try
                    {
                        // Progress for this folder is added to the count from before it. For
                        // example, with oldFinis 4 and a folder of 3 items, a callback reporting 5
                        // completed items is capped to 3, giving FinishedItems 7.
                        int oldFinis = ResolveInvalidNamesVM.FinishedItems;
                        // Rename means that if a suggested name already exists in the folder, the
                        // item gets a free name instead, so no existing entry is replaced or
                        // merged.
                        var res = await TheCore.MoveAsync(tresorId, group.Key, group.Key, itm, Move.Types.FileCollisionHandling.Rename, Move.Types.DirectoryCollisionHandling.Rename);
                        groupId = res.Result.GroupIdWrapper;
                        var res2 = await WaitTransferResultSlim(tresorId, groupId, null, (gpa) =>
                        {
                            ResolveInvalidNamesVM.FinishedItems = oldFinis + Math.Min(itm.Count, (int)gpa.Proto.CompletedItems);
                            updateProgress();
                        });

                        if (res2.IsError())
                        {
                            App.Current.Logger.LogError("Failed to rename invalid items.", res2);
                            ToastManager.Instance.ShowToastNotification(Properties.Resources.ResolveInvalidNames_FailedToRenameMoreItems, MessageBoxIconTypes.Error);
                            hadErrors = true;
                        }

                        // After the wait, the folder counts as fully done even on error, so
                        // progress reaches its total after the last folder.
                        ResolveInvalidNamesVM.FinishedItems = oldFinis + itm.Count;
                        updateProgress();

                    }
                    catch (Exception ex)
                    {
                        App.Current.Logger.LogError("Failed to rename invalid items.", ex);
                        hadErrors = true;
                        ToastManager.Instance.ShowToastNotification(Properties.Resources.ResolveInvalidNames_FailedToRenameMoreItems, MessageBoxIconTypes.Error);
                    }
                }

                // The success toast appears only when no folder failed, and the dialog closes with
                // Exit either way.
                if (!hadErrors)
                    ToastManager.Instance.ShowToastNotification(Properties.Resources.ResolveInvalidNames_RenameSuccess, MessageBoxIconTypes.Success);

                ResolveInvalidNamesVM.CloseDialog(ModalDialogResult.Exit);
            });

            ResolveInvalidNamesVM.InterruptRenameCommand = new AsyncDelegateCommand(async (arg) =>
            {
                ToastManager.Instance.ShowToastNotification(Properties.Resources.WebDav_CancellingDialogMessage, MessageBoxIconTypes.Success);
                interrupted = true;

                // No move has been sent yet, so there is no group to remove and the dialog closes
                // at once.
                if (groupId.Value == 0)
                {
                    ResolveInvalidNamesVM.CloseDialog(ModalDialogResult.Exit);
                    return;
                }

                try
                {
                    // The dialog closes only if removal succeeds. On failure a generic error toast
                    // shows and the dialog stays open.
                    await TheCore.RemoveTransferGroupAsync(groupId);
                    ResolveInvalidNamesVM.CloseDialog(ModalDialogResult.Exit);
                    ToastManager.Instance.ShowToastNotification(Properties.Resources.ResolveInvalidNames_Interrupted, MessageBoxIconTypes.Success);
                }
                catch (Exception)
                {
                    ToastManager.Instance.ShowToastNotification(Properties.Resources.Registration_Failed_UnknownError, MessageBoxIconTypes.Error);
                }
            });

            ResolveInvalidNamesVM.RenameForSingleItemCommand = new AsyncDelegateCommand(async (arg) =>
            {
                var snr = ResolveInvalidNamesVM.SingleItem;
                try
                {
                    // Validation runs before any state changes, so a rejected name leaves the item
                    // in the list.
                    if (!(await validate(ResolveInvalidNamesVM.NewName)))
                    {
                        ToastManager.Instance.ShowToastNotification(Properties.Resources.ResolveInvalidNames_NewNameIsInvalid, MessageBoxIconTypes.Error);
                        return;
                    }

                    ResolveInvalidNamesVM.IsRenamingSingle = true;
                    // The item leaves the list before the move and stays out even if the move
                    // reports an error or throws.
                    ResolveInvalidNamesVM.InvalidItems.Remove(snr);

                    List<Garrimex.Asyncapi.Messages.Move.Types.Item> itm = new List<Move.Types.Item>();
                    itm.Add(new Move.Types.Item()
                    {
                        SourceName = snr.OriginalName,
                        TargetName = ResolveInvalidNamesVM.NewName
                    });

                    // A name that already exists in the folder makes the move fail, so the existing
                    // entry is neither replaced nor merged.
                    var res = await TheCore.MoveAsync(tresorId, snr.RelPathWithoutName, snr.RelPathWithoutName, itm, Move.Types.FileCollisionHandling.Fail, Move.Types.DirectoryCollisionHandling.Fail);
                    groupId = res.Result.GroupIdWrapper;
                    var res2 = await WaitTransferResultSlim(tresorId, groupId);

                    if (res2.IsError())
                        ToastManager.Instance.ShowToastNotification(Smart.Format(Properties.Resources.ResolveInvalidNames_FailedToRenameSingle, snr.OriginalName), MessageBoxIconTypes.Error);
                    else
                        ToastManager.Instance.ShowToastNotification(Properties.Resources.ResolveInvalidNames_RenameSingleItemSuccess, MessageBoxIconTypes.Success);

                    ResolveInvalidNamesVM.IsRenamingSingle = false;

                    // While items remain, the dialog returns from single-item mode to the list.
                    // Renaming the last item closes it with Yes.
                    if (ResolveInvalidNamesVM.InvalidItems.Count > 0)
                    {
                        ResolveInvalidNamesVM.IsSingleItem = false;
                        ResolveInvalidNamesVM.SingleItem = null;
                        ResolveInvalidNamesVM.SingleItemName = null;
                    }
                    else
                        ResolveInvalidNamesVM.CloseDialog(ModalDialogResult.Yes);
                }
                catch (Exception ex)
                {
                    ResolveInvalidNamesVM.IsRenamingSingle = false;
                    App.Current.Logger.LogError("Failed to rename invalid item.", ex);
                    ToastManager.Instance.ShowToastNotification(Smart.Format(Properties.Resources.ResolveInvalidNames_FailedToRenameSingle, snr.OriginalName), MessageBoxIconTypes.Error);
                }
            });
        }

        /// <summary>
        /// Reads the transfer states of the tresor's sync group and builds a view model for each
        /// entry with a validation error, passing in its failing path parts. It starts one
        /// suggestion lookup per entry and awaits them all before returning the list.
        /// </summary>
        async Task<List<InvalidItemNameViewModel>> getAllInvalids()
        {
            IEnumerable<ProtoWrapper<Garrimex.Asyncapi.Messages.TransferState>> ers = null;
            var ret = new List<InvalidItemNameViewModel>();
            var waitForMePkz = new List<Task>();

            // Task.Run returns the unwrapped task, so this await waits until the loop has filled
            // both lists.
            await Task.Run(async () =>
            {
                var res = await TheCore.GetTransferStatesAsync(tresorId, CurrentUser.Tresors[tresorId].SyncTransferGroupIdWrapper);
                // This Where is lazy, so the filter runs while the foreach below enumerates it.
                ers = res.Where(x => x.Proto.Error.IsError() && x.Proto.Error.Code == Error.Types.ErrorCode.ValidationError);

                foreach (var f in ers)
                {
                    var inv = new InvalidItemNameViewModel(null, f.Proto.RelPath, f.Proto.IsDirectory, f.Proto.ValidationErrors.Part.ToList(), ResolveInvalidNamesVM);
                    waitForMePkz.Add(inv.UpdateSuggestedName(async (nameAndRel) =>
                    {
                        var fs = CoreBase.GetLocallyInvalidPathElementFixSuggestionAsync(MyPath.GetFileName(nameAndRel));
                        var suggestion = await fs;
                        return suggestion.Result.Path;
                    }));
                    ret.Add(inv);
                }
            });

            // Waiting for every lookup ensures each SuggestedName is filled before the bulk rename
            // builds its move items.
            await Task.WhenAll(waitForMePkz.ToArray());

            return ret;
        }

        void updateProgress()
        {
            // Integer percentage, truncated: for example, 7 of 20 finished gives 0.35 and so 35.
            ResolveInvalidNamesVM.RenameProgress = (int)(100 * ((double)ResolveInvalidNamesVM.FinishedItems / ResolveInvalidNamesVM.TotalItems));
        }

        private async Task<bool> validate(string newName)
        {
            await Task.Delay(250);

            if (String.IsNullOrEmpty(newName))
                return false;

            if (newName.Contains('/'))
                return false;

            if (newName.Contains('\\'))
                return false;

            // Checks each character against the platform's invalid file name characters.
            if (newName.Any(x => Path.GetInvalidFileNameChars().Contains(x)))
                return false;

            try
            {
                // The name is placed under a drive root so the core checks it as one element of a
                // full path. An error result and an exception both count as invalid.
                var res = await CoreBase.ValidateFileSystemPathAsync(new FSPath() { Path = "c:\\" + newName });
                if (res.Error.IsError())
                    return false;
            }
            catch (Exception ex)
            {
                App.Current.Logger.LogError("New item name is not valid.", ex);
                return false;
            }

            return true;
        }

        public object GetViewModel()
        {
            return ResolveInvalidNamesVM;
        }

        public void Dispose()
        {
            // Only the reference is dropped, and the commands attached in initCommands remain on
            // the old view model.
            ResolveInvalidNamesVM = null;
        }
    }

    /// <summary>
    /// Carries the invalid items and their real count, which Initialize hands to the view model
    /// unchanged, along with the tresor id.
    /// </summary>
    class ResolveInvalidNamesModelInputParameters : Model.CurrentUserInputParameters
    {
        public FilesInErrorType Invalids { get; set; }
        public TresorId TresorId { get; set; }
        public int RealInvalidItemCount { get; set; }
    }
}
