/*
 * Plays the 18 frames under animations/adhocdown_inverse, using @2x files on high-DPI screens,
 * cached under id adhocdowninverse.
 */
namespace WinGuiV5.Controls
{
    public class InverseAdhocDownImageAnimation : ImageAnimation
    {
        protected override int GetImageCount() => 17;

        protected override string? GetId() => "adhocdowninverse";

        protected override bool HasHdpi() => true;

        protected override string? GetPath() => "animations/adhocdown_inverse";
    }
}
