/*
 * Sets up a group header panel in a folder browser, choosing what it shows by comparing
 * NameOfGroup against fixed resource strings. When the panel loads (or the group name changes
 * after loading), OnLoaded finds the named child elements and picks one of several layouts: the
 * new-type placeholder, the old-type placeholder, a fully collapsed frame for the "real" group
 * names and NewFolder, or a bare frame for anything else. The placeholders show an empty view and
 * a badge only once the user has closed their info block; that closed state lives in global app
 * data. The two bound empty-view flags are re-applied through a shared callback, and clicks on the
 * empty view run the bound commands.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using WinGuiV5.Utilities;
using VisibilityExtensions = WinGuiV5.Utilities.VisibilityExtensions;
using Resources = WinGuiV5.Properties.Resources;
using CommonUtils = WinGuiV5.Utilities.CommonUtils;
using GalaSoft.MvvmLight.Ioc;
using WinGuiV5.Services;
using System.Windows.Documents;

namespace WinGuiV5.Behaviors
{
    using Microsoft.Xaml.Behaviors;
    using WinGuiV5.ViewModel.CloudItemViewModels;

    public class FolderTypeGroupBehavior : Behavior<StackPanel>
    {
        /// <summary>
        /// Run with a null parameter when the empty view of the old-type placeholder is clicked; if
        /// left unbound, the click does nothing.
        /// </summary>
        public static readonly DependencyProperty CommandClickEmptyOldTypeProperty =
            DependencyProperty.Register("CommandClickEmptyOldType", typeof(ICommand), typeof(FolderTypeGroupBehavior),
                new PropertyMetadata(null));

        public ICommand CommandClickEmptyOldType
        {
            get { return (ICommand)GetValue(CommandClickEmptyOldTypeProperty); }
            set { SetValue(CommandClickEmptyOldTypeProperty, value); }
        }

        /// <summary>
        /// Run with a null parameter when the empty view of the new-type placeholder is clicked; if
        /// left unbound, the click does nothing.
        /// </summary>
        public static readonly DependencyProperty CommandClickEmptyNewTypeProperty =
            DependencyProperty.Register("CommandClickEmptyNewType", typeof(ICommand), typeof(FolderTypeGroupBehavior),
                new PropertyMetadata(null));

        public ICommand CommandClickEmptyNewType
        {
            get { return (ICommand)GetValue(CommandClickEmptyNewTypeProperty); }
            set { SetValue(CommandClickEmptyNewTypeProperty, value); }
        }

        /// <summary>
        /// Changing this after the panel has loaded re-runs the whole OnLoaded layout, so the
        /// header can switch between group kinds in place.
        /// </summary>
        public static readonly DependencyProperty NameOfGroupProperty =
            DependencyProperty.Register("NameOfGroup", typeof(string), typeof(FolderTypeGroupBehavior),
                new PropertyMetadata(null, OnNameOfGroupChanged));

        /// <summary>
        /// Whether the new-type placeholder wants its empty view; it is shown only if this is true
        /// and the new-type info was closed.
        /// </summary>
        public static readonly DependencyProperty VisibilityNewTypeEmptyViewProperty =
            DependencyProperty.Register("VisibilityNewTypeEmptyView", typeof(bool), typeof(FolderTypeGroupBehavior),
                new PropertyMetadata(false, OnVisibilityNewTypeEmptyViewChanged));

        /// <summary>
        /// Whether the old-type placeholder wants its empty view; it is shown only if this is true
        /// and the old-type info was closed.
        /// </summary>
        public static readonly DependencyProperty VisibilityOldTypeEmptyViewProperty =
            DependencyProperty.Register("VisibilityOldTypeEmptyView", typeof(bool), typeof(FolderTypeGroupBehavior),
                new PropertyMetadata(false, OnVisibilityOldTypeEmptyViewChanged));

        public static readonly DependencyProperty ItemCountOfGroupProperty =
            DependencyProperty.Register("ItemCountOfGroup", typeof(int), typeof(FolderTypeGroupBehavior),
                new PropertyMetadata(default(int)));

        /// <summary>
        /// Picks the grid or list image for the empty view; it has no change callback, so a change
        /// only takes effect the next time OnLoaded runs.
        /// </summary>
        public static readonly DependencyProperty IsGridViewProperty =
            DependencyProperty.Register("IsGridView", typeof(bool), typeof(FolderTypeGroupBehavior),
                new PropertyMetadata(default(bool)));

        private static void OnVisibilityNewTypeEmptyViewChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            OnVisibilityEmptyViewChanged(d, e, true);
        }

        public bool VisibilityNewTypeEmptyView
        {
            get { return (bool)GetValue(VisibilityNewTypeEmptyViewProperty); }
            set { SetValue(VisibilityNewTypeEmptyViewProperty, value); }
        }

        private static void OnVisibilityOldTypeEmptyViewChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            OnVisibilityEmptyViewChanged(d, e, false);
        }

        public bool VisibilityOldTypeEmptyView
        {
            get { return (bool)GetValue(VisibilityOldTypeEmptyViewProperty); }
            set { SetValue(VisibilityOldTypeEmptyViewProperty, value); }
        }

        public string NameOfGroup
        {
            get { return (string)GetValue(NameOfGroupProperty); }
            set { SetValue(NameOfGroupProperty, value); }
        }

        public int ItemCountOfGroup
        {
            get { return (int)GetValue(ItemCountOfGroupProperty); }
            set { SetValue(ItemCountOfGroupProperty, value); }
        }

        public bool IsGridView
        {
            get { return (bool)GetValue(IsGridViewProperty); }
            set { SetValue(IsGridViewProperty, value); }
        }

        /// <summary>
        /// The handler currently attached to the empty view, kept so a later OnLoaded run can
        /// detach it before adding a new one.
        /// </summary>
        private MouseButtonEventHandler _emptyClickHandler;

        protected override void OnAttached()
        {
            base.OnAttached();

            AssociatedObject.Loaded += OnLoaded;
            AssociatedObject.Unloaded += OnUnloaded;
        }

        protected override void OnDetaching()
        {
            AssociatedObject.Loaded -= OnLoaded;
            AssociatedObject.Unloaded -= OnUnloaded;
            base.OnDetaching();
        }

        /// <summary>
        /// Each of these checks compares NameOfGroup against exactly one resource string, so a name
        /// matches only the kind whose string it equals; names that match none fall into the last
        /// branch of OnLoaded.
        /// </summary>
        public bool IsNewTypePlaceHolder => NameOfGroup == Resources.MainWindow_SeparatorNewFolderType;

        public bool IsOldTypePlaceHolder => NameOfGroup == Resources.MainWindow_SeparatorOldFolderType;

        public bool IsDataroom => NameOfGroup == Resources.MainWindow_SeparatorEngageDocumentFolders;

        public bool IsDataroomTemplate => NameOfGroup == Resources.MainWindow_SeparatorEngageDocumentFoldersTemplate;

        /// <summary>
        /// Compares against the enum member's name, so a group named exactly "NewFolder" matches.
        /// </summary>
        public bool IsNewFolder => NameOfGroup == CloudBrowserGroupType.NewFolder.ToString();

        public bool IsNewTypeReal => NameOfGroup == Resources.MainWindow_SeparatorNewFolderType_;

        public bool IsOldTypeReal => NameOfGroup == Resources.MainWindow_SeparatorOldFolderType_;

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // Every element below must exist with the expected type; if any lookup fails, the
            // method returns before changing any visibility, so the header stays as it was.
            var frame = sender as StackPanel;
            if (frame == null) return;
            var container = frame.FindName("Container") as StackPanel;
            if (container == null) return;
            var info = container.FindName("Info") as TextBlock;
            if (info == null) return;

            var close = container.FindName("Close");
            var closeControl = close as FrameworkElement;
            if (closeControl == null) return;

            var empty = container.FindName("EmptyView");
            var emptyControl = empty as FrameworkElement;
            if (emptyControl == null) return;
            // Detaches the handler from an earlier run so that reloading or renaming the group
            // does not stack click handlers and run the command several times per click.
            emptyControl.PreviewMouseLeftButtonUp -= _emptyClickHandler;
            _emptyClickHandler = null;

            var iconEmptyView = container.FindName("IconEmptyView") as Image;
            if (iconEmptyView == null) return;

            var infoContainer = container.FindName("GridGroupHeaderContainer");
            var infoContainerControl = infoContainer as Grid;
            if (infoContainerControl == null) return;

            var textEmptyView = container.FindName("TextEmptyView") as TextBlock;
            if (textEmptyView == null) return;

            var engageGroupInfo = container.FindName("EngageGroupInfo") as Image;
            if (engageGroupInfo == null) return;

            var engageGroupInfoText = container.FindName("EngageGroupInfoText") as TextBlock;
            if (engageGroupInfoText == null) return;


            var badgeInfo = container.FindName("BadgeInfo");
            var badgeInfoControl = badgeInfo as Grid;
            if (badgeInfoControl == null) return;

            var folderTypeTooltip =
                container.FindName("FolderTypeTooltip") as View.Share.Subfolder.FolderTypeTooltip;
            if (folderTypeTooltip == null) return;

            // FindResource throws if the key cannot be resolved; the null check only covers a
            // resource that exists but is not a Storyboard.
            var storyboardFind = infoContainerControl.FindResource("StoryboardHide");
            var storyboardHide = storyboardFind as Storyboard;
            if (storyboardHide == null) return;

            // For data-room groups, the engage info icon and text are shown, with different text
            // for the normal and template variants; all other groups hide the icon.
            if (IsDataroomTemplate || IsDataroom)
            {
                VisibilityExtensions.Visible(frame);
                VisibilityExtensions.Visible(container);

                VisibilityExtensions.Visible(engageGroupInfo);
                engageGroupInfoText.Text = IsDataroom
                    ? Resources.Engage_GroupInfo_Normal
                    : Resources.Engage_GroupInfo_Template;
            }
            else
            {
                VisibilityExtensions.Visible(engageGroupInfo, false);
            }

            if (IsNewTypePlaceHolder)
            {
                VisibilityExtensions.Visible(frame);
                // Read once at load time; it decides whether the badge and empty view start
                // visible, and the close handler below sets it to true.
                var isClosed = App.Current.Global.GlobalSpecificData.IsNewFolderTypeInfoClosed;
                folderTypeTooltip.IsNewType = true;
                var coreService = SimpleIoc.Default.GetInstance<ICoreService>();
                // Resolves the core service from the IoC container on every load to pass the
                // forced-creation flag to the tooltip.
                folderTypeTooltip.IsV3TresorCreationForced = coreService.Cache.UserspaceState.IsV3TresorCreationForced;
                VisibilityExtensions.Visible(container);
                VisibilityExtensions.Visible(infoContainerControl, false);
                // The badge appears only after the info was closed; the empty view needs both the
                // bound flag and the closed state. Example: flag true and info still open gives a
                // hidden empty view until the close animation finishes.
                VisibilityExtensions.Visible(badgeInfoControl, isClosed);
                VisibilityExtensions.Visible(emptyControl,
                    VisibilityNewTypeEmptyView && isClosed);
                // Builds the image path from the view mode, e.g. IsGridView true gives
                // "../Images/subfolder/empty-new-grid.png".
                iconEmptyView.Source =
                    new MarkupExtensions.MultiDpiExtension(
                        "../Images/subfolder/empty-new-" + (IsGridView ? "grid" : "list") + ".png")
                        .MyProvideValue();
                textEmptyView.Text = Resources.Subfolder_EmptyView_NewType_Label;

                // Clearing first keeps repeated OnLoaded runs from appending the info text and
                // link twice.
                info.Inlines.Clear();
                info.Inlines.Add(Resources.MainWindow_SeparatorNewFolderType_Info2);
                info.Inlines.Add(" ");
                info.Inlines.Add(new Run(Resources.MainWindow_SeparatorType_Info_LearnMore)
                {
                    Cursor = Cursors.Hand,
                    TextDecorations = TextDecorations.Underline
                }.Also(it =>
                {
                    var url = "https://zenlavo.com/r/subfolder-share";
                    // Clicking the underlined run opens the external help page through
                    // CommonUtils.NavigateToWebsite.
                    it.PreviewMouseLeftButtonUp += (o, args) =>
                    {
                        CommonUtils.NavigateToWebsite(url, UTMsource.App);
                    };
                }));

                // Declared before assignment so that the lambda can refer to itself and remove
                // itself from the event.
                MouseButtonEventHandler closeHandler = null;
                closeHandler = (o, args) =>
                {
                    // Persists the closed state first, so that later loads and empty-view changes
                    // treat the info as closed even if the animation never completes.
                    App.Current.Global.GlobalSpecificData.IsNewFolderTypeInfoClosed = true;

                    // The layout switch waits for the hide animation to finish; after that the
                    // info is collapsed, the badge shown and the empty view follows only the bound
                    // flag, since the info is now closed.
                    storyboardHide.Completed += (s, a) =>
                    {
                        VisibilityExtensions.Collapse(infoContainerControl);
                        VisibilityExtensions.Visible(badgeInfoControl);
                        VisibilityExtensions.Visible(emptyControl, VisibilityNewTypeEmptyView);
                    };
                    storyboardHide.Begin();
                    // Unsubscribes after the first click so that further clicks do not start the
                    // storyboard again.
                    closeControl.PreviewMouseLeftButtonUp -= closeHandler;
                };
                closeControl.PreviewMouseLeftButtonUp += closeHandler;

                // Stored in the field so the next OnLoaded run can remove it.
                _emptyClickHandler = (o, args) =>
                {
                    CommandClickEmptyNewType?.Execute(null);
                };
                emptyControl.PreviewMouseLeftButtonUp += _emptyClickHandler;
            }
            else if (IsOldTypePlaceHolder)
            {
                VisibilityExtensions.Visible(frame);
                var isClosed = App.Current.Global.GlobalSpecificData.IsOldFolderTypeInfoClosed;
                folderTypeTooltip.IsNewType = false;
                VisibilityExtensions.Visible(container);
                VisibilityExtensions.Visible(infoContainerControl, false);
                VisibilityExtensions.Visible(badgeInfoControl, isClosed);
                VisibilityExtensions.Visible(emptyControl, VisibilityOldTypeEmptyView && isClosed);
                iconEmptyView.Source =
                    new MarkupExtensions.MultiDpiExtension("../Images/subfolder/empty-old-" +
                                                            (IsGridView ? "grid" : "list") + ".png")
                        .MyProvideValue();
                textEmptyView.Text = Resources.Subfolder_EmptyView_OldType_Label;

                // The old-type empty view runs its own command; this branch adds no info text,
                // link or close handler.
                _emptyClickHandler = (o, args) =>
                {
                    CommandClickEmptyOldType?.Execute(null);
                };
                emptyControl.PreviewMouseLeftButtonUp += _emptyClickHandler;
            }
            else if (IsNewFolder || IsNewTypeReal || IsOldTypeReal)
            {
                VisibilityExtensions.Collapse(frame);
            }
            else
            {
                VisibilityExtensions.Visible(frame);
                VisibilityExtensions.Collapse(infoContainerControl);
                VisibilityExtensions.Collapse(container);
                VisibilityExtensions.Collapse(badgeInfoControl);
            }
        }

        /// <summary>
        /// Shared change handler for both empty-view flags; isNewType tells which flag changed. It
        /// updates only the empty view, without re-running the rest of the layout.
        /// </summary>
        private static void OnVisibilityEmptyViewChanged(DependencyObject d, DependencyPropertyChangedEventArgs e,
            bool isNewType)
        {
            var behavior = d as FolderTypeGroupBehavior;
            if (behavior == null) return;
            bool visibility;
            var stackNewValue = e.NewValue;
            // Ignores any new value that is not a bool.
            if (stackNewValue is bool)
            {
                visibility = (bool)stackNewValue;
            }
            else
            {
                return;
            }

            if (behavior.AssociatedObject == null) return;
            // The new-type flag applies only to the new-type placeholder, and the old-type flag
            // applies only to groups that are not the new-type placeholder. Example: an old
            // placeholder with isNewType false passes (false == false).
            if (behavior.IsNewTypePlaceHolder != isNewType) return;
            // Looks the element up from the associated panel and requires a Panel here, while
            // OnLoaded accepts any FrameworkElement.
            var emptyView = behavior.AssociatedObject.FindName("EmptyView");
            if (emptyView == null) return;
            var emptyViewControl = emptyView as Panel;
            if (emptyViewControl == null) return;
            // Uses the closed flag of the matching type, so the empty view stays hidden while that
            // info block is still open.
            var isClosed = isNewType ? App.Current.Global.GlobalSpecificData.IsNewFolderTypeInfoClosed : App.Current.Global.GlobalSpecificData.IsOldFolderTypeInfoClosed;
            VisibilityExtensions.Visible(emptyViewControl, visibility && isClosed);
        }

        /// <summary>
        /// Before the panel has loaded, the Loaded event lays it out with the current name, so only
        /// later changes need to re-run OnLoaded; null names are ignored.
        /// </summary>
        private static void OnNameOfGroupChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var behavior = d as FolderTypeGroupBehavior;
            if (behavior == null) return;
            var newValue = e.NewValue;
            var stringValue = newValue as string;
            if (stringValue == null) return;
            if (behavior.AssociatedObject == null) return;
            if (!behavior.AssociatedObject.IsLoaded) return;
            behavior.OnLoaded(behavior.AssociatedObject, null);
        }

        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
        }
    }
}
