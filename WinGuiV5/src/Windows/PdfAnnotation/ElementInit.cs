/*
 * A placeholder with a lighter look: a rounded border, the type's icon at 30 px wide and its
 * display name, a faint fill on hover and a stronger one on selection. It has no remove button,
 * popup or corner handles. Its initial sizes fall back to the original size until they are set.
 * Its own OriginalWidth/OriginalHeight auto-properties replace the base ones, so setting them does
 * not resize the rendered element.
 */
#nullable enable
using System.Windows;
using System.Windows.Controls;

namespace WinGuiV5.Windows.PdfAnnotation
{
    public class ElementInit : ElementPlaceholder
    {
        public ElementInit(Type type) : base(type: type)
        {
        }

        /// <summary>
        /// Zero means unset. For example, with _widthInit at 0 and OriginalWidth at 80, WidthInit
        /// returns 80.
        /// </summary>
        private double _heightInit;
        private double _widthInit;
        private bool _isHovered;

        public double WidthInit
        {
            get => _widthInit == 0 ? OriginalWidth : _widthInit;
            set => _widthInit = value;
        }

        public double HeightInit
        {
            get => _heightInit == 0 ? OriginalHeight : _heightInit;
            set => _heightInit = value;
        }

        public bool IsHovered
        {
            get => _isHovered;
            set
            {
                _isHovered = value;
                // While the element is selected, hovering leaves the fill alone, because
                // DecorateSelection controls its opacity.
                if (IsSelected)
                    return;

                FillBrush.Opacity = IsHovered ? 0.1 : 0;
            }
        }

        /// <summary>
        /// The base constructor calls this override. It does not set FillBrush.Opacity, so the fill
        /// keeps its current opacity until hover or selection changes it.
        /// </summary>
        public override void CreateRenderViews()
        {
            ParentGrid = new Grid();

            ChildBorder = new Border()
            {
                Background = FillBrush,
                BorderBrush = StrokeBrush,
                BorderThickness = new Thickness(1),
                CornerRadius = new CornerRadius(3)
            };

            ChildStackPanel = new StackPanel()
            {
                Orientation = Orientation.Horizontal,
            };

            ParentGrid.Children.Add(ChildBorder);
            ParentGrid.Children.Add(ChildStackPanel);

            if (Type != Type.NoType)
            {
                // The icon is looked up by the type's name. If no Viewbox resource exists, only
                // the border is shown.
                if (Application.Current.Resources[Type.ToString()] is Viewbox viewBox)
                {
                    viewBox.VerticalAlignment = VerticalAlignment.Center;
                    viewBox.HorizontalAlignment = HorizontalAlignment.Left;
                    viewBox.Width = 30;

                    if (viewBox.Child is Canvas canvas)
                    {
                        ColorizeCanvas(canvas);
                    }
                    
                    ChildStackPanel.Children.Add(viewBox);

                    var text = new TextBlock
                    {
                        Text = Type.GetName(),
                        FontSize = 13,
                        VerticalAlignment = VerticalAlignment.Center
                    };
                    ChildStackPanel.Children.Add(text);
                }
            }

            // ElementToRender is ParentGrid, so these handlers must be attached after the grid has
            // been created above.
            ElementToRender.MouseEnter += (_, __) => IsHovered = true;
            ElementToRender.MouseLeave += (_, __) => IsHovered = false;
        }

        /// <summary>
        /// These auto-properties replace the base storage and its setters, so assigning them does
        /// not change ElementToRender's size.
        /// </summary>
        public override double OriginalWidth { get; set; }

        public override double OriginalHeight { get; set; }

        /// <summary>
        /// This fully replaces the base decoration: no corners, remove button, popup or z-index
        /// change.
        /// </summary>
        protected override void DecorateSelection()
        {
            ChildBorder.BorderThickness = new Thickness(IsSelected ? 2 : 1);
            FillBrush.Opacity = IsSelected ? 0.3 : 0;
        }
    }
}
