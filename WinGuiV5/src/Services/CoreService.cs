/*
 * Holds the core connection and a cache built from it, and stores boolean user variables as a
 * single byte. InitializeAsync must run first: the get and set methods throw
 * InvalidOperationException while Core is null. Any other failure is swallowed, so a read returns
 * null and a write does nothing. SafeCallAsync runs a caller's function against Core and discards
 * any exception it throws.
 */
using System;
using System.Threading.Tasks;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Model;

namespace WinGuiV5.Services
{
    public class CoreService : ICoreService
    {
        public CoreBase Core { get; private set; }

        public CoreCache Cache { get; private set; }

        public async Task InitializeAsync(CoreBase core)
        {
            Core = core;
            Cache = new CoreCache(Core);

            // Cache setup runs on the thread pool, yet InitializeAsync completes only after the
            // cache is ready.
            await Task.Run(async () => { await Cache.InitializeAsync(); });
        }

        public async Task<bool?> GetUserDataBoolAsync(ZenlavoModel.UserDataValues key)
        {
            if (Core == null)
            {
                throw new InvalidOperationException("Core is not initialized");
            }

            try
            {
                // A missing result or value turns into null through the ?. chain instead of
                // throwing.
                var value = (await Core.GetUserVariableAsync(key.ToString())).Result?.Value?.ToByteArray();
                // The first byte decides the value: {1} gives true, while {0} or {2} gives false.
                // A null or empty value gives null, meaning unset.
                return value == null || value.Length == 0 ? (bool?)null : value[0] == 1;
            }
            catch
            {
                return null;
            }
        }

        public async Task SetUserDataBoolAsync(ZenlavoModel.UserDataValues key, bool value)
        {
            if (Core == null)
            {
                throw new InvalidOperationException("Core is not initialized");
            }

            try
            {
                // Uses the same encoding the getter reads: 1 for true, 0 for false.
                var val = value ? new byte[] { 1 } : new byte[] { 0 };
                await Core.SetUserVariableAsync(key.ToString(), Google.Protobuf.ByteString.CopyFrom(val));
            }
            catch
            {
            }
        }

        /// <summary>
        /// Core is passed as it is, even when it is null, and any exception from func is discarded.
        /// </summary>
        public async Task SafeCallAsync(Func<CoreBase, Task> func)
        {
            try
            {
                await func(Core);
            }
            catch
            {
            }
        }

        private async Task LogAsync(string message, Exception e)
        {
            await App.Current.Logger.LogErrorAsync(message, e);
        }
    }
}
