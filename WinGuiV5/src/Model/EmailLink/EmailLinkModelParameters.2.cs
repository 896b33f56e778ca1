/*
 * Carries the inputs for an email-link model: link kind, URL, target, recipients and a metric.
 * Target starts as an empty string rather than null.
 */
using System.Collections.Generic;
using WinGuiV5.Metrics;
using WinGuiV5.ViewModel.EmailLink;

namespace WinGuiV5.Model.EmailLink
{
    public class EmailLinkModelParameters : IModelInputParameters
    {
        public EmailLinkViewModel.LinkType LinkType { get; set; }

        public string Url { get; set; }

        public string Target { get; set; } = "";

        public IEnumerable<string> Recipients { get; set; }

        public MetricProperty<string> Metric { get; set; }
    }
}
