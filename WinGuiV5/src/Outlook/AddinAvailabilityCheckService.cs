/*
 * Declares a service that tracks the add-in's state as an AddinState. It has start, stop, reset,
 * forced check and forced dialog calls, plus setters for how often it checks and how often it
 * shows its dialog.
 */
using System;
using System.Threading.Tasks;

namespace WinGuiV5.Outlook
{
    /// <summary>
    /// Unset comes first, so it is the enum's default value.
    /// </summary>
    public enum AddinState
    {
        Unset,
        NotInstalled,
        Disabled,
        Operational
    }

    public interface IAddinAvailabilityCheckService
    {
        Task StartServiceAsync();

        void StopService(bool doNotShowAgain = false);

        Task EnforceCheck();

        Task ResetAsync();

        Task ShowForcedAsync();

        void SetDialogShowFrequencyInterval(TimeSpan timeout);

        void SetCheckFrequency(TimeSpan check);
    }
}
