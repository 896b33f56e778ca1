/*
 * Handles user actions on live links in the cloud browser: opening the share window for an
 * existing link, editing a link, revoking it, and refreshing link URLs and thumbnails after a
 * change. Each action takes the clicked entry view model as sender and fetches the current link
 * state from the core by the entry's link id. A revoked state sends the user back to a create-link
 * command instead of the share or edit window. Editing first passes a creator confirmation and a
 * permission check before the share window opens with the fetched state.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Threading;
using System.Windows;
using WinGuiV5.Exceptions;
using WinGuiV5.Resources;
using WinGuiV5.ZenlavoModel;
using WinGuiV5.ZenlavoModel.Utilities;
using WinGuiV5.Utilities;
using WinGuiV5.ViewModel;
using WinGuiV5.Controls;
using WinGuiV5.Dialogs;
using WinGuiV5.Properties;
using Google.Protobuf.Collections;
using Newtonsoft.Json;
using SmartFormat;
using Garrimex.Asyncapi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using Garrimex.WinGui;
using WinGuiV5.Windows;
using ZenlavoManagedWrapper.Utilities;

namespace WinGuiV5.Model {
    using Resources = WinGuiV5.Properties.Resources;

    partial class CloudBrowserModel : ZenlavoModelBase, ICreatableModel, IDisposable, ISelectedContentHost {
        /// <summary>
        /// Shows the share window for the sender's link, or hands off to the create-link command
        /// when the link was revoked.
        /// </summary>
        public async Task OnShareLiveLink(object sender) {
            var linkInfoVM = sender as FsEntryViewModel;
            // A default Id means the entry carries no link, so there is nothing to share.
            if (linkInfoVM == null || linkInfoVM.LinkId == default(Id)) return;

            ProtoWrapper<LiveLinkState> linkState;
            try {
                linkState = await TheCore.GetLiveLinkStateAsync(linkInfoVM.LinkId);
                // A revoked link cannot be shared again, so the same sender goes to the create
                // command and no window opens here.
                if (linkState.Proto.State == LiveLinkState.Types.State.Revoked) {
                    // create link
                    CloudBrowserVM.CreateEncryptedLinkForFileCommand.Execute(sender);
                    return;
                }
            } catch {
                // Any lookup failure ends the action silently; returning here also keeps the
                // unassigned linkState from reaching the window below.
                return;
            }

            // open share window
            var res = await new ModelCreator<ShareWindow, ShareModel>().ShowModalDialogQuestion(new EmailLinkInputParameters {
                CurrentUser = CurrentUser,
                LinkVM = new LiveLinkViewModel(linkState.Proto, null, tresorId, linkInfoVM.LinkId)
            });
        }

        /// <summary>
        /// Opens the share window to edit the sender's existing link; if that link was revoked, it
        /// runs a create command instead.
        /// </summary>
        public async Task CreateEncryptedLinkForFile(object sender) {
            var fileVM = sender as FsEntryViewModel;
            if (fileVM == null || fileVM.LinkId == default(Id)) return;

            ProtoWrapper<LiveLinkState> state = null;
            try {
                state = await TheCore.GetLiveLinkStateAsync(fileVM.LinkId);
                if (state?.Proto?.State == LiveLinkState.Types.State.Revoked) {
                    // Files and folders use different create commands; any entry that is not an
                    // FsFileViewModel goes to the folder command.
                    if (sender is FsFileViewModel) {
                        CloudBrowserVM.CreateEncryptedLinkForFileCommand.Execute(sender);
                    } else {
                        CloudBrowserVM.ShareFolderTrueCommand.Execute(sender);

                    }
                    return;
                }
            } catch {
                // do nothing
            }

            // Also reached when the lookup threw, because the empty catch leaves state null, so a
            // failure is logged rather than shown.
            if (state?.Proto == null) {
                await App.Current.Logger.LogError("Live link not found before modify");
                return;
            }
            //modify encrypted link
            if (!state.Proto.Creator.IsMe) {
                // When another user created the link, the user must accept a warning first; Cancel
                // ends the action.
                var confirmation = await MessageBoxShows.ShowSomeQuestionDialogAsync(
                                                    Resources.LL_ModifyWarnTitle,
                                                    Resources.MessageBox_OK,
                                                    Resources.MessageBox_Cancel,
                                                    MessageBoxIconTypes.Warning,
                                                    Resources.LL_ModifyWarnDescription,
                                                    false,
                                                    false);
                if (!confirmation) return;
                // Waits 200 ms after the confirmation closes before the permission check, which
                // can open another window.
                await Task.Delay(200);
            }

            // EditFailReason.No means editing is allowed; every other value shows an error dialog
            // and the return after the switch stops the action.
            var editResult = await ShareModel.CanEditLiveLinkWithWarningWindow(tresorId, state.Proto.Creator, CurrentUser);

            switch (editResult) {
                case EditFailReason.No:
                    break;
                case EditFailReason.Policy:
                    await MessageBoxShows.ShowUnknownErrorDialogAsync(Resources.LL_DisabledByPolicy,
                        Resources.MessageBox_OK,
                        MessageBoxIconTypes.Error,
                        false);
                    break;
                case EditFailReason.Permission:
                    // The permission message depends on this user's role in the tresor: admins and
                    // viewers each get their own text, and any other role falls through to the
                    // logged unhandled-error message.
                    if (tresor.Permission == TresorMemberState.Types.Permission.Admin) {
                        await MessageBoxShows.ShowUnknownErrorDialogAsync(Resources.LL_CreateFolderLinkNoPermission,
                            Resources.MessageBox_OK,
                            MessageBoxIconTypes.Error,
                            false);
                    } else if (tresor.Permission == TresorMemberState.Types.Permission.Viewer) {
                        await MessageBoxShows.ShowUnknownErrorDialogAsync(Resources.LL_CreateLinkWithViewerPermission,
                            Resources.MessageBox_OK,
                            MessageBoxIconTypes.Error,
                            false);
                    } else {
                        await App.Current.Logger.LogError("Unhandled error when creating link for file: " + editResult);
                        await MessageBoxShows.ShowUnknownErrorDialogAsync(Resources.LL_CreateLinkUnhandledError,
                            Resources.MessageBox_OK,
                            MessageBoxIconTypes.Error,
                            true);
                    }
                    break;
                default:
                    await App.Current.Logger.LogError("Unhandled error when creating link for file: " + editResult);
                    await MessageBoxShows.ShowUnknownErrorDialogAsync(Resources.LL_CreateLinkUnhandledError,
                        Resources.MessageBox_OK,
                        MessageBoxIconTypes.Error,
                        true);
                    break;
            }
            // Only an allowed edit opens the window, and it receives the state already fetched, so
            // it works on that link.
            if (editResult != EditFailReason.No) return;
            var res = await new ModelCreator<ShareWindow, ShareModel>().ShowModalDialogQuestion(new EditLiveLinksModelInputParameters {
                CurrentUser = CurrentUser,
                LinkState = state
            });
        }

        /// <summary>
        /// Revokes the sender's link after confirming it still exists in the core; a toast is shown
        /// only when the revoke reports success.
        /// </summary>
        public async Task RevokeLiveLink(object sender) {
            var linkInfoVM = sender as FsEntryViewModel;
            if (linkInfoVM == null || linkInfoVM.LinkId == default(Id)) return;
            ProtoWrapper<LiveLinkState> state = null;
            try {
                state = await TheCore.GetLiveLinkStateAsync(linkInfoVM.LinkId);
            } catch {
                // do nothing
            }

            // A null state covers both a missing link and a failed lookup, since the catch above
            // swallows errors.
            if (state?.Proto == null) {
                await App.Current.Logger.LogError("Live link not found before modify");
                return;
            }
            var revokeSucceeded = await RevokeSharedFile(state, CurrentUser, false);
            if (revokeSucceeded) {
                ToastManager.Instance.ShowToastNotification(Resources.Toast_LinkRevoke, MessageBoxIconTypes.Success);
            }
        }

        /// <summary>
        /// Updates the link URL and thumbnail of the changed entry in two lists, the shared-tresors
        /// list and the current browser list. Being async void, callers cannot await it.
        /// </summary>
        public async void ChangeSharedFileThumnailInUI(RelPathInfo changedItem) {
            var fsSharedTresors = App.Current.CloudModel.CloudBrowserSharedTresorsVM.SharedTresorFileListVM.Files;
            foreach (var fsSharedTresor in fsSharedTresors) {
                // Entries are matched by LinkId, and only the first match in each list is updated
                // because of the break.
                if (fsSharedTresor.LinkId != changedItem.LinkId) continue;
                var fsEntryViewModel = fsSharedTresor as FsEntryViewModel;
                var shouldUpdateLinkInfo = false;
                // The lookup is wrapped so a failure leaves the old URL in place while the
                // thumbnail below is still refreshed.
                await ((Func<Task>)(async () => {
                    try {
                        var linkState = await TheCore.GetLiveLinkStateAsync(changedItem.LiveLinkIdWrapper);
                        if (!string.IsNullOrEmpty(linkState.Proto.Url)) {
                            fsEntryViewModel.LinkUrl = linkState.Proto.Url;
                            shouldUpdateLinkInfo = true;
                        }
                    }
                    catch (Exception) {
                    }
                }))();
                updateFileThumbnail(fsEntryViewModel as FsFileViewModel);
                break;
            }
            // The browser list takes its URL from changedItem.LinkInfo rather than a fresh core
            // lookup, and assigns it only when it differs from the current value.
            var fsFiles = CloudBrowserVM.FileVMs;
            foreach (var fsFile in fsFiles) {
                if (fsFile.LinkId != changedItem.LinkId) continue;
                if (fsFile.LinkUrl != changedItem.LinkInfo.Url) {
                    fsFile.LinkUrl = changedItem.LinkInfo.Url;
                }
                updateFileThumbnail(fsFile);
                break;
            }
        }
    }
}
