/*
 * Bundles the data for one emailed link: the tresor's id and name, the relative path, the URL and
 * the link type.
 */
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;

namespace WinGuiV5.Model
{
    public class MyEmailLinkEmailViewModel : EmailLinkInputParameters.IEmailLinkEmailViewModel
    {
        public TresorId TresorId { get; set; }

        public string TresorName { get; set; }

        public string RelPath { get; set; }

        public string Url { get; set; }

        public ViewModel.LinkTypes LinkType { get; set; }
    }
}
