using System.Collections.Generic;
using System.Threading.Tasks;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Enums;
using WinGuiV5.Model;
using WinGuiV5.Utilities;
using WinGuiV5.ViewModel;

namespace WinGuiV5.Services
{
    /// <summary>
    /// Uploads local files and folders into a tresor folder through the upload dialog. When the
    /// dialog was sent to the background and conflicts turn up later, it is opened again in
    /// conflict mode for the same items.
    /// </summary>
    public class UploadService : IUploadService
    {
        private readonly IDialogService _dialogService;

        public UploadService(IDialogService dialogService)
        {
            _dialogService = dialogService;
        }

        public async Task UploadItemsAsync(TresorId targetTresorId, string targetParentRelPath, List<string> fsPaths, MetricsSource metricsSource, DragAndDropOperations operation = DragAndDropOperations.None)
        {
            var input = new UploadModelInputParameters
            {
                TresorId = targetTresorId,
                TargetRelPath = targetParentRelPath,
                FullPaths = fsPaths
            };

            input.RequestHandleConflicts = conflict => _dialogService.ShowDialogAsync<UploadViewModel>(new UploadModelInputParameters
            {
                TresorId = targetTresorId,
                TargetRelPath = targetParentRelPath,
                FullPaths = fsPaths,
                IsConflictMode = true,
                Conflict = conflict,
                RequestHandleConflicts = input.RequestHandleConflicts
            });

            await _dialogService.ShowDialogAsync<UploadViewModel>(input);
        }
    }
}
