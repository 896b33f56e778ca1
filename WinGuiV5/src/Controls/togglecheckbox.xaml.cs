/*
 * Turns a drag across the inner switchCheckbox into a toggle. A press over the checkbox arms the
 * drag. The following mouse moves are counted until the knob snaps to the cursor, and from then on
 * it follows the cursor. On release, the knob jumps to the nearer end. The three preview mouse
 * handlers share IsCheckboxDowned, MoveCount and IsCheckboxSnapped, and only work in the order
 * down, move, up. getRelativeCursorPos turns a cursor X into a 0..1 fraction of the knob's travel
 * for both the drag and the final jump.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using WinGuiV5.Styles;

namespace WinGuiV5.Controls
{
    /// <summary>
    ///     Interaction logic for ToggleCheckbox.xaml
    /// </summary>
    public partial class ToggleCheckbox : UserControl
    {
        /// <summary>
        /// Defaults to true, so a new control reads as checked until something assigns the
        /// property.
        /// </summary>
        public static readonly DependencyProperty IsCheckedProperty = DependencyProperty.Register("IsChecked", typeof(bool), typeof(ToggleCheckbox), new PropertyMetadata(true));
        private const uint kickInSnapMoveCount = 8;
        private bool IsCheckboxDowned;

        public ToggleCheckbox()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Only assignments made through this CLR property also copy the value onto switchCheckbox.
        /// Bindings or styles that set IsCheckedProperty directly skip this setter.
        /// </summary>
        public bool IsChecked
        {
            get => (bool)GetValue(IsCheckedProperty);
            set
            {
                SetValue(IsCheckedProperty, value);
                switchCheckbox.IsChecked = value;
            }
        }

        public bool IsCheckboxSnapped { get; protected set; }
        public uint MoveCount { get; protected set; }

        /// <summary>
        /// Trace after a press: moves 1 to 8 only raise MoveCount from 0 to 8. Move 9 sets
        /// IsCheckboxSnapped without moving the knob, and tracking starts on move 10. A move with
        /// the left button up, or without a press over the checkbox, does nothing.
        /// </summary>
        private void sliderSwitchToggleCheckbox_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton != MouseButtonState.Pressed || !IsCheckboxDowned) return;
            if (!IsCheckboxSnapped)
            {
                if (MoveCount < kickInSnapMoveCount)
                {
                    MoveCount++;
                    return;
                }

                IsCheckboxSnapped = true;
                return;
            }

            var toggle = switchCheckbox;
            var relativePos = getRelativeCursorPos(e.GetPosition(toggle), toggle);
            // The fraction 0..1 becomes an X offset of -1..0, the same range
            // jumpToggleBasedOnState uses for its two ends.
            relativePos -= 1;
            AnimationVariables.SetX(toggle, relativePos);
        }

        /// <summary>
        /// The drag flag always clears here. MoveCount is left as is and only resets on the next
        /// press over the checkbox.
        /// </summary>
        private void sliderSwitchToggleCheckbox_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            IsCheckboxDowned = false;
            if (IsCheckboxSnapped)
            {
                IsCheckboxSnapped = false;
                // A null hit test means the button was released outside the checkbox, and that
                // case is passed on as the inverted one.
                var hitTestResult = VisualTreeHelper.HitTest(switchCheckbox, e.GetPosition(switchCheckbox));
                jumpToggleBasedOnState(e.GetPosition(switchCheckbox), hitTestResult == null);
            }
        }

        /// <summary>
        /// A press outside the checkbox leaves the drag unarmed, so the following moves are
        /// ignored.
        /// </summary>
        private void sliderSwitchToggleCheckbox_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (VisualTreeHelper.HitTest(switchCheckbox, e.GetPosition(switchCheckbox)) != null)
            {
                IsCheckboxDowned = true;
                MoveCount = 0;
            }
        }

        /// <summary>
        /// Example: Width 40 and toggle width 20 give a travel of 20 and a half-knob share of 0.5.
        /// At X 20 the result is 20/20 - 0.5 = 0.5, and at X 5 it is -0.25, which is clamped to 0.
        /// </summary>
        private double getRelativeCursorPos(Point pos, CheckBox cb)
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

        /// <summary>
        /// Snaps to the nearer end. Below the midpoint, X goes to -1 and the state is set to checked,
        /// or unchecked when inverted. Released over the checkbox (not inverted), its own click then
        /// toggles it once more, so below the midpoint it ends unchecked either way.
        /// </summary>
        private void jumpToggleBasedOnState(Point relativePoint, bool isInvert)
        {
            var toggle = switchCheckbox;
            if (getRelativeCursorPos(relativePoint, toggle) < 0.5)
            {
                AnimationVariables.SetX(toggle, -1);
                toggle.IsChecked = !isInvert;
            }
            else
            {
                AnimationVariables.SetX(toggle, 0);
                toggle.IsChecked = isInvert;
            }
        }
    }
}
