/*
 * Plays the 18 frames under animations/adhocup_inverse, using @2x files on high-DPI screens,
 * cached under id adhocupinverse.
 */
namespace WinGuiV5.Controls
{
    public class InverseAdhocUpImageAnimation : ImageAnimation
    {
        protected override int GetImageCount() => 17;

        protected override string? GetId() => "adhocupinverse";

        protected override bool HasHdpi() => true;

        protected override string? GetPath() => "animations/adhocup_inverse";
    }
}
