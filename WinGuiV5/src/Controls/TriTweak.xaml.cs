/*
 * Event data that pairs the previous and the new Converters.TriBool value of a change.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using static WinGuiV5.Converters.ObjectToTriStateBool;
using Windows = System.Windows;

namespace WinGuiV5.Controls
{
    public class TriBoolChangedEventArgs : EventArgs
    {
        public Converters.TriBool OldValue { get; set; }
        public Converters.TriBool NewValue { get; set; }
        /// <summary>
        /// Stores both values as given, and the properties stay settable afterwards.
        /// </summary>
        public TriBoolChangedEventArgs(Converters.TriBool old, Converters.TriBool newVal)
        {
            OldValue = old;
            NewValue = newVal;
        }
    }
}
