/*
 * Builds the title, subtitle and two description lines of a premium-feature notice once, in the
 * constructor, from a subscription plan and a topic. The text properties are get-only, so they
 * never change afterwards. The plan chooses the title and the plan name inserted into the
 * descriptions; the topic chooses the subtitle and the description texts.
 */
using Zenlavo.AsyncApi.Messages;
using WinGuiV5.Enums;
using WinGuiV5.Properties;

namespace WinGuiV5.ViewModel
{
    public class PremiumFeatureViewModel : ViewModelBase
    {
        /// <summary>
        /// Plan and Topic are read only inside the constructor.
        /// </summary>
        private UserspaceState.Types.SubscriptionType Plan { get; }

        private PremiumTopicType Topic { get; }

        public string Title { get; }
        public string Subtitle { get; }

        public string DescriptionFirstLine { get; }

        public string DescriptionSecondLine { get; }

        public PremiumFeatureViewModel(UserspaceState.Types.SubscriptionType plan, PremiumTopicType topic, bool? isAssignedUser = null)
        {
            this.Plan = plan;
            this.Topic = topic;

            var titlePremium = Resources.PremiumFeature_Title_Premium;
            var titleExclusive = Resources.PremiumFeature_Title_Exclusive;

            var planFree = Resources.SubscriptionType_Free;
            var planPro = Resources.SubscriptionType_Pro;
            var planBusiness = Resources.SubscriptionType_Business;

            string requiredPlanName = null;

            //title
            switch (Plan)
            {
                case UserspaceState.Types.SubscriptionType.Free:
                    Title = titlePremium;
                    requiredPlanName = planFree;
                    break;
                case UserspaceState.Types.SubscriptionType.Pro:
                    Title = titleExclusive;
                    requiredPlanName = planPro;
                    break;
                case UserspaceState.Types.SubscriptionType.Business:
                    Title = titleExclusive;
                    requiredPlanName = planBusiness;
                    break;
            }

            switch (Topic)
            {
                // Activity and FileVersion share one template, with the topic name as the first
                // argument and the plan name as the second. For example, Pro with FileVersion
                // inserts the file-version topic text and the Pro name. A null plan name is
                // inserted by string.Format as empty text.
                case PremiumTopicType.Activity:
                    Subtitle = Resources.PremiumFeature_Subtitle;
                    DescriptionFirstLine = string.Format(Resources.PremiumFeature_Description1, Resources.PremiumFeature_PremiumTopicType_Activity, requiredPlanName);
                    DescriptionSecondLine = Resources.PremiumFeature_Description2;
                    break;
                case PremiumTopicType.FileVersion:
                    Subtitle = Resources.PremiumFeature_Subtitle;
                    DescriptionFirstLine = string.Format(Resources.PremiumFeature_Description1, Resources.PremiumFeature_PremiumTopicType_FileVersion, requiredPlanName);
                    DescriptionSecondLine = Resources.PremiumFeature_Description2;
                    break;
                case PremiumTopicType.FileRequest:
                    // Only an explicit true together with the Business plan selects the
                    // assigned-user texts; null or false falls through to the general texts.
                    if (isAssignedUser == true && Plan == UserspaceState.Types.SubscriptionType.Business)
                    {
                        Subtitle = Resources.PremiumFeature_AssignedUser_Subtitle;
                        DescriptionFirstLine = Resources.FRL_PremiumFeature_AssignedUser_Description;
                    }
                    else
                    {
                        Subtitle = Resources.PremiumFeature_Subtitle;
                        DescriptionFirstLine = Resources.FRL_PremiumFeature_Description;
                    }
                    // File-request notices have no second description line. A topic not listed in
                    // this switch leaves Subtitle and both description lines null.
                    DescriptionSecondLine = null;
                    break;
            }
        }
    }
}
