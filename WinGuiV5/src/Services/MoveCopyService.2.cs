/*
 * Moves, copies, cuts and pastes items within and between tresors. Copy and cut store the
 * selection as one pending candidate. Paste sends that candidate to the copy or move path and then
 * clears it; when nothing is pending, it uploads a file drop list from the system clipboard
 * instead. The interactive paths run permission checks that throw GuiException or
 * UnexpectedException, ask the core to sort the items into files and folders, and open the
 * move/copy dialog. The silent move skips the dialog, calls the core directly and turns failures
 * of its checks and core calls into an Error.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using GalaSoft.MvvmLight.Ioc;
using SmartFormat;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Exceptions;
using WinGuiV5.Model;
using WinGuiV5.Properties;
using WinGuiV5.Search.Domain.UseCase;
using WinGuiV5.Services.Do;
using WinGuiV5.Services.Drive;
using WinGuiV5.Services.Share;
using WinGuiV5.ZenlavoModel;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.AsyncApiExtensions;
using WinGuiV5.Utilities.CollectionExtensions;
using WinGuiV5.Utilities.PathUtilities;
using WinGuiV5.ViewModel;
using Error = Zenlavo.AsyncApi.Messages.Error;

namespace WinGuiV5.Services
{
    public class MoveCopyService : IMoveCopyService
    {
        readonly IDialogService _dialogService;
        readonly ILogger _logger;
        readonly ICoreService _coreService;
        readonly IDriveService _driveService;
        
        /// <summary>
        /// The single pending clipboard selection: operation, source tresor, parent relative path,
        /// item names and metrics source. Each copy or cut replaces it, and a paste consumes it. An
        /// empty parent path with no names stands for the tresor root.
        /// </summary>
        Tuple<MoveCopyOperation, TresorId, string, List<string>, MetricsSource> _candidate;

        /// <summary>
        /// Collaborators come from the SimpleIoc default container, so they must be registered
        /// before this service is constructed.
        /// </summary>
        public MoveCopyService()
        {
            _dialogService = SimpleIoc.Default.GetInstance<IDialogService>();
            _logger = SimpleIoc.Default.GetInstance<ILogger>();
            _coreService = SimpleIoc.Default.GetInstance<ICoreService>();
            _driveService = SimpleIoc.Default.GetInstance<IDriveService>();
        }

        /// <summary>
        /// Saves a copy candidate and shows a toast. It also writes the items as a file drop list,
        /// so other applications can paste them. Each path is the drive path when the drive service
        /// returns one; otherwise it is the relative path with backslashes, joined by
        /// MyPath.Combine.
        /// </summary>
        public async Task CopyToClipboardAsync(TresorId tresorId, string parentRelPath, List<string> itemNames, MetricsSource source)
        {
            await SaveCandidateAsync(MoveCopyOperation.Copy, tresorId, parentRelPath, itemNames, source);
            // The toast count is at least 1, so a root selection with no names still reads as one
            // item: 0 names gives 1, and 3 names gives 3.
            var itemCount = Math.Max(itemNames.Count, 1);
            ToastManager.Instance.ShowToastNotification(Resources.MoveCopy_Toast_CopiedToClipboard.FormatSmart(itemCount), MessageBoxIconTypes.Success);

            // Backslashes are only used in the fallback path; GetDrivePathForRelPath still
            // receives the original parentRelPath.
            var fixedParentRelPath = parentRelPath.Replace('/', '\\');
            var col = new StringCollection();

            // A null drive path means the item has no drive location, so the relative fallback is
            // used. For example, parent "a/b" and item "c.txt" combine from "a\b" and "c.txt".
            var itemPaths = itemNames.Select(a => _driveService.GetDrivePathForRelPath(tresorId, parentRelPath, a)
                                               ?? MyPath.Combine(true, fixedParentRelPath, a));
            col.AddRange(itemPaths.ToArray());

            // Only copy writes to the system clipboard. Cut keeps the candidate in this service
            // alone, so other applications never receive cut items. An empty list (the tresor
            // root) is not written: SetFileDropList throws on an empty collection.
            if (col.Count > 0)
            {
                Clipboard.SetFileDropList(col);
            }
        }

        /// <summary>
        /// A default or uncached tresor id returns quietly here, whereas SaveCandidateAsync would
        /// throw ArgumentException for the same input.
        /// </summary>
        public async Task CutToClipboardAsync(TresorId tresorId, string parentRelPath, List<string> itemNames, MetricsSource source)
        {
            if (tresorId == default(TresorId) || !_coreService.Cache.Tresors.ContainsKey(tresorId))
            {
                return;
            }

            // The move rules run before saving, so a cut that could never be moved fails with a
            // GuiException and leaves the previous candidate in place.
            CheckMoveFrom(tresorId, parentRelPath, itemNames);

            await SaveCandidateAsync(MoveCopyOperation.Move, tresorId, parentRelPath, itemNames, source);
            var itemCount = Math.Max(itemNames.Count, 1);
            ToastManager.Instance.ShowToastNotification(Resources.MoveCopy_Toast_CutToClipboard.FormatSmart(itemCount), MessageBoxIconTypes.Success);
        }

        /// <summary>
        /// The candidate's source tresor, path, names and metrics source are combined with the
        /// paste target and passed to the matching path. With no candidate, the system clipboard is
        /// tried and nothing is cleared.
        /// </summary>
        public async Task PasteFromClipboardAsync(TresorId tresorId, string targetPath, MetricsSource source)
        {
            if (_candidate == null)
            {
                // paste from system clipboard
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
            }

            // The candidate is cleared only after the dispatched call returns without throwing. If
            // a check throws, the candidate stays and a later paste retries it. A copied candidate
            // can be pasted once, just like a cut one.
            _candidate = null;
        }

        /// <summary>
        /// Copy with no target yet: the dialog receives a default target tresor and a null target
        /// path. The source tresor must be cached and open.
        /// </summary>
        public async Task CopyAsync(TresorId tresorId, string sourceParentRelPath, List<string> sourceNames, MetricsSource source)
        {
            await CheckCopyFromAsync(tresorId);
            var value = await ShowMoveCopyDialogAsync(MoveCopyOperation.Copy, tresorId, sourceParentRelPath, sourceNames, source: source);
            // Any result other than true, whether false or null, counts as a cancel and logs the
            // metric; the search reloads only on true.
            if (value != true)
            {
                UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_MoveCopyRename_CopyCanceled);
                return;
            }

            SimpleIoc.Default.GetInstance<SearchUseCase>().Reload();
        }

        /// <summary>
        /// Copy to a known target. CheckCopyAsync rejects different tresors, so the target must be
        /// the source tresor. No search reload follows, unlike the targetless overload.
        /// </summary>
        public async Task CopyAsync(TresorId sourceTresorId, string sourceParentRelPath, List<string> sourceNames, TresorId targetTresorId, string targetPath, MetricsSource source)
        {
            await CheckCopyAsync(sourceTresorId, sourceParentRelPath, sourceNames, targetTresorId, targetPath);
            var value = await ShowMoveCopyDialogAsync(MoveCopyOperation.Copy, sourceTresorId, sourceParentRelPath, sourceNames, targetTresorId, targetPath, source);
            if (value != true)
            {
                UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_MoveCopyRename_CopyCanceled);
            }
        }

        /// <summary>
        /// Move whose target is picked in the dialog. Only the source rules run up front. A cancel
        /// returns without logging a metric, unlike the copy path.
        /// </summary>
        public async Task MoveAsync(TresorId tresorId, string sourceParentRelPath, List<string> sourceNames, MetricsSource source)
        {
            CheckMoveFrom(tresorId, sourceParentRelPath, sourceNames);
            var value = await ShowMoveCopyDialogAsync(MoveCopyOperation.Move, tresorId, sourceParentRelPath, sourceNames, source: source);
            if (value != true)
            {
                return;
            }

            SimpleIoc.Default.GetInstance<SearchUseCase>().Reload();
        }

        public async Task MoveAsync(TresorId sourceTresorId, string sourceParentRelPath, List<string> sourceNames,
                                    TresorId targetTresorId, string targetPath, MetricsSource source)
        {
            // Moving the whole tresor root to the root of the same tresor changes nothing, so it
            // returns before any check or dialog.
            if (sourceTresorId == targetTresorId
                && string.IsNullOrEmpty(sourceParentRelPath)
                && string.IsNullOrEmpty(targetPath)
                && sourceNames.IsEmpty())
            {
                return;
            }

            // A single item moved into its own subtree of the same tresor returns silently here,
            // before CheckMove would raise the "Cannot move folder into itself" error. For
            // example, parent "docs", item "a" and target "docs/a/b" test whether "docs/a" is a
            // parent of the target.
            if (sourceTresorId == targetTresorId && sourceNames.Count == 1 &&
                targetPath.HasParentPath(MyPath.Combine(false, sourceParentRelPath, sourceNames.First())))
            {
                return;
            }

            CheckMove(sourceTresorId, sourceParentRelPath, sourceNames, targetTresorId, targetPath);
            // The dialog result is ignored here, and no search reload follows.
            await ShowMoveCopyDialogAsync(MoveCopyOperation.Move, sourceTresorId, sourceParentRelPath, sourceNames, targetTresorId, targetPath, source);
        }

        /// <summary>
        /// Moves one item, optionally renamed to targetItemName, without a dialog and returns an
        /// Error. Default tresor ids give BadInput before anything else happens.
        /// </summary>
        public async Task<Error> MoveSilentlyAsync(TresorId sourceTresorId, string sourceParentRelPath, string sourceItemName,
                                                   TresorId targetTresorId, string targetPath, string targetItemName,
                                                   MetricsSource source)
        {
            if (sourceTresorId == default(TresorId) || targetTresorId == default(TresorId))
            {
                return ErrorExtensions.BadInput;
            }

            var liveLinkService = SimpleIoc.Default.GetInstance<ILiveLinkService>();
            var sourceFullPath = RelPathUtils.Combine(sourceParentRelPath, sourceItemName);
            // An active live link on the item only raises a warning balloon; the move still goes
            // ahead.
            if (liveLinkService.HasActiveLiveLink(sourceFullPath))
            {
                NotifyIconManager.Instance.ShowBalloonWarning(
                    Resources.SystemNotification_DriveBrokeLinkTitle,
                    string.Format(Resources.SystemNotification_DriveMoveBrokeLink, sourceItemName));
            }

            // Within one tresor the plain core move is used. Between tresors, CheckMove and a
            // drive feature check run first.
            if (sourceTresorId == targetTresorId)
            {
                return await MoveSilentlyAsync(sourceTresorId, sourceParentRelPath, sourceItemName,
                                               targetPath, targetItemName, source);
            }
            return await MoveBetweenTresorsSilentlyAsync(sourceTresorId, sourceParentRelPath, sourceItemName,
                                                         targetTresorId, targetPath, targetItemName, source);
        }

        /// <summary>
        /// Returns the singular title for 0 or 1 items and the plural title otherwise.
        /// </summary>
        static string GetErrorTitle(int itemCount) => itemCount <= 1 ? Resources.Move_ErrorTitle_Single : Resources.Move_ErrorTitle_More;

        /// <summary>
        /// Fallback for paste when no candidate is pending. Only a file drop list is handled; any
        /// other clipboard content does nothing.
        /// </summary>
        async Task TryPasteFromSystemClipboardAsync(TresorId tresorId, string targetPath, MetricsSource source)
        {
            if (!Clipboard.ContainsFileDropList())
            {
                return;
            }

            var itemFullPaths = Clipboard.GetFileDropList().Cast<string>().ToList();
            // When WebDavUiHandler.DfoAvailable is set and any path is a WebDav path, the whole
            // paste is dropped rather than uploading part of the list.
            if (WebDavUiHandler.DfoAvailable && itemFullPaths.Any(WebDavUiHandler.IsWebDavPath))
            {
                return;
            }

            var uploadService = SimpleIoc.Default.GetInstance<IUploadService>();
            // The full local paths are uploaded into targetPath of the given tresor.
            await uploadService.UploadItemsAsync(tresorId, targetPath, itemFullPaths, source);
        }

        /// <summary>
        /// Asks the core about each name in list order: first whether it is a file, then whether it
        /// is a folder. A name that passes the file check is therefore never tested as a folder.
        /// Returns (files, folders) in the order ShowMoveCopyDialogAsync deconstructs them; an
        /// empty list gives two empty lists.
        /// </summary>
        async Task<Tuple<List<string>, List<string>>> ValidateAndSeparateFileAndFolderNamesAsync(TresorId tresorId, string parentRelPath, List<string> itemNames)
        {
            var sourceFolderNames = new List<string>();
            var sourceFileNames = new List<string>();
            foreach (var name in itemNames)
            {
                var relPath = RelPathUtils.Combine(parentRelPath, name);
                if (await _coreService.Core.IsFileExistsAsync(tresorId, relPath))
                {
                    sourceFileNames.Add(name);
                }
                else if (await _coreService.Core.IsDirectoryExistsAsync(tresorId, relPath))
                {
                    sourceFolderNames.Add(name);
                }
                else
                {
                    // The first missing item logs and throws, so no partial split is returned.
                    await _logger.LogErrorAsync("File or folder does not exist.");
                    throw new GuiException(GetErrorTitle(Math.Max(itemNames.Count, 1)), Resources.MoveCopy_Error_ItemDoesNotExist);
                }
            }
            return Tuple.Create(sourceFileNames, sourceFolderNames);
        }

        /// <summary>
        /// Validates the input and then replaces the candidate. Every check runs before the
        /// assignment, so a throw leaves the previous candidate untouched.
        /// </summary>
        async Task SaveCandidateAsync(MoveCopyOperation operation, TresorId tresorId, string parentRelPath, List<string> itemNames, MetricsSource source)
        {
            if (parentRelPath == null)
            {
                throw new ArgumentNullException(nameof(parentRelPath));
            }

            if (itemNames == null)
            {
                throw new ArgumentNullException(nameof(itemNames));
            }

            if (tresorId == default(TresorId))
            {
                throw new ArgumentException(@"Tresor id is invalid.", nameof(tresorId));
            }

            if (!_coreService.Cache.Tresors.ContainsKey(tresorId))
            {
                throw new ArgumentException(@"Tresor id is invalid.", nameof(tresorId));
            }

            var tresor = _coreService.Cache.Tresors[tresorId];
            // A DRM tresor and an Unknown metrics source are only logged; neither is rejected.
            if (tresor.Proto.IsDrm)
            {
                _logger.LogDebug("Copy/move from DRM tresor. Only move inside DRM tresor is OK.");
            }

            if (source == MetricsSource.Unknown)
            {
                await _logger.LogErrorAsync("Unkown metrics source is in use.");
            }

            // The tuple holds the caller's list reference, so later changes to that list also
            // change the candidate.
            _candidate = Tuple.Create(operation, tresorId, parentRelPath, itemNames, source);
        }

        /// <summary>
        /// The source must be cached and in Open state. Any other state is logged and surfaced as
        /// UnexpectedException, not as a user-facing GuiException.
        /// </summary>
        async Task CheckCopyFromAsync(TresorId tresorId)
        {
            if (!_coreService.Cache.Tresors.ContainsKey(tresorId))
            {
                await _logger.LogAsync("Unknown tresor id.");
                throw new UnexpectedException();
            }

            var tresor = _coreService.Cache.Tresors[tresorId];
            if (tresor.Proto.State != TresorState.Types.State.Open)
            {
                await _logger.LogAsync($"Trying to copy from a tresor with state: {tresor.Proto.State}.");
                throw new UnexpectedException();
            }
        }

        async Task CheckCopyAsync(TresorId sourceTresorId, string parentRelPath, List<string> itemNames, TresorId targetTresorId, string targetPath)
        {
            // Copy is allowed only within one tresor. This check comes first, so it is reported
            // even when the target is unknown.
            if (sourceTresorId != targetTresorId)
            {
                throw new GuiException(Resources.MoveCopyModel_Copy_DistinctTresors);
            }

            if (!_coreService.Cache.Tresors.ContainsKey(targetTresorId))
            {
                await _logger.LogAsync("Unknown tresor id.");
                throw new UnexpectedException();
            }

            // The target must grant edit rights; a reader gets the permission message.
            if (!_coreService.Cache.Tresors[targetTresorId].Proto.CanEdit)
            {
                await _logger.LogAsync("Trying to copy to a tresor without writer permission.");
                throw new GuiException(Resources.MoveCopyModel_Copy_ReaderPermission);
            }
        }

        /// <summary>
        /// Pastes a copy candidate: checks copy rights and opens the dialog with the paste target
        /// filled in. The dialog result is ignored.
        /// </summary>
        async Task CopyFromClipboardAsync(TresorId sourceTresorId, string parentRelPath, List<string> itemNames, TresorId targetTresorId, string targetPath, MetricsSource source)
        {
            await CheckCopyAsync(sourceTresorId, parentRelPath, itemNames, targetTresorId, targetPath);
            await ShowMoveCopyDialogAsync(MoveCopyOperation.Copy, sourceTresorId, parentRelPath, itemNames, targetTresorId, targetPath, source);
        }

        /// <summary>
        /// Source-side move rules in order: tresor cached, permanent deletion allowed, tresor
        /// editable, root-specific rules, then Open state. The first failing rule decides the
        /// message, so a closed tresor reports a permission error first if one applies.
        /// </summary>
        void CheckMoveFrom(TresorId tresorId, string parentRelPath, List<string> itemNames)
        {
            if (!_coreService.Cache.Tresors.ContainsKey(tresorId))
            {
                throw new UnexpectedException();
            }

            var moveTitle = GetErrorTitle(Math.Max(itemNames.Count, 1));

            // A move is blocked unless CanDeletePermanently is exactly Success; any other error
            // code blocks it.
            if (_coreService.Cache.UserspaceState.CanDeletePermanently != Error.Types.ErrorCode.Success)
            {
                throw new GuiException(moveTitle, Resources.MoveCopy_Error_MoveBetweenTresors_NoPermanentDeletion);
            }

            var tresor = _coreService.Cache.Tresors[tresorId];
            if (!tresor.Proto.CanEdit)
            {
                throw new GuiException(moveTitle, Resources.MoveCopy_Error_MoveViewerInSourceTresor);
            }

            // Checking move of the root folder of tresor
            if (parentRelPath == string.Empty && itemNames.IsEmpty())
            {
                if (!tresor.Proto.CanEdit)
                {
                    throw new GuiException(moveTitle, Resources.MoveCopy_Error_MoveViewerInSourceTresor);
                }

                if (tresor.Proto.IsDrm)
                {
                    throw new GuiException(moveTitle, Resources.MoveCopy_Error_MoveBetweenTresors_Drm);
                }

                if (tresor.Proto.SyncIsOn())
                {
                    // This message is a literal string, not a resource.
                    throw new GuiException(moveTitle, "The tresor is synced.");
                }

                if (tresor.Proto.IsShared())
                {
                    throw new GuiException(moveTitle, Resources.MoveCopy_Error_MoveSharedTresor);
                }

                if (parentRelPath == "" && itemNames.Count == 0)
                {
                    // Moving the root is refused for the Aml, AmlPersonal and Invoice special
                    // tresor types.
                    if (tresor.Proto.SpecialTresorType == TresorState.Types.SpecialTresorType.Aml ||
                        tresor.Proto.SpecialTresorType == TresorState.Types.SpecialTresorType.AmlPersonal ||
                        tresor.Proto.SpecialTresorType == TresorState.Types.SpecialTresorType.Invoice)
                    {
                        throw new GuiException(moveTitle, Resources.MoveCopy_Error_MoveSpecialTresor);
                    }
                }
            }

            if (tresor.Proto.State != TresorState.Types.State.Open)
            {
                // Logging runs fire-and-forget so this synchronous method does not await; the
                // exception is thrown right away.
                TaskUtilities.FireAndForgetQuietAsync(_logger.LogAsync($"Trying to move from a tresor with state: {tresor.Proto.State}."));
                throw new UnexpectedException();
            }
        }

        /// <summary>
        /// Runs the source rules of CheckMoveFrom and then the target rules. A move between tresors
        /// needs the userspace feature and a non-DRM source. A default target id skips the whole
        /// target-tresor block.
        /// </summary>
        void CheckMove(TresorId sourceTresorId, string parentRelPath, List<string> itemNames, TresorId targetTresorId, string targetPath)
        {
            CheckMoveFrom(sourceTresorId, parentRelPath, itemNames);
            var moveTitle = GetErrorTitle(Math.Max(itemNames.Count, 1));

            if (sourceTresorId != targetTresorId && !_coreService.Cache.UserspaceState.CanUseMoveBetweenTresors())
            {
                throw new GuiException(moveTitle, Resources.MoveCopyModel_Move_DistinctTresors);
            }

            // The comparison ignores case, so moving from "Docs" to "docs" in the same tresor
            // counts as the current folder.
            if (sourceTresorId == targetTresorId && parentRelPath.Equals(targetPath, StringComparison.OrdinalIgnoreCase))
            {
                throw new GuiException(moveTitle, Resources.MoveCopy_Error_MoveIntoCurrentFolder);
            }

            // CheckMoveFrom has already confirmed that the source tresor is cached, so this lookup
            // finds it.
            var sourceTresor = _coreService.Cache.Tresors[sourceTresorId];
            if (sourceTresorId != targetTresorId && sourceTresor.Proto.IsDrm)
            {
                throw new GuiException(moveTitle, Resources.MoveCopy_Error_MoveBetweenTresors_Drm);
            }


            // The target must be cached, editable and not DRM. A DRM target uses the same message
            // as a DRM source.
            if (targetTresorId != default(TresorId))
            {
                if (!_coreService.Cache.Tresors.ContainsKey(targetTresorId))
                {
                    throw new ArgumentException(@"Target tresor id is invalid.", nameof(targetTresorId));
                }

                var targetTresor = _coreService.Cache.Tresors[targetTresorId];
                if (!targetTresor.Proto.CanEdit)
                {
                    throw new GuiException(moveTitle, Resources.MoveCopy_Error_MoveViewerInTargetTresor);
                }

                if (targetTresor.Proto.IsDrm)
                {
                    throw new GuiException(moveTitle, Resources.MoveCopy_Error_MoveBetweenTresors_Drm);
                }

                // Moving a whole tresor root into another tresor is refused when the source has
                // more than one ready member, for example a count of 2.
                if (parentRelPath == "" && itemNames.Count == 0 && targetTresorId != sourceTresorId && sourceTresor.Proto.ReadyMemberCount > 1)
                {
                    throw new GuiException(moveTitle, Resources.MoveCopy_Error_MoveSharedTresor);
                }
            }

            // The self-containment test applies only within one tresor, because paths in different
            // tresors cannot nest.
            if (sourceTresorId != targetTresorId)
            {
                return;
            }

            // Each item is tested, and a target at or below any moved item's path, as
            // HasParentPath decides, throws.
            foreach (var name in itemNames)
            {
                if (targetPath.HasParentPath(RelPathUtils.Combine(parentRelPath, name)))
                {
                    throw new GuiException(moveTitle, "Cannot move folder into itself.");
                }
            }
        }

        /// <summary>
        /// Pastes a cut candidate: runs the full move rules against the paste target and then opens
        /// the dialog. The dialog result is ignored.
        /// </summary>
        async Task MoveFromClipboardAsync(TresorId sourceTresorId, string parentRelPath, List<string> itemNames, TresorId targetTresorId, string targetPath, MetricsSource source)
        {
            CheckMove(sourceTresorId, parentRelPath, itemNames, targetTresorId, targetPath);
            await ShowMoveCopyDialogAsync(MoveCopyOperation.Move, sourceTresorId, parentRelPath, itemNames, targetTresorId, targetPath, source);
        }

        /// <summary>
        /// True when the live-link service reports an active link inside any selected item's path;
        /// Any stops at the first hit. An empty name list gives false.
        /// </summary>
        static bool HasActiveLinkInSource(TresorId tresorId, string parentRelPath, List<string> itemNames)
        {
            var liveLinkService = SimpleIoc.Default.GetInstance<ILiveLinkService>();
            return itemNames.Select(itemName => RelPathUtils.Combine(parentRelPath, itemName))
                .Any(relPath => liveLinkService.HasActiveLiveLinkInsideFolder(tresorId, relPath));
        }

        /// <summary>
        /// Same pattern as the live-link test, but asks the lock service about locks inside each
        /// selected item's path; an empty name list gives false.
        /// </summary>
        static bool HasActiveLockInSource(TresorId tresorId, string parentRelPath, List<string> itemNames)
        {
            var lockService = SimpleIoc.Default.GetInstance<ILockService>();
            return itemNames.Select(itemName => RelPathUtils.Combine(parentRelPath, itemName))
                .Any(relPath => lockService.HasLockInsideFolder(tresorId, relPath));
        }

        /// <summary>
        /// The shared end of every interactive path. It sorts the names into files and folders
        /// (throwing if any is missing), applies the root-move rule and returns the dialog result:
        /// true, false or null.
        /// </summary>
        async Task<bool?> ShowMoveCopyDialogAsync(MoveCopyOperation operation, TresorId sourceTresorId, string sourceParentRelPath, List<string> itemNames,
                                                  TresorId targetTresorId = default, string targetPath = null, MetricsSource source = MetricsSource.Unknown)
        {
            var (sourceFileNames, sourceFolderNames) = await ValidateAndSeparateFileAndFolderNamesAsync(sourceTresorId, sourceParentRelPath, itemNames);

            if (operation == MoveCopyOperation.Move)
            {
                // A move with a default target tresor and a target path of exactly "" is refused
                // when any files are selected. A null target path, the parameter default, does not
                // match this rule.
                if (targetTresorId == default && targetPath == string.Empty && sourceFileNames.IsEmpty() == false)
                {
                    throw new GuiException(GetErrorTitle(itemNames.Count), Resources.MoveCopy_MoveFilesToRootError);
                }
            }

            // MoveWarningOkayed is true only when the stored user data is true; false or null
            // gives false. CopyWarningOkayed is set to true here.
            var inputParams = new MoveCopyModelInputParameters
            {
                Operation = operation,
                Source = source,
                SourceTresorId = sourceTresorId,
                SourceFolderPath = sourceParentRelPath,
                SourceFileNames = sourceFileNames,
                SourceFolderNames = sourceFolderNames,
                TargetTresorId = targetTresorId,
                TargetFolder = targetPath,
                MoveWarningOkayed = await _coreService.GetUserDataBoolAsync(UserDataValues.MoveWarningOkayed) == true,
                CopyWarningOkayed = true,
                HasActiveLiveLinkInSource = HasActiveLinkInSource(sourceTresorId, sourceParentRelPath, itemNames),
                HasActiveLockInSource = HasActiveLockInSource(sourceTresorId, sourceParentRelPath, itemNames),
            };
            return await _dialogService.ShowDialogAsync<MoveCopyViewModel>(inputParams);
        }

        /// <summary>
        /// Sends one core move for a single item within a tresor and waits for its transfer with a
        /// TransferHandlerService, which is disposed afterwards. On success the transfer's Error is
        /// returned.
        /// </summary>
        async Task<Error> MoveSilentlyAsync(TresorId tresorId, string sourceParentRelPath, string sourceItemName, string targetPath, string targetItemName, MetricsSource source)
        {
            Error ret;
            try
            {
                var item = new Move.Types.Item { SourceName = sourceItemName, TargetName = targetItemName };
                var res = await _coreService.Core.MoveAsync(tresorId, sourceParentRelPath, targetPath, new List<Move.Types.Item> { item });

                using (var transferHandler = new TransferHandlerService(_coreService.Core, tresorId, res.Result))
                {
                    return await transferHandler.WaitTransferResultLightAsync();
                }
            }
            catch (CoreException exc)
            {
                await App.Current.Logger.LogErrorAsync("MoveSilentlyAsync error", exc);
                ret = exc.Error;
            }
            catch (Exception exc)
            {
                await App.Current.Logger.LogErrorAsync("MoveSilentlyAsync error", exc);
                return new Error { Code = Error.Types.ErrorCode.Unexpected };
            }
            return ret;
        }

        /// <summary>
        /// Any exception from CheckMove is mapped to BadInput, so the caller cannot tell which rule
        /// failed. The drive's cross-tresor feature must also be enabled.
        /// </summary>
        async Task<Error> MoveBetweenTresorsSilentlyAsync(TresorId sourceTresorId, string sourceParentRelPath, string sourceItemName,
                                                          TresorId targetTresorId, string targetPath, string targetItemName, MetricsSource source)
        {
            try
            {
                CheckMove(sourceTresorId, sourceParentRelPath, new List<string> { sourceItemName }, targetTresorId, targetPath);
            }
            catch
            {
                return ErrorExtensions.BadInput;
            }
            if (!_coreService.Cache.UserspaceState.CanUseMoveBetweenTresorsInDrive())
            {
                return ErrorExtensions.BadInput; // should not be the case here, still checking
            }

            Error ret;
            try
            {
                var item = new Move.Types.Item { SourceName = sourceItemName, TargetName = targetItemName };
                // The core's cross-tresor move takes the raw id values, and the transfer handler
                // is created with a default tresor id, not either of the two.
                var res = await _coreService.Core.MoveBetweenTresorsAsync(sourceTresorId.Value, sourceParentRelPath,
                                                                          targetTresorId.Value, targetPath, new List<Move.Types.Item> { item });
                using (var transferHandler = new TransferHandlerService(_coreService.Core, default(TresorId), res.Result))
                {
                    return await transferHandler.WaitTransferResultLightAsync();
                }
            }
            catch (CoreException exc)
            {
                await App.Current.Logger.LogErrorAsync("MoveBetweenTresorsSilentlyAsync error", exc);
                ret = exc.Error;
            }
            catch (Exception exc)
            {
                await App.Current.Logger.LogErrorAsync("MoveBetweenTresorsSilentlyAsync error", exc);
                return ErrorExtensions.UnexpectedError;
            }
            return ret;
        }
    }
}
