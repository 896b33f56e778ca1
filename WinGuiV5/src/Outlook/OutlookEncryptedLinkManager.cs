/*
 * Creates encrypted share links for files in two steps. PrepareShareFileSilent checks whether the
 * file lies in a synced tresor. If it does, it starts a link from the cloud copy; otherwise it
 * uploads the local file and reports progress in 5% steps. Either way it records the resulting
 * link id under the file name. FinishShareFileSilent must follow a prepare for the same file name:
 * it reads that id, applies the link settings and fetches the link state to return its URL. Core
 * errors are turned into a header and text by EncryptedErrorMessageViewModel and returned with
 * Success false.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Zenlavo.AsyncCore.ManagedWrapper;
using Garrimex.Asyncapi.Messages;
using WinGuiV5.Model;
using WinGuiV5.PlatformIntegration;
using WinGuiV5.Properties;
using WinGuiV5.ShellCommunicator;
using WinGuiV5.Utilities;
using WinGuiV5.ViewModel;
using PrepareEncryptedLinkRequest = WinGuiV5.ShellCommunicator.PrepareEncryptedLinkRequest;
using Error = Garrimex.Asyncapi.Messages.Error;

namespace WinGuiV5.Outlook
{
    internal class OutlookEncryptedLinkManager : ZenlavoModelBase, IOutlookEncryptedLinkManager
    {
        /// <summary>
        /// Maps the file name from the request to the link id produced while preparing.
        /// FinishShareFileSilent can only finish a file whose name has an entry here. A later
        /// prepare for the same name replaces the stored id.
        /// </summary>
        private readonly IDictionary<string, ulong> shellRequestRelPaths = new ConcurrentDictionary<string, ulong>();

        public OutlookEncryptedLinkManager()
        {
        }

        public async Task<UploadEncryptedLinkStatus> PrepareShareFileSilent(PrepareEncryptedLinkRequest request,
            Action<UploadProgress> reportProgress)
        {
            // Item1 is the tresor holding the file, and Item2 is the string passed with it to the
            // cloud link call. A zero tresor id means the file is not in a synced tresor.
            Tuple<TresorId, string> syncedFile = await IsFileInSyncedTresor(request.FileName);
            TresorId tresorIdForFileToUpload = syncedFile.Item1;
            if (tresorIdForFileToUpload.Value != 0)
            {
                var linkStatus = new UploadEncryptedLinkStatus
                {
                    FileName = request.FileName,
                    Success = false
                };

                // Only CoreException is caught on this branch, so any other exception from the
                // call propagates to the caller.
                InitLiveLinkFromCloudResult response = null;
                try
                {
                    response = await TheCore.InitLiveLinkFromCloudAsync(
                        syncedFile.Item1,
                        syncedFile.Item2,
                        new System.Threading.CancellationToken());
                }
                catch (CoreException exception)
                {
                    var errorCode = exception.Error.Code;
                    var linkErrorMsg = new EncryptedErrorMessageViewModel(EncryptedErrorType.EarlyCheckError,
                        errorCode, TheCore.UserspaceState);

                    linkStatus.ErrorTitle = linkErrorMsg.ErrorHeader;
                    linkStatus.ErrorMessage = linkErrorMsg.ErrorText;
                    return linkStatus;
                }

                // The id is added or overwritten so that FinishShareFileSilent uses the link from
                // this latest prepare.
                if (!shellRequestRelPaths.ContainsKey(request.FileName))
                {
                    shellRequestRelPaths.Add(request.FileName, response.Result.LinkId);
                }
                else
                {
                    shellRequestRelPaths[request.FileName] = response.Result.LinkId;
                }

                linkStatus.Url = response.Result.Url;
                linkStatus.Success = true;

                return linkStatus;
            }

            // Local upload path, taken when the tresor id is zero.
            var status = new UploadEncryptedLinkStatus { FileName = request.FileName };

            try
            {
                InitLiveLinkFromLocalResult initLocalResult = null;
                try
                {
                    initLocalResult = await TheCore.InitLiveLinkFromLocalAsync(
                            new[] { request.FileName },
                            false, new System.Threading.CancellationToken());

                    // The group id of this transfer is compared against each progress state below,
                    // so that updates for other transfers are filtered out.
                    var newTransferGroupId = initLocalResult.Result.GroupIdWrapper;
                    // Starting at -5 makes the threshold percent < progress + 5 equal to percent <
                    // 0. This lets the first update at 0% through.
                    int progress = -5;
                    bool alreadySentUrl = false;
                    var tresorId = new TresorId();
                    // The callback runs for each transfer state. It records the link id early,
                    // throttles progress reports and forwards the URL as soon as it appears.
                    var result = await WaitTransferResult(tresorId, newTransferGroupId, null, state =>
                    {
                        // The id is stored only if the name has no entry yet. On success it is
                        // overwritten again below with the final result's id.
                        if (!shellRequestRelPaths.ContainsKey(request.FileName) && state.Proto?.InitLiveLinkFromLocalResult?.LinkId != null)
                        {
                            shellRequestRelPaths.Add(request.FileName,
                                state.Proto.InitLiveLinkFromLocalResult.LinkId);
                        }

                        // Example: 3,400 of 10,000 bytes completed gives 0.34 * 100, which
                        // truncates to 34.
                        double completed = state.Proto.CompletedBytes;
                        double total = state.Proto.TotalBytes;
                        int percent = (int)((completed / total) * 100);
                        bool thereIsAnUpdateInUrl = state.Proto?.InitLiveLinkFromLocalResult?.Url != null;

                        // True when the state carries a URL that has not been reported yet. Such
                        // an update is always reported, even if it belongs to another transfer or
                        // adds less than 5%.
                        bool orange = !alreadySentUrl && thereIsAnUpdateInUrl;

                        if (!orange) //if something that we haven't sent is updated => call events
                        {
                            // With progress at 30, a state at 34% is skipped because 34 < 35,
                            // while a state at 37% is reported.
                            if (state.Id != newTransferGroupId || percent < progress + 5)
                            {
                                return;
                            }
                        }


                        // Rounds down to a multiple of 5, so 37 becomes 35. The next report then
                        // needs at least 40%.
                        progress = percent - percent % 5;

                        // Once a URL has gone out, later URL-bearing states no longer bypass the
                        // throttle.
                        alreadySentUrl |= thereIsAnUpdateInUrl;

                        // reportProgress may be null, in which case nothing is reported. Url is an
                        // empty string when the state has no URL yet.
                        reportProgress?.Invoke(new UploadProgress
                        {
                            FileName = request.FileName,
                            Progress = progress,
                            TotalBytes = state.Proto.TotalBytes,
                            Url = state.Proto?.InitLiveLinkFromLocalResult?.Url ?? ""
                        });
                    });

                    // Item1 holds the final transfer result. GetError then derives any error from
                    // the whole result.
                    var expLiknResult = result.Item1.InitLiveLinkFromLocalResult;

                    var resultError = GetError(result);
                    status.Success = !resultError.IsError();

                    if (status.Success)
                    {
                        if (!shellRequestRelPaths.ContainsKey(request.FileName))
                        {
                            shellRequestRelPaths.Add(request.FileName, expLiknResult.LinkId);
                        }
                        else
                        {
                            shellRequestRelPaths[request.FileName] = expLiknResult.LinkId;
                        }

                        status.Url = expLiknResult.Url;

                        // For a folder upload, a tray balloon names the folder and the fixed
                        // tresor name "Other uploads".
                        if (Directory.Exists(request.FileName))
                        {
                            var tresorName = "Other uploads";
                            NotifyIconManager.Instance.ShowBalloonTip("Zenlavo", $"{Path.GetFileName(request.FileName)} folder uploaded to {tresorName} tresor", null, -1, false, BalloonIcon.Info);
                        }
                    }
                    else
                    {
                        var linkErrorMsg = new EncryptedErrorMessageViewModel(EncryptedErrorType.EarlyCheckError,
                            resultError.Code, TheCore.UserspaceState);

                        status.ErrorTitle = linkErrorMsg.ErrorHeader;
                        status.ErrorMessage = linkErrorMsg.ErrorText;
                    }

                    return status;
                }
                catch (CoreException exception)
                {
                    var linkErrorMsg = new EncryptedErrorMessageViewModel(EncryptedErrorType.EarlyCheckError,
                        exception.Error.Code, TheCore.UserspaceState);

                    status.ErrorTitle = linkErrorMsg.ErrorHeader;
                    status.ErrorMessage = linkErrorMsg.ErrorText;
                    status.Success = false;
                    return status;
                }
            }
            catch (CoreException e)
            {
                var linkErrorMsg = new EncryptedErrorMessageViewModel(EncryptedErrorType.EarlyCheckError, e.Error.Code, TheCore.UserspaceState);

                status.Success = false;
                status.ErrorTitle = linkErrorMsg.ErrorHeader;
                status.ErrorMessage = linkErrorMsg.ErrorText;

                App.Current.Logger.LogError("Failed to prepare link silently. ", e);

                return status;
            }
            catch (Exception e)
            {
                status.Success = false;
                status.ErrorTitle = Resources.Outlook_UnknownErrorHeader;
                status.ErrorMessage = Resources.Outlook_UnknownErrorDescription;
                status.FileName = request.FileName;

                App.Current.Logger.LogError("Failed to prepare link silently. ", e);
                return status;
            }
        }

        public async Task<CreateEncryptedLinkResponse> FinishShareFileSilent(CreateEncryptedLinkRequest request)
        {
            // Fallback used when the tresor lookup below fails: a default TresorId and an empty
            // string. The method still goes on to create the link.
            Tuple<TresorId, string> filePrepRes = new Tuple<TresorId, string>(new TresorId(), "");

            try
            {
                filePrepRes = await IsFileInSyncedTresor(request.FileName);
            }
            catch (CoreException e)
            {
                App.Current.Logger.LogError("Failed to detect IsFileInSyncedTresor (core)!", e);
            }
            catch (Exception e)
            {
                App.Current.Logger.LogError("Failed to detect IsFileInSyncedTresor!", e);
            }

            Id linkId;
            try
            {
                // Throws when no prepare recorded this file name. The catch turns that into an
                // unknown-error response.
                linkId = (Id)shellRequestRelPaths[request.FileName];
            }
            catch (Exception e)
            {
                App.Current.Logger.LogError("Failed to get the link id from the prepared request rel paths!", e);
                return new CreateEncryptedLinkResponse
                {
                    Success = false,
                    ErrorTitle = Resources.Outlook_UnknownErrorHeader,
                    ErrorMessage = Resources.Outlook_UnknownErrorDescription,
                    FileName = request.FileName
                };
            }

            try
            {
                // Expiry is the current UTC time plus ExpirationDays, or plus 30 days when
                // ExpirationDays is not above 0. For example, 7 gives seven days from now. When
                // ExpirationDays is 0, the expiry flag passed below is false.
                DateTime expires =
                    DateTime.Now.ToUniversalTime() + TimeSpan.FromDays(request.ExpirationDays > 0 ? (int)request.ExpirationDays : 30);

                // A DownloadLimit of 0 switches the limit off. IsDetailedTracking selects detailed
                // tracking; otherwise tracking is disabled.
                await TheCore.CreateLiveLinkAsync(linkId, filePrepRes.Item1, request.Password,
                    request.DownloadLimit != 0, request.DownloadLimit, request.ExpirationDays != 0,
                    expires.ToUnixTime(), request.IsDetailedTracking
                        ? LiveLinkState.Types.TrackingState.Detailed
                        : LiveLinkState.Types.TrackingState.Disabled, new System.Threading.CancellationToken());

                CreateEncryptedLinkResponse response = new CreateEncryptedLinkResponse
                {
                    Success = true,
                    FileName = request.FileName
                };

                // The URL returned to the caller is read from a fresh link state fetched after
                // creation, not from the create call.
                ProtoWrapper<LiveLinkState> getLinkStateResult = await
                    TheCore.GetLiveLinkStateAsync(linkId, filePrepRes.Item1, new System.Threading.CancellationToken());
                response.Url =
                    getLinkStateResult.Proto.Url;

                return response;
            }
            catch (CoreException e)
            {
                // The core error code is mapped to a header and text for the Outlook side, and the
                // failure is logged.
                var linkErrorMsg = new EncryptedErrorMessageViewModel(EncryptedErrorType.EarlyCheckError, e.Error.Code, TheCore.UserspaceState);

                CreateEncryptedLinkResponse response = new CreateEncryptedLinkResponse
                {
                    Success = false,
                    ErrorTitle = linkErrorMsg.ErrorHeader,
                    ErrorMessage = linkErrorMsg.ErrorText,
                    FileName = request.FileName
                };

                App.Current.Logger.LogError("Failed to create link silently. ", e);

                return response;
            }
            catch (Exception e)
            {
                // Any other failure yields the generic unknown-error texts.
                CreateEncryptedLinkResponse response = new CreateEncryptedLinkResponse
                {
                    Success = false,
                    ErrorTitle = Resources.Outlook_UnknownErrorHeader,
                    ErrorMessage = Resources.Outlook_UnknownErrorDescription,
                    FileName = request.FileName
                };

                App.Current.Logger.LogError("Failed to create link silently.", e);
                return response;
            }
        }

        public async Task CancelShellShareFile(CancelRequest request)
        {
        }
    }
}
