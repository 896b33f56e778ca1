/*
 * Handles copy, cut, paste and move of items between folders and tresors. Copy and cut store one
 * pending candidate in _candidate, holding the operation, tresor, parent path, names and metrics
 * source. Paste reads that candidate, runs the matching checks and opens the move/copy dialog;
 * with no candidate it uploads the Windows clipboard's file list instead. Direct copy and move
 * calls run permission and state checks first, then ShowMoveCopyDialogAsync, which sorts names
 * into files and folders and collects link and lock flags. The public MoveSilentlyAsync moves one
 * item without a dialog and reports failure as an Error instead of throwing.
 */
using GalaSoft.MvvmLight.Ioc;
using SmartFormat;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Threading.Tasks;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Enums;
using WinGuiV5.Exceptions;
using WinGuiV5.Model;
using WinGuiV5.Properties;
using WinGuiV5.Search.Domain.UseCase;
using WinGuiV5.Services.Drive;
using WinGuiV5.Services.Share;
using WinGuiV5.ZenlavoModel;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.AsyncApiExtensions;
using WinGuiV5.Utilities.CollectionExtensions;
using WinGuiV5.Utilities.PathUtilities;
using WinGuiV5.ViewModel;
using Clipboard = System.Windows.Clipboard;

namespace WinGuiV5.Services
{
    public class MoveCopyService : IMoveCopyService
    {
        #region Fields

        /// <summary>
        /// Each service is taken from the SimpleIoc default container when the instance is built,
        /// so these services must already be registered before this service is constructed.
        /// </summary>
        private readonly IDialogService _dialogService = SimpleIoc.Default.GetInstance<IDialogService>();
        private readonly ILogger _logger  = SimpleIoc.Default.GetInstance<ILogger>();
        private readonly ICoreService _coreService = SimpleIoc.Default.GetInstance<ICoreService>();
        private readonly IDriveService _driveService = SimpleIoc.Default.GetInstance<IDriveService>();
        #endregion

        #region Private Static Methods

        /// <summary>
        /// Callers pass Math.Max(count, 1), so an empty name list (the whole tresor) still gets the
        /// single title: 0 becomes 1 and gives the single title, while 3 gives the plural one.
        /// </summary>
        static string GetErrorTitle(int itemCount)
        {
            if (itemCount <= 1)
                return Resources.Move_ErrorTitle_Single;
            else
                return Resources.Move_ErrorTitle_More;
        }
        /// <summary>
        /// Reached only when no internal candidate is pending. A clipboard without a file drop list
        /// makes this a no-op.
        /// </summary>
        private async Task TryPasteFromSystemClipboardAsync(TresorId tresorId, string targetPath, MetricsSource source)
        {
            if (!Clipboard.ContainsFileDropList())
                return;

            // GetFileDropList returns a non-generic StringCollection, so the entries are cast to
            // string before the LINQ calls.
            var fileDropList = Clipboard.GetFileDropList().Cast<string>().ToList();

            // Ignore WebDav Drive path
            if (WebDavUiHandler.DfoAvailable && fileDropList.Any(path => WebDavUiHandler.IsWebDavPath(path)))
            {
                // One WebDav path in the list is enough to drop the whole paste, not just that
                // entry.
                return; 
            }

            // The upload service is resolved on each call, and the dropped paths are uploaded into
            // targetPath with DragAndDropOperations.None.
            var _uploadService = SimpleIoc.Default.GetInstance<IUploadService>();
            await _uploadService.UploadItemsAsync(tresorId, targetPath, fileDropList, source, DragAndDropOperations.None);
        }

