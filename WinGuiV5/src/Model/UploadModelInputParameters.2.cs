using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Zenlavo.AsyncCore.ManagedWrapper;
using static WinGuiV5.ViewModel.UploadViewModel;

namespace WinGuiV5.Model
{
    /// <summary>
    /// Request for an upload into one tresor, optionally resuming a conflict handled through
    /// RequestHandleConflicts.
    /// </summary>
    internal class UploadModelInputParameters : IModelInputParameters
    {
        public Func<UploadConflictInfo, Task> RequestHandleConflicts { get; set; }
        public TresorId TresorId { get; set; }
        /// <summary>
        /// Paths to local folders and files to upload, fulls path with system slashes (\)
        /// </summary>
        public List<string> FullPaths { get; set; }
        /// <summary>
        /// Target folder relative path with system slashes (\), no leading slash, no trailing slash, empty string means "/"
        /// </summary>
        public string TargetRelPath { get; set; }

        public bool IsConflictMode { get; set; }

        public UploadConflictInfo Conflict { get; set; }

    }
}
