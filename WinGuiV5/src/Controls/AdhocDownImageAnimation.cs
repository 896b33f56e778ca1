/*
 * Feeds the ImageAnimation base fixed values: 17 images, id "adhocdown", high-DPI variants
 * available, and the path animations/adhocdown.
 */
namespace WinGuiV5.Controls
{
    public class AdhocDownImageAnimation : ImageAnimation
    {
        protected override int GetImageCount()
        {
            return 17;
        }

        protected override string GetId()
        {
            return "adhocdown";
        }

        protected override bool HasHdpi()
        {
            return true;
        }

        protected override string GetPath()
        {
            return @"animations/adhocdown";
        }
    }
}
