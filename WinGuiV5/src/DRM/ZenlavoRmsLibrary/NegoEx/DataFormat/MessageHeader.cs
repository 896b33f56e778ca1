/*
 * Reads and writes the fixed 40-byte header shared by every message. It holds an 8-byte signature
 * at 0, a 4-byte type at 8, the sequence number at 12, the header length at 16, the total message
 * length at 20 and a 16-byte conversation GUID at 24. BitConverter uses the machine's byte order,
 * which is little-endian on x86 and x64 Windows.
 */
using System;
using System.Linq;

namespace WinGuiV5.DRM.ZenlavoRmsLibrary.NegoEx.DataFormat
{
    public class MessageHeader
    {
        public ulong Signature { get; set; }
        public MessageType MessageType { get; set; }
        public uint SequenceNum { get; set; }
        public uint CbHeaderLength { get; set; }
        public uint CbMessageLength { get; set; }
        public Guid ConversationId { get; set; }

        public MessageHeader() { /* Used by dependents to generate bytes */ }

        public MessageHeader(byte[] data, int offset = 0)
        {                
            Signature = BitConverter.ToUInt64(data, offset);
            MessageType = (MessageType)BitConverter.ToUInt32(data, offset + 8);
            SequenceNum = BitConverter.ToUInt32(data, offset + 12);
            CbHeaderLength = BitConverter.ToUInt32(data, offset + 16);
            CbMessageLength = BitConverter.ToUInt32(data, offset + 20);
            ConversationId = new Guid(data.Skip(offset + 24).Take(16).ToArray());
        }

        /// <summary>
        /// Emits the fields in the same order and sizes the parsing constructor reads them, so a
        /// parsed header round-trips to the same 40 bytes.
        /// </summary>
        public byte[] ToBytes()
        {
            var g = new[] {
                BitConverter.GetBytes(Signature),
                BitConverter.GetBytes((uint)MessageType),
                BitConverter.GetBytes(SequenceNum),
                BitConverter.GetBytes(CbHeaderLength),
                BitConverter.GetBytes(CbMessageLength),
                ConversationId.ToByteArray()
            }.SelectMany(x => x).ToArray();
            return g;
        }
    }
}
