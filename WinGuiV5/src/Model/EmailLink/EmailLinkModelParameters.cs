/*
 * Carries the inputs for an email-link model: the link type, URL, recipients, a metric, and a
 * target that defaults to an empty string.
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
		public IEnumerable<string> Recipients { get; set; }
		public string Target { get; set; } = "";
		public MetricProperty<string> Metric { get; set; }
	}
}
