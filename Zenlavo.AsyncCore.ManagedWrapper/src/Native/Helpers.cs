using System.Collections.Generic;
using Google.Protobuf;
using Google.Protobuf.Collections;
using OptionalBool = Zenlavo.AsyncApi.Messages.Helpers.Types.OptionalBool;

namespace Zenlavo.AsyncCore.ManagedWrapper.Native
{
    /// <summary>
    /// Conversions between managed values and what the protobuf messages and the native calls take.
    /// Plain static methods; the extension forms are in ProtoBufExtensions.
    /// </summary>
    internal static class Helpers
    {
        /// <summary>
        /// A null message gives an empty buffer (no pointer, length 0).
        /// </summary>
        public static NativeBuffer ToNativeBuffer(IMessage message)
        {
            return message == null ? default : new NativeBuffer(message);
        }

        /// <summary>
        /// Protobuf string fields do not take null; null becomes "".
        /// </summary>
        public static string ToProtobufString(string value)
        {
            return value ?? string.Empty;
        }

        /// <summary>
        /// Keeps "not given" (null) apart from false.
        /// </summary>
        public static OptionalBool ToOptionalBool(bool? value)
        {
            return value.HasValue ? (value.Value ? OptionalBool.True : OptionalBool.False) : OptionalBool.NotSet;
        }

        /// <summary>
        /// A repeated field cannot take a null range; null adds nothing.
        /// </summary>
        public static void SafeAddRange<T>(RepeatedField<T> field, IEnumerable<T> values)
        {
            if (values != null)
            {
                field.AddRange(values);
            }
        }

        public static T Cast<T>(IMessage message) where T : class, IMessage
        {
            return (T)message;
        }
    }
}
