/*
 * Answers sharing questions about a tresor and its subfolders using the member states held in the
 * core service's cache, which is fetched through SimpleIoc on every call. Paths are compared using
 * the member states' relPath matching helpers. The member count and the child-shared flag feed a
 * single private routine that picks an icon tag and a share caption from the tresor state.
 */
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight.Ioc;
using SmartFormat;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Services;
using WinGuiV5.Utilities.AsyncApiExtensions;
using WinGuiV5.Utilities.CollectionExtensions;

namespace WinGuiV5.Utilities
{
    public static class SubfolderUtil
    {
        public static bool IsThisShared(TresorId tresorId, string relPath)
        {
            // A member state counts unless it is both IsMe and IsOwner, and it must also sit at
            // exactly relPath.
            return GetTresorMemberStates(tresorId)
                .Any(tresorMemberState
                    => (!tresorMemberState.IsMe() || !tresorMemberState.IsOwner()) && tresorMemberState.IsBelongToThisRelPath(relPath));
        }

        public static bool IsThisOrParentShared(TresorId tresorId, string relPath)
        {
            // This is the same owner filter, but a member on any ancestor path also makes relPath
            // shared.
            return GetTresorMemberStates(tresorId)
                .Any(tresorMemberState
                    => (!tresorMemberState.IsMe() || !tresorMemberState.IsOwner()) && tresorMemberState.IsBelongToThisRelPathOrParentRelPath(relPath));
        }
        
        public static bool IsThisOrAnyChildShared(TresorId tresorId, string relPath)
        {
            return GetTresorMemberStates(tresorId)
                .Any(tresorMemberState
                    => (!tresorMemberState.IsMe() || !tresorMemberState.IsOwner()) && tresorMemberState.IsBelongToThisRelPathOrChildRelPath(relPath));
        }

        /// <summary>
        /// Members at relPath or any ancestor are all counted, with no owner filter. The icon code
        /// therefore treats a count of 1 as not shared.
        /// </summary>
        public static int MemberCount(TresorId tresorId, string relPath)
        {
            return GetTresorMemberStates(tresorId)
                .Count(tresorMemberState => tresorMemberState.IsBelongToThisRelPathOrParentRelPath(relPath));
        }

        public static bool IsV3(TresorId tresorId)
            => GetTresorState(tresorId).IsV3();

        /// <summary>
        /// A member attached at relPath or below with a non-empty InvitationLinkDatabaseId makes
        /// this true.
        /// </summary>
        public static bool HasThisOrAnyChildInvitationLink(TresorId tresorId, string relPath)
            => GetTresorMemberStates(tresorId).Any(tresorMemberState =>
                    tresorMemberState.IsBelongToThisRelPathOrChildRelPath(relPath) &&
                    tresorMemberState.InvitationLinkDatabaseId.IsNotNullOrEmpty());

        public static bool HasAnySharedChildSubfolder(TresorId tresorId, string relPath)
            => GetTresorMemberStates(tresorId).Any(tresorMemberState =>
                    tresorMemberState.IsBelongToChildRelPathOf(relPath));

        /// <summary>
        /// Gets the parent subfolder of the subfolder whose relPath is given.
        /// </summary>
        /// <param name="tresorId">The tresor id.</param>
        /// <param name="relPathChild">The relpath of the child subfolder.</param>
        /// <param name="includeSelf">if set to <c>true</c> the given subfolder will also be taken into consideration when looking for the parent.</param>
        public static string GetParentSubfolder(TresorId tresorId, string relPathChild, bool includeSelf = false)
            => GetTresorMemberStates(tresorId)
                    .Where(tresorMemberState => tresorMemberState.IsBelongToParentRelPathOf(relPathChild, includeSelf))
                    .Select(tresorMemberState => tresorMemberState.RelPath)
                    .OrderByDescending(relPath => relPath.Length)
                    .FirstOrDefault();

        /// <summary>
        /// The state is read from the core service's cache on every call, and nothing is kept here
        /// between calls.
        /// </summary>
        public static IEnumerable<TresorMemberState> GetTresorMemberStates(TresorId tresorId)
            => SimpleIoc.Default.GetInstance<ICoreService>().Cache.TresorMembers.GetOrAddNew(tresorId).UnWrap();

        public static TresorState GetTresorState(TresorId tresorId)
        {
            // This returns null when the cache has no state for the tresor. The icon methods
            // answer that with a plain "folder" and empty text.
            var tresorState = SimpleIoc.Default.GetInstance<ICoreService>().Cache.Tresors.GetOrNull(tresorId);

            return tresorState?.UnWrap();
        }

        public static (string folderIcon, string shareText) GetFolderImageTagAndShareText(TresorId tresorId, string relPath, RelPathInfo relPathInfo)
            => GetFolderImageTagAndShareText(GetTresorState(tresorId), relPath, (int) relPathInfo.MemberCount, relPathInfo.HasSubfolderMember);

