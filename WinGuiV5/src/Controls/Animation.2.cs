/*
 * Lets XAML configure an ImageAnimation directly. Each setting the base class asks for through its
 * overridable hooks is backed here by a dependency property, so it can be set or bound in markup
 * instead of written as a subclass.
 */
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Resources;
using System.Windows.Threading;


namespace WinGuiV5.Controls {
    // Animation that helps defining which image to show in the syncing icon
    public class Animation : ImageAnimation {
        /// <summary>
        /// Registered with a default of 0. The value reaches the base class only through
        /// GetImageCount below.
        /// </summary>
        public static readonly DependencyProperty ImageCountProperty = DependencyProperty.Register(
                "ImageCount", typeof(int), typeof(Animation), new PropertyMetadata(default(int)));

        public int ImageCount {
            get { return (int) GetValue(ImageCountProperty); }
            set { SetValue(ImageCountProperty, value); }
        }

        public static readonly DependencyProperty HasHiDPIProperty = DependencyProperty.Register(
            "HasHiDPI", typeof(bool), typeof(Animation), new PropertyMetadata(default(bool)));

        public bool HasHiDPI {
            get { return (bool) GetValue(HasHiDPIProperty); }
            set { SetValue(HasHiDPIProperty, value); }
        }

        /// <summary>
        /// IdString and Path stay null until they are set in markup.
        /// </summary>
        public static readonly DependencyProperty IdStringProperty = DependencyProperty.Register(
            "IdString", typeof(string), typeof(Animation), new PropertyMetadata(default(string)));

        public string IdString {
            get { return (string) GetValue(IdStringProperty); }
            set { SetValue(IdStringProperty, value); }
        }

        public static readonly DependencyProperty PathProperty = DependencyProperty.Register(
            "Path", typeof(string), typeof(Animation), new PropertyMetadata(default(string)));

        public string Path {
            get { return (string) GetValue(PathProperty); }
            set { SetValue(PathProperty, value); }
        }

        /// <summary>
        /// Each override reads the current dependency property value on every call, so the base
        /// class sees whatever markup or a binding last set.
        /// </summary>
        protected override int GetImageCount() => ImageCount;


        protected override bool HasHdpi() => HasHiDPI;


        protected override string GetId() => IdString;


        protected override string GetPath() => Path;

    }
}
