/*
 * Extension methods on CoreBase wrap asynchronous core calls so that failures come back as return
 * values instead of exceptions. The existence checks, sync helpers and typed user-variable getters
 * and setters catch every exception and fall back to false, null, a caller default or nothing.
 * User variables are stored as UTF-8 strings keyed by the enum name, so each typed getter parses
 * the text and the matching setter formats it. The CallAsync family turns a CoreException into its
 * Error, maps any other exception to FsError, and returns a null Error on success.
 */
using System;
using System.Collections.Generic;
using System.Ext;
using System.Threading.Tasks;
using Google.Protobuf;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using Zenlavo.DataTypes;
using WinGuiV5.Model.ErrorHandlers;
using WinGuiV5.ZenlavoModel;
using LiveLinkState = Zenlavo.AsyncApi.Messages.LiveLinkState;
using SetUserVariableResult = Zenlavo.AsyncApi.Messages.SetUserVariableResult;

namespace WinGuiV5.Utilities.AsyncApiExtensions
{
    public static class CoreBaseExtensions
    {
        public static async Task<string> GetTresorNameAsync(this CoreBase core, TresorId tresorId)
        {
            // Stays null unless the lambda gets as far as the assignment, so callers must handle a
            // null name.
            string tresorName = null;
            await ErrorHandlerUtils.HandleExceptionsAsync(async () =>
            {
                var tresorState = await core.GetTresorStateAsync(tresorId);
                tresorName = tresorState.Proto.Name;
            }, null);
            return tresorName;
        }