        /// <summary>
        /// Each name is combined with parentRelPath and checked with the core, first as a file and
        /// then as a directory. Output order follows input order: parent "Docs" with names
        /// ["a.txt", "Sub"] gives files ["a.txt"] and folders ["Sub"]. The first name that is
        /// neither logs an error and throws, so no partial result is returned. An empty list
        /// returns two empty lists.
        /// </summary>
        private async Task<Tuple<List<string>, List<string>>> ValidateAndSeparateFileAndFolderNamesAsync(TresorId tresorId, string parentRelPath, List<string> itemNames)
        {
            var sourceFolderNames = new List<string>();
            var sourceFileNames = new List<string>();

            foreach (var name in itemNames)
            {
                var relPath = RelPathUtils.Combine(parentRelPath, name);
                // The file check runs first, so a name that exists as a file is never put in the
                // folder list.
                if (await _coreService.Core.IsFileExistsAsync(tresorId, relPath, false))
                {
                    sourceFileNames.Add(name);
                }
                else if (await _coreService.Core.IsDirectoryExistsAsync(tresorId, relPath, false, false))
                {
                    sourceFolderNames.Add(name);
                }
                else
                {
                    await _logger.LogErrorAsync("File or folder does not exist.");
                    throw new GuiException(GetErrorTitle(Math.Max(itemNames.Count, 1)),
                        Resources.MoveCopy_Error_ItemDoesNotExist);
                }
            }

            // Item1 holds the files and Item2 the folders; callers deconstruct them in that order.
            return Tuple.Create(sourceFileNames, sourceFolderNames);
        }

        /// <summary>
        /// Only one candidate can be pending. Item1 is the operation, Item2 the source tresor,
        /// Item3 the parent path, Item4 the names and Item5 the metrics source. Null means paste
        /// falls back to the system clipboard. A copy candidate is never cleared, so it can be
        /// pasted again and again; a move candidate is cleared after a paste.
        /// </summary>
        private Tuple<MoveCopyOperation, TresorId, string, List<string>, MetricsSource> _candidate;

        /// <summary>
        /// All argument checks run before _candidate is overwritten, so a failing call throws and
        /// leaves the previous candidate in place.
        /// </summary>
        private async Task SaveCandidateAsync(MoveCopyOperation operation, TresorId tresorId, string parentRelPath, List<string> itemNames, MetricsSource source)
        {
            if (parentRelPath == null)
                throw new ArgumentNullException(nameof(parentRelPath));

            if (itemNames == null)
                throw new ArgumentNullException(nameof(itemNames));

            if (tresorId == TresorId.Invalid)
                throw new ArgumentException("Tresor id is invalid.", nameof(tresorId));

            // Even a valid-looking id is refused unless the tresor is present in the core cache.
            if (!_coreService.Cache.Tresors.ContainsKey(tresorId))
                throw new ArgumentException("Tresor id is invalid.", nameof(tresorId));

            var tresorProto = _coreService.Cache.Tresors[tresorId];

            // An unknown metrics source is only logged; the candidate is still saved.
            if (source == MetricsSource.Unknown)
            {
                await _logger.LogErrorAsync("Unkown metrics source is in use.");
            }

            // The caller's list reference is stored as is, so later changes to that list change
            // what a later paste works on.
            _candidate = Tuple.Create(operation, tresorId, parentRelPath, itemNames, source);
        }

        /// <summary>
        /// Checks the source of a copy: the tresor must be cached and in the Ready state. Both
        /// failures log and throw UnexpectedException, not a user-facing GuiException.
        /// </summary>
        private async Task CheckCopyFromAsync(TresorId tresorId)
        {
            if (!_coreService.Cache.Tresors.ContainsKey(tresorId))
            {
                await _logger.LogAsync("Unknown tresor id.");
                throw new UnexpectedException();
            }

            var tresor = _coreService.Cache.Tresors[tresorId];
            if (tresor.Proto.State != TresorState.Types.State.Ready)
            {
                await _logger.LogAsync($"Trying to copy from a tresor with state: {tresor.Proto.State}.");
                throw new UnexpectedException();
            }
        }

        /// <summary>
        /// Checks the target side only. An uncached tresor throws UnexpectedException; a tresor
        /// without CanEdit throws a GuiException with the reader-permission message.
        /// </summary>
        private async Task CheckCopyAsync(TresorId sourceTresorId, string parentRelPath, List<string> itemNames, TresorId targetTresorId, string targetPath)
        {
            if (!_coreService.Cache.Tresors.ContainsKey(targetTresorId))
            {
                await _logger.LogAsync("Unknown tresor id.");
                throw new UnexpectedException();
            }

            if (!_coreService.Cache.Tresors[targetTresorId].Proto.CanEdit)
            {
                await _logger.LogAsync("Trying to copy to a tresor without writer permission.");
                throw new GuiException(Resources.MoveCopyModel_Copy_ReaderPermission);
            }
        }

