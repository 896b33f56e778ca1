/*
 * Base class for file-request coachmark tours that adds metric logging and a guarded close to
 * CoachmarkHandler. Subclasses override Flow and call LogAction. LogAction sends one
 * FileRequestCoachmarks metric holding the flow, the step name, the step numbers and the action
 * text. A failure while sending is caught and logged rather than thrown to the caller.
 */
using System;
using System.Collections.Generic;
using WinGuiV5.ZenlavoModel;
using WinGuiV5.Utilities;
using WinGuiV5.Windows;

namespace WinGuiV5.View.Tutorials
{
    public abstract class FileRequestCoachmarksBase : CoachmarkHandler
    {
        protected enum Action
        {
            PopoverAppeared,
            ActionPerformed,
            Cancelled
        }

        protected FileRequestCoachmarksBase(WindowHost coachWindow): base(coachWindow, false)
        {
        }
        
        protected virtual void LogAction(string step, int actualStep, int totalSteps, Action action)
        {
            try
            {
                UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.FileRequestCoachmarks, new Dictionary<string, string>
                {
                    {"flow", Flow},
                    {"step", step},
                    {"actual_step", actualStep.ToString()},
                    {"total_steps", totalSteps.ToString()},
                    {"action", ConvertActionToString(action)}
                });
            }
            catch (Exception e)
            {
                App.Current.Logger.LogErrorAsync("Failed to log coachmarks metrics", e).FireAndForgetQuietAsync();
            }
        }

        /// <summary>
        /// Any exception from closing is swallowed, so callers such as a step switch go on to show
        /// the next popup.
        /// </summary>
        public void CloseAll()
        {
            try
            {
                CloseAllSimpleContents();
            }
            catch
            {
                // ignored
            }
        }

        private string ConvertActionToString(Action action)
        {
            switch (action)
            {
                case Action.PopoverAppeared:
                    return "popover_appeared";
                case Action.ActionPerformed:
                    return "action_performed";
                case Action.Cancelled:
                    return "cancelled";
                default:
                    // Reached only for values outside the three enum members, which then log an
                    // empty action.
                    return string.Empty;
            }
        }

        /// <summary>
        /// Subclasses that do not override this report "undefined" as the flow.
        /// </summary>
        protected virtual string Flow => "undefined";
    }
}
