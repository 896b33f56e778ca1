/*
 * Describes one operation on the tresor at TresorUri: an operation type, relative file and
 * directory paths with a target folder, and full file and directory paths with a root. The class
 * is marked serializable and compares by value, with strings compared by content and lists through
 * ListEquals. The hash code is built to agree with that comparison. ContainsSomethingToDo reports
 * whether any of the four path lists has entries.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Garrimex.Asyncapi.Messages;
using WinGuiV5.Model;
using WinGuiV5.Utilities;

namespace WinGuiV5.ZenlavoModel
{
  [Serializable]
  public class TresorAdHocTask
  {
    public string TresorUri { get; set; }
    public OperationType Operation { get; set; }

    public List<string> FileRelPaths { get; set; }
    public List<string> DirRelPaths { get; set; }
    public string TargetFolder { get; set; }

    public List<string> FileFullPaths { get; set; }
    public List<string> DirFullPaths { get; set; }
    public string Root { get; set; }

    public override bool Equals(object obj)
    {
      // A null argument or an object of another type fails this test, so Equals(null) is false.
      if (!(obj is TresorAdHocTask))
        return false;

      var other = obj as TresorAdHocTask;

      if (((TresorUri == null) ^ (other.TresorUri == null)) || TresorUri != other.TresorUri)
        return false;

      if (Operation != other.Operation)
        return false;

      if (((TargetFolder == null) ^ (other.TargetFolder == null)) || TargetFolder != other.TargetFolder)
        return false;

      // The XOR rejects the case where exactly one list is null; two null lists count as equal,
      // and ListEquals runs only when both lists exist.
      if (((FileRelPaths == null) ^ (other.FileRelPaths == null)) || (FileRelPaths != null && !FileRelPaths.ListEquals(other.FileRelPaths)))
        return false;

      if (((DirRelPaths == null) ^ (other.DirRelPaths == null)) || (DirRelPaths != null && !DirRelPaths.ListEquals(other.DirRelPaths)))
        return false;

      if (((FileFullPaths == null) ^ (other.FileFullPaths == null)) || (FileFullPaths != null && !FileFullPaths.ListEquals(other.FileFullPaths)))
        return false;

      if (((DirFullPaths == null) ^ (other.DirFullPaths == null)) || (DirFullPaths != null && !DirFullPaths.ListEquals(other.DirFullPaths)))
        return false;

      if (((Root == null) ^ (other.Root == null)) || Root != other.Root)
        return false;

      return true;
    }


    /// <summary>
    /// Lists contribute only whether they are null, so lists that ListEquals treats as equal
    /// always hash the same.
    /// </summary>
    public override int GetHashCode()
    {
      unchecked
      {
        // For example, a null TresorUri gives 0; with Operation at value 2 this becomes 0 * 397 ^
        // 2 = 2, and a non-null FileRelPaths then gives 2 * 397 ^ 1 = 795.
        var hashCode = (TresorUri != null ? TresorUri.GetHashCode() : 0);
        hashCode = (hashCode * 397) ^ (int)Operation;
        hashCode = (hashCode * 397) ^ (FileRelPaths != null ? 1 : 0);
        hashCode = (hashCode * 397) ^ (DirRelPaths != null ? 1 : 0);
        hashCode = (hashCode * 397) ^ (TargetFolder != null ? TargetFolder.GetHashCode() : 0);
        hashCode = (hashCode * 397) ^ (FileFullPaths != null ? 1 : 0);
        hashCode = (hashCode * 397) ^ (DirFullPaths != null ? 1 : 0);
        hashCode = (hashCode * 397) ^ (Root != null ? Root.GetHashCode() : 0);
        return hashCode;
      }
    }

    public bool ContainsSomethingToDo()
    {
      // Null and empty lists both mean nothing to do; TresorUri, TargetFolder and Root play no
      // part in the result.
      return ((FileRelPaths != null && FileRelPaths.Count > 0) || (DirRelPaths != null && DirRelPaths.Count > 0) || (FileFullPaths != null && FileFullPaths.Count > 0) || (DirFullPaths != null && DirFullPaths.Count > 0));
    }
  }
}
