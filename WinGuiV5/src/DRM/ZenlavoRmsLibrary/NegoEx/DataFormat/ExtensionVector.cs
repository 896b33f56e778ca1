/*
 * Parses and rebuilds a list of extensions. A 4-byte offset and a 2-byte count point to Count
 * 12-byte entries, and each entry's own value vector is also located relative to the message
 * start.
 */
using System;
using System.Linq;

namespace WinGuiV5.DRM.ZenlavoRmsLibrary.NegoEx.DataFormat
{
    public class ExtensionVector : Vector, IGeneratesPayload
    {        
        public Extension[] Values { get; set; }

        public ExtensionVector() { }

        public ExtensionVector(byte[] data, int offset, int msgOffset)
            : base(data, offset, true)
        {
            long start = (long)msgOffset + ArrayOffset;
            if (start < 0 || start + (long)Count * 12 > data.Length)
                throw new ArgumentOutOfRangeException(nameof(data), "Extension vector exceeds message data.");

            Values = new Extension[Count];
            for (int i = 0; i < Count; i++)
                Values[i] = new Extension(data, (int)start + (i * 12), msgOffset);
        }

        /// <summary>
        /// Appends each entry's 12 bytes as they stand, so the entries' own vectors keep whatever
        /// offset and count they already hold.
        /// </summary>
        public void GeneratePayload(NegoExPayload payload)
        {
            ArrayOffset = (uint)payload.AddData(Values.SelectMany(x => x.ToBytes()).ToArray());
        }
    }
}
