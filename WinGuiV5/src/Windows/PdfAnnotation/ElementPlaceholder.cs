/*
 * Models one annotation field placed over a rendered PDF page and builds the WPF visuals that draw
 * it. These are a rounded border filled with the field color, an icon and/or label, a
 * required/optional popup for checkboxes, and a remove button and corner handles that appear only
 * while selected. Sizes are stored unzoomed (OriginalWidth/Height) and rendered as that size times
 * ZoomFactor, so these setters keep ElementToRender in step. ToAnnotation turns screen pixels back
 * into page points using the 0.75 factor and flips Y to a bottom-left origin. The constructor must
 * build the visuals before it sets zoom, size or position, because those setters write to
 * ElementToRender.
 */
#nullable enable
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using WinGuiV5.Utilities;
using WinGuiV5.ViewModel.SignRequest;

namespace WinGuiV5.Windows.PdfAnnotation
{
    public class ElementPlaceholder
    {
        /// <summary>
        /// double.Epsilon is the smallest positive double, so Math.Abs(a - b) &lt; Epsilon holds
        /// only when a and b are equal.
        /// </summary>
        protected const double Epsilon = double.Epsilon;

        public const double DEFAULT_FONT_SIZE = 12;

        private const double DEFAULT_RATIO = 4; // Width / Height

        private const double MIN_FIELD_HEIGHT = 10;

        private const double MIN_FIELD_HEIGHT_QES_SIGN = 20;

        private const double MIN_FIELD_HEIGHT_CHECKBOX = 5;

        private const double DEFAULT_SES_LOGO_WIDTH = 60;

        private const double DEFAULT_SES_LOGO_HEIGHT = 10;

        private const double DEFAULT_QES_LOGO_WIDTH = 105;

        private const double DEFAULT_QES_LOGO_HEIGHT = 18;

        public const double DEFAULT_FIELD_HEIGHT = 18;

        /// <summary>
        /// 18 + 10 = 28 points.
        /// </summary>
        public const double DEFAULT_FIELD_HEIGHT_WITH_SES_LOGO = DEFAULT_FIELD_HEIGHT + DEFAULT_SES_LOGO_HEIGHT;

        public const double DEFAULT_FIELD_HEIGHT_WITH_QES_LOGO = 56;

        /// <summary>
        /// 60 / 28 ≈ 2.14. This is the width-to-height minimum for simple signature fields.
        /// </summary>
        private const double MIN_RATE_SES = DEFAULT_SES_LOGO_WIDTH / DEFAULT_FIELD_HEIGHT_WITH_SES_LOGO;

        /// <summary>
        /// 105 / 56 = 1.875.
        /// </summary>
        private const double MIN_RATE_QES = DEFAULT_QES_LOGO_WIDTH / DEFAULT_FIELD_HEIGHT_WITH_QES_LOGO;

        private const double MIN_RATE_CHECKBOX = 1;

        /// <summary>
        /// The fill pulses between 0.3 and 0.75 opacity every 500 ms, and the stroke does the same
        /// faster, both forever. The timelines are static and shared by all placeholders.
        /// </summary>
        private static readonly DoubleAnimation AnimationFill = new DoubleAnimation(0.3, 0.75, new Duration(TimeSpan.FromMilliseconds(500))) { AutoReverse = true, RepeatBehavior = RepeatBehavior.Forever };
        private static readonly DoubleAnimation AnimationStroke = new DoubleAnimation(0.3, 1.0, new Duration(TimeSpan.FromMilliseconds(200))) { AutoReverse = true, RepeatBehavior = RepeatBehavior.Forever };

        private Color _fillColor;
        protected Color StrokeColor;

        private double _originalWidth;
        private double _originalHeight;
        private double _zoomFactor;
        private double _x;
        private double _y;

        /// <summary>
        /// A null or empty format is ignored. The format is static, so it applies to every
        /// placeholder. Labels that were already built keep the text they were created with,
        /// because CreateRenderViews reads DateFormat only once.
        /// </summary>
        public static void UpdateDateFormat(string? newDateFormat)
        {
            if (newDateFormat.IsNullOrEmpty())
            {
                return;
            }
            DateFormat = newDateFormat;
        }

