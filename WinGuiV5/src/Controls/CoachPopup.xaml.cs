/*
 * A user control that shows caller-supplied content with configurable arrow, cover and padding
 * margins, and plays a scale-in animation when it appears. Each instance takes a sequential Id
 * from a static counter shared by every CoachPopup. A change to ArrowMargin runs a callback that
 * copies it, overrides one side chosen by ArrowDirection, and stores the result as CoverMargin.
 * Because only ArrowMargin changes trigger this, ArrowDirection must be set before ArrowMargin for
 * CoverMargin to reflect the direction. When the control becomes visible, it grows ScaleX and
 * ScaleY from 0.9 to 1 over 150 ms.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using WinGuiV5.Styles;

namespace WinGuiV5.Controls
{
    public partial class CoachPopup : UserControl
    {
        /// <summary>
        /// Shared by all instances and starting at 1, so the first popup created gets Id 1, the
        /// next gets 2, and so on.
        /// </summary>
        private static uint coachIds = 1;

        public static readonly DependencyProperty PopupContentProperty = DependencyProperty.Register(
            "PopupContent",
            typeof(ContentControl),
            typeof(CoachPopup),
            new PropertyMetadata(null));

        /// <summary>
        /// The default shifts the left edge out by one DpiIndependentOneD unit; CoverMarginRight
        /// below does the same on the right.
        /// </summary>
        public static readonly DependencyProperty CoverMarginLeftProperty = DependencyProperty.Register(
            "CoverMarginLeft",
            typeof(Thickness),
            typeof(CoachPopup),
            new PropertyMetadata(new Thickness(-1 * DpiDependentThicknessConsts.DpiIndependentOneD, 0, 0, 0)));

        public static readonly DependencyProperty CoverMarginRightProperty = DependencyProperty.Register(
            "CoverMarginRight",
            typeof(Thickness),
            typeof(CoachPopup),
            new PropertyMetadata(new Thickness(0, 0, -1 * DpiDependentThicknessConsts.DpiIndependentOneD, 0)));

        /// <summary>
        /// Its CLR wrapper has only a getter; the value is written by the ArrowMargin change
        /// callback through SetValue.
        /// </summary>
        public static readonly DependencyProperty CoverMarginProperty = DependencyProperty.Register(
            "CoverMargin",
            typeof(Thickness),
            typeof(CoachPopup),
            new PropertyMetadata(new Thickness(0, 0, 0, -1)));

        public static readonly DependencyProperty ArrowMarginLeftProperty = DependencyProperty.Register(
            "ArrowMarginLeft",
            typeof(Thickness),
            typeof(CoachPopup),
            new PropertyMetadata(new Thickness(-1 * DpiDependentThicknessConsts.DpiIndependentOneD, 0, 0, 0)));

        /// <summary>
        /// The right-arrow default shifts outward by six DpiIndependentOneD units, while the
        /// left-arrow default shifts by one.
        /// </summary>
        public static readonly DependencyProperty ArrowMarginRightProperty = DependencyProperty.Register(
            "ArrowMarginRight",
            typeof(Thickness),
            typeof(CoachPopup),
            new PropertyMetadata(new Thickness(0, 0, -6 * DpiDependentThicknessConsts.DpiIndependentOneD, 0)));

        /// <summary>
        /// This is the only property with a change callback, so changing ArrowDirection alone does
        /// not recompute CoverMargin. The callback does not run for the default, so CoverMargin
        /// keeps its own default of (0,0,0,-1) until ArrowMargin is set to a different value.
        /// </summary>
        public static readonly DependencyProperty ArrowMarginProperty = DependencyProperty.Register(
            "ArrowMargin",
            typeof(Thickness),
            typeof(CoachPopup),
            new PropertyMetadata(new Thickness(0, 0, 0, -1), PropertyChangedCallback));

        public static readonly DependencyProperty ArrowDirectionProperty = DependencyProperty.Register(
            "ArrowDirection",
            typeof(PopupArrowDirection),
            typeof(CoachPopup),
            new PropertyMetadata(PopupArrowDirection.Top));

        public static readonly DependencyProperty InnerPaddingProperty = DependencyProperty.Register(
            "InnerPadding",
            typeof(Thickness),
            typeof(CoachPopup),
            new PropertyMetadata(new Thickness(20, 20, 20, 20)));

        public CoachPopup()
        {
            InitializeComponent();
            // The Id is assigned after InitializeComponent and can later be overwritten through
            // the public setter.
            Id = NextId();
        }

        private static uint NextId()
        {
            // Post-increment returns the current value and then advances the counter, so the first
            // call returns 1 and leaves the counter at 2.
            return coachIds++;
        }

        public uint Id { get; set; }

        public ContentControl PopupContent
        {
            get { return (ContentControl)GetValue(PopupContentProperty); }
            set { SetValue(PopupContentProperty, value); }
        }

        public Thickness CoverMarginLeft
        {
            get { return (Thickness)GetValue(CoverMarginLeftProperty); }
            set { SetValue(CoverMarginLeftProperty, value); }
        }

        /// <summary>
        /// Only the wrapper is read-only; the dependency property is public, so SetValue on it
        /// still works.
        /// </summary>
        public Thickness CoverMarginRight => (Thickness)GetValue(CoverMarginRightProperty);

        public Thickness CoverMargin => (Thickness)GetValue(CoverMarginProperty);

        public Thickness ArrowMarginLeft
        {
            get { return (Thickness)GetValue(ArrowMarginLeftProperty); }
            set { SetValue(ArrowMarginLeftProperty, value); }
        }

        public Thickness ArrowMarginRight
        {
            get { return (Thickness)GetValue(ArrowMarginRightProperty); }
            set { SetValue(ArrowMarginRightProperty, value); }
        }

        public Thickness ArrowMargin
        {
            get { return (Thickness)GetValue(ArrowMarginProperty); }
            set { SetValue(ArrowMarginProperty, value); }
        }

        private static void PropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The callback ignores any object that is not a CoachPopup.
            if (!(d is CoachPopup control)) return;
            // Thickness is a struct, so this is a copy, and the edits below change CoverMargin
            // only, not ArrowMargin.
            var margin = control.ArrowMargin;
            // One side is replaced and the others are kept. For example, with direction Bottom and
            // ArrowMargin (0,0,0,-1), Top becomes -20 and CoverMargin ends up as (0,-20,0,-1). Any
            // direction outside these four cases leaves the copy unchanged.
            switch (control.ArrowDirection)
            {
                case PopupArrowDirection.Top:
                    margin.Bottom = -19;
                    break;
                case PopupArrowDirection.Bottom:
                    margin.Top = -20;
                    break;
                case PopupArrowDirection.Left:
                    margin.Right = -4;
                    break;
                case PopupArrowDirection.Right:
                    margin.Left = -2;
                    break;
            }

            control.SetValue(CoverMarginProperty, margin);
        }

        public PopupArrowDirection ArrowDirection
        {
            get { return (PopupArrowDirection)GetValue(ArrowDirectionProperty); }
            set { SetValue(ArrowDirectionProperty, value); }
        }

        public Thickness InnerPadding
        {
            get { return (Thickness)GetValue(InnerPaddingProperty); }
            set { SetValue(InnerPaddingProperty, value); }
        }

        private void _this_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // This tests the control's own Visibility, not the new IsVisible value. The animation
            // therefore runs on any IsVisible flip while Visibility is Visible, including when an
            // ancestor hides the control.
            if (Visibility == Visibility.Visible)
            {
                //Prepare the Storyboard
                var sb = new Storyboard();

                //Prepare the first Animation
                var myAnimation1 = new DoubleAnimation
                {
                    From = 0.9,
                    To = 1,
                    AutoReverse = false,
                    Duration = new Duration(TimeSpan.FromMilliseconds(150))
                };

                //Set the animation to target this control
                Storyboard.SetTarget(myAnimation1, this);

                //Set the property to be targeted.
                Storyboard.SetTargetProperty(myAnimation1, new PropertyPath("RenderTransform.ScaleX"));

                //Second animation
                var myAnimation2 = new DoubleAnimation
                {
                    From = 0.9,
                    To = 1,
                    AutoReverse = false,
                    Duration = new Duration(TimeSpan.FromMilliseconds(150))
                };
                // Both animations target this control through RenderTransform. The transform must
                // expose ScaleX and ScaleY, or the property paths cannot be resolved when the
                // storyboard begins.
                Storyboard.SetTarget(myAnimation2, this);

                //The second animation will animate the ScaleY property.
                Storyboard.SetTargetProperty(myAnimation2, new PropertyPath("RenderTransform.ScaleY"));

                //Add the animations to the storyboard
                sb.Children.Add(myAnimation1);
                // A new storyboard is built on each show. Holding both animations in one
                // storyboard makes the X and Y scales grow together over the same 150 ms.
                sb.Children.Add(myAnimation2);

                //Begin the storyboard
                sb.Begin();
            }
        }
    }
}
