/*
 * Each request follows the same path through the handler. ProcessRequest turns the URL into a
 * store path and the client's own URL into a lock path. It refuses writes on locked paths, hands
 * the method to one helper, and maps any store exception to a status code. The helpers call the
 * store, then build the HttpResponse: headers for GET, HEAD and PUT, multistatus XML for PROPFIND
 * and PROPPATCH, and lockdiscovery XML for LOCK. The only state shared between requests is _locks,
 * keyed by path case-insensitively. LOCK adds or refreshes entries, while UNLOCK, DELETE and MOVE
 * remove them.
 */
using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml.Linq;
using WinGuiV5.WebDAV.HttpServer;
using Severity = Zenlavo.AsyncApi.Messages.Log.Types.Severity;

namespace WinGuiV5.WebDAV.WebDAV
{
    /// <summary>
    /// Answers the WebDAV methods (class 1 and 2, as the Windows WebClient and Office use them) from
    /// an IWebDavFileSystem: OPTIONS, PROPFIND, PROPPATCH, GET, HEAD, PUT, MKCOL, DELETE, MOVE,
    /// COPY, LOCK, UNLOCK. The request path, unescaped, is the store's virtual path. Store errors
    /// become status codes: not found 404, refused or unsupported 403, other I/O 409, anything else
    /// 500 (logged). The store keeps no locks (IWebDavFileSystem has only Unlock): the handler holds
    /// the WebDAV locks and refuses writes to a path locked under another token (423); locks are
    /// looked up on the path the client sent, before a filter's rewrite (HttpRequest.Original).
    /// </summary>
    public class WebDavRequestHandler : IHttpRequestHandler
    {
        /// <summary>
        /// Dav names the standard WebDAV elements; Ms names the Win32 properties that PROPPATCH
        /// reads.
        /// </summary>
        private static readonly XNamespace Dav = "DAV:";
        private static readonly XNamespace Ms = "urn:schemas-microsoft-com:";
        /// <summary>
        /// Sent as the Allow header both by OPTIONS and by the 405 for an unknown method.
        /// </summary>
        private const string AllowedMethods = "OPTIONS, PROPFIND, PROPPATCH, GET, HEAD, PUT, MKCOL, DELETE, MOVE, COPY, LOCK, UNLOCK";

        private readonly IWebDavFileSystem _store;

        /// <summary>
        /// Virtual path -> (lock token, expiry in UTC).
        /// </summary>
        private readonly ConcurrentDictionary<string, Tuple<string, DateTime>> _locks = new ConcurrentDictionary<string, Tuple<string, DateTime>>(StringComparer.OrdinalIgnoreCase);

        public WebDavRequestHandler(IWebDavFileSystem store)
        {
            _store = store;
        }

        /// <summary>
        /// Receives the handler's log lines: message, severity and the exception if any.
        /// </summary>
        public Action<string, Severity, Exception> Log { get; set; }

