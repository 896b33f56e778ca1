/*
 * Hooks a WPF window's message loop to react to a few Win32 messages. The constructor attaches the
 * static WindowProc to the given HwndSource, or does nothing if it is null, and Dispose detaches
 * it once. A copy-data "ShowUp" request shows the main window, a matching system command hides it,
 * and setting, display, device or theme changes schedule a one-shot alignment refresh.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Windows.Interop;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.WpfExtensions;

namespace WinGuiV5.Windows
{
	internal class WndProcHooker : IDisposable
	{
		internal struct COPYDATASTRUCT
		{
			public IntPtr dwData;

			public int cbData;

			public IntPtr lpData;
		}

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		internal struct CopyDataMessage
		{
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
			public string Message;
		}

		private HwndSource window;

		private const int WM_WININICHANGE = 26;

		private const int WM_DEVICECHANGE = 537;

		private const int WM_DISPLAYCHANGE = 126;

		private const int WM_THEMECHANGED = 794;

		private const int WM_SYSCOLORCHANGE = 21;

		private const int WM_COPYDATA = 74;

		private bool disposing;

		public WndProcHooker(HwndSource theWindow)
		{
			window = theWindow;
			window?.AddHook(WindowProc);
		}

		private static IntPtr WindowProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
		{
			Message message = Message.Create(hwnd, msg, wParam, lParam);
			switch (msg)
			{
			case WM_COPYDATA:
			{
				// GetLParam marshals lParam into COPYDATASTRUCT; lpData then points at the
				// sender's buffer of cbData bytes.
				COPYDATASTRUCT copyData = (COPYDATASTRUCT)message.GetLParam(typeof(COPYDATASTRUCT));
				// Only payloads of exactly CopyDataMessage's size (512 bytes) are read; any other size is
				// ignored.
				if (copyData.cbData != Marshal.SizeOf(typeof(CopyDataMessage)))
				{
					break;
				}
				// The payload is read as a fixed 256-character Unicode buffer and must equal
				// "ShowUp" exactly.
				if (!(((CopyDataMessage)Marshal.PtrToStructure(copyData.lpData, typeof(CopyDataMessage))).Message == "ShowUp"))
				{
					break;
				}
				App.Current.MainWindow.ShowAndActivate();
				break;
			}
			case 274:
				// The low four bits are masked off, so a low word of 61537 also matches 61536.
				if ((LOWORD((int)(long)wParam) & 0xFFF0) != 61536)
				{
					break;
				}
				try
				{
					App.Current.MainWindow.HideWindow();
					// handled is set only if hiding succeeds; on an exception, default processing
					// still runs.
					handled = true;
				}
				catch
				{
				}
				break;
			case WM_SYSCOLORCHANGE:
			case WM_WININICHANGE:
			case WM_DISPLAYCHANGE:
			case WM_DEVICECHANGE:
			case WM_THEMECHANGED:
				try
				{
					System.Threading.Timer timer = null;
					// Fires once after 2 ms because a period of -1 disables repeats, and the
					// callback runs on a thread-pool thread. Disposal is null-conditional in case
					// the callback fires before timer is assigned.
					timer = new System.Threading.Timer(delegate
					{
						ContextEnvironment.SetAlignmentForced();
						timer?.Dispose();
					}, null, TimeSpan.FromMilliseconds(2.0), TimeSpan.FromMilliseconds(-1.0));
				}
				catch
				{
				}
				break;
			}
			return IntPtr.Zero;
		}

		private static int LOWORD(int n)
		{
			return n & 0xFFFF;
		}

		/// <summary>
		/// The disposing flag keeps repeated calls from removing the hook twice.
		/// </summary>
		public void Dispose()
		{
			if (!disposing)
			{
				disposing = true;
				window?.RemoveHook(WindowProc);
			}
		}
	}
}
