/*
 * Chooses the first screen; Login is zero and therefore the default value.
 */
namespace WinGuiV5.Utilities
{
    public enum StartScreen
    {
        Login, Registration
    }
}
