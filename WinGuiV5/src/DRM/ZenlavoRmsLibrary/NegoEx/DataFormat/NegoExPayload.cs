/*
 * Accumulates the variable-length data that follows a message's fixed part.
 */
using System.Linq;

namespace WinGuiV5.DRM.ZenlavoRmsLibrary.NegoEx.DataFormat
{
    public class NegoExPayload
    {
        public int StartOffset { get; set; }
        public byte[] Payload { get; set; }

        public NegoExPayload(int startOffset)
        {
            StartOffset = startOffset;
            Payload = new byte[0];
        }

        /// <summary>
        /// Returns the data's offset from the message start: with StartOffset 64, adding 10 bytes
        /// returns 64, then adding 5 more returns 74. Empty data is not stored and returns 0.
        /// </summary>
        public int AddData(byte[] data)
        {
            if (data.Length == 0)
                return 0;

            var oldLength = Payload.Length;
            Payload = Payload.Concat(data).ToArray();
            return StartOffset + oldLength;
        }
    }
}
