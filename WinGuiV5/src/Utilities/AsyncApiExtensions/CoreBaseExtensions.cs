/*
 * Wraps calls to the core's asynchronous API so that GUI code gets plain values or Error objects
 * instead of exceptions. The tresor, path, sync, live link and user-variable helpers swallow
 * failures and fall back to null, false or a caller-given default. User variables are stored as
 * UTF-8 strings keyed by the enum name, with bool, int and DateTime written as text. The CallAsync
 * family awaits a core task and turns the outcome into an Error, optionally paired with the inner
 * Result, taking a CoreException's own Error or an Undefined code for any other exception.
 * CallBackgroundAsync does the same await on the thread pool, and the typed CallAsync overloads
 * read Error and Result through delegates rather than dynamic binding.
 */
using Google.Protobuf;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5;
using WinGuiV5.Model.ErrorHandlers;
using WinGuiV5.ZenlavoModel;

namespace WinGuiV5.Utilities.AsyncApiExtensions
{
    /*
     * Az AsyncCore interfészkönyvtárhoz tartozó extensionöket tartalmazó osztály.
     */
    public static class CoreBaseExtensions
    {
        #region Trezor lekérdezések

        /// <summary>
        /// Visszaadja a megadott azonosítójú trezor nevét
        /// </summary>
        public static async Task<string> GetTresorNameAsync(this CoreBase core, TresorId tresorId)
        {
            // Stays null when the state call fails and the handler does not let the exception out,
            // so callers get null instead of an exception.
            string tresorName = null;

            await ErrorHandlerUtils.HandleExceptionsAsync(async delegate
            {
                var tresorState = await core.GetTresorStateAsync(tresorId);
                tresorName = tresorState.Proto.Name;
            });

            return tresorName;
        }

        /// <summary>
        /// Igaz értéket ad vissza, ha az adott relatív útvonalon létezik mappa
        /// </summary>
        public static async Task<bool> IsDirectoryExistsAsync(this CoreBase core, TresorId tresorId, string relPath,
            bool isTrash = false, bool withRefresh = false)
        {
            try
            {
                // With withRefresh set, the refreshing lookup is used, and both branches read the
                // answer the same way. Any exception ends in the empty catch and the method
                // returns false, so a missing folder and a failed lookup look the same.
                if (withRefresh)
                {
                    var relPathInfo = await core.GetRelPathInfoWithRefreshAsync(tresorId, relPath, isTrash);
                    return relPathInfo?.Result?.IsDirectory == true;
                }
                else
                {
                    var relPathInfo = await core.GetRelPathInfoAsync(tresorId, relPath, isTrash);
                    return relPathInfo?.Result?.IsDirectory == true;
                }
            }
            catch
            {
            }

            return false;
        }

        /// <summary>
        /// Igaz értéket ad vissza, ha a megadott relatív útvonalon létezik fájl
        /// </summary>
        public static async Task<bool> IsFileExistsAsync(this CoreBase core, TresorId tresorId, string relPath,
            bool withRefresh = false)
        {
            try
            {
                if (withRefresh)
                {
                    var relPathInfo = await core.GetRelPathInfoWithRefreshAsync(tresorId, relPath);
                    // Comparing the nullable bool with false means a missing answer or Result
                    // gives null, and null == false is false. So only an entry reported as not a
                    // directory counts as a file. isTrash is not passed here.
                    return relPathInfo?.Result?.IsDirectory == false;
                }
                else
                {
                    var relPathInfo = await core.GetRelPathInfoAsync(tresorId, relPath);
                    return relPathInfo?.Result?.IsDirectory == false;
                }
            }
            catch
            {
            }

            return false;
        }

        #endregion

        #region Szinkroniázás

        /// <summary>
        /// Returns an Error in every case: a Success code when syncing started, the core's own
        /// Error for a CoreException, and Undefined for anything else. Unlike CallAsync, success
        /// here is a non-null Error.
        /// </summary>
        public static async Task<Error> StartSyncingSafeAsync(this CoreBase core, TresorId tresorId, string fsPath)
        {
            try
            {
                await core.StartSyncingAsync(tresorId, fsPath);
                return new Error { Code = Error.Types.ErrorCode.Success };
            }
            catch (CoreException exception)
            {
                return exception.Error;
            }
            catch (Exception)
            {
                return new Error { Code = Error.Types.ErrorCode.Undefined };
            }
        }

