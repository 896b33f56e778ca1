/*
 * Extension helpers for TresorState answer display and sharing questions about a tresor. They tell
 * whether a path is synced, how its data center is named, flagged and abbreviated, how many
 * members it has, whether it or its subfolders are shared, which icon and inviter name to show,
 * and simple state and permission tests. For schema V3 tresors, sharing questions go to
 * SubfolderUtil at the root path "". Those calls need a tresor id, which GetTresorId finds by
 * scanning the tresors cached in ICoreService for a matching ContainerId. The three data center
 * lookups switch on the same id strings but fall back differently for unknown ids.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Ioc;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Properties;
using WinGuiV5.Services;
using WinGuiV5.View;
using static Zenlavo.AsyncApi.Messages.TresorState.Types;

namespace WinGuiV5.Utilities.AsyncApiExtensions
{
    public static class TresorStateExtensions
    {
        /// <summary>
        /// Decides whether relPath inside the tresor is covered by local sync, returning false at
        /// the first condition that fails: sync off, local sync folder missing, the root of a
        /// selectively synced tresor, and then the core's sync filter. An empty relPath stands for
        /// the tresor root.
        /// </summary>
        public static async Task<bool> CheckIfPathIsSyncedPathAsync(this TresorState tresor,
                                                                    TresorId tresorId,
                                                                    string relPath,
                                                                    bool isDirectory = false)
        {
            if (!tresor.SyncIsOn())
            {
                return false;
            }

            // An exception from the existence check is swallowed, and the remaining checks run as
            // if the folder existed.
            try
            {
                if (!Directory.Exists(tresor.SyncPathNonUnc()))
                {
                    return false;
                }
            }
            catch
            {
            }

            // Under selective sync the root counts as not synced, even though parts of it may be.
            if (tresor.SyncIsSelective
                && relPath.IsNullOrEmpty())
            {
                return false;
            }

            // Without selective sync the whole tresor is synced, so the root needs no filter
            // query.
            if (relPath.IsNullOrEmpty())
            {
                return true;
            }

            // Asks the core's sync filter whether the path is ignored, passing isDirectory along
            // with the path, and negates the answer.
            return !(await Core.Master.IsIgnoredBySyncFilterAsync(tresorId, relPath, isDirectory)).Result.IsIgnored;
        }

        /// <summary>
        /// Unwraps the proto and the tresor id from the wrapper. isDirectory keeps its default of
        /// false, so every path is checked as a file.
        /// </summary>
        public static async Task<bool> CheckIfPathIsSyncedPathAsync(this ProtoWrapper<TresorState> tresor,
                                                                    string relPath)
        {
            return await CheckIfPathIsSyncedPathAsync(tresor.Proto, tresor.TresorId, relPath);
        }

        /// <summary>
        /// Maps the data center id to a localized resource string. An empty id gives an empty
        /// string, and an unknown id falls back to the DatacenterName carried in the state. A null
        /// tresor yields null, because a null id matches no case.
        /// </summary>
        public static string GetLocalizedDataCenterName(this TresorState tresor)
        {
            switch (tresor?.DatacenterId)
            {
                case "":
                    return String.Empty;
                case "NorthEuropeAzure":
                    return Resources.DataCenter_NorthEuropeAzure;
                case "CentralEuropeAmazon":
                    return Resources.DataCenter_CentralEuropeAmazon;
                case "CentralUsAzure":
                    return Resources.DataCenter_CentralUsAzure;
                case "WestUs2Azure":
                    return Resources.DataCenter_WestUs2Azure;
                case "EastUs2Azure":
                    return Resources.DataCenter_EastUs2Azure;
                case "CentralCanadaAzure":
                    return Resources.DataCenter_CentralCanadaAzure;
                case "SouthUkAzure":
                    return Resources.DataCenter_SouthUkAzure;
                case "NorthSwitzerlandAzure":
                    return Resources.DataCenter_NorthSwitzerlandAzure;
                case "WestCentralGermanyAzure":
                    return Resources.DataCenter_WestCentralGermanyAzure;
                case "CentralFranceAzure":
                    return Resources.DataCenter_CentralFranceAzure;
                case "SoutheastAsiaAzure":
                    return Resources.DataCenter_SoutheastAsiaAzure;
                case "WestEuropeAzure":
                    return Resources.DataCenter_WestEuropeAzure;
                case "SouthBrazilAzure":
                    return Resources.DataCenter_SouthBrazilAzure;
                case "NorthUaeAzure":
                    return Resources.DataCenter_NorthUaeAzure;
                default:
                    return tresor?.DatacenterName;
            }
        }

        /// <summary>
        /// Returns the flag image name for the data center. Several ids share one flag and unknown
        /// ids give "placeholder"; tresor is dereferenced without a null check, so it must not be
        /// null.
        /// </summary>
        public static string GetDataCenterFlag(this TresorState tresor)
        {
            switch (tresor.DatacenterId)
            {
                case "NorthEuropeAzure":
                    return "ireland";
                case "CentralEuropeAmazon":
                    return "germany";
                case "CentralUsAzure":
                    return "us";
                case "WestUs2Azure":
                    return "us";
                case "EastUs2Azure":
                    return "us";
                case "CentralCanadaAzure":
                    return "canada";
                case "SouthUkAzure":
                    return "uk";
                case "NorthSwitzerlandAzure":
                    return "schweiz";
                case "WestCentralGermanyAzure":
                    return "germany";
                case "CentralFranceAzure":
                    return "france";
                case "SoutheastAsiaAzure":
                    return "singapore";
                case "WestEuropeAzure":
                    return "nederland";
                case "SouthBrazilAzure":
                    return "brazil";
                case "NorthUaeAzure":
                    return "uae";
                default:
                    return "placeholder";
            }
        }

        /// <summary>
        /// Returns the short region code. Most codes are two-letter country codes, the three US ids
        /// carry a suffix to tell them apart, and two ids share "DE"; unknown ids or a null tresor
        /// give an empty string.
        /// </summary>
        public static string GetDataCenterAlpha2Code(this TresorState tresor)
        {
            switch (tresor?.DatacenterId)
            {
                case "NorthEuropeAzure":
                    return "IE";
                case "CentralEuropeAmazon":
                    return "DE";
                case "CentralUsAzure":
                    return "US-C";
                case "WestUs2Azure":
                    return "US-W";
                case "EastUs2Azure":
                    return "US-E";
                case "CentralCanadaAzure":
                    return "CA";
                case "SouthUkAzure":
                    return "UK";
                case "NorthSwitzerlandAzure":
                    return "CH";
                case "WestCentralGermanyAzure":
                    return "DE";
                case "CentralFranceAzure":
                    return "FR";
                case "SoutheastAsiaAzure":
                    return "SG";
                case "WestEuropeAzure":
                    return "NL";
                case "SouthBrazilAzure":
                    return "BR";
                case "NorthUaeAzure":
                    return "AE";
                default:
                    return String.Empty;
            }
        }

        /// <summary>
        /// Only ready members count here. A loaded tresor with one ready member and pending
        /// invitations is therefore not shared in this strict sense.
        /// </summary>
        public static bool IsSharedStrict(this TresorState tresor)
        {
            return tresor.State == State.Loaded && tresor.ReadyMemberCount > 1;
        }

        /// <summary>
        /// For V3 tresors the count comes from SubfolderUtil at the root path. Otherwise ready and
        /// invited members are added, so 1 ready plus 2 invited gives 3.
        /// </summary>
        public static int MemberCount(this TresorState @this)
        {
            //We use it for V3 only for now.
            return @this.IsV3() ? SubfolderUtil.MemberCount(@this.GetTresorId(), "")
                : (int)(@this.ReadyMemberCount + @this.InvitedMemberCount);
        }

        /// <summary>
        /// The condition parses as (IsLoaded &amp;&amp; IsV3) ? ... : ..., so only loaded V3
        /// tresors ask SubfolderUtil directly. All others fall back to MemberCount above 1, which
        /// for an unloaded V3 tresor still goes through SubfolderUtil.
        /// </summary>
        public static bool IsThisShared(this TresorState @this)
        {
            return @this.IsLoaded() && @this.IsV3() ? SubfolderUtil.IsThisShared(@this.GetTresorId(), "")
                : @this.MemberCount() > 1;
        }

        /// <summary>
        /// Uses the same fallback as IsThisShared. The two differ only for loaded V3 tresors, where
        /// shared child subfolders also count.
        /// </summary>
        public static bool IsThisOrAnyChildShared(this TresorState @this)
        {
            return @this.IsLoaded() && @this.IsV3() ? SubfolderUtil.IsThisOrAnyChildShared(@this.GetTresorId(), "")
                : @this.MemberCount() > 1;
        }

        /// <summary>
        /// Always false for a tresor that is not loaded. This overload takes an explicit id and so
        /// skips the cache scan done by GetTresorId.
        /// </summary>
        public static bool HasAnySharedChildSubfolder(this TresorState @this, TresorId tresorId)
        {
            return @this.IsLoaded() && SubfolderUtil.HasAnySharedChildSubfolder(tresorId, "");
        }

        public static bool HasAnySharedChildSubfolder(this TresorState @this)
        {
            return @this.HasAnySharedChildSubfolder(@this.GetTresorId());
        }

        /// <summary>
        /// True unless the sync stats report indexing or syncing; missing sync stats also give
        /// true.
        /// </summary>
        public static bool IsNotSyncingAndIndexing(this TresorState tresorState)
        {
            return tresorState.SyncStats?.State != SyncState.Indexing
                   && tresorState.SyncStats?.State != SyncState.Syncing;
        }

        /// <summary>
        /// Scans every cached tresor wrapper for the same ContainerId, so the cost grows with the
        /// number of tresors. A miss yields the default TresorId, which callers pass on to
        /// SubfolderUtil unchanged.
        /// </summary>
        public static TresorId GetTresorId(this TresorState tresorState)
        {
            var tresorWrapper = SimpleIoc.Default
                                         .GetInstance<ICoreService>()
                                         .Cache.Tresors.Values
                                         .FirstOrDefault(wrapper => wrapper.Proto.ContainerId == tresorState.ContainerId);
            return tresorWrapper?.TresorId ?? default;
        }

        /// <summary>
        /// Chooses the icon name from the tresor state. Loaded special upload tresors get fixed
        /// icons before SubfolderUtil supplies the shared-state icon, and any state without a case
        /// throws.
        /// </summary>
        public static string GetIconName(this TresorState tresorState)
        {
            switch (tresorState.State)
            {
                case State.Loaded:
                    if (tresorState.IsOtherUploads())
                    {
                        return "otheruploads";
                    }

                    if (tresorState.IsCameraUpload())
                    {
                        return "camerauploads";
                    }
                    // Only the first element of the returned tuple is used.
                    return SubfolderUtil.GetFolderImageTagAndShareText(tresorState.GetTresorId(), tresorState, "").Item1;
                case State.Loading:
                    return "folder-loading";
                case State.KickedOut:
                case State.Deleted:
                case State.Broken:
                case State.Disabled:
                    return "folder-accessdenied";
                case State.Invited:
                case State.InvitationRevoked:
                case State.InvitationExpired:
                case State.AcceptingInvitation:
                    // Pending or ended invitations show the engage folder icon for data rooms and
                    // the invite icon for other tresors.
                    return tresorState.IsDataRoom ? "folder-engage" : "invite";
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Uses "first last" only when both names are present; if either one is missing, the
        /// inviter's email is shown instead.
        /// </summary>
        public static string GetInviterName(this TresorState tresorState)
        {
            return string.IsNullOrEmpty(tresorState.InviterFirstName)
                   || string.IsNullOrEmpty(tresorState.InviterLastName)
                       ? tresorState.InviterEmail
                       : $"{tresorState.InviterFirstName} {tresorState.InviterLastName}";
        }

        public static bool IsOtherUploads(this TresorState @this)
        {
            return @this.SpecialTresorType == SpecialTresorType.OtherUploads;
        }

        public static bool IsCameraUpload(this TresorState @this)
        {
            return @this.SpecialTresorType == SpecialTresorType.CameraUpload;
        }

        public static bool IsTemporaryUploads(this TresorState @this)
        {
            return @this.SpecialTresorType == SpecialTresorType.TemporaryUploads;
        }

        public static bool IsLoaded(this TresorState @this)
        {
            return @this.State == State.Loaded;
        }

        public static bool IsV3(this TresorState @this)
        {
            return @this.TresorSchemaVersion == TresorSchemaVersion.V3;
        }

        public static bool IsOwner(this TresorState @this)
        {
            return @this.Permission == TresorMemberState.Types.Permission.Owner;
        }

        public static bool IsManager(this TresorState @this)
        {
            return @this.Permission == TresorMemberState.Types.Permission.Manager;
        }

        /// <summary>
        /// The CanCreateFileRequestLink field holds an error value, and this same-named extension
        /// reports true when that value is no error.
        /// </summary>
        public static bool CanCreateFileRequestLink(this TresorState @this)
        {
            return @this.CanCreateFileRequestLink.IsNoError();
        }

        public static bool CanShareByRole(this TresorState @this)
        {
            return @this.IsOwner()
                   || @this.IsManager();
        }

        /// <summary>
        /// Returns null when there were no syncs at least once on this device.
        /// Use <see cref="IsSyncingSomething"/> to determine whether sync is currently running.
        /// </summary>
        public static SyncStats GetSyncStats(this TresorState @this)
        {
            // A SyncTransferGroupId above 0 marks that a sync has run; otherwise null is returned
            // even when SyncStats is set.
            return @this.SyncTransferGroupId > 0
                ? @this.SyncStats
                : null;
        }

        public static bool IsSyncingSomething(this TresorState @this)
        {
            return @this.SyncStats?.State == SyncState.Syncing;
        }

        /// <summary>
        /// A tresor counts as on a network drive when its sync path is a mount path or, in non-UNC
        /// form, a network path; an empty sync path never counts.
        /// </summary>
        public static bool IsNetworkDriveTresor(this TresorState @this)
        {
            return !string.IsNullOrEmpty(@this.SyncPath)
                   && (WinApi.IsMountPath(@this.SyncPath)
                       || CommonUtils.IsNetworkPath(@this.SyncPathNonUnc()));
        }

        /// <summary>
        /// The pause is global: it applies to every tresor with sync on, and a tresor with sync off
        /// never reports paused.
        /// </summary>
        public static bool IsSyncPaused(this TresorState @this)
        {
            return CoreBase.GlobalState.PauseSync && @this.SyncIsOn();
        }

        /// <summary>
        /// Delegates to MetricsHelper, passing only the V3 flag.
        /// </summary>
        public static KeyValuePair<string, string> GetGkfSchemaVersionMetricsProperty(this TresorState @this)
        {
            return MetricsHelper.GetGkfSchemaVersionMetricsProperty(@this.IsV3());
        }
    }
}
