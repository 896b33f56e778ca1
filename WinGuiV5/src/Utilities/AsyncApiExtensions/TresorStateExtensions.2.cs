/*
 * Works with tresor state messages. It decides whether a relative path is synced locally by
 * checking the sync folder and the core's selective sync rules. It maps data center ids to
 * localized names and short codes, and it derives sharing status, icon names and the inviter's
 * display name. Only the sync check is asynchronous and has outside dependencies: it resolves
 * ICoreService from the SimpleIoc container and logs failures through App.Current.Logger. The
 * wrapper overload only unpacks the proto and its id before calling the main check.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Ioc;
using Zenlavo.AsyncCore.ManagedWrapper;
using Zenlavo.AsyncApi.Messages;
using WinGuiV5.Properties;
using WinGuiV5.Services;

namespace WinGuiV5.Utilities.AsyncApiExtensions
{
    public static class TresorStateExtensions
    {
        /// <summary>
        /// Returns true when relPath is synced locally and false when it stays cloud-only. If sync
        /// is neither on nor selective, the answer is false at once. If the sync folder does not
        /// exist locally, the answer is true without reading any rules; an exception from that
        /// check is swallowed and the rules are read anyway. Missing rules, or any failure while
        /// reading them, give false.
        /// </summary>
        public static async Task<bool> CheckIfPathIsSyncedPathAsync(this TresorState tresor, TresorId tresorId, string relPath)
        {
            //we cant/dont need to check further with these conditions
            if (!tresor.SyncIsOn() && !tresor.SyncIsSelective)
            {
                return false;
            }

            try
            {
                if (!Directory.Exists(tresor.SyncPathNonUnc()))
                {
                    return true;
                }
            }
            catch
            {
                /* ignore*/
            }

            try
            {
                var core = SimpleIoc.Default.GetInstance<ICoreService>().Core;

                var result = (await core.GetSelectiveSyncRulesAsync(tresorId)).Result;

                if (result == null) return false;

                //This is used to determine if we should sync this dir
                //We go trough all rules and compare the paths, if we found a matching rule or its parent folder's rule, we use that
                //If there are multiple matching ancestors, only the most specific one is used
                string ancestorRulePath = null;
                // Starting at true means a path with no matching rule is synced. An exact rule
                // match overrides everything, even an ancestor rule seen earlier. Otherwise the
                // longest ancestor rule wins: rules "A" excluded and "A/B" included make "A/B/c"
                // synced.
                var ancestorWanted = true;

                foreach (var rule in result.Rule)
                {
                    if (CommonUtils.RelPathEquals(rule.RelPath, relPath))
                    {
                        //we found a rule for the path directly
                        ancestorWanted = rule.IsIncluded;
                        break;
                    }

                    if (CommonUtils.IsHostDirForRelPaths(rule.RelPath, relPath))
                    {
                        // Among rules that are all ancestors of the same path, a longer rule path
                        // is nested deeper, so length serves as the measure of specificity.
                        if (ancestorRulePath == null || rule.RelPath.Length > ancestorRulePath.Length)
                        {
                            ancestorRulePath = rule.RelPath;
                            ancestorWanted = rule.IsIncluded;
                        }
                    }
                }

                return ancestorWanted;
            }
            catch (Exception e)
            {
                await App.Current.Logger.LogErrorAsync("Failed to determine if file or dir is ignored by sync filter! Using cloud-only...", e);
                return false;
            }
        }

        /// <summary>
        /// Passes the wrapper's TresorId along with its proto, because the selective sync rules are
        /// requested per tresor id.
        /// </summary>
        public static async Task<bool> CheckIfPathIsSyncedPathAsync(this ProtoWrapper<TresorState> tresor, string relPath)
        {
            return await tresor.Proto.CheckIfPathIsSyncedPathAsync(tresor.TresorId, relPath);
        }

        /// <summary>
        /// An empty id gives an empty string, and each known id maps to a resource string. Any
        /// other id, including the null id of a null tresor, falls back to the DatacenterName
        /// field, which is null when the tresor itself is null.
        /// </summary>
        public static string GetLocalizedDataCenterName(this TresorState tresor)
        {
            switch (tresor?.DatacenterId)
            {
                case "":
                    return string.Empty;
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
        /// Most results are two-letter country codes. The three US data centers get a region
        /// suffix, and both German data centers share "DE". Unknown ids and a null tresor give an
        /// empty string.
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
                    return string.Empty;
            }
        }


        /// <summary>
        /// Counts invited members as well as ready ones. One ready member with one pending invite
        /// is therefore shared here but not in IsSharedStrict, which counts only ready members.
        /// Both methods require the Ok state.
        /// </summary>
        public static bool IsShared(this TresorState tresor)
        {
            return tresor.State == TresorState.Types.State.Ok && tresor.MemberCount() > 1;
        }

        public static bool IsSharedStrict(this TresorState tresor)
        {
            return tresor.State == TresorState.Types.State.Ok && tresor.ReadyMemberCount > 1;
        }

        public static int MemberCount(this TresorState tresor)
        {
            return (int)(tresor.ReadyMemberCount + tresor.InvitedMemberCount);
        }

        /// <summary>
        /// For an Ok tresor, a special upload type takes priority, then DRM, then the IsShared
        /// check. Other states map to loading, access-denied or invite icons, and a state not
        /// listed throws.
        /// </summary>
        public static string GetIconName(this TresorState tresorState)
        {
            switch (tresorState.State)
            {
                case TresorState.Types.State.Ok:
                    {
                        switch (tresorState.SpecialTresorType)
                        {
                            case TresorState.Types.SpecialTresorType.CameraUploads:
                                return "camerauploads";
                            case TresorState.Types.SpecialTresorType.OtherUploads:
                                return "otheruploads";
                        }

                        if (tresorState.IsDrm)
                        {
                            return "folder-drm";
                        }

                        if (!tresorState.IsShared())
                        {
                            return "folder";
                        }
                        else
                        {
                            return "folder-shared";
                        }
                    }
                case TresorState.Types.State.Loading:
                    return "folder-loading";
                case TresorState.Types.State.Error:
                case TresorState.Types.State.KeyAccessError:
                case TresorState.Types.State.NotAMember:
                case TresorState.Types.State.QuotaLimitExceeded:
                case TresorState.Types.State.MemberLimitExceeded:
                case TresorState.Types.State.SyncLimitExceeded:
                    return "folder-accessdenied";
                case TresorState.Types.State.Invited:
                case TresorState.Types.State.UnverifiedPotentialInviter:
                case TresorState.Types.State.UnverifiedInviter:
                case TresorState.Types.State.Cancelled:
                    return "invite";
            }

            throw new ArgumentOutOfRangeException();
        }

        public static string GetInviterName(this TresorState tresorState)
        {
            // If either the first or the last name is missing, the inviter's email is returned
            // instead, whatever it holds.
            if (string.IsNullOrEmpty(tresorState.InviterFirstName) || string.IsNullOrEmpty(tresorState.InviterLastName))
            {
                return tresorState.InviterEmail;
            }

            return tresorState.InviterFirstName + " " + tresorState.InviterLastName;
        }
    }
}
