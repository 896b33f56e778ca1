/*
 * Shows a tresor's list icon with at most one status marker on top. Setting ImageTag loads the
 * main icon through MultiDpiExtension and then calls UpdateBadge. UpdateBadge reads the badge type
 * from a TresorViewModel2 DataContext and sets one output: a badge image, the animation flag, an
 * adhoc up or down flag, or none of these. It remembers the last badge type it handled, so later
 * calls with an unchanged type do nothing.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using WinGuiV5.MarkupExtensions;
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
            DependencyProperty.Register(nameof(Icon), typeof(ImageSource), typeof(CloudBrowserListTresorIcon),
                new PropertyMetadata(null));

        /// <summary>
        /// The setter is private, so the main icon changes only through ImageTagChanged.
        /// </summary>
        public ImageSource Icon
        {
            get => (ImageSource) GetValue(IconProperty);
            private set => SetValue(IconProperty, value);
        }

        public static readonly DependencyProperty TresorBadgeProperty =
            DependencyProperty.Register(nameof(TresorBadge), typeof(ImageSource), typeof(CloudBrowserListTresorIcon),
                new PropertyMetadata(null));

        public ImageSource TresorBadge
        {
            get => (ImageSource) GetValue(TresorBadgeProperty);
            set => SetValue(TresorBadgeProperty, value);
        }

        /// <summary>
        /// This flag and the two adhoc flags are plain booleans; UpdateBadge sets at most one of
        /// them to true.
        /// </summary>
        public static readonly DependencyProperty IsAnimationProperty =
            DependencyProperty.Register(nameof(IsAnimation), typeof(bool), typeof(CloudBrowserListTresorIcon),
                new PropertyMetadata(false));

        public bool IsAnimation
        {
            get => (bool) GetValue(IsAnimationProperty);
            set => SetValue(IsAnimationProperty, value);
        }

        public static readonly DependencyProperty IsAdhocUpBadgeProperty =
            DependencyProperty.Register(nameof(IsAdhocUpBadge), typeof(bool), typeof(CloudBrowserListTresorIcon),
                new PropertyMetadata(false));

        public bool IsAdhocUpBadge
        {
            get => (bool) GetValue(IsAdhocUpBadgeProperty);
            set => SetValue(IsAdhocUpBadgeProperty, value);
        }

        public static readonly DependencyProperty IsAdhocDownBadgeProperty =
            DependencyProperty.Register(nameof(IsAdhocDownBadge), typeof(bool), typeof(CloudBrowserListTresorIcon),
                new PropertyMetadata(false));

        public bool IsAdhocDownBadge
        {
            get => (bool) GetValue(IsAdhocDownBadgeProperty);
            set => SetValue(IsAdhocDownBadgeProperty, value);
        }

        public static readonly DependencyProperty ImageTagProperty =
            DependencyProperty.Register(nameof(ImageTag), typeof(string), typeof(CloudBrowserListTresorIcon),
                new PropertyMetadata(null, ImageTagChanged));

        public string ImageTag
        {
            get => (string) GetValue(ImageTagProperty);
            set => SetValue(ImageTagProperty, value);
        }

        /// <summary>
        /// WPF runs this only when ImageTag takes a different value. Setting the same tag again
        /// does not reload the icon.
        /// </summary>
        private static void ImageTagChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (!(d is CloudBrowserListTresorIcon iconControl)) return;
            // For example, tag "folder" resolves to "../Images/simpleview/win-folder-list.png"
            // before MultiDpiExtension turns it into an ImageSource.
            iconControl.Icon = new MultiDpiExtension(ImagePathList(iconControl.ImageTag)).MyProvideValue();
            iconControl.UpdateBadge();
        }

        public CloudBrowserListTresorIcon()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Nullable so that the first call always differs from the current badge type, because null
        /// equals no enum value.
        /// </summary>
        private TresorBadgeTypes? _previousTresorBadge;

        public void UpdateBadge()
        {
            // Returns and leaves every output unchanged when there is no TresorViewModel2 yet, for
            // example while DataContext is still null.
            if (!(DataContext is TresorViewModel2 model)) return;
            // Only the badge type is compared. A change to TresorState.CanBrowse while the type
            // stays None is not picked up.
            if (_previousTresorBadge == model.TresorBadge) return;
            _previousTresorBadge = model.TresorBadge;

            // Clears all four outputs before the switch, so a flag or image from the previous
            // badge type cannot stay visible next to the new one.
            IsAdhocUpBadge = false;
            IsAdhocDownBadge = false;
            IsAnimation = false;
            TresorBadge = null;

            switch (model.TresorBadge)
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
                // With None, the cloud badge appears only when the tresor can be browsed;
                // otherwise nothing is shown.
                case TresorBadgeTypes.None :
                    if (model.TresorState.CanBrowse)
                        TresorBadge = new MultiDpiExtension(BadgePath("badge-tresor-cloud")).MyProvideValue();
                    break;
                case TresorBadgeTypes.Syncing:
                    IsAnimation = true;
                    break;
                // Edit and any value not listed here keep the cleared state, so no badge,
                // animation or adhoc flag is shown.
                case TresorBadgeTypes.Edit:
                    break;
                case TresorBadgeTypes.AdhocDownloading:
                    IsAdhocDownBadge = true;
                    break;
                case TresorBadgeTypes.AdhocUploading:
                    IsAdhocUpBadge = true;
                    break;
            }
        }

        private static string ImagePathList(string name)
        {
            return "../Images/simpleview/win-" + name + "-list.png";
        }

        /// <summary>
        /// For example, "badge-tresor-synced" becomes
        /// "../Images/newtresoricons/badges/badge-tresor-synced.png".
        /// </summary>
        private string BadgePath(string name)
        {
            return "../Images/newtresoricons/badges/" + name + ".png";
        }
    }
}
