using System;
using Zenlavo.AsyncApi.Messages;

namespace WinGuiV5.Utilities.AsyncApiExtensions
{
    /// <summary>
    /// A member belongs to the folder of its RelPath (the tresor root when empty). Rel paths are
    /// compared without leading/trailing separators, '\' and '/' alike, ignoring case.
    /// </summary>
    public static class TresorMemberStateExtensions
    {
        public static bool IsMe(this TresorMemberState @this) => @this.User?.IsMe == true;

        public static bool IsOwner(this TresorMemberState @this) => @this.Permission == TresorMemberState.Types.Permission.Owner;

        public static bool IsPending(this TresorMemberState @this) => @this.State == TresorMemberState.Types.State.Invited;

        public static bool IsInvitationExpired(this TresorMemberState @this) => @this.State == TresorMemberState.Types.State.InvitationExpired;

        public static string Email(this TresorMemberState @this) => @this.User?.Email;

        /// <summary>
        /// First and last name, else the email (UserExtensions.GetDisplayName).
        /// </summary>
        public static string Name(this TresorMemberState @this) => @this.User.GetDisplayName();

        public static bool IsBelongToThisRelPath(this TresorMemberState @this, string relPath) =>
            string.Equals(Normalize(@this.RelPath), Normalize(relPath), StringComparison.InvariantCultureIgnoreCase);

        /// <summary>
        /// The member's folder lies below relPath.
        /// </summary>
        public static bool IsBelongToChildRelPathOf(this TresorMemberState @this, string relPath) =>
            IsAncestor(Normalize(relPath), Normalize(@this.RelPath));

        /// <summary>
        /// The member's folder lies above relPath (or is relPath itself with includeSelf).
        /// onlyUnknownParent keeps only members of a parent folder not known here (IsParentMember).
        /// </summary>
        public static bool IsBelongToParentRelPathOf(this TresorMemberState @this, string relPath, bool includeSelf = false, bool onlyUnknownParent = false)
        {
            if (onlyUnknownParent && !@this.IsParentMember)
            {
                return false;
            }

            return IsAncestor(Normalize(@this.RelPath), Normalize(relPath)) || (includeSelf && @this.IsBelongToThisRelPath(relPath));
        }

        public static bool IsBelongToThisRelPathOrParentRelPath(this TresorMemberState @this, string relPath) =>
            @this.IsBelongToThisRelPath(relPath) || @this.IsBelongToParentRelPathOf(relPath);

        public static bool IsBelongToThisRelPathOrChildRelPath(this TresorMemberState @this, string relPath) =>
            @this.IsBelongToThisRelPath(relPath) || @this.IsBelongToChildRelPathOf(relPath);

        private static string Normalize(string relPath) => (relPath ?? string.Empty).Replace('\\', '/').Trim('/');

        private static bool IsAncestor(string parent, string child) =>
            child.Length > 0 && (parent.Length == 0 || child.StartsWith(parent + "/", StringComparison.InvariantCultureIgnoreCase));
    }
}
