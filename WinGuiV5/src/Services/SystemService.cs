/*
 * Reports whether the current Windows user belongs to an administrator group. It checks against
 * the domain when the computer is joined to one, and against the local machine otherwise. The
 * async entry point runs the blocking directory lookup on a worker thread and turns any exception
 * into false.
 */
using System.DirectoryServices.AccountManagement;
using System.DirectoryServices.ActiveDirectory;
using System.Linq;
using System.Security.Principal;
using System.Threading.Tasks;
using WinGuiV5.Utilities;

namespace WinGuiV5.Services
{
    public class SystemService : ISystemService
    {
        /// <summary>
        /// Group SIDs that count as administrative; the user is an admin if any of their
        /// authorization groups matches one of these.
        /// </summary>
        private static readonly WellKnownSidType[] adminSidTypes =
        {
            WellKnownSidType.BuiltinAdministratorsSid,
            WellKnownSidType.AccountDomainAdminsSid,
            WellKnownSidType.AccountAdministratorSid,
            WellKnownSidType.AccountEnterpriseAdminsSid
        };

        public async Task<bool> IsCurrentUserAdminAsync()
        {
            return await Task.Run(() =>
            {
                try
                {
                    return IsCurrentUserAdmin();
                }
                // Any issue against AD science should not block the actual features
                catch
                {
                    return false;
                }
            });
        }

        private static bool IsCurrentUserAdmin()
        {
            string userName;
            try
            {
                using (var currentUserIdentity = WindowsIdentity.GetCurrent())
                {
                    userName = currentUserIdentity.Name;
                }
            }
            catch
            {
                return false;
            }

            PrincipalContext ctx;
            try
            {
                // Throws when the computer has no domain or the domain cannot be reached, so the
                // catches below fall back to the local machine context.
                _ = Domain.GetComputerDomain();
                ctx = new PrincipalContext(ContextType.Domain);
            }
            catch (PrincipalServerDownException)
            {
                ctx = new PrincipalContext(ContextType.Machine);
            }
            catch (ActiveDirectoryObjectNotFoundException)
            {
                ctx = new PrincipalContext(ContextType.Machine);
            }

            // Looks up the account by the name read from the Windows identity; if there is no
            // match, the method returns false.
            var user = ctx?.Let(x => UserPrincipal.FindByIdentity(x, userName));

            if (user == null)
            {
                return false;
            }

            // GetAuthorizationGroups returns nested security groups too, so indirect membership in
            // an admin group also counts.
            return user.GetAuthorizationGroups()
                       .Any(
                           authGroup => adminSidTypes.Any(
                               adminSid => authGroup.Sid.IsWellKnown(adminSid)));
        }
    }
}
