/*
 * Declares an awaitable check on whether the current user is an administrator.
 */
using System.Threading.Tasks;
using WinGuiV5.Model;

namespace WinGuiV5.Services
{
    public interface ISystemService
    {
        Task<bool> IsCurrentUserAdminAsync();
    }
}
