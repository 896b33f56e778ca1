/*
 * Feeds the ImageAnimation base fixed values: 17 images, id "adhocup", high-DPI variants
 * available, and the path animations/adhocup.
 */
namespace WinGuiV5.Controls
{
    public class AdhocUpImageAnimation : ImageAnimation
    {
        protected override int GetImageCount()
        {
            return 17;
        }

        protected override string GetId()
        {
            return "adhocup";
        }

        protected override bool HasHdpi()
        {
            return true;
        }

        protected override string GetPath()
        {
            return @"animations/adhocup";
        }
    }
}
