/*
 * Plays the 18 frames under animations/sync_inverse, using @2x files on high-DPI screens, cached
 * under id syncinverse.
 */
namespace WinGuiV5.Controls
{
    public class InverseSyncImageAnimation : ImageAnimation
    {
        protected override int GetImageCount() => 17;

        protected override string? GetId() => "syncinverse";

        protected override bool HasHdpi() => true;

        protected override string? GetPath() => "animations/sync_inverse";
    }
}
