/*
 * Opens the email-link dialog for a file request link and hands back the metric object that was
 * passed to that dialog. Because the returned metric is the same instance given to the dialog, any
 * change the dialog makes to it is visible to the caller.
 */
using System;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Ioc;
using WinGuiV5.Metrics;
using WinGuiV5.Model.EmailLink;
using WinGuiV5.Utilities;
using WinGuiV5.ViewModel.EmailLink;

namespace WinGuiV5.Services
{
    public class EmailLinkService : IEmailLinkService
    {
        private readonly IDialogService _dialogService;

        public EmailLinkService(IDialogService dialogService)
        {
            _dialogService = dialogService;
        }

        public async Task<MetricProperty<string>> EmailFileRequestLinkAsync(string url, string title,
            MetricProperty<string> emailProviderMetric = null)
        {
            // Without a caller-supplied metric, an "email_provider" metric starting at
            // "do_not_send" is used.
            var metric = emailProviderMetric ?? new MetricProperty<string>("email_provider", "do_not_send");

            // Each call gets a fresh view model instead of a shared one.
            var viewModel = SimpleIoc.Default.GetNewInstance<EmailLinkViewModel>();

            await _dialogService.ShowDialogAsync(
                viewModel,
                new DialogParameters(),
                new EmailLinkModelParameters
                {
                    LinkType = EmailLinkViewModel.LinkType.FileRequestLink,
                    Url = url,
                    Target = title,
                    Metric = metric
                }
            );
            return metric;
        }
    }
}
