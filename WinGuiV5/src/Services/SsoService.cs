/*
 * Exposes an event carrying a redirect string together with a cancellation source.
 */
using System;
using System.Threading;

namespace WinGuiV5.Services
{
    internal class SsoService : ISsoService
    {
        public event Action<string, CancellationTokenSource> RedirectReceivedEvent;
    }
}
