/*
 * Declares emailing a file request link from its url and title, returning a string metric
 * property; the provider metric argument is optional and defaults to null.
 */
using System.Threading.Tasks;
using WinGuiV5.Metrics;

namespace WinGuiV5.Services
{
    public interface IEmailLinkService
    {
        Task<MetricProperty<string>> EmailFileRequestLinkAsync(string url, string title, MetricProperty<string> emailProviderMetric = null);
    }
}
