/*
 * Builds the fixed texts of a premium-feature prompt, all in the constructor, from the user's
 * subscription plan and the feature topic. The properties are get-only, so no change notifications
 * follow. The plan picks the title and the subscription name placed into descriptions. The topic
 * picks the subtitle and description lines, and CooperativeLink also replaces the title.
 */
using Zenlavo.AsyncApi.Messages;
using WinGuiV5.Enums;
using WinGuiV5.Properties;

namespace WinGuiV5.ViewModel;

public class PremiumFeatureViewModel : ViewModelBase
{
    private UserspaceState.Types.SubscriptionType Plan { get; }

    private PremiumTopicType Topic { get; }

    public string Title { get; }

    public string Subtitle { get; }

    public string DescriptionFirstLine { get; }

    public string DescriptionSecondLine { get; }

    public PremiumFeatureViewModel(UserspaceState.Types.SubscriptionType plan, PremiumTopicType topic, bool? isAssignedUser = null)
    {
        Plan = plan;
        Topic = topic;
        // The free plan gets the PremiumFeature_Title_Premium text and paid plans get
        // PremiumFeature_Title_Exclusive; the local names follow the plan, not the resource.
        var free = Resources.PremiumFeature_Title_Premium;
        var premium = Resources.PremiumFeature_Title_Exclusive;
        var subscriptionFree = Resources.SubscriptionType_Free;
        var subscriptionPro = Resources.SubscriptionType_Pro;
        var subscriptionBusiness = Resources.SubscriptionType_Business;
        // Stays empty for any plan not matched below, which also leaves Title null.
        var subscription = "";
        switch (Plan)
        {
            case UserspaceState.Types.SubscriptionType.Free:
                Title = free;
                subscription = subscriptionFree;
                break;
            case UserspaceState.Types.SubscriptionType.ProPlan:
                Title = premium;
                subscription = subscriptionPro;
                break;
            case UserspaceState.Types.SubscriptionType.BusinessPlan:
                Title = premium;
                subscription = subscriptionBusiness;
                break;
        }

        switch (Topic)
        {
            case PremiumTopicType.Activity:
                Subtitle = Resources.PremiumFeature_Subtitle;
                // Description1 is a format string filled with the topic's display text and then
                // the subscription name. Example: a Pro plan with the Activity topic inserts the
                // Activity topic text and the Pro plan name.
                DescriptionFirstLine = string.Format(Resources.PremiumFeature_Description1, Resources.PremiumFeature_PremiumTopicType_Activity, subscription);
                DescriptionSecondLine = Resources.PremiumFeature_Description2;
                break;
            case PremiumTopicType.FileVersion:
                Subtitle = Resources.PremiumFeature_Subtitle;
                DescriptionFirstLine = string.Format(Resources.PremiumFeature_Description1, Resources.PremiumFeature_PremiumTopicType_FileVersion, subscription);
                DescriptionSecondLine = Resources.PremiumFeature_Description2;
                break;
            case PremiumTopicType.FileRequest:
                // The assigned-user texts apply only when the flag is explicitly true and the plan
                // is Business; a null flag or any other plan falls back to the generic texts.
                if (isAssignedUser.HasValue && isAssignedUser is true && Plan is UserspaceState.Types.SubscriptionType.BusinessPlan)
                {
                    Subtitle = Resources.PremiumFeature_AssignedUser_Subtitle;
                    DescriptionFirstLine = Resources.FRL_PremiumFeature_AssignedUser_Description;
                }
                else
                {
                    Subtitle = Resources.PremiumFeature_Subtitle;
                    DescriptionFirstLine = Resources.FRL_PremiumFeature_Description;
                }
                // File-request prompts show no second line.
                DescriptionSecondLine = null;
                break;
            // Restore, DownloadTrashed and CooperativeLink leave DescriptionSecondLine at its
            // default of null, as does any unlisted topic.
            case PremiumTopicType.Restore:
                Subtitle = Resources.PremiumFeature_Subtitle;
                DescriptionFirstLine = Resources.Restore_PremiumFeature_Description;
                break;
            case PremiumTopicType.DownloadTrashed:
                Subtitle = Resources.PremiumFeature_Subtitle;
                DescriptionFirstLine = Resources.DownloadTrashed_PremiumFeature_Description;
                break;
            case PremiumTopicType.CooperativeLink:
                // Replaces the plan-based title chosen above.
                Title = Resources.CooperativeLink_PremiumFeature_Title;
                Subtitle = Resources.CooperativeLink_PremiumFeature_Subtitle;
                DescriptionFirstLine = Resources.CooperativeLink_PremiumFeature_Description;
                break;
        }
    }
}
