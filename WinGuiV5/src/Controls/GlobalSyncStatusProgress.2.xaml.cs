/*
 * Stretches a progress bar across a grid in proportion to a percentage. Progress (0 to 100) and
 * the grid's current width, stored in MaxProgressWidth on every SizeChanged, are combined into
 * ActualProgressWidth. That value is recomputed when either one changes. IsFinished has no change
 * callback of its own, so it is only applied at the next Progress or size change.
 */
using System.Windows;
using System.Windows.Controls;

namespace WinGuiV5.Controls
{
	public partial class GlobalSyncStatusProgress : UserControl
	{
		public static readonly DependencyProperty IsFinishedProperty = DependencyProperty.Register("IsFinished", typeof(bool), typeof(GlobalSyncStatusProgress),
			new PropertyMetadata(false));

		public static readonly DependencyProperty ProgressProperty = DependencyProperty.Register("Progress", typeof(double), typeof(GlobalSyncStatusProgress),
			new PropertyMetadata((double)0, OnProgressChanged));

		public bool IsFinished
		{
			get { return (bool)GetValue(IsFinishedProperty); }
			set { SetValue(IsFinishedProperty, value); }
		}

		public double Progress
		{
			get { return (double)GetValue(ProgressProperty); }
			set { SetValue(ProgressProperty, value); }
		}

		/// <summary>
		/// Holds zero until the first SizeChanged, so any Progress set earlier gives a width of
		/// zero until the grid is laid out.
		/// </summary>
		private double MaxProgressWidth { get; set; }


		/// <summary>
		/// Computed output, in device-independent pixels.
		/// </summary>
		public static readonly DependencyProperty ActualProgressWidthProperty = DependencyProperty.Register("ActualProgressWidth", typeof(double), typeof(GlobalSyncStatusProgress),
			new PropertyMetadata((double)0));

		public double ActualProgressWidth
		{
			get { return (double)GetValue(ActualProgressWidthProperty); }
			set { SetValue(ActualProgressWidthProperty, value); }
		}

		public GlobalSyncStatusProgress()
		{
			this.InitializeComponent();
			MainGrid.SizeChanged += MainGrid_SizeChanged;
		}

		/// <summary>
		/// Captures the new grid width and rescales the bar, so the bar keeps the same percentage
		/// when the control is resized.
		/// </summary>
		private void MainGrid_SizeChanged(object sender, SizeChangedEventArgs e)
		{
			MaxProgressWidth = MainGrid.ActualWidth;

			UpdateProgressWidth();
		}

		/// <summary>
		/// Clamps rather than rejects out-of-range input: above 100, or finished, fills the grid;
		/// below 0 empties it. For example, a width of 200 with Progress 25 gives 200 * 25 / 100 =
		/// 50; Progress 150 gives 200.
		/// </summary>
		private void UpdateProgressWidth()
		{
			if (Progress > 100 || IsFinished)
			{
				ActualProgressWidth = MaxProgressWidth;
			}
			else if (Progress < 0)
			{
				ActualProgressWidth = 0;
			}
			else
			{
				ActualProgressWidth = (MaxProgressWidth * Progress / 100.0);
			}

		}

		/// <summary>
		/// Static because dependency property callbacks are static; the instance is recovered from
		/// d, and other types are ignored.
		/// </summary>
		private static void OnProgressChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var This = d as GlobalSyncStatusProgress;
			if (This == null)
				return;
			This.UpdateProgressWidth();
		}
	}
}
