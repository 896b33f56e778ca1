/*
 * Parses and rebuilds a negotiation message with a 96-byte fixed part. After the header come 32
 * random bytes at 40 and a 64-bit protocol version at 72. The 6-byte auth-scheme and extension
 * vector headers follow at 80 and 86, then 4 bytes at 92.
 */
using System;
using System.Linq;

namespace WinGuiV5.DRM.ZenlavoRmsLibrary.NegoEx.DataFormat
{
    public class NegoMessage : Message, IContainsDummy
    {
        public byte[] Random { get; set; }
        public ulong ProtocolVersion { get; set; }
        public AuthSchemeVector AuthSchemes { get; set; }
        public ExtensionVector Extensions { get; set; }
        public byte[] Dummy { get; set; }

        public NegoMessage(byte[] data, int offset = 0)
            : base(data, offset)
        {
            Random = data.Skip(offset + 40).Take(32).ToArray();
            ProtocolVersion = BitConverter.ToUInt64(data, offset + 72);
            AuthSchemes = new AuthSchemeVector(data, offset + 80, offset);
            Extensions = new ExtensionVector(data, offset + 86, offset);
            Dummy = data.Skip(offset + 92).Take(4).ToArray();
        }

        public override byte[] ToBytes()
        {
            // Auth-scheme data goes into the payload before extension data. Random must stay 32
            // bytes and Dummy 4 bytes for the fixed part to match the 96 passed here.
            var g = SetPayloads(96, AuthSchemes, Extensions);
            return new[] {
                Header.ToBytes(),
                Random,
                BitConverter.GetBytes(ProtocolVersion),
                AuthSchemes.ToBytes(),
                Extensions.ToBytes(),
                Dummy,
                g.Payload
            }.SelectMany(x => x).ToArray();
        }
    }
}
