/*
 * An ImageAnimation whose settings come from four dependency properties instead of fixed values,
 * so XAML or bindings can set them per instance. Each overridden getter returns the current
 * property value. The defaults are zero images, no high-DPI, and a null id and path.
 */
using System;
using System.IO;
using System.Net.Cache;
using System.Windows;

namespace WinGuiV5.Controls
{
    public class Animation : ImageAnimation
    {
        /// <summary>
        /// Plain PropertyMetadata attaches no change callback, so a new value only matters when the
        /// base next calls the matching getter.
        /// </summary>
        public static readonly DependencyProperty ImageCountProperty =
            DependencyProperty.Register(
                "ImageCount",
                typeof(Int32),
                typeof(Animation),
                new PropertyMetadata(0)
            );
        public static readonly DependencyProperty HasHiDPIProperty =
            DependencyProperty.Register(
                "HasHiDPI",
                typeof(Boolean),
                typeof(Animation),
                new PropertyMetadata(false)
            );
        public static readonly DependencyProperty IdStringProperty =
            DependencyProperty.Register(
                "IdString",
                typeof(String),
                typeof(Animation),
                new PropertyMetadata(null)
            );
        public static readonly DependencyProperty PathProperty =
            DependencyProperty.Register(
                "Path",
                typeof(String),
                typeof(Animation),
                new PropertyMetadata(null)
            );

        public int ImageCount
        {
            get { return (int)GetValue(ImageCountProperty); }
            set { SetValue(ImageCountProperty, value); }
        }
        public bool HasHiDPI
        {
            get { return (bool)GetValue(HasHiDPIProperty); }
            set { SetValue(HasHiDPIProperty, value); }
        }
        public string IdString
        {
            get { return (string)GetValue(IdStringProperty); }
            set { SetValue(IdStringProperty, value); }
        }
        /// <summary>
        /// Inside this class, Path names this property rather than System.IO.Path from the imported
        /// namespace.
        /// </summary>
        public string Path
        {
            get { return (string)GetValue(PathProperty); }
            set { SetValue(PathProperty, value); }
        }

        protected override int GetImageCount()
        {
            return ImageCount;
        }

        protected override bool HasHdpi()
        {
            return HasHiDPI;
        }

        protected override string GetId()
        {
            return IdString;
        }

        protected override string GetPath()
        {
            return Path;
        }
    }
}
