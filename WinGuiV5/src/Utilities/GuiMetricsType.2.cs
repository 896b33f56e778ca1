/*
 * Declares an internal enum with one member, GUI_MemoryUsage, valued 0.
 */
namespace WinGuiV5.Utilities
{
    internal enum GuiMetricsType
    {
        GUI_MemoryUsage,
    }
}