        /// <summary>
        /// Pastes a copy candidate into the given target: the target checks run, then the copy
        /// dialog opens; the dialog's result is not inspected here.
        /// </summary>
        private async Task CopyFromClipboardAsync(TresorId sourceTresorId, string parentRelPath, List<string> itemNames, TresorId targetTresorId, string targetPath, MetricsSource source)
        {
            await CheckCopyAsync(sourceTresorId, parentRelPath, itemNames, targetTresorId, targetPath);
            await ShowMoveCopyDialogAsync(MoveCopyOperation.Copy, sourceTresorId, parentRelPath, itemNames, targetTresorId, targetPath, source);
        }

        /// <summary>
        /// Checks the source of a move, in this order: tresor cached, tresor editable, then rules
        /// that depend on what is moved, and finally the Ready state. The first failing rule
        /// throws. An empty parent path with no names means the tresor itself is being moved.
        /// </summary>
        private async Task CheckMoveFromAsync(TresorId tresorId, string parentRelPath, List<string> itemNames)
        {
            if (!_coreService.Cache.Tresors.ContainsKey(tresorId))
            {
                throw new UnexpectedException();
            }

            var errorTitle = GetErrorTitle(Math.Max(itemNames.Count, 1));

            var tresor = _coreService.Cache.Tresors[tresorId];
            if (!tresor.Proto.CanEdit)
            {
                throw new GuiException(errorTitle, Resources.MoveCopy_Error_MoveViewerInSourceTresor);
            }

            // When the whole tresor is moved, it is refused if sync is on, if it is shared, if it
            // has a blocked special type, or if it cannot be moved.
            if (parentRelPath == String.Empty && itemNames.IsEmpty())
            {
                if (tresor.Proto.SyncIsOn())
                {
                    throw new GuiException(errorTitle, Resources.MoveCopy_Error_IsSynced);
                }

                if (tresor.Proto.IsThisShared())
                {
                    throw new GuiException(errorTitle, Resources.MoveCopy_Error_MoveSharedTresor);
                }

                if (parentRelPath == "" && itemNames.Count == 0)
                {
                    // Tresors of the Private, Invalid or Application special type cannot be moved
                    // as a whole.
                    if (tresor.Proto.SpecialTresorType == TresorState.Types.SpecialTresorType.Private ||
                        tresor.Proto.SpecialTresorType == TresorState.Types.SpecialTresorType.Invalid ||
                        tresor.Proto.SpecialTresorType == TresorState.Types.SpecialTresorType.Application)
                    {
                        throw new GuiException(errorTitle, Resources.MoveCopy_Error_MoveSpecialTresor);
                    }
                }

                // A whole-tresor move is also blocked when the proto's CanMove is false, or when
                // the tresor is V3 and any subfolder below the root ("") is shared.
                if (!tresor.Proto.CanMove ||
                    (tresor.Proto.IsV3() && SubfolderUtil.HasAnySharedChildSubfolder(tresorId, ""))) // Using V3 Subfolders
                {
                    throw new GuiException(Resources.Subfolder_MoverError_Dialog_Title, Resources.Subfolder_MoverError_Dialog_Message);
                }
            }
            else if (tresor.Proto.IsV3())
            {
                // For item moves in a V3 tresor, the core is asked about each combined path. A
                // null result makes infoResult?.CanMove null, which is not true, so a missing
                // answer blocks the move just as CanMove false does.
                foreach (var relPath in itemNames.Select(name => RelPathUtils.Combine(parentRelPath, name)))
                {
                    var infoResult = (await _coreService.Core.GetRelPathInfoAsync(tresorId, relPath, false).CallAsync<GetRelPathInfoResult, RelPathInfo>()).Item1;
                    if (infoResult?.CanMove != true)
                    {
                        throw new GuiException(Resources.Subfolder_MoverError_Dialog_Title,
                            Resources.Subfolder_MoverError_Dialog_Message);
                    }
                }
            }

            // The state check comes last, so permission and move-rule errors are reported before a
            // non-ready state.
            if (tresor.Proto.State != TresorState.Types.State.Ready)
            {
                // The log call is not awaited, so the exception is thrown at once.
                _logger.LogAsync($"Trying to move from a tresor with state: {tresor.Proto.State}.").FireAndForgetQuietAsync();
                throw new UnexpectedException();
            }
        }

