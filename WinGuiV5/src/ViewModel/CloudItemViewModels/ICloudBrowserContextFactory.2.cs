/*
 * Declares one factory method that builds a browser context view model from an optional tresor id,
 * a relative path and a trash flag.
 */
using Zenlavo.AsyncCore.ManagedWrapper;

namespace WinGuiV5.ViewModel.CloudItemViewModels
{
    public interface ICloudBrowserContextFactory
    {
        ICloudBrowserContextViewModel CreateContextViewModel(TresorId? tresorId, string relPath, bool isTrash);
    }
}
