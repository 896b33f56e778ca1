/*
 * Chooses the list icon and the status badge of a tresor entry from its state and its view model.
 * When the TresorState property changes, the callback loads a DPI-aware list icon built from the
 * state's icon name, then calls UpdateBadge. UpdateBadge reads the badge type from a
 * TresorViewModel2 DataContext. It then sets a badge image or one of three boolean flags for the
 * XAML to show. It skips all work while the badge type stays the same as on its last run.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Zenlavo.AsyncApi.Messages;
using WinGuiV5.MarkupExtensions;
using WinGuiV5.Utilities.AsyncApiExtensions;
using WinGuiV5.ViewModel;
using WinGuiV5.ViewModel.CloudItemViewModels;

namespace WinGuiV5.View.Components
{
    /// <summary>
    /// Interaction logic for CloudBrowserListTresorIcon.xaml
    /// </summary>
    public partial class CloudBrowserListTresorIcon : UserControl
    {
        public static readonly DependencyProperty IconProperty =
            DependencyProperty.Register("Icon", typeof(ImageSource), typeof(CloudBrowserListTresorIcon), new PropertyMetadata(null));

        public ImageSource Icon
        {
            get { return (ImageSource)GetValue(IconProperty); }
            // The setter is private, so the icon follows only from TresorState through the change
            // callback and cannot be bound from outside.
            private set { SetValue(IconProperty, value); }
        }

        public static readonly DependencyProperty TresorBadgeProperty =
            DependencyProperty.Register("TresorBadge", typeof(ImageSource), typeof(CloudBrowserListTresorIcon), new PropertyMetadata(null));

        public ImageSource TresorBadge
        {
            get { return (ImageSource)GetValue(TresorBadgeProperty); }
            set { SetValue(TresorBadgeProperty, value); }
        }

        public static readonly DependencyProperty IsAnimationProperty =
            DependencyProperty.Register("IsAnimation", typeof(bool), typeof(CloudBrowserListTresorIcon), new PropertyMetadata(false));

        public bool IsAnimation
        {
            get { return (bool)GetValue(IsAnimationProperty); }
            set { SetValue(IsAnimationProperty, value); }
        }

        public static readonly DependencyProperty IsAdhocUpBadgeProperty =
            DependencyProperty.Register("IsAdhocUpBadge", typeof(bool), typeof(CloudBrowserListTresorIcon), new PropertyMetadata(false));

        public bool IsAdhocUpBadge
        {
            get { return (bool)GetValue(IsAdhocUpBadgeProperty); }
            set { SetValue(IsAdhocUpBadgeProperty, value); }
        }

        public static readonly DependencyProperty IsAdhocDownBadgeProperty =
            DependencyProperty.Register("IsAdhocDownBadge", typeof(bool), typeof(CloudBrowserListTresorIcon), new PropertyMetadata(false));

        public bool IsAdhocDownBadge
        {
            get { return (bool)GetValue(IsAdhocDownBadgeProperty); }
            set { SetValue(IsAdhocDownBadgeProperty, value); }
        }

        /// <summary>
        /// Default is null. Any TresorState instance that is set, including the first one, raises
        /// TresorStateChangedCallback.
        /// </summary>
        public static readonly DependencyProperty TresorStateProperty =
            DependencyProperty.Register("TresorState", typeof(TresorState), typeof(CloudBrowserListTresorIcon),
                                        new PropertyMetadata(null, TresorStateChangedCallback));

        public TresorState TresorState
        {
            get { return (TresorState)GetValue(TresorStateProperty); }
            set { SetValue(TresorStateProperty, value); }
        }

        private static void TresorStateChangedCallback(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs e)
        {
            var thisObject = dependencyObject as CloudBrowserListTresorIcon;
            var newtresorState = e.NewValue as TresorState;
            // When the value is cleared or is not a TresorState, the icon and badge keep whatever
            // they showed before.
            if (thisObject == null || newtresorState == null)
                return;

            // The state's icon name fills the path template, so a name "x" gives
            // "../Images/simpleview/win-x-list.png".
            thisObject.Icon =
                new MultiDpiExtension(ImagePath(newtresorState.GetIconName())).MyProvideValue();
            thisObject.UpdateBadge(newtresorState);
        }

        public CloudBrowserListTresorIcon()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Nullable, so the first UpdateBadge with a view model always differs from it and runs.
        /// After that it holds the badge type last applied.
        /// </summary>
        private TresorBadgeTypes? _previousTresorBadge;
        private void UpdateBadge(TresorState tresorState)
        {
            var tresorViewModel = DataContext as TresorViewModel2;
            // If DataContext is not a TresorViewModel2, nothing changes and the cache is not
            // updated, so a later state change tries again.
            if (tresorViewModel == null || _previousTresorBadge == tresorViewModel.TresorBadge)
                return;
            _previousTresorBadge = tresorViewModel.TresorBadge;

            // All four outputs are cleared before the switch, so at most one indicator is set
            // afterwards. A badge type not listed below leaves all of them cleared.
            IsAdhocUpBadge = false;
            IsAdhocDownBadge = false;
            IsAnimation = false;
            TresorBadge = null;

            switch (tresorViewModel.TresorBadge)
            {
                case TresorBadgeTypes.Alert:
                    TresorBadge = new MultiDpiExtension(BadgePath("badge-tresor-warning")).MyProvideValue();
                    break;
                case TresorBadgeTypes.NoInternet:
                    TresorBadge = new MultiDpiExtension(BadgePath("badge-tresor-nointernet")).MyProvideValue();
                    break;
                case TresorBadgeTypes.Synced:
                    TresorBadge = new MultiDpiExtension(BadgePath("badge-tresor-synced")).MyProvideValue();
                    break;
                case TresorBadgeTypes.SyncPaused:
                    TresorBadge = new MultiDpiExtension(BadgePath("badge-tresor-paused")).MyProvideValue();
                    break;
                case TresorBadgeTypes.SelectiveSynced:
                    TresorBadge = new MultiDpiExtension(BadgePath("badge-tresor-selective")).MyProvideValue();
                    break;
                case TresorBadgeTypes.None:
                    // A None badge shows the cloud image only when the view model's state allows
                    // browsing; otherwise no badge is shown.
                    if (tresorViewModel.TresorState.CanBrowse)
                        TresorBadge = new MultiDpiExtension(BadgePath("badge-tresor-cloud")).MyProvideValue();
                    break;
                case TresorBadgeTypes.Syncing:
                    // Syncing, AdhocUploading and AdhocDownloading set no image. They raise a flag
                    // that the XAML shows in place of the badge image.
                    IsAnimation = true;
                    break;
                case TresorBadgeTypes.AdhocUploading:
                    IsAdhocUpBadge = true;
                    break;
                case TresorBadgeTypes.AdhocDownloading:
                    IsAdhocDownBadge = true;
                    break;
            }
        }

        private static string ImagePath(string name)
        {
            return "../Images/simpleview/win-" + name + "-list.png";
        }

        private string BadgePath(string name)
        {
            // For example, "badge-tresor-synced" gives
            // "../Images/newtresoricons/badges/badge-tresor-synced.png", which MultiDpiExtension
            // then loads.
            return "../Images/newtresoricons/badges/" + name + ".png";
        }
    }
}
