/*
 * Lists the kinds of GUI metric; its single member names a memory-usage metric.
 */
namespace WinGuiV5.Utilities
{
    enum GuiMetricsType
    {
        GUI_MemoryUsage
    }
}
