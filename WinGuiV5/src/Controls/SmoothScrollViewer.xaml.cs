/*
 * Extends a ScrollViewer with edges that fade only on sides where content is scrolled out of view,
 * and with eased mouse-wheel scrolling. The fade is an opacity mask on the template part
 * "PART_ScrollContentPresenterContainer", built from a VisualBrush of two nested Borders, and
 * ScrollChanged moves the inner border's margins so each edge's fade slides in or out. Wheel input
 * is taken over completely: a first notch starts a short animation plus a worker thread that
 * counts further notches for a brief window, and a longer animation is then dispatched back to the
 * UI thread. Animations drive the ToAnimateOffset dependency property, whose callback calls
 * ScrollToVerticalOffset.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using System.Threading;

namespace WinGuiV5.Controls
{
    public class SmoothScrollViewer : ScrollViewer
    {
        #region referenciák és eseménykezelők

        enum WheelDirection { Up, Down }

        private const string PART_SCROLL_PRESENTER_CONTAINER_NAME = "PART_ScrollContentPresenterContainer";

        /// <summary>
        /// The Loaded handler repeats these subscriptions after removing each one, so no handler
        /// ends up attached twice.
        /// </summary>
        public SmoothScrollViewer()
        {
            //itt mehet be minden olyan dolog, amit be kell állítani az instanciáláskor
            PreviewMouseWheel += TresorSmoothScrollViewer_PreviewMouseWheel;

            // The first three values are in device-independent pixels except FalloffSpeed, which
            // divides the scroll offset in CalculateNewMarginBasedOnOffsetFromEdge.
            FadedEdgePushThickness = 10d;
            FadedEdgeDivisorThickness = 18d;
            FadedEdgeFalloffSpeed = 1.1d;
            FadedEdgeOpacity = 0d;

            ScrollChanged += FadingScrollViewer_ScrollChanged;
            SizeChanged += FadingScrollViewer_SizeChanged;

            Unloaded += SmoothScrollViewer_Unloaded;
            Loaded += SmoothScrollViewer_Loaded;
        }

        /// <summary>
        /// Unloaded detaches itself, but Loaded stays attached, so this restores every handler
        /// whenever the control returns to the visual tree; each -= before += keeps the first
        /// Loaded from doubling the constructor's subscriptions.
        /// </summary>
        private void SmoothScrollViewer_Loaded(object sender, RoutedEventArgs e)
        {
            PreviewMouseWheel -= TresorSmoothScrollViewer_PreviewMouseWheel;
            PreviewMouseWheel += TresorSmoothScrollViewer_PreviewMouseWheel;

            ScrollChanged -= FadingScrollViewer_ScrollChanged;
            ScrollChanged += FadingScrollViewer_ScrollChanged;
            SizeChanged -= FadingScrollViewer_SizeChanged;
            SizeChanged += FadingScrollViewer_SizeChanged;

            Unloaded -= SmoothScrollViewer_Unloaded;
            Unloaded += SmoothScrollViewer_Unloaded;
        }

        /// <summary>
        /// All handlers are detached on unload and re-attached when the control is loaded again.
        /// </summary>
        private void SmoothScrollViewer_Unloaded(object sender, RoutedEventArgs e)
        {
            PreviewMouseWheel -= TresorSmoothScrollViewer_PreviewMouseWheel;

            ScrollChanged -= FadingScrollViewer_ScrollChanged;
            SizeChanged -= FadingScrollViewer_SizeChanged;

            Unloaded -= SmoothScrollViewer_Unloaded;
        }

        public double FadedEdgePushThickness { get; set; }
        public double FadedEdgeDivisorThickness { get; set; }
        public double FadedEdgeFalloffSpeed { get; set; }
        public double FadedEdgeOpacity { get; set; }
        private BlurEffect InnerFadedBorderEffect_deprecated { get; set; }
        private Border InnerFadedBorder { get; set; }
        private Border OuterFadedBorder { get; set; }

        /// <summary>
        /// Each edge's margin comes from how far content is scrolled away on that side; at a start
        /// edge the margin goes negative and pushes the inner border's transparent gradient frame
        /// out of the mask, so that edge shows no fade.
        /// </summary>
        private void FadingScrollViewer_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            /* Calculate New Margin Above */
            double marginAbove = CalculateNewMarginBasedOnOffsetFromEdge(VerticalOffset);

            /* Calculate New Margin Below */
            double relativeOffset = ScrollableHeight - VerticalOffset;
            // Distance left to the bottom, which is 0 when scrolled fully down.
            double marginBelow = CalculateNewMarginBasedOnOffsetFromEdge(relativeOffset);

            /* Calculate New Margin Left */
            double marginLeft = CalculateNewMarginBasedOnOffsetFromEdge(HorizontalOffset);

            /* Calculate New Margin Right */
            relativeOffset = ScrollableWidth - HorizontalOffset;
            double marginRight = CalculateNewMarginBasedOnOffsetFromEdge(relativeOffset);

            /* Update Margins accordingly */
            if (InnerFadedBorder == null)
            {
                // The mask is built lazily on the first scroll change, and until then SizeChanged
                // does nothing because the borders are still null.
                CalculateMask();
                SizeCorrection(ActualWidth, ActualHeight);
            }
            if (InnerFadedBorder != null)
            {
                // Vertical margins are doubled and shifted by the push thickness. With defaults,
                // an offset of 0 gives 2 × -10 - 10 = -30, and any offset of 11 or more gives 2 ×
                // 5 - 10 = 0. Horizontal margins use the raw value, from -10 up to 5.
                InnerFadedBorder.Margin = new Thickness(marginLeft, 2 * marginAbove - FadedEdgePushThickness, marginRight, 2 * marginBelow - FadedEdgePushThickness);
            }
        }

        private void FadingScrollViewer_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            SizeCorrection(e.NewSize.Width, e.NewSize.Height);
        }

        /// <summary>
        /// With defaults, maxBound is 5 and the result is 5 - 1.5 × (10 - offset / 1.1). It is -10
        /// at offset 0, rises linearly, and is capped at 5 from offset 11 on.
        /// </summary>
        double CalculateNewMarginBasedOnOffsetFromEdge(double edgeOffset)
        {
            double maxBound = FadedEdgePushThickness / 2;
            double intersectingMargin = maxBound - 1.5 * (FadedEdgePushThickness - edgeOffset / FadedEdgeFalloffSpeed);

            return Math.Min(maxBound, intersectingMargin);
        }

        //ez csak erre az objektumra hat.
        private void SetOpacityMaskOfScrollContainer(UIElement uie)
        {
            // In an opacity mask, black parts of the visual leave content visible and transparent
            // parts hide it.
            VisualBrush vb = new VisualBrush { Visual = uie };
            // If the template lacks the named part, nothing is masked.
            if (!(Template.FindName(PART_SCROLL_PRESENTER_CONTAINER_NAME, this) is UIElement uiElement))
                return;
            uiElement.OpacityMask = vb;
        }

        /// <summary>
        /// Rebuilds the mask because the gradient stops in CalculateMask depend on ActualHeight;
        /// the inner margin is reset to half the push thickness until the next scroll change sets
        /// per-edge values.
        /// </summary>
        private void SizeCorrection(double width, double height)
        {
            if ((OuterFadedBorder == null) || (InnerFadedBorder == null))
                return;

            CalculateMask();

            // Clamped to 0 because WPF rejects a negative Width or Height.
            OuterFadedBorder.Width = width < 0 ? 0 : width;
            OuterFadedBorder.Height = height < 0 ? 0 : height;

            double pushMargin = (FadedEdgePushThickness < 0 ? 0 : FadedEdgePushThickness) / 2;
            if (pushMargin < 0)
            {
                pushMargin = 0;
            }
            InnerFadedBorder.Margin = new Thickness(pushMargin);
        }

        private void CalculateMask()
        {
            // Fraction of the height taken by the fade band, e.g. 18 / 360 = 0.05, so the gradient
            // is transparent at 0 and 1 and fully black from 0.05 to 0.95.
            double at = FadedEdgeDivisorThickness / ActualHeight;

            // An angle of 90 runs the gradient top to bottom, and the same brush paints all four
            // sides of the border.
            LinearGradientBrush brush = new LinearGradientBrush(new GradientStopCollection(4)
            {
                new GradientStop(Colors.Transparent, 0),
                new GradientStop(Colors.Black, at),
                new GradientStop(Colors.Black, 1 - at),
                new GradientStop(Colors.Transparent, 1)
            }, 90);

            // Each call replaces both borders and the mask with new objects; the black background
            // keeps the centre fully visible while the border band carries the gradient.
            InnerFadedBorder = new Border
            {
                Background = Brushes.Black,
                BorderBrush = brush,
                BorderThickness = new Thickness(FadedEdgeDivisorThickness),
                ClipToBounds = true,
                HorizontalAlignment = HorizontalAlignment.Stretch,
                VerticalAlignment = VerticalAlignment.Stretch
            };

            // Transparent outer border sized to the viewer; the inner border's margins inside it
            // decide where the faded frame lies.
            OuterFadedBorder = new Border
            {
                Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(0, 0, 0, 0)),
                BorderBrush = Brushes.Transparent,
                BorderThickness = new Thickness(0),
                ClipToBounds = true,
                Child = InnerFadedBorder
            };

            SetOpacityMaskOfScrollContainer(OuterFadedBorder);
        }
        #endregion

        #region DependencyProperty

        /// <summary>
        /// A Storyboard can animate only a writable dependency property, and
        /// ScrollViewer.VerticalOffset is read-only, so this property stands in as the animation
        /// target.
        /// </summary>
        public static readonly DependencyProperty ToAnimateOffsetProperty = DependencyProperty.Register("ToAnimateOffset", typeof(double), typeof(SmoothScrollViewer), new PropertyMetadata(onChanged));

        public double ToAnimateOffset
        {
            // Returns the real vertical offset, not the animated value stored in this property.
            get
            {
                return (double)GetValue(VerticalOffsetProperty);
            }

            // Setting this wrapper scrolls directly without storing a value; animations bypass it
            // and reach onChanged instead.
            set
            {
                ScrollToVerticalOffset(value);
            }

        }

        /// <summary>
        /// Runs for every animated frame value and forwards it through the setter to
        /// ScrollToVerticalOffset.
        /// </summary>
        private static void onChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((SmoothScrollViewer)d).ToAnimateOffset = (double)e.NewValue;
        }
        #endregion

        #region Smooth scroll
        #region PrairieScroll kód, de egyáltalán nem olyan prairi

        private void TresorSmoothScrollViewer_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // Marking the event handled stops the base ScrollViewer's own wheel scrolling, so only
            // the animations below move the content.
            e.Handled = true;


            CountdownEvent countdown = wheelCountdown;
            if (countdown == null)
            {
                // When no counting window is open, a notch within 150 ms of the last animation
                // start is dropped.
                if ((lastAnimationStarted != null) && ((DateTime.Now - lastAnimationStarted)?.TotalMilliseconds <= repeatAvoidTimeLimit))
                {
                    return;
                }

                lastAnimationStarted = DateTime.Now;

                direction = ((e.Delta < 0) ? WheelDirection.Down : WheelDirection.Up);

                // Opens a counting window in which later same-direction notches each signal once;
                // the worker stops waiting after 140 ms or after 6 signals.
                wheelCountdown = new CountdownEvent(countdownEventHitLimit);

                Thread multiScrollAnimationThread = new Thread(multiScrollAnim);
                multiScrollAnimationThread.Start(999);

                // Down passes -70, which calculateWheel negates into a +70 offset change, so the
                // content moves at once while more notches are counted.
                Storyboard sb = calculateWheel((direction == WheelDirection.Down) ? -smallestOffset : smallestOffset);
                sb?.Begin(this, true);
            }
            else if ((countdown != null) && !countdown.IsSet)
            {
                // ha véletlenül rossz irányba lassítaná le
                if (direction == ((e.Delta < 0) ? WheelDirection.Down : WheelDirection.Up))
                    countdown.Signal();
            }
        }



        /// <summary>
        /// Shared by the UI thread, which signals it, and the worker thread, which waits on it and
        /// resets it; null means no window is open.
        /// </summary>
        private CountdownEvent wheelCountdown = null;

        /// <summary>
        /// Milliseconds the worker waits for extra notches.
        /// </summary>
        private int wheelCountdownTimeout = 140;

        private DateTime? lastAnimationStarted = null;

        /// <summary>
        /// Milliseconds after an animation start during which a new first notch is ignored.
        /// </summary>
        private int repeatAvoidTimeLimit = 150;

        /// <summary>
        /// Pixels moved by the immediate first-notch animation.
        /// </summary>
        private int smallestOffset = 70;
        /// <summary>
        /// Seconds per animation; a value at or below 1e-9 makes calculateWheel return null, so no
        /// animation runs.
        /// </summary>
        private double animationTime = 0.3d;
        /// <summary>
        /// Initial count, and so the largest number of extra notches one window can collect.
        /// </summary>
        private int countdownEventHitLimit = 6;

        private WheelDirection direction = WheelDirection.Down;

        /// <summary>
        /// Negates delta, clamps both the start and the target into 0 to ExtentHeight -
        /// ViewportHeight, and animates ToAnimateOffset between them. A DecelerationRatio of 0.95
        /// eases out over nearly the whole 0.3 seconds.
        /// </summary>
        private Storyboard calculateWheel(int delta)
        {
            int verticalDelta = -delta;
            double currentOffset = VerticalOffset;
            double newOffset = currentOffset + verticalDelta;

            double top = ExtentHeight - ViewportHeight;

            // Clamping the start as well keeps the animation from beginning outside the scrollable
            // range.
            if (currentOffset > top)
                currentOffset = top;
            if (currentOffset < 0)
                currentOffset = 0;

            if (newOffset > top)
                newOffset = top;
            if (newOffset < 0)
                newOffset = 0;

            double seconds = animationTime;
            if (seconds < 0.000000001)
            {
                return null;
            }

            DoubleAnimation da = new DoubleAnimation(currentOffset, newOffset, new Duration(TimeSpan.FromSeconds(seconds)))
            {
                DecelerationRatio = 0.95,
                AccelerationRatio = 0d
            };

            Storyboard.SetTarget(da, this);
            PropertyPath dpp = new PropertyPath(ToAnimateOffsetProperty);
            Storyboard.SetTargetProperty(da, dpp);



            Storyboard sb = new Storyboard
            {
                Children = { da }
            };

            return sb;
        }


        /// <summary>
        /// Runs on the worker thread started by the first notch.
        /// </summary>
        private void multiScrollAnim(object delta)
        {
            if (wheelCountdown != null)
            {
                wheelCountdown.Wait(wheelCountdownTimeout);

                // A CurrentCount below 6 means at least one extra notch arrived; e.g. 3 notches
                // leave 3, giving 100 × 3 × 0.65 = 195 pixels.
                if (wheelCountdown.CurrentCount < countdownEventHitLimit)
                {

                    //ez az érték lesz ami majd rá lesz másolva a elmozdulásra.
                    double moveoffset = (100 * (countdownEventHitLimit - wheelCountdown.CurrentCount));
                    moveoffset *= 0.65d;

                    // Cleared before dispatching so the next wheel event opens a new window
                    // instead of signalling this one.
                    wheelCountdown = null;
                    // Storyboards and the scroll offset belong to the UI thread, so the animation
                    // starts through Dispatcher.Invoke, which blocks the worker until the
                    // animation has started.
                    Dispatcher.Invoke(() =>
                    {
                        int foffset = ((direction == WheelDirection.Down) ? (int)-moveoffset : (int)moveoffset);

                        Storyboard sb = calculateWheel(foffset);
                        lastAnimationStarted = DateTime.Now;

                        // Begin with isControllable true replaces the first animation, and the new
                        // one starts from the current, possibly mid-animation, offset.
                        sb?.Begin(this, true);
                    });
                }
                else
                {
                    // With no extra notch, only the window is closed and the first 70-pixel
                    // animation stands alone.
                    wheelCountdown = null;
                }
            }
        }





        #endregion
        #endregion
    }

}
