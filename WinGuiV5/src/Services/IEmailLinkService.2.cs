/*
 * Declares emailing a file request link. It takes an optional provider metric and returns a string
 * metric property.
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