        public static string DateFormat { get; private set; } = CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;

        public readonly User? User;

        private bool _isInvalid;
        protected readonly SolidColorBrush FillBrush = new SolidColorBrush();
        protected readonly SolidColorBrush StrokeBrush = new SolidColorBrush();
        private bool _isSelected;
        private bool _isOptional;
        private readonly List<Ellipse> _corners = new List<Ellipse>();
        private Grid? _removeButton;
        private Popup? _popup;

        public ElementPlaceholder(
            double width = 0,
            double height = 0,
            double x = 0,
            double y = 0,
            double zoomFactor = 1,
            Color fillColor = default,
            User? user = null,
            Type type = WinGuiV5.Windows.PdfAnnotation.Type.NoType,
            bool isQualified = false
        )
        {
            IsQualified = isQualified;
            User = user;

            Type = type;

            // A default Color counts as "not given" and is replaced by gray.
            FillColor = fillColor == default ? Colors.Gray : fillColor;
            
            // Must run before the ZoomFactor, size and X/Y setters below, because they all write
            // to the ElementToRender this creates.
            CreateRenderViews();

            // Zoom is set before the sizes so each size setter multiplies by the final zoom.
            ZoomFactor = zoomFactor;
            OriginalWidth = width;
            OriginalHeight = height;

            X = x;
            Y = y;
        }

        /// <summary>
        /// 0.75 converts WPF pixels (1/96 inch) to PDF points (1/72 inch), and dividing by
        /// ZoomFactor removes the zoom. For example, RenderWidth 200 at zoom 2 gives 200 × 0.75 / 2
        /// = 75 points. Casting to uint truncates. User must be set. Page is zero-based, but
        /// PageNumber is one-based.
        /// </summary>
        public Annotation ToAnnotation()
        {
            var annotation = new Annotation
            {
                Width = (uint)(RenderWidth * 0.75 / ZoomFactor),
                Height = (uint)(RenderHeight * 0.75 / ZoomFactor),
                X = (uint)(X / ZoomFactor * 0.75),
                Y = (uint)(YOnPage / ZoomFactor * 0.75),
                IsOptional = IsOptional,
                PageNumber = (uint)(Page + 1),
                Type = Type.ToDocumentSigningFieldType(),
                RecipientEmail = User!.Email
            };
            // Turns a top-left Y into PDF's bottom-left origin. For example, PageHeight 1000 gives
            // 750 points, so Y 100 with Height 30 becomes 750 − 100 − 30 = 620.
            annotation.Y = (uint)(PageHeight * 0.75 - annotation.Y - annotation.Height);
            return annotation;
        }

        /// <summary>
        /// The stroke is the fill darkened by 0.6. Both brushes are updated in place, so every
        /// visual that uses them changes color at once.
        /// </summary>
        public Color FillColor
        {
            set
            {
                _fillColor = value;
                FillBrush.Color = FillColor;

                StrokeColor = FillColor.ToDarker(0.6);
                StrokeBrush.Color = StrokeColor;
            }
            get => _fillColor;
        }

        public Type Type { get; }

        public FrameworkElement ElementToRender => ParentGrid;
        protected Border ChildBorder { get; set; }
        protected StackPanel ChildStackPanel { get; set; }
        protected Grid ParentGrid { get; set; }
        public double YOnPage { get; set; }
        public int Page { get; set; }
        public double PageHeight { get; set; }

        /// <summary>
        /// Minimums are stored in points and divided by 0.75 to give pixels. For example, a
        /// qualified signature gets 20 / 0.75 ≈ 26.7.
        /// </summary>
        public double MinHeight => Type switch
        {
            Type.Sign or Type.Initials =>
                (IsQualified ? MIN_FIELD_HEIGHT_QES_SIGN : MIN_FIELD_HEIGHT) / 0.75,
            Type.CheckBox =>
                MIN_FIELD_HEIGHT_CHECKBOX / 0.75,
            _ =>
                MIN_FIELD_HEIGHT / 0.75
        };

