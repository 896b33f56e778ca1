/*
 * Draws a tresor item's grid icon with overlay badges. When the TresorState dependency property
 * changes, the control loads a main icon image for that state, then refreshes a status badge and a
 * share badge from the TresorViewModel2 in its DataContext. Icon, TresorBadge and ShareBadge hold
 * ImageSource values built through MultiDpiExtension from relative image paths. Three boolean
 * properties flag the sync, ad-hoc upload and ad-hoc download states, which get no image badge
 * here. Badges rely on DataContext already being a TresorViewModel2 when TresorState changes;
 * otherwise only the icon is updated.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using WinGuiV5.MarkupExtensions;
using WinGuiV5.Utilities.AsyncApiExtensions;
using WinGuiV5.ViewModel;
using WinGuiV5.ViewModel.CloudItemViewModels;
using Zenlavo.AsyncApi.Messages;

namespace WinGuiV5.View.Components
{
    public partial class CloudBrowserGridTresorIcon : UserControl
    {
        /// <summary>
        /// Badge type applied by the last UpdateBadge run; null until the first run, so the first
        /// call with a TresorViewModel2 DataContext always applies a badge.
        /// </summary>
        private TresorBadgeTypes? _previousTresorBadge;
        public static readonly DependencyProperty IconProperty =
            DependencyProperty.Register("Icon", typeof(ImageSource), typeof(CloudBrowserGridTresorIcon), new PropertyMetadata(null));

        /// <summary>
        /// Main icon image; the setter is private, so it is only assigned from the TresorState
        /// change callback.
        /// </summary>
        public ImageSource Icon
        {
            get { return (ImageSource)GetValue(IconProperty); }
            private set { SetValue(IconProperty, value); }
        }

        public static readonly DependencyProperty TresorBadgeProperty =
            DependencyProperty.Register("TresorBadge", typeof(ImageSource), typeof(CloudBrowserGridTresorIcon), new PropertyMetadata(null));

        public ImageSource TresorBadge
        {
            get { return (ImageSource)GetValue(TresorBadgeProperty); }
            set { SetValue(TresorBadgeProperty, value); }
        }

        public static readonly DependencyProperty ShareBadgeProperty =
            DependencyProperty.Register("ShareBadge", typeof(ImageSource), typeof(CloudBrowserGridTresorIcon), new PropertyMetadata(null));

        public ImageSource ShareBadge
        {
            get { return (ImageSource)GetValue(ShareBadgeProperty); }
            set { SetValue(ShareBadgeProperty, value); }
        }

        public static readonly DependencyProperty IsSyncBadgeProperty =
            DependencyProperty.Register("IsSyncBadge", typeof(bool), typeof(CloudBrowserGridTresorIcon), new PropertyMetadata(false));

        public bool IsSyncBadge
        {
            get { return (bool)GetValue(IsSyncBadgeProperty); }
            set { SetValue(IsSyncBadgeProperty, value); }
        }

        public static readonly DependencyProperty IsAdhocUpBadgeProperty =
            DependencyProperty.Register("IsAdhocUpBadge", typeof(bool), typeof(CloudBrowserGridTresorIcon), new PropertyMetadata(false));

        public bool IsAdhocUpBadge
        {
            get { return (bool)GetValue(IsAdhocUpBadgeProperty); }
            set { SetValue(IsAdhocUpBadgeProperty, value); }
        }

        public static readonly DependencyProperty IsAdhocDownBadgeProperty =
            DependencyProperty.Register("IsAdhocDownBadge", typeof(bool), typeof(CloudBrowserGridTresorIcon), new PropertyMetadata(false));

        public bool IsAdhocDownBadge
        {
            get { return (bool)GetValue(IsAdhocDownBadgeProperty); }
            set { SetValue(IsAdhocDownBadgeProperty, value); }
        }

        /// <summary>
        /// The default is null, and the change callback is the only place in this control that
        /// drives icon and badge updates.
        /// </summary>
        public static readonly DependencyProperty TresorStateProperty =
            DependencyProperty.Register("TresorState", typeof(TresorState), typeof(CloudBrowserGridTresorIcon), new PropertyMetadata(null, TresorStateChangedCallback));

        public TresorState TresorState
        {
            get { return (TresorState)GetValue(TresorStateProperty); }
            set { SetValue(TresorStateProperty, value); }
        }

        private static void TresorStateChangedCallback(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs e)
        {
            var treasureIcon = dependencyObject as CloudBrowserGridTresorIcon;

            if (treasureIcon == null)
                return;

            // Null or non-TresorState values, e.g. when the property is cleared, return early and
            // leave the previous icon and badges on screen.
            if (!(e.NewValue is TresorState state))
                return;

            // GetIconName supplies the middle of the file name: a name n resolves to
            // ../Images/simpleview/win-n-grid.png.
            treasureIcon.Icon = new MultiDpiExtension(ImagePath(state.GetIconName())).MyProvideValue();
            // Both badge updates read the DataContext view model rather than state, so they
            // reflect whichever TresorViewModel2 is bound at this moment.
            treasureIcon.UpdateBadge(state);
            treasureIcon.UpdateShareBadge();
        }
        public CloudBrowserGridTresorIcon()
        {
            InitializeComponent();
        }

        private void UpdateBadge(TresorState state)
        {
            var tresorVwMdl = DataContext as TresorViewModel2;
            // Skips all work when the badge type equals the one last applied, e.g. two state
            // changes that both report Synced set the image only once.
            if (tresorVwMdl == null || _previousTresorBadge == tresorVwMdl.TresorBadge)
                return;
            _previousTresorBadge = tresorVwMdl.TresorBadge;

            // All three flags are reset before the switch, so at most one of them is true
            // afterwards.
            IsSyncBadge = false;
            IsAdhocUpBadge = false;
            IsAdhocDownBadge = false;

            switch (tresorVwMdl.TresorBadge)
            {
                case TresorBadgeTypes.Alert:
                    TresorBadge = new MultiDpiExtension(BadgePath("badge-selected-warning")).MyProvideValue();
                    break;

                case TresorBadgeTypes.NoInternet:
                    TresorBadge = new MultiDpiExtension(BadgePath("badge-selected-nointernet")).MyProvideValue();
                    break;

                case TresorBadgeTypes.Synced:
                    TresorBadge = new MultiDpiExtension(BadgePath("badge-selected-synced")).MyProvideValue();
                    break;

                case TresorBadgeTypes.SyncPaused:
                    TresorBadge = new MultiDpiExtension(BadgePath("badge-selected-paused")).MyProvideValue();
                    break;

                case TresorBadgeTypes.SelectiveSynced:
                    TresorBadge = new MultiDpiExtension(BadgePath("badge-selected-selective")).MyProvideValue();
                    break;

                case TresorBadgeTypes.None:
                    // The details badge is shown only for browsable tresors; when CanBrowse is
                    // false, TresorBadge keeps its current value.
                    if (tresorVwMdl.TresorState.CanBrowse)
                        TresorBadge = new MultiDpiExtension(BadgePath("cloud-details")).MyProvideValue();
                    break;

                // These three cases clear the image badge and raise one flag instead, leaving the
                // display to whatever binds to that flag.
                case TresorBadgeTypes.Syncing:
                    TresorBadge = null;
                    IsSyncBadge = true;
                    break;

                case TresorBadgeTypes.AdhocUploading:
                    TresorBadge = null;
                    IsAdhocUpBadge = true;
                    break;

                case TresorBadgeTypes.AdhocDownloading:
                    TresorBadge = null;
                    IsAdhocDownBadge = true;
                    break;

                // Any other badge type shows neither an image badge nor a flag.
                default:
                    TresorBadge = null;
                    break;
            }
        }

        private void UpdateShareBadge()
        {
            if (!(DataContext is TresorViewModel2 viewModel))
                return;

            // An active live link takes precedence over a file request link; with neither, the
            // share badge is cleared.
            if (viewModel.HasActiveLiveLink)
            {
                ShareBadge = new MultiDpiExtension("../Images/share/badge-selected-link.png").MyProvideValue();
                return;
            }

            if (viewModel.HasFileRequestLink)
            {
                ShareBadge = new MultiDpiExtension("../Images/cloudbrowser/badge/frl.png").MyProvideValue();
                return;
            }

            ShareBadge = null;
        }

        private static string ImagePath(string name)
        {
            return "../Images/simpleview/win-" + name + "-grid.png";
        }

        private static string BadgePath(string name)
        {
            // For example, the name badge-selected-synced resolves to
            // ../Images/newtresoricons/badges/badge-selected-synced.png.
            return "../Images/newtresoricons/badges/" + name + ".png";
        }
    }
}