        /// <summary>
        /// The path and lockPath differ only when a filter rewrote the URL and set Original. LOCK
        /// and UNLOCK are not rewritten by WebDavUserAgentFilter, so a client's LOCK and its later
        /// rewritten PUT key the same entry.
        /// </summary>
        public HttpResponse ProcessRequest(HttpRequest request)
        {
            var path = VirtualPath(request.Url);
            var sent = request.Original ?? request;
            var lockPath = VirtualPath(sent.Url);
            try
            {
                var method = request.Method.ToUpperInvariant();
                // && binds tighter than ||, which makes two tests. PUT, DELETE, MOVE and PROPPATCH
                // check their source path, and MOVE and COPY check their Destination. The
                // Destination is read from the sent headers, so it is still unrewritten, like
                // lockPath. COPY's source is only read, so a lock on it does not block the copy.
                if ((method == "PUT" || method == "DELETE" || method == "MOVE" || method == "PROPPATCH") && IsLockedByOther(request, lockPath)
                    || (method == "MOVE" || method == "COPY") && sent.Headers.TryGetValue("Destination", out var lockedDestination) && IsLockedByOther(request, VirtualPath(lockedDestination)))
                {
                    return new HttpResponse { StatusCode = 423 };
                }

                switch (method)
                {
                    case "OPTIONS":
                        return Options();
                    case "PROPFIND":
                        return PropFind(request, path);
                    case "PROPPATCH":
                        return PropPatch(request, path);
                    case "GET":
                        return Get(request, path, true);
                    case "HEAD":
                        return Get(request, path, false);
                    case "PUT":
                        return Put(request, path);
                    case "MKCOL":
                        // MKCOL answers 201 whenever the store does not throw; an existing folder
                        // is left to the store to refuse.
                        _store.CreateDirectory(path);
                        return new HttpResponse { StatusCode = 201 };
                    case "DELETE":
                        _store.Delete(path);
                        // The lock is dropped only after the store's Delete returned; if Delete
                        // throws, control jumps to a catch and the lock stays.
                        _locks.TryRemove(lockPath, out _);
                        return new HttpResponse { StatusCode = 204 };
                    case "MOVE":
                        return CopyMove(request, path, true, lockPath);
                    case "COPY":
                        return CopyMove(request, path, false, lockPath);
                    case "LOCK":
                        return Lock(request, path);
                    case "UNLOCK":
                        // UNLOCK needs a held lock whose token the Lock-Token header contains, or
                        // it gets 409. Expiry is not checked here, so an expired lock can still be
                        // released with its token.
                        if (!_locks.TryGetValue(path, out var held) || !Names(request, "Lock-Token", held.Item1))
                        {
                            return new HttpResponse { StatusCode = 409 };
                        }

                        _locks.TryRemove(path, out _);
                        // The handler's entry is removed first, then the store is told.
                        _store.Unlock(path);
                        return new HttpResponse { StatusCode = 204 };
                    default:
                        var notAllowed = new HttpResponse { StatusCode = 405 };
                        notAllowed.Headers["Allow"] = AllowedMethods;
                        return notAllowed;
                }
            }
            catch (Exception e) when (e is FileNotFoundException || e is DirectoryNotFoundException)
            {
                // A missing item is logged at Debug with no exception attached.
                Log?.Invoke($"{request.Method} {path}: not found", Severity.Debug, null);
                return new HttpResponse { StatusCode = 404 };
            }
            catch (Exception e) when (e is UnauthorizedAccessException || e is NotSupportedException)
            {
                Log?.Invoke($"{request.Method} {path}: refused", Severity.Warning, e);
                return new HttpResponse { StatusCode = 403 };
            }
            catch (IOException e)
            {
                // FileNotFoundException and DirectoryNotFoundException derive from IOException, so
                // they must be caught above this clause to give 404. Any other I/O error gives
                // 409.
                Log?.Invoke($"{request.Method} {path}: failed", Severity.Warning, e);
                return new HttpResponse { StatusCode = 409 };
            }
            catch (Exception e)
            {
                // Anything not mapped above (XML parse errors, null references) becomes a 500,
                // logged at Error.
                Log?.Invoke($"{request.Method} {path}: error", Severity.Error, e);
                return new HttpResponse { StatusCode = 500 };
            }
        }

        /// <summary>
        /// The unescaped path of a request target ("/a%20b?x" gives "/a b"), or of an absolute URI;
        /// names are decoded as the Windows WebDAV client encodes them (WebDavEncodingHelper).
        /// </summary>
        private static string VirtualPath(string url)
        {
            if (Uri.TryCreate(url, UriKind.Absolute, out var uri) && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps))
            {
                url = uri.AbsolutePath;
            }

            var query = url.IndexOf('?');
            // The query is cut off before decoding, so an escaped '?' inside a name is not
            // mistaken for the start of a query.
            return WebDavEncodingHelper.UrlDecode(query < 0 ? url : url.Substring(0, query));
        }

        private static string Href(string virtualPath)
        {
            // Each segment is encoded on its own, so the separators stay literal; the empty first
            // segment keeps the leading slash.
            return string.Join("/", virtualPath.Split('/').Select(WebDavEncodingHelper.UrlEncode));
        }

        private static HttpResponse Xml(int statusCode, XElement root)
        {
            // XElement.ToString writes no declaration, so the one from the XDocument is put in
            // front of the unformatted element text.
            var response = new HttpResponse
            {
                StatusCode = statusCode,
                PostData = Encoding.UTF8.GetBytes(new XDocument(new XDeclaration("1.0", "utf-8", null), root).Declaration + root.ToString(SaveOptions.DisableFormatting))
            };
            response.Headers["Content-Type"] = "text/xml; charset=\"utf-8\"";
            return response;
        }

