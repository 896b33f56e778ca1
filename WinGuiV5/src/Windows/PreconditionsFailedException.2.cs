using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Threading;
using Zenlavo.Windows.Services;

namespace WinGuiV5.Windows
{
    /// <summary>
    /// This class describes an Exception when the operation's preconditions are not fullfilled.
    /// </summary>
    public class PreconditionsFailedException : System.Exception
    {
        /// <summary>
        /// Constructor of the expection.
        /// </summary>
        public PreconditionsFailedException(System.String message) : base(message) { }
    }
}
