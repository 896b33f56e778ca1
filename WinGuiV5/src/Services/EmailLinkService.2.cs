/*
 * Shows the email-link dialog for a file request link and hands the email-provider metric back to
 * the caller. A fresh view model is filled with the URL, title and metric and awaited as a dialog.
 */
namespace WinGuiV5.Services
{
  using System.Threading.Tasks;
  using GalaSoft.MvvmLight.Ioc;
  using Metrics;
  using Model.EmailLink;
  using Utilities;

  using ViewModel.EmailLink;

  public class EmailLinkService : IEmailLinkService
  {
    private readonly IDialogService _dialogService;

    public EmailLinkService(IDialogService dialogService)
    {
      _dialogService = dialogService;
    }

    public async Task<MetricProperty<string>> EmailFileRequestLinkAsync(string url, string title, MetricProperty<string> emailProviderMetric = null)
    {
      // With no metric passed in, a default named "email_provider" with value "do_not_send" is
      // used.
      var emailProviderMetricValue = emailProviderMetric ?? new MetricProperty<string>("email_provider", "do_not_send");

      // GetNewInstance gives a new view model on every call rather than the shared registered one.
      var vm = SimpleIoc.Default.GetNewInstance<EmailLinkViewModel>();
      var parameters = new EmailLinkModelParameters
      {
        LinkType = EmailLinkViewModel.LinkType.FileRequestLink,
        Url = url,
        Target = title,
        Metric = emailProviderMetricValue
      };

      await _dialogService.ShowDialogAsync(vm, new DialogParameters(), parameters);
      // Returns the same instance that went into the dialog parameters.
      return emailProviderMetricValue;
    }
  }
}
