/*
 * A WPF user control that shows one toast notification at a time. ShowToast styles and animates a
 * message in, HideToastAsync animates out the toast with a matching id, and KillAllToasts clears
 * it at once. ShownToastId and ActiveToast track the current toast, with -1 meaning none is shown.
 * Show and hide must run on the control's dispatcher thread, and clicks on the grid are forwarded
 * through ToastClicked.
 */
namespace WinGuiV5.Windows.Components;

using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using WinGuiV5.Utilities;
using WinGuiV5.ViewModel;

/// <summary>
/// Interaction logic for PopupToast.xaml
/// </summary>
[SuppressMessage("Style", "IDE0066:Convert switch statement to expression", Justification = "design decission!")]
[SuppressMessage("Style", "IDE0060:Remove unused parameter", Justification = "needs restructure!")]
public partial class PopupToast : UserControl, IToastHandler
{

    /// <summary>
    /// A value of -1 means no toast is shown. A message with a negative Id leaves this below zero,
    /// so it does not block a later ShowToast.
    /// </summary>
    private int ShownToastId { get; set; } = -1;

#pragma warning disable CA2227 // Collection properties should be read only
#pragma warning disable SA1623 // Property summary documentation should match accessors
    public ToastMessage ActiveToast { get; private set; }
#pragma warning restore SA1623 // Property summary documentation should match accessors
#pragma warning restore CA2227 // Collection properties should be read only
    public PopupToast()
    {
        this.InitializeComponent();
    }

    public event Action ToastClicked;

    private void toastGrid_PreviewMouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
    {
        this.ToastClicked?.Invoke();
    }

    public bool ShowToast(ToastMessage message)
    {
        // Comparing managed thread ids makes off-thread callers fail fast instead of touching WPF
        // elements.
        if (System.Threading.Thread.CurrentThread.ManagedThreadId != this.Dispatcher.Thread.ManagedThreadId)
        {
            throw new InvalidOperationException("not this thread");
        }

        // Returns false while a toast is shown, and the new message is not queued.
        if (this.ShownToastId >= 0)
        {
            return false;
        }
        else
        {
            this.ActiveToast = message;
            this.ShownToastId = message.Id;
        }

        this.toastText.Text = message.Message;
        // Success and None share the green style. Other types keep the background and icons left
        // by the previous toast.
        if (message.Type == MessageBoxIconTypes.Success || message.Type == MessageBoxIconTypes.None)
        {
            this.toastGrid.Background = App.Current.Resources["ZenlavoToastGreen"] as System.Windows.Media.Brush;
            this.toastFail.Visibility = Visibility.Hidden;
            this.toastAlert.Visibility = Visibility.Hidden;
            this.toastSuccess.Visibility = Visibility.Visible;
        }

        if (message.Type == MessageBoxIconTypes.Warning)
        {
            this.toastGrid.Background = App.Current.Resources["ZenlavoToastOrange"] as System.Windows.Media.Brush;
            this.toastFail.Visibility = Visibility.Hidden;
            this.toastAlert.Visibility = Visibility.Visible;
            this.toastSuccess.Visibility = Visibility.Hidden;
        }

        if (message.Type == MessageBoxIconTypes.Error)
        {
            this.toastGrid.Background = App.Current.Resources["ZenlavoToastRed"] as System.Windows.Media.Brush;
            this.toastFail.Visibility = Visibility.Visible;
            this.toastAlert.Visibility = Visibility.Hidden;
            this.toastSuccess.Visibility = Visibility.Hidden;
        }

        this.toastBorder.Visibility = Visibility.Visible;
        var story = (Storyboard)this.Resources["showToast"];
        this.toastBorder.BeginStoryboard(story);
        // Sets the automation name first so the live-region event raised next carries the message
        // text to screen readers.
        AutomationProperties.SetName(this.toastText, message.Message);
        this.AnnounceToasts(this.toastText);
        return true;
    }

    public async Task HideToastAsync(int id)
    {
        if (System.Threading.Thread.CurrentThread.ManagedThreadId != this.Dispatcher.Thread.ManagedThreadId)
        {
            throw new InvalidOperationException("not this thread");
        }

        // With toast 5 shown, HideToastAsync(5) starts removeToast, waits 300 ms, then hides the
        // border. HideToastAsync(7) skips the animation but still clears the state below.
        if (this.ShownToastId == id)
        {
            var story = (Storyboard)this.Resources["removeToast"];
            this.toastBorder.BeginStoryboard(story);
            await Task.Delay(300);
            this.toastBorder.Visibility = Visibility.Hidden;
        }

        this.ShownToastId = -1;
        this.ActiveToast = null;
    }

    public void KillAllToasts()
    {
        this.ShownToastId = -1;
        // Hides at once without the removeToast storyboard, and does no thread check.
        this.toastBorder.Visibility = Visibility.Hidden;
        this.toastText.Text = "";
        this.ActiveToast = null;
    }

    public void AnnounceToasts(System.Windows.UIElement element)
    {
        // Reuses an existing automation peer or creates one, and returns quietly if neither
        // exists.
        var peer = UIElementAutomationPeer.FromElement(element) ?? UIElementAutomationPeer.CreatePeerForElement(element);
        if (peer == null)
        {
            return;
        }
        peer.RaiseAutomationEvent(AutomationEvents.LiveRegionChanged);
    }

}
