/*
 * Code-behind that only loads the control's markup through InitializeComponent.
 */
using System.Windows.Controls;

namespace WinGuiV5.View {
    public partial class ProgressView : UserControl {
        public ProgressView() {
            InitializeComponent();
        }
    }
}
