/*
 * Three fixed ImageAnimation variants for the global sync "checking" badge. They differ only in id
 * and resource path, and each reports 17 frames and HiDPI support. These are the same values the
 * XAML-configurable Animation control takes as properties.
 */
namespace WinGuiV5.Controls
{
    /// <summary>
    /// Its path names the 21px blue frame set, while the other two use 13px sets.
    /// </summary>
    internal class GlobalSyncStatusCheckingBlueBigImageAnimation : ImageAnimation
    {
        protected override int GetImageCount() => 17;

        protected override string GetId() => "checking-big";

        protected override bool HasHdpi() => true;

        protected override string GetPath() => "badge/globalsyncstatus/checking-21px-blue";
    }

    internal class GlobalSyncStatusCheckingWhiteImageAnimation : ImageAnimation
    {
        protected override int GetImageCount() => 17;

        protected override string GetId() => "checking-white";

        protected override bool HasHdpi() => true;

        protected override string GetPath() => "badge/globalsyncstatus/checking-13px-white";
    }

    internal class GlobalSyncStatusCheckingBlueImageAnimation : ImageAnimation
    {
        protected override int GetImageCount() => 17;

        protected override string GetId() => "checking-blue";

        protected override bool HasHdpi() => true;

        protected override string GetPath() => "badge/globalsyncstatus/checking-13px-blue";
    }
}
