/*
 * Choices when a path is lost; default is DisconnectTresor.
 */
namespace WinGuiV5.ViewModel
{
    public enum PathLostResult
    {
        DisconnectTresor,
        ReconnectTresor,
        DoNothing
    }
}
