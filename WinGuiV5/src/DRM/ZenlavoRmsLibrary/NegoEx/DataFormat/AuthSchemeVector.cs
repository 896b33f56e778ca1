/*
 * Parses and rebuilds a vector of auth-scheme GUIDs. A 4-byte offset and a 2-byte count at the
 * given position point to Count consecutive 16-byte entries, located relative to the start of the
 * message.
 */
using System;
using System.Linq;

namespace WinGuiV5.DRM.ZenlavoRmsLibrary.NegoEx.DataFormat
{
    public class AuthSchemeVector : Vector, IGeneratesPayload
    {
        public AuthScheme[] Values { get; set; }

        public AuthSchemeVector() { }
        
        public AuthSchemeVector(byte[] data, int offset, int msgOffset)
            : base(data, offset, true)
        {
            // Checked in long so a large offset or count cannot overflow. With offset 96 and count
            // 2, the entries span bytes 96 to 127 of the message.
            long start = (long)msgOffset + ArrayOffset;
            if (start < 0 || start + (long)Count * 16 > data.Length)
                throw new ArgumentOutOfRangeException(nameof(data), "Auth scheme vector exceeds message data.");

            Values = new AuthScheme[Count];
            for (int i = 0; i < Count; i++)
                Values[i] = new AuthScheme(data, (int)start + (i * 16));
        }

        public void GeneratePayload(NegoExPayload payload)
        {
            // Appends every GUID to the shared payload and records where they were placed.
            ArrayOffset = (uint)payload.AddData(Values.SelectMany(x => x.ToBytes()).ToArray());
        }
    }
}
