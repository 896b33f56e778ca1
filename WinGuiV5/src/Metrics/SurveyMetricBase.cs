/*
 * Survey notification metrics, each logged under its class name with the current survey variant
 * attached.
 */
using GalaSoft.MvvmLight.Ioc;
using Newtonsoft.Json;
using System.Linq;
using WinGuiV5.Services;

namespace WinGuiV5.Metrics
{
    public class SurveyMetrics
    {
        public static class Types
        {
            public class SurveyMetricBase : MetricBase2
            {
                [JsonProperty("survey_variant")]
                public string SurveyVariant { get; set; } = "unset";

                public SurveyMetricBase()
                {
                    // ICoreService is resolved from SimpleIoc on every construction, so it must be
                    // registered first. The first available variant is used. A missing cache,
                    // state or list, an empty list, or a null first entry gives "unset".
                    SurveyVariant = SimpleIoc.Default.GetInstance<ICoreService>().Cache?.UserspaceState?
                                  .AvailableSurveyVariant?.FirstOrDefault() ?? "unset";
                }
            }

            /// <summary>
            /// These subclasses are empty, and Log sends their class names as distinct event names.
            /// </summary>
            public class Survey_Notification_Displayed : SurveyMetricBase
            {
            }

            public class Survey_Notification_TakeSurvey_Clicked : SurveyMetricBase
            {
            }

            public class Survey_Notification_Dismiss_Clicked : SurveyMetricBase
            {
            }
        }
    }
}
