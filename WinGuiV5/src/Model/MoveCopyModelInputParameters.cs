/*
 * Bundles the inputs for a move or copy: source tresor, folder and selected file and folder names,
 * target tresor and folder, the operation, flags for warnings already accepted and for active
 * links, locks or invitations in the source, and the metrics source.
 */
namespace WinGuiV5.Model
{
    using System.Collections.Generic;
    using Zenlavo.AsyncCore.ManagedWrapper;
    using WinGuiV5.Utilities;
    using WinGuiV5.ViewModel;

    class MoveCopyModelInputParameters : CurrentUserInputParameters
    {
        public TresorId SourceTresorId { get; set; }

        public string SourceFolderPath { get; set; }

        public List<string> SourceFileNames { get; set; }

        public List<string> SourceFolderNames { get; set; }

        public TresorId TargetTresorId { get; set; }

        public MoveCopyOperation Operation { get; set; }

        public string TargetFolder { get; set; }

        public bool MoveWarningOkayed { get; set; }

        public bool CopyWarningOkayed { get; set; }

        public bool HasActiveLiveLinkInSource { get; set; }

        public bool HasActiveSignLinkInSource { get; set; }

        public bool HasActiveLockInSource { get; set; }

        public MetricsSource Source { get; set; }

        public bool HasActiveInvitationLinkInSource { get; set; }
    }
}
