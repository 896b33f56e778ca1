/*
 * Builds a collapsible side navigation bar whose open width is measured from its own buttons.
 * Buttons add themselves to a list through their Initialized handlers. On load, that list is
 * measured twice, five seconds apart, and PanelWidth grows to fit the widest content. A hamburger
 * click, or CollapseIfOpen called from outside, runs expand or shrink. These retarget shared
 * storyboard resources to PanelWidth, animate a RectangleGeometry to match, flip IsLeftBigExtended
 * and log a metric. PanelWidth and IsLeftBigExtended raise PropertyChanged so bindings follow the
 * measured width and the open state.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Media.Animation;
using WinGuiV5.Utilities;
using WinGuiV5.ViewModel;

namespace WinGuiV5.Windows.Components {
    public partial class NavigationBar : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Open state flag, set by expand and shrink when they start their animations rather than
        /// when those animations finish.
        /// </summary>
        private bool isLeftBigExtended = false;
        /// <summary>
        /// Backing field of PanelWidth, the fully expanded width that both storyboards animate to
        /// or from.
        /// </summary>
        private double bso = 0;
        /// <summary>
        /// Filled by the Initialized handlers during InitializeComponent, so the list is complete
        /// before Loaded runs calcMax.
        /// </summary>
        private List<ButtonBase> buttons = new List<ButtonBase>();
        /// <summary>
        /// Largest width measured so far; it starts at 0, only grows, and each increase is copied
        /// into PanelWidth.
        /// </summary>
        private double myPanelWidth;

        public NavigationBar()
        {
            this.Loaded += NavigationBar_Loaded;
            InitializeComponent();
            
            // Default open width until calcMax runs; because myPanelWidth starts at 0, the first
            // measured button replaces it even when smaller, e.g. a measured 178 sets PanelWidth
            // to 178.
            PanelWidth = 200;
        }

        async void NavigationBar_Loaded(object sender, RoutedEventArgs e)
        {
            calcMax();
            // Measures again five seconds later; since the width only grows, this pass can widen
            // the panel but never narrow it.
            await Task.Delay(5000);
            calcMax();
        }

        /// <summary>
        /// Raises PanelWidth to fit the widest registered button. StackPanel content with a
        /// TextBlock at index 1 counts the text plus 30 padding and 48 for the icon, so a 100-wide
        /// label gives 178. Grid content whose first child is a StackPanel counts that panel plus
        /// 20. Exceptions are swallowed per button, so a button of any other shape is skipped.
        /// </summary>
        private void calcMax()
        {
            foreach (var button in buttons)
            {
                try
                {
                    if ((button.Content as StackPanel)?.Children != null && (button.Content as StackPanel).Children.Count >= 1 &&
                        (button.Content as StackPanel).Children[1] is TextBlock)
                    {
                        TextBlock tb = (button.Content as StackPanel).Children[1] as TextBlock;
                        if (tb != null)
                        {
                            double measured = tb.ActualWidth + 30 + 48; // + icon
                            if(myPanelWidth < measured)
                            {
                                myPanelWidth = measured;
                                PanelWidth = myPanelWidth;
                            }

                        }
                    }
                    else
                    {
                        try
                        {
                            if ((button.Content as Grid)?.Children != null && (button.Content as Grid).Children.Count > 0 &&
                                (button.Content as Grid).Children[0] is StackPanel)
                            {
                                StackPanel sp = (button.Content as Grid).Children[0] as StackPanel;
                                if (myPanelWidth < sp.ActualWidth)
                                {
                                    // The test uses the bare panel width but stores it plus 20, so
                                    // a 150-wide panel with nothing measured yet sets 170.
                                    myPanelWidth = sp.ActualWidth + 20;
                                    PanelWidth = myPanelWidth;
                                }
                            }
                        }
                        catch
                        {
                            // ignore
                        }
                    }
                }
                catch
                {
                    // Reached when the StackPanel branch throws; it repeats the Grid measurement
                    // so such a button can still widen the panel.
                    try
                    {
                        if ((button.Content as Grid)?.Children != null && (button.Content as Grid).Children.Count > 0 &&
                            (button.Content as Grid).Children[0] is StackPanel)
                        {
                            StackPanel sp = (button.Content as Grid).Children[0] as StackPanel;
                            if (myPanelWidth < sp.ActualWidth)
                            {
                                myPanelWidth = sp.ActualWidth + 20;
                                PanelWidth = myPanelWidth;
                            }
                        }
                    }
                    catch
                    {
                        // ignore
                    }
                }
            }
        }

        /// <summary>
        /// Raises PropertyChanged only on a real change, so setting the same value again stays
        /// silent.
        /// </summary>
        public bool IsLeftBigExtended
        {
            get { return isLeftBigExtended; }
            set
            {
                if (isLeftBigExtended == value)
                    return;
                isLeftBigExtended = value;
                OnPropertyChanged();
            }
        }

        private void bigHamburger_Click(object sender, RoutedEventArgs e)
        {
            if (!IsLeftBigExtended)
            {
                // Expands only from exactly the collapsed width of 48, so clicks during an
                // animation or at any other width are ignored.
                if (Math.Abs(leftBigStuff.ActualWidth - 48) < 0.000000001) // strictly not extended
                {
                    expand();
                }
            }
            else
            {
                // Collapses only from the fully expanded PanelWidth, so clicks during a running animation
                // do nothing.
                if (Math.Abs(leftBigStuff.ActualWidth - PanelWidth) < 0.000000001) // strictly not collapsed
                {
                    shrink();
                }
            }
        }

        /// <summary>
        /// Unlike the click handler it does not check the current width, so it can start a collapse
        /// while an expand is still animating.
        /// </summary>
        internal void CollapseIfOpen()
        {
            if (IsLeftBigExtended)
                shrink();
        }

        /// <summary>
        /// Set by calcMax and read by expand, shrink and the strip-width calculation.
        /// </summary>
        public double PanelWidth
        {
            get { return bso; }
            set
            {
                if (bso == value)
                    return;
                bso = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Points the collapse storyboard's first DoubleAnimation From at PanelWidth, starts it on
        /// leftBigStuff, clears the open flag, logs the toggle, then shrinks the rGeom rectangle
        /// over 150 ms.
        /// </summary>
        private void shrink()
        {
            var story = (Storyboard)Resources["collapseStoryBoard"];
            if (story.Children.FirstOrDefault() is DoubleAnimation)
            {
                (story.Children.FirstOrDefault() as DoubleAnimation).From = PanelWidth;
            }

            // When the pointer is over leftBigStuff, the collapse animation starts after a 150 ms
            // delay.
            if (hitTestTrue())
                story.BeginTime = TimeSpan.FromMilliseconds(150);

            leftBigStuff.BeginStoryboard(story);
            IsLeftBigExtended = false; 

            UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_CollapseOrExtendNavigationBar, false);
            var rectAnimation = new RectAnimationUsingKeyFrames();  
            rectAnimation.Duration = TimeSpan.FromMilliseconds(150);                 
            // Registers rGeom under the name the rect animation targets, which Begin(this)
            // resolves through this control's name scope.
            RegisterName("angeom", rGeom);
            // With the default PanelWidth of 200 this is 200 - 48 + 30 = 182, the strip width
            // while open; the animation takes it down to 30.
            var width = PanelWidth - 48 /* 48 size of the hamburger */ + 30 /* 30 padding on the panel */;

            rectAnimation.KeyFrames.Add(new LinearRectKeyFrame(new System.Windows.Rect(0, 0, width , 5), KeyTime.FromTimeSpan(TimeSpan.FromMilliseconds(0))));
            rectAnimation.KeyFrames.Add(new LinearRectKeyFrame(new System.Windows.Rect(0, 0, 30, 5), KeyTime.FromTimeSpan(TimeSpan.FromMilliseconds(150))));
            rectAnimation.AccelerationRatio = 0.5;
            rectAnimation.DecelerationRatio = 0.1;
       
            
            Storyboard.SetTargetName(rectAnimation, "angeom");
            Storyboard.SetTargetProperty(rectAnimation, new PropertyPath(RectangleGeometry.RectProperty));


            Storyboard storyboard = new Storyboard() { Children = { rectAnimation } };
            storyboard.Begin(this);


        }

        /// <summary>
        /// Reports whether the mouse is over the sliding panel; shrink uses it to choose the
        /// delayed start.
        /// </summary>
        private bool hitTestTrue()
        {
            bool test = leftBigStuff.IsMouseOver;

            return test;
        }

        /// <summary>
        /// Mirror of shrink: sets the expand storyboard's first DoubleAnimation To PanelWidth so
        /// the panel opens to the measured width, sets the open flag, logs the toggle and grows the
        /// rGeom rectangle from 30 to the open width over 250 ms.
        /// </summary>
        private void expand()
        {
            var story = (Storyboard)Resources["expandStoryBoard"];
            if (story.Children.FirstOrDefault() is DoubleAnimation)
            {
                (story.Children.FirstOrDefault() as DoubleAnimation).To = PanelWidth;
            }
            leftBigStuff.BeginStoryboard(story);
            IsLeftBigExtended = true;

            UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_CollapseOrExtendNavigationBar, false);
            var rectAnimation = new RectAnimationUsingKeyFrames();
            rectAnimation.Duration = TimeSpan.FromMilliseconds(250);
            RegisterName("angeom", rGeom);

            rectAnimation.KeyFrames.Add(new LinearRectKeyFrame(new System.Windows.Rect(0, 0, 30, 5), KeyTime.FromTimeSpan(TimeSpan.FromMilliseconds(0))));
            
            // Same formula as in shrink, so the open strip width matches the width that shrink
            // animates back from.
            var width = PanelWidth - 48 /* 48 size of the hamburger */ + 30 /* 30 padding on the panel */;
            rectAnimation.KeyFrames.Add(new LinearRectKeyFrame(new System.Windows.Rect(0, 0, width, 5), KeyTime.FromTimeSpan(TimeSpan.FromMilliseconds(250))));

            rectAnimation.AccelerationRatio = 0.2;
            rectAnimation.DecelerationRatio = 0.6;
           
            Storyboard.SetTargetName(rectAnimation, "angeom");
            
            Storyboard.SetTargetProperty(rectAnimation, new PropertyPath(RectangleGeometry.RectProperty));
            
            Storyboard storyboard = new Storyboard() { Children = { rectAnimation } };
            storyboard.Begin(this);

        }

        /// <summary>
        /// Only logs a gamification metric.
        /// </summary>
        private void masteringZenlavoButton_Click(object sender, RoutedEventArgs e)
        {
            UserSessionLogger.Instance.LogMetricAlways(GamificationMetricsType.GamificationMetrics_NavigationBarItemClicked, false);
        }

        /// <summary>
        /// Adds the sender to the list that calcMax measures; a sender that is not a ButtonBase is
        /// ignored.
        /// </summary>
        private void ToggleButton_Initialized(object sender, EventArgs e)
        {
            var bb = sender as ButtonBase;
            if (bb != null)
              buttons.Add(bb);
        }

        /// <summary>
        /// Does the same registration as ToggleButton_Initialized.
        /// </summary>
        private void ToggleButton_Initialized_2(object sender, EventArgs e)
        {
            var bb = sender as ButtonBase;
            if (bb != null)
                buttons.Add(bb);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName supplies the calling property's name, so setters call this without
        /// arguments.
        /// </summary>
        protected virtual void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
