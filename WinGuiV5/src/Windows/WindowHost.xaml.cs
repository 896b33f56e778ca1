using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using WinGuiV5.Enums;

namespace WinGuiV5.Windows
{
    /// <summary>
    /// The main window: the navigation shows its pages in mainCnt, dialogs darken it with Shade,
    /// and drags over it show a tooltip next to the mouse.
    /// </summary>
    public partial class WindowHost : Window, Utilities.IToastHandler
    {
        /// <summary>Set after a render-thread failure: windows created later render in software.</summary>
        public static bool ForceSoftwareRender { get; set; }

        public WindowHost()
        {
            InitializeComponent();
            SourceInitialized += (s, e) =>
            {
                if (ForceSoftwareRender && PresentationSource.FromVisual(this) is HwndSource source)
                    source.CompositionTarget.RenderMode = RenderMode.SoftwareOnly;
            };
        }

        /// <summary>ToastManager shows the toasts of the main window here (no dialog open): the popup inside it.</summary>
        public Utilities.ToastMessage ActiveToast => popupToast.ActiveToast;

        public bool ShowToast(Utilities.ToastMessage message) => popupToast.ShowToast(message);

        public System.Threading.Tasks.Task HideToastAsync(int id) => popupToast.HideToastAsync(id);

        public void KillAllToasts() => popupToast.KillAllToasts();

        public event Action ToastClicked
        {
            add => popupToast.ToastClicked += value;
            remove => popupToast.ToastClicked -= value;
        }

        /// <summary>Closes the window for good (on exit).</summary>
        public void Destroy()
        {
            DeactivateDragDropTooltip();
            Close();
        }

        /// <summary>
        /// Keeps the window no larger than the work area and moves it back into it when it lies
        /// (partly) outside, e.g. after a screen was removed.
        /// </summary>
        public void FixWindowSizeAndLocation()
        {
            if (WindowState != WindowState.Normal)
                return;

            var area = SystemParameters.WorkArea;
            var screen = Utilities.ExtensionMethods.GetScreenForWindow(this);
            var converter = Utilities.ScreenBoundsConverter.Create(this);
            if (screen != null && converter != null)
                area = converter.ConvertBounds(screen.WorkingArea);

            if (Width > area.Width)
                Width = area.Width;
            if (Height > area.Height)
                Height = area.Height;
            if (Left < area.Left || Left + Width > area.Right)
                Left = Math.Max(area.Left, area.Right - Width);
            if (Top < area.Top || Top + Height > area.Bottom)
                Top = Math.Max(area.Top, area.Bottom - Height);
        }

        public void UpdateDragDropTooltipText(string text, DragAndDropOperations operation)
        {
            dragDropTooltipText.Text = text;
            dragDropTooltip.IsOpen = operation != DragAndDropOperations.None && !string.IsNullOrEmpty(text);
        }

        public void DeactivateDragDropTooltip()
        {
            dragDropTooltip.IsOpen = false;
        }

        /// <summary>Flashes the taskbar button until the window comes to the foreground; stop ends it.</summary>
        public void FlashTheWindow(bool stop)
        {
            var handle = new WindowInteropHelper(this).Handle;
            if (handle == IntPtr.Zero)
                return;
            var info = new FLASHWINFO
            {
                cbSize = (uint)Marshal.SizeOf(typeof(FLASHWINFO)),
                hwnd = handle,
                dwFlags = stop ? FLASHW_STOP : FLASHW_ALL | FLASHW_TIMERNOFG,
                uCount = uint.MaxValue,
                dwTimeout = 0
            };
            FlashWindowEx(ref info);
        }

        /// <summary>Shows the tray icon of the state as the window icon.</summary>
        public void ChangeIcon(WindowTaskbarStates state)
        {
            string name;
            switch (state)
            {
                case WindowTaskbarStates.Default:
                case WindowTaskbarStates.LoggingIn:
                case WindowTaskbarStates.Init:
                    name = "tres_norm";
                    break;
                case WindowTaskbarStates.Paused:
                    name = "tres_paus";
                    break;
                case WindowTaskbarStates.NoInternet:
                    name = "tres_nonet";
                    break;
                case WindowTaskbarStates.LoggedOut:
                    name = "tres_logout";
                    break;
                case WindowTaskbarStates.Syncing:
                    name = "tres_sync";
                    break;
                case WindowTaskbarStates.Warning:
                    name = "tres_warn";
                    break;
                default:
                    return;
            }
            Icon = BitmapFrame.Create(new Uri($"pack://application:,,,/Images/sysicon/{name}.ico"));
        }

        private const uint FLASHW_STOP = 0;
        private const uint FLASHW_ALL = 3;
        private const uint FLASHW_TIMERNOFG = 12;

        [StructLayout(LayoutKind.Sequential)]
        private struct FLASHWINFO
        {
            public uint cbSize;
            public IntPtr hwnd;
            public uint dwFlags;
            public uint uCount;
            public uint dwTimeout;
        }

        [DllImport("user32.dll")]
        private static extern bool FlashWindowEx(ref FLASHWINFO pwfi);
    }
}
