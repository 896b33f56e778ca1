/*
 * A navigation toggle button with a label, an image and an optional badge. It shows either a
 * counter or a "new" marker, never both. Changes to HasCounter, CounterValue and HasNewBadge run
 * UpdateBadgeVisibilities, and so does the Loaded handler. That method writes the two output
 * flags, IsCounterVisible and IsNewBadgeVisible, which the visuals read.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls.Primitives;

namespace WinGuiV5.Controls
{
	public partial class NavigationToggleButton : ToggleButton
	{
		public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(NavigationToggleButton),
			new PropertyMetadata(""));

		public static readonly DependencyProperty SourceProperty = DependencyProperty.Register("Source", typeof(ImageSource), typeof(NavigationToggleButton),
			new PropertyMetadata(null));

		public static readonly DependencyProperty HasCounterProperty = DependencyProperty.Register("HasCounter", typeof(bool), typeof(NavigationToggleButton),
			new PropertyMetadata(false, PropertyChangedCallback));

		/// <summary>
		/// Kept as a string, so the only value that hides the counter is the exact text "0".
		/// </summary>
		public static readonly DependencyProperty CounterValueProperty = DependencyProperty.Register("CounterValue", typeof(string), typeof(NavigationToggleButton),
			new PropertyMetadata(null, PropertyChangedCallback));

		public static readonly DependencyProperty HasNewBadgeProperty = DependencyProperty.Register("HasNewBadge", typeof(bool), typeof(NavigationToggleButton),
			new PropertyMetadata(false, PropertyChangedCallback));

		/// <summary>
		/// Output-only, with no callback; a value set from outside is overwritten at the next
		/// recomputation.
		/// </summary>
		public static readonly DependencyProperty IsNewBadgeVisibleProperty = DependencyProperty.Register("IsNewBadgeVisible", typeof(bool), typeof(NavigationToggleButton),
			new PropertyMetadata(false));

		/// <summary>
		/// Shared by all three input properties, because each of them affects both badge flags.
		/// </summary>
		private static void PropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var This = d as NavigationToggleButton;
			if (This == null)
				return;
			This.UpdateBadgeVisibilities();
		}

		public static readonly DependencyProperty IsCounterVisibleProperty = DependencyProperty.Register("IsCounterVisible", typeof(bool), typeof(NavigationToggleButton),
			new PropertyMetadata(false));

		public string Text
		{
			get { return (string)GetValue(TextProperty); }
			set { SetValue(TextProperty, value); }
		}

		public ImageSource Source
		{
			get { return (ImageSource)GetValue(SourceProperty); }
			set { SetValue(SourceProperty, value); }
		}

		public bool HasCounter
		{
			get { return (bool)GetValue(HasCounterProperty); }
			set { SetValue(HasCounterProperty, value); }
		}

		public string CounterValue
		{
			get { return (string)GetValue(CounterValueProperty); }
			set { SetValue(CounterValueProperty, value); }
		}

		public bool HasNewBadge
		{
			get { return (bool)GetValue(HasNewBadgeProperty); }
			set { SetValue(HasNewBadgeProperty, value); }
		}

		public bool IsNewBadgeVisible
		{
			get { return (bool)GetValue(IsNewBadgeVisibleProperty); }
			set { SetValue(IsNewBadgeVisibleProperty, value); }
		}

		public bool IsCounterVisible
		{
			get { return (bool)GetValue(IsCounterVisibleProperty); }
			set { SetValue(IsCounterVisibleProperty, value); }
		}

		public NavigationToggleButton()
		{
			this.InitializeComponent();
		}

		/// <summary>
		/// Recomputes once the control is loaded, so default values that never raised a change
		/// callback still give consistent flags.
		/// </summary>
		private void NavigationToggleButton_OnLoaded(object sender, RoutedEventArgs e)
		{
			UpdateBadgeVisibilities();
		}

		/// <summary>
		/// The counter wins over the new badge. For example, HasCounter true with CounterValue "3"
		/// and HasNewBadge true shows the counter only, while CounterValue "0" shows the new badge
		/// instead. A null CounterValue is not "0", so it still counts as visible.
		/// </summary>
		private void UpdateBadgeVisibilities()
		{
			IsCounterVisible = HasCounter && CounterValue != "0";

			if (IsCounterVisible)
			{
				IsNewBadgeVisible = false;
			}
			else
			{
				IsNewBadgeVisible = HasNewBadge;
			}
		}
	}
}
