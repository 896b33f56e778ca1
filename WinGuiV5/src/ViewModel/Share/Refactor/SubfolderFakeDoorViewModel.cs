/*
 * Backs a one-off prompt shown for a subfolder. Building it logs an opened metric. Both of its
 * commands end by handing the host a ShareFolderParameter made from the tresor, path and source in
 * the constructor's parameter. The learn-more command first opens a support web page and logs a
 * click metric. Metric calls are started without being awaited, so neither construction nor a
 * command waits for logging.
 */
using System.Windows.Input;
using WinGuiV5.Model;
using WinGuiV5.Model.Commands;
using WinGuiV5.Services;
using WinGuiV5.Utilities;
using WinGuiV5.ViewModel.Share.Refactor.Params;

namespace WinGuiV5.ViewModel.Share.Refactor
{
    internal class SubfolderFakeDoorViewModel : ViewModelBase
    {
        private readonly IShareHost _host;
        private readonly IMetricsLogger _metricService;

        private ICommand learnMoreCommand;
        public ICommand LearnMoreCommand
        {
            get => learnMoreCommand;
            set
            {
                if (object.Equals(learnMoreCommand, value))
                {
                    return;
                }

                learnMoreCommand = value;
                NotifyPropertyChanged(nameof(LearnMoreCommand));
            }
        }

        private ICommand okCommand;
        public ICommand OkCommand
        {
            get => okCommand;
            set
            {
                if (object.Equals(okCommand, value))
                {
                    return;
                }

                okCommand = value;
                NotifyPropertyChanged(nameof(OkCommand));
            }
        }

        /// <summary>
        /// Leaves the host, metrics logger and both commands null, so nothing bound to this
        /// instance can run.
        /// </summary>
        public SubfolderFakeDoorViewModel()
        {
        }


        public SubfolderFakeDoorViewModel(IShareHost host, IMetricsLogger metricService, SubfolderFakeDoorParameter parameter)
        {
            _host = host;
            _metricService = metricService;
            
            _metricService.LogMetricAsync(ExtendedMetricsType.SubfolderFakeDoorOpened).FireAndForgetQuietAsync();
            
            OkCommand = new DelegateCommand(_ =>
            {
                _host.ShareFolder(new ShareFolderParameter(parameter.TresorId, parameter.RelPath, parameter.Source));
            });
            
            // Opens the page and logs before navigating, so the page and the metric still happen
            // even though the view then moves on exactly as OK does.
            LearnMoreCommand = new DelegateCommand(_ =>
            {
                CommonUtils.NavigateToWebsite("https://support.example/r/migration-to-nextgen-folder", UTMsource.App);
                _metricService.LogMetricAsync(ExtendedMetricsType.SubfolderFakeDoorLearnMoreClicked).FireAndForgetQuietAsync();
                _host.ShareFolder(new ShareFolderParameter(parameter.TresorId, parameter.RelPath, parameter.Source));
            });
        }
    }
}
