/*
 * Declares a single-method contract that uploads a list of file-system paths under a parent
 * relative path of a target tresor, tagged with a MetricsSource.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Utilities;

namespace WinGuiV5.Services
{
    public interface IUploadService
    {
        Task UploadItemsAsync(TresorId targetTresorId, string targetParentRelPath, List<string> fsPaths, MetricsSource metricsSource);
    }
}
