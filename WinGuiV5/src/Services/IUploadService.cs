namespace WinGuiV5.Services
{
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using Zenlavo.AsyncCore.ManagedWrapper;
    using WinGuiV5.Enums;
    using WinGuiV5.Model;
    using WinGuiV5.Utilities;
    using WinGuiV5.View;
    using WinGuiV5;

    /// <summary>
    /// IUploadService.
    /// </summary>
    public interface IUploadService
    {
        /// <summary>
        /// Uploads the items.
        /// </summary>
        /// <param name="targetTresorId">The target Tresor Id.</param>
        /// <param name="targetParentRelPath">The parent relPath.</param>
        /// <param name="fsPaths">The Tresor paths.</param>
        /// <param name="metricsSource">The metrics source.</param>
        /// <param name="operation">Drag and drop operation. Use none if not relevant.</param>
        Task UploadItemsAsync(TresorId targetTresorId, string targetParentRelPath, List<string> fsPaths, MetricsSource metricsSource, DragAndDropOperations operation = DragAndDropOperations.None);
    }
}