        /// <summary>
        /// Runs all source checks, then target checks. Within one tresor, moving into the items'
        /// own parent folder is refused; the comparison ignores case, so "Docs" as parent and
        /// "docs" as target counts as the same folder.
        /// </summary>
        private async Task CheckMoveAsync(TresorId sourceTresorId, string parentRelPath, List<string> itemNames, TresorId targetTresorId, string targetPath)
        {
            await CheckMoveFromAsync(sourceTresorId, parentRelPath, itemNames);

            var errorTitle = GetErrorTitle(Math.Max(itemNames.Count, 1));

            if (sourceTresorId == targetTresorId)
            {
                if (parentRelPath.Equals(targetPath, StringComparison.OrdinalIgnoreCase))
                {
                    throw new GuiException(errorTitle, Resources.MoveCopy_Error_MoveIntoCurrentFolder);
                }
            }

            // CheckMoveFromAsync has already thrown if the source tresor is not cached, so this
            // indexer finds an entry.
            var sourceTresor = _coreService.Cache.Tresors[sourceTresorId];

            // An invalid target id skips all target-tresor checks; the id is passed on unchanged
            // to ShowMoveCopyDialogAsync.
            if (targetTresorId != TresorId.Invalid)
            {
                if (!_coreService.Cache.Tresors.ContainsKey(targetTresorId))
                {
                    throw new ArgumentException("Target tresor id is invalid.", nameof(targetTresorId));
                }

                if (!_coreService.Cache.Tresors[targetTresorId].Proto.CanEdit)
                {
                    throw new GuiException(errorTitle, Resources.MoveCopy_Error_MoveViewerInTargetTresor);
                }

                // A whole tresor moved into a different tresor is refused when it has more than
                // one ready member. With ReadyMemberCount 2 it throws; with 1 it passes.
                if (parentRelPath == "" && itemNames.Count == 0 && targetTresorId != sourceTresorId && sourceTresor.Proto.ReadyMemberCount > 1)
                {
                    throw new GuiException(errorTitle, Resources.MoveCopy_Error_MoveSharedTresor);
                }
            }


            // A move between tresors needs the userspace CanDeletePermanently code to be Ok. A
            // move within one tresor checks folder nesting instead.
            if (sourceTresorId != targetTresorId)
            {
                if (_coreService.Cache.UserspaceState.CanDeletePermanently != Error.Types.ErrorCode.Ok)
                {
                    throw new GuiException(errorTitle, Resources.MoveCopy_Error_MoveBetweenTresors_NoPermanentDeletion);
                }
            }
            else
            {
                foreach (var name in itemNames)
                {
                    // The whole move stops at the first item for which IsParentOf(targetPath,
                    // itemPath) holds.
                    if (RelPathUtils.IsParentOf(targetPath, RelPathUtils.Combine(parentRelPath, name)))
                    {
                        throw new GuiException(errorTitle, "Cannot move folder into itself.");
                    }
                }
            }
        }

        /// <summary>
        /// Pastes a move candidate: the full source and target checks run, then the move dialog
        /// opens.
        /// </summary>
        private async Task MoveFromClipboardAsync(TresorId sourceTresorId, string parentRelPath, List<string> itemNames, TresorId targetTresorId, string targetPath, MetricsSource source)
        {
            await CheckMoveAsync(sourceTresorId, parentRelPath, itemNames, targetTresorId, targetPath);
            await ShowMoveCopyDialogAsync(MoveCopyOperation.Move, sourceTresorId, parentRelPath, itemNames, targetTresorId, targetPath, source);
        }

