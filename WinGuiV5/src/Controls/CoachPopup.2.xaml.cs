namespace WinGuiV5.Controls {
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media.Animation;

    /// <summary>
    /// Interaction logic for CoachPopup.xaml
    /// </summary>
    public partial class CoachPopup : UserControl {
        public CoachPopup() {
            InitializeComponent();

            // Each instance takes the next number from a static counter starting at 1, so ids are
            // unique per process only while created on one thread.
            this.Id = nextId();
        }

        /// <summary>
        /// Shared by all instances. Incremented without locking, so creation from several threads
        /// could hand out the same id.
        /// </summary>
        private static uint coachIds = 1;
        private static uint nextId() {
            return coachIds++;
        }

        public uint Id { get; set; }

        #region Dependency properties
        public ContentControl PopupContent
        {
            get { return (ContentControl)GetValue(PopupContentProperty); }
            set { SetValue(PopupContentProperty, value); }
        }

        public Thickness ArrowMargin
        {
            get { return (Thickness)GetValue(ArrowMarginProperty); }
            set
            {
                SetValue(ArrowMarginProperty, value);
            }
        }

        public PopupArrowDirection ArrowDirection
        {
            get { return (PopupArrowDirection)GetValue(ArrowDirectionProperty); }
            set
            {
                SetValue(ArrowDirectionProperty, value);
            }
        }

        public Thickness InnerPadding
        {
            get { return (Thickness)GetValue(InnerPaddingProperty); }
            set { SetValue(InnerPaddingProperty, value); }
        }

        #endregion

        /// <summary>
        /// Animates popup when it becomes visible.
        /// </summary>
        private void _this_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e) {
            // Checks Visibility rather than e.NewValue, so it does nothing when the popup becomes
            // visible only because a parent is shown while its own Visibility was already Visible.
            if (this.Visibility == Visibility.Visible) {
                // Both axes grow from 90% to full size over 150 ms, a short zoom from slightly
                // smaller.
                var x = new Storyboard();
                var animateXBig = new DoubleAnimation() { From = 0.9, To = 1, AutoReverse = false };
                animateXBig.Duration = new Duration(TimeSpan.FromMilliseconds(150));
                Storyboard.SetTarget(animateXBig, this);
                // Targets the existing RenderTransform by path, so the XAML must set it to a
                // ScaleTransform; otherwise the path cannot resolve when the animation begins.
                Storyboard.SetTargetProperty(animateXBig, new PropertyPath("RenderTransform.ScaleX"));
                var animateYBig = new DoubleAnimation() { From = 0.9, To = 1, AutoReverse = false };
                animateYBig.Duration = new Duration(TimeSpan.FromMilliseconds(150));
                Storyboard.SetTarget(animateYBig, this);
                Storyboard.SetTargetProperty(animateYBig, new PropertyPath("RenderTransform.ScaleY"));

                x.Children.Add(animateXBig);
                x.Children.Add(animateYBig);
                x.Begin();
            }
        }

        // Using a DependencyProperty as the backing store for PopupContent.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty PopupContentProperty =
            DependencyProperty.Register("PopupContent", typeof(ContentControl), typeof(CoachPopup), new PropertyMetadata(null));

        // Using a DependencyProperty as the backing store for ArrowMargin.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty ArrowMarginProperty =
            DependencyProperty.Register("ArrowMargin", typeof(Thickness), typeof(CoachPopup), new PropertyMetadata(new Thickness(0, 0, 0, -1)));

        // Using a DependencyProperty as the backing store for ArrowDirection.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty ArrowDirectionProperty =
            DependencyProperty.Register("ArrowDirection", typeof(PopupArrowDirection), typeof(CoachPopup), new PropertyMetadata(PopupArrowDirection.Top));

        // Using a DependencyProperty as the backing store for InnerPadding.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty InnerPaddingProperty =
            DependencyProperty.Register("InnerPadding", typeof(Thickness), typeof(CoachPopup), new PropertyMetadata(new Thickness(20)));
    }
}
