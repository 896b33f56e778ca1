/*
 * Lets a window take top and left offset adjustments as doubles.
 */
namespace WinGuiV5.Windows
{
    public interface IAdjustableWindow
    {
        void SetTopAdjust(double value);
        void SetLeftAdjust(double value);
    }
}