        /// <summary>
        /// Returns true as soon as one combined item path has an active live link inside it. The
        /// usages array, null by default, is passed through to narrow which links count. An empty
        /// name list gives false.
        /// </summary>
        private static bool HasActiveLinkInSource(TresorId tresorId, string parentRelPath, List<string> itemNames, LiveLinkState.Types.LinkUsage[] usages = null)
        {
            var liveLinkService = SimpleIoc.Default.GetInstance<ILiveLinkService>();
            return itemNames
                .Select(itemName => RelPathUtils.Combine(parentRelPath, itemName))
                .Any(relPath => liveLinkService.HasActiveLiveLinkInsideFolder(tresorId, relPath, usages));
        }

        /// <summary>
        /// Same early-exit scan, but for invitation links on the item path itself or on any child.
        /// </summary>
        private static bool HasActiveInvitationLinkInSource(TresorId tresorId, string parentRelPath, List<string> itemNames)
        {
            return itemNames
                .Select(itemName => RelPathUtils.Combine(parentRelPath, itemName))
                .Any(relPath => SubfolderUtil.HasThisOrAnyChildInvitationLink(tresorId, relPath));
        }

        /// <summary>
        /// Same early-exit scan for locks inside each item path, with the lock service resolved on
        /// each call.
        /// </summary>
        private static bool HasActiveLockInSource(TresorId tresorId, string parentRelPath, List<string> itemNames)
        {
            var lockService = SimpleIoc.Default.GetInstance<ILockService>();
            return itemNames
                .Select(itemName => RelPathUtils.Combine(parentRelPath, itemName))
                .Any(relPath => lockService.HasLockInsideFolder(tresorId, relPath));
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Names are first split into files and folders, which throws if any name is missing. A
        /// move with an invalid target id, an empty target path and at least one file is refused.
        /// Otherwise the modal dialog's bool? result is returned, and callers treat only true as
        /// success.
        /// </summary>
        private async Task<bool?> ShowMoveCopyDialogAsync(MoveCopyOperation operation, TresorId sourceTresorId, string sourceParentRelPath, List<string> itemNames, TresorId targetTresorId = new TresorId(), string targetPath = null, MetricsSource source = MetricsSource.Unknown)
        {
            var (sourceFileNames, sourceFolderNames) = await ValidateAndSeparateFileAndFolderNamesAsync(sourceTresorId, sourceParentRelPath, itemNames);

            if (operation == MoveCopyOperation.Move)
            {
                // For example, moving "a.txt" and "Sub" with no target tresor and an empty target
                // path throws because of the file; moving only "Sub" is allowed.
                if (targetTresorId == TresorId.Invalid && targetPath == String.Empty && sourceFileNames.Count > 0)
                {
                    throw new GuiException(GetErrorTitle(itemNames.Count), Resources.MoveCopy_MoveFilesToRootError);
                }
            }


            // The close button is hidden. MoveWarningOkayed comes from user data, where null
            // counts as false, while CopyWarningOkayed is always true. The sign-link flag reuses
            // the live-link scan restricted to EtherSign usage.
            return await _dialogService.ShowDialogAsync<MoveCopyViewModel>(new DialogParameters() { IsCloseVisible = false },
                new MoveCopyModelInputParameters()
                {
                    Operation = operation,
                    Source = source,
                    SourceTresorId = sourceTresorId,
                    SourceFolderPath = sourceParentRelPath,
                    SourceFileNames = sourceFileNames,
                    SourceFolderNames = sourceFolderNames,
                    TargetTresorId = targetTresorId,
                    TargetFolder = targetPath,
                    MoveWarningOkayed = (await _coreService.GetUserDataBoolAsync(UserDataValues.MoveWarningOkayed)) == true,
                    CopyWarningOkayed = true,
                    HasActiveLiveLinkInSource = HasActiveLinkInSource(sourceTresorId, sourceParentRelPath, itemNames),
                    HasActiveSignLinkInSource = HasActiveLinkInSource(sourceTresorId, sourceParentRelPath, itemNames, new[] {LiveLinkState.Types.LinkUsage.EtherSign}),
                    HasActiveLockInSource = HasActiveLockInSource(sourceTresorId, sourceParentRelPath, itemNames),
                    HasActiveInvitationLinkInSource = HasActiveInvitationLinkInSource(sourceTresorId, sourceParentRelPath, itemNames)
                });
        }


        /// <summary>
        /// Moves one item within one tresor, renaming it to targetItemName. The core returns a
        /// transfer id; TransferHandlerService waits on it and is disposed by the using block.
        /// Failures become an Error instead of an exception: a CoreException's own Error, or
        /// UnspecifiedError for anything else.
        /// </summary>
        private async Task<Error> MoveSilentlyAsync(TresorId tresorId, string sourceParentRelPath, string sourceItemName, string targetPath, string targetItemName, MetricsSource source)
        {
            try
            {
                var item = new Move.Types.Item()
                {
                    SourceName = sourceItemName,
                    TargetName = targetItemName
                };
                // result.Result is cast to Id so the transfer handler can wait on this move.
                var result = await _coreService.Core.MoveAsync(tresorId, sourceParentRelPath, targetPath, new List<Move.Types.Item> { item });

                // Wait for move answer from the IPC
                using (var transferHandler = new TransferHandlerService(_coreService.Core, tresorId, (Id)result.Result))
                {
                    return await transferHandler.WaitTransferResultLightAsync();
                }
            }
            catch (Zenlavo.AsyncCore.ManagedWrapper.CoreException ce)
            {
                await App.Current.Logger.LogErrorAsync("MoveSilentlyAsync error", ce);
                return ce.Error;
            }
            catch (Exception ex)
            {
                await App.Current.Logger.LogErrorAsync("MoveSilentlyAsync error", ex);
                return new Error() { Code = Error.Types.ErrorCode.UnspecifiedError };
            }
        }

        /// <summary>
        /// Moves one item into another tresor. CheckMoveAsync is rerun for the single item, and any
        /// failure, including user-facing GuiExceptions, becomes BadInput without logging. The
        /// handler gets TresorId.Invalid rather than either tresor's id. Other failures fall back
        /// to UnexpectedError, not UnspecifiedError as in the same-tresor path.
        /// </summary>
        private async Task<Error> MoveBetweenTresorsSilentlyAsync(TresorId sourceTresorId, string sourceParentRelPath, string sourceItemName, TresorId targetTresorId, string targetPath, string targetItemName, MetricsSource source)
        {
            try
            {
                await this.CheckMoveAsync(sourceTresorId, sourceParentRelPath, new List<string> { sourceItemName }, targetTresorId, targetPath);
            }
            catch
            {
                return ErrorExtensions.BadInput;
            }

            try
            {
                var item = new Move.Types.Item()
                {
                    SourceName = sourceItemName,
                    TargetName = targetItemName
                };
                var result = await _coreService.Core.MoveBetweenTresorsAsync(sourceTresorId.Value, sourceParentRelPath, targetTresorId.Value, targetPath, new List<Move.Types.Item> { item });

                // Wait for move answer from the IPC
                using (var transferHandler = new TransferHandlerService(_coreService.Core, TresorId.Invalid, (Id)result.Result))
                {
                    return await transferHandler.WaitTransferResultLightAsync();
                }
            }
            catch (Zenlavo.AsyncCore.ManagedWrapper.CoreException ce)
            {
                await App.Current.Logger.LogErrorAsync("MoveBetweenTresorsSilentlyAsync error", ce);
                return ce.Error;
            }
            catch (Exception ex)
            {
                await App.Current.Logger.LogErrorAsync("MoveBetweenTresorsSilentlyAsync error", ex);
                return ErrorExtensions.UnexpectedError;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// SaveCandidateAsync runs first, so bad input throws before any toast or clipboard change.
        /// The toast count uses Math.Max, so a whole-tresor copy shows 1. Each name is mapped to
        /// its drive path or, if the drive service returns null, to a fallback built from the
        /// backslash parent path.
        /// </summary>
        public async Task CopyToClipboardAsync(TresorId tresorId, string parentRelPath, List<string> itemNames, MetricsSource source)
        {
            await SaveCandidateAsync(MoveCopyOperation.Copy, tresorId, parentRelPath, itemNames, source);

            int selectedItemCount = Math.Max(itemNames.Count, 1);
            ToastManager.Instance.ShowToastNotification(Resources.MoveCopy_Toast_CopiedToClipboard.FormatSmart(selectedItemCount),
                MessageBoxIconTypes.Success);

            // A parent of "Docs/Sub" becomes "Docs\Sub" for the fallback path given to
            // MyPath.Combine.
            string fixedParentRelPath = parentRelPath.Replace('/', '\\');
            var drivePaths = new StringCollection();
            drivePaths.AddRange(itemNames.Select(a =>
                _driveService.GetDrivePathForRelPath(tresorId, parentRelPath, a) ??
                MyPath.Combine(true, fixedParentRelPath, a)).ToArray());

            // With no names, the Windows clipboard is left untouched and keeps whatever it held
            // before.
            if (drivePaths.Count > 0)
                Clipboard.SetFileDropList(drivePaths);
        }

        /// <summary>
        /// An invalid or uncached tresor returns quietly with no toast. The source move checks run
        /// before the candidate is saved, so a failing check keeps the previous candidate. The
        /// Windows clipboard is then cleared, so a file list from an earlier copy is no longer
        /// offered to other applications.
        /// </summary>
        public async Task CutToClipboardAsync(TresorId tresorId, string parentRelPath, List<string> itemNames, MetricsSource source)
        {
            if (tresorId == TresorId.Invalid || !_coreService.Cache.Tresors.ContainsKey(tresorId))
                return;

            await CheckMoveFromAsync(tresorId, parentRelPath, itemNames);

            await SaveCandidateAsync(MoveCopyOperation.Move, tresorId, parentRelPath, itemNames, source);

            int selectedItemCount = Math.Max(itemNames.Count, 1);
            ToastManager.Instance.ShowToastNotification(Resources.MoveCopy_Toast_CutToClipboard.FormatSmart(selectedItemCount),
                MessageBoxIconTypes.Success);

            Clipboard.Clear();
        }

        /// <summary>
        /// The internal candidate always takes priority; the Windows clipboard is used only when
        /// none is pending. A move candidate is cleared only when the checks and the dialog call
        /// complete without throwing, even if the user cancels. A failed check keeps it so the
        /// paste can be retried.
        /// </summary>
        public async Task PasteFromClipboardAsync(TresorId tresorId, string targetPath, MetricsSource source)
        {
            if (_candidate == null)
            {
                await TryPasteFromSystemClipboardAsync(tresorId, targetPath, source);
                return;
            }

            if (_candidate.Item1 == MoveCopyOperation.Copy)
            {
                await CopyFromClipboardAsync(_candidate.Item2, _candidate.Item3, _candidate.Item4, tresorId, targetPath, _candidate.Item5);
            }
            else
            {
                await MoveFromClipboardAsync(_candidate.Item2, _candidate.Item3, _candidate.Item4, tresorId, targetPath, _candidate.Item5);
                _candidate = null;
            }
        }

        /// <summary>
        /// Copy with no preset target: only the source is checked, and the target comes from the
        /// dialog. A false or null result logs the copy-cancel metric; true reloads the search use
        /// case.
        /// </summary>
        public async Task CopyAsync(TresorId tresorId, string sourceParentRelPath, List<string> sourceNames, MetricsSource source)
        {
            await CheckCopyFromAsync(tresorId);
            var copyOpResult = await ShowMoveCopyDialogAsync(MoveCopyOperation.Copy, tresorId, sourceParentRelPath, sourceNames, source: source);
            if (copyOpResult != true)
            {
                UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_MoveCopyRename_CopyCanceled);
                return;
            }
            var searchUC = SimpleIoc.Default.GetInstance<SearchUseCase>();
            searchUC.Reload();
        }

        /// <summary>
        /// Copy to a given target: only the target is checked. Cancelling logs the metric, and no
        /// search reload follows.
        /// </summary>
        public async Task CopyAsync(TresorId sourceTresorId, string sourceParentRelPath, List<string> sourceNames, TresorId targetTresorId, string targetPath, MetricsSource source)
        {
            await CheckCopyAsync(sourceTresorId, sourceParentRelPath, sourceNames, targetTresorId, targetPath);
            var moveOpResult = await ShowMoveCopyDialogAsync(MoveCopyOperation.Copy, sourceTresorId, sourceParentRelPath, sourceNames, targetTresorId, targetPath, source: source);
            if (moveOpResult != true)
            {
                UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_MoveCopyRename_CopyCanceled);
            }
        }

        /// <summary>
        /// Move with no preset target: on success the search use case is reloaded; no metric is
        /// logged on cancel.
        /// </summary>
        public async Task MoveAsync(TresorId tresorId, string sourceParentRelPath, List<string> sourceNames, MetricsSource source)
        {
            await CheckMoveFromAsync(tresorId, sourceParentRelPath, sourceNames);
            var moveResult = await ShowMoveCopyDialogAsync(MoveCopyOperation.Move, tresorId, sourceParentRelPath, sourceNames, source: source);
            if (moveResult == true)
            {
                var searchUC = SimpleIoc.Default.GetInstance<SearchUseCase>();
                searchUC.Reload();
            }
        }

        public async Task MoveAsync(TresorId sourceTresorId, string sourceParentRelPath, List<string> sourceNames, TresorId targetTresorId, string targetPath, MetricsSource source)
        {
            // Try to ignore it.
            if (sourceTresorId == targetTresorId && String.IsNullOrEmpty(sourceParentRelPath) && String.IsNullOrEmpty(targetPath) && sourceNames.IsEmpty())
            {
                // A whole tresor moved onto its own root is ignored without any error.
                return;
            }

            // Try to ignore it.
            if (sourceTresorId == targetTresorId && sourceNames.Count == 1 && RelPathUtils.IsParentOf(targetPath, MyPath.Combine(false, sourceParentRelPath, sourceNames.First())))
            {
                // A single item for which IsParentOf(targetPath, itemPath) holds in the same
                // tresor returns quietly instead of raising the error CheckMoveAsync would give.
                return;
            }

            await CheckMoveAsync(sourceTresorId, sourceParentRelPath, sourceNames, targetTresorId, targetPath);
            // Unlike the overload without a target, no search reload follows.
            var moveResult = await ShowMoveCopyDialogAsync(MoveCopyOperation.Move, sourceTresorId, sourceParentRelPath, sourceNames, targetTresorId, targetPath, source: source);
        }

        /// <summary>
        /// Invalid source or target ids return BadInput before anything else. An active live link
        /// on the source item only raises a systray warning; the move still goes ahead. The call
        /// then goes to the same-tresor or the cross-tresor path.
        /// </summary>
        public async Task<Error> MoveSilentlyAsync(TresorId sourceTresorId, string sourceParentRelPath, string sourceItemName, TresorId targetTresorId, string targetPath, string targetItemName, MetricsSource source)
        {
            if (sourceTresorId == TresorId.Invalid || targetTresorId == TresorId.Invalid)
            {
                return ErrorExtensions.BadInput;
            }

            var sourceFileRelPathForLiveLink = RelPathUtils.Combine(sourceParentRelPath, sourceItemName);
            // HasActiveLiveLink is given only the relative path, with no tresor id.
            if (SimpleIoc.Default.GetInstance<ILiveLinkService>().HasActiveLiveLink(sourceFileRelPathForLiveLink))
            {
                SimpleIoc.Default.GetInstance<ISystrayService>()
                    .ShowBalloonWarning(Resources.SystemNotification_DriveBrokeLinkTitle,
                        string.Format(Resources.SystemNotification_DriveMoveBrokeLink, sourceItemName));
            }

            if (sourceTresorId == targetTresorId)
            {
                return await MoveSilentlyAsync(sourceTresorId, sourceParentRelPath, sourceItemName, targetPath, targetItemName, source);
            }
            else
            {
                return await MoveBetweenTresorsSilentlyAsync(sourceTresorId, sourceParentRelPath, sourceItemName, targetTresorId, targetPath, targetItemName, source);
            }
        }

        #endregion
    }
}
