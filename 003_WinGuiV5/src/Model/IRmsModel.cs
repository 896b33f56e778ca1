using System;
using System.Threading.Tasks;
using WinGuiV5.ViewModel;

namespace WinGuiV5.Model
{
    /// <summary>
    /// Office rights management (RMS) state of the signed-in user, as RmsModel keeps it: whether
    /// the user has DRM, whether it is set up on this machine, and the check that sets it up.
    /// </summary>
    public interface IRmsModel
    {
        event Action<RmsStateViewModel> RmsStateChanged;

        bool IsDrmUser { get; }

        bool IsDrmInitializedSuccessfully { get; }

        Task CheckAndInitRms(bool userInteracted, Action beforeInitingRms = null, bool forced = false);
    }
}
