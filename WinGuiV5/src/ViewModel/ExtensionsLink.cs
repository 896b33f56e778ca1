/*
 * Decides from a file name's extension whether a watermark can be applied, by comparing the
 * upper-cased extension against a fixed list.
 */
using System;
using System.Linq;
using WinGuiV5.Utilities;

namespace WinGuiV5.ViewModel
{
	internal static class ExtensionsLink
	{
		public static bool IsWatermarkSupported(this string @this)
		{
			// The match ignores case only because the extension is upper-cased and every list
			// entry is upper case.
			return WatermarkSupportedExtensions.Contains(CommonUtils.GetTrueExtension(@this).ToUpper());
		}

		private static readonly string[] WatermarkSupportedExtensions = new[]
		{
			"PDF",
			"DOCX",
			"XLSX",
			"PPTX",
			"MD",
			"JPG",
			"JPEG",
			"PNG"
		};
	}
}
