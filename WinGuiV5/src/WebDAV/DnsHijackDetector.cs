/*
 * Periodically resolves a fixed set of domains and checks every returned address against one
 * expected byte sequence per domain. Start launches AsyncLoop, which walks DomainsToCheck once per
 * CheckInterval and calls Check for each domain. Each pass with a mismatch fires OnHijackDetected,
 * while OnHijackStateChanged fires only when a domain's entry in LatestState flips. Check returns
 * null for failed lookups and other exceptions, and the loop counts null as not hijacked. Stop or
 * Dispose cancels the token, and the loop clears cts and runningTask on exit unless a newer run
 * has replaced them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Net;
using System.Security.Cryptography;
using System.Threading;
using System.Threading.Tasks;

namespace WinGuiV5.WebDAV
{
    public class DnsHijackDetector : IDisposable
    {
        /// <summary>
        /// Replaced on every Start and cancelled by Stop; the loop compares its own token with this
        /// one to tell whether it is still the current run.
        /// </summary>
        private CancellationTokenSource cts;
        private Task runningTask;

        /// <summary>
        /// Keys are host names and values are raw address bytes, in the form
        /// IPAddress.GetAddressBytes returns. A domain missing from the dictionary makes Check
        /// throw, which its general catch turns into null.
        /// </summary>
        public Dictionary<string, byte[]> DomainsToCheck { get; protected set; }
        /// <summary>
        /// Filled by AsyncLoop with true for every domain, so the first definite mismatch counts as
        /// a change; it stays null until the loop starts.
        /// </summary>
        public Dictionary<string, bool> LatestState { get; protected set; }

        public TimeSpan CheckInterval { get; set; }

        public Action<string> OnHijackDetected { get; set; }
        public Action<string, bool> OnHijackStateChanged { get; set; }
        public Action<Exception> OnException { get; set; }
        public Action<string> LogString { get; set; }

        /// <summary>
        /// Exceptions thrown by the callback are swallowed so that a throwing handler cannot end
        /// the check loop.
        /// </summary>
        void LogException(Exception e)
        {
            try // don't allow exceptions in exception callbacks
            {
                OnException.SafeInvoke(e);
            }
            catch { }
        }

        public DnsHijackDetector(Dictionary<string, byte[]> domainsToCheck, TimeSpan checkInterval)
        {
            DomainsToCheck = domainsToCheck;
            CheckInterval = checkInterval;
        }

        public void Start()
        {
            cts = new CancellationTokenSource();
            // Not awaited; the task is kept so that Stop can wait for it.
            runningTask = AsyncLoop(cts.Token);
        }

        public async Task<bool?> Check(string domain)
        {
            try
            {
                var ips = await Dns.GetHostAddressesAsync(domain);
                var goodAddr = DomainsToCheck[domain];
                var allGood = ips.All(x => x.GetAddressBytes().SequenceEqual(goodAddr));
                if (!allGood)
                    LogString.SafeInvoke(domain + " resolves to " + string.Join(", ", ips.Select(x => x.ToString())));
                return allGood;
            }
            catch (System.Net.Sockets.SocketException ex) when (ex.ErrorCode == 11001 || ex.ErrorCode == 11004 || ex.ErrorCode == 11002)
            {
                // DNS lookup failed, lack of connection or connectivity problem... these won't count
                return null;
            }
            catch (Exception e)
            {
                LogException(e);
                // We don't really know what happend, so ignore this result...
                return null;
            }
        }

        /// <summary>
        /// Stops at the first domain whose result isn't true and returns that false or null. It
        /// returns true only when every domain passes, which includes an empty dictionary.
        /// </summary>
        public async Task<bool?> Check()
        {
            foreach (var domain in DomainsToCheck.Keys)
            {
                var res = await Check(domain);
                if (res != true)
                    return res;
            }
            return true;
        }

        private async Task AsyncLoop(CancellationToken ct)
        {
            try
            {
                LatestState = DomainsToCheck.ToDictionary(x => x.Key, x => true);

                while (true)
                {
                    foreach (var kvp in DomainsToCheck)
                    {
                        if (ct.IsCancellationRequested) break;
                        try
                        {
                            var domain = kvp.Key;
                            // Null (no conclusive result) is treated as not hijacked, so only a
                            // definite false raises a detection.
                            var notHijacked = await Check(domain) != false;
                            if (!notHijacked)
                                OnHijackDetected.SafeInvoke(domain);
                            if (LatestState[domain] != notHijacked)
                            {
                                OnHijackStateChanged?.Invoke(domain, notHijacked);
                                LatestState[domain] = notHijacked;
                            }
                        }
                        catch (Exception e)
                        {
                            LogException(e);
                            // ignore errors for now
                        }
                    }
                    // If cancellation breaks the foreach, this Delay throws TaskCanceledException
                    // at once; it also throws if Stop cancels during the wait, and either way the
                    // catch below ends the loop.
                    await Task.Delay(CheckInterval, ct);
                }
            }
            catch (TaskCanceledException)
            {
                // no need to log, we're cancelling
            }
            catch (Exception e)
            {
                LogException(e);
            }
            // Cleared after the loop ends, if no newer run has started, so a later Stop does not act on a finished run.
            if (cts != null && cts.Token == ct)
            {
                cts = null;
                runningTask = null;
            }
        }

        /// <summary>
        /// With waitForShutdown set, the call blocks until the loop task finishes.
        /// </summary>
        public void Stop(bool waitForShutdown = false)
        {
            cts?.Cancel();
            if (waitForShutdown)
                runningTask?.Wait();
        }

        public void Dispose()
        {
            Stop(false);
        }

    }
}
