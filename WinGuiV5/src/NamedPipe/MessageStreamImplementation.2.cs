/*
 * Extension methods that give any IMessageStream a length-prefixed framing. Each message is a
 * four-byte length produced by BitConverter, followed by that many bytes of encoded text.
 * SendMessageAsync writes this shape, and ReadMessageAsync reads it back as raw bytes, which the
 * caller decodes.
 */
using System;
using System.IO.Pipes;
using System.Text;
using System.Threading.Tasks;

namespace WinGuiV5.NamedPipe
{
    public static class MessageStreamImplementation
    {
        /// <summary>
        /// Returns null instead of throwing when the header is short, when the length is 10,485,760
        /// bytes (10 MiB) or more, or when the body is cut short.
        /// </summary>
        public async static Task<byte[]> ReadMessageAsync(this IMessageStream intfObj)
        {
            byte[] lenBuf = new byte[sizeof(int)];
            // The four header bytes must arrive in this single read.
            int len = await intfObj.Stream.ReadAsync(lenBuf, 0, lenBuf.Length);
            if (len != lenBuf.Length) { return null; }
            // BitConverter uses the machine's byte order, little-endian on Windows, so both ends
            // must share it.
            int msgLen = BitConverter.ToInt32(lenBuf, 0);
            if (msgLen >= 10_485_760) { return null; }
            byte[] msgBuf = new byte[msgLen];
            // The body is read over as many reads as needed; a stream that ends before the whole
            // body arrives is treated as a failed message.
            int len2 = 0;
            while (len2 < msgLen)
            {
                int n = await intfObj.Stream.ReadAsync(msgBuf, len2, msgLen - len2);
                if (n == 0) { break; }
                len2 += n;
            }
            if (len2 != msgLen) { return null; }
            return msgBuf;
        }
        /// <summary>
        /// Example: "héllo" is 6 bytes in UTF-8, so the header sent is 06 00 00 00. A failure
        /// writing the length is logged and not rethrown, so the body is still attempted; a failure
        /// writing the body is logged and rethrown.
        /// </summary>
        public async static Task SendMessageAsync(this IMessageStream intfObj, string message)
        {
            byte[] len = BitConverter.GetBytes(intfObj.DefaultEncoding.GetBytes(message).Length);
            try
            {
                // The length write is waited on before the body is written, so within one call the
                // two writes go out in order.
                intfObj.Stream.WriteAsync(len, 0, len.Length).Wait();
            }
            catch (Exception ex)
            {
                App.Current.Logger.LogError("Failed to WriteAsync on pipe 1.", ex);
            }
            try
            {
                byte[] msg = intfObj.DefaultEncoding.GetBytes(message);
                await intfObj.Stream.WriteAsync(msg, 0, msg.Length);
            }
            catch (Exception ex)
            {
                App.Current.Logger.LogError("Failed to WriteAsync on pipe 2.", ex);
                throw;
            }
        }
    }
}
