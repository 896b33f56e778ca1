/*
 * Declares a single check for whether advanced restore from trash can be used.
 */
namespace WinGuiV5.Services
{
    public interface IExperimentalsService
    {
        bool CanUseAdvancedRestoreFromTrash();
    }
}
