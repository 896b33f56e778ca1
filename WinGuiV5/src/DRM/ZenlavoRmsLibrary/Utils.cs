/*
 * Shared helpers for XML serialization to files and byte arrays, and for reading XML with DTDs
 * prohibited. Others find embedded resources by name fragment, build paths, copy streams and retry
 * actions with exponential backoff. DataFile relies on the file-based Deserialize returning
 * default rather than throwing.
 */
using System;
using System.Linq;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;
using WinGuiV5.DRM.ZenlavoRmsLibrary.Logging;
using WinGuiV5.Utilities;
using WinGuiV5.DRM.ZenlavoRmsLibrary.NegoEx.DataFormat;


namespace WinGuiV5.DRM.ZenlavoRmsLibrary
{
    public static class Utils
    {
        public static void Serialize<T>(string filename, T obj) 
        {
            // File.Create replaces any existing file at this path.
            using (var stream = File.Create(filename))
                new XmlSerializer(typeof(T)).Serialize(stream, obj);
        }

        public static byte[] Serialize<T>(T obj)
        {
            using (var stream = new MemoryStream())
            {
                new XmlSerializer(typeof(T)).Serialize(stream, obj);
                return stream.ToArray();
            }
        }

        /// <summary>
        /// Catches every exception, so a missing, locked or malformed file yields default(T), which
        /// is null for reference types.
        /// </summary>
        public static T Deserialize<T>(string filename) 
        {
            try
            {
                // Just return null if the file does not exist
                if (File.Exists(filename)) 
                    using (var stream = File.OpenRead(filename))
                        return Deserialize<T>(stream);
                else
                    return default(T);
            }
            catch
            {
                // Or if there is some other problem (such as invalid file) then return null, so the apps can just read it again
                return default(T);
            }
        }

        public static T Deserialize<T>(Stream stream) 
        {
            // DTD processing is prohibited and no resolver is set, so documents with a DTD throw
            // and no external resources are fetched.
            var settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
            using (var reader = XmlReader.Create(stream, settings))
                return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
        }

        public static T Deserialize<T>(byte[] data)
        {
            return Deserialize<T>(new MemoryStream(data));
        }

        public static Stream GetResource(string filename)
        {
            // Resources are looked up in the assembly that called this method.
            var asm = Assembly.GetCallingAssembly();
            var names = asm.GetManifestResourceNames();
            string value = null;

            foreach (var name in names)
            {
                // Takes the first resource name that contains the fragment anywhere, so when
                // several names contain it, the earliest listed one wins.
                if (name.Contains(filename))
                {
                    value = name;
                    break;
                }
            }

            if (value == null)
                throw new Exception("Resource '" + filename + "' was not found!");

            return asm.GetManifestResourceStream(value);
        }

        /// <summary>
        /// Provides a full and valid path and ensures that all directories are created in that path.
        /// </summary>
        /// <param name="filename">Relative or absolute path to filename.</param>
        /// <returns>Returns a valid full path to filename.</returns>
        public static string ProvidePath(string filename)
        {
            // Relative paths resolve against the current directory, and Create does nothing when
            // the directory already exists.
            filename = Path.GetFullPath(filename);
            var fn = new DirectoryInfo(MyPath.GetDirectoryName(filename, true));
            fn.Create();

            return filename;
        }

        public static void CopyStream(Stream input, Stream output, int bufSize = 32768) 
        {
            byte[] buf = new byte[bufSize];
            int bytesRead = 0;

            // Copies until Read returns 0. The output is not flushed, and neither stream is
            // rewound or closed.
            while ((bytesRead = input.Read(buf, 0, buf.Length)) > 0)
                output.Write(buf, 0, bytesRead);
        }

        public static string FixPath(string path)
        {
            // Null gives an empty string; otherwise exactly one trailing backslash is ensured, and
            // other separators are left as they are.
            if (path != null)
                return (path.EndsWith("\\")) ? path : (path + "\\");

            return "";
        }

        public static TResult Backoff<TResult>(Func<TResult> action, int tryCount = 5, int startTimeMs = 50)
        {
            TResult result = default(TResult);

            // The result is captured by the closure, so only a successful attempt's value is
            // returned.
            Backoff(() => { result = action(); }, tryCount, startTimeMs);

            return result;
        }

        /// <summary>
        /// Makes up to tryCount attempts, sleeping before each retry and doubling the wait. With
        /// the defaults that is 50, 100, 200 and 400 ms, 750 ms in all, before the last exception
        /// is rethrown.
        /// </summary>
        public static void Backoff(Action action, int tryCount = 5, int startTimeMs = 50)
        {
            if (tryCount < 1)
                throw new ArgumentException("Argument tryCount must be at least 1.", "tryCount");

            int currTimeMs = startTimeMs;
            Exception lastEx = null;

            for (int i = 0; i < tryCount; i++)
            {
                if (i != 0)
                {
                    Thread.Sleep(currTimeMs);
                    currTimeMs *= 2;
                }

                try
                {
                    // Return if we have a successful call
                    action();
                    return;
                }
                catch (Exception ex)
                {
                    // On exception wait
                    lastEx = ex;
                    continue;
                }
            }

            // Reached only when every attempt failed, so lastEx is always set here.
            throw lastEx;
        }
    }
}
