#region Using Directives

using System.Collections.Generic;
using WinGuiV5.Utilities.CSharpExtensions;

#endregion

namespace WinGuiV5.Services
{
    /// <summary>
    /// The utm_source, utm_medium and utm_campaign query parameters of a link, each the
    /// Description of its enum member.
    /// </summary>
    public class UTMparameters
    {
        public UTMparameters(UTMsource source, UTMmedium medium, UTMcampaign campaign)
        {
            Source = source;
            Medium = medium;
            Campaign = campaign;
        }

        public UTMsource Source { get; }

        public UTMmedium Medium { get; }

        public UTMcampaign Campaign { get; }

        public IDictionary<string, string> ToDictionary()
        {
            return new Dictionary<string, string>
            {
                { "utm_source", Source.GetDescription() },
                { "utm_medium", Medium.GetDescription() },
                { "utm_campaign", Campaign.GetDescription() }
            };
        }
    }
}
