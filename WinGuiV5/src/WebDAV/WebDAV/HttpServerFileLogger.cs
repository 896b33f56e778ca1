using System.IO;
using System.Text;

namespace WinGuiV5.WebDAV.WebDAV
{
    /// <summary>
    /// An HttpServerLogger that appends its lines to a file. Connections log from their own
    /// threads, so writes are serialized.
    /// </summary>
    public class HttpServerFileLogger : HttpServerLogger
    {
        private readonly object _writeLock = new object();
        private StreamWriter _writer;

        public HttpServerFileLogger(string filePath)
        {
            _writer = new StreamWriter(new FileStream(filePath, FileMode.Append, FileAccess.Write, FileShare.ReadWrite), Encoding.UTF8) { AutoFlush = true };
        }

        protected override void WriteLine(string line)
        {
            lock (_writeLock)
            {
                _writer?.WriteLine(line);
            }
        }

        public override void Dispose()
        {
            lock (_writeLock)
            {
                _writer?.Dispose();
                _writer = null;
            }
        }
    }
}
