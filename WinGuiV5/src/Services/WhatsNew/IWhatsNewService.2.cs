/*
 * Declares tutorial and what's-new prompts for an implementation that receives a
 * MainWindowViewModel through a setter. ShowWhatsNewIfNeededAsync returns a Task; every other
 * member is synchronous and returns void.
 */
using System.Threading.Tasks;
using WinGuiV5.ViewModel;

namespace WinGuiV5.Services.WhatsNew
{
    public interface IWhatsNewService
    {
        void SetMainWindowViewModel(MainWindowViewModel vm);

        void StartFileRequestCoachmarksTour();

        void ShowFileRequestCreatedTutorialIfNeeded();

        void ShowAcceptPendingFilesEmailTutorialIfNeeded();

        void SaveAcceptPendingFilesTutorialShown();

        Task ShowWhatsNewIfNeededAsync();
    }
}
