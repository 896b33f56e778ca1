/*
 * Parses and rebuilds a message holding an auth-scheme GUID at 40, a checksum header at 56 and 4
 * bytes after it, for an 80-byte fixed part.
 */
using System.Linq;

namespace WinGuiV5.DRM.ZenlavoRmsLibrary.NegoEx.DataFormat
{
    public class VerifyMessage : Message, IContainsDummy, IContainsAuthScheme
    {        
        public AuthScheme AuthScheme { get; set; }
        public Checksum Checksum { get; set; }
        public byte[] Dummy { get; set; }

        public VerifyMessage(byte[] data, int offset = 0)
            : base(data, offset)
        {
            AuthScheme = new AuthScheme(data, offset + 40);
            Checksum = new Checksum(data, offset + 56, offset);
            // The 4 bytes are found after the parsed checksum header length, so a header length of
            // 20 puts them at offset 76.
            Dummy = data.Skip(offset + 56 + (int)Checksum.CbHeaderLength).Take(4).ToArray();
        }

        public override byte[] ToBytes()
        {
            var g = SetPayloads(80, Checksum);
            return new[] {
                Header.ToBytes(),
                AuthScheme.ToBytes(),
                Checksum.ToBytes(),
                Dummy,
                g.Payload
            }.SelectMany(x => x).ToArray();
        }
    }
}
