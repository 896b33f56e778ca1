/*
 * Describes an upload of local full paths into a relative path of a tresor, with optional conflict
 * details and an async conflict handler.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.ViewModel;

namespace WinGuiV5.Model
{
    internal class UploadModelInputParameters : IModelInputParameters
    {
        public Func<UploadViewModel.UploadConflictInfo, Task> RequestHandleConflicts { get; set; }
        public TresorId TresorId { get; set; }

        public List<string> FullPaths { get; set; }

        public string TargetRelPath { get; set; }

        public bool IsConflictMode { get; set; }

        public UploadViewModel.UploadConflictInfo Conflict { get; set; }
    }
}
