/*
 * Splits file-system paths into root-first element lists and compares paths element by element,
 * case-insensitively. ToNonUncPath strips extended-length and device prefixes first, so "\\?\C:\a"
 * and "C:\a" split the same way. IsParentOf and AreEqual compare whole lists. EndsWith and
 * RemovePostFix match a forward-slash relative path against the tail. FixPathIfTooLong adds the
 * "\\?\" prefix only after full-path expansion fails.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace WinGuiV5.Utilities.PathUtilities
{
  public static class FsPathUtils
  {
    public static string ToNonUncPath(string uncFsPath)
    {
      if (string.IsNullOrEmpty(uncFsPath))
        return uncFsPath;

      // "\\?\UNC\server\share" becomes "\\server\share"; the prefix tests are case-sensitive.
      if (uncFsPath.StartsWith(@"\\?\UNC\"))
        return @"\\" + uncFsPath.Substring(8);
      if (uncFsPath.StartsWith(@"\\?\") || uncFsPath.StartsWith(@"\\.\"))
        return uncFsPath.Substring(4);

      return uncFsPath;
    }

    public static List<string> GetAllPathElements(string fsPath)
    {
      var pathElements = new List<string>();
      if (string.IsNullOrEmpty(fsPath)) return pathElements;

      // Don't remove this line! Without it, the backslash is removed when fsPath is equal to pathRoot, i.e. the path is just a drive like "C:\".
      string pathRoot = Path.GetPathRoot(fsPath);
      // A path without a root, such as "a\b", yields an empty list, which makes IsParentOf and
      // AreEqual return false.
      if (string.IsNullOrEmpty(pathRoot)) return pathElements;

      while (true)
      {
        // Example: "C:\a\b" gives "b", then "a", then reaches "C:\", which is kept whole;
        // reversing yields ["C:\", "a", "b"].
        if (fsPath.Equals(pathRoot))
        {
          if (fsPath.Equals(pathRoot))
            pathElements.Add(fsPath);
          break;
        }

        var fileName = Path.GetFileName(fsPath);
        if (string.IsNullOrEmpty(fileName)) break;

        pathElements.Add(fileName);
        var dirName = Path.GetDirectoryName(fsPath);
        if (string.IsNullOrEmpty(dirName) || dirName.Equals(fsPath)) break;

        fsPath = dirName;
      }
      pathElements.Reverse();
      return pathElements;
    }

    public static bool IsParentOf(string parent, string child)
    {
      List<string> parentElements = GetAllPathElements(ToNonUncPath(parent));
      List<string> childElements = GetAllPathElements(ToNonUncPath(child));
      // The parent must have strictly fewer elements, so a path is never its own parent.
      if (parentElements.Count >= childElements.Count || parentElements.Count == 0) return false;
      for (int i = 0; i < parentElements.Count; i++)
      {
        if (!parentElements[i].Equals(childElements[i], StringComparison.OrdinalIgnoreCase))
          return false;
      }
      return true;
    }

    public static bool AreEqual(string first, string second)
    {
      List<string> firstElements = GetAllPathElements(ToNonUncPath(first));
      List<string> secondElements = GetAllPathElements(ToNonUncPath(second));
      if (firstElements.Count != secondElements.Count || firstElements.Count == 0) return false;
      for (int i = 0; i < firstElements.Count; i++)
      {
        if (!firstElements[i].Equals(secondElements[i], StringComparison.OrdinalIgnoreCase))
          return false;
      }
      return true;
    }

    public static bool EndsWith(string fsPath, string relPath)
    {
      var fsPathElements = GetAllPathElements(fsPath);
      var relPathElements = RelPathUtils.GetAllRelPathElements(relPath?.Replace('\\', '/'));
      // The relative part must be non-empty and strictly shorter, so it can never consume the root
      // element.
      if (relPathElements.Count == 0 || relPathElements.Count >= fsPathElements.Count) return false;
      for (int i = 1; i <= relPathElements.Count; i++)
      {
        // Compares from the last element backwards: i = 1 matches the final elements of both
        // lists.
        if (!fsPathElements[fsPathElements.Count - i].Equals(relPathElements[relPathElements.Count-i], StringComparison.OrdinalIgnoreCase))
          return false;
      }
      return true;
    }

    public static bool RemovePostFix(string fsPath, string relPath, out string result)
    {
      result = null;
      var relPath2 = relPath.Replace('\\', '/');
      if (!EndsWith(fsPath, relPath2)) return false;
      var fsPathElements = GetAllPathElements(fsPath);
      var relPathElements = RelPathUtils.GetAllRelPathElements(relPath2);
      // Example: "C:\a\b\c" with "b/c" drops the last two elements, and Path.Combine("C:\", "a")
      // gives "C:\a".
      fsPathElements.RemoveRange(fsPathElements.Count - relPathElements.Count, relPathElements.Count);
      result = Path.Combine(fsPathElements.ToArray());
      return true;
    }

    /// <summary>
    /// This method normalizes the values in the path and replaces the character '/' by '\\', so it shouldn't be applied for relative paths.
    /// </summary>
    /// <param name="path">The path that might need the overlong prefix</param>
    /// <returns>True if the param path in the end contains the overlong prefix, otherwise false.</returns>
    public static bool FixPathIfTooLong(ref string path)
    {
      try
      {
        // On success the path is normalized and left without the long-path prefix.
        path = Path.GetFullPath(path);
        return false;
      }
      catch (PathTooLongException)
      {
        path = path.Replace('/', '\\');
        if (!path.StartsWith(@"\\?\"))
        {
          path = @"\\?\" + path;
        }
        return true;
      }
    }
  }
}
