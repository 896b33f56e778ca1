/*
 * A download button for a list item that shows one of three states: download, progress or
 * finished. The states come from two inputs, IsFinished and IsBusy. Whenever either input changes,
 * SetVisibilities recomputes the three visibility flags and IsEnabled. Command is forwarded to the
 * inner MainButton both in the constructor and on every later change, so the host binds Command on
 * this control rather than on the inner button.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace WinGuiV5.Controls
{
	public partial class ListItemDownloadButton : UserControl
	{
		/// <summary>
		/// Output-only flag written by SetVisibilities, with no callback; a value set from outside
		/// is overwritten at the next IsFinished or IsBusy change.
		/// </summary>
		public static readonly DependencyProperty IsDownloadVisibleProperty = DependencyProperty.Register("IsDownloadVisible", typeof(bool), typeof(ListItemDownloadButton),
			new PropertyMetadata(false));

		public static readonly DependencyProperty IsProgressVisibleProperty = DependencyProperty.Register("IsProgressVisible", typeof(bool), typeof(ListItemDownloadButton),
			new PropertyMetadata(false));

		public static readonly DependencyProperty IsFinishedVisibleProperty = DependencyProperty.Register("IsFinishedVisible", typeof(bool), typeof(ListItemDownloadButton),
			new PropertyMetadata(false));

		public static readonly DependencyProperty IsFinishedProperty = DependencyProperty.Register("IsFinished", typeof(bool), typeof(ListItemDownloadButton),
		   new PropertyMetadata(false, PropertyChangedCallback));

		/// <summary>
		/// Takes precedence over IsFinished: while busy, only the progress state is shown, whatever
		/// IsFinished is.
		/// </summary>
		public static readonly DependencyProperty IsBusyProperty = DependencyProperty.Register("IsBusy", typeof(bool), typeof(ListItemDownloadButton),
		   new PropertyMetadata(false, PropertyChangedCallback));

		public static readonly DependencyProperty CommandProperty = DependencyProperty.Register("Command", typeof(ICommand), typeof(ListItemDownloadButton),
		   new PropertyMetadata(null, CommandPropertyChanged));

		public bool IsDownloadVisible
		{
			get { return (bool)GetValue(IsDownloadVisibleProperty); }
			set { SetValue(IsDownloadVisibleProperty, value); }
		}
		public bool IsProgressVisible
		{
			get { return (bool)GetValue(IsProgressVisibleProperty); }
			set { SetValue(IsProgressVisibleProperty, value); }
		}
		public bool IsFinishedVisible
		{
			get { return (bool)GetValue(IsFinishedVisibleProperty); }
			set { SetValue(IsFinishedVisibleProperty, value); }
		}

		public bool IsFinished
		{
			get { return (bool)GetValue(IsFinishedProperty); }
			set { SetValue(IsFinishedProperty, value); }
		}

		public bool IsBusy
		{
			get { return (bool)GetValue(IsBusyProperty); }
			set { SetValue(IsBusyProperty, value); }
		}
		public ICommand Command
		{
			get { return (ICommand)GetValue(CommandProperty); }
			set { SetValue(CommandProperty, value); }
		}

		public ListItemDownloadButton()
		{
			this.InitializeComponent();
			// Copies whatever Command holds at construction; values arriving later, for example
			// through bindings, reach MainButton through CommandPropertyChanged.
			MainButton.Command = Command;
			SetVisibilities();
		}

		private static void PropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var This = d as ListItemDownloadButton;
			if (This == null)
				return;
			This.SetVisibilities();
		}

		private static void CommandPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var This = d as ListItemDownloadButton;
			if (This == null)
				return;
			This.MainButton.Command = (ICommand)e.NewValue;
		}

		/// <summary>
		/// Exactly one visibility flag is true for each input pair: busy shows progress, finished
		/// and idle shows finished, and neither shows download. The button is clickable only in the
		/// download state, because IsEnabled matches IsDownloadVisible.
		/// </summary>
		private void SetVisibilities()
		{
			IsEnabled = !IsFinished && !IsBusy;
			IsProgressVisible = IsBusy;
			IsDownloadVisible = !IsFinished && !IsBusy;
			IsFinishedVisible = IsFinished && !IsBusy;
		}
	}
}
