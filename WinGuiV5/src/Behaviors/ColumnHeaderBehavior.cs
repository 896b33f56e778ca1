/*
 * Drives a GridView column header from its bound state. A click on the header runs CommandClicked,
 * resizes go through HandleColumnResize, and SortDirection controls the template's ArrowUp and
 * ArrowDown paths. Mouse and size handlers are hooked on Loaded and removed on Unloaded, so a
 * header that is unloaded and loaded again gets them back once. SetupSortDirection sets the arrows
 * from two places. The property-changed callback handles later changes, and OnLoaded applies the
 * current value once the header's visual tree exists.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Xaml.Behaviors;
using WinGuiV5.Behaviors;
using WinGuiV5.ThirdParty;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.WpfExtensions;

namespace WinGuiV5.Behaviors
{
    public class ColumnHeaderBehavior : Behavior<GridViewColumnHeader>
    {
        public static readonly DependencyProperty CommandClickedProperty = DependencyProperty.Register(nameof(CommandClicked), typeof(ICommand), typeof(ColumnHeaderBehavior));

        public static readonly DependencyProperty SortDirectionProperty = DependencyProperty.Register(nameof(SortDirection), typeof(SortDirection), typeof(ColumnHeaderBehavior), new PropertyMetadata(Behaviors.SortDirection.None, OnSortDirectionChanged));

        public ICommand CommandClicked
        {
            get { return (ICommand)this.GetValue(CommandClickedProperty); }
            set { this.SetValue(CommandClickedProperty, value); }
        }

        private static void OnSortDirectionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is not ColumnHeaderBehavior behavior) return;
            var columnHeader = behavior.AssociatedObject;
            // A value set before the behavior is attached stops here, and OnLoaded applies it
            // later instead.
            if (columnHeader == null) return;
            if (e.NewValue is not SortDirection sortDirection) return;

            SetupSortDirection(columnHeader, sortDirection);
        }

        private static void SetupSortDirection(GridViewColumnHeader columnHeader, SortDirection sortDirection)
        {
            // Both arrow paths must be found or nothing changes. With None both get false, with
            // Ascending only ArrowUp gets true, and with Descending only ArrowDown does.
            var sortUp = columnHeader.FindElementByName<System.Windows.Shapes.Path>("ArrowUp");
            if (sortUp == null) return;
            var sortDown = columnHeader.FindElementByName<System.Windows.Shapes.Path>("ArrowDown");
            if (sortDown == null) return;
            sortUp.Visible(sortDirection == Behaviors.SortDirection.Ascending);
            sortDown.Visible(sortDirection == Behaviors.SortDirection.Descending);
        }

        public SortDirection SortDirection
        {
            get { return (SortDirection)this.GetValue(SortDirectionProperty); }
            set { this.SetValue(SortDirectionProperty, value); }
        }

        protected override void OnAttached()
        {
            base.OnAttached();

            this.AssociatedObject.Loaded += this.OnLoaded;
            this.AssociatedObject.Unloaded += this.OnUnloaded;
        }

        protected override void OnDetaching()
        {
            this.AssociatedObject.Loaded -= this.OnLoaded;
            this.AssociatedObject.Unloaded -= this.OnUnloaded;

            base.OnDetaching();
        }

        private void OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (sender is not GridViewColumnHeader source)
                return;

            // The command gets a null parameter, and its CanExecute is not consulted first.
            this.CommandClicked?.Execute(null);
        }

        private void OnSizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (sender is not GridViewColumnHeader source)
                return;

            // Make sure that columns can only be changed between min and max size
            source.HandleColumnResize(e);
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            if (sender is not GridViewColumnHeader columnHeader) return;
            columnHeader.MouseLeftButtonUp += this.OnMouseLeftButtonUp;
            columnHeader.SizeChanged += this.OnSizeChanged;
            // Reapplies the current SortDirection now that the template's arrow paths can be
            // found, so values set before loading still show.
            SetupSortDirection(columnHeader, this.SortDirection);
        }

        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            if (sender is not GridViewColumnHeader columnHeader) return;
            columnHeader.MouseLeftButtonUp -= this.OnMouseLeftButtonUp;
            columnHeader.SizeChanged -= this.OnSizeChanged;
        }
    }
}
