/*
 * Base for offset-and-count references into message data. A 32-bit offset is followed by a count
 * stored in 2 bytes when ShortCount is set and 4 bytes otherwise, giving a 6- or 8-byte header.
 */
using System;
using System.Linq;

namespace WinGuiV5.DRM.ZenlavoRmsLibrary.NegoEx.DataFormat
{
    public class Vector
    {
        public uint ArrayOffset { get; set; }
        public uint Count { get; set; }
        public bool ShortCount { get; set; }
        
        public Vector() { /* Used to generate bytes */ }

        public Vector(byte[] data, int offset = 0, bool shortCount = false)
        {
            ArrayOffset = BitConverter.ToUInt32(data, offset);
            Count = shortCount ? BitConverter.ToUInt16(data, offset + 4) : BitConverter.ToUInt32(data, offset + 4);
            ShortCount = shortCount;
        }

        public byte[] ToBytes()
        {
            // A short count is cast to ushort, so only its low 16 bits are written.
            return new [] {
                BitConverter.GetBytes(ArrayOffset),
                (ShortCount ? BitConverter.GetBytes((ushort)Count) : BitConverter.GetBytes(Count))
            }.SelectMany(x => x).ToArray();
        }
    }
}
