using System;
using System.Linq;
using System.Threading.Tasks;
using WinGuiV5.ShellCommunicator;

namespace WinGuiV5.NamedPipe
{
    public static class MessageStreamImplementation
    {
        /// <summary>
        /// A frame is a 4-byte length in BitConverter byte order followed by the payload. The
        /// length must arrive in a single ReadAsync, while the payload may arrive in several; a short
        /// read of the length, or the stream ending before the payload is complete, returns null.
        /// </summary>
        public static async Task<byte[]> ReadMessageAsync(this IMessageStream intfObj)
        {
            var lenBuf = new byte[4];
            if (await intfObj.Stream.ReadAsync(lenBuf, 0, lenBuf.Length) != lenBuf.Length)
            {
                return null;
            }

            var msgLen = BitConverter.ToInt32(lenBuf, 0);
            // The limit is 10 * 1024 * 1024 = 10,485,760 bytes, so a payload that size or larger
            // is refused.
            if (msgLen >= 10 * 1024 * 1024)
            {
                return null;
            }

            var msgBuf = new byte[msgLen];
            var readLen = 0;
            while (readLen < msgLen)
            {
                var chunkLen = await intfObj.Stream.ReadAsync(msgBuf, readLen, msgLen - readLen);
                if (chunkLen == 0)
                {
                    return null;
                }

                readLen += chunkLen;
            }

            return msgBuf;
        }

        /// <summary>
        /// Sends message to the client.
        /// </summary>
        /// <returns>False when the message wasn't delivered, true otherwise.</returns>
        public static async Task<bool> SendMessageAsync(this IMessageStream intfObj, string message, bool quiet = false)
        {
            var successful = false;
            try
            {
                // the message is preceded with the length
                var msgBytesStack = BitConverter.GetBytes(intfObj.DefaultEncoding.GetBytes(message).Length).ToList();
                // The prefix counts encoded bytes, not chars: "abc" is 3 bytes in UTF8 and 6 in
                // Unicode. Both ends must use the same DefaultEncoding.
                msgBytesStack.AddRange(intfObj.DefaultEncoding.GetBytes(message));

                var msgBytes = msgBytesStack.ToArray();
                await intfObj.Stream.WriteAsync(msgBytes, 0, msgBytes.Length);

                successful = true;
            }

            catch (Exception exc)
            {
                if (!quiet)
                {
                    await App.Current.Logger.LogErrorAsync("Failed to WriteAsync on pipe.", exc);
                }

                // A failure propagates as an exception after optional logging. MessageQueue relies
                // on that to choose between restarting the pipe and retrying.
                throw exc;
            }

            // The MessageSent notification gets at most 100 ms, so an idle-priority GUI handler
            // cannot stall the sender.
            await Task.WhenAny(ShellCommunicator.ShellCommunicator.InvokeMessageSentAsync(successful, message), Task.Delay(100));
            return successful;
        }
    }
}
