/*
 * Feeds the ImageAnimation base fixed values: 17 images, high-DPI variants available, and id
 * "adhocdownloaddetails", which differs from its path animations/download-detailsbadge-blue.
 */
namespace WinGuiV5.Controls
{
    public class AdhocDownloadDetailsImageAnimation : ImageAnimation
    {
        protected override int GetImageCount()
        {
            return 17;
        }

        protected override string GetId()
        {
            return "adhocdownloaddetails";
        }

        protected override bool HasHdpi()
        {
            return true;
        }

        protected override string GetPath()
        {
            return @"animations/download-detailsbadge-blue";
        }
    }
}
