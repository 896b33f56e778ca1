/*
 * Declares a service that receives a CoreBase through InitializeAsync and then exposes it with a
 * CoreCache. It reads and writes per-user boolean values and runs a delegate against the core
 * through SafeCallAsync.
 */
using System.Threading.Tasks;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Model;
using WinGuiV5.ZenlavoModel;

namespace WinGuiV5.Services
{
    /// <summary>
    /// Interface of CoreService for synchronized core operations
    /// </summary>
    public interface ICoreService
    {
        CoreBase Core { get; }
        CoreCache Cache { get; }
        Task InitializeAsync(CoreBase core);
        /// <summary>
        /// Returns bool?, so null is a possible result besides true and false.
        /// </summary>
        Task<bool?> GetUserDataBoolAsync(UserDataValues key);
        Task SetUserDataBoolAsync(UserDataValues key, bool value);

        Task SafeCallAsync(System.Func<CoreBase, System.Threading.Tasks.Task> func);
    }
}
