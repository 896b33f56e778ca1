/*
 * Visibility choices; CollapseIfNull is 0, so it is the default.
 */
using System.Windows;
using Zenlavo.AsyncCore.ManagedWrapper;

namespace WinGuiV5.ViewModel
{
    public enum VisibilityRule { CollapseIfNull, HideIfNull, Visible, Hidden, Collapsed }
}
