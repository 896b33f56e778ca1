/*
 * Code-behind for a role picker: each of the four click handlers passes a fixed Roles value to
 * SelectRole, which sets SelectedNewRole on the IMemberHost in DataContext and then closes the
 * popup that hosts this control. IsPermissionChange is a bool dependency property that defaults to
 * false.
 */
namespace WinGuiV5.Windows.Components
{
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using WinGuiV5.ViewModel;

    public partial class PermissionDropDown : UserControl
    {
        public static readonly DependencyProperty IsPermissionChangeProperty =
            DependencyProperty.Register("IsPermissionChange", typeof(bool), typeof(PermissionDropDown), new PropertyMetadata(false));

        public PermissionDropDown()
        {
            this.InitializeComponent();
        }

        private void SelectRole(Roles roleSelected)
        {
            var dc = this.DataContext as IMemberHost;

            if (dc == null)
            {
                return;
            }

            // First throws InvalidOperationException if AvailableRoles has no entry for that role.
            // A DataContext that isn't an IMemberHost returns earlier, leaving both the role and
            // the popup unchanged.
            dc.SelectedNewRole = dc.AvailableRoles.First(x => x.Role == roleSelected);
            this.ClosePopup();
        }

        /// <summary>
        /// Closes the popup when the control sits directly in a Popup or inside one Panel within
        /// it; deeper nesting leaves the popup open.
        /// </summary>
        private void ClosePopup()
        {
            if (this.Parent is Popup popup)
            {
                popup.IsOpen = false;
            }
            else if ((this.Parent as Panel)?.Parent is Popup parentPopup)
            {
                parentPopup.IsOpen = false;
            }
        }

        private void owner_Click(object sender, RoutedEventArgs e)
        {
            this.SelectRole(Roles.Owner);
        }

        private void managger_Click(object sender, RoutedEventArgs e)
        {
            this.SelectRole(Roles.Manager);
        }

        private void edittor_Click(object sender, RoutedEventArgs e)
        {
            this.SelectRole(Roles.Editor);
        }

        private void readder_Click(object sender, RoutedEventArgs e)
        {
            this.SelectRole(Roles.Viewer);
        }

        public bool IsPermissionChange
        {
            get { return (bool)this.GetValue(IsPermissionChangeProperty); }
            set { this.SetValue(IsPermissionChangeProperty, value); }
        }
    }
}
