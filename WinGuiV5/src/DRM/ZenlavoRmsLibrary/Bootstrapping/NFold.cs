/*
 * Computes an n-fold of the input. The input bit string is copied enough times to fill the least
 * common multiple of n and the input length, each copy rotated right by a further 13 bits. That
 * string is cut into n-bit blocks, which are summed with ones'-complement (end-around carry)
 * addition. Bits are numbered big-endian, bit 0 being the top bit of byte 0, and n must be a
 * multiple of 8.
 */
namespace WinGuiV5.DRM.ZenlavoRmsLibrary.Bootstrapping
{
    public static class NFold
    {
        public static byte[] nFold(int n, byte[] data)
        {
            // We are folding to n bits, so to fold to the first byte only we need all data
            var len = data.Length * 8;

            // For n = 64 and 5 bytes of data: len is 40 and the LCM is 320, so 8 rotated copies
            // fill 40 bytes and 5 blocks of 8 bytes are summed. Empty data makes getLcm divide by
            // zero.
            var lcmVal = getLcm(n, len);
            var replicationAmt = (lcmVal / len);

            var replicated = new byte[lcmVal / 8];

            for (int i = 0; i < replicationAmt; i++)
            {
                // Copy i is rotated by 13*i bits in total, so copy 0 is the input unchanged.
                var step = 13 * i;
                var stepArr = rotateRight(data, data.Length * 8, step);
                
                // Copy to output
                for (int k = 0; k < stepArr.Length; k++)
                {
                    replicated[k + (i * stepArr.Length)] = stepArr[k];
                }
            }

            // Now fold
            var buffer = new byte[n / 8];
            var result = new byte[n / 8];

            for (int i = 0; i < (lcmVal / n); i++)
            {
                for (int k = 0; k < n / 8; k++)
                {
                    buffer[k] = replicated[k + (i * n / 8)];
                }

                // Each n-bit block is added into the running result with end-around carry.
                result = sumArrs(result, buffer, result.Length * 8);
            }

            return result;
        }
        /// <summary>
        /// Computes the LCM as n1*n2 divided by the GCD, which is found by repeated remainders.
        /// With 64 and 40 the remainders run 24, 16, 8, 0, and the result is 2560 / 8 = 320.
        /// </summary>
        static int getLcm(int n1, int n2)
        {
            var startVal = n1 * n2;

            //  Euclidean algorithm
            while (true)
            {
                // Keep n1 the larger value
                if (n1 < n2)
                {
                    var temp = n1;
                    n1 = n2;
                    n2 = temp;
                }

                n1 = n1 % n2;

                if (n1 == 0)
                    break;
            }

            return startVal / n2;
        }

        static byte[] rotateRight(byte[] input, int len, int step)
        {
            // Bit i moves to position (i + step) mod len, so bits pushed past the end wrap back to
            // the front.
            var result = new byte[((len - 1) / 8) + 1];

            for (int i = 0; i < len; i++)
            {
                // Get bit
                var b = getBit(input, i);
                
                // Set bit at new position
                setBit(result, (i + step) % len, b);
            }

            return result;
        }

        static byte[] sumArrs(byte[] n1, byte[] n2, int len)
        {
            var result = new byte[((len - 1) / 8) + 1];
            var carry = 0;

            for (int i = len - 1; i > -1; i--)
            {
                var b1 = getBit(n1, i);
                var b2 = getBit(n2, i);
                var summed = b1 + b2 + carry;

                if (summed == 0 || summed == 1)
                {
                    setBit(result, i, summed);
                    carry = 0;
                }
                else if (summed == 2)
                {
                    carry = 1;
                }
                else if (summed == 3)
                {
                    setBit(result, i, 1);
                    carry = 1;
                }
            }

            // A carry out of the top bit is added back at the lowest bit, which is
            // ones'-complement addition. This second sum cannot carry again, because the first sum
            // minus 2^len is at most 2^len - 2.
            if (carry == 1)
            {
                var bufArr = new byte[n1.Length];
                bufArr[bufArr.Length - 1] = 1;

                result = sumArrs(result, bufArr, n1.Length * 8);
            }

            return result;
        }

        static int getBit(byte[] data, int pos)
        {
            // First find the position of the bit in the array (element) as well as the index in this element
            var element = pos / 8;
            var posInByte = pos % 8;

            return (data[element] >> (8 - (posInByte + 1))) & 1;
        }

        static void setBit(byte[] data, int pos, int val)
        {
            var element = pos / 8;
            var posInByte = pos % 8;

            var b = data[element];
            // The mask clears the target bit before the new value is OR-ed in: it is 0x7F for
            // posInByte 0, 0xBF for 1, and so on.
            b = (byte)((0xFF7F >> posInByte) & b & 0xFF);

            var buf = (byte)((val << (8 - (posInByte + 1))) | b);

            data[element] = buf;
        }
    }
}
