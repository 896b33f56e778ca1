/*
 * Results of checking a folder for tresor use: Correct is 0 and the default, and each of the other
 * six members names one path condition, such as ParentIsTresor or NetworkPath.
 */
using System.Windows;
using System.Windows.Controls.Primitives;
using WrapTresors;
using System.IO;
using Path = WorkingWithFiles.Path;
using WGL = WinGui.Utilities.Localization.WinGuiLocalization;
using WinGuiV5.ViewModel;
using Zenlavo.AsyncCore.ManagedWrapper;
using Utils = WinGui.Utilities.Utils;

namespace WinGuiV5.ViewModel
{
    public enum FolderTresorStates
    {
        Correct,
        ExistingTresor,
        ChildIsTresor,
        ParentIsTresor,
        InaccessiblePath,
        NetworkPath,
        ZenlavoDrivePath
    }
}
