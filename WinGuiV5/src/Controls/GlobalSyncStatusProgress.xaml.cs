/*
 * Turns a percentage in Progress into a pixel width in ActualProgressWidth, a dependency property
 * that the markup can bind. The width is recomputed from the last recorded width of MainGrid
 * whenever the grid is resized or Progress changes. IsFinished is only read during a recompute, so
 * setting it on its own does not change the width until the next resize or progress change.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace WinGuiV5.Controls
{
  /// <summary>
  /// Interaction logic for GlobalSyncStatusProgress.xaml
  /// </summary>
  public partial class GlobalSyncStatusProgress
  {
    /// <summary>
    /// Width of MainGrid as recorded by the last SizeChanged event; it stays 0 until the first
    /// layout pass, so any progress set before then gives a width of 0.
    /// </summary>
    private double MaxProgressWidth { get; set; }

    private void MainGrid_SizeChanged(object sender, SizeChangedEventArgs e)
    {
      // The grid's width is recorded first so that the recompute below scales against the new
      // size.
      MaxProgressWidth = MainGrid.ActualWidth;
      UpdateProgressWidth();
    }

    public bool IsFinished
    {
      set => SetValue(IsFinishedProperty, value);
      get => (bool) GetValue(IsFinishedProperty);
    }

    public double Progress
    {
      set => SetValue(ProgressProperty, value);
      get => (double) GetValue(ProgressProperty);
    }

    private static void OnProgressChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      var ctrl = d as GlobalSyncStatusProgress;
      
      // The cast uses as and ?. so the callback does nothing if it is raised on another type.
      ctrl?.UpdateProgressWidth();
    }

    public static readonly DependencyProperty IsFinishedProperty = DependencyProperty.Register("IsFinished", typeof (bool), typeof (GlobalSyncStatusProgress), new PropertyMetadata(false));
    public static readonly DependencyProperty ProgressProperty = DependencyProperty.Register("Progress", typeof (double), typeof (GlobalSyncStatusProgress), new PropertyMetadata(0.0, OnProgressChanged));

    public double ActualProgressWidth
    {
      set => SetValue(ActualProgressWidthProperty, value);
      get => (double) GetValue(ActualProgressWidthProperty);
    }

    public static readonly DependencyProperty ActualProgressWidthProperty = DependencyProperty.Register("ActualProgressWidth", typeof (double), typeof (GlobalSyncStatusProgress), new PropertyMetadata(0.0));

    public GlobalSyncStatusProgress()
    {
      InitializeComponent();
      MainGrid.SizeChanged += MainGrid_SizeChanged;
    }

    private void UpdateProgressWidth()
    {
      // Clamps progress to the range 0 to 100: with a grid 200 wide, Progress 25 gives 50,
      // Progress 150 or IsFinished gives 200, and -5 gives 0.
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
        ActualProgressWidth = MaxProgressWidth * Progress / 100;
      }
    }
  }
}
