/*
 * Declares the steps of creating a sign request. The flow starts from a local or cloud file, picks
 * a source and a destination, then annotates, sets up and creates the link. ShowAnnotationAsync
 * takes a temporary path and an email list.
 */
using Zenlavo.AsyncCore.ManagedWrapper;
using System.Threading.Tasks;

namespace WinGuiV5.ViewModel.SignRequest
{
    public interface ISignRequestCreateHost
    {
        void Cancel();

        void InitFromLocal();

        void InitFromCloud();

        void ShowSummaryOrError( bool skipError );

        void ShowDestinationPicker();

        void OnDestinationFolderSelected( TresorId tresorId, string relPathCloudDestination );

        void OnCloudSourceFileSelected( TresorId tresorId, string relPathCloudSource );

        Task ShowAnnotationAsync(string tempPath, string[] emails);
        
        void ShowAnnotation();
        
        void ShowSettings();

        void CreateLink();

        bool IsLoading { get; set; }
    }
}
