/*
 * Builds a context view model for one tresor, relative path and trash flag.
 */
using Zenlavo.AsyncCore.ManagedWrapper;

namespace WinGuiV5.ViewModel.CloudItemViewModels
{
    public interface ICloudBrowserContextFactory
    {
        ICloudBrowserContextViewModel CreateContextViewModel( TresorId tresorId, string relPath, bool isTrash );
    }
}
