/*
 * Parses and rebuilds a message that carries an auth-scheme GUID and one byte vector after the
 * 40-byte header. The GUID sits at 40, the vector header at 56, and the payload starts at 64.
 */
using System.Linq;

namespace WinGuiV5.DRM.ZenlavoRmsLibrary.NegoEx.DataFormat
{
    public class ExchangeMessage : Message, IContainsAuthScheme
    {
        public AuthScheme AuthScheme { get; set; }
        public ByteVector Exchange { get; set; }

        public ExchangeMessage(byte[] data, int offset = 0)
            : base(data, offset)
        {
            AuthScheme = new AuthScheme(data, offset + 40);
            Exchange = new ByteVector(data, offset + 56, offset);
        }
        
        /// <summary>
        /// The payload is generated before anything is serialized, so the vector's offset and count
        /// and the header lengths are current. This repeats Message.SetPayloads inline.
        /// </summary>
        public override byte[] ToBytes()
        {
            int headerLength = 64;
            var g = new NegoExPayload(headerLength);
            Exchange.GeneratePayload(g);

            Header.CbHeaderLength = (uint)headerLength;
            Header.CbMessageLength = (uint)(headerLength + g.Payload.Length);
            
            return new[] {
                Header.ToBytes(),
                AuthScheme.ToBytes(),
                Exchange.ToBytes(),
                g.Payload
            }.SelectMany(x => x).ToArray();
        }
    }
}
