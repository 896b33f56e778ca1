/*
 * Shows a relative path as a breadcrumb row: a root button followed by one clickable entry per
 * path segment, and reports a click as the path up to that segment. Setting RelPath runs callback,
 * which splits the text into RelPathFragment items and marks the last one. It then queues work on
 * the dispatcher to check whether the row overflows and to scroll to the deepest segment. Setting
 * RootDirectoryName waits a second, then shifts the list and the overflow marker right by the root
 * button's width. Button_Click rebuilds a prefix from the fragments with EventRelPathSeparator and
 * raises SubRelPathClicked, and the root button raises it with an empty string.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace WinGuiV5.Controls
{
    /// <summary>
    /// Interaction logic for ZenlavoClickablePath.xaml
    /// </summary>
    public partial class ZenlavoClickablePath : UserControl, INotifyPropertyChanged
    {
        public ZenlavoClickablePath()
        {
            InitializeComponent();
            // This differs from the registered default of an empty string, so rootCallback runs
            // once here and schedules the first margin layout.
            RootDirectoryName = "Root";
            // Both slash kinds split incoming paths, but clicks rebuild paths with
            // EventRelPathSeparator ('/' by default), so "a\b" is reported as "a/b" when its
            // second segment is clicked.
            KnownRelPathSeparatorCharacters = new char[] { '/', '\\' };
            EventRelPathSeparator = '/';
        }

        /// <summary>
        /// Bindings and XAML write through SetValue and skip the CLR setter below, so callback is
        /// what reacts to every change; the setter's own PropertyChanged fires only for assignments
        /// from code.
        /// </summary>
        public static readonly DependencyProperty RelPathProperty = DependencyProperty.Register("RelPath", typeof(string), typeof(ZenlavoClickablePath), new PropertyMetadata("", callback));
        public string RelPath
        {
            get
            {
                return (string)GetValue(RelPathProperty);
            }
            set
            {
                if (string.Equals(RelPath, value)) return;
                SetValue(RelPathProperty, value);
                OnPropertyChanged();
            }
        }

        private static void callback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ZenlavoClickablePath tcp = d as ZenlavoClickablePath;
            if (tcp == null) return;
            // Splits on every known separator, so "a\b/c" becomes three fragments; a leading
            // separator yields an empty first fragment, removed below. A null new value counts as
            // an empty path.
            string[] sn = (e.NewValue?.ToString() ?? "").Split(tcp.KnownRelPathSeparatorCharacters);
            // A fresh collection is assigned before it is filled. Index keeps each fragment's
            // position in the split array even after the empty first entry is removed, which is
            // why Button_Click subtracts the first fragment's Index.
            tcp.RelPathFragments = new ObservableCollection<RelPathFragment>();
            for (int i = 0; i < sn.Length; i++)
            {
                tcp.RelPathFragments.Add(new RelPathFragment(sn[i], i));
            }

            // Worked example: "/a/b" splits to "", "a", "b" with indices 0, 1, 2; the empty first
            // one is dropped, leaving "a" (1) and "b" (2), and "b" becomes IsLast. An empty path
            // leaves no fragments at all, so nothing is marked.
            if (tcp.RelPathFragments.Count > 0)
            {
                if (string.IsNullOrEmpty(tcp.RelPathFragments[0].PathFragment))
                    tcp.RelPathFragments.RemoveAt(0);

                if (tcp.RelPathFragments.Count > 0)
                    tcp.RelPathFragments.Last().IsLast = true;
            }
            tcp.UpdateRelPaths();

            try
            {
                // Forces a layout pass, and the visibility check is also queued on the dispatcher
                // so it reads widths measured after the new fragments are laid out; exceptions
                // from either step are discarded.
                tcp.UpdateLayout();
                tcp.Dispatcher.BeginInvoke(new Action(() =>
                {
                    tcp.UpdateTooLongDotVisibility();
                }));
            }
            catch { }

            try
            {
                // Selects the last fragment and scrolls fully right, so the deepest segment stays
                // in view when the path is longer than the control.
                tcp.Dispatcher.BeginInvoke(new Action(() =>
                {
                    if (tcp.pathList.Items.Count > 0)
                    {
                        tcp.pathList.SelectedIndex = tcp.pathList.Items.Count - 1;
                        tcp.pathList.ScrollIntoView(tcp.pathList.SelectedItem);
                        tcp.pathListViewer.ScrollToHorizontalOffset(tcp.pathListViewer.ExtentWidth);
                    }
                }));
            }
            catch { }
        }

        private void UpdateTooLongDotVisibility()
        {
            // Example: a 300-wide list plus a 60-wide root button needs 360, so in a 340-wide
            // control the overflow marker is shown; it is hidden only when the need is strictly
            // smaller than the control's width.
            var neededWidth = pathList.ActualWidth + rootBtn.ActualWidth;
            var availableWidth = this.ActualWidth;
            tooLongText.Visibility = neededWidth < availableWidth ? Visibility.Collapsed : Visibility.Visible;
        }

        private bool _isSizeCalculated = false;
        public bool IsSizeCalculated
        {
            get { return _isSizeCalculated; }
            set
            {
                if (_isSizeCalculated == value) return;
                _isSizeCalculated = value;
                OnPropertyChanged();
            }
        }

        public static readonly DependencyProperty RootDirectoryNameProperty = DependencyProperty.Register("RootDirectoryName", typeof(string), typeof(ZenlavoClickablePath), new PropertyMetadata("", rootCallback));
        public string RootDirectoryName
        {
            get
            {
                return (string)GetValue(RootDirectoryNameProperty);
            }
            set
            {
                if (string.Equals(RootDirectoryName, value, StringComparison.Ordinal)) return;
                SetValue(RootDirectoryNameProperty, value);
                OnPropertyChanged();
            }
        }

        private static void rootCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ZenlavoClickablePath tcp = d as ZenlavoClickablePath;
            if (tcp == null) return;
            // The one-second delay runs on the thread pool, and the margin work is marshalled back
            // with BeginInvoke, so rootBtn.ActualWidth is read on the UI thread a second after the
            // change.
            Task.Run(async () =>
            {
                await Task.Delay(1000);
                tcp.Dispatcher.BeginInvoke(new Action(() => { 
                    tcp.pathListViewer.Margin = new Thickness(tcp.rootBtn.ActualWidth, 0, 0, 0);
                    tcp.tooLongText.Margin = new Thickness(tcp.rootBtn.ActualWidth, 0, 0, 0);
                    // IsSizeCalculated changes only once, so UpdateCalculated raises the
                    // notification again on every later root rename.
                    tcp.IsSizeCalculated = true;
                    tcp.UpdateCalculated();
                }));
            });
        }

        /// <summary>
        /// The metadata default is a single collection instance shared by all controls; a control
        /// gets its own only when callback runs, and the RelPath default alone does not trigger it.
        /// </summary>
        public static readonly DependencyProperty RelPathFragmentsProperty = DependencyProperty.Register("RelPathFragments", typeof(ObservableCollection<RelPathFragment>), typeof(ZenlavoClickablePath), new PropertyMetadata(new ObservableCollection<RelPathFragment>()));
        public ObservableCollection<RelPathFragment> RelPathFragments
        {
            get
            {
                return (ObservableCollection<RelPathFragment>)GetValue(RelPathFragmentsProperty);
            }
            set
            {
                if (object.Equals(RelPathFragments, value)) return;
                SetValue(RelPathFragmentsProperty, value);
                OnPropertyChanged();
            }
        }

        private char[] _knownRelpathSplitChars;
        public char[] KnownRelPathSeparatorCharacters
        {
            get
            {
                return _knownRelpathSplitChars;
            }
            set
            {
                if (object.Equals(_knownRelpathSplitChars, value)) return;
                _knownRelpathSplitChars = value;
                OnPropertyChanged();
            }
        }

        private char _eventRelpathSplitChar;
        public char EventRelPathSeparator
        {
            get
            {
                return _eventRelpathSplitChar;
            }
            set
            {
                if (_eventRelpathSplitChar == value) return;
                _eventRelpathSplitChar = value;
                OnPropertyChanged();
            }
        }

        public event Action<object, string> SubRelPathClicked;

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            if (!(sender is Button)) return;
            var rpf = (sender as Button).DataContext as RelPathFragment;
            string endPath = "";
            if (rpf != null)
            {
                // Maps a fragment's Index back to its list position. With the "/a/b" example,
                // clicking "b" (Index 2) gives offset 1 and joins positions 0 to 1 into "a/b",
                // with no separator after the last segment.
                int offset = RelPathFragments.Count > 0 ? RelPathFragments[0].Index : 0;
                for (int i = 0; i <= rpf.Index - offset; i++)
                {
                    endPath += RelPathFragments[i].PathFragment;
                    if (i != rpf.Index - offset)
                        endPath += EventRelPathSeparator.ToString();
                }
                // Raised only when the button's DataContext is a fragment; the sender passed on is
                // the clicked button.
                SubRelPathClicked?.Invoke(sender, endPath);
            }
        }

        private void rootBtn_Click(object sender, RoutedEventArgs e)
        {
            // Clicking the root reports the empty path.
            SubRelPathClicked?.Invoke(sender, "");
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged([CallerMemberName]string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public void UpdateCalculated()
        {
            OnPropertyChanged("IsSizeCalculated");
        }

        public void UpdateRelPaths()
        {
            OnPropertyChanged("RelPathFragments");
        }

        private void pathListViewer_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            // Every scroll change, including those caused by resizing or new content, snaps the
            // view back to its right end, keeping the last segment visible.
            pathListViewer.ScrollToHorizontalOffset(pathListViewer.ExtentWidth);
        }

        private void pathListViewer_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Resizing can change the overflow decision, so the marker is checked again.
            UpdateTooLongDotVisibility();
        }
    }
}