        private static HttpResponse Options()
        {
            var response = new HttpResponse();
            // "2" announces locking support, which LOCK and UNLOCK below provide.
            response.Headers["DAV"] = "1, 2";
            response.Headers["Allow"] = AllowedMethods;
            response.Headers["MS-Author-Via"] = "DAV";
            return response;
        }

        private HttpResponse PropFind(HttpRequest request, string path)
        {
            // Only a Depth of exactly "0" gives 0. A missing header, "1" or "infinity" give 1, so
            // a listing never goes below the direct children.
            var depth = request.Headers.TryGetValue("Depth", out var depthHeader) && depthHeader.Trim() == "0" ? 0 : 1;
            var items = _store.GetItemProperties(path, depth);
            // items[0] is the requested item itself, and the rest are its children, named under
            // basePath. Trimming avoids a double slash: path "/T/" gives basePath "/T", and child
            // "a" gives "/T/a". For the root "/", basePath is "", so a child gets "/a".
            var basePath = path.TrimEnd('/');

            var multistatus = new XElement(Dav + "multistatus", new XAttribute(XNamespace.Xmlns + "D", Dav.NamespaceName));
            for (int i = 0; i < items.Length; i++)
            {
                var item = items[i];
                var itemPath = i == 0 ? path : basePath + "/" + item.Name;
                // Folders get a trailing slash, e.g. "/T/sub/", so clients treat the href as a
                // collection.
                if (item.IsDirectory && !itemPath.EndsWith("/", StringComparison.Ordinal))
                {
                    itemPath += "/";
                }

                // creationdate is written in ISO 8601 form and getlastmodified in RFC 1123 form
                // ("r"). Both are converted to UTC first.
                var prop = new XElement(Dav + "prop",
                    new XElement(Dav + "displayname", item.Name ?? string.Empty),
                    new XElement(Dav + "resourcetype", item.IsDirectory ? new XElement(Dav + "collection") : null),
                    new XElement(Dav + "creationdate", item.CreationDate.ToUniversalTime().ToString("yyyy-MM-dd'T'HH:mm:ss'Z'", CultureInfo.InvariantCulture)),
                    new XElement(Dav + "getlastmodified", item.LastModified.ToUniversalTime().ToString("r", CultureInfo.InvariantCulture)));
                // Length, type and the quoted etag are added only for files; folders carry just
                // the common properties.
                if (!item.IsDirectory)
                {
                    prop.Add(new XElement(Dav + "getcontentlength", item.ContentLength.ToString(CultureInfo.InvariantCulture)));
                    prop.Add(new XElement(Dav + "getcontenttype", "application/octet-stream"));
                    if (item.ETag != null)
                    {
                        prop.Add(new XElement(Dav + "getetag", "\"" + item.ETag + "\""));
                    }
                }

                multistatus.Add(new XElement(Dav + "response",
                    new XElement(Dav + "href", Href(itemPath)),
                    new XElement(Dav + "propstat", prop, new XElement(Dav + "status", "HTTP/1.1 200 OK"))));
            }

            return Xml(207, multistatus);
        }

        /// <summary>
        /// Hands the Windows times/attributes (Win32LastModifiedTime, Win32FileAttributes) to the
        /// store and reports every asked property as set.
        /// </summary>
        private HttpResponse PropPatch(HttpRequest request, string path)
        {
            var data = request.GetData();
            // An empty body yields no properties. The store is then still called, with both values
            // null.
            var document = data.Length == 0 ? null : XDocument.Parse(Encoding.UTF8.GetString(data));
            // This gathers the children of every D:prop in the body, whether under set or remove.
            var props = document?.Descendants(Dav + "prop").SelectMany(x => x.Elements()).ToList() ?? new System.Collections.Generic.List<XElement>();

            DateTime? modificationTime = null;
            FileAttributes? fileAttributes = null;
            var modified = props.FirstOrDefault(x => x.Name == Ms + "Win32LastModifiedTime");
            // An unparsable time is ignored instead of failing the request.
            if (modified != null && DateTime.TryParse(modified.Value, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal, out var time))
            {
                modificationTime = time;
            }

            var attributes = props.FirstOrDefault(x => x.Name == Ms + "Win32FileAttributes");
            // The attributes come as hex: "00000020" parses to 0x20, which is
            // FileAttributes.Archive.
            if (attributes != null && int.TryParse(attributes.Value, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out var attributeBits))
            {
                fileAttributes = (FileAttributes)attributeBits;
            }

            _store.SetFileProperties(path, modificationTime, fileAttributes);

            // Each asked property is echoed as an empty element under one 200 propstat. Nothing
            // the store did is checked beyond its not throwing.
            var prop = new XElement(Dav + "prop", props.Select(x => new XElement(x.Name)));
            return Xml(207, new XElement(Dav + "multistatus", new XAttribute(XNamespace.Xmlns + "D", Dav.NamespaceName),
                new XElement(Dav + "response",
                    new XElement(Dav + "href", Href(path)),
                    new XElement(Dav + "propstat", prop, new XElement(Dav + "status", "HTTP/1.1 200 OK")))));
        }

