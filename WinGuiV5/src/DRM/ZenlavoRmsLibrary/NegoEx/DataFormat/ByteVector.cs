/*
 * Holds a byte array referenced by an 8-byte offset-and-count header, with the offset counted from
 * the start of the message.
 */
using System;
using System.Linq;


namespace WinGuiV5.DRM.ZenlavoRmsLibrary.NegoEx.DataFormat
{
    public class ByteVector : Vector, IGeneratesPayload
    {
        public byte[] Value { get; set; }

        public ByteVector() { }

        public ByteVector(byte[] data, int offset, int msgOffset)
            : base(data, offset, false)
        {
            long start = (long)msgOffset + ArrayOffset;
            if (start < 0 || start + Count > data.Length)
                throw new ArgumentOutOfRangeException(nameof(data), "Byte vector exceeds message data.");

            Value = data.Skip((int)start).Take((int)Count).ToArray();
        }

        /// <summary>
        /// Count and ArrayOffset must be refreshed here before ToBytes is called. An empty Value
        /// gets offset 0, because AddData returns 0 for no data.
        /// </summary>
        public void GeneratePayload(NegoExPayload payload)
        {
            Count = (uint)Value.Length;
            ArrayOffset = (uint)payload.AddData(Value);
        }
    }
}
