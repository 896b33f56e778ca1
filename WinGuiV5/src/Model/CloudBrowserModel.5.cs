/*
 * Renames a file or folder in the open folder listing. A fire-and-forget inner routine first
 * checks whether the user has dismissed the rename warning and, if not, asks for confirmation;
 * cancelling puts the old name back into the listing item. On confirmation it shows a disabled
 * progress dialog and runs the rename as a move within the same directory through the core. It
 * then waits for that transfer group to finish and reports success, a name clash or another error.
 * The dialog is closed on the GUI thread in every outcome, and the listing is refreshed after a
 * success.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Threading;
using SmartFormat;
using Zenlavo.AsyncCore.ManagedWrapper;
using Garrimex.Asyncapi.Messages;
using static Garrimex.Asyncapi.Messages.Move.Types;
using WinGuiV5.Properties;
using WinGuiV5.ZenlavoModel;
using WinGuiV5.Utilities;
using WinGuiV5.ViewModel;
using WinGuiV5.Windows;

namespace WinGuiV5.Model
{
    /// <summary>
    /// Model that belongs to an opened folder.
    /// Manages his childs.
    /// </summary>
    internal partial class CloudBrowserModel : ZenlavoModelBase, ICreatableModel, IDisposable, ISelectedContentHost
    {
        private void RenameItemAsync(string from, string to)
        {
            // The call is not awaited, so this method returns before the user has confirmed and
            // before the rename is done.
            RenameItemAsyncInner();
            async void RenameItemAsyncInner()
            {
                var result = await CurrentUser.UserSpecificData.GetRenameWarningOkayed();

                if (!result)
                {
                    var renameWarningWindow = new RenameWarningWindow
                    {
                        HostWindow = App.Current.ModalHost,
                        IsFolder = item is FsDirectoryViewModel,
                    };
                    // IsTrue decides the outcome, so any answer it does not accept, such as
                    // closing the dialog, counts as a cancel.
                    var renameDecisionResult = await App.Current.ModalHost.ShowModalDialogQuestionAsync(renameWarningWindow);
                    if (ExtensionMethods.IsTrue(renameDecisionResult))
                    {
                        // The opt-out is stored only when the user confirms. Ticking it and then
                        // cancelling leaves the warning enabled.
                        if (renameWarningWindow.IsDontNotifyChecked)
                        {
                            CurrentUser.UserSpecificData.SetRenameWarningOkayed(true);
                        }

                        // Close rename warning modal
                        await Task.Delay(300);
                    }
                    else
                    {
                        // The listing item may already show the new name, so a cancel writes the
                        // old name back and sends no request to the core.
                        item.GuiName = from;
                        UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_MoveCopyRename_RenameCanceled, logAsUser: false);
                        return;
                    }
                }
                // This is assigned before DoTaskAsync runs Action, so closeModal sees the dialog
                // created below.
                ZenlavoMessageBox loadingMsg;

                async Task Action()
                {
                    bool isSuccess = false;
                    async void closeModal()
                    {
                        // Empty catch: closeModal can run twice, from an error branch and from the
                        // finally block, so a second close must not throw. The main window is
                        // shown and activated whether or not the close succeeds.
                        try { await Task.Delay(300); loadingMsg.CloseWithoutResult(); } catch { } ExtensionMethods.ShowWindow(App.Current.MainWindow); App.Current.MainWindow.Activate();
                    }
                    Action<Exception?> tryCloseModalWindow()
                    {
                        return ((e) => {  Task.Factory.StartNew(
                            closeModal, 
                            CancellationToken.None, 
                            TaskCreationOptions.None,
                            GuiScheduler);
                        });
                    }
                    string? destDir = null;
                    try
                    {
                        // The parent of the item's relative path is both source and target. A null
                        // parent becomes "".
                        destDir = MyPath.GetDirectoryName(item.RelPath, false) ?? "";
                        var moveItem = new Garrimex.Asyncapi.Messages.Move.Types.Item { SourceName = from, TargetName = to };
                        Stopwatch? renameTimer = Stopwatch.StartNew();
                        // Moving an item to a new name in the same directory performs the rename.
                        // Collisions use AutoRename for both files and folders.
                        var moveResult = await TheCore.MoveAsync(tresorId, destDir, destDir, new List<Garrimex.Asyncapi.Messages.Move.Types.Item> { moveItem }, FileCollisionHandling.AutoRename, DirectoryCollisionHandling.AutoRename);
                        // The move call only starts a transfer group. This waits for that group's
                        // final error state.
                        Error error = await WaitTransferResultSlim(tresorId, moveResult.Result.GroupIdWrapper, null, null);
                        renameTimer.Stop();
                        // TreAssertionError is treated as the new name already existing. The user
                        // sees a dialog, and the finally block closes the progress dialog.
                        if (error.IsError() && error.Code == Error.Types.ErrorCode.TreAssertionError)
                        {
                            RunOnGuiBlock(async () => await MessageBoxShows.ShowUnknownErrorDialogAsync(Resources.CloudBrowser_RenameFileFailedSameName, Resources.MessageBox_OK, MessageBoxIconTypes.Error));
                            App.Current.Logger.LogError("Rename item failed. File with this name already exist.");
                            item.GuiName = from;
                        }
                        else if (error.IsError())
                        {
                            // Other errors are logged, restore the old name in the listing and
                            // close the progress dialog.
                            App.Current.Logger.LogError($"Rename item failed: {error.Code}");
                            item.GuiName = from;
                            tryCloseModalWindow()(null);
                        }
                        else
                        {
                            // The metric always reports zero conflicts and an empty conflict
                            // response. The time value is the elapsed move and wait duration in
                            // milliseconds.
                            var properties = new Dictionary<string, string> { { "type", item.IsDirectory ? "folder" : "file" }, { "time", renameTimer.ElapsedMilliseconds.ToString() }, { "conflicted_files", 0.ToString() }, { "conflicted_folders", 0.ToString() }, { "conflict_response", "" } };
                            UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_MoveCopyRename_Renamed, properties, logAsUser: false);
                            if (item.IsDirectory)
                            {
                                ToastManager.Instance.ShowToastNotification(Smart.Format(Resources.Toast_FolderRename, to), MessageBoxIconTypes.Success);
                            }
                            else
                            {
                                ToastManager.Instance.ShowToastNotification(Smart.Format(Resources.Toast_FileRename, to), MessageBoxIconTypes.Success);
                            }
                            isSuccess = true;
                            renameTimer = null;
                        }
                    }
                    catch (Exception ex)
                    {
                        App.Current.Logger.LogError($"Rename item failed: {ex}");
                        item.GuiName = from;
                        tryCloseModalWindow()(ex);
                    }
                    finally
                    {
                        // Runs for success, failure and exception alike, queued at ApplicationIdle
                        // so the dialog closes once the GUI thread is idle.
                        RunOnGui(closeModal, DispatcherPriority.ApplicationIdle);
                    }
                    // Only a successful rename refreshes the listing. It waits 750 ms first, after
                    // the dialog close has been queued.
                    if (isSuccess)
                    {
                        await Task.Delay(750);
                        await Refresh();
                    }
                }
                // IsEnabled is false, so the user cannot dismiss this dialog. Only closeModal
                // closes it.
                loadingMsg = new ZenlavoMessageBox
                {
                    DataContext = new ZenlavoMessageBoxViewModel(Smart.Format(Resources.MoveCopy_Renaming, from, to), Resources.MessageBox_OK, "", true, MessageBoxIconTypes.None, "", ""),
                    IsEnabled = false,
                    HostWindow = App.Current.ModalHost
                };
                // The dialog is shown before the work starts, and the modal host stays blocked
                // until closeModal runs.
                App.Current.ModalHost.ShowModalDialog(loadingMsg);
                await DoTaskAsync(Action);
            }
        }
    }
}