        /// <summary>
        /// Failures are swallowed, so the caller gets no signal whether the rules were applied.
        /// </summary>
        public static async Task SetSelectiveSyncRulesSafeAsync(this CoreBase core, TresorId tresorId, List<SelectiveSyncRules.Types.Rule> rules)
        {
            try
            {
                await core.SetSelectiveSyncRulesAsync(tresorId, rules);
            }
            catch
            {
            }
        }

        #endregion

        #region Távoli hozzáférés (Live Link)

        public static async Task<ProtoWrapper<LiveLinkState>> GetLiveLinkStateSafeAsync(this CoreBase core, Id liveLinkId)
        {
            // A default id skips the core call entirely and yields null, the same value returned
            // when the lookup throws.
            if (liveLinkId == default)
            {
                return null;
            }

            try
            {
                return await core.GetLiveLinkStateAsync(liveLinkId);
            }
            catch
            {
                return null;
            }
        }

        #endregion

        /// <summary>
        /// Only the Finished state counts; every other state gives false.
        /// </summary>
        public static bool IsFinished(this TransferGroupState self)
        {
            return self.State == TransferGroupState.Types.State.Finished;
        }

        #region UserVariables

        /// <summary>
        /// The key is the enum member's name, and the string is stored as its UTF-8 bytes.
        /// </summary>
        public static Task<Zenlavo.AsyncApi.Messages.SetUserVariableResult> SetUserVariableAsync(this CoreBase core, UserDataValues name, string value)
        {
            return core.SetUserVariableAsync(name.ToString(), ByteString.CopyFromUtf8(value));
        }

        public static Task<Zenlavo.AsyncApi.Messages.SetUserVariableResult> SetUserVariableAsync(this CoreBase core, UserDataValues name, bool value)
        {
            // bool.ToString gives "True" or "False", which GetUserBoolVariableAsync reads back.
            return SetUserVariableAsync(core, name, value.ToString());
        }

        public static async Task<string> GetUserVariableAsync(this CoreBase core, UserDataValues name, string defaultValue = null)
        {
            try
            {
                // A failed call, or an answer whose Result is null (dereferencing it throws), ends
                // in the empty catch and returns defaultValue. A stored empty value comes back as
                // an empty string, not as the default.
                var result = await core.GetUserVariableAsync(name.ToString());
                return result.Result.Value.ToStringUtf8();
            }
            catch { }

            return defaultValue;
        }

        public static async Task<bool> GetUserBoolVariableAsync(this CoreBase core, UserDataValues name, bool defaultValue = false)
        {
            try
            {
                // The default is passed as text so that a failed read yields "True" or "False" and
                // the comparison reproduces it. For example, defaultValue true with a throwing
                // core gives "True" and so true. String equality is ordinal and case-sensitive, so
                // a stored "true" reads as false.
                string result = await GetUserVariableAsync(core, name, defaultValue.ToString());
                return result == bool.TrueString;
            }
            catch { }

            return defaultValue;
        }

        public static async Task<DateTime> GetUserDateTimeVariableAsync(this CoreBase core, UserDataValues name, DateTime defaultValue)
        {
            try
            {
                // The value is DateTime.ToBinary's 64-bit number written in decimal, which also
                // keeps the Kind. An empty or non-numeric stored value falls back to defaultValue.
                string result = await GetUserVariableAsync(core, name, defaultValue.ToBinary().ToString());

                if (string.IsNullOrEmpty(result) || !long.TryParse(result, out var binary))
                {
                    return defaultValue;
                }

                return DateTime.FromBinary(binary);
            }
            catch { }

            return defaultValue;
        }

