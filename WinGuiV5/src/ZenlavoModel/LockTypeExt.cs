/*
 * Maps each lock duration to its length in seconds. LockType.None and any unlisted value give -1.
 */
namespace WinGuiV5.ZenlavoModel
{
    internal static class LockTypeExt
    {
        public static long ToTime(this LockType self)
        {
            switch (self)
            {
                case LockType.None: return -1;
                case LockType.For20Min: return 1200;   // 20 * 60
                case LockType.For1Hour: return 3600;   // 1 * 60 * 60
                case LockType.For3Hours: return 10800; // 3 * 60 * 60
                case LockType.For24Hours: return 86400;  // 24 * 60 * 60
                default: return -1;
            }
        }
    }
}
