/*
 * Shows an icon for a file type given as an extension string. Whenever FileType changes, through
 * the property-changed callback or the constructor, setIcon chooses the image. The sentinel
 * "DIRECTORY___DIRECTORY" gets a bundled directory image at once. Any other value starts a task
 * that fetches the icon for that extension and hands the converted bitmap back on the control's
 * dispatcher. The result lands in FiletypeImage, a plain property that reports changes through
 * INotifyPropertyChanged rather than acting as a dependency property.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using WinGuiV5.MarkupExtensions;
using WinGuiV5.ThirdParty;
using WinGuiV5.Utilities;
using WinGuiV5.ViewModel;

namespace WinGuiV5.Windows.Parts {
    /// <summary>
    /// Interaction logic for FiletypeIcon.xaml
    /// </summary>
    public partial class FiletypeIcon : UserControl, INotifyPropertyChanged {
        public static readonly DependencyProperty FileCommandProperty = DependencyProperty.Register(nameof(FileCommand), typeof(ICommand), typeof(FiletypeIcon));

        public ICommand FileCommand {
            get { return (ICommand)GetValue(FileCommandProperty); }
            // Bindings and XAML write through SetValue directly and skip this wrapper. So the
            // equality check and the PropertyChanged event happen only when code assigns the
            // property.
            set {
                if (Equals((ICommand)GetValue(FileCommandProperty), value))
                    return;
                SetValue(FileCommandProperty, value);
                OnPropertyChanged(nameof(FileCommand));
            }
        }

        /// <summary>
        /// Defaults to an empty string. filetypeChanged runs on every change of the stored value
        /// however it is set, and that callback is what actually reloads the icon.
        /// </summary>
        public static readonly DependencyProperty FileTypeProperty = DependencyProperty.Register(nameof(FileType), typeof(string), typeof(FiletypeIcon), new PropertyMetadata("", filetypeChanged));

        /// <summary>
        /// Backing field for the displayed image. It is assigned on the control's thread, either
        /// synchronously for directories or from the dispatcher callback.
        /// </summary>
        ImageSource _filetypeImage;
        public ImageSource FiletypeImage {
            get { return _filetypeImage; }
            set {
                if (Equals(_filetypeImage, value))
                    return;
                _filetypeImage = value;
                OnPropertyChanged(nameof(FiletypeImage));
            }
        }

        public string FileType {
            get {
                return (string)GetValue(FileTypeProperty);
            }
            set {
                // The comparison is ordinal, so "PDF" and "pdf" count as different values and each
                // triggers a reload.
                if (string.Equals(FileType, value, StringComparison.Ordinal))
                    return;
                SetValue(FileTypeProperty, value);
                OnPropertyChanged(nameof(FileType));
            }
        }

        public bool OverlayVisible {
            get {
                return (bool)GetValue(OverlayVisibleProperty);
            }
            set {
                if (OverlayVisible == value)
                    return;
                SetValue(OverlayVisibleProperty, value);
                OnPropertyChanged(nameof(OverlayVisible));
            }
        }
        /// <summary>
        /// Defaults to true, so the overlay shows unless the markup turns it off.
        /// </summary>
        public static readonly DependencyProperty OverlayVisibleProperty = DependencyProperty.Register(nameof(OverlayVisible), typeof(bool), typeof(FiletypeIcon), new PropertyMetadata(true));

        public FiletypeIcon() {
            InitializeComponent();
            // Called here with the default empty FileType, because the change callback does not
            // fire for a default value. The background path then looks up an icon for the name
            // "a.".
            setIcon(this);
        }

        private static void setIcon(FiletypeIcon obj) {
            // Returns at design time, so the designer never starts tasks or fetches icons.
            if (App.IsDesignTime) {
                return;
            }
            var ft = obj.FileType;
            // This is an exact match on the sentinel only. Any other value, including an empty
            // one, takes the background icon path.
            if (ft == "DIRECTORY___DIRECTORY") {
                // The enum name "Directory" maps to "Images/onelinkshare/directory.png", which is
                // passed to MultiDpiExtension to produce the image source.
                var www = new MultiDpiExtension(getUrlFromFileType(KnownFileTypes.Directory.ToString()));
                obj.FiletypeImage = www.MyProvideValue();
            } else {
                new Task(() => {
                    // Builds a file name from the extension, for example "pdf" gives "a.pdf". It
                    // asks IconReader for that name's large icon inside the task.
                    var icon = IconReader.GetLargeFileIcon(string.Concat("a.", ft), IconReader.IconSize.Large);
                    // The null-conditional skips the update when there is no dispatcher. Otherwise
                    // the conversion and assignment run asynchronously on the control's thread.
                    obj.Dispatcher?.BeginInvoke(new Action(() => {
                        try {
                            // Drops stale results. If FileType went from "pdf" to "docx" before
                            // this runs, the captured ft "pdf" no longer matches, so this result
                            // is discarded.
                            if (icon == null || !string.Equals(obj.FileType, ft, StringComparison.Ordinal)) return;
                            obj.FiletypeImage = System.Windows.Interop.Imaging.CreateBitmapSourceFromHIcon(icon.Handle, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
                        } catch {
                        } finally {
                            icon.SafeDispose();
                        }
                    }));
                }).Start(App.Current.StaTaskScheduler.TaskScheduler);
            }
            // Raised right after scheduling. On the background path, listeners see the old image
            // until the dispatcher callback assigns the new one and raises again.
            obj.notifyChanged();
        }

        private static void filetypeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            // Ignores objects that are not a FiletypeIcon; otherwise reloads the icon for the new
            // value.
            var iv = d as FiletypeIcon;
            if (iv == null)
                return;
            setIcon(iv);
        }

        /// <summary>
        /// Maps an enum name to a bundled image path. A name that Enum.Parse rejects throws and is
        /// caught, returning the generic image, as does any enum value without its own case.
        /// </summary>
        private static string getUrlFromFileType(string fileTypeString) {
            try {
                switch ((KnownFileTypes)Enum.Parse(typeof(KnownFileTypes), fileTypeString)) {
                    case KnownFileTypes.Bitmap:
                        return "Images/onelinkshare/bitmap.png";
                    case KnownFileTypes.Tiff:
                        return "Images/onelinkshare/tiff.png";
                    case KnownFileTypes.Jpeg:
                        return "Images/onelinkshare/jpeg.png";
                    case KnownFileTypes.Image:
                    return "Images/onelinkshare/unknown_image.png";
                    case KnownFileTypes.Pdf:
                        return "Images/onelinkshare/pdf.png";
                    case KnownFileTypes.Ppdf:
                        return "Images/onelinkshare/ppdf.png";
                    case KnownFileTypes.Excel:
                        return "Images/onelinkshare/excel.png";
                    case KnownFileTypes.Word:
                        return "Images/onelinkshare/word.png";
                    case KnownFileTypes.Presentation:
                        return "Images/onelinkshare/presentation.png";
                    case KnownFileTypes.Textfile:
                        return "Images/onelinkshare/text.png";
                    case KnownFileTypes.Zipped:
                        return "Images/onelinkshare/zipped.png";
                    case KnownFileTypes.Video:
                        return "Images/onelinkshare/video.png";
                    case KnownFileTypes.Music:
                        return "Images/onelinkshare/music.png";
                    case KnownFileTypes.Runnable:
                        return "Images/onelinkshare/runnable.png";
                    case KnownFileTypes.Code:
                        return "Images/onelinkshare/code.png";
                    case KnownFileTypes.Unknown:
                        return "Images/onelinkshare/generic.png";
                    case KnownFileTypes.More:
                        return "Images/onelinkshare/more.png";
                    case KnownFileTypes.Bat:
                        return "Images/onelinkshare/bat.png";
                    case KnownFileTypes.Dmg:
                        return "Images/onelinkshare/dmg.png";
                    case KnownFileTypes.Directory:
                        return "Images/onelinkshare/directory.png";
                    case KnownFileTypes.Keynote:
                        return "Images/onelinkshare/keynote.png";
                    case KnownFileTypes.Numbers:
                        return "Images/onelinkshare/numbers.png";
                    case KnownFileTypes.Pages:
                        return "Images/onelinkshare/pages.png";
                    default:
                        return "Images/onelinkshare/generic.png";
                }
            } catch {
                return "Images/onelinkshare/generic.png";
            }
        }

        private void notifyChanged() {
            OnPropertyChanged(nameof(FiletypeImage));
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName) {
            // Copies the delegate to a local, so that a handler removed between the null check and
            // the call cannot cause a null reference.
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
