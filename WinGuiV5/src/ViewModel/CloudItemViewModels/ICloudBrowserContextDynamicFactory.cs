/*
 * Prepares, looks up and destroys dynamic context view models addressed by tresor, relative path
 * and trash flag; only preparing requires a non-null TresorId.
 */
using Zenlavo.AsyncCore.ManagedWrapper;

namespace WinGuiV5.ViewModel.CloudItemViewModels
{
    public interface ICloudBrowserContextDynamicFactory
    {
        CloudBrowserDynamicContextViewModel PrepareDynamicContextViewModel( TresorId tresorId, string relPath, bool isTrash );

        void DestroyDynamicContextViewModel( TresorId? tresorId, string relPath, bool isTrash );

        CloudBrowserDynamicContextViewModel TryGetContext( TresorId? tresorId, string relPath, bool isTrash );

        void DestroyDynamicContextViewModels();
    }
}