        public static async Task SetUserDateTimeVariableAsync(this CoreBase core, UserDataValues name, DateTime value)
        {
            try
            {
                // Stored in the same ToBinary form that GetUserDateTimeVariableAsync parses; any
                // failure is discarded.
                await SetUserVariableAsync(core, name, value.ToBinary().ToString());
            }
            catch { }
        }

        public static async Task<int> GetUserIntVariableAsync(this CoreBase core, UserDataValues name, int defaultValue = 0)
        {
            try
            {
                // Same pattern as the DateTime read: the default round-trips as text, and an
                // empty, non-numeric or out-of-int-range value returns defaultValue.
                string result = await GetUserVariableAsync(core, name, defaultValue.ToString());

                if (string.IsNullOrEmpty(result) || !int.TryParse(result, out var num))
                {
                    return defaultValue;
                }

                return num;
            }
            catch { }
            return defaultValue;
        }

        public static async Task SetUserIntVariableAsync(this CoreBase core, UserDataValues name, int value)
        {
            try
            {
                await SetUserVariableAsync(core, name, value.ToString());
            }
            catch { }
        }

        #endregion

        #region Eseménykezelőhöz kötött async hívások

        /// <summary>
        /// Only the Error is returned; null means the awaited answer was null or carried no Error.
        /// </summary>
        public static async Task<Error> CallAsync<TResult>(this Task<TResult> @this)
        {
            // object serves only to reuse the generic path (any inner result type fits it). The
            // inner result is dropped and only the Error is kept.
            return (await @this.CallAsync<TResult, object>()).Item2;
        }

        // The calls below are awaited for their inner result as well: (result, error), the result
        // being the Result field of the core's answer, read with its own type.
        public static Task<(PasswordStrength result, Error error)> CallAsync(this Task<ValidatePasswordResult> @this)
            => CallAsync(@this, r => r.Error, r => r.Result);

        public static Task<(InviteTresorMembersResultInner result, Error error)> CallAsync(this Task<InviteTresorMembersResult> @this)
            => CallAsync(@this, r => r.Error, r => r.Result);

        public static Task<(InviteDomainMembersResultInner result, Error error)> CallAsync(this Task<InviteDomainMembersResult> @this)
            => CallAsync(@this, r => r.Error, r => r.Result);

        public static Task<(CreateInvitationLinkResultInner result, Error error)> CallAsync(this Task<CreateInvitationLinkResult> @this)
            => CallAsync(@this, r => r.Error, r => r.Result);

        public static Task<(Url result, Error error)> CallAsync(this Task<GetAccountPortalUrlResult> @this)
            => CallAsync(@this, r => r.Error, r => r.Result);

        /// <summary>
        /// The new tresor's id comes as a plain number; on error the id has no value.
        /// </summary>
        public static Task<(TresorId result, Error error)> CallAsync(this Task<CreateTresorResult> @this)
            => CallAsync(@this, r => r.Error, r => new TresorId(r.Result));

        /// <summary>
        /// An answer without an inner result (no two-factor options) gives an empty one on success.
        /// </summary>
        public static Task<(StartElevatedSessionResultInner result, Error error)> CallAsync(this Task<StartElevatedSessionResult> @this)
            => CallAsync(@this, r => r.Error, r => r.Result ?? new StartElevatedSessionResultInner());

        /// <summary>
        /// Each typed overload supplies how to read Error and Result, so no dynamic binding is
        /// needed. A null answer gives (default, null). An answer with an Error gives (default,
        /// error) without calling getResult.
        /// </summary>
        private static async Task<(TResultInner result, Error error)> CallAsync<TResult, TResultInner>(Task<TResult> task,
            Func<TResult, Error> getError, Func<TResult, TResultInner> getResult)
            where TResult : class
        {
            // Same outcome as CallAsync<TResult, TResultInner>(): a value or an error, never both.
            try
            {
#pragma warning disable VSTHRD003 // Avoid awaiting foreign Tasks
                var answer = await task;
#pragma warning restore VSTHRD003 // Avoid awaiting foreign Tasks
                var error = answer == null ? null : getError(answer);
                return (error == null && answer != null ? getResult(answer) : default, error);
            }
            catch (CoreException e)
            {
                return (default, e.Error);
            }
            catch
            {
                return (default, new Error { Code = Error.Types.ErrorCode.Undefined });
            }
        }

