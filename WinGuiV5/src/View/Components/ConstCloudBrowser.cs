/*
 * Integer widths for the cloud browser columns and scrollbar; the fields are public static and not
 * readonly, so any code can change them at run time.
 */
namespace WinGuiV5.View.Components
{
    public static class ConstCloudBrowser
    {
        public static int NameColumnWidth = 200;

        public static int SharingColumnWidth = 90;

        public static int ModificationColumn = 120;

        public static int SizeColumnWidth = 70;

        public static int LockColumnWidth = 60;

        public static int DataCenterColumnWidth = 90;

        public static int TransferredFromColumnWidth = 90;

        public static int PathColumnWidth = 200;

        public static int ScrollbarWidth = 20;
    }
}
