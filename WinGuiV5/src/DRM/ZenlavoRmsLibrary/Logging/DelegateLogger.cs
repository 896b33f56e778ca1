/*
 * Adapts an Action<string> to ILogger: WrLine formats its arguments with string.Format and passes
 * the line on.
 */
using System;

namespace WinGuiV5.DRM.ZenlavoRmsLibrary.Logging
{
    public class DelegateLogger : ILogger
    {
        public Action<string> LogLineAction { get; protected set; }

        public DelegateLogger(Action<string> logLineAction)
        {
            LogLineAction = logLineAction;
        }

        public void WrLine(string format, params object[] args)
        {
            // With a null action nothing is formatted, so even a malformed format string does not
            // throw.
            if (LogLineAction == null)
                return;

            var line = string.Format(format, args);
            LogLineAction(line);
        }
    }
}
