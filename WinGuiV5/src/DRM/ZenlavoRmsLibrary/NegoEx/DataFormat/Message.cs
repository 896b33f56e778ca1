/*
 * Base for parsed messages. It reads the 40-byte header and keeps a copy of the message bytes.
 * Subclasses use SetPayloads to lay out their variable data after their fixed part.
 */
using System.Linq;

namespace WinGuiV5.DRM.ZenlavoRmsLibrary.NegoEx.DataFormat
{
    public abstract class Message : IMessage
    {
        public MessageHeader Header { get; private set; }
        public byte[] OriginalData { get; private set; }

        public Message(byte[] data, int offset)
        {
            Header = new MessageHeader(data, offset);
            // Take stops at the end of data, so a short buffer gives a shorter copy instead of an
            // error.
            OriginalData = data.Skip(offset).Take((int)Header.CbMessageLength).ToArray();
        }

        public abstract byte[] ToBytes();

        /// <summary>
        /// Payloads are placed in argument order: with headerLen 96 and a 32-byte first payload,
        /// the second starts at 128. Call this before serializing, since it updates offsets and
        /// header lengths.
        /// </summary>
        protected NegoExPayload SetPayloads(int headerLen, params IGeneratesPayload[] payloads)
        {
            // Generate payload data and set lengths accordingly
            var g = new NegoExPayload(headerLen);
            foreach (var x in payloads)
                x.GeneratePayload(g);

            Header.CbHeaderLength = (uint)headerLen;
            Header.CbMessageLength = (uint)(headerLen + g.Payload.Length);

            return g;
        }
    }
}
