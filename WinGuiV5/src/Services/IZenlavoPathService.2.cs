/*
 * Declares building, copying and opening of paths for a TresorId and a relative path. relPath
 * defaults to the empty string and isFile to false. It also has a synchronous check of whether
 * such a path is executing on a tresor.
 */
using System.Threading.Tasks;

using Zenlavo.AsyncCore.ManagedWrapper;

namespace WinGuiV5.Services
{
    public interface IZenlavoPathService
    {
        bool IsExecutingZenlavoPathOnTresor(TresorId tresorId);

        Task OpenZenlavoPathAsync(string url);

        Task CopyZenlavoPathAsync(TresorId id, string relPath = "", bool isFile = false);

        string GetZenlavoPath(TresorId id, string relPath = "", bool isFile = false);
    }
}
