/*
 * Serves a single TCP connection on its own thread. Run loops: it reads a request, asks the owning
 * HttpServer whether to accept it, gets a response from the server's Handler and writes it back,
 * so several requests can share the connection. Requests are parsed straight from the network
 * stream by ReadLine, ReadExactly and ReadChunked. Any exception ends the connection: I/O failures
 * are dropped quietly and the others are logged through the server's Logger.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using WinGuiV5.WebDAV.HttpServer;

namespace WinGuiV5.WebDAV.WebDAV
{
    /// <summary>
    /// Serves one accepted connection: reads HTTP/1.1 requests (Content-Length or chunked bodies),
    /// passes each to the server's handler and writes the answer, until the client closes or asks
    /// to close.
    /// </summary>
    public class HttpClientHandler
    {
        private readonly TcpClient _client;
        private readonly HttpServer _server;

        public HttpClientHandler(TcpClient client, HttpServer server)
        {
            _client = client;
            _server = server;
            // Taken once here, so log lines written after the socket is disposed can still name
            // the peer.
            RemoteEndPoint = client.Client.RemoteEndPoint as IPEndPoint;
        }

        public IPEndPoint RemoteEndPoint { get; }

        public void Run()
        {
            try
            {
                using (_client)
                using (var stream = _client.GetStream())
                {
                    while (true)
                    {
                        // Null means the stream ended, or that a blank line came where a request
                        // line belongs; either way the connection closes without a response.
                        var request = ReadRequest(stream);
                        if (request == null)
                        {
                            return;
                        }

                        _server.Logger?.ClientLog(this, request.Method + " " + request.Url);
                        // A request refused by the host check gets 400 and a handler that returns
                        // null gets 500, so every parsed request is answered.
                        var response = _server.Accepts(request)
                            ? _server.Handler.ProcessRequest(request) ?? new HttpResponse { StatusCode = 500 }
                            : new HttpResponse { StatusCode = 400 };
                        // The connection closes only when the Connection header's whole value is
                        // "close", compared without case; otherwise the loop waits for the next
                        // request.
                        var close = request.Headers.TryGetValue(HttpConsts.Connection, out var connection)
                                    && string.Equals(connection, HttpConsts.Close, StringComparison.OrdinalIgnoreCase);
                        WriteResponse(stream, response, close);
                        if (close)
                        {
                            return;
                        }
                    }
                }
            }
            catch (Exception e) when (e is IOException || e is SocketException || e is ObjectDisposedException)
            {
                // The client went away.
            }
            catch (Exception e)
            {
                _server.Logger?.LogException("HTTP request failed", e, this);
            }
        }

        private static HttpRequest ReadRequest(Stream stream)
        {
            var requestLine = ReadLine(stream);
            if (string.IsNullOrEmpty(requestLine))
            {
                return null;
            }

            // Splits on single spaces into method, target and version; fewer than three parts
            // throws, and the general catch in Run logs that and drops the connection.
            var parts = requestLine.Split(' ');
            if (parts.Length < 3)
            {
                throw new InvalidDataException("Bad request line: " + requestLine);
            }

            var headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            string line;
            // A repeated header name keeps only its last value; a line without a colon, or one
            // starting with a colon, is skipped.
            while (!string.IsNullOrEmpty(line = ReadLine(stream)))
            {
                var colon = line.IndexOf(':');
                if (colon > 0)
                {
                    headers[line.Substring(0, colon).Trim()] = line.Substring(colon + 1).Trim();
                }
            }

            byte[] body;
            // Chunked encoding wins when both headers are sent; a missing, unparsable or
            // non-positive Content-Length gives an empty body.
            if (headers.TryGetValue(HttpConsts.TransferEncoding, out var encoding) && encoding.IndexOf(HttpConsts.Chunked, StringComparison.OrdinalIgnoreCase) >= 0)
            {
                body = ReadChunked(stream);
            }
            else if (headers.TryGetValue(HttpConsts.ContentLength, out var lengthText) && long.TryParse(lengthText, out var length) && length > 0)
            {
                body = ReadExactly(stream, length);
            }
            else
            {
                body = new byte[0];
            }

            return new HttpRequest(parts[0], parts[1], parts[2], headers, body);
        }

        private static byte[] ReadChunked(Stream stream)
        {
            using (var body = new MemoryStream())
            {
                while (true)
                {
                    var sizeLine = ReadLine(stream) ?? throw new EndOfStreamException();
                    // Chunk extensions after ';' are dropped and the size is hex, so "1a;x=y"
                    // means 26 bytes; bad hex throws FormatException, which ends the connection.
                    var size = long.Parse(sizeLine.Split(';')[0].Trim(), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
                    if (size == 0)
                    {
                        // Trailer lines up to the empty line.
                        while (!string.IsNullOrEmpty(ReadLine(stream)))
                        {
                        }

                        return body.ToArray();
                    }

                    var chunk = ReadExactly(stream, size);
                    body.Write(chunk, 0, chunk.Length);
                    // Consumes the CRLF that follows each chunk's data.
                    ReadLine(stream);
                }
            }
        }

        private static byte[] ReadExactly(Stream stream, long length)
        {
            var buffer = new byte[length];
            var read = 0;
            while (read < length)
            {
                // Stream.Read may return fewer bytes than asked, so the loop goes on until the
                // count is met, asking for at most 64 KiB per call. If the stream ends first,
                // EndOfStreamException is thrown, and Run treats it as a client that went away.
                var n = stream.Read(buffer, read, (int)Math.Min(length - read, 64 * 1024));
                if (n == 0)
                {
                    throw new EndOfStreamException();
                }

                read += n;
            }

            return buffer;
        }

        /// <summary>
        /// One CRLF-terminated header line (ASCII); null at the end of the stream.
        /// </summary>
        private static string ReadLine(Stream stream)
        {
            // The stream is read one byte at a time so that nothing past the line is consumed; the
            // body that follows stays on the stream for ReadExactly or ReadChunked. Each byte
            // becomes the char with the same code.
            var line = new StringBuilder();
            int b;
            while ((b = stream.ReadByte()) != -1)
            {
                if (b == '\n')
                {
                    return line.ToString().TrimEnd('\r');
                }

                line.Append((char)b);
            }

            // At the end of the stream a partial line is returned as is, without CR trimming; null
            // comes back only when no byte was read.
            return line.Length == 0 ? null : line.ToString();
        }

        private static void WriteResponse(Stream stream, HttpResponse response, bool close)
        {
            var body = response.PostData ?? new byte[0];
            var head = new StringBuilder();
            head.Append("HTTP/1.1 ").Append(response.StatusCode).Append(' ').Append(ReasonPhrase(response.StatusCode)).Append("\r\n");
            foreach (var header in response.Headers)
            {
                // Any Content-Length the handler set is left out here and written once below.
                if (!string.Equals(header.Key, HttpConsts.ContentLength, StringComparison.OrdinalIgnoreCase))
                {
                    head.Append(header.Key).Append(": ").Append(header.Value).Append("\r\n");
                }
            }

            head.Append(HttpConsts.Date).Append(": ").Append(DateTime.UtcNow.ToString("r", CultureInfo.InvariantCulture)).Append("\r\n");
            // A HEAD answer has no body but tells the length a GET would send.
            var length = response.PostData == null && response.Headers.TryGetValue(HttpConsts.ContentLength, out var declared) ? declared : body.Length.ToString(CultureInfo.InvariantCulture);
            // Example: PostData null with a handler header of "1234" sends "Content-Length: 1234"
            // and no body bytes, while 10 bytes of PostData send 10 whatever the handler set.
            head.Append(HttpConsts.ContentLength).Append(": ").Append(length).Append("\r\n");
            if (close)
            {
                head.Append(HttpConsts.Connection).Append(": ").Append(HttpConsts.Close).Append("\r\n");
            }

            head.Append("\r\n");
            var headBytes = Encoding.ASCII.GetBytes(head.ToString());
            stream.Write(headBytes, 0, headBytes.Length);
            stream.Write(body, 0, body.Length);
            stream.Flush();
        }

        private static string ReasonPhrase(int statusCode)
        {
            // Uses the HttpStatusCode enum name, so 404 gives "NotFound"; a code with no enum name
            // formats as its digits, which is detected and replaced by "Status".
            var name = ((HttpStatusCode)statusCode).ToString();
            return name == statusCode.ToString(CultureInfo.InvariantCulture) ? "Status" : name;
        }
    }
}
