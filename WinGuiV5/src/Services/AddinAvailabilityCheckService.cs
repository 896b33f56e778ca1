/*
 * Starts a background loop, guarded by a lock and a cancellation token, that repeatedly detects
 * the Outlook add-in state and shows a dialog when it is missing or disabled. Detection runs off
 * the GUI thread and the dialog is marshalled back to it. A metric is logged before each dialog.
 * The loop, EnforceCheck and ShowForcedAsync all share _lastShown and _doNotShowAgain, and
 * ResetAsync clears both.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Ioc;
using WinGuiV5.Services;
using WinGuiV5.Utilities;
using WinGuiV5.ViewModel;

namespace WinGuiV5.Outlook
{
    /// <summary>
    /// Checks at CheckFrequency whether Outlook has the add-in and, when it is missing or
    /// disabled, offers it (AddinAvailabilityViewModel). The dialog comes at most once per dialog
    /// interval (none by default; DialogService throttles popups anyway), and never again once the
    /// user ticked "don't show again".
    /// </summary>
    public class AddinAvailabilityCheckService : IAddinAvailabilityCheckService
    {
        private readonly object _lock = new object();
        private TimeSpan _checkFrequency = Consts.PopupFrequency;
        private TimeSpan _dialogShowFrequency = TimeSpan.Zero;
        private DateTime _lastShown = DateTime.MinValue;
        private bool _doNotShowAgain;
        private CancellationTokenSource _loopToken;

        public Task StartServiceAsync()
        {
            CancellationTokenSource token;
            lock (_lock)
            {
                // Only one loop runs at a time. Once stopped with doNotShowAgain, it cannot start
                // again until ResetAsync clears the flag.
                if (_loopToken != null || _doNotShowAgain)
                {
                    return Task.CompletedTask;
                }

                token = _loopToken = new CancellationTokenSource();
            }

            TaskUtilities.FireAndForgetQuietAsync(LoopAsync(token.Token));
            return Task.CompletedTask;
        }

        public void StopService(bool doNotShowAgain = false)
        {
            lock (_lock)
            {
                // The |= keeps an earlier opt-out when a later stop passes false. Nulling the
                // source lets StartServiceAsync create a fresh loop.
                _doNotShowAgain |= doNotShowAgain;
                _loopToken?.Cancel();
                _loopToken = null;
            }
        }

        public async Task EnforceCheck()
        {
            await CheckAndShowAsync(false);
        }

        public Task ResetAsync()
        {
            lock (_lock)
            {
                _doNotShowAgain = false;
                _lastShown = DateTime.MinValue;
            }

            return Task.CompletedTask;
        }

        public async Task ShowForcedAsync()
        {
            await CheckAndShowAsync(true);
        }

        public void SetDialogShowFrequencyInterval(TimeSpan timeout)
        {
            _dialogShowFrequency = timeout;
        }

        public void SetCheckFrequency(TimeSpan check)
        {
            _checkFrequency = check;
        }

        private async Task LoopAsync(CancellationToken token)
        {
            while (!token.IsCancellationRequested)
            {
                await CheckAndShowAsync(false);
                // _checkFrequency is read on every pass, so SetCheckFrequency takes effect at the
                // next wait. Cancelling makes this delay throw, which ends the loop.
                await Task.Delay(_checkFrequency, token);
            }
        }

        private static AddinState DetectState()
        {
            if (!OutlookHelpers.IsOutlookInstalled())
            {
                // Without Outlook, Unset makes CheckAndShowAsync return without any dialog.
                return AddinState.Unset;
            }

            switch (OutlookHelpers.IsOutlookPluginInstalled())
            {
                case OutlookInstallationResult.Installed:
                    return AddinState.Operational;
                case OutlookInstallationResult.NotInstalled:
                    return AddinState.NotInstalled;
                // Any other plugin result counts as disabled.
                default:
                    return AddinState.Disabled;
            }
        }

        /// <summary>
        /// forced shows the dialog for a missing or disabled add-in regardless of the interval and
        /// of "don't show again".
        /// </summary>
        private async Task CheckAndShowAsync(bool forced)
        {
            var state = await Task.Run(() => DetectState());
            if (state != AddinState.NotInstalled && state != AddinState.Disabled)
            {
                return;
            }

            // For example, with a one-hour interval, a check 30 minutes after a show returns here.
            // With the default zero interval, the time test never blocks.
            if (!forced && (_doNotShowAgain || DateTime.Now - _lastShown < _dialogShowFrequency))
            {
                return;
            }

            // The time is recorded before the awaits, so a check that starts meanwhile already
            // sees it.
            _lastShown = DateTime.Now;
            await SimpleIoc.Default.GetInstance<IMetricsLogger>().LogMetricAsync(ExtendedMetricsType.AddinAvailabilityWindowShow, new Dictionary<string, string>
            {
                { "state", state.ToString() }
            });
            // The view model is told whether the add-in is disabled or only missing.
            await DispatcherExtensions.RunOnGuiAsync(() =>
                SimpleIoc.Default.GetInstance<IDialogService>().ShowDialogAsync(new AddinAvailabilityViewModel(state == AddinState.Disabled)));
        }
    }
}
