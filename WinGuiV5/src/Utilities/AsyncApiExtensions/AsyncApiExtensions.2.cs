/*
 * Turns the outcome of an awaited task into a core error code: NoError on success, the code
 * carried by a CoreException, or InternalError for any other exception.
 */
using System.Threading.Tasks;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Utilities.LoggingUtilities;

namespace WinGuiV5.Utilities.AsyncApiExtensions
{
    static class AsyncApiExtensions
    {
        public static async Task<Error.Types.ErrorCode> GetErrorCodeAsync(this Task task)
        {
            try
            {
                await task;
                return Error.Types.ErrorCode.NoError;
            }
            catch (CoreException ce)
            {
                // Each failure is logged and the log call awaited before the code is returned.
                await App.Current.Logger.LogAsync("GetErrorCodeAsync exception", ce);
                return ce.Error.Code;
            }
            catch (System.Exception ex)
            {
                await App.Current.Logger.LogAsync("GetErrorCodeAsync exception", ex);
                return Error.Types.ErrorCode.InternalError;
            }
        }
    }
}
