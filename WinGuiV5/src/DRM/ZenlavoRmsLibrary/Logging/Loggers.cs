/*
 * Shared logger instances: NoLog drops every line and ConsoleLog writes each line to the console.
 */
using System;

namespace WinGuiV5.DRM.ZenlavoRmsLibrary.Logging
{
    public static class Loggers
    {
        public static ILogger NoLog = new DelegateLogger(null);
        public static ILogger ConsoleLog = new DelegateLogger(Console.WriteLine);
    }
}
