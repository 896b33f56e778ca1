using System;

namespace WinGuiV5.ViewModel
{
    /// <summary>
    /// Describes a host that holds a selected content.
    /// </summary>
    public interface ISelectedContentHost
    {
        /// <summary>
        /// SelectionChanged passes the new selection, so handlers need not call GetSelectedContent
        /// again.
        /// </summary>
        ISelectedContentOperator GetSelectedContent();

        event Action<ISelectedContentOperator> SelectionChanged;
    }
}
