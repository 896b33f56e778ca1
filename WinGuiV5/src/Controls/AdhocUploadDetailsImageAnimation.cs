/*
 * Feeds the ImageAnimation base fixed values: 17 images, high-DPI variants available, and id
 * "adhocuploaddetails" with path animations/upload-detailsbadge-blue.
 */
namespace WinGuiV5.Controls
{
    public class AdhocUploadDetailsImageAnimation : ImageAnimation
    {
        protected override int GetImageCount()
        {
            return 17;
        }

        protected override string GetId()
        {
            return "adhocuploaddetails";
        }

        protected override bool HasHdpi()
        {
            return true;
        }

        protected override string GetPath()
        {
            return @"animations/upload-detailsbadge-blue";
        }
    }
}
