/*
 * Declares name checks that return a string, plus a path-element fixer. Folder validation may also
 * take sibling names and a parent relative path, both defaulting to null.
 */
using System.Collections.Generic;

namespace WinGuiV5.Services
{
    public interface IValidatorService
    {
        string ValidateFolderName(string folderName, IEnumerable<string> siblings = null, string parentRelPath = null);

        string ValidateTresorName(string tresorName);

        string FixPathElementForSync(string pathElement);
    }
}
