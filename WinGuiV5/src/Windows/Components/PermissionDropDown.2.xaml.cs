/*
 * Code-behind for a role picker shown inside a popup. Each role button sets the DataContext's
 * SelectedNewRole to the matching entry of AvailableRoles, then closes the surrounding popup.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using WinGuiV5.ViewModel;

namespace WinGuiV5.Windows.Components {
    /// <summary>
    /// Interaction logic for PermissionDropDown.xaml
    /// </summary>
    public partial class PermissionDropDown : UserControl {
        public PermissionDropDown() {
            InitializeComponent();
        }

        /// <summary>
        /// Does nothing, and leaves the popup open, when the DataContext is not an IMemberHost;
        /// First throws if AvailableRoles has no entry for the role.
        /// </summary>
        void selectRole(Roles roleSelected) {
            var mo = this.DataContext as IMemberHost;

            if (mo == null) return;

            mo.SelectedNewRole = mo.AvailableRoles.First(x => x.Role == roleSelected);
            closePopup();
        }

        /// <summary>
        /// Closes a Popup that is either the direct parent or the parent of the Panel holding this
        /// control; in any other layout nothing happens.
        /// </summary>
        void closePopup() {
            var popup = Parent as Popup;
            if (popup == null) {
                var s = Parent as Panel;
                var popup2 = s?.Parent as Popup;
                if (popup2 != null) {
                    popup2.IsOpen = false;
                }
            }
            else {
                popup.IsOpen = false;
            }
        }

        public event Action ClosePopup;

        private void owner_Click(object sender, RoutedEventArgs e) {
            selectRole(Roles.Owner);
        }

        private void managger_Click(object sender, RoutedEventArgs e) {
            selectRole(Roles.Manager);
        }

        private void edittor_Click(object sender, RoutedEventArgs e) {
            selectRole(Roles.Editor);
        }

        private void readder_Click(object sender, RoutedEventArgs e) {
            selectRole(Roles.Viewer);
        }

        /// <summary>
        /// Plain bool dependency property defaulting to false, settable from XAML or bindings.
        /// </summary>
        public static readonly DependencyProperty IsPermissionChangeProperty = DependencyProperty.Register("IsPermissionChange", typeof(bool), typeof(PermissionDropDown), new PropertyMetadata(false));

        public bool IsPermissionChange {
            get { return (bool)GetValue(IsPermissionChangeProperty); }
            set { SetValue(IsPermissionChangeProperty, value); }
        }
    }
}
