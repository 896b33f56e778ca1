/*
 * Collects metric properties per flow as string dictionaries and posts them through
 * UserSessionLogger. A flow is seeded by AddFlow or AddOrUpdateFlow with a bag of default keys for
 * an ExtendedMetricsType. The UpdateProperty overloads then fill in values, but only for keys
 * already in that bag. ConvertParameters can reshape the bag for another metric type. SendMetrics
 * logs the metric with the bag and then forgets the flow. Most failures are written to
 * App.Current.Logger rather than thrown, so calls made out of order, such as an update before any
 * add, are logged and dropped.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace WinGuiV5.Utilities
{
    /// <summary>
    /// Both collections are instance fields, so flows seeded on one MetricsHelper instance cannot
    /// be seen, updated or sent through another.
    /// </summary>
    public class MetricsHelper
    {
        /// <summary>
        /// Per-flow property bags collected until SendMetrics posts and removes them; one bag per
        /// flow at a time.
        /// </summary>
        Dictionary<MetricsFlow, Dictionary<string, string>> savedProperties = new Dictionary<MetricsFlow, Dictionary<string, string>>();

        /// <summary>
        /// Flows started with sendImmediately: their SendMetrics sends the logs right away.
        /// </summary>
        HashSet<MetricsFlow> sendImmediatelyFlows = new HashSet<MetricsFlow>();

        /// <summary>
        /// Returns a fresh bag of every expected key with its default value; unknown metric types
        /// yield an empty bag, which makes every later UpdateProperty on that flow fail the key
        /// check.
        /// </summary>
        Dictionary<string, string> getDefaultProperties(ExtendedMetricsType metrics, string source = "", string type = "", string defaultaccesslog = "minimal")
        {
            // Metric types without a case below return this empty dictionary.
            var result = new Dictionary<string, string>();

            switch (metrics)
            {
                // LinkCreated has the widest bag: counts start at "0", flags at "no", result at
                // "success", and access_log takes the caller's default.
                case ExtendedMetricsType.LinkCreated:
                    result = new Dictionary<string, string>()
                    {
                        { "source", source },
                        { "files","0" },
                        { "folders","0" },
                        { "tresor","no" },
                        { "other_uploads","no" },
                        { "password","" },
                        { "expiration","" },
                        { "open_limit","" },
                        { "modified_expiration","no" },
                        { "modified_open_limit","no" },
                        { "modified_password","no" },
                        { "result","success" },
                        { "email_provider","" },
                        { "access_log",defaultaccesslog },
                        { "modified_access_log","no" }
                    };
                    break;
                // Holds only four keys. When a LinkCreated bag is converted, "type" is derived
                // from its tresor and folders values by ConvertParameters.
                case ExtendedMetricsType.LinkCopied:
                    result = new Dictionary<string, string>()
                    {
                        { "source", source },
                        { "other_uploads","no" },
                        { "type",type },
                        { "email_provider","" }
                    };
                    break;
                case ExtendedMetricsType.LinkModified:
                    result = new Dictionary<string, string>()
                    {
                        { "source", source },
                        { "type",type },
                        { "other_uploads","no" },
                        { "password","" },
                        { "expiration","" },
                        { "open_limit","" },
                        { "modified_expiration","no" },
                        { "modified_open_limit","no" },
                        { "modified_password","no" },
                        { "result","success" }

                    };
                    break;
                // The limit, expiry and reactivate flags start at "no" and stay that way unless
                // UpdateProperty sets them.
                case ExtendedMetricsType.LinkRevoked:
                    result = new Dictionary<string, string>()
                    {
                        { "source", source },
                        { "other_uploads","no" },
                        { "type", type },
                        { "bad_password_limit_exceeded","no" },
                        { "open_limit_exceeded","no" },
                        { "expired","no" },
                        { "reactivate","no" }

                    };
                    break;
                // Has no "source" or "type" key, so AddOrUpdateFlow's source and type arguments
                // have no effect on this bag.
                case ExtendedMetricsType.InvitationLinkCreated:
                    result = new Dictionary<string, string>()
                    {
                        { "count","" },
                        { "invite_message","" },
                        { "email_provider","" }
                    };
                    break;
                // Has "source" but no "type". Here result starts empty rather than "success".
                case ExtendedMetricsType.SyncThisFolder:
                    result = new Dictionary<string, string>()
                    {
                        { "already_synced","" },
                        { "depth","" },
                        { "source",source },
                        { "result", "" }
                    };
                    break;
            }

            return result;
        }

        /// <summary>
        /// Source is mapped through SourceToString, so an unmapped enum value becomes "undefined"
        /// in the bag.
        /// </summary>
        internal Dictionary<string, string> GetDefaultProperties(ExtendedMetricsType metrics, MetricsSource source, string type = "", string defaultaccesslog = "minimal")
        {
            return getDefaultProperties(metrics, SourceToString(source), type, defaultaccesslog);
        }

        /// <summary>
        /// The metrics argument is used only when the flow is new. An existing bag keeps its keys
        /// even if a different metric type is passed.
        /// </summary>
        internal void AddOrUpdateFlow(MetricsFlow flow, ExtendedMetricsType metrics, string source = "", string type = "", string defaultaccesslog = "minimal")
        {
            try
            {
                // An existing flow keeps its collected values; only a non-empty source or type
                // replaces the stored one.
                if (savedProperties.ContainsKey(flow))
                {
                    // The ContainsKey checks matter because the dictionary setter would otherwise
                    // add a key. That key would then pass later UpdateProperty checks for a bag
                    // that never had it.
                    if (savedProperties[flow].ContainsKey("source") && !string.IsNullOrEmpty(source))
                        savedProperties[flow]["source"] = source;

                    if (savedProperties[flow].ContainsKey("type") && !string.IsNullOrEmpty(type))
                        savedProperties[flow]["type"] = type;

                    // access_log is always overwritten, even with the default "minimal", unlike
                    // source and type.
                    if (savedProperties[flow].ContainsKey("access_log"))
                    {
                        savedProperties[flow]["access_log"] = defaultaccesslog;
                    }
                }
                else
                {
                    // A new flow created here never touches sendImmediatelyFlows, so any earlier
                    // flag from AddFlow stays in place.
                    savedProperties.Add(flow, getDefaultProperties(metrics, source, type, defaultaccesslog));
                }
            } catch(Exception e)
            {
                App.Current.Logger.LogError("AddOrUpdateFlow error", e);
            }
        }

        /// <summary>
        /// No access-log argument is passed, so an existing bag with access_log is reset to
        /// "minimal".
        /// </summary>
        internal void AddOrUpdateFlow(MetricsFlow flow, ExtendedMetricsType metrics, MetricsSource source, string type = "")
        {
            AddOrUpdateFlow(flow, metrics, SourceToString(source), type);
        }

        /// <summary>
        /// Unlike AddOrUpdateFlow, this discards any values already collected for the flow.
        /// </summary>
        internal void AddFlow(MetricsFlow flow, ExtendedMetricsType metrics, string source = "", string type = "", string defaultaccesslog = "minimal", bool sendImmediately = false)
        {
            try
            {
                // The old bag is removed first because Dictionary.Add throws on a duplicate key.
                if (savedProperties.ContainsKey(flow))
                    savedProperties.Remove(flow);

                savedProperties.Add(flow, getDefaultProperties(metrics, source, type, defaultaccesslog));
                // The flag is per flow. A later AddFlow without sendImmediately clears one set
                // earlier.
                if (sendImmediately) sendImmediatelyFlows.Add(flow); else sendImmediatelyFlows.Remove(flow);
            }
            catch(Exception e)
            {
                App.Current.Logger.LogError("AddFlow error", e);
            }
        }

        internal void AddFlow(MetricsFlow flow, ExtendedMetricsType metrics, MetricsSource source, string type = "", bool sendImmediately = false)
        {
            // The access log always takes its "minimal" default through this overload.
            AddFlow(flow, metrics, SourceToString(source), type, sendImmediately: sendImmediately);
        }


        /// <summary>
        /// Both existence checks run outside the try, and each failure logs a fixed message without
        /// the flow or key.
        /// </summary>
        internal void UpdateProperty(MetricsFlow flow, string key, string value)
        {
            // Only keys created by getDefaultProperties can be set; unknown keys are logged and
            // dropped.
            if(!savedProperties.ContainsKey(flow))
            {
                App.Current.Logger.LogError("SavedProperties does not contain flow");
                return;
            }

            if(!savedProperties[flow].ContainsKey(key))
            {
                App.Current.Logger.LogError("SavedProperties flow does not contain key");
                return;
            }

            try
            {
                // The value is stored as given, including null or empty strings.
                savedProperties[flow][key] = value;
            }
            catch(Exception e)
            {
                App.Current.Logger.LogError("UpdateProperty error", e);
            }
        }

        internal void UpdateProperty(MetricsFlow flow, string key, bool boolValue)
        {
            // Booleans are stored as "yes"/"no" to match the defaults.
            UpdateProperty(flow, key, boolValue ? "yes" : "no");
        }

        /// <summary>
        /// Stored via ToString, e.g. 12 becomes "12", so counts such as "files" replace their "0"
        /// default.
        /// </summary>
        internal void UpdateProperty(MetricsFlow flow, string key, int intValue)
        {
            UpdateProperty(flow, key, intValue.ToString());
        }

        /// <summary>
        /// Key and value are forwarded unchanged, so the same key check applies to the pair's key.
        /// </summary>
        internal void UpdateProperty(MetricsFlow flow, KeyValuePair<string, string> property)
        {
            UpdateProperty(flow, property.Key, property.Value);
        }

        internal void SendMetrics(MetricsFlow flow, ExtendedMetricsType metrics, bool sendImmediately = false)
        {
            // HashSet.Remove returns true only if the flow was flagged. A flag set by AddFlow is
            // therefore honoured once and cleared, even when the send below fails.
            sendImmediately |= sendImmediatelyFlows.Remove(flow);
            try
            {
                // Without collected properties the metric is still logged, just without its
                // property bag.
                if (!savedProperties.ContainsKey(flow))
                {
                    App.Current.Logger.LogError("SavedProperties does not contain flow");
                    // Only the metric type is logged, and there is no bag to remove.
                    UserSessionLogger.Instance.LogMetricAlways(metrics, sendImmediately);
                    return;
                }

                // If this call throws, the catch skips the removal below and the bag stays stored
                // for the flow.
                UserSessionLogger.Instance.LogMetricAlways(metrics, savedProperties[flow], sendImmediately);
                // Removing the flow after sending means the next AddOrUpdateFlow starts from
                // defaults again.
                savedProperties.Remove(flow);
            } catch (Exception e)
            {
                App.Current.Logger.LogError("Failed to sent metrics from helper", e);
            }
        }

        /// <summary>
        /// The "gkf_schema_version" metrics property: "3" for a V3 tresor, else "2".
        /// </summary>
        internal static KeyValuePair<string, string> GetGkfSchemaVersionMetricsProperty(bool isV3)
        {
            return new KeyValuePair<string, string>("gkf_schema_version", isV3 ? "3" : "2");
        }

        /// <summary>
        /// Maps each known source to its lowercase underscore name, e.g. DetailsMore gives
        /// "details_more".
        /// </summary>
        internal static string SourceToString(MetricsSource source)
        {
            string result = "";

            switch (source)
            {
                case MetricsSource.ContextMenu:
                    result = "context_menu";
                    break;
                case MetricsSource.ContextMenuCloudBrowser:
                    result = "context_menu_cloudbrowser";
                    break;
                case MetricsSource.ContextMenuLinks:
                    result = "context_menu_links";
                    break;
                case MetricsSource.DetailsButton:
                    result = "details_button";
                    break;
                case MetricsSource.DetailsMore:
                    result = "details_more";
                    break;
                case MetricsSource.Details:
                    result = "details";
                    break;
                case MetricsSource.ShellExtension:
                    result = "shell_extension";
                    break;
                case MetricsSource.Share:
                    result = "share";
                    break;
                case MetricsSource.NewLinkButton:
                    result = "new_link_button";
                    break;
                case MetricsSource.Outlook:
                    result = "outlook";
                    break;
                case MetricsSource.DropOnLinks:
                    result = "drop_on_links";
                    break;
                // Unmapped sources are logged and reported as "undefined" instead of failing.
                default:
                    // Concatenation uses the enum's ToString, which gives the member name, or the
                    // number for an undefined value.
                    App.Current.Logger.LogError("Unhandled MetricsSource: " + source);
                    result = "undefined";
                    break;
            }

            return result;
        }

        /// <summary>
        /// Replaces a flow's bag with one shaped for another metric type. It returns without change
        /// when both types match or the flow has no bag.
        /// </summary>
        internal void ConvertParameters(ExtendedMetricsType from, ExtendedMetricsType to, MetricsFlow flow)
        {
            if (from == to || !savedProperties.ContainsKey(flow))
                return;

            // Kept as null until the stored bag is read, so the conversion below never runs
            // without one.
            Dictionary<string, string> pars = null;

            try 
            {
                pars = savedProperties[flow];
            } 
            catch(Exception)
            {
                App.Current.Logger.LogError("Couldn't get saved props for flow");
                return;
            }

            // Defaults are built without source or type, so they are empty until copied from the
            // old bag.
            var res = getDefaultProperties(to);

            try
            {
                // If the stored bag already has every target key it is left as it is.
                if(res.All(x=>pars.ContainsKey(x.Key)))
                {
                    // Returning here skips the final assignment, so the existing bag is kept along
                    // with any extra keys.
                    return;
                }
                else if (from  == ExtendedMetricsType.LinkCreated && to == ExtendedMetricsType.LinkCopied)
                {
                    // Each read uses the indexer, so a bag lacking a key such as "tresor" throws
                    // KeyNotFoundException. Values copied before that point stay in res.
                    res["source"] = pars["source"];
                    res["other_uploads"] = pars["other_uploads"];

                    // Derives type: tresor wins, then any non-zero folder count means "folder",
                    // else "file"; e.g. tresor "no", folders "3" gives "folder".
                    var is_tresor = pars["tresor"] == "yes";
                    var folders = pars["folders"];
                    // Both an empty string and "0" count as no folders, e.g. folders "" with
                    // tresor "no" gives "file".
                    var greater_than0 = !String.IsNullOrEmpty(folders) && folders != "0";

                    // tresor "yes" gives "tresor" whatever the folder count.
                    res["type"] = is_tresor ? "tresor" : (greater_than0 ? "folder" : "file");
                    res["email_provider"] = pars["email_provider"];
                }
                else
                {
                    // For unsupported conversions the flow still ends up holding the target
                    // defaults, losing earlier values.
                    App.Current.Logger.LogError(string.Format("Couldn't convert parameters from {0} to {1}", from.ToString(), to.ToString()));
                }

            }
            catch(Exception e)
            {
                // The message is logged together with the exception, and execution continues to
                // the assignment below.
                App.Current.Logger.LogError("ConvertParameters error", e);
            }

            // Also reached after an exception, so a partly filled target bag replaces the old one.
            savedProperties[flow] = res;
        }
    }
}
