/*
 * Declares a factory for context view models keyed by the triple of TresorId, relative path and
 * trash flag, with prepare, look-up and destroy calls for one key. It also has a parameterless
 * DestroyDynamicContextViewModels. Prepare returns the ICloudBrowserContextViewModel interface,
 * while TryGetContext returns the concrete CloudBrowserDynamicContextViewModel.
 */
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Services;

namespace WinGuiV5.ViewModel.CloudItemViewModels
{
    public interface ICloudBrowserContextDynamicFactory
    {
        ICloudBrowserContextViewModel PrepareDynamicContextViewModel(TresorId tresorId, string relPath, bool isTrash);

        void DestroyDynamicContextViewModel(TresorId tresorId, string relPath, bool isTrash);

        CloudBrowserDynamicContextViewModel TryGetContext(TresorId tresorId, string relPath, bool isTrash);

        void DestroyDynamicContextViewModels();
    }
}
