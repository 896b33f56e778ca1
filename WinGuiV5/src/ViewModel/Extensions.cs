/*
 * Maps a special tresor type to the lowercase label used in metrics, and tests whether a type is
 * the other-uploads type.
 */
using Zenlavo.AsyncApi.Messages;

namespace WinGuiV5.ViewModel
{
	internal static class Extensions
	{
		public static string ToMetric(this TresorState.Types.SpecialTresorType @this)
		{
			switch (@this)
			{
				case TresorState.Types.SpecialTresorType.Root:
					return "root";
				case TresorState.Types.SpecialTresorType.OtherUpload:
					return "other_upload";
				case TresorState.Types.SpecialTresorType.CameraUploads:
					return "camera_upload";
				case TresorState.Types.SpecialTresorType.NotSpecial:
					return "not_special";
				// New and any value not listed here both yield "default".
				case TresorState.Types.SpecialTresorType.New:
					return "default";
				default:
					return "default";
			}
		}

		public static bool IsOtherUploads(this TresorState.Types.SpecialTresorType @this)
		{
			return @this == TresorState.Types.SpecialTresorType.OtherUpload;
		}
	}
}
