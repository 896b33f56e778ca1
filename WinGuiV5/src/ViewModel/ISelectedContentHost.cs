using System;

namespace WinGuiV5.ViewModel
{
    /// <summary>
    /// Host of selectable content, notifies about selection changes.
    /// </summary>
    public interface ISelectedContentHost
    {
        ISelectedContentOperator GetSelectedContent();

        /// <summary>
        /// The host keeps a reference to every handler; a subscriber that no longer needs updates
        /// should unsubscribe, or it stays reachable.
        /// </summary>
        event Action<ISelectedContentOperator> SelectionChanged;
    }
}
