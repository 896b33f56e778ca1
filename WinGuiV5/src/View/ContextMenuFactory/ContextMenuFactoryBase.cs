/*
 * Gives the context menu factories shared builders for menus, items, submenus and separators. Each
 * is styled from application resources by key and gets an automation id only when one is given.
 * The protected Source holds the metrics source a factory is building for. CreateMenuItem hands it
 * to commands as their parameter when no explicit one is passed, so a subclass sets Source before
 * adding items.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using WinGuiV5.Styles;
using WinGuiV5.Utilities;

namespace WinGuiV5.View.ContextMenuFactory
{
    public abstract class ContextMenuFactoryBase
    {
        /// <summary>
        /// Null until a subclass assigns it, so items created while it is null and without a
        /// parameter get a null command parameter.
        /// </summary>
        protected MetricsSource? Source { get; set; } = null;

        protected virtual System.Windows.Controls.ContextMenu CreateContextMenu(object dataContext, string automationId = "")
        {
            // Opens at the pointer, shifted up by 20 units, and is at least 160 wide to match the
            // width of submenu items.
            var cm = new System.Windows.Controls.ContextMenu
            {
                Style = (Style)App.Current.Resources["ZenlavoContextMenuStyle"],
                Placement = PlacementMode.Mouse,
                DataContext = dataContext,
                MinWidth = 160,
                VerticalOffset = -20,
            };

            if (!automationId.IsNullOrEmpty())
            {
                AutomationProperties.SetAutomationId(cm, automationId);
            }

            return cm;
        }

        protected virtual MenuItem CreateContextMenuItemWithChildren(string header, IEnumerable<MenuItem> children, string automationId = "", string image = "")
        {
            var cm = new MenuItem
            {
                Style = (Style)App.Current.Resources["ZenlavoContextMenuItemWithChildStyle"],
                Header = header,
                MinWidth = 160,
            };

            if (!automationId.IsNullOrEmpty())
            {
                AutomationProperties.SetAutomationId(cm, automationId);
            }

            if (!image.IsNullOrEmpty())
            {
                ContextMenuItemDependencies.SetInnerImage(cm, image);
            }

            // Children are added in the given order, and the sequence is enumerated once here.
            foreach (var child in children)
            {
                cm.Items.Add(child);
            }

            return cm;
        }

        protected virtual MenuItem CreateMenuItem(string header, ICommand command = null, object commandParameter = null, string automationId = "", bool isEnabled = true, string image = "",
            string foregroundBrushRes = null, bool isNew = false, bool isBold = false)
        {
            // CommandParameter falls back to Source only when commandParameter is null, so an
            // explicit value always wins.
            var cm = new MenuItem
            {
                Style = (Style)App.Current.Resources["ZenlavoContextMenuItemStyle"],
                Header = header,
                FontWeight = isBold ? FontWeights.Bold : FontWeights.Normal,
                Command = command,
                CommandParameter = commandParameter ?? Source,
                IsEnabled = isEnabled
            };

            if (!foregroundBrushRes.IsNullOrEmpty())
            {
                // A key that is missing or names something other than a Brush is ignored, and the
                // style's foreground stays.
                if (App.Current.Resources[foregroundBrushRes] is Brush foregoundBrush)
                {
                    cm.Foreground = foregoundBrush;
                }
            }

            // Set on every item, false by default, so the attached flag always has an explicit
            // value.
            ContextMenuItemDependencies.SetIsNew(cm, isNew);

            if (!automationId.IsNullOrEmpty())
            {
                AutomationProperties.SetAutomationId(cm, automationId);
            }
            
            if (!image.IsNullOrEmpty())
            {
                ContextMenuItemDependencies.SetInnerImage(cm, image);
            }

            return cm;
        }

        protected virtual Separator CreateSeparator()
        {
            return new Separator { Style = (Style) App.Current.Resources["SeparatorContextMenuStyle"] };
        }
    }
}
