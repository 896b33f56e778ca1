using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Ioc;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Enums;
using WinGuiV5.Model;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.PathUtilities;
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
            // A drag inside the cloud (OnDragOver found every path in a tresor) moves or copies the
            // items there instead of uploading them.
            if (operation is DragAndDropOperations.Move or DragAndDropOperations.Copy)
            {
                var pathResolver = SimpleIoc.Default.GetInstance<IFsPathResolverService>();
                var resolved = fsPaths.Select(path => pathResolver.ResolvePath(path, false)).ToList();
                var source = RelPathUtils.GetCommonTresoIdParentRelPathAndNames(resolved.All(r => r?.Item1.HasValue == true)
                    ? resolved.Select(r => RelPathUtils.Combine(r.Item1.Value.ToString(), r.Item2)).ToList()
                    : fsPaths);
                if (source != null)
                {
                    var moveCopyService = SimpleIoc.Default.GetInstance<IMoveCopyService>();
                    if (operation == DragAndDropOperations.Move)
                        await moveCopyService.MoveAsync(source.Item1, source.Item2, source.Item3, targetTresorId, targetParentRelPath, metricsSource);
                    else
                        await moveCopyService.CopyAsync(source.Item1, source.Item2, source.Item3, targetTresorId, targetParentRelPath, metricsSource);
                    return;
                }
            }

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
