/*
 * Shows an icon for a file type string bound to FileType. Changing FileType runs FiletypeChanged,
 * which calls SetIcon. The value "DIRECTORY___DIRECTORY" gets a bundled folder image at once. Any
 * other value is looked up through IconReader on a task run by the application's StaTaskScheduler,
 * and the result is turned into a bitmap on the control's dispatcher. The bitmap is stored in the
 * FiletypeImage field-backed property, whose PropertyChanged event refreshes the bindings.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Drawing;
using System.ComponentModel;
using WinGuiV5.ThirdParty;
using WinGuiV5.Utilities;
using WinGuiV5.MarkupExtensions;
using System.Reactive.Linq;
using WinGuiV5.ViewModel;
using System.Windows.Interop;

namespace WinGuiV5.Windows.Parts
{
    /// <summary>
    /// Interaction logic for FiletypeIcon.xaml
    /// </summary>
    public partial class FiletypeIcon : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Plain field rather than a dependency property, so changes reach bindings only through
        /// PropertyChanged; stays null until an icon has been loaded.
        /// </summary>
        private ImageSource filetypeImage;

        /// <summary>
        /// Identifies the <see cref="FileCommand"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty FileCommandProperty =
             DependencyProperty.Register("FileCommand", typeof(ICommand), typeof(FiletypeIcon), new PropertyMetadata(null));

        /// <summary>
        /// Default null; every change goes through FiletypeChanged, which starts a new icon load.
        /// </summary>
        public static readonly DependencyProperty FileTypeProperty =
            DependencyProperty.Register("FileType", typeof(string), typeof(FiletypeIcon),
                new PropertyMetadata(null, FiletypeChanged));

        public static readonly DependencyProperty OverlayVisibleProperty =
            DependencyProperty.Register("OverlayVisible", typeof(bool), typeof(FiletypeIcon), new PropertyMetadata(true));

        private static void SetIcon(FiletypeIcon obj)
        {
            // In the designer no lookup is done and FiletypeImage stays null.
            if (App.IsDesignTime)
            {
                return;
            }

            var ft = obj.FileType;
            if (ft == "DIRECTORY___DIRECTORY")
            {
                // KnownFileTypes.Directory.ToString() yields "Directory", which GetUrlFromFileType
                // parses back and maps to directory.png; this path is synchronous and starts no
                // task.
                var mx = new MultiDpiExtension(GetUrlFromFileType(KnownFileTypes.Directory.ToString()));
                obj.FiletypeImage = mx.MyProvideValue();
                return;
            }

            new Task(() =>
            {
                // Builds a dummy file name from the extension, e.g. "pdf" becomes "a.pdf", so the
                // icon comes from the type alone and no real file is needed.
                var ico = IconReader.GetLargeFileIcon("a." + ft, IconReader.IconSize.Large, false);

                // The bitmap is created on the control's dispatcher thread so the resulting
                // ImageSource belongs to the UI thread; if Dispatcher is null nothing is queued.
                obj.Dispatcher?.BeginInvoke(new Action(() =>
                {
                    try
                    {
                    // Compares against the captured ft to drop stale results: if FileType goes
                    // "pdf" then "docx" and the pdf lookup finishes last, its icon is discarded.
                    if (ico != null && string.Equals(obj.FileType, ft, StringComparison.Ordinal))
                    {
                        obj.FiletypeImage = Imaging.CreateBitmapSourceFromHIcon(ico.Handle, System.Windows.Int32Rect.Empty, System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                        obj.NotifyChanged();
                    }
                    }
                    catch
                    {
                        // ignored
                    }
                    finally
                    {
                        // Runs whether or not the conversion succeeded, so the icon is released in
                        // every branch of the callback.
                        ico.SafeDispose();
                    }

                }));
            }).Start(App.Current.StaTaskScheduler.TaskScheduler);
        }

        private static void FiletypeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            
            if (d as FiletypeIcon is FiletypeIcon obj)
            {
                // Both values are compared as object references here.
                if (e.OldValue != e.NewValue)
                    SetIcon(obj);
            }
        }

        public FiletypeIcon()
        {
            InitializeComponent();
        }

        public ICommand FileCommand
        {
            get
            {
                return (ICommand)this.GetValue(FileCommandProperty);
            }
            set
            {
                if (object.Equals(this.FileCommand, value))
                {
                    return;
                }

                // Bindings and styles set the dependency property directly, bypassing this
                // wrapper, so this notification fires only for code that assigns the CLR property.
                this.SetValue(FileCommandProperty, value);
                this.OnPropertyChanged("FileCommand");
            }
        }

        public ImageSource FiletypeImage
        {
            get
            {
                return this.filetypeImage;
            }
            set
            {
                if (object.Equals(this.filetypeImage, value))
                {
                    return;
                }

                this.filetypeImage = value;
                this.OnPropertyChanged("FiletypeImage");
            }
        }

        public string FileType
        {
            get
            {
                return (string)this.GetValue(FileTypeProperty);
            }
            set
            {
                // Ordinal comparison, so "PDF" and "pdf" count as different values and each
                // triggers a reload.
                if (string.Equals(this.FileType, value, StringComparison.Ordinal))
                {
                    return;
                }

                this.SetValue(FileTypeProperty, value);
                this.OnPropertyChanged("FileType");
            }
        }

        public bool OverlayVisible
        {
            get
            {
                return (bool)this.GetValue(OverlayVisibleProperty);
            }
            set
            {
                if (this.OverlayVisible == value)
                {
                    return;
                }

                this.SetValue(OverlayVisibleProperty, value);
                this.OnPropertyChanged("OverlayVisible");
            }
        }

        /// <summary>
        /// Maps an enum name to a bundled image path. Enum.Parse is case-sensitive here: "Pdf"
        /// gives pdf.png, while "pdf", null or any unknown name throws and the catch returns
        /// generic.png.
        /// </summary>
        public static string GetUrlFromFileType(string fileTypeString)
        {
            try
            {
                KnownFileTypes accessLevel = (KnownFileTypes)Enum.Parse(typeof(KnownFileTypes), fileTypeString);

                switch (accessLevel)
                {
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
                    // Reached by numeric strings such as "999" that parse to an enum value no case
                    // lists.
                    default:
                        return "Images/onelinkshare/generic.png";
                }
            }
            catch
            {
                return "Images/onelinkshare/generic.png";
            }
        }

        /// <summary>
        ///  We use this method to push data changes it to the GUI. We can not relay solely on DependencyProperties because they have only the set accessor.
        /// </summary>
        private void NotifyChanged()
        {
            OnPropertyChanged("FiletypeImage");
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Copying the delegate first keeps a handler removed between the null check and the
            // call from causing a null invocation.
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
