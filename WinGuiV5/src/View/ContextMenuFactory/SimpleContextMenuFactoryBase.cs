/*
 * Builds bare WPF context-menu parts that derived factories can override: an empty menu, a
 * separator, a menu item with header, enabled state, font weight and a command with its parameter,
 * and a parent item that holds child items.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using WinGuiV5.Utilities;

namespace WinGuiV5.View.ContextMenuFactory
{
    public class SimpleContextMenuFactoryBase
    {
        protected MetricsSource? Source { get; set; }

        protected virtual ContextMenu CreateContextMenu(object dataContext, string automationId = "")
        {
            return new ContextMenu();
        }

        protected virtual MenuItem CreateContextMenuItemWithChildren(string header,
            IEnumerable<MenuItem> children,
            string automationId = "",
            string image = "")
        {
            // The parent is built through the virtual CreateMenuItem, so an override of that
            // method also changes how parent items look. No command is attached, so the item only
            // opens its submenu.
            var menuItem = CreateMenuItem(header);
            // Children are added once each, in the order the sequence yields them. An empty
            // sequence gives a plain item with no submenu.
            foreach (var child in children)
            {
                menuItem.Items.Add(child);
            }            
            return menuItem;
        }

        protected virtual MenuItem CreateMenuItem(string header, 
            ICommand command = null, object commandParameter = null, string automationId = "",
            bool isEnabled = true, string image = "", 
            string foregroundBrushRes = null, bool isNew = false, bool isBold = false)
        {

            var menuItem = new MenuItem
            {
                Header = header,
                IsEnabled = isEnabled,
                FontWeight = isBold ? FontWeights.Bold : FontWeights.Normal,
                Command = command,
                CommandParameter = commandParameter,
            };
            return menuItem;
        }

        protected virtual Separator CreateSeparator()
        {
            return new Separator();
        }
    }
}
