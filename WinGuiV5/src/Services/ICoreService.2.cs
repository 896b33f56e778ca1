/*
 * Declares access to the core object and its cache, an async initializer that receives the core,
 * typed reads and writes of boolean user data, and a wrapper that runs a caller's async function
 * against the core.
 */
using System.Threading.Tasks;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Model;
using WinGuiV5.ZenlavoModel;

namespace WinGuiV5.Services
{
    public interface ICoreService
    {
        CoreBase Core { get; }
        CoreCache Cache { get; }

        Task InitializeAsync(CoreBase core);
        /// <summary>
        /// The nullable result allows a third state besides true and false.
        /// </summary>
        Task<bool?> GetUserDataBoolAsync(UserDataValues key);
        Task SetUserDataBoolAsync(UserDataValues key, bool value);
        Task SafeCallAsync(System.Func<CoreBase, Task> func);
    }
}