        /// <summary>
        /// The wrapper itself is the result, and no inner Error field is inspected. On failure the
        /// wrapper is dropped and the Error kept; a task that yields null gives (null, null).
        /// </summary>
        public static async Task<(ProtoWrapper<TResult>, Error)> CallAsync<TResult>(
            this Task<ProtoWrapper<TResult>> @this)
            where TResult : class, IMessage, new()
        {
            ProtoWrapper<TResult> result = null;
            Error error = null;

            try
            {
#pragma warning disable VSTHRD003 // Avoid awaiting foreign Tasks
                result = await @this;
#pragma warning restore VSTHRD003 // Avoid awaiting foreign Tasks
            }
            catch (CoreException e)
            {
                error = e.Error;
            }
            catch
            {
                error = new Error { Code = Error.Types.ErrorCode.Undefined };
            }

            return (error == null ? result : null, error);
        }

        public static async Task<Error> CallBackgroundAsync<TResult>(this Task<TResult> @this)
        {
            // The task is already running when passed in, so Task.Run only moves the await and the
            // Error extraction to a thread-pool thread, where the continuation does not resume on
            // the caller's context. This call resolves to the Error-only CallAsync above.
            return await Task.Run(async () => await @this.CallAsync());
        }

        public static async Task<(TResultInner result, Error error)> CallAsync<TResult, TResultInner>(this Task<TResult> @this)
            where TResultInner : class
        {
            TResultInner result = null;
            var resultError = new Error { Code = Error.Types.ErrorCode.Success };

            try
            {
                // The answer is read through dynamic binding, so TResult must expose Error and
                // Result members, and Result must convert to TResultInner. Otherwise the binder
                // exception falls to the catch-all and Undefined is returned. A null answer makes
                // both reads null.
                dynamic fieldExtractor = await @this;
                // For a protobuf answer, an unset Error field reads as null, which here marks
                // success.
                resultError = fieldExtractor?.Error;
                result = fieldExtractor?.Result;
            }
            catch (CoreException e)
            {
                resultError = e.Error;
            }
            catch
            {
                resultError = new Error { Code = Error.Types.ErrorCode.Undefined };
            }

            // Enforces one-or-the-other: any Error present, even one whose code is Success, clears
            // the result.
            if (resultError != null)
            {
                result = null;
            }

            return (result, resultError);
        }

        public static async Task<(TResultInner result, Error error)> CallBackgroundAsync<TResult, TResultInner>(this Task<TResult> @this)
            where TResultInner : class
        {
            // Same thread-pool move as the Error-only variant, keeping the (result, error) pair.
            return await Task.Run(async () => await @this.CallAsync<TResult, TResultInner>());
        }


        /// <summary>
        /// Nem eventhandlerből meghívható AsyncCore metódushívás.
        /// </summary>
        public static async Task<Error> CallAsync(this Task @this)
        {
            // Stays null on normal completion, so a null return is the success signal.
            Error error = null;

            try
            {
#pragma warning disable VSTHRD003 // Avoid awaiting foreign Tasks
                await @this;
#pragma warning restore VSTHRD003 // Avoid awaiting foreign Tasks
            }
            catch (CoreException e)
            {
                error = e.Error;
            }
            catch
            {
                error = new Error { Code = Error.Types.ErrorCode.Undefined };
            }

            return error;
        }


        public static T UnWrap<T>(this ProtoWrapper<T> wrapper)
            where T : class, IMessage, new()
        {
            // Throws NullReferenceException when wrapper is null, since Proto is read directly.
            return wrapper.Proto;
        }

        public static IEnumerable<T> UnWrap<T>(this IEnumerable<ProtoWrapper<T>> enumerable)
            where T : class, IMessage, new()
        {
            // ToList runs at call time and enumerates the source once. The Select over the list is
            // lazy, so each Proto is read only when the caller iterates.
            return enumerable.ToList().Select(UnWrap);
        }

        #endregion
    }
}
