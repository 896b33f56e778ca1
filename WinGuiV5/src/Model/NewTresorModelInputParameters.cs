/*
 * Carries inputs for creating a tresor: RMS user, subscription and setting flags, a dropped or
 * shell folder path, silent and create-and-share modes, and a file opener.
 */
namespace WinGuiV5.Model
{
    using System;
    using Zenlavo.AsyncCore.ManagedWrapper;
    using WinGuiV5.Services;

    class NewTresorModelInputParameters : CurrentUserInputParameters
    {
        public bool IsRmsUser { get; set; }

        public bool IsRmsSubscription { get; set; }

        public bool IsRmsSettingOn { get; set; }

        public string FolderPathIfDropOrShell { get; set; }

        public bool IsSilentMode { get; set; }

        public bool IsCreateAndShare { get; set; }

        public IFileOpenerService FileOpener { get; set; }

        /// <summary>
        /// Callback supplied by the caller that receives a tresor id.
        /// </summary>
        public Action<TresorId> ScrollToTresor { get; set; }
    }
}
