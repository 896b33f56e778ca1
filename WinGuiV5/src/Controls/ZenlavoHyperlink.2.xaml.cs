/*
 * Draws a hyperlink-like control whose single HyperlinkColor brush tracks the mouse: the pressed
 * brush while pressed, the mouse-over brush while hovered, and otherwise the default brush.
 * Pointer handlers wired in the constructor update IsPressed and call RefreshHyperlinkColor. The
 * change callbacks on the three palette properties do the same, so HyperlinkColor follows both
 * interaction and restyling. The other properties hold text, spacing, decoration, command and
 * enabled state; the code here only stores them.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace WinGuiV5.Controls
{
    /// <summary>
    /// Interaction logic for ZenlavoHyperlink.xaml
    /// </summary>
    public partial class ZenlavoHyperlink : UserControl
    {
        /// <summary>
        /// Defaults are read from the application's resources when the type is first used, and a
        /// missing key yields null and falls back to the built-in brush. A resource under that key
        /// that is not a SolidColorBrush makes the cast throw.
        /// </summary>
        public static readonly DependencyProperty DefaultColorProperty = DependencyProperty.Register(
               "DefaultColor", typeof(Brush), typeof(ZenlavoHyperlink), new PropertyMetadata(
                   (SolidColorBrush)Application.Current.Resources["ZenlavoDarkGray"] ?? Brushes.DarkGray, ColorChangedCallback));

        public static readonly DependencyProperty PressedColorProperty = DependencyProperty.Register(
                  "PressedColor", typeof(Brush), typeof(ZenlavoHyperlink), new PropertyMetadata(
                       (SolidColorBrush)Application.Current.Resources["ZenlavoDarkBlue"] ?? Brushes.DarkBlue, ColorChangedCallback));


        public static readonly DependencyProperty MouseOverColorProperty = DependencyProperty.Register(
              "MouseOverColor", typeof(Brush), typeof(ZenlavoHyperlink), new PropertyMetadata(
                   (SolidColorBrush)Application.Current.Resources["ZenlavoBlue"] ?? Brushes.Blue, ColorChangedCallback));

        /// <summary>
        /// This is a computed output with no callback. RefreshHyperlinkColor overwrites it from the
        /// other three, so a value set from outside lasts only until the next pointer event or
        /// palette change.
        /// </summary>
        public static readonly DependencyProperty HyperlinkColorProperty = DependencyProperty.Register(
             "HyperlinkColor", typeof(Brush), typeof(ZenlavoHyperlink), new PropertyMetadata(
                  (SolidColorBrush)Application.Current.Resources["ZenlavoBlue"] ?? Brushes.Blue));

        /// <summary>
        /// Written by the constructor's handlers. Setting it from outside does not refresh the
        /// color until RefreshHyperlinkColor runs, since this property has no callback.
        /// </summary>
        public static readonly DependencyProperty IsPressedProperty = DependencyProperty.Register(
             "IsPressed", typeof(bool), typeof(ZenlavoHyperlink), new PropertyMetadata(false));

        public static readonly DependencyProperty TextProperty = DependencyProperty.Register(
             "Text", typeof(string), typeof(ZenlavoHyperlink), new PropertyMetadata(null));

        public static readonly DependencyProperty LetterSpacingProperty = DependencyProperty.Register(
             "LetterSpacing", typeof(Thickness), typeof(ZenlavoHyperlink), new PropertyMetadata(new Thickness()));

        /// <summary>
        /// The code here never executes ClickCommand; the command and its parameter are only
        /// stored.
        /// </summary>
        public static readonly DependencyProperty ClickCommandProperty = DependencyProperty.Register(
             "ClickCommand", typeof(ICommand), typeof(ZenlavoHyperlink), new PropertyMetadata(null));

        public static readonly DependencyProperty ClickCommandParameterProperty = DependencyProperty.Register(
             "ClickCommandParameter", typeof(object), typeof(ZenlavoHyperlink), new PropertyMetadata(null));

        /// <summary>
        /// Held as a string with the default "None", not as a TextDecorationCollection.
        /// </summary>
        public static readonly DependencyProperty TextDecorationsProperty = DependencyProperty.Register(
             "TextDecorations", typeof(string), typeof(ZenlavoHyperlink), new PropertyMetadata("None"));

        /// <summary>
        /// Defaults to true; nothing in this class reads it.
        /// </summary>
        public static readonly DependencyProperty HyperlinkEnabledProperty = DependencyProperty.Register(
             "HyperlinkEnabled", typeof(bool), typeof(ZenlavoHyperlink), new PropertyMetadata(true));

        public ZenlavoHyperlink()
        {
            InitializeComponent();

            // Runs once so HyperlinkColor reflects DefaultColor before any pointer event; palette
            // values assigned later reach it through ColorChangedCallback.
            RefreshHyperlinkColor();
            // Preview events tunnel, so the pressed state is set even when an inner element
            // handles the mouse button itself.
            this.PreviewMouseDown += (a, b) =>
            {
                IsPressed = true;
                RefreshHyperlinkColor();
            };
            this.PreviewMouseUp += (a, b) =>
            {
                IsPressed = false;
                RefreshHyperlinkColor();
            };
            // Enter and leave only re-evaluate the brush; IsMouseOver is maintained by WPF and
            // read inside RefreshHyperlinkColor.
            this.MouseEnter += (a, b) =>
            {
                RefreshHyperlinkColor();
            };
            this.MouseLeave += (a, b) =>
            {
                RefreshHyperlinkColor();
            };
        }

        public void RefreshHyperlinkColor()
        {
            // Pressed takes priority over hover: while the button is held, PressedColor is used
            // even when the pointer is over the control.
            HyperlinkColor = (IsPressed ? PressedColor :
                   (IsMouseOver ? MouseOverColor : DefaultColor));
        }

        /// <summary>
        /// Shared by the three palette properties. HyperlinkColor itself has no callback, so
        /// assigning it here cannot re-enter this method.
        /// </summary>
        private static void ColorChangedCallback(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            ZenlavoHyperlink hlink = dependencyObject as ZenlavoHyperlink;
            if (hlink == null) return;
            hlink.RefreshHyperlinkColor();
        }

        public Brush DefaultColor
        {
            get
            {
                return (Brush)GetValue(DefaultColorProperty);
            }
            set
            {
                SetValue(DefaultColorProperty, value);
            }
        }

        public Brush PressedColor
        {
            get
            {
                return (Brush)GetValue(PressedColorProperty);
            }
            set
            {
                SetValue(PressedColorProperty, value);
            }
        }

        public Brush MouseOverColor
        {
            get
            {
                return (Brush)GetValue(MouseOverColorProperty);
            }
            set
            {
                SetValue(MouseOverColorProperty, value);
            }
        }

        public Brush HyperlinkColor
        {
            get
            {
                return (Brush)GetValue(HyperlinkColorProperty);
            }
            set
            {
                SetValue(HyperlinkColorProperty, value);
            }
        }

        public bool IsPressed
        {
            get
            {
                return (bool)GetValue(IsPressedProperty);
            }
            set
            {
                SetValue(IsPressedProperty, value);
            }
        }

        public string Text
        {
            get
            {
                return (string)GetValue(TextProperty);
            }
            set
            {
                SetValue(TextProperty, value);
            }
        }

        public Thickness LetterSpacing
        {
            get
            {
                return (Thickness)GetValue(LetterSpacingProperty);
            }
            set
            {
                SetValue(LetterSpacingProperty, value);
            }
        }

        /// <summary>
        /// DO NOT BIND ANYTHING TO THIS PROPERTY!
        /// </summary>
        public ICommand ClickCommand
        {
            get
            {
                return (ICommand)GetValue(ClickCommandProperty);
            }
            set
            {
                SetValue(ClickCommandProperty, value);
            }
        }

        public object ClickCommandParameter
        {
            get
            {
                return GetValue(ClickCommandParameterProperty);
            }
            set
            {
                SetValue(ClickCommandParameterProperty, value);
            }
        }

        public string TextDecorations
        {
            get
            {
                return (string)GetValue(TextDecorationsProperty);
            }
            set
            {
                SetValue(TextDecorationsProperty, value);
            }
        }

        public bool HyperlinkEnabled
        {
            get
            {
                return (bool)GetValue(HyperlinkEnabledProperty);
            }
            set
            {
                SetValue(HyperlinkEnabledProperty, value);
            }
        }
    }
}
