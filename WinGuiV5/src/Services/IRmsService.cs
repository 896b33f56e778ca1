/*
 * Declares access to an RmsModel, a StateChanged event carrying an RmsStateViewModel, protection
 * removal for a tresor and path, and an explicit Dispose.
 */
using System;
using System.Threading.Tasks;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Model;
using WinGuiV5.ViewModel;

namespace WinGuiV5.Services
{
    public interface IRmsService
    {
        event EventHandler<RmsStateViewModel> StateChanged;

        RmsModel RmsModel { get; }

        Task RemoveProtectionAsync(TresorId tresorId, string possibleFolderInternalRelPath);
        void Dispose();
    }
}
