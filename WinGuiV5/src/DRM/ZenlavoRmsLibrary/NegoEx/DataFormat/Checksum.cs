/*
 * Reads and writes a 20-byte checksum header. It holds the header length, scheme and Kerberos
 * checksum type as 32-bit values, then a byte vector whose bytes live in the message payload.
 */
using System;
using System.Linq;

namespace WinGuiV5.DRM.ZenlavoRmsLibrary.NegoEx.DataFormat
{
    public class Checksum : IGeneratesPayload
    {
        public uint CbHeaderLength { get; set; }
        public ChecksumScheme ChecksumScheme { get; set; }
        public KerberosChecksumType ChecksumType { get; set; }
        public ByteVector ChecksumValue { get; set; }

        public Checksum(byte[] data, int offset, int msgOffset)
        {
            CbHeaderLength = BitConverter.ToUInt32(data, offset);
            ChecksumScheme = (ChecksumScheme)BitConverter.ToUInt32(data, offset + 4);
            ChecksumType = (KerberosChecksumType)BitConverter.ToUInt32(data, offset + 8);
            ChecksumValue = new ByteVector(data, offset + 12, msgOffset);
        }

        /// <summary>
        /// The value bytes go into the payload. CbHeaderLength is set to the 20 bytes ToBytes
        /// emits: 12 for the three fields plus 8 for the vector header.
        /// </summary>
        public void GeneratePayload(NegoExPayload payload)
        {
            ChecksumValue.GeneratePayload(payload);
            CbHeaderLength = 20;
        }

        public byte[] ToBytes()
        {
            return new byte[][] {
                BitConverter.GetBytes(CbHeaderLength),
                BitConverter.GetBytes((uint)ChecksumScheme),
                BitConverter.GetBytes((uint)ChecksumType),
                ChecksumValue.ToBytes()
            }.SelectMany(x => x).ToArray();
        }
    }
}
