/*
 * Shows a small badge image for an activity action, choosing a picture from the action value and
 * placing it in one of two named image elements depending on IsSmaller13Px. The Action dependency
 * property's change callback does the work, and the Loaded handler runs the same callback once so
 * the image matches the final property values. getSourceString maps the action to a PNG name and
 * folder and resolves it through MultiDpiExtension, while isFileAction decides whether the 13px
 * folder applies. The image is recomputed only on Loaded or when Action changes, because
 * IsSmaller13Px has no change callback.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
 
using WinGuiV5.MarkupExtensions;
using WinGuiV5.Utilities;

namespace WinGuiV5.Windows.Components
{
    using Action = Garrimex.Asyncapi.Messages.ActivityGroup.Types.Action;
 
    /// <summary>
    /// Interaction logic for ActionBadge.xaml
    /// </summary>
    public partial class ActionBadge : UserControl
    {
        
        
        public ActionBadge()
        {
            InitializeComponent();

            // Subscribed after InitializeComponent, so the named image elements the callback
            // writes to already exist when Loaded fires.
            Loaded += ActionBadge_Loaded;
        }

        private void ActionBadge_Loaded(object sender, RoutedEventArgs e)
        {
            // The registered default ACT_FILE_ADD never raises a change callback, so without this
            // call a badge left at the default would show no image; the event args are unused by
            // the callback.
            callback(this, default(DependencyPropertyChangedEventArgs));
        }

        public Action Action
        {
            get { return (Action)GetValue(ActionProperty); }
            set { SetValue(ActionProperty, value); }
        }

        /// <summary>
        /// The change callback runs on every new Action value, so the badge image follows bindings
        /// without extra code.
        /// </summary>
        public static readonly DependencyProperty ActionProperty =
            DependencyProperty.Register("Action", typeof(Action), typeof(ActionBadge), new PropertyMetadata(Action.ACT_FILE_ADD, callback));

        private static void callback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ActionBadge badge = d as ActionBadge;
            if (badge != null)
            {
                // Only one of the two image elements is set; the other keeps whatever source it
                // had before.
                if (badge.IsSmaller13Px)
                {
                    badge.actionBadgeImage13Px.Source = getSourceString(badge, badge.Action);
                }
                else
                {
                    badge.actionBadgeImage.Source = getSourceString(badge, badge.Action);
                }
                
            }
        }


        public bool IsSmaller13Px
        {
            get { return (bool)GetValue(IsSmaller13PxProperty); }
            set { SetValue(IsSmaller13PxProperty, value); }
        }

        public static readonly DependencyProperty IsSmaller13PxProperty =
         DependencyProperty.Register("IsSmaller13Px", typeof(bool), typeof(ActionBadge), new PropertyMetadata(false));

        private static ImageSource getSourceString(ActionBadge d, Action action)
        {
            // The 13px folder is used only when both conditions hold: with IsSmaller13Px true,
            // ACT_FILE_EDIT gives "../../Images/badge/13px/edit.png", but ACT_TRESOR_JOIN gives
            // "../../Images/badge/user-join.png", which is still placed in actionBadgeImage13Px.
            string sourcePath = (d.IsSmaller13Px && isFileAction(action)) ? "../../Images/badge/13px/" : "../../Images/badge/";  
            string imageName = null;
            // Several actions share one picture, such as the file and filechange variants of add,
            // edit and delete; any action not listed leaves imageName null.
            switch (action)
            {
                case Action.ACT_FILE_ADD:
                case Action.ACT_FILECHANGE_ADD:
                    imageName = "add";
                    break;
                case Action.ACT_FILE_EDIT:
                case Action.ACT_FILECHANGE_EDIT:
                    imageName = "edit";
                    break;
                case Action.ACT_FILE_DELETE:
                case Action.ACT_FILECHANGE_DELETE:
                    imageName = "delete";
                    break;
                case Action.ACT_FILE_RENAME:
                    imageName = "rename";
                    break;
                case Action.ACT_FILE_COPY:
                    imageName = "copy";
                    break;
                case Action.ACT_FILE_MOVE:
                    imageName = "move";
                    break;
                case Action.ACT_FILE_DELETE20:
                    imageName = "trash20px";
                    break;
                case Action.ACT_FILE_RESTORE20:
                    imageName = "restore20px";
                    break;
                case Action.ACT_TRESOR_INVITE:
                case Action.ACT_TRESOR_INVITEUSER:
                    imageName = "user-invite";
                    break;
                case Action.ACT_TRESOR_JOIN:
                    imageName = "user-join";
                    break;
                case Action.ACT_TRESOR_LEAVE:
                case Action.ACT_TRESOR_LEAVEACCOUNT:
                    imageName = "user-remove";
                    break;
                case Action.ACT_TRESOR_REJECTINVITE:
                case Action.ACT_TRESOR_REJECTINVITE_INVITER:
                    imageName = "user-remove";
                    break;
                case Action.ACT_TRESOR_USERCHANGED:
                    imageName = "user-edit";
                    break;
                case Action.ACT_LINK_VIEW:
                case Action.ACT_LINK_EDIT:
                case Action.ACT_LINK_UPLOAD:
                case Action.ACT_LINK_UPLOADFOLDER:
                case Action.ACT_LINK_VIEWFOLDER:
                case Action.ACT_LINK_VIEWSHAREDFOLDER:
                case Action.ACT_LINK_EDITSHAREDFOLDER:
                case Action.ACT_LINK_EDITFOLDER:
                case Action.ACT_LINK_VIEWSINGLEFILE:
                    imageName = "link";
                    break;
                case Action.ACT_TRESOR_LINK_VIEW:
                case Action.ACT_TRESOR_LINK_EDIT:
                case Action.ACT_TRESOR_LINK_UPLOAD:
                case Action.ACT_TRESOR_LINK_UPLOADFOLDER:
                    imageName = "tresor-link";
                    break;
            }

            // A null name yields a null ImageSource, so an unmapped action clears the chosen image
            // element.
            if (imageName != null)
            {
                MultiDpiExtension resolve = new MultiDpiExtension(sourcePath + imageName + ".png");
                return resolve.MyProvideValue();
            }
            return null;
        }

        /// <summary>
        /// Lists the eleven file-related actions from the switch; only these have images looked up
        /// in the 13px folder.
        /// </summary>
        private static bool isFileAction(Action action)
        {
            return action == Action.ACT_FILE_COPY ||
                   action == Action.ACT_FILE_ADD ||
                   action == Action.ACT_FILECHANGE_ADD ||
                   action == Action.ACT_FILE_DELETE ||
                   action == Action.ACT_FILECHANGE_DELETE ||
                   action == Action.ACT_FILECHANGE_EDIT ||
                   action == Action.ACT_FILE_MOVE ||
                   action == Action.ACT_FILE_RESTORE20 ||
                   action == Action.ACT_FILE_DELETE20 ||
                   action == Action.ACT_FILE_RENAME ||
                   action == Action.ACT_FILE_EDIT;
        }
    }
}
