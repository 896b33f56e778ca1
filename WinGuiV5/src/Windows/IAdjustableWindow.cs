/*
 * A window whose top and left position can be offset by a value.
 */
namespace WinGuiV5.Windows
{
    public interface IAdjustableWindow
    {
        void SetTopAdjust( double value );

        void SetLeftAdjust( double value );
    }
}
