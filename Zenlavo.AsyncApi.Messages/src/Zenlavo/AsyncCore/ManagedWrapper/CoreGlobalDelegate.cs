using System;

namespace Zenlavo.AsyncCore.ManagedWrapper
{
    /// <summary>
    /// EventArgs-based delegate for global events.
    /// </summary>
    public delegate void CoreGlobalDelegate<in T>(T args) where T : EventArgs;
}
