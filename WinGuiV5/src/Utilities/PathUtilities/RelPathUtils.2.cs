/*
 * Splits, joins and inspects forward-slash relative paths whose first segment is a numeric tresor
 * id. The parent and name helpers delegate to MyPath, and the list builders walk a path upward
 * through its parents and then reverse the result so it reads from the root down. The tresor
 * helper combines those walks to find the shared tresor and parent of several paths. The extension
 * helpers scan characters from the end of the string instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Zenlavo.AsyncCore.ManagedWrapper;

namespace WinGuiV5.Utilities.PathUtilities
{
    public static class RelPathUtils
    {
        public static string GetParentRelPathOrEmpty(string relPath) => MyPath.GetDirectoryName(relPath, false);
        public static string GetFileName(string relPath) => MyPath.GetFileName(relPath, false);
        public static string Combine(params string[] args) => MyPath.Combine(false, args);

        public static Tuple<string, string> SeparateParentAndName(string relPath)
            => Tuple.Create(GetParentRelPathOrEmpty(relPath), GetFileName(relPath));

        /// <summary>
        /// Each prefix of the path, shortest first: "1/a/b" gives "1", "1/a", "1/a/b". Null or
        /// empty input gives an empty list.
        /// </summary>
        public static List<string> GetAllSubRelPaths(string relPath)
        {
            var list = new List<string>();
            if (string.IsNullOrEmpty(relPath))
                return list;

            var path = relPath;
            while (!string.IsNullOrEmpty(path))
            {
                list.Add(path);
                path = GetParentRelPathOrEmpty(path);
            }

            list.Reverse();
            return list;
        }

        /// <summary>
        /// Each segment in root-to-leaf order: "1/a/b" gives "1", "a", "b".
        /// </summary>
        public static List<string> GetAllRelPathElements(string relPath)
        {
            var list = new List<string>();
            if (string.IsNullOrEmpty(relPath))
                return list;

            var path = relPath;
            while (!string.IsNullOrEmpty(path))
            {
                list.Add(GetFileName(path));
                path = GetParentRelPathOrEmpty(path);
            }

            list.Reverse();
            return list;
        }

        /// <summary>
        /// Example: "1/a/x" and "1/a/y" give tresor 1, parent "a" and names "x", "y". A path list
        /// made of just "1" gives the tresor with an empty parent and no names.
        /// </summary>
        public static Tuple<TresorId, string, List<string>> GetCommonTresoIdParentRelPathAndNames(
            List<string> relPaths)
        {
            var elements = GetAllRelPathElements(relPaths[0]);
            // A first segment that is not a number yields null.
            if (elements.Count == 0 || !ulong.TryParse(elements[0], out var tresoId))
                return null;

            var tresorId = (TresorId)tresoId;
            if (elements.Count == 1 && relPaths.Count == 1)
                return Tuple.Create(tresorId, string.Empty, new List<string>());

            var commonTresorIdAndParent = GetParentRelPathOrEmpty(relPaths[0]);
            // The parent is matched with its trailing "/", so "1/ab/x" is not taken as under "1/a".
            if (!relPaths.All(x => x.StartsWith(commonTresorIdAndParent + "/")))
                return null;

            var commonParentElements = GetAllRelPathElements(commonTresorIdAndParent);
            if (commonParentElements.Count == 0)
                return null;

            // The tresor id segment is dropped so the returned parent is relative to the tresor
            // root.
            commonParentElements.RemoveAt(0);
            return Tuple.Create(tresorId,
                Combine(commonParentElements.ToArray()),
                relPaths.Select(GetFileName).ToList());
        }
        /// <summary>
        /// True only if a dot sits in the last segment after its first character and before the
        /// last one: "a.txt" is true, ".bashrc", "a." and "dir.x/file" are false.
        /// </summary>
        public static bool HasExtension(string path)
        {
            if (string.IsNullOrEmpty(path) || path.Length == 1)
                return false;

            for (int i = path.Length - 2; i >= 1; i--)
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
        /// Returns the text after the last dot in the last segment, without the dot: "a.txt" gives
        /// "txt". A dot at index 0 is not seen, so ".bashrc" gives "".
        /// </summary>
        public static string GetExtension(string path)
        {
            if (string.IsNullOrEmpty(path) || path.Length == 1)
                return string.Empty;

            var result = new StringBuilder();
            if (!path.Contains('.'))
                return string.Empty;

            // Characters are prepended while walking backward, so the builder holds the extension
            // in reading order when the dot is reached.
            for (int i = path.Length - 1; i >= 1; i--)
            {
                if (path[i] == '.')
                {
                    return result.ToString();
                }
                if (path[i] == '/' || path[i] == '\\')
                {
                    return string.Empty;
                }

                result = result.Insert(0, path[i]);
            }

            return string.Empty;
        }

        /// <summary>
        /// The split is at the first dot, not the last, and the extension keeps its dot: "a.tar.gz"
        /// gives "a" and ".tar.gz".
        /// </summary>
        public static Tuple<string, string> SplitFileNameAndExtension(string fileName)
        {
            string name;
            string ext;
            try
            {
                if (HasExtension(fileName))
                {
                    name = fileName.Substring(0, fileName.IndexOf('.'));
                    ext = fileName.Substring(fileName.IndexOf('.'));
                }
                else
                {
                    name = fileName;
                    ext = "";
                }
            }
            catch(Exception)
            {
                // If the split throws, the name comes from MyPath, and the extension is
                // GetExtension's dotless text with a dot prepended.
                name = MyPath.GetFileNameWithoutExtension(fileName, false);
                ext = "." + GetExtension(fileName);
            }

            return Tuple.Create(name, ext);
        }
    }
}
