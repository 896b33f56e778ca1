/*
 * Carries the previous and new TriBool values of a change, and both can still be reassigned after
 * construction.
 */
using System;
using WinGuiV5.Converters;

namespace WinGuiV5.Controls
{
    public class TriBoolChangedEventArgs : EventArgs
    {
        public TriBool OldValue { get; set; }
        public TriBool NewValue { get; set; }

        public TriBoolChangedEventArgs(TriBool old, TriBool newVal)
        {
            OldValue = old;
            NewValue = newVal;
        }
    }
}
