namespace WinGuiV5.Services
{
    using System.Management;
    using System.Security;
    using System.Security.Principal;
    using System.Threading.Tasks;
    using System.Windows;
    using Microsoft.Win32;
    using Newtonsoft.Json;
    using WinGuiV5.ControlHelpers;
    using WinGuiV5.ThirdParty;
    using WinGuiV5.Utilities;
    using WinGuiV5.Utilities.Environments;
    using WinGuiV5.Utilities.Memory;
    using WinGuiV5.ViewModel;

    /// <summary>
    /// System Service
    /// </summary>
    public interface ISystemService
    {
        /// <summary>
        /// Determines whether the current user is an admin.
        /// </summary>
        /// <returns>Whether the user is admin or not.</returns>
        Task<bool> IsCurrentUserAdminAsync();
    }
}
