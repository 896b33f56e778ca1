/*
 * Plays a PNG frame sequence in a WPF user control by swapping InnerImage on each DispatcherTimer
 * tick. Each concrete subclass supplies a frame count, an HiDPI flag, a cache id and a resource
 * folder. LoadImages builds pack URIs from these, decodes the frames and keeps them in a static
 * cache shared by every instance with the same id. Turning visible with a non-null DataContext
 * calls init, which loads the frames and starts the timer; turning hidden, or unloading, calls
 * deinit, which stops it. An optional pre-animation plays a lead-in run of frames before the loop.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using WinGuiV5.Utilities;
using WinGuiV5.ViewModel;

namespace WinGuiV5.Controls {
	public abstract partial class ImageAnimation : UserControl {
		public static readonly DependencyProperty HasPreAnimationProperty = DependencyProperty.Register("HasPreAnimation", typeof(bool), typeof(ImageAnimation), new PropertyMetadata(false));
		public static readonly DependencyProperty PreAnimationFrameLengthProperty = DependencyProperty.Register("PreAnimationFrameLength", typeof(int), typeof(ImageAnimation), new PropertyMetadata(0));
		public static readonly DependencyProperty InnerImageProperty = DependencyProperty.Register("InnerImage", typeof(BitmapImage), typeof(ImageAnimation), new PropertyMetadata(null));
		public static readonly DependencyProperty FramePerSecProperty = DependencyProperty.Register("FramePerSec", typeof(int), typeof(ImageAnimation), new PropertyMetadata(30));
		public static readonly DependencyProperty IsLoopingProperty = DependencyProperty.Register("IsLooping", typeof(bool), typeof(ImageAnimation), new PropertyMetadata(true));
		public static readonly DependencyProperty StartingImageOffsetProperty = DependencyProperty.Register("StartingImageOffset", typeof(int), typeof(ImageAnimation), new PropertyMetadata(0));

		/// <summary>
		/// Static and keyed by GetId, so every instance with the same id reuses one decoded frame
		/// list; the instance that first loads them keeps its own list holding the same bitmaps.
		/// </summary>
		private static Dictionary<string, List<BitmapImage>> imagesNowCache = new Dictionary<string, List<BitmapImage>>();

		public bool HasPreAnimation {
			get { return (bool)GetValue(HasPreAnimationProperty); }
			set { SetValue(HasPreAnimationProperty, value); }
		}
		public int PreAnimationFrameLength {
			get { return (int)GetValue(PreAnimationFrameLengthProperty); }
			set { SetValue(PreAnimationFrameLengthProperty, value); }
		}


		public BitmapImage InnerImage {
			get { return (BitmapImage)GetValue(InnerImageProperty); }
			set { SetValue(InnerImageProperty, value); }
		}
		public int FramePerSec {
			get { return (int)GetValue(FramePerSecProperty); }
			set { SetValue(FramePerSecProperty, value); }
		}
		/// <summary>
		/// Filled by LoadImages with the frames' pack URIs; left unset on instances that take their
		/// frames from the cache.
		/// </summary>
		public string[] Images {
			get;
			set;
		}
		public bool IsLooping {
			get { return (bool)GetValue(IsLoopingProperty); }
			set { SetValue(IsLoopingProperty, value); }
		}
		public int StartingImageOffset {
			get { return (int)GetValue(StartingImageOffsetProperty); }
			set { SetValue(StartingImageOffsetProperty, value); }
		}
		protected List<BitmapImage> imagesNow;
		private DispatcherTimer timer;
		protected abstract int GetImageCount();
		protected abstract bool HasHdpi();
		protected abstract string GetId();
		protected abstract string GetPath();
		private bool inited;
		/// <summary>
		/// Set false once the pre-animation ends; deinit does not reset it, so a later init on the
		/// same instance goes straight to the looping phase.
		/// </summary>
		private bool inPreAnim = true;
		/// <summary>
		/// Index of the next frame timer_Tick will show.
		/// </summary>
		private int frameCtr;

		protected ImageAnimation() {
			InitializeComponent();
			Loaded += ImageAnimation_Loaded;
			Unloaded += ImageAnimation_Unloaded;
			IsVisibleChanged += ImageAnimation_IsVisibleChanged;
		}

		void ImageAnimation_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e) {
			var newV = (bool)e.NewValue;
			var tvm = this.DataContext as TresorViewModel;
			var normalAnimateState = (tvm != null) &&
				(tvm.IconType_GUI == TresorIconTypes.Download ||
				 tvm.IconType_GUI == TresorIconTypes.Download_Inverse ||
				 tvm.IconType_GUI == TresorIconTypes.Upload ||
				 tvm.IconType_GUI == TresorIconTypes.Upload_Inverse ||
				 tvm.IconType_GUI == TresorIconTypes.Syncing ||
				 tvm.IconType_GUI == TresorIconTypes.Syncing_Inverse);

			// A non-null TresorViewModel implies a non-null DataContext, so from here on any
			// non-null DataContext enables the animation and the icon type check has no further
			// effect.
			normalAnimateState = normalAnimateState || this.DataContext != null;

			if (newV && normalAnimateState) {
				init();
			}
			else {
				deinit();
			}
		}

		void ImageAnimation_Unloaded(object sender, RoutedEventArgs e) {
			if (App.IsDesignTime) //Visual Studio crawls on destroy
				return;
			// The inited check skips deinit when IsVisibleChanged has already stopped the timer.
			if (inited && timer != null) {
				deinit();
			}
		}

		void ImageAnimation_Loaded(object sender, RoutedEventArgs e) {
		}

		void init() {
			LoadImages(GetId());
			// The first tick shows frame StartingImageOffset.
			frameCtr = StartingImageOffset;

			timer = new DispatcherTimer(DispatcherPriority.Normal);
			// Integer division: the default 30 fps gives 1000 / 30 = 33 ms per frame, and a
			// FramePerSec of zero throws DivideByZeroException.
			timer.Interval = TimeSpan.FromMilliseconds(1000 / FramePerSec);
			timer.Tick += timer_Tick;
			timer.Start();
			inited = true;
		}

		void deinit() {
			if (timer != null) {
				timer.Tick -= timer_Tick;
				timer.Stop();
				// Unhooking the handler and dropping the reference means no tick reaches
				// timer_Tick after deinit.
				timer = null;
			}
			inited = false;
		}

		protected void LoadImages(string id) {
			// A cache hit hands out the shared list itself and leaves Images unfilled.
			if (imagesNowCache.ContainsKey(id)) {
				imagesNow = imagesNowCache[id];
				return;
			}

			var smFiles = new List<string>();
			// The bound is inclusive, so frames 0 through GetImageCount() are loaded: a count of
			// 17 yields 18 files.
			for (int i = 0; i <= GetImageCount(); i++) {
				// The URI joins the GetPath folder, the index formatted by ZeroesUp(2) and then
				// ".png", with "@2x" inserted only when the display is above 100 percent DPI and
				// the subclass has HiDPI frames.
				var file = "pack://application:,,,/Images/" + GetPath() + "/" + i.ZeroesUp(2) + ((ContextEnvironment.GetDpiPercent() > 100 && HasHdpi()) ? "@2x" : "") + ".png";
				smFiles.Add(file);
			}

			Images = smFiles.ToArray();

			try {
				imagesNow = new List<BitmapImage>();

				for (int i = 0; i < Images.Length; i++) {
					var bi2 = new BitmapImage();
					bi2.BeginInit();
					// OnLoad decodes the whole image at EndInit, so the bitmap no longer needs the
					// resource stream afterwards.
					bi2.CacheOption = BitmapCacheOption.OnLoad;
					var img = Application.GetResourceStream(new Uri(Images[i]));
					if (img != null) {
						bi2.StreamSource = img.Stream;
					}

					bi2.EndInit();

					imagesNow.Add(bi2);
				}

				// The cache entry is written only after every frame has decoded, so a failure
				// leaves no partial entry and the next load tries again.
				imagesNowCache[id] = new List<BitmapImage>();
				foreach (var bitmapImage in imagesNow) {
					imagesNowCache[id].Add(bitmapImage);
				}

			}
			catch (Exception) {
				// At design time the failure is swallowed and imagesNow keeps whatever frames
				// loaded so far; at run time the exception propagates to the caller of init.
				if (App.IsDesignTime) return;
				throw;
			}
		}

		void timer_Tick(object sender, EventArgs e) {
			if (imagesNow == null || imagesNow.Count == 0) return;
			// Example with 18 frames, PreAnimationFrameLength 5 and offset 0: the pre-animation
			// shows frames 0 to 4, and the loop then shows 5 to 17. After that it wraps and
			// repeats 6 to 17, because the wrap jumps to PreAnimationFrameLength + 1.
			if (HasPreAnimation) {
				if (inPreAnim) {
					InnerImage = imagesNow[frameCtr++];
					// The switch takes effect on the next tick, which shows frame
					// PreAnimationFrameLength from the loop branch.
					if (frameCtr >= PreAnimationFrameLength) {
						inPreAnim = false;
						return;
					}
				}
				else {
					InnerImage = imagesNow[frameCtr++];
					frameCtr = frameCtr % imagesNow.Count;
					if (frameCtr == 0) {
						frameCtr = PreAnimationFrameLength + 1;
						return;
					}
				}
			}
			else {
				// Without a pre-animation, the counter cycles through every frame, starting from
				// StartingImageOffset.
				InnerImage = imagesNow[frameCtr++];
				frameCtr = frameCtr % imagesNow.Count;
			}
		}
	}

	public class MigratingImageAnimation : ImageAnimation {
		protected override int GetImageCount() {
			return 37;
		}

		protected override bool HasHdpi() {
			return false;
		}

		protected override string GetId() {
			return "migrating";
		}

		protected override string GetPath() {
			return "Sequence";
		}
	}

	public class SyncImageAnimation : ImageAnimation {
		protected override int GetImageCount() {
			return 17;
		}

		protected override string GetId() {
			return "sync";
		}

		protected override bool HasHdpi() {
			return true;
		}

		protected override string GetPath() {
			return "animations/sync";
		}
	}

	public class InverseSyncImageAnimation : ImageAnimation {
		protected override int GetImageCount() {
			return 17;
		}

		protected override string GetId() {
			return "syncinverse";
		}

		protected override bool HasHdpi() {
			return true;
		}

		protected override string GetPath() {
			return "animations/sync_inverse";
		}
	}

	public class SyncDetailsImageAnimation : ImageAnimation {
		protected override int GetImageCount() {
			return 17;
		}

		protected override string GetId() {
			return "syncdetails";
		}

		protected override bool HasHdpi() {
			return true;
		}

		protected override string GetPath() {
			return "animations/sync-detailsbadge-blue";
		}
	}

	public class AdhocUploadDetailsImageAnimation : ImageAnimation {
		protected override int GetImageCount() {
			return 17;
		}

		protected override string GetId() {
			return "adhocuploaddetails";
		}

		protected override bool HasHdpi() {
			return true;
		}

		protected override string GetPath() {
			return "animations/upload-detailsbadge-blue";
		}
	}

	public class AdhocDownloadDetailsImageAnimation : ImageAnimation {
		protected override int GetImageCount() {
			return 17;
		}

		protected override string GetId() {
			return "adhocdownloaddetails";
		}

		protected override bool HasHdpi() {
			return true;
		}

		protected override string GetPath() {
			return "animations/download-detailsbadge-blue";
		}
	}

	public class AdhocUpImageAnimation : ImageAnimation {
		protected override int GetImageCount() {
			return 17;
		}

		protected override string GetId() {
			return "adhocup";
		}

		protected override bool HasHdpi() {
			return true;
		}

		protected override string GetPath() {
			return "animations/adhocup";
		}
	}

	public class InverseAdhocUpImageAnimation : ImageAnimation {
		protected override int GetImageCount() {
			return 17;
		}

		protected override string GetId() {
			return "adhocupinverse";
		}

		protected override bool HasHdpi() {
			return true;
		}

		protected override string GetPath() {
			return "animations/adhocup_inverse";
		}
	}

	public class AdhocDownImageAnimation : ImageAnimation {
		protected override int GetImageCount() {
			return 17;
		}

		protected override string GetId() {
			return "adhocdown";
		}

		protected override bool HasHdpi() {
			return true;
		}

		protected override string GetPath() {
			return "animations/adhocdown";
		}
	}

	public class InverseAdhocDownImageAnimation : ImageAnimation {
		protected override int GetImageCount() {
			return 17;
		}

		protected override string GetId() {
			return "adhocdowninverse";
		}

		protected override bool HasHdpi() {
			return true;
		}

		protected override string GetPath() {
			return "animations/adhocdown_inverse";
		}
	}

	public class LoadingImageAnimation : ImageAnimation {
		protected override int GetImageCount() {
			return 12;
		}

		protected override string GetId() {
			return "loading";
		}

		protected override bool HasHdpi() {
			return false;
		}

		protected override string GetPath() {
			return "MacLoadingSequence";
		}
	}

	public class InitializingImageAnimation : ImageAnimation {
		protected override int GetImageCount() {
			return 17;
		}

		protected override string GetId() {
			return "initializing";
		}

		protected override bool HasHdpi() {
			return true;
		}

		protected override string GetPath() {
			return "animations/initializing";
		}
	}
}
