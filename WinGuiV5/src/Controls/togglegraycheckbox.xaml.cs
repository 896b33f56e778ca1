/*
 * Lets the user drag the knob of switchCheckbox and decides the checked state by where it is let
 * go. A press over the checkbox arms the drag and resets moveCount. After two counted moves the
 * knob follows the cursor, because IsCheckboxSnapped is derived from moveCount. On release, the
 * knob jumps to the nearer end and the checked state is set to match. The release is then marked
 * handled and mouse capture is freed. GetTogglePos and GetRelativeCursorPos map the cursor X to a
 * 0..1 fraction of the knob's travel.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using WinGuiV5.Styles;

namespace WinGuiV5.Controls
{
    /// <summary>
    ///     Interaction logic for ToggleGrayCheckbox.xaml
    /// </summary>
    public partial class ToggleGrayCheckbox : UserControl
    {
        /// <summary>
        /// Defaults to false. Only the CLR setter below also copies a new value onto
        /// switchCheckbox.
        /// </summary>
        public static readonly DependencyProperty IsCheckedProperty = DependencyProperty.Register(
                "IsChecked", typeof(bool), typeof(ToggleGrayCheckbox), new PropertyMetadata(false));

        public static readonly DependencyProperty CommandProperty = DependencyProperty.Register(
                "Command", typeof(ICommand), typeof(ToggleGrayCheckbox), new PropertyMetadata(null));
        public static readonly DependencyProperty CommandParameterProperty = DependencyProperty.Register(
                "CommandParameter", typeof(object), typeof(ToggleGrayCheckbox), new PropertyMetadata(null));

        private bool isCheckboxDowned = false;
        private uint moveCount = 0;

        public ToggleGrayCheckbox()
        {
            InitializeComponent();
        }

        public bool IsChecked
        {
            get => (bool)GetValue(IsCheckedProperty);
            set
            {
                SetValue(IsCheckedProperty, value);
                switchCheckbox.IsChecked = value;
            }
        }

        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }
        public object CommandParameter
        {
            get { return GetValue(CommandParameterProperty); }
            set { SetValue(CommandParameterProperty, value); }
        }

        /// <summary>
        /// Computed rather than stored, so resetting moveCount on press or release also unsnaps the
        /// knob.
        /// </summary>
        private bool IsCheckboxSnapped => moveCount >= 2;

        /// <summary>
        /// Trace after a press: move 1 sets moveCount to 1 and move 2 sets it to 2. From move 3 on,
        /// the knob follows the cursor, with the 0..1 fraction shifted to an X of -1..0.
        /// </summary>
        private void sliderSwitchToggleCheckbox_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton != MouseButtonState.Pressed || !isCheckboxDowned) 
                return;

            if (IsCheckboxSnapped)
            {
                var pos = GetTogglePos(e);

                AnimationVariables.SetX(switchCheckbox, pos - 1);

                return;
            }

            moveCount += 1;
        }

        /// <summary>
        /// Releases without a snapped drag only clear the flag and leave the checkbox to handle the
        /// click.
        /// </summary>
        private void sliderSwitchToggleCheckbox_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            isCheckboxDowned = false;
            if (IsCheckboxSnapped)
            {
                moveCount = 0;
                // At or past the midpoint of the travel, the knob goes to X 0 and the state
                // becomes checked. Below it, the knob goes to -1 and the state becomes unchecked.
                var isInvert = GetTogglePos(e) >= 0.5;

                AnimationVariables.SetX(switchCheckbox, isInvert? 0 : -1);
                switchCheckbox.IsChecked = isInvert;
                // Handling the release stops it reaching ordinary handlers further along the
                // route, and Capture(null) frees any mouse capture still held from the press.
                e.Handled = true;
                Mouse.Capture(null);
            }
        }

        /// <summary>
        /// Every press resets the count. It only arms the drag when the hit test finds the checkbox
        /// under the cursor.
        /// </summary>
        private void sliderSwitchToggleCheckbox_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            isCheckboxDowned = VisualTreeHelper.HitTest(switchCheckbox, e.GetPosition(switchCheckbox)) != null;
            moveCount = 0;
        }

        private double GetTogglePos(MouseEventArgs e)
        {
            return GetRelativeCursorPos(e.GetPosition(switchCheckbox), switchCheckbox);
        }

        /// <summary>
        /// Example: Width 60 and toggle width 20 give a travel of 40 and a half-knob share of 0.25.
        /// At X 30 the result is 0.75 - 0.25 = 0.5, and any result outside 0..1 is clamped.
        /// </summary>
        private double GetRelativeCursorPos(Point pos, CheckBox cb)
        {
            var toggleWidth = SwitchCheckboxDependencies.GetToggleWidth(cb);
            var sliderwidth = cb.Width - toggleWidth;
            var toggleSizeRelative = toggleWidth / 2 / sliderwidth;
            var relativePos = pos.X / sliderwidth - toggleSizeRelative;
            if (relativePos <= 0)
                relativePos = 0;
            else if (relativePos >= 1)
                relativePos = 1;
            return relativePos;
        }
    }
}
