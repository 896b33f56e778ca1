/*
 * Abstracts a notification-area icon behind visibility, icon and tooltip changes, balloon tips, a
 * replaceable context menu with child items, and click and menu events; since it extends
 * IDisposable, whoever holds the instance is responsible for disposing it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace WinGuiV5.Utilities
{
    internal interface IZenlavoNotifyIcon : IDisposable
    {
        bool IsVisible { get; set; }

        void SetContextMenu(ContextMenu menu, bool disposePrevious = true);

        void SetItemsForMenuItem(MenuItem targetItem, MenuItem[] childItems);

        void ShowBalloonTip(string title, string text, int timeoutMs, BalloonIcon symbol);

        void DisposeMenuItemsOfMenuItem(MenuItem menuitem);

        string GetSystrayToolTipText();

        void ChangeIcon(Icon icon);

        void ChangeToolTipText(string newToolTipText, string errorText);

        event EventHandler ToolTipClicked;

        event EventHandler ContextMenuClosed;

        event EventHandler DoubleClick;

        event EventHandler LeftClick;

        event EventHandler BeforeContextMenuOpen;
    }
}
