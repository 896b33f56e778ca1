/*
 * Builds chained ErrorCause records from exceptions and picks errors out of transfer state
 * results. ToErrorCause on an exception makes a head node holding the exception type and call
 * site, links a node with the formatted stack trace under it, then appends causes built the same
 * way for inner exceptions. Each stack frame passes through GetRealMethodFromAsyncMethod, so a
 * frame inside an async state machine is named after the method that declared it. The tuple
 * helpers reduce a transfer group state and its per-transfer states to one error or a list,
 * falling back to the shared NoError instance.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using Zenlavo.AsyncApi.Messages;

namespace WinGuiV5.Utilities.AsyncApiExtensions
{
    public static partial class ErrorExtensions
    {
        /// <summary>
        /// Shared static instances; GetOneError and GetAllErrors hand out NoError itself rather
        /// than a new Error.
        /// </summary>
        public static readonly Error NoError = new Error { Code = Error.Types.ErrorCode.Success };
        public static readonly Error BadInput = new Error { Code = Error.Types.ErrorCode.ParameterError };
        public static readonly Error UnexpectedError = new Error { Code = Error.Types.ErrorCode.GeneralError };

        public static ErrorCause ToErrorCause(this Exception ex, [System.Runtime.CompilerServices.CallerFilePath] string path = null,
            [System.Runtime.CompilerServices.CallerMemberName] string method = null, [System.Runtime.CompilerServices.CallerLineNumber] int? line = null)
        {
            var errorCause = new ErrorCause() { Message = ex.GetType().FullName };

            if (path != null && method != null)
            {
                // Example: path "C:\src\Sync.cs" and method "Run" give File "Sync.cs.Run()";
                // without both caller values File stays unset.
                errorCause.File = Path.GetFileName(path) + "." + method + "()";
            }

            if (line.HasValue)
            {
                errorCause.Line = (uint)line.Value;
            }

            var stackTrace = new StackTrace(ex, true);

            var stackTraceCause = stackTrace.ToErrorCause();

            // currentNode tracks the tail of the chain, so each later cause is attached under the
            // node added just before it.
            var currentNode = errorCause;
            if (stackTraceCause != null)
            {
                currentNode = errorCause.CausedBy = stackTraceCause;
            }

            if (ex.InnerException != null)
            {
                // This recursive call gets this method's own call site from the caller attributes,
                // so inner nodes carry this file and method rather than the original thrower's.
                var innerErrorCause = ex.InnerException.ToErrorCause();
                if (innerErrorCause != null)
                {
                    currentNode = currentNode.CausedBy = innerErrorCause;
                }
            }
            else
            {
                // Reached only when InnerException is null; each inner exception's cause is linked
                // after the previous one through currentNode.
                var aggregateEx = ex as AggregateException;
                if (aggregateEx != null)
                {
                    foreach (var innerException in aggregateEx.InnerExceptions)
                    {
                        var innerErrorCause = innerException.ToErrorCause();
                        if (innerErrorCause != null)
                        {
                            currentNode = currentNode.CausedBy = innerErrorCause;
                        }
                    }
                }
            }

            return errorCause;
        }

        /// <summary>
        /// One node whose message lists the frames (async state machines under their declaring
        /// method's name); null when the trace has no frames.
        /// </summary>
        public static ErrorCause ToErrorCause(this StackTrace stackTrace)
        {
            var frames = stackTrace.GetFrames();
            if (frames == null || frames.Length == 0)
            {
                return null;
            }

            var lines = frames.Select(frame =>
            {
                var method = frame.GetMethod();
                // Falls back to the frame's own method when no declaring method is found.
                method = method.GetRealMethodFromAsyncMethod() ?? method;
                var line = method?.DeclaringType?.FullName + "." + method?.Name + "()";
                // Example: "Ns.Worker.Run() in Worker.cs:42" when the frame has file info,
                // otherwise just "Ns.Worker.Run()".
                return frame.GetFileName() == null ? line : line + " in " + Path.GetFileName(frame.GetFileName()) + ":" + frame.GetFileLineNumber();
            });
            return new ErrorCause { Message = string.Join(Environment.NewLine, lines) };
        }

        public static MethodBase GetRealMethodFromAsyncMethod(this MethodBase asyncMethod)
        {
            // Methods that are not named MoveNext and not on a TaskAwaiter type are returned
            // unchanged; a null method falls through and ends with null.
            if ((asyncMethod?.DeclaringType?.FullName?.StartsWith("System.Runtime.CompilerServices.TaskAwaiter") == false)
                && (asyncMethod.Name != "MoveNext"))
            {
                return asyncMethod;
            }

            var generatedType = asyncMethod?.DeclaringType;
            var type = generatedType?.DeclaringType;
            if (type == null)
            {
                return null;
            }

            // Finds the method on the outer type whose AsyncStateMachine attribute names the
            // generated type; no match gives null, and more than one match makes SingleOrDefault
            // throw.
            return type.GetRuntimeMethods()
                .Select(methodInfo => new { methodInfo, attr = methodInfo.GetCustomAttributes<System.Runtime.CompilerServices.AsyncStateMachineAttribute>().FirstOrDefault() })
                .Where(a => a.attr != null && a.attr.StateMachineType == generatedType)
                .Select(a => a.methodInfo)
                .SingleOrDefault();
        }

        public static Error GetOneError(this Tuple<TransferGroupState, List<TransferState>> errorsTuple)
        {
            // Only the first transfer state is checked. Example: with states [no error, error] and
            // a group error, the group error is returned.
            if (errorsTuple.Item2?.Any() ?? false)
            {
                var stateError = errorsTuple.Item2[0].Error;
                if (stateError?.IsError() ?? false)
                {
                    return errorsTuple.Item2[0].Error;
                }
            }
            if (errorsTuple.Item1?.Error?.IsError() ?? false)
            {
                return errorsTuple.Item1.Error;
            }

            return NoError;
        }

        public static Error.Types.ErrorCode GetOneErrorCode(this Tuple<TransferGroupState, List<TransferState>> errorsTuple)
        {
            return errorsTuple.GetOneError().Code;
        }

        public static List<Error> GetAllErrors(this Tuple<TransferGroupState, List<TransferState>> errorsTuple)
        {

            // Every per-transfer error counts when any exists. Otherwise the list holds the group
            // error as it is, even if it is not an error, or NoError when the group or its error
            // is null, so the result is never empty.
            if (errorsTuple.Item2?.Any(x => x.Error.IsError()) ?? false)
            {
                return errorsTuple.Item2.Where(x => x.Error.IsError()).Select(x => x.Error).ToList();
            }
            else
            {
                return (new List<Error> { errorsTuple.Item1?.Error ?? NoError });
            }
        }

        public static List<Error.Types.ErrorCode> GetAllErrorCodes(this Tuple<TransferGroupState, List<TransferState>> errorsTuple)
        {
            return errorsTuple.GetAllErrors().Select(x => x.Code).ToList();
        }
    }
}