        private HttpResponse Get(HttpRequest request, string path, bool withContent)
        {
            // The first item is the path's own entry. If the store returns none, the answer is
            // 404; if it throws not-found, the catch gives 404 as well.
            var item = _store.GetItemProperties(path).FirstOrDefault();
            if (item == null)
            {
                return new HttpResponse { StatusCode = 404 };
            }

            if (item.IsDirectory)
            {
                return new HttpResponse { StatusCode = 405 };
            }

            var response = new HttpResponse();
            response.Headers["Content-Type"] = "application/octet-stream";
            response.Headers["Last-Modified"] = item.LastModified.ToUniversalTime().ToString("r", CultureInfo.InvariantCulture);
            if (item.ETag != null)
            {
                response.Headers["ETag"] = "\"" + item.ETag + "\"";
            }

            if (!withContent)
            {
                // HEAD sends no body, so the length is taken from the item's properties instead.
                response.Headers[HttpConsts.ContentLength] = item.ContentLength.ToString(CultureInfo.InvariantCulture);
            }
            else
            {
                using (var content = new MemoryStream())
                {
                    // The whole file is buffered in memory before the response is built.
                    _store.GetFileContent(path, item.ETag, content);
                    response.PostData = content.ToArray();
                }
            }

            return response;
        }

        private HttpResponse Put(HttpRequest request, string path)
        {
            var data = request.GetData();
            string etag = null;
            // The store reports whether the file is new (201) or replaced (204), and may hand back
            // an etag through ref.
            var created = _store.SetFileContent(path, ref etag, stream => stream.Write(data, 0, data.Length));
            var response = new HttpResponse { StatusCode = created ? 201 : 204 };
            if (etag != null)
            {
                response.Headers["ETag"] = "\"" + etag + "\"";
            }

            return response;
        }

        private HttpResponse CopyMove(HttpRequest request, string path, bool isMove, string lockPath)
        {
            // Without a Destination there is nothing to copy or move to, so the answer is 400.
            if (!request.Headers.TryGetValue("Destination", out var destination) || string.IsNullOrEmpty(destination))
            {
                return new HttpResponse { StatusCode = 400 };
            }

            // Overwrite defaults to true; only "F", in any case, turns it off.
            var overwrite = !(request.Headers.TryGetValue("Overwrite", out var overwriteHeader) && overwriteHeader.Trim().Equals("F", StringComparison.OrdinalIgnoreCase));
            var destinationPath = VirtualPath(destination);
            // Existence is probed before the operation. An existing target with Overwrite F gives
            // 412; otherwise it decides between 204 (replaced) and 201 (new).
            var existed = _store.GetItemPropertiesOrNull(destinationPath) != null;
            if (existed && !overwrite)
            {
                return new HttpResponse { StatusCode = 412 };
            }

            _store.CopyMove(path, destinationPath, overwrite, isMove);
            if (isMove)
            {
                // A move drops the source's lock only; a lock on the destination stays.
                _locks.TryRemove(lockPath, out _);
            }

            return new HttpResponse { StatusCode = existed ? 204 : 201 };
        }

        /// <summary>
        /// True when the path holds an unexpired lock whose token the request's If header does not
        /// name.
        /// </summary>
        private bool IsLockedByOther(HttpRequest request, string path)
        {
            // An expired lock counts as absent here but is not removed; the next LOCK on the path
            // overwrites it.
            return _locks.TryGetValue(path, out var held) && held.Item2 > DateTime.UtcNow && !Names(request, "If", held.Item1);
        }

