using System.Threading.Tasks;
using WinGuiV5.Utilities.AsyncApiExtensions;

namespace WinGuiV5.Services
{
    /// <summary>
    /// Reports onboarding steps that the desktop client completes to the engine.
    /// </summary>
    public class GamificationService : IGamificationService
    {
        private readonly ICoreService _coreService;

        public GamificationService(ICoreService coreService)
        {
            _coreService = coreService;
        }

        public async Task CompleteGamificationStepAsync(GamificationExtensions.GamificationEvent step)
        {
            await _coreService.Core.CompleteGamificationStepAsync(step.ConvertToString());
        }
    }
}
