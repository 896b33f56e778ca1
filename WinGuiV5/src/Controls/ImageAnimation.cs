/*
 * Plays a numbered sequence of PNG frames from application resources as a flip-book and exposes
 * the current frame through InnerImage. Visibility, unloading and Path changes call Initialize or
 * DeInitialize. Initialize fills ImagesNow through LoadImages, which checks a process-wide cache
 * keyed by GetId first, replaces the DispatcherTimer, and then either starts playback or shows one
 * still frame. On each tick, OnTick advances and wraps _frameCounter, stops non-looping playback
 * at the wrap and skips intro frames on later passes. Subclasses override the virtual Get and Has
 * methods to fix these values.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using WinGuiV5.Model.Commands;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.CollectionExtensions;
using DispatcherPriority = System.Windows.Threading.DispatcherPriority;
using UserControl = System.Windows.Controls.UserControl;
using ICommand = System.Windows.Input.ICommand;

namespace WinGuiV5.Controls
{
    public partial class ImageAnimation : UserControl
    {
        /// <summary>
        /// Used by LoadImages as the highest frame index, and the loop includes it, so a value of
        /// 17 loads frames 0 through 17.
        /// </summary>
        public static readonly DependencyProperty ImageCountProperty =
            DependencyProperty.Register("ImageCount", typeof(int), typeof(ImageAnimation), new PropertyMetadata(0));

        public static readonly DependencyProperty ContainsHdpiProperty =
            DependencyProperty.Register("ContainsHdpi", typeof(bool), typeof(ImageAnimation),
                new PropertyMetadata(true));

        public static readonly DependencyProperty IdProperty =
            DependencyProperty.Register("Id", typeof(string), typeof(ImageAnimation),
                new PropertyMetadata(null));

        /// <summary>
        /// Frames of the current animation in play order. DeInitialize and a new Path empty it, and
        /// an empty list is what lets LoadImages run again.
        /// </summary>
        protected readonly List<BitmapImage> ImagesNow = new List<BitmapImage>();

        private int _frameCounter;

        private bool _isInPreAnimState = true;

        /// <summary>
        /// Folder under Images/ that holds the frames. A non-empty new value reloads and restarts
        /// the animation, and an empty or null value tears it down.
        /// </summary>
        public static readonly DependencyProperty PathProperty =
            DependencyProperty.Register(
                "Path", typeof(string), typeof(ImageAnimation), new PropertyMetadata(null, PathPropertyChangedCallback));

        public static readonly DependencyProperty HasPreAnimationProperty =
            DependencyProperty.Register("HasPreAnimation", typeof(bool), typeof(ImageAnimation), new PropertyMetadata(false));

        public static readonly DependencyProperty PreAnimationFrameLengthProperty =
            DependencyProperty.Register("PreAnimationFrameLength", typeof(int), typeof(ImageAnimation), new PropertyMetadata(0));

        public static readonly DependencyProperty InnerImageProperty =
            DependencyProperty.Register("InnerImage", typeof(BitmapImage), typeof(ImageAnimation),
                new PropertyMetadata(null));

        /// <summary>
        /// Read only when Initialize builds the timer, so a later change takes effect at the next
        /// Initialize.
        /// </summary>
        public static readonly DependencyProperty FramePerSecProperty =
            DependencyProperty.Register("FramePerSec", typeof(int), typeof(ImageAnimation),
                new PropertyMetadata(30));

        public static readonly DependencyProperty IsLoopingProperty =
            DependencyProperty.Register("IsLooping", typeof(bool), typeof(ImageAnimation),
                new PropertyMetadata(true));

        public static readonly DependencyProperty StartingImageOffsetProperty =
            DependencyProperty.Register("StartingImageOffset", typeof(int), typeof(ImageAnimation),
                new PropertyMetadata(0));

        public static readonly DependencyProperty StaticImageOffsetProperty =
            DependencyProperty.Register("StaticImageOffset", typeof(int), typeof(ImageAnimation),
                new PropertyMetadata(0));

        public static readonly DependencyProperty StartAutomaticallyProperty =
            DependencyProperty.Register("StartAutomatically", typeof(bool), typeof(ImageAnimation),
                new PropertyMetadata(true));

        /// <summary>
        /// Shared by every instance and never pruned. It maps a GetId key to a copy of the frames
        /// first loaded for it, so clearing ImagesNow leaves the entry intact.
        /// </summary>
        private static readonly Dictionary<string, List<BitmapImage>> ImagesNowCache =
            new Dictionary<string, List<BitmapImage>>();

        private DispatcherTimer? _timer;

        public ImageAnimation()
        {
            InitializeComponent();
            // Restarts playback from StartingImageOffset. Frames advance only while a timer
            // exists, which is between Initialize and DeInitialize.
            StartCommand = new DelegateCommand(_ => Start());
        }

        public ICommand StartCommand { get; }

        private void OnIsVisibleChanged(object a, DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue is true)
                Initialize();
            else
                DeInitialize();
        }

        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            DeInitialize();
        }

        private void Initialize()
        {
            LoadImages(GetId());
            // The old timer is unhooked and stopped before it is replaced; otherwise repeated
            // Initialize calls would leave several timers advancing the same counter.
            if (_timer != null)
            {
                _timer.Tick -= OnTick;
                _timer.Stop();
            }
            // Integer division: at the default 30 fps the interval is 33 ms, and a FramePerSec of
            // 0 throws DivideByZeroException here.
            _timer = new DispatcherTimer(DispatcherPriority.Normal)
                {Interval = System.TimeSpan.FromMilliseconds(1000 / FramePerSec)};
            _timer.Tick += OnTick;
            if (StartAutomatically)
                Start();
            else
                Static();
        }

        private void Start()
        {
            _frameCounter = StartingImageOffset;
            _timer?.Start();
        }

        private void Static()
        {
            // Calls OnTick once with no timer running, so the chosen frame is shown and stays; the
            // counter is left pointing at the following frame.
            _frameCounter = StaticImageOffset;
            OnTick();
        }

        private void DeInitialize()
        {
            // Only this instance's list is cleared; the shared cache keeps the frames for the next
            // Initialize.
            ImagesNow.Clear();
            if (_timer == null)
                return;
            _timer.Tick -= OnTick;
            _timer.Stop();
            _timer = null;
        }

        private void LoadImages(string? id)
        {
            // A filled list counts as already loaded, so any caller that needs a reload must clear
            // ImagesNow first, as the Path callback does.
            if (ImagesNow.IsNotEmpty())
                return;
            if (id == null)
                return;
            if (ImagesNowCache.ContainsKey(id))
            {
                ImagesNow.AddRange(ImagesNowCache[id]);
                return;
            }

            List<string> uris = new List<string>();
            for (int i = 0, endExclusive = GetImageCount(); i <= endExclusive; i++)
            {
                string hdpiString = ContextEnvironment.GetDpiPercent() > 100 && HasHdpi() ? "@2x" : "";
                uris.Add($"pack://application:,,,/Images/{GetPath()}/{i.ZeroesUp(endExclusive >= 100 ? 3 : 2)}{hdpiString}.png");
            }

            try
            {
                ImagesNow.Clear();
                foreach (string uri in uris)
                {
                    BitmapImage bitmapImage = new BitmapImage();
                    bitmapImage.BeginInit();
                    bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
                    System.Windows.Resources.StreamResourceInfo? streamResourceInfo =
                        System.Windows.Application.GetResourceStream(new System.Uri(uri));
                    bitmapImage.StreamSource = streamResourceInfo?.Stream!;
                    bitmapImage.EndInit();
                    ImagesNow.Add(bitmapImage);
                }

                ImagesNowCache[id] = new List<BitmapImage>(ImagesNow);
            }
            catch (System.Exception)
            {
                // In the designer a failed load leaves the control without frames; at run time the
                // exception reaches the caller of Initialize.
                if (App.IsDesignTime)
                    return;
                throw;
            }
        }

        private void OnTick(object? sender = null, System.EventArgs? args = null)
        {
            if (ImagesNow.IsEmpty())
                return;
            // Shows the current frame, then advances and wraps it: with 18 frames, index 17 is
            // shown and the counter goes back to 0.
            InnerImage = ImagesNow[_frameCounter++];
            _frameCounter %= ImagesNow.Count;

            // Non-looping playback stops right after the last frame, which stays on screen; this
            // check runs before the pre-animation jump.
            if (_frameCounter == 0 && !IsLooping)
            {
                _timer?.Stop();
                return;
            }

            if (!HasPreAnimation)
                return;

            // Example with 18 frames and PreAnimationFrameLength 5: the first pass shows frames 0
            // to 4, the counter reaches 5 and the state ends, frames 5 to 17 follow, and every
            // later wrap jumps to 6, so further passes show 6 to 17.
            if (_isInPreAnimState)
            {
                if (_frameCounter >= PreAnimationFrameLength)
                {
                    _isInPreAnimState = false;
                    return;
                }
            }
            else
            {
                if (_frameCounter == 0)
                    _frameCounter = PreAnimationFrameLength + 1;
            }
        }

        protected virtual int GetImageCount()
        {
            return ImageCount;
        }
        
        protected virtual bool HasHdpi()
        {
            return ContainsHdpi;
        }

        /// <summary>
        /// The cache key; an empty Id falls back to Path, so controls that share a key share one
        /// frame list even if their paths differ.
        /// </summary>
        protected virtual string? GetId()
        {
            if (!Id.IsNullOrEmpty())
                return Id;
            return Path;
        }

        protected virtual string? GetPath()
        {
            return Path;
        }

        public int ImageCount
        {
            get { return (int) GetValue(ImageCountProperty); }
            set { SetValue(ImageCountProperty, value); }
        }

        public bool ContainsHdpi
        {
            get { return (bool) GetValue(ContainsHdpiProperty); }
            set { SetValue(ContainsHdpiProperty, value); }
        }

        public string? Id
        {
            get { return (string?) GetValue(IdProperty); }
            set { SetValue(IdProperty, value); }
        }

        private static void PathPropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var that = d as ImageAnimation;
            if (that == null)
                return;
            // ImagesNow is cleared first so that LoadImages reloads for the new path; Initialize
            // runs here even when the control is not visible.
            if (e.NewValue is string path && !string.IsNullOrEmpty(path))
            {
                that.ImagesNow.Clear();
                that.Initialize();
            }
            else
                that.DeInitialize();
        }

        public string? Path
        {
            get { return (string?) GetValue(PathProperty); }
            set { SetValue(PathProperty, value); }
        }

        public bool HasPreAnimation
        {
            get { return (bool) GetValue(HasPreAnimationProperty); }
            set { SetValue(HasPreAnimationProperty, value); }
        }

        public int PreAnimationFrameLength
        {
            get { return (int) GetValue(PreAnimationFrameLengthProperty); }
            set { SetValue(PreAnimationFrameLengthProperty, value); }
        }

        public BitmapImage? InnerImage
        {
            get { return (BitmapImage) GetValue(InnerImageProperty); }
            set { SetValue(InnerImageProperty, value); }
        }

        public int FramePerSec
        {
            get { return (int) GetValue(FramePerSecProperty); }
            set { SetValue(FramePerSecProperty, value); }
        }

        public bool IsLooping
        {
            get { return (bool) GetValue(IsLoopingProperty); }
            set { SetValue(IsLoopingProperty, value); }
        }

        public int StartingImageOffset
        {
            get { return (int) GetValue(StartingImageOffsetProperty); }
            set { SetValue(StartingImageOffsetProperty, value); }
        }

        public int StaticImageOffset
        {
            get { return (int) GetValue(StaticImageOffsetProperty); }
            set { SetValue(StaticImageOffsetProperty, value); }
        }

        public bool StartAutomatically
        {
            get { return (bool) GetValue(StartAutomaticallyProperty); }
            set { SetValue(StartAutomaticallyProperty, value); }
        }
    }
}