        /// <summary>
        /// Signature heights are converted from points: 28 / 0.75 ≈ 37.3, or 56 / 0.75 ≈ 74.7 when
        /// qualified. Other types use 2 × 12 = 24 with no conversion.
        /// </summary>
        public double DefaultHeight => Type switch
        {
            Type.Sign or Type.Initials =>
                (IsQualified ? DEFAULT_FIELD_HEIGHT_WITH_QES_LOGO : DEFAULT_FIELD_HEIGHT_WITH_SES_LOGO) / 0.75,
            _ =>
                2 * DEFAULT_FONT_SIZE
        };

        public bool IsQualified
        {
            set;
            get;
        }

        /// <summary>
        /// Keeps the checkbox popup's radio buttons matching the value. Types without a popup just
        /// store it.
        /// </summary>
        public bool IsOptional
        {
            set
            {
                _isOptional = value;

                if (_popup == null)
                {
                    return;
                }

                _popup.RadioButtonOptional.IsChecked = IsOptional;
                _popup.RadioButtonRequired.IsChecked = !IsOptional;
            }
            get => _isOptional;
        }

        /// <summary>
        /// Setting the same value returns early, so the stroke animation is not restarted. Invalid
        /// fields show red with a pulsing stroke. Clearing the flag restores FillColor and
        /// StrokeColor and stops the pulse.
        /// </summary>
        public bool IsInvalid
        {
            set
            {
                if (_isInvalid == value)
                    return;

                _isInvalid = value;

                if (_isInvalid)
                {
                    FillBrush.Color = Colors.Red;
                    StrokeBrush.Color = Colors.DarkRed;
                }
                else
                {
                    FillBrush.Color = FillColor;
                    StrokeBrush.Color = StrokeColor;
                }

                AnimateStoke(_isInvalid);
            }
            get => _isInvalid;
        }

        /// <summary>
        /// Date and Email fields have a fixed size. Name fields can only be resized horizontally.
        /// </summary>
        public bool IsResizable => Type != WinGuiV5.Windows.PdfAnnotation.Type.Date && Type != WinGuiV5.Windows.PdfAnnotation.Type.Email;

        public bool IsVerticallyResizable => Type != WinGuiV5.Windows.PdfAnnotation.Type.Name && IsResizable;

        /// <summary>
        /// Only a real change runs DecorateSelection, so the corner handles are added once per
        /// selection and removed once per deselection.
        /// </summary>
        public bool IsSelected
        {
            set
            {
                if (_isSelected == value)
                {
                    return;
                }
                _isSelected = value;

                DecorateSelection();
            }
            get => _isSelected;
        }

        protected virtual void DecorateSelection()
        {
            //Draw corners
            foreach (var corner in _corners)
            {
                // Handles appear only for resizable types. Non-resizable types have an empty
                // _corners list anyway.
                if (_isSelected && IsResizable)
                {
                    ParentGrid.Children.Add(corner);
                }
                else
                {
                    ParentGrid.Children.Remove(corner);
                }
            }

            //Add remove button
            ShowRemoveIfSelected(true);

            // popup
            ShowPopupIfSelected(true);

            //Border thickness
            ChildBorder.BorderThickness = new Thickness(_isSelected ? 2 : 1);

            //Z-Index
            ParentGrid.SetZIndex(_isSelected ? 1000 : 0);
        }

        /// <summary>
        /// The popup is visible only when the element is selected and show is true. Callers can
        /// hide it without changing the selection.
        /// </summary>
        public void ShowPopupIfSelected(bool show)
        {
            if (_popup == null)
            {
                return;
            }
            _popup.Visibility = _isSelected & show ? Visibility.Visible : Visibility.Collapsed;
        }

