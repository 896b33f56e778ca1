/*
 * Bundles what a new-tresor model reads when it is created, adding to the current-user parameters
 * several boolean switches, a folder path string, a file opener and a callback taking a TresorId.
 */
using WinGuiV5.Utilities;
using System;
using Zenlavo.AsyncCore.ManagedWrapper;

namespace WinGuiV5.Model
{
    internal class NewTresorModelInputParameters : CurrentUserInputParameters
    {
        public bool IsRmsUser { get; set; }
        public bool IsRmsSubscription { get; set; }
        public bool IsRmsSettingOn { get; set; }
        public string FolderPathIfDropOrShell { get; set; }
        public bool IsSilentMode { get; set; }
        public bool IsCreateAndShare { get; set; }
        public FileOpener FileOpener { get; set; }
        public Action<TresorId> ScrollToTresor { get; set; }
    }
}
