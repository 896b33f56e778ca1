using System;

namespace Zenlavo.AsyncCore.ManagedWrapper
{
    /// <summary>
    /// EventArgs based delegate for core-specific events.
    /// </summary>
    public delegate void CoreDelegate<in T>(CoreBase core, T args) where T : EventArgs;
}