        public void ShowRemoveIfSelected(bool show)
        {
            if (_removeButton == null)
            {
                return;
            }
            _removeButton.Visibility = _isSelected & show ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Called with this element when the remove button is pressed. The owner decides what
        /// removal means.
        /// </summary>
        public Action<ElementPlaceholder>? RemoveHandler;

        /// <summary>
        /// Passing null removes the animation, so opacity goes back to the brush's own value.
        /// </summary>
        public void AnimateStoke(bool animate)
        {
            StrokeBrush.BeginAnimation(Brush.OpacityProperty, animate ? AnimationStroke : null);
        }

        public void AnimateFill(bool animate)
        {
            FillBrush.BeginAnimation(Brush.OpacityProperty, animate ? AnimationFill : null);
        }

        /// <summary>
        /// Stops both pulses, then fades the element to 0 over 250 ms. A thread-pool task waits the
        /// same 250 ms and removes the element from its parent on the UI thread. An element whose
        /// parent is not a Panel is left in place.
        /// </summary>
        public void RemoveElementRender()
        {
            //Remove animation
            AnimateFill(false);
            AnimateStoke(false);

            var animation = new DoubleAnimation
            {
                // ReSharper disable AssignNullToNotNullAttribute
                From = ElementToRender.Opacity,
                // ReSharper restore AssignNullToNotNullAttribute
                To = 0,
                Duration = new Duration(TimeSpan.FromMilliseconds(250))
            };
            ElementToRender.BeginAnimation(UIElement.OpacityProperty, animation);

            Task.Run(async () =>
            {
                await Task.Delay(250);
                Application.Current.Dispatcher.Invoke(() =>
                {
                    (ElementToRender.Parent as Panel)?.Children.Remove(ElementToRender);
                });
            });
        }

        /// <summary>
        /// This is the minimum width-to-height ratio. Types other than signatures and checkboxes
        /// use the simple-signature ratio 60 / 28.
        /// </summary>
        public double MinRatio => Type switch
        {
            Type.Sign or Type.Initials => IsQualified ? MIN_RATE_QES : MIN_RATE_SES,
            Type.CheckBox => 1,
            _ => MIN_RATE_SES
        };

        public double DefaultRatio => Type == Type.CheckBox ? 1 : DEFAULT_RATIO;

        /// <summary>
        /// The render width is always the original width times zoom. For example, 100 at zoom 1.5
        /// gives 150.
        /// </summary>
        public virtual double OriginalWidth
        {
            get => _originalWidth;
            set
            {
                _originalWidth = value;
                ElementToRender.Width = _originalWidth * ZoomFactor;
            }
        }

        public virtual double OriginalHeight
        {
            get => _originalHeight;
            set
            {
                _originalHeight = value;
                ElementToRender.Height = _originalHeight * ZoomFactor;
            }
        }

        /// <summary>
        /// Rescales both dimensions from the stored original size. When this is called before any
        /// size is set, both become 0.
        /// </summary>
        public double ZoomFactor
        {
            get => _zoomFactor;
            set
            {
                _zoomFactor = value;
                ElementToRender.Width = _originalWidth * ZoomFactor;
                ElementToRender.Height = _originalHeight * ZoomFactor;
            }
        }

        public double RenderWidth => ElementToRender.Width;

        public double RenderHeight => ElementToRender.Height;

        /// <summary>
        /// X and Y are render coordinates. Their setters pass each value on to ElementToRender.
        /// </summary>
        public double X { get => _x; set { _x = value; ElementToRender.SetX(_x); } }

        public double Y { get => _y; set { _y = value; ElementToRender.SetY(_y); } }

        /// <summary>
        /// At design time nothing is built and ParentGrid stays unset.
        /// </summary>
        public virtual void CreateRenderViews()
        {
            if (App.IsDesignTime)
            {
                return;
            }

            // 30% opacity.
            FillBrush.Opacity = 0.3;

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
            // Signature and initials fields show an icon from the application resources, keyed by
            // the type's name and recolored to the stroke.
            if (Type == Type.Sign || Type == Type.Initials)
            {
                if (Application.Current.Resources[Type.ToString()] is Viewbox viewBox)
                {
                    viewBox.VerticalAlignment = VerticalAlignment.Center;
                    viewBox.HorizontalAlignment = HorizontalAlignment.Left;

                    if (viewBox.Child is Canvas canvas)
                    {
                        ColorizeCanvas(canvas);
                    }
                    ChildStackPanel.Children.Add(viewBox);

                    // Initials have no label, so the icon is centered.
                    if (Type == Type.Initials)
                    {
                        ChildStackPanel.HorizontalAlignment = HorizontalAlignment.Center;
                    }
                }
            }

            // Dates show the current DateFormat pattern, and other types show their display name.
            // The Viewbox scales the text with the field. Signatures use a smaller left margin
            // because the icon comes first.
            if (Type != Type.CheckBox && Type != Type.Initials)
            {
                var text = new TextBlock
                {
                    Text = Type == Type.Date ? DateFormat : Type.GetName(),
                    FontSize = DEFAULT_FONT_SIZE,
                    Margin = new Thickness(Type == Type.Sign ? 5 : 10, 5, 5, 7)

                };
                ChildStackPanel.Children.Add(new Viewbox()
                {
                    Child = text
                });
            }

            // checkbox contains a popup
            if (Type == Type.CheckBox)
            {
                // The popup is measured first so its desired size can set negative margins that
                // push it outside the field's bounds.
                _popup = new Popup();
                _popup.Measure();
                _popup.SetTopMargin(-_popup.DesiredSize.Height);
                _popup.SetLeftMargin(-_popup.DesiredSize.Width);
                _popup.SetRightMargin(-_popup.DesiredSize.Width);
                _popup.Visibility = Visibility.Collapsed;
                // The guards skip setting a value that is already current.
                _popup.RadioButtonOptional.PreviewMouseLeftButtonDown += (_, __) =>
                {
                    if (!IsOptional)
                    {
                        IsOptional = true;
                    }
                };
                _popup.RadioButtonRequired.PreviewMouseLeftButtonDown += (_, __) =>
                {
                    if (IsOptional)
                    {
                        IsOptional = false;
                    }
                };
                ParentGrid.Children.Add(_popup);
            }

            // Checkboxes start optional and other types start required. This runs after the popup
            // exists so its radio buttons reflect the value.
            IsOptional = Type == Type.CheckBox;

            //Add Remove Button
            if (Application.Current.Resources[Icons.Close.ToString()] is Viewbox closeButton)
            {
                // Only the close icon's first child is recolored, and only if it is a Path.
                var path = (closeButton.Child as Canvas)?.Children[0] as Path;
                if (path != null)
                {
                    path.Fill = StrokeBrush;
                }
                closeButton.Margin = new Thickness(3);

                //Outer grid
                _removeButton = new Grid
                {
                    Width = 24,
                    Height = 24,
                    VerticalAlignment = VerticalAlignment.Bottom,
                    HorizontalAlignment = HorizontalAlignment.Center,
                    Margin = new Thickness(0, 0, 0, -32),
                    Cursor = Cursors.Hand,
                    Visibility = Visibility.Collapsed
                };
                // The button does not remove anything itself. It only hands this element to
                // RemoveHandler.
                _removeButton.PreviewMouseLeftButtonDown += (_, __) =>
                {
                    RemoveHandler?.Invoke(this);
                };

                // A semi-transparent white circle sits behind the close icon.
                _removeButton.Children.Add(new Ellipse
                {
                    Fill = Brushes.White,
                    Opacity = 0.75d
                });
                _removeButton.Children.Add(closeButton);

                // The button stays collapsed until selection shows it. The −32 bottom margin
                // places it below the field.
                ParentGrid.Children.Add(_removeButton);
            }

            //Resize points.
            _corners.Clear();
            // Clearing first stops repeated calls from piling up handles. Only resizable types get
            // the four corners.
            if (IsResizable)
            {
                _corners.AddRange(new[]
                {
                    new Ellipse
                    {
                        // Each 10 px handle uses −3 margins to overhang its corner of the field.
                        Width = 10,
                        Height = 10,
                        Stroke = StrokeBrush,
                        Fill = Brushes.White,
                        HorizontalAlignment = HorizontalAlignment.Right,
                        VerticalAlignment = VerticalAlignment.Top,
                        Margin = new Thickness(0, -3, -3, 0)
                    },
                    new Ellipse
                    {
                        Width = 10,
                        Height = 10,
                        Stroke = StrokeBrush,
                        Fill = Brushes.White,
                        HorizontalAlignment = HorizontalAlignment.Left,
                        VerticalAlignment = VerticalAlignment.Top,
                        Margin = new Thickness(-3, -3, 0, 0)
                    },
                    new Ellipse
                    {
                        Width = 10,
                        Height = 10,
                        Stroke = StrokeBrush,
                        Fill = Brushes.White,
                        HorizontalAlignment = HorizontalAlignment.Right,
                        VerticalAlignment = VerticalAlignment.Bottom,
                        Margin = new Thickness(0, 0, -3, -3)
                    },
                    new Ellipse
                    {
                        Width = 10,
                        Height = 10,
                        Stroke = StrokeBrush,
                        Fill = Brushes.White,
                        HorizontalAlignment = HorizontalAlignment.Left,
                        VerticalAlignment = VerticalAlignment.Bottom,
                        Margin = new Thickness(-3, 0, 0, -3)
                    }
                });

            }
        }

        /// <summary>
        /// Recursively fills every Shape with the stroke brush, going down into nested Canvases.
        /// Other kinds of children are left unchanged.
        /// </summary>
        protected void ColorizeCanvas(Canvas canvas)
        {
            foreach (var child in canvas.Children)
            {
                switch (child)
                {
                    case Shape shape:
                        shape.Fill = StrokeBrush;
                        break;
                    case Canvas c:
                        ColorizeCanvas(c);
                        break;
                }
            }
        }

        /// <summary>
        /// Copies the other element's position, then its size and zoom.
        /// </summary>
        public void UpdatePositionAndSize(ElementPlaceholder element, double? zoomFactor = null)
        {
            X = element.X;
            Y = element.Y;
            UpdateSize(element, zoomFactor);
        }

        /// <summary>
        /// Zoom is set first so the size setters scale by the new zoom. An ElementInit source gives
        /// its initial size, which falls back to its original size while unset.
        /// </summary>
        public void UpdateSize(ElementPlaceholder element, double? zoomFactor = null)
        {
            ZoomFactor = zoomFactor ?? element.ZoomFactor;
            var initElement = element as ElementInit;
            OriginalHeight = initElement?.HeightInit ?? element.OriginalHeight;
            OriginalWidth = initElement?.WidthInit ?? element.OriginalWidth;
        }

        /// <summary>
        /// Tests each of the other element's four edges against this element's rectangle and is
        /// true if any edge touches or crosses it. A rectangle that fully encloses this one, with
        /// no edge crossing it, returns false.
        /// </summary>
        public bool HasIntersection(ElementPlaceholder other)
        {
            var width = other.RenderWidth;
            var height = other.RenderHeight;
            var y = other.Y;
            var x = other.X;
            return HasIntersection(x, y, x + width, y) ||
                   HasIntersection(x, y, x, y + height) ||
                   HasIntersection(x + width, y, x + width, y + height) ||
                   HasIntersection(x, y + height, x + width, y + height);
        }

        /// <summary>
        /// Only horizontal or vertical segments are handled. Any diagonal segment returns false.
        /// Bounds are inclusive, so a segment that only touches an edge counts as intersecting.
        /// </summary>
        public bool HasIntersection(double x1, double y1, double x2, double y2)
        {
            var x = X;
            var width = RenderWidth;
            var height = RenderHeight;
            var y = Y;
            // Vertical line?
            if (Math.Abs(x1 - x2) < Epsilon)
            {
                if (!(x <= x1 && x1 <= x + width))
                    return false;

                // The segment overlaps in Y unless both ends are above the top or both ends are
                // below the bottom. For example, with a box at 0,0 sized 100×50, the segment x=100
                // from y=40 to y=80 is inside in X and not wholly outside in Y, so the result is
                // true.
                return (!(y1 < y) || !(y2 < y))
                  && (!(y1 > y + height) || !(y2 > y + height));
            }

            if (Math.Abs(y1 - y2) < Epsilon)
            {
                if (!(y <= y1 && y1 <= y + height))
                    return false;

                // This is the same test with the axes swapped: the segment fails only if both ends
                // lie left of the box or both lie right of it.
                return (!(x1 < x) || !(x2 < x)) && (!(x1 > x + width) || !(x2 > x + width));
            }
            return false;
        }
    }
}
