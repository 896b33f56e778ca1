/*
 * Declares the contract of a timed task, which has a Name, a run-if-due method and a RunRequest
 * event typed by TaskChangedEventHandler, plus the proxy, user-status and proxy-setting
 * enumerations.
 */
using System;
using Zenlavo.AsyncApi;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore;
using Zenlavo.AsyncCore.ManagedWrapper;

namespace WinGuiV5.Utilities.Timed
{
    public delegate void TaskChangedEventHandler(ITimedTask t);

    public interface ITimedTask
    {
        [Obsolete("This method is obsolete. Only TaskScheduler.RunTasks should call this. Use next run changing methods instead.")]
        int RunIfNeeded(int currentTime, out bool ran);
        event TaskChangedEventHandler RunRequest;
        string Name { get; }
    }

    /// <summary>
    /// Backed by byte with explicit values 0 to 5, so each proxy type fits in one byte and None is
    /// the default.
    /// </summary>
    public enum ProxyType : byte
    {
        None = 0,
        Http = 1,
        Socks4 = 2,
        Socks4a = 3,
        Socks5 = 4,
        Socks5h = 5
    }

    public enum UserStatus
    {
        Active = 0,
        Idle = 1,
        Away = 2
    }
    public enum ProxySettingTypes
    {
        None = 0,
        Autodetect = 1,
        Manual = 2
    }

}
