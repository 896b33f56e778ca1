/*
 * Exposes the Native.Helpers conversions as extension methods and turns an exception into a linked
 * list of ErrorCause nodes: a head naming the exception and its caller, then one node per stack
 * frame, then the inner exception's list.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using Google.Protobuf.Collections;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper.Native;
using OptionalBool = Zenlavo.AsyncApi.Messages.Helpers.Types.OptionalBool;

namespace Zenlavo.AsyncCore.ManagedWrapper
{
    public static class ProtoBufExtensions
    {
        public static string ToProtobufString(this string value) => Native.Helpers.ToProtobufString(value);

        public static OptionalBool ToOptionalBool(this bool? value) => Native.Helpers.ToOptionalBool(value);

        public static void SafeAddRange<T>(this RepeatedField<T> field, IEnumerable<T> values) => Native.Helpers.SafeAddRange(field, values);

        /// <summary>
        /// Describes an exception for a Log message: its type and the caller's location, then the
        /// frames of its stack trace, then its inner exception, linked through CausedBy.
        /// </summary>
        internal static ErrorCause ToErrorCause(this Exception ex, [CallerFilePath] string path = null,
            [CallerMemberName] string method = null, [CallerLineNumber] int line = 0)
        {
            // The head message is the full type name and the message, e.g. "System.IO.IOException:
            // Disk full".
            var errorCause = new ErrorCause { Message = $"{ex.GetType().FullName}: {ex.Message}" };
            if (path != null && method != null)
            {
                // Only the file name is kept, so a path ending in Core.cs with method Send gives
                // "Core.cs.Send()"; Line is set either way, 0 when no line was passed.
                errorCause.File = Path.GetFileName(path) + "." + method + "()";
            }
            errorCause.Line = (uint)line;

            var currentNode = errorCause;
            var frames = new StackTrace(ex, true).GetFrames();
            if (frames != null)
            {
                foreach (var frame in frames)
                {
                    // The chained assignment hangs the frame's node under the previous node and
                    // moves on to it; Math.Max keeps a negative line number from wrapping round in
                    // the uint cast.
                    currentNode = currentNode.CausedBy = new ErrorCause
                    {
                        Message = frame.GetMethod()?.ToString() ?? string.Empty,
                        File = frame.GetFileName() ?? string.Empty,
                        Line = (uint)Math.Max(0, frame.GetFileLineNumber())
                    };
                }
            }

            if (ex.InnerException != null)
            {
                // The inner exception's list hangs off the last frame node, and its head repeats
                // this caller's File and Line.
                currentNode.CausedBy = ex.InnerException.ToErrorCause(path, method, line);
            }
            return errorCause;
        }
    }
}
