/*
 * One 12-byte extension entry: a 32-bit type followed by an 8-byte byte-vector header.
 */
using System;
using System.Linq;

namespace WinGuiV5.DRM.ZenlavoRmsLibrary.NegoEx.DataFormat
{
    public class Extension
    {
        public uint ExtensionType { get; set; }
        /// <summary>
        /// The top bit marks a critical extension; for example, 0x80000001 is negative as an int,
        /// so it counts as critical.
        /// </summary>
        public bool IsCritical => (int)ExtensionType < 0;

        public ByteVector ExtensionValue { get; set; }

        public Extension(byte[] data, int offset, int msgOffset)
        {
            ExtensionType = BitConverter.ToUInt32(data, offset);
            ExtensionValue = new ByteVector(data, offset + 4, msgOffset);
        }

        public byte[] ToBytes()
        {
            return BitConverter.GetBytes(ExtensionType)
                .Concat(ExtensionValue.ToBytes())
                .ToArray();
        }
    }
}
