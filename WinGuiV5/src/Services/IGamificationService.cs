/*
 * Declares completing one gamification step, given as a GamificationExtensions event value.
 */
using System.Threading.Tasks;
using WinGuiV5.Utilities.AsyncApiExtensions;

namespace WinGuiV5.Services
{
    public interface IGamificationService
    {
        Task CompleteGamificationStepAsync(GamificationExtensions.GamificationEvent step);
    }
}
