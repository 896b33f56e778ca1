/*
 * Receives the tresor and relative path picked as the sign request's destination folder or cloud
 * source file.
 */
using Zenlavo.AsyncCore.ManagedWrapper;

namespace WinGuiV5.ViewModel.SignRequest
{
    public interface ISelectorReceiver
    {
        void OnDestinationSelected(TresorId tresorId, string relPathCloudDestinationFolder);

        void OnCloudSourceSelected(TresorId tresorId, string relPathCloudSource);
    }
}
