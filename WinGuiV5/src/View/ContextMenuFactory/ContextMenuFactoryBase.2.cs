/*
 * Supplies the building blocks the context menu factories here share: a styled, mouse-placed menu,
 * plain and nested menu items, and separators, all styled from application resources. Source is
 * state shared with subclasses. CreateMenuItem uses it as the command parameter whenever the
 * caller passes none, so a factory must set Source before creating items for it to take effect.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using WinGuiV5.Services;
using WinGuiV5.Styles;
using WinGuiV5.Utilities;

namespace WinGuiV5.View.ContextMenuFactory
{
    public abstract class ContextMenuFactoryBase
    {
        /// <summary>
        /// Stays null until a subclass assigns it; an item created while it is null and without an
        /// explicit parameter gets a null command parameter.
        /// </summary>
        protected MetricsSource? Source { get; set; }

        protected virtual ContextMenu CreateContextMenu(object dataContext, string automationId = "")
        {
            // The menu opens at the mouse position, shifted up by 20 units, and is at least 160
            // units wide.
            var cm = new ContextMenu
            {
                Style = (Style) App.Current.Resources["ZenlavoContextMenuStyle"],
                Placement = PlacementMode.Mouse,
                DataContext = dataContext,
                MinWidth = 160,
                VerticalOffset = -20
            };

            // An empty id leaves the automation id unset.
            if (!automationId.IsNullOrEmpty()) AutomationProperties.SetAutomationId(cm, automationId);

            return cm;
        }

        protected virtual MenuItem CreateContextMenuItemWithChildren(string header, IEnumerable<MenuItem> children, string automationId = "", string image = "")
        {
            var mi = new MenuItem
            {
                Style = (Style) App.Current.Resources["ZenlavoContextMenuItemWithChildStyle"],
                Header = header,
                MinWidth = 160
            };

            if (!automationId.IsNullOrEmpty()) AutomationProperties.SetAutomationId(mi, automationId);

            if (!image.IsNullOrEmpty())
            {
                ContextMenuItemDependencies.SetInnerImage(mi, image);
            }

            // Children are added in enumeration order, after the header, id and image are set.
            foreach (var child in children)
            {
                mi.Items.Add(child);
            }

            return mi;
        }

        protected virtual MenuItem CreateMenuItem(string header,
                                                  ICommand command = null,
                                                  object commandParameter = null,
                                                  string automationId = "",
                                                  bool isEnabled = true,
                                                  string image = "",
                                                  string foregroundBrushRes = null,
                                                  bool isNew = false,
                                                  bool isBold = false)
        {
            // An explicit command parameter wins over Source. For example,
            // TresorContextMenuFactory passes a link id or MetricsSource.ContextMenuTresorList for
            // some items, while its items given null fall back to the source passed to its
            // GetContextMenu.
            var mi = new MenuItem() 
            {
                Style = (Style) App.Current.Resources["ZenlavoContextMenuItemStyle"],
                Header = header,
                FontWeight = isBold ? FontWeights.Bold : FontWeights.Normal,
                Command = command,
                CommandParameter = commandParameter ?? Source,
                IsEnabled = isEnabled
            };

            // Foreground is only overridden when the key resolves to a Brush; otherwise the
            // style's foreground is kept.
            if (!foregroundBrushRes.IsNullOrEmpty() && App.Current.Resources[foregroundBrushRes] is Brush brush)
            {
                mi.Foreground = brush;
            }

            // Set on every item, so items not marked new carry an explicit false.
            ContextMenuItemDependencies.SetIsNew(mi, isNew);

            if (!automationId.IsNullOrEmpty())
            {
                AutomationProperties.SetAutomationId(mi, automationId);
            }

            if (!image.IsNullOrEmpty())
            {
                ContextMenuItemDependencies.SetInnerImage(mi, image);
            }

            return mi;
        }
        
        
        protected virtual Separator CreateSeparator()
        {
            return new Separator
            {
                Style = (Style) App.Current.Resources["SeparatorContextMenuStyle"]
            };
        }
    }
}
