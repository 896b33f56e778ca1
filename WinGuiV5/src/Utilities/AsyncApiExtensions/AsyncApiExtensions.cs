/*
 * Provides extension helpers for two jobs. One awaits a task, logs any failure, and reduces the
 * outcome to a single error code, so callers can branch on a value instead of catching exceptions.
 * The other maps a data center's identifier to a localized display name from the resources.
 */
using System;
using System.Threading.Tasks;
using static Zenlavo.AsyncApi.Messages.Error.Types;
using static Zenlavo.AsyncApi.Messages.UserspaceState.Types;
using static Zenlavo.AsyncApi.Messages.Log.Types;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Properties;

namespace WinGuiV5.Utilities.AsyncApiExtensions
{
    internal static class AsyncApiExtensions
    {
        /// <summary>
        /// Awaits the task and returns its ErrorCode(); any exception is logged,
        /// and a non CoreException exception results in ErrorCode.Unknown
        /// </summary>
        /// <param name="task">The task to await</param>
        /// <returns>ErrorCode</returns>
        public static async Task<ErrorCode> GetErrorCodeAsync(this Task task)
        {
            try
            {
                // Awaiting rethrows the task's fault; if it holds several inner exceptions, only
                // the first is rethrown and seen by the handlers below.
                await task;

                // A canceled task throws OperationCanceledException here, which falls to the
                // general handler and yields Unknown rather than None.
                return ErrorCode.None;
            }
            catch (CoreException ex)
            {
                await App.Current.Logger.LogAsync("GetErrorCodeAsync exception", ex, Severity.Error);
                // The core exception carries its own error, so its code is passed through
                // unchanged.
                return ex.Error.Code;
            }
            catch (Exception ex)
            {
                // Logging is awaited inside the handler, so an exception thrown by the logger
                // escapes this method instead of producing a code.
                await App.Current.Logger.LogAsync("GetErrorCodeAsync exception", ex, Severity.Error);
                return ErrorCode.Unknown;
            }
        }

        public static string GetLocalizedDataCenterName(this DataCenter datacenter)
        {
            // Matching is exact and case-sensitive; a null identifier falls to default, while a
            // null data center throws on the property access.
            switch (datacenter.DatacenterId)
            {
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

                // Empty and unrecognized identifiers both yield an empty string, so callers get a
                // blank name rather than an exception.
                case "":
                default:
                    return string.Empty;
            }
        }
    }
}
