/*
 * Checks whether a file qualifies for a watermark. Its extension, upper-cased, must be in a fixed
 * list, and for the three video extensions its byte size must also be under a mebibyte limit.
 */
using System.Linq;
using WinGuiV5.Utilities;

namespace WinGuiV5.ViewModel.Share.Refactor.LiveLink
{
    internal static class ExtensionsLink
    {
        private static readonly string[] WatermarkSupportedExtensions = new[]
        {
            "PDF", "DOCX", "XLSX", "PPTX", "MD", "JPG", "JPEG", "PNG", "MP4", "WEBM", "OGG"
        };

        private static readonly string[] VideoWatermarkSupportedExtensions = new[]
        {
            "MP4", "WEBM", "OGG"
        };

        public static bool IsWatermarkSupportedExtensions(this string @this) =>
                WatermarkSupportedExtensions.Contains(@this.GetTrueExtension().ToUpper());

        public static bool IsVideoWatermarkSupportedExtensions(this string @this) =>
            VideoWatermarkSupportedExtensions.Contains(@this.GetTrueExtension().ToUpper());

        /// <summary>
        /// Converts bytes to whole mebibytes by dividing by 1024 squared and flooring, so 5,767,168
        /// bytes (5.5 MiB) counts as 5 before the strict less-than comparison with the limit.
        /// </summary>
        public static bool IsVideoWatermarkSupportedSize(this ulong size) =>
            System.Math.Floor(size / System.Math.Pow(1024, 2)) < Consts.MaxSupportedVideoFileSizeForWatermark;

        /// <summary>
        /// Non-video extensions pass on their extension alone; size matters only when the extension
        /// is also in the video list.
        /// </summary>
        public static bool IsWatermarkSupported(this string @this, ulong size) =>
                WatermarkSupportedExtensions.Contains(@this.GetTrueExtension().ToUpper())
                    && (!@this.IsVideoWatermarkSupportedExtensions() || size.IsVideoWatermarkSupportedSize());
    }
}
