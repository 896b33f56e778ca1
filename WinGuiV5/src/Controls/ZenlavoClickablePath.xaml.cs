/*
 * Shows a relative path as a row of clickable segments after a root button and reports which
 * prefix was clicked. Setting RelPath splits it on KnownRelPathSeparatorCharacters into a fresh
 * RelPathFragments collection, then queues dispatcher work to toggle the overflow marker and
 * scroll to the last segment. Clicking a segment rebuilds the path up to that segment, joined with
 * EventRelPathSeparator, and raises SubRelPathClicked; the root button raises it with an empty
 * string. Changing RootDirectoryName starts a delayed pass that shifts the segment list right by
 * the root button's width.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace WinGuiV5.Controls
{
    /// <summary>
    /// Interaction logic for ZenlavoClickablePath.xaml
    /// </summary>
    public partial class ZenlavoClickablePath : System.Windows.Controls.UserControl, System.ComponentModel.INotifyPropertyChanged
    {
        #region Dependency prop

        /// <summary>
        /// Callback is registered in metadata so splitting runs however the value arrives,
        /// including bindings, which set the dependency property without going through the RelPath
        /// wrapper.
        /// </summary>
        public static readonly DependencyProperty RelPathProperty =
            DependencyProperty.Register("RelPath", typeof(string), typeof(ZenlavoClickablePath), new PropertyMetadata("", Callback));

        public static readonly DependencyProperty RootDirectoryNameProperty =
            DependencyProperty.Register("RootDirectoryName", typeof(string), typeof(ZenlavoClickablePath), new PropertyMetadata("", RootCallback));

        public static readonly DependencyProperty RelPathFragmentsProperty =
            DependencyProperty.Register("RelPathFragments", typeof(ObservableCollection<RelPathFragment>), typeof(ZenlavoClickablePath), new PropertyMetadata(new ObservableCollection<RelPathFragment>()));

        #endregion

        private bool _isSizeCalculated = false;
        private char[] _knownRelPathSeparators;
        private char _eventRelPathSeparator;

        public ZenlavoClickablePath()
        {
            InitializeComponent();
            // The default is an empty string, so this assignment fires RootCallback from the
            // constructor and the margin pass is always scheduled at least once.
            RootDirectoryName = "Root";
            // Must be in place before any RelPath arrives, because Callback passes this array to
            // Split.
            KnownRelPathSeparatorCharacters = new[] { '/' };
            EventRelPathSeparator = '/';
        }

        public string RelPath
        {
            get => (string)GetValue(RelPathProperty);
            set
            {
                if (string.Equals(RelPath, value, StringComparison.Ordinal))
                {
                    return;
                }
                SetValue(RelPathProperty, value);
                OnPropertyChanged(nameof(RelPath));
            }
        }

        private static void Callback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (!(d as ZenlavoClickablePath is { } tcp))
            {
                return;
            }

            // For example "/a/b" splits into "", "a" and "b" with positions 0, 1 and 2; a null
            // value is treated as an empty string.
            string[] fragments = (e.NewValue?.ToString() ?? "").Split(tcp.KnownRelPathSeparatorCharacters);

            // A new collection replaces the old one, and the pieces are added to it after it has
            // been assigned.
            tcp.RelPathFragments = new ObservableCollection<RelPathFragment>();

            for (int i = 0; i < fragments.Length; i++)
            {
                tcp.RelPathFragments.Add(new RelPathFragment(fragments[i], i));
            }

            if (tcp.RelPathFragments.Count > 0)
            {
                // Only a leading empty piece is dropped, so "/a/b" leaves "a" and "b" with "b"
                // flagged IsLast. An empty RelPath leaves no fragments and nothing flagged, while
                // "a/" keeps a trailing empty fragment that becomes the last one.
                if (string.IsNullOrEmpty(tcp.RelPathFragments[0].PathFragment))
                {
                    tcp.RelPathFragments.RemoveAt(0);
                }

                if (tcp.RelPathFragments.Count > 0)
                {
                    tcp.RelPathFragments.Last().IsLast = true;
                }
            }

            // Raises PropertyChanged for RelPathFragments again once the pieces are in place.
            tcp.UpdateRelPaths();

            try
            {
                // Layout is forced now and the overflow check is queued on the dispatcher so the
                // widths it compares reflect the new segments.
                tcp.UpdateLayout();
                tcp.Dispatcher.BeginInvoke(new Action(() =>
                {
                    tcp.UpdateTooLongDotVisibility();
                }));
            }
            catch { }

            try
            {
                // Selecting and scrolling to the final item is queued so it runs after the list
                // has generated its items, and the horizontal scroll then goes to the far right.
                tcp.Dispatcher.BeginInvoke(new Action(() =>
                {
                    if (tcp.pathList.Items.Count > 0)
                    {
                        tcp.pathList.SelectedIndex = tcp.pathList.Items.Count - 1;
                        tcp.pathList.ScrollIntoView(tcp.pathList.SelectedItem);

                        // Ez akkor jó, ha a rootBtn margin, azaz width adott
                        tcp.pathListViewer.ScrollToHorizontalOffset(tcp.pathListViewer.ExtentWidth);
                    }
                }));
            }
            catch { }
        }

        private void UpdateTooLongDotVisibility()
        {
            // The marker shows when the segments plus the root button are at least as wide as the
            // control: 300 + 60 in a 400-wide control leaves it collapsed, while 350 + 60 shows
            // it.
            double pathLength = pathList.ActualWidth + rootBtn.ActualWidth;
            double containerWidth = this.ActualWidth;
            tooLongText.Visibility = pathLength < containerWidth ? Visibility.Collapsed : Visibility.Visible;
        }

        public bool IsSizeCalculated
        {
            get => _isSizeCalculated;
            set
            {
                if (_isSizeCalculated == value)
                {
                    return;
                }
                _isSizeCalculated = value;
                OnPropertyChanged(nameof(IsSizeCalculated));
            }
        }

        public string RootDirectoryName
        {
            get => (string)GetValue(RootDirectoryNameProperty);
            set
            {
                if (string.Equals(RootDirectoryName, value, StringComparison.Ordinal))
                {
                    return;
                }
                SetValue(RootDirectoryNameProperty, value);
                OnPropertyChanged(nameof(RootDirectoryName));
            }
        }

        private static void RootCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (!(d as ZenlavoClickablePath is { } tcp))
            {
                return;
            }

            // The wait runs on the thread pool and the UI changes are marshalled back through the
            // dispatcher, because the control's elements may only be touched on its own thread;
            // rootBtn.ActualWidth is read only after the one-second wait.
            _ = Task.Run(async () =>
            {
                await Task.Delay(1000);

                tcp.Dispatcher.BeginInvoke(new Action(() =>
                {
                    tcp.pathListViewer.Margin = new Thickness(tcp.rootBtn.ActualWidth, 0, 0, 0);
                    tcp.tooLongText.Margin = new Thickness(tcp.rootBtn.ActualWidth, 0, 0, 0);
                    tcp.IsSizeCalculated = true;
                    // IsSizeCalculated raises PropertyChanged only when it flips, so
                    // UpdateCalculated raises it again for later name changes where the value is
                    // already true.
                    tcp.UpdateCalculated();
                }));
            });
        }

        public ObservableCollection<RelPathFragment> RelPathFragments
        {
            get => (ObservableCollection<RelPathFragment>)GetValue(RelPathFragmentsProperty);
            set
            {
                if (object.Equals(RelPathFragments, value))
                {
                    return;
                }

                SetValue(RelPathFragmentsProperty, value);

                OnPropertyChanged(nameof(RelPathFragments));
            }
        }

        public char[] KnownRelPathSeparatorCharacters
        {
            get => _knownRelPathSeparators;
            set
            {
                if (object.Equals(_knownRelPathSeparators, value))
                {
                    return;
                }

                _knownRelPathSeparators = value;
                OnPropertyChanged(nameof(KnownRelPathSeparatorCharacters));
            }
        }

        public char EventRelPathSeparator
        {
            get => _eventRelPathSeparator;
            set
            {
                if (_eventRelPathSeparator == value)
                {
                    return;
                }

                _eventRelPathSeparator = value;
                OnPropertyChanged(nameof(EventRelPathSeparator));
            }
        }

        public event Action<object, string> SubRelPathClicked;

        /// <summary>
        /// With fragments "a", "b", "c" and '/' as EventRelPathSeparator, clicking "b" raises
        /// "a/b". If the fragment is not found, IndexOf returns -1, the loop is skipped and an
        /// empty path is raised. A button whose DataContext is not a RelPathFragment raises
        /// nothing.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            if (!(sender is Button btn))
            {
                return;
            }

            RelPathFragment frg = btn.DataContext as RelPathFragment;

            string expandPath = "";

            if (frg != null)
            {
                int lastPosition = RelPathFragments.IndexOf(frg);
                for (int i = 0; i <= lastPosition; i++)
                {
                    expandPath += RelPathFragments[i].PathFragment;
                    if (i != lastPosition)
                    {
                        expandPath += EventRelPathSeparator.ToString();
                    }
                }

                SubRelPathClicked?.Invoke(btn, expandPath);
            }
        }

        private void rootBtn_Click(object sender, RoutedEventArgs e)
        {
            SubRelPathClicked?.Invoke(sender, "");
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }

        public void UpdateCalculated()
        {
            OnPropertyChanged(nameof(IsSizeCalculated));
        }

        public void UpdateRelPaths()
        {
            OnPropertyChanged(nameof(RelPathFragments));
        }

        /// <summary>
        /// Every scroll change snaps back to the right end, so the deepest segments stay in view.
        /// </summary>
        private void pathListViewer_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            pathListViewer.ScrollToHorizontalOffset(pathListViewer.ExtentWidth);
        }

        /// <summary>
        /// Resizing the viewer can change whether the path fits, so the overflow marker is
        /// recomputed.
        /// </summary>
        private void pathListViewer_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            UpdateTooLongDotVisibility();
        }
    }
}
