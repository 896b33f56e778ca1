/*
 * Measures a block of code: timing starts in the constructor, and Dispose stops it and logs the
 * name with the elapsed time through the container's ILogger, without awaiting the log call.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using GalaSoft.MvvmLight.Ioc;
using WinGuiV5.Model;

namespace WinGuiV5.Utilities
{
    public class BlockStopwatch : IDisposable
    {
        private readonly Stopwatch _stopwatch;
        private readonly string _name;


        public BlockStopwatch(string name)
        {
            _name = name;
            _stopwatch = new Stopwatch();
            _stopwatch.Start();
        }

        public void Dispose()
        {
            _stopwatch.Stop();
            SimpleIoc.Default.GetInstance<ILogger>().LogAsync($"{_name} timer run for {_stopwatch.Elapsed}");
        }
    }
}