        private static bool Names(HttpRequest request, string header, string token)
        {
            // A plain substring test, so the brackets or parentheses around a token in the header
            // do not matter.
            return request.Headers.TryGetValue(header, out var value) && value.Contains(token);
        }

        /// <summary>
        /// A LOCK with a body takes a new exclusive write lock on an item the store knows, or on a
        /// new name in a folder it knows (the following PUT creates the file); one without a body
        /// refreshes the lock its If header names. A path locked under another token answers 423.
        /// </summary>
        private HttpResponse Lock(HttpRequest request, string path)
        {
            // Only the first value of the Timeout header counts. "Second-600" and "Second-600,
            // Infinite" both give 600. A missing header, "Infinite", or an unparsable number gives
            // 3600.
            var seconds = request.Headers.TryGetValue("Timeout", out var timeoutHeader) && timeoutHeader.StartsWith("Second-", StringComparison.OrdinalIgnoreCase)
                && int.TryParse(timeoutHeader.Substring("Second-".Length).Split(',')[0], NumberStyles.Integer, CultureInfo.InvariantCulture, out var asked) ? asked : 3600;
            var data = request.GetData();
            // The client's owner element is copied into the answer as given; when it is null,
            // XElement leaves it out.
            var owner = data.Length == 0 ? null : XDocument.Parse(Encoding.UTF8.GetString(data)).Descendants(Dav + "owner").FirstOrDefault();
            var created = false;
            string token;
            if (data.Length == 0)
            {
                // A refresh needs a lock held on the path and named in the If header, or it gets
                // 412. It keeps the token and only moves the expiry, even for a lock that has
                // already expired.
                if (!_locks.TryGetValue(path, out var held) || !Names(request, "If", held.Item1))
                {
                    return new HttpResponse { StatusCode = 412 };
                }

                token = held.Item1;
            }
            else
            {
                if (IsLockedByOther(request, path))
                {
                    return new HttpResponse { StatusCode = 423 };
                }

                if (_store.GetItemPropertiesOrNull(path) == null)
                {
                    // The parent keeps its trailing slash. "/T/new.docx" gives "/T/", and
                    // "/T/dir/" is trimmed to "/T/dir" before giving "/T/".
                    var parent = path.TrimEnd('/');
                    parent = parent.Substring(0, parent.LastIndexOf('/') + 1);
                    if (_store.GetItemPropertiesOrNull(parent) == null)
                    {
                        return new HttpResponse { StatusCode = 409 };
                    }

                    created = true;
                }

                // Each new lock gets a fresh GUID token, so tokens from different LOCKs never
                // match.
                token = "opaquelocktoken:" + Guid.NewGuid();
            }

            // This replaces any entry for the path; only an expired or own lock can reach here in
            // the new-lock branch.
            _locks[path] = Tuple.Create(token, DateTime.UtcNow.AddSeconds(seconds));
            var response = Xml(created ? 201 : 200, new XElement(Dav + "prop", new XAttribute(XNamespace.Xmlns + "D", Dav.NamespaceName),
                new XElement(Dav + "lockdiscovery",
                    new XElement(Dav + "activelock",
                        new XElement(Dav + "locktype", new XElement(Dav + "write")),
                        new XElement(Dav + "lockscope", new XElement(Dav + "exclusive")),
                        new XElement(Dav + "depth", "0"),
                        owner,
                        new XElement(Dav + "timeout", "Second-" + seconds.ToString(CultureInfo.InvariantCulture)),
                        new XElement(Dav + "locktoken", new XElement(Dav + "href", token))))));
            // The header carries the token in angle brackets; the XML body carries it bare.
            response.Headers["Lock-Token"] = "<" + token + ">";
            return response;
        }
    }

    internal static class WebDavFileSystemExtensions
    {
        /// <summary>
        /// The item's own properties, or null when the store does not know the path.
        /// </summary>
        public static WebDavFileResponse GetItemPropertiesOrNull(this IWebDavFileSystem store, string virtualPath)
        {
            // An empty answer also gives null through FirstOrDefault. Only not-found exceptions
            // are turned into null; any other exception propagates to the caller.
            try
            {
                return store.GetItemProperties(virtualPath).FirstOrDefault();
            }
            catch (Exception e) when (e is FileNotFoundException || e is DirectoryNotFoundException)
            {
                return null;
            }
        }
    }
}
