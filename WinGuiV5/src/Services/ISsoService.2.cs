/*
 * Declares an event that hands over a redirect string together with a CancellationTokenSource.
 */
using System;
using System.Threading;
namespace WinGuiV5.Services
{
    public interface ISsoService
    {
        event Action<string, CancellationTokenSource> RedirectReceivedEvent;
    }
}
