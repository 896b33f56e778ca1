/*
 * Extends the combo box with three dependency properties, defaulting to false, an empty string and
 * false. The class itself never reads them, so any visual effect depends on a style or template
 * that binds to them.
 */
using System.Windows;

namespace WinGuiV5.Controls
{
    public class ZenlavoComboBox : System.Windows.Controls.ComboBox
    {
        public static readonly DependencyProperty UseDarkBackgroundProperty =
            DependencyProperty.Register("UseDarkBackground", typeof(bool), typeof(ZenlavoComboBox), new PropertyMetadata(false));

        public static readonly DependencyProperty InnerPreContentProperty =
            DependencyProperty.Register("InnerPreContent", typeof(string), typeof(ZenlavoComboBox), new PropertyMetadata(""));

        public static readonly DependencyProperty HasInnerPreContentProperty =
            DependencyProperty.Register("HasInnerPreContent", typeof(bool), typeof(ZenlavoComboBox), new PropertyMetadata(false));

        public bool UseDarkBackground
        {
            get => (bool)GetValue(UseDarkBackgroundProperty);
            set => SetValue(UseDarkBackgroundProperty, value);
        }

        public string InnerPreContent
        {
            get => (string)GetValue(InnerPreContentProperty);
            set => SetValue(InnerPreContentProperty, value);
        }

        /// <summary>
        /// Independent of InnerPreContent: setting that text does not change this flag, so the two
        /// are set separately.
        /// </summary>
        public bool HasInnerPreContent
        {
            get => (bool)GetValue(HasInnerPreContentProperty);
            set => SetValue(HasInnerPreContentProperty, value);
        }
    }
}