        public static async Task<bool> IsDirectoryExistsAsync(this CoreBase core, TresorId tresorId, string relPath, bool isTrash = false, bool withRefresh = false)
        {
            // Any exception gives false, so false does not tell a missing directory apart from a
            // failed query.
            try
            {
                if (withRefresh)
                {
                    var result = await core.GetRelPathInfoWithRefreshAsync(tresorId, relPath, isTrash);
                    // Comparing the nullable bool with true makes a null response or a null Result
                    // count as not existing.
                    return result?.Result?.IsDirectory == true;
                }
                else
                {
                    var result = await core.GetRelPathInfoAsync(tresorId, relPath, isTrash);
                    return result?.Result?.IsDirectory == true;
                }
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// The trash flag is always passed as false, so only entries outside the trash are checked.
        /// </summary>
        public static async Task<bool> IsFileExistsAsync(this CoreBase core, TresorId tresorId, string relPath, bool withRefresh = false)
        {
            try
            {
                if (withRefresh)
                {
                    var result = await core.GetRelPathInfoWithRefreshAsync(tresorId, relPath, false);
                    // A null response or Result gives null, which is not equal to false, so only a
                    // known non-directory entry yields true.
                    return result?.Result?.IsDirectory == false;
                }
                else
                {
                    var result = await core.GetRelPathInfoAsync(tresorId, relPath, false);
                    return result?.Result?.IsDirectory == false;
                }
            }
            catch
            {
                return false;
            }
        }

        public static async Task<Error> StartSyncingSafeAsync(this CoreBase core, TresorId tresorId, string fsPath)
        {
            // Success is reported only when the call completes; a CoreException returns its own
            // Error and any other exception becomes FsError.
            try
            {
                await core.StartSyncingAsync(tresorId, fsPath);
                return new Error { Code = Error.Types.ErrorCode.Success };
            }
            catch (CoreException e)
            {
                return e.Error;
            }
            catch (Exception)
            {
                return new Error { Code = Error.Types.ErrorCode.FsError };
            }
        }

        public static async Task SetSelectiveSyncRulesSafeAsync(this CoreBase core, TresorId tresorId, List<SelectiveSyncRules.Types.Rule> rules)
        {
            // Every exception is discarded, so the caller cannot learn that the rules were not
            // applied.
            try
            {
                await core.SetSelectiveSyncRulesAsync(tresorId, rules);
            }
            catch
            {
            }
        }

        public static async Task<ProtoWrapper<LiveLinkState>> GetLiveLinkStateSafeAsync(this CoreBase core, Id liveLinkId)
        {
            // A default Id means there is no live link, so null is returned without calling the
            // core.
            if (liveLinkId == default(Id))
            {
                return null;
            }

            try
            {
                // A default TresorId is passed, so the lookup relies on the live link id alone.
                return await core.GetLiveLinkStateAsync(liveLinkId, default(TresorId));
            }
            catch
            {
                return null;
            }
        }

        public static bool IsFinished(this TransferGroupState self)
        {
            return self.State == TransferGroupState.Types.State.Finished;
        }

        public static Task<SetUserVariableResult> SetUserVariableAsync(this CoreBase core, UserDataValues name, string value)
        {
            // The enum member's name is the key, and the value is sent as its UTF-8 bytes.
            return core.SetUserVariableAsync(name.ToString(), value.ToByteStringUtf8(), false);
        }

        public static Task<SetUserVariableResult> SetUserVariableAsync(this CoreBase core, UserDataValues name, bool value)
        {
            // Stored as bool.ToString text, "True" or "False", which the bool getter compares
            // against.
            return core.SetUserVariableAsync(name, value.ToString());
        }

        public static async Task<string> GetUserVariableAsync(this CoreBase core, UserDataValues name, string defaultValue = null)
        {
            try
            {
                var result = await core.GetUserVariableAsync(name.ToString(), false);
                // A null Result or Value throws here, which the catch turns into defaultValue.
                return result.Result.Value.ToStringUtf8();
            }
            catch
            {
                return defaultValue;
            }
        }

        public static async Task<bool> GetUserBoolVariableAsync(this CoreBase core, UserDataValues name, bool defaultValue = false)
        {
            try
            {
                // The default is passed in as its own text, so a failed read yields "True" or
                // "False" and compares as the default.
                string value = await core.GetUserVariableAsync(name, defaultValue.ToString());
                // The comparison is exact: a stored "True" gives true, but "true" or "1" give
                // false.
                return value == bool.TrueString;
            }
            catch
            {
                return defaultValue;
            }
        }

        public static async Task<DateTime> GetUserDateTimeVariableAsync(this CoreBase core, UserDataValues name, DateTime defaultValue)
        {
            try
            {
                // ToBinary packs the ticks and the DateTime kind into one long, so FromBinary
                // restores both; for example, the default round-trips through its own decimal
                // string.
                string value = await core.GetUserVariableAsync(name, defaultValue.ToBinary().ToString());
                // Empty or non-numeric text falls back to the default instead of throwing.
                if (string.IsNullOrEmpty(value) || !long.TryParse(value, out long longValue))
                    return defaultValue;

                return DateTime.FromBinary(longValue);
            }
            catch
            {
                return defaultValue;
            }
        }

        public static async Task SetUserDateTimeVariableAsync(this CoreBase core, UserDataValues name, DateTime value)
        {
            try
            {
                // Written in the same ToBinary form that the getter parses; failures are ignored.
                await core.SetUserVariableAsync(name, value.ToBinary().ToString());
            }
            catch
            {
            }
        }

        public static async Task<int> GetUserIntVariableAsync(this CoreBase core, UserDataValues name, int defaultValue = 0)
        {
            try
            {
                string value = await core.GetUserVariableAsync(name, defaultValue.ToString());
                // For example, "42" returns 42, while "4.2", "" or a value beyond the int range
                // returns defaultValue.
                if (string.IsNullOrEmpty(value) || !int.TryParse(value, out int intValue))
                    return defaultValue;

                return intValue;
            }
            catch
            {
                return defaultValue;
            }
        }

        public static async Task SetUserIntVariableAsync(this CoreBase core, UserDataValues name, int value)
        {
            try
            {
                await core.SetUserVariableAsync(name, value.ToString());
            }
            catch
            {
            }
        }

        /// <summary>
        /// Reports only the error of any task. The result type is fixed to object, so the payload is
        /// never read; only the returned Error matters, and it is null on success.
        /// </summary>
        public static async Task<Error> CallAsync<TResult>(this Task<TResult> @this)
        {
            // The dynamic overload does the mapping; with object as the inner type the Result cast
            // cannot fail, so only the error is taken.
            return (await CallAsync<TResult, object>(@this)).Item2;
        }

        public static async Task<Tuple<TResult, Error>> CallAsync<TResult>(this Task<ProtoWrapper<TResult>> @this)
            where TResult : class, IMessage, new()
        {
            TResult result = null;
            Error error = null;
            try
            {
                var wrapper = await @this;

                // A null wrapper gives a null result with a null error, which counts as success.
                result = wrapper?.Proto;
            }
            catch (CoreException e)
            {
                error = e.Error;
            }
            catch
            {
                error = new Error { Code = Error.Types.ErrorCode.FsError };
            }
            // Whenever an error is present, the result is forced to default, so callers can test
            // either item.
            return Tuple.Create(error != null ? default(TResult) : result, error);
        }

        public static async Task<Error> CallBackgroundAsync<TResult>(this Task<TResult> @this)
        {
            // The task is already running; Task.Run only moves the awaiting and the error mapping
            // onto a pool thread.
            return await Task.Run(async () => await CallAsync<TResult>(@this));
        }

        public static async Task<Tuple<TResultInner, Error>> CallAsync<TResult, TResultInner>(this Task<TResult> @this)
            where TResultInner : class
        {
            TResultInner result = default(TResultInner);
            Error error;
            try
            {
                // Error and Result are bound at runtime; a response without those members throws a
                // binder exception, which the general catch maps to FsError.
                dynamic response = await @this;

                error = (Error)response?.Error;
                // If Result is not a TResultInner the cast throws, and that failure is also
                // reported as FsError.
                result = (TResultInner)response?.Result;
            }
            catch (CoreException e)
            {
                error = e.Error;
            }
            catch
            {
                error = new Error { Code = Error.Types.ErrorCode.FsError };
            }
            // A null response leaves both items null, which reads as success with no result.
            return Tuple.Create(error != null ? default(TResultInner) : result, error);
        }

        public static async Task<Tuple<TResultInner, Error>> CallBackgroundAsync<TResult, TResultInner>(this Task<TResult> @this)
            where TResultInner : class
        {
            // Same mapping as the overload above, awaited from a pool thread.
            return await Task.Run(async () => await CallAsync<TResult, TResultInner>(@this));
        }

        public static async Task<Error> CallAsync(this Task @this)
        {
            Error error = null;
            try
            {
                await @this;
            }
            catch (CoreException e)
            {
                error = e.Error;
            }
            catch
            {
                error = new Error { Code = Error.Types.ErrorCode.FsError };
            }
            // Null means the task completed without throwing.
            return error;
        }
    }
}
