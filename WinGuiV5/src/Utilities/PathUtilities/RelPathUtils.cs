using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

using Zenlavo.AsyncCore.ManagedWrapper;

namespace WinGuiV5.Utilities.PathUtilities
{
    /// <summary>
    /// Path helpers for relative paths that use '/' as separator inside shared folders; the first
    /// path element is the TresorId.
    /// </summary>
    public static class RelPathUtils
    {
        public static string GetParentRelPathOrEmpty(this string relPath)
        {
            return MyPath.GetContainingDirectoryName(relPath, false);
        }

        public static string Combine(this string relPath, string otherRelPath)
        {
            return MyPath.Combine(false, relPath, otherRelPath);
        }

        /// <summary>
        /// Removes the starting sub path from the path, and removes leading and trailing '/' separators if present.
        /// </summary>
        /// <param name="relPath">The path that contains the sub path</param>
        /// <param name="starting">Sub path of the path</param>
        public static string RemoveStartingPath(string relPath, string starting)
        {
            var startingParent = RemoveLeadingOrTrailingSeparator(starting);
            var relativePath = RemoveLeadingOrTrailingSeparator(relPath);

            // The sub path is matched as a plain string prefix after both sides lose one leading
            // and one trailing '/'. For example, "a/b/c" with "/a/" gives "b/c".
            if (!relativePath.StartsWith(startingParent))
            {
                // When there is no match, the path comes back only trimmed, not shortened.
                return relativePath;
            }

            return RemoveLeadingOrTrailingSeparator(relativePath.Substring(startingParent.Length));
        }

        public static string RemoveLeadingOrTrailingSeparator(string path)
        {
            // At most one separator is removed at each end, so "//a//" becomes "/a/". An empty
            // string stays empty.
            path = path.StartsWith("/") ? path.Substring(1) : path;
            path = path.EndsWith("/") ? path.Substring(0, path.Length - 1) : path;
            return path;
        }

        public static string GetFileName(this string relPath)
        {
            return MyPath.GetFileName(relPath, false);
        }

        public static string Combine(params string[] args)
        {
            return MyPath.Combine(false, args);
        }

        public static Tuple<string, string> SeparateParentAndName(string relPath)
        {
            return Tuple.Create(GetParentRelPathOrEmpty(relPath), GetFileName(relPath));
        }

        public static List<string> GetAllSubRelPaths(string relPath)
        {
            var result = new List<string>();
            if (string.IsNullOrEmpty(relPath))
            {
                return result;
            }

            // Each entry is the parent of the one before, and the loop stops once the parent is
            // empty. After Reverse, the outermost ancestor comes first and relPath itself comes
            // last.
            for (var current = relPath; !string.IsNullOrEmpty(current); current = current.GetParentRelPathOrEmpty())
            {
                result.Add(current);
            }

            result.Reverse();
            return result;
        }

        /// <summary>
        /// Splits the given path into its elements.
        /// </summary>
        public static List<string> GetAllRelPathElements(this string relPath)
        {
            var result = new List<string>();
            if (string.IsNullOrEmpty(relPath))
            {
                return result;
            }

            for (var current = relPath; !string.IsNullOrEmpty(current); current = current.GetParentRelPathOrEmpty())
            {
                // The file name of each ancestor is collected, and Reverse puts the elements in
                // root-to-leaf order.
                result.Add(current.GetFileName());
            }

            result.Reverse();
            return result;
        }

        /// <summary>
        /// Find the common ancestor of the given relative paths, and return its TresorId, its path and all the file names of the relative paths.
        /// Currently the relPaths are full relative paths including TresorIds, which need to be suppressed to produce the result.
        /// TresorId =&gt; null, if the args are not avaliable: the common ancestor is not a tresor root with TresorId.
        /// </summary>
        public static Tuple<TresorId, string, List<string>> GetCommonTresoIdParentRelPathAndNames(List<string> relPaths)
        {
            // relPaths must hold at least one entry. The first element of the first path must
            // parse as an unsigned number to be used as the TresorId, otherwise the result is
            // null.
            var elements = GetAllRelPathElements(relPaths[0]);
            if (elements.Count == 0 || !ulong.TryParse(elements[0], out var tresorIdInt))
            {
                return null;
            }

            var tresorId = (TresorId)tresorIdInt;
            // A single path that is only a tresor root gives an empty parent path and no names.
            if (elements.Count == 1 && relPaths.Count == 1)
            {
                return Tuple.Create(tresorId, string.Empty, new List<string>());
            }

            // all paths - that strings anyway - must start with the same path
            var commonTresorIdAndParent = GetParentRelPathOrEmpty(relPaths[0]);
            // The check is a string prefix test against the parent of the first path plus its "/",
            // so a sibling such as "1/ab" does not pass as lying under "1/a".
            if (!relPaths.All(x => x.StartsWith(commonTresorIdAndParent + "/")))
            {
                return null;
            }

            var commonParentElements = GetAllRelPathElements(commonTresorIdAndParent);
            // it's possible that relPaths contains one path which is an empty string, so it must be handled to avoid exceptions below
            if (commonParentElements.Count == 0)
            {
                return null;
            }

            // The TresorId element is dropped, so the returned parent is relative to the tresor
            // root. Names are taken from every path, including the first.
            commonParentElements.RemoveAt(0);
            return Tuple.Create(tresorId, Combine(commonParentElements.ToArray()), relPaths.Select(a => a.GetFileName()).ToList());
        }

