/*
 * Shows a small image badge for an activity Action by mapping the Action to a PNG name and loading
 * it through MultiDpiExtension. Callback runs when Action changes and once on Loaded, and writes
 * to one of two image elements depending on IsSmaller13Px. GetSourceString builds the path from a
 * folder and a name chosen by the switch.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Zenlavo.AsyncApi.Models;
using WinGuiV5.MarkupExtensions;
using Action = Zenlavo.AsyncApi.Messages.ActivityGroup.Types.Action;
using ExtensionMethods = Zenlavo.AsyncApi.Models.ExtensionMethods;

namespace WinGuiV5.Windows.Components
{
    /// <summary>
    /// Interaction logic for ActionBadge.xaml
    /// </summary>
    public partial class ActionBadge : UserControl
    {
        public ActionBadge()
        {
            InitializeComponent();
            // The Action callback only runs on a change, so a badge left at the default Action
            // would never get an image without this Loaded pass.
            Loaded += ActionBadge_Loaded;
        }

        private void ActionBadge_Loaded(object sender, RoutedEventArgs e)
        {
            // Callback ignores the event args and reads the current Action and IsSmaller13Px, so
            // empty args are enough. This also repaints with the final values when Action was set
            // before IsSmaller13Px.
            Callback(this, new DependencyPropertyChangedEventArgs());
        }

        public static readonly DependencyProperty ActionProperty = DependencyProperty.Register(
          "Action", typeof(Action), typeof(ActionBadge),
          new PropertyMetadata(default(Action), new PropertyChangedCallback(Callback)));

		public Action Action
		{
			get { return (Action)GetValue(ActionProperty); }
			set { SetValue(ActionProperty, value); }
		}

		/// <summary>
		/// Has no change callback, so changing it alone does not reload the image; the next Action
		/// change or Loaded picks it up.
		/// </summary>
		public static readonly DependencyProperty IsSmaller13PxProperty = DependencyProperty.Register(
			"IsSmaller13Px", typeof(bool), typeof(ActionBadge),
			new PropertyMetadata(default(bool), null));

		private static void Callback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (!(d is ActionBadge control)) return;
            // The 13px and regular badges are separate image elements, and only one is written per
            // call.
            if (control.IsSmaller13Px)
            {
	            control.actionBadgeImage13Px.Source = GetSourceString(control, control.Action);
				return;
            }
            control.actionBadgeImage.Source = GetSourceString(control, control.Action);
        }

        public bool IsSmaller13Px
        {
	        get { return (bool)GetValue(IsSmaller13PxProperty); }
	        set { SetValue(IsSmaller13PxProperty, value); }
        }

        private static ImageSource GetSourceString(ActionBadge d, Action action)
        {
	        // The 13px folder is used only when IsSmaller13Px is true and IsFileActivity reports
	        // true for the action; every other case uses the base badge folder. Example: AddFile
	        // with both true gives "../../Images/badge/13px/" plus "add.png".
	        var filePath = d.IsSmaller13Px && ExtensionMethods.IsFileActivity(action) ? "../../Images/badge/13px/" : "../../Images/badge/";
	        string name;

	        switch (action)
	        {
	            case Action.AddFile:
	            case Action.AddFileVersion:
	            case Action.AddDirectory:
		            name = "add";
		            break;

	            case Action.EditFile:
	            case Action.EditFileVersion:
		            name = "edit";
		            break;

	            case Action.DeleteFile:
	            case Action.DeleteDirectory:
		            name = "delete";
		            break;

	            case Action.RenameFile:
		            name = "rename";
		            break;

	            case Action.CopyFile:
		            name = "copy";
		            break;

	            case Action.MoveFile:
	            case Action.MoveDirectory:
		            name = "move";
					break;

	            case Action.SoftDeleteFile:
		            // The soft-delete and restore images carry their size in the name, unlike the
		            // other names.
		            name = "trash20px";
		            break;

	            case Action.RestoreSoftDeletedFile:
		            name = "restore20px";
		            break;

	            case Action.PendingInvitation:
	            case Action.SenderEditsPendingInvitation:
		            name = "user-invite";
		            break;

	            case Action.Join:
		            name = "user-join";
		            break;

	            case Action.PendingInvitationCanceled:
	            case Action.PendingInvitationRejected:
	            case Action.Left:
	            case Action.Removed:
		            name = "user-remove";
		            break;

	            case Action.EditedPendingInvitation:
	            case Action.EditedGroup:
		            name = "user-edit";
		            break;
	            case Action.CreatedOutboundLink:
	            case Action.DisabledOutboundLink:
	            case Action.OverwroteOutboundLink:
	            case Action.DeletedOutboundLink:
	            case Action.AccessedOutboundLink:
	            case Action.AccessedFolderLink:
	            case Action.AccessedOutboundLinkMetadata:
	            case Action.DownloadedOutboundLink:
	            case Action.DownloadedFolderLink:
		            name = "link";
		            break;

	            case Action.CreatedTresorInboundLink:
	            case Action.DisabledTresorInboundLink:
	            case Action.DeletedTresorInboundLink:
	            case Action.AccessedTresorInboundLink:
		            name = "tresor-link";
		            break;
	            case Action.Verified:
	            case Action.Unverified:
	            case Action.ReceivedVerificationCode:
		            name = "frl";
		            break;

                // Unlisted actions return null, which leaves the target image with no source.
                default:
		            return null;
            }

            // The folder and name are joined with a ".png" suffix and resolved by
            // MultiDpiExtension outside XAML.
            var resourceExtension = new MultiDpiExtension($"{filePath}{name}.png");
            return resourceExtension.MyProvideValue();
        }
    }
}