        public static (string folderIcon, string shareText) GetFolderImageTagAndShareText(TresorId tresorId, string relPath)
            => GetFolderImageTagAndShareText(GetTresorState(tresorId), relPath, MemberCount(tresorId, relPath), HasAnySharedChildSubfolder(tresorId, relPath));

        public static (string folderIcon, string shareText) GetFolderImageTagAndShareText(TresorId tresorId, TresorState tresorState, string relPath)
            => GetFolderImageTagAndShareText(tresorState, relPath, MemberCount(tresorId, relPath), HasAnySharedChildSubfolder(tresorId, relPath));


        /// <summary>
        /// Steps run in order: a tag chosen from the tresor state, then a folder or subfolder base
        /// with a sharing suffix, then a data-room override, then the caption.
        /// </summary>
        private static (string folderIcon, string shareText) GetFolderImageTagAndShareText(TresorState tresorState, string relPath, int memberCount, bool hasSubfolderMember)
        {
            string folderIconTag = "folder";
            string folderMemberText = string.Empty;

            if (tresorState is null)
            {
                return (folderIconTag, folderMemberText);
            }

            // Subfolder style comes from flags on the tresor state, not from relPath.
            bool isSubfolder = tresorState.CanCreateSubtresor || tresorState.IsSubtresor;
            bool isRootFolder = relPath.IsNullOrEmpty();
            // More than one member means shared, since the count includes every member on the
            // path.
            bool isShared = memberCount > 1;
            bool isSubfolderShared = hasSubfolderMember;

            switch (tresorState.State)
            {
                case TresorState.Types.State.Active:
                    // An active tresor keeps "folder" unless it is an other-uploads or
                    // camera-uploads tresor.
                    if (tresorState.IsOtherUploads())
                    {
                        folderIconTag = "otheruploads";
                    }
                    else if (tresorState.IsCameraUpload())
                    {
                        folderIconTag = "camerauploads";
                    }
                    break;
                case TresorState.Types.State.Pending:
                    folderIconTag = "folder-loading";
                    break;
                case TresorState.Types.State.DeniedVacation:
                case TresorState.Types.State.DeniedLegal:
                case TresorState.Types.State.DeniedDrowned:
                case TresorState.Types.State.DeniedOther:
                case TresorState.Types.State.DeniedDeviceNotAvailable:
                case TresorState.Types.State.DeniedArchivedRolledover:
                    folderIconTag = "folder-accessdenied";
                    break;
                case TresorState.Types.State.InvitedVacation:
                case TresorState.Types.State.InvitedDrowned:
                case TresorState.Types.State.InvitedLegal:
                case TresorState.Types.State.InvitedDeviceNotAvailable:
                    folderIconTag = "invite";
                    break;
                default:
                    folderIconTag = "folder";
                    break;
            }

            // A non-root path always replaces the state tag with the base tag. A root keeps
            // special tags such as "folder-loading" or "invite". For example, a root with Active
            // state, CanCreateSubtresor and 3 members gives "subfolder-shared", while a root in
            // Pending state stays "folder-loading".
            if (!isRootFolder || folderIconTag == "folder")
            {
                folderIconTag = isSubfolder ? "subfolder" : "folder";

                if (isShared)
                {
                    folderIconTag += "-shared";
                }
                else if (isSubfolderShared)
                {
                    // "-subshared" is added only when the folder itself is not shared. A shared
                    // folder with shared children stays "-shared".
                    folderIconTag += "-subshared";
                }
            }

            if (tresorState.IsDataRoom)
            {
                // A data room overrides every tag chosen above, including state tags.
                folderIconTag = "folder-engage";
            }

            if (isShared)
            {
                // For example, memberCount 3 with a shared child gives the formatted member count
                // text for 3 followed by "+".
                folderMemberText = Properties.Resources.Tresor_MemberCount5.FormatSmart(memberCount) + (isSubfolderShared ? "+" : "");
            }
            else if (isSubfolderShared)
            {
                folderMemberText = Properties.Resources.Subfolder_SubfolderShared;
            }
            else if (isRootFolder || isSubfolder)
            {
                folderMemberText = Properties.Resources.Tresor_MemberCountNotShared;
            }

            return (folderIconTag, folderMemberText);
        }

        public static string GetCreateFolderImageTag(TresorId tresorId, string relPath)
        {
            string folderIconTag = "folder";

            var tresorState = GetTresorState(tresorId);
            if (tresorState is null)
            {
                return folderIconTag;
            }

            if (tresorState.IsDataRoom)
            {
                return "folder-engage";
            }

            // Only CanCreateSubtresor is checked here, not IsSubtresor, and no "-subshared" suffix
            // is ever added.
            bool IsSubfolder = tresorState.CanCreateSubtresor;
            bool IsShared = MemberCount(tresorId, relPath) > 1;

            folderIconTag = IsSubfolder ? "subfolder" : "folder";
            
            if (IsShared)
            {
                folderIconTag += "-shared";
            }

            return folderIconTag;
        }

        public static string GetCreateRootFolderImageTag(bool isV3)
        {
            // V3 tresors use the subfolder icon for new root folders.
            return isV3 ? "subfolder" : "folder";
        }
    }
}
