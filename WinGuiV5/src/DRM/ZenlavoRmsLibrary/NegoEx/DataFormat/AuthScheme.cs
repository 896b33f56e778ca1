/*
 * Wraps one 16-byte GUID read from a message buffer. ToBytes writes back the same 16 bytes it was
 * read from.
 */
using System;
using System.Linq;

namespace WinGuiV5.DRM.ZenlavoRmsLibrary.NegoEx.DataFormat
{
    public class AuthScheme
    {
        public Guid Value { get; set; }

        public AuthScheme(byte[] data, int offset)
        {
            Value = new Guid(data.Skip(offset).Take(16).ToArray());
        }

        public byte[] ToBytes()
        {
            return Value.ToByteArray();
        }
    }
}
