/*
 * Serializable description of one ad-hoc operation on a tresor: the operation type, relative and
 * full paths of files and directories, a target folder and a root. Equals compares every field by
 * value, and GetHashCode is built to agree with it. ContainsSomethingToDo reports whether any of
 * the four path lists holds at least one entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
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
            // Also rejects null, because a null reference does not pass the type test.
            if (!(obj is TresorAdHocTask))
                return false;

            var taskOther = obj as TresorAdHocTask;
            // The XOR is true when exactly one side is null. String != then compares by value, so
            // two nulls pass and a null against any string fails.
            if ((TresorUri == null) ^ (taskOther.TresorUri == null) ||
                TresorUri != taskOther.TresorUri)
            {
                return false;
            }

            if (Operation != taskOther.Operation)
            {
                return false;
            }

            if ((TargetFolder == null) ^ (taskOther.TargetFolder == null) ||
                TargetFolder != taskOther.TargetFolder)
            {
                return false;
            }

            // Lists are compared with SequenceEqual. A null list equals only another null list, so a
            // null list and an empty list differ.
            if ((FileRelPaths == null) ^ (taskOther.FileRelPaths == null) ||
                (FileRelPaths != null && !FileRelPaths.SequenceEqual(taskOther.FileRelPaths)))
            {
                return false;
            }

            if ((DirRelPaths == null) ^ (taskOther.DirRelPaths == null) ||
                (DirRelPaths != null && !DirRelPaths.SequenceEqual(taskOther.DirRelPaths)))
            {
                return false;
            }

            // SequenceEqual is order-sensitive, so ["a","b"] against ["b","a"] makes the tasks
            // unequal.
            if ((FileFullPaths == null) ^ (taskOther.FileFullPaths == null) ||
                (FileFullPaths != null && !FileFullPaths.SequenceEqual(taskOther.FileFullPaths)))
            {
                return false;
            }

            if ((DirFullPaths == null) ^ (taskOther.DirFullPaths == null) ||
                (DirFullPaths != null && !DirFullPaths.SequenceEqual(taskOther.DirFullPaths)))
            {
                return false;
            }

            if ((Root == null) ^ (taskOther.Root == null) ||
                Root != taskOther.Root)
            {
                return false;
            }

            return true;
        }

        public override int GetHashCode()
        {
            // Unchecked lets the repeated multiplications wrap on overflow instead of throwing in
            // checked builds.
            unchecked
            {
                var hashCode = TresorUri != null ? TresorUri.GetHashCode() : 0;
                // Each step multiplies the running value by 397 before XORing in the next field,
                // so a field's position changes the result.
                hashCode = (hashCode*397) ^ (int) Operation;
                // Lists contribute only whether they are null, so lists that Equals treats as equal
                // (SequenceEqual) always hash the same.
                hashCode = (hashCode*397) ^ (FileRelPaths != null ? 1 : 0);
                hashCode = (hashCode*397) ^ (DirRelPaths != null ? 1 : 0);
                // TargetFolder is mixed in here, after the list flags, while Equals checks it
                // before the lists. Only a fixed order is needed here, not one matching Equals.
                hashCode = (hashCode*397) ^ (TargetFolder != null ? TargetFolder.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ (FileFullPaths != null ? 1 : 0);
                hashCode = (hashCode*397) ^ (DirFullPaths != null ? 1 : 0);
                hashCode = (hashCode*397) ^ (Root != null ? Root.GetHashCode() : 0);
                return hashCode;
            }
        }

        /// <summary>
        /// Null and empty lists both count as nothing to do. TresorUri, TargetFolder and Root are
        /// ignored, so a task with only those set returns false.
        /// </summary>
        public bool ContainsSomethingToDo()
        {
            return
                (FileRelPaths != null && FileRelPaths.Count > 0) ||
                (DirRelPaths != null && DirRelPaths.Count > 0) ||
                (FileFullPaths != null && FileFullPaths.Count > 0) ||
                (DirFullPaths != null && DirFullPaths.Count > 0);
        }
    }
}
