/*
 * Plays the 18 frames under animations/initializing, using @2x files on high-DPI screens, cached
 * under their own id.
 */
namespace WinGuiV5.Controls
{
    public class InitializingImageAnimation : ImageAnimation
    {
        protected override int GetImageCount() => 17;

        protected override string? GetId() => "initializing";

        protected override bool HasHdpi() => true;

        protected override string? GetPath() => "animations/initializing";
    }
}
