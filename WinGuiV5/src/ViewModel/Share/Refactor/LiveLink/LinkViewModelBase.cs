/*
 * Abstract base for live-link view models that keeps a link's identity (tresor id, link id,
 * relative path), its metric data and a progress flag as properties, and shows error dialogs
 * through the injected share host. Each setter returns early when the new value equals the current
 * one, so NotifyPropertyChanged runs only on a real change. Both error helpers build
 * CustomErrorParams and pass them to the host inside DispatcherExtensions.RunOnGui. Subclasses
 * must supply OnClose, which the close command calls.
 */
using System;
using GalaSoft.MvvmLight.Ioc;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using static WinGuiV5.Metrics.LiveLink.LiveLinkMetrics.Types;
using WinGuiV5.Model.Commands;
using WinGuiV5.Services;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.AsyncApiExtensions;

namespace WinGuiV5.ViewModel.Share.Refactor.LiveLink
{
    public abstract class LinkViewModelBase : ClosableViewModel
    {
        private TresorId _tresorId;
        private Id _linkId;
        private string _relPath;
        /// <summary>
        /// Shared with subclasses; every dialog and cancel in this class goes through it.
        /// </summary>
        protected readonly IShareHost _host;
        private LiveLinkMetricBase _metric;
        private MetricsSource _metricsSource;
        private bool _isInProgress;

        public TresorId TresorId
        {
            get => _tresorId;
            set
            {
                if (_tresorId == value)
                    return;

                _tresorId = value;
                NotifyPropertyChanged(nameof(TresorId));
            }
        }

        public Id LinkId
        {
            get => _linkId;
            set
            {
                if (_linkId == value)
                    return;

                _linkId = value;
                NotifyPropertyChanged(nameof(LinkId));

            }
        }

        public string RelPath
        {
            get => _relPath;
            set
            {
                // Ordinal comparison: "a" and "A" count as different paths, and null equals null,
                // so setting null twice notifies once.
                if (string.Equals(_relPath, value, StringComparison.Ordinal)) 
                    return;

                _relPath = value;
                NotifyPropertyChanged(nameof(RelPath));
            }
        }

        protected LinkViewModelBase(IShareHost host)
        {
            _host = host;
            // The lambda defers to the subclass's OnClose only when the command runs, not during
            // construction.
            CloseCommand = new DelegateCommand(_ => OnClose());
        }

        protected abstract void OnClose();

        public LiveLinkMetricBase Metric
        {
            get => _metric;
            set
            {
                // Static Equals treats two nulls as equal and otherwise uses the metric type's own
                // Equals.
                if (Equals(_metric, value))
                    return;

                _metric = value;
                NotifyPropertyChanged(nameof(Metric));
            }
        }

        public MetricsSource MetricsSource
        {
            get => _metricsSource;
            set
            {
                if (_metricsSource == value)
                    return;

                _metricsSource = value;
                NotifyPropertyChanged(nameof(MetricsSource));
            }
        }

        public bool IsInProgress
        {
            get => _isInProgress;
            set
            {
                if (_isInProgress == value)
                    return;

                _isInProgress = value;
                NotifyPropertyChanged(nameof(IsInProgress));
            }
        }

        public void ShowErrorState(string header, string text = null, string okText = null, Action<bool> okAction = null)
        {
            // With an okAction, OK calls it with true and leaves the host open; without one, OK
            // cancels the host.
            var okCommand = new DelegateCommand(_ =>
            {
                if (okAction != null)
                {
                    okAction(true);
                }
                else
                {
                    _host.Cancel();
                }
            });
            
            // Null text becomes an empty string and a null okText falls back to the OK resource
            // label.
            DispatcherExtensions.RunOnGui(() => _host.Error(new CustomErrorParams(header, text ?? string.Empty, okText ?? Properties.Resources.MessageBox_OK, true, null, false, null, okCommand)));
        }
        
        public void ShowUpgradeErrorState(string header, string text = null)
        {
            // The core service is resolved from the default IoC container at call time, and the
            // business check runs on the calling thread before the dialog is dispatched.
            var userspaceState = SimpleIoc.Default.GetInstance<ICoreService>().Cache.UserspaceState;

            var isBusiness = userspaceState.IsBusiness();
            
            DispatcherExtensions.RunOnGui(
                () =>
                {
                    // Business accounts get no visible OK button and a null OK label, so only
                    // Cancel shows; others get an Upgrade button.
                    _host.Error(new CustomErrorParams(
                        header,
                        text ?? string.Empty,
                        okText: isBusiness ? null : Properties.Resources.MessageBox_Upgrade,
                        isOkVisible: !isBusiness,
                        cancelText: Properties.Resources.MessageBox_Cancel,
                        isCancelVisible: true,
                        closeCommand: null,
                        okCommand: new AsyncDelegateCommand(async _ =>
                        {
                            // The host is cancelled only after the upgrade-site navigation has
                            // completed.
                            await CommonUtils.NavigateToUpgradeSiteAsync(UpgradeMetricsType.UpgradeMetrics_FileSizeLimit);
                            _host.Cancel();
                        }),
                        cancelCommand: new DelegateCommand(_ => _host.Cancel())));
                });
        }
    }
}
