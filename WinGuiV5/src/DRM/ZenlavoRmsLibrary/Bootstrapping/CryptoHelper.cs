/*
 * Builds five-byte usage labels: the 32-bit usage number in big-endian byte order, followed by one
 * constant byte. The Kc, Ke and Ki variants each fix a different constant.
 */
namespace WinGuiV5.DRM.ZenlavoRmsLibrary.Bootstrapping
{
    public static class CryptoHelper
    {
        public static byte[] getUsageKc(KeyUsage usage)
        {
            return getUsage((uint)usage, 0x99);
        }

        public static byte[] getUsageKe(KeyUsage usage)
        {
            return getUsage((uint)usage, 0xAA);
        }

        public static byte[] getUsageKi(KeyUsage usage)
        {
            return getUsage((uint)usage, 0x55);
        }

        /// <summary>
        /// For example, usage 2 with constant 0x55 gives {0x00, 0x00, 0x00, 0x02, 0x55}.
        /// </summary>
        public static byte[] getUsage(uint usage, byte constant)
        {
            return new[] {
                (byte)((usage >> 24) & 0xff),
                (byte)((usage >> 16) & 0xff),
                (byte)((usage >> 8) & 0xff),
                (byte)(usage & 0xff),
                constant
            };
        }
    }
}