        /// <summary>
        /// A file has an extension if it has characters after the last dot
        /// and the last dot is not at index 0 (for hidden files in Unix like mac and linux)
        /// </summary>
        public static bool HasExtension(string path)
        {
            // Strings of length 0 or 1 never have an extension.
            if (string.IsNullOrEmpty(path) || path.Length == 1)
            {
                return false;
            }

            // we can start from the end until the first directory separator, and do not have dots to consider
            for (var i = path.Length - 2; i >= 1; i--)
            {
                if (path[i] == '.')
                {
                    return true;
                }
                if (path[i] == '/' || path[i] == '\\')
                {
                    return false;
                }
            }

            return false;
        }

        /// <summary>
        /// Get the file name extension after the last dot in the string.
        /// </summary>
        public static string GetExtension(string path)
        {
            if (string.IsNullOrEmpty(path) || path.Length == 1)
            {
                return string.Empty;
            }

            var extension = new StringBuilder();
            if (!path.Contains('.'))
            {
                return string.Empty;
            }

            // we can start from the end until the first directory separator, and do not have dots to consider
            for (var i = path.Length - 1; i >= 1; i--)
            {
                if (path[i] == '.')
                {
                    return extension.ToString();
                }
                if (path[i] == '/' || path[i] == '\\')
                {
                    return string.Empty;
                }
                extension = extension.Insert(0, path[i]);
            }

            // here we are at index 0, hidden files have dot at index 0, we should in this case ignore the dot
            return string.Empty;
        }

        /// <summary>
        /// Returns the filename and extension (including the dot) of the given file name in a tuple.
        /// If the file name had no extension, the second item (extension) is set to empty string.
        /// </summary>
        /// <param name="fileName">The file name to split in name and extension.</param>
        /// <returns>Tuple containing the two substrings of the original file name. First is the name, second is the extension, if any.</returns>
        public static Tuple<string, string> SplitFileNameAndExtension(string fileName)
        {
            string name;
            string extension;
            try
            {
                // The split is at the first dot, not the last, so "x.tar.gz" becomes ("x",
                // ".tar.gz"). The extension keeps its dot.
                if (HasExtension(fileName))
                {
                    name = fileName.Substring(0, fileName.IndexOf('.'));
                    extension = fileName.Substring(fileName.IndexOf('.'));
                }
                else
                {
                    name = fileName;
                    extension = "";
                }
            }
            catch
            {
                // If an exception is thrown, MyPath supplies the name and a dot is prefixed to the
                // result of GetExtension.
                name = MyPath.GetFileNameWithoutExtension(fileName, false);
                extension = "." + GetExtension(fileName);
            }

            return Tuple.Create(name, extension);
        }

        public static bool IsParentOf(this string parent, string relPath)
        {
            // Both sides use backslashes and lose trailing separators, then are compared
            // case-insensitively. For example, parent "A/b" and "a\b\c.txt" give true. Only the
            // direct parent matches, so "a/b" is not a parent of "a/b/c/d".
            parent = parent.Replace("/", ("\\")).TrimEnd('\\');
            relPath = relPath.Replace("/", ("\\")).TrimEnd('\\');

            if (relPath.Length == 0)
            {
                return false;
            }

            // When there is no separator, Math.Max turns -1 into 0, so sub is empty and only an
            // empty parent matches.
            var lastSeparatorIndex = Math.Max(relPath.LastIndexOf('\\'), 0);
            var sub = relPath.Remove(lastSeparatorIndex);
            return sub.Equals(parent, StringComparison.InvariantCultureIgnoreCase);
        }
    }
}
