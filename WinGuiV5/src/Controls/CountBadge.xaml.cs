/*
 * A Border subclass whose only state is the string CounterValue dependency property, which
 * defaults to null, so a count can be set or bound as text; beyond InitializeComponent it adds no
 * logic.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace WinGuiV5.Controls
{
	public partial class CountBadge : Border
    {
	    public static readonly DependencyProperty CounterValueProperty = DependencyProperty.Register("CounterValue", typeof(string), typeof(CountBadge), new PropertyMetadata(null));

	    public CountBadge()
        {
            InitializeComponent();
        }

        public string CounterValue
        {
            get { return (string)GetValue(CounterValueProperty); }
            set { SetValue(CounterValueProperty, value); }
        }
    }
}
