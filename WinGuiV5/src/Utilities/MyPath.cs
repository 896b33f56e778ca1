using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace WinGuiV5.Utilities
{
    /// <summary>
    /// Path helpers for both kinds of path the client handles: file-system paths (isFs/absolute =
    /// true, '\' separators) and tresor-relative paths (false, '/' separators). Both separators are
    /// accepted on input.
    /// </summary>
    public static class MyPath
    {
        private const char FsSeparator = '\\';
        private const char RelSeparator = '/';
        private static readonly char[] Separators = { '\\', '/' };

        private static char Separator(bool isFs) => isFs ? FsSeparator : RelSeparator;

        /// <summary>Joins the non-empty parts with one separator between each.</summary>
        public static string Combine(bool isFs, params string[] parts)
        {
            var nonEmpty = parts.Where(p => !string.IsNullOrEmpty(p)).ToArray();
            if (nonEmpty.Length == 0)
                return string.Empty;

            var result = nonEmpty[0];
            for (int i = 1; i < nonEmpty.Length; i++)
                result = result.TrimEnd(Separators) + Separator(isFs) + nonEmpty[i].TrimStart(Separators);
            return result;
        }

        public static string Combine(string first, string second, bool isFs = true)
        {
            return Combine(isFs, first, second);
        }

        /// <summary>The last element of the path (a trailing separator is ignored).</summary>
        public static string GetFileName(string path, bool absolute = true)
        {
            if (string.IsNullOrEmpty(path))
                return string.Empty;
            var trimmed = path.TrimEnd(Separators);
            return trimmed.Substring(trimmed.LastIndexOfAny(Separators) + 1);
        }

        public static string GetItemName(string path, bool isFs)
        {
            return GetFileName(path, isFs);
        }

        public static string GetFileNameWithoutExtension(string path, bool absolute = true)
        {
            var name = GetFileName(path, absolute);
            var dot = name.LastIndexOf('.');
            return dot > 0 ? name.Substring(0, dot) : name;
        }

        /// <summary>
        /// The path without its last element; empty when there is no parent. A drive root keeps its
        /// separator ("C:\").
        /// </summary>
        public static string GetDirectoryName(string path, bool absolute = true)
        {
            if (string.IsNullOrEmpty(path))
                return string.Empty;
            var trimmed = path.TrimEnd(Separators);
            var index = trimmed.LastIndexOfAny(Separators);
            if (index < 0)
                return string.Empty;
            var parent = trimmed.Substring(0, index).TrimEnd(Separators);
            if (absolute && parent.Length == 2 && parent[1] == ':')
                return parent + FsSeparator;
            return parent;
        }

        /// <summary>The directory that holds the item, with a trailing '\' when asked for.</summary>
        public static string GetContainingDirectoryName(string path, bool shouldAppendBackSlash = false)
        {
            var parent = GetDirectoryName(path, shouldAppendBackSlash);
            if (shouldAppendBackSlash && !parent.EndsWith(FsSeparator.ToString()))
                parent += FsSeparator;
            return parent;
        }

        /// <summary>
        /// Removes the trailing separators (a drive root of a full path keeps its '\'); with
        /// appendSeparator, ends it with exactly one.
        /// </summary>
        public static string BackFixPath(string path, bool ratherFullPath = true, bool appendSeparator = false)
        {
            if (string.IsNullOrEmpty(path))
                return path;
            var trimmed = path.TrimEnd(Separators);
            if (appendSeparator || (ratherFullPath && trimmed.Length == 2 && trimmed[1] == ':'))
                return trimmed + Separator(ratherFullPath);
            return trimmed;
        }

        /// <summary>Removes the leading separators of a relative path; a UNC full path keeps its "\\".</summary>
        public static string FrontFixPath(string path, bool isFs)
        {
            if (string.IsNullOrEmpty(path))
                return path;
            if (isFs && path.StartsWith(@"\\"))
                return path;
            return path.TrimStart(Separators);
        }

        /// <summary>Replaces the characters Windows does not allow in a file name.</summary>
        public static string ReplaceInvalidCharacters(string name, char replacement)
        {
            if (string.IsNullOrEmpty(name))
                return name;
            var invalid = Path.GetInvalidFileNameChars();
            return new string(name.Select(c => invalid.Contains(c) ? replacement : c).ToArray());
        }

        /// <summary>As ReplaceInvalidCharacters, also replacing the characters a WebDAV URL path cannot carry plainly.</summary>
        public static string ReplaceInvalidCharactersForWebDAV(string name, char replacement = ' ')
        {
            var replaced = ReplaceInvalidCharacters(name, replacement);
            if (string.IsNullOrEmpty(replaced))
                return replaced;
            return new string(replaced.Select(c => c == '#' || c == '%' ? replacement : c).ToArray());
        }

        /// <summary>
        /// A Windows relative path for the tresor relative path: each element with its invalid
        /// characters replaced and its trailing dots and spaces removed, joined with '\'.
        /// </summary>
        public static Task<string> GetValidWindowsFSRelPathSuggestionAsync(string relPath)
        {
            return Task.Run(() =>
            {
                if (string.IsNullOrEmpty(relPath))
                    return relPath;
                var elements = relPath.Split(Separators, System.StringSplitOptions.RemoveEmptyEntries)
                    .Select(e => ReplaceInvalidCharacters(e, '_').TrimEnd('.', ' '))
                    .Where(e => e.Length > 0);
                return string.Join(FsSeparator.ToString(), elements);
            });
        }
    }
}
