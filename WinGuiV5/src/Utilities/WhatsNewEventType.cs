/*
 * Generic is declared first with value zero, so default(WhatsNewEventType) is Generic.
 */
namespace WinGuiV5.Utilities
{
    public enum WhatsNewEventType
    {
        Generic,
        BlogPost,
        Custom
    }
}
