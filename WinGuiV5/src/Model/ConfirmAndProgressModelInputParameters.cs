/*
 * Input parameters for a confirm-and-progress operation. They extend the current-user parameters
 * with an operation type, a source path, link ids, a tresor, view-model items, a restriction flag
 * and a metrics source.
 */
using System.Collections.Generic;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Utilities;
using WinGuiV5.ViewModel;

namespace WinGuiV5.Model
{
    public class ConfirmAndProgressModelInputParameters : CurrentUserInputParameters
    {
        /// <summary>
        /// Unless a caller sets it, the operation is move-to-trash-or-permanent-delete.
        /// </summary>
        public ConfirmAndProgressOperationType OperationType { get; set; } = ConfirmAndProgressOperationType.MoveToTrashOrPermanentDelete;
        public string SourceDirRelPath { get; set; } = "";
        public List<Id> LinkIds { get; set; } = new List<Id>();
        /// <summary>
        /// Defaults to true; LinkIds starts as an empty list.
        /// </summary>
        public bool AllExpiredLinks { get; set; } = true;
        public TresorId TresorId { get; set; }
        public List<IFsEntryViewModel> Items { get; set; }
        public bool IsRestricted { get; set; }
        public MetricsSource MetricsSource { get; set; }
    }
}
