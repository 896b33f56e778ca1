/*
 * Runs a WebDAV HTTP server on the loopback address that serves the local store under a secret
 * folder name. Start loads or creates that folder suffix in HKCU, then builds a chain of
 * file-system wrappers around the store and a chain of request-handler wrappers. It binds the
 * first free port from 7235 to 7244 and prepares a DNS hijack detector that expects the drive host
 * to resolve to 127.0.0.1. After Start, CheckConnectionAsync verifies the UNC path and DNS, and
 * PostStartSetup writes Explorer labels, registers intranet trust and starts the detector. Stop
 * undoes this in order, and the nested reporter classes adapt notification-window data objects to
 * the store's progress and text reporter interfaces.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Ioc;
using Microsoft.Win32;
using SmartFormat;
using WinGuiV5.Services;
using WinGuiV5.Utilities;
using WinGuiV5.WebDAV;
using WinGuiV5.WebDAV.HttpServer;
using WinGuiV5.WebDAV.WebDAV;
using System.Text;
using Severity = Zenlavo.AsyncApi.Messages.Log.Types.Severity;
using static WinGuiV5.Windows.ProgressBarNotificationWindow;

namespace WinGuiV5.ZenlavoModel
{
    class ZenlavoWebDavServer
    {
        /// <summary>
        /// Writable static; every host string, registry path and URL built below reads it at call
        /// time.
        /// </summary>
        public static string ZenlavoDriveHost = "drive.zenlavo.com";
        /// <summary>
        /// Set by the port loop in Start; 0 before Start.
        /// </summary>
        public int Port { get; private set; }
        private string pathPassword;
        /// <summary>
        /// Folder name that acts as the path secret, e.g. "Tresors_" followed by the 11-character
        /// value. WebDavPathAuthentication is given this name.
        /// </summary>
        public string TresorsFolderNameWPass => "Tresors_" + pathPassword;
        private HttpServerLogger httpLogger;
        private HttpServer httpServer;
        public ZenlavoWebDavStore Store { get; protected set; }
        public DnsHijackDetector DnsHijackDetector { get; protected set; }

        static void CoreLog(string mess, Severity sev, Exception e = null)
        {
            WebDavUtils.CoreLog(mess, sev, e);
        }
        static void Try(Action action, string errorMsg = null)
        {
            WebDavUtils.Try(action, errorMsg);
        }

        public string ServerNetworkPath
        {
            get
            {
                // Example with port 7235: \\drive.zenlavo.com@7235\Tresors_<suffix>\.
                return $@"\\{ZenlavoDriveHost}@{Port}\{TresorsFolderNameWPass}\";
            }
        }

        /// <summary>
        /// Must run before the other members, since PostStartSetup and CheckConnectionAsync use the
        /// detector, port and store it creates. It throws the last address-in-use SocketException
        /// if all ten ports are taken.
        /// </summary>
        public void Start(UserSpecificObjects currentUser)
        {
            // A fresh random value is generated first and kept for this session if the registry
            // cannot be read or written.
            pathPassword = WebDavUtils.GenerateReadableRandom(11);


            Try(() =>
            {
                using (var regkey = Registry.CurrentUser.CreateSubKey("Software\\Zenlavo"))
                {
                    if (regkey != null)
                    {
                        var res = regkey.GetValue("WebDavPathPassword") as string;
                        if (res != null)
                        {
                            // A stored value wins, so the folder name stays the same across
                            // restarts.
                            pathPassword = res;
                        }
                        else
                        {
                            regkey.SetValue("WebDavPathPassword", pathPassword);
                        }
                    }
                }
            }, "Failed to retrieve / set webdav path password!");


            WebDavUtils.SecretFilter = pathPassword;

            // Shared by the three store callbacks, so together they show at most one balloon every
            // 2 seconds.
            var lastWarningTime = DateTime.MinValue;
            var warning = new Action<string, string>((header, message) =>
            {
                if ((DateTime.Now - lastWarningTime).TotalSeconds > 2)
                {
                    SimpleIoc.Default.GetInstance<ISystrayService>()
                        .ShowBalloonWarning(header, message);

                    lastWarningTime = DateTime.Now;
                }
            });

            Store = new ZenlavoWebDavStore()
            {
                OnDirectoryCopyMove = isMove =>
                {
                    warning(
                        Properties.Resources.WebDav_UnsupportedOperationHeader,
                        isMove ? Properties.Resources.WebDAV_UnsupportedMoveRename : Properties.Resources.Resources_WebDAV_UnsupportedCopy);
                },
                OnReadOnlyTresorAction = () =>
                {
                    warning(
                        Properties.Resources.WebDav_UnsupportedOperationHeader,
                        Properties.Resources.Resources_WebDAV_UnsupportedEdit);
                },
                OnTresorAction = (isFile, isDelete) =>
                {
                    // Both flags are ignored and the generic message is always shown.
                    warning(
                        Properties.Resources.WebDav_UnsupportedOperationHeader,
                        Properties.Resources.Resources_WebDAV_UnsupportedUnknown);
                },
            };

            // Each wrapper below takes the previous store. The last one built,
            // WebDavPathAuthentication, is the store the request handler receives, so changing the
            // order changes which wrapper sees a request first.
            IWebDavFileSystem store = Store;
            store = new FileInjector(store)
            {
                Files =
                {
                    { "desktop.ini", _ => Encoding.ASCII.GetBytes($"[.ShellClassInfo]\r\nIconResource={AppDomain.CurrentDomain.BaseDirectory }folder.ico,0\r\n") },
                }
            };

            // Matches names ending in .wbk or .tmp.
            const string officeBackupNoopPattern = @"\.wbk$|\.tmp$";
            // Kept in its own variable because its NoOpPrefix is passed to the user-agent filter
            // further down.
            var writeFilt = new NoOpFilter(store, officeBackupNoopPattern) { NoOpPrefix = "/#NOOP#" };
            store = writeFilt;

            // Matches any path segment starting with "~$".
            store = new NoOpFilter(store, @"/~\$");

            store = new DesktopIniNoOpFilter(store);

            store = new FileSizeLimitDetector(store)
            {
                FileSizeLimitReached = new Action<WebDavFileResponse, long>((fileInfo, limit) =>
                {
                    // Files above 1,000,000,000 bytes get a plain warning. Smaller files get an
                    // offer to raise the limit, with the limit shown in millions of bytes, e.g.
                    // 50000000 shows as 50.
                    if (fileInfo.ContentLength > 1000000000ul)
                    {
                        SimpleIoc.Default.GetInstance<ISystrayService>().ShowBalloonWarning(
                                Properties.Resources.WebDAV_FileSizeLimitHeader,
                                Properties.Resources.WebDav_FileSizeLimitBody);
                    }
                    else
                    {
                        SimpleIoc.Default.GetInstance<ISystrayService>().ShowBalloonWarning(
                                Properties.Resources.WebDAV_FileSizeLimitHeader,
                                Smart.Format(Properties.Resources.WebDav_FileSizeLimitSolvableBody, limit / 1000000),
                                () =>
                                {
                                    // Runs on a worker thread because RunAdminToolsAndRemount
                                    // blocks for up to about 102 s.
                                    Task.Run(() => WebDavMountHelper.RunAdminToolsAndRemount()).ContinueWith(mountSuccessTask =>
                                    {
                                        // Success is reported only if the remount worked and the
                                        // limit is now at least 1,000,000,000 bytes.
                                        if (FileSizeLimitDetector.GetFileSizeLimit() >= 1000000000u && mountSuccessTask.Result)
                                        {
                                            SimpleIoc.Default.GetInstance<ISystrayService>().ShowBalloonTip(
                                                Properties.Resources.WebDav_FileSizeLimitModifiedHeader,
                                                Properties.Resources.WebDAV_FileSizeLimitModifiedBody,
                                                null, -1);
                                        }
                                        else
                                        {
                                                SimpleIoc.Default.GetInstance<ISystrayService>().ShowBalloonWarning(
                                                Properties.Resources.WebDav_FileSizeLimitModifyFailedHeader,
                                                Properties.Resources.WebDav_FileSizeLimitModifyFailedBody);
                                        }
                                    });
                                });
                    }
                })
            };

            store = new WebDavPathAuthentication(store, TresorsFolderNameWPass);


            httpLogger = new HttpServerFileLogger(MyPath.Combine(true, ContextEnvironment.DefaultZenlavoDirectory, "httplog.txt"))
            {
                OnException = (msg, e, c) =>
                {
                    CoreLog("[WebDav HTTP] " + msg, Severity.Error, e);
                }
            };

            IHttpRequestHandler handler = new WebDavRequestHandler(store)
            {
                Log = (mess, sev, exc) =>
                {
                    // Every message goes to the HTTP log file, but only messages with a severity
                    // other than Unspecified also reach the core log.
                    httpLogger.GlobalLog(mess);
                    if (sev != Severity.Unspecified)
                    {
                        CoreLog(mess, sev, exc);
                    }

                }
            };

            handler = new WebDavOfficeAutoTrust(handler);

            // Receives "Office" and the same prefix as the .wbk/.tmp filter.
            handler = new WebDavUserAgentFilter(handler, "Office", writeFilt.NoOpPrefix);

            // Distinct because ZenlavoDriveHost is a writable static and may equal the literal.
            // Each host is later paired with the port, e.g. "localhost:7235".
            var hosts = new[] { "127.0.0.1", "localhost", "drive.zenlavo.com", ZenlavoDriveHost }

                .Distinct()

                .ToArray();

            SocketException portTakenException = null;

            // Ports 7235 to 7244, e.g. retry 3 uses 7237. Only address-in-use errors (10048) move
            // on to the next port; any other exception leaves Start at once.
            for (int retry = 1; retry <= 10; retry++)
            {
                Port = 7235 + retry - 1;
                httpServer = new HttpServer(IPAddress.Loopback, Port, handler, httpLogger, hosts.Select(host => string.Format("{0}:{1}", host, Port)).ToArray());

                try
                {
                    httpServer.Start("WebDAV Server");
                    // Cleared on success so that the throw after the loop only fires when all ten
                    // ports failed.
                    portTakenException = null;
                }
                catch (SocketException exc) when (exc.ErrorCode == 10048)
                {
                    // http://msdn.microsoft.com/en-us/library/windows/desktop/ms740668%28v=vs.85%29.aspx
                    // WSAEADDRINUSE
                    Try(() =>
                    {
                        httpServer.Stop();
                    });
                    portTakenException = exc;
                    continue;
                }

                break;
            }

            if (portTakenException != null)
            {
                throw portTakenException;
            }

            WebDavUtils.ConfigWebDavAsProxyException(ZenlavoDriveHost);

            // The detector treats the drive host as genuine only when it resolves to 127.0.0.1.
            DnsHijackDetector = new DnsHijackDetector(new Dictionary<string, byte[]> {
                { "drive.zenlavo.com", new byte[] { 127, 0, 0, 1 } }
            }, TimeSpan.FromSeconds(5))
            {
                OnException = exc => CoreLog("Exception while checking DNS hijack", Severity.Error, exc),
                LogString = str => CoreLog("DNS hijack: " + str, Severity.Warning)
            };
        }

        
        /// <summary>
        /// Makes a connection to the server path without a drive letter, then tests the path with
        /// Directory.Exists. An exception is returned through pathCheckExc, and the result is then
        /// false. The loop body runs once, with i = 0, so the sleep is zero.
        /// </summary>
        public bool CheckConnection(out Exception pathCheckExc)
        {
            // True when the system proxy would not be bypassed for the drive host URL; it is used
            // only to leave the loop.
            bool proxyUsed = !WebRequest.GetSystemWebProxy().IsBypassed(new Uri($@"http://{ZenlavoDriveHost}:{Port}/"));

            bool result = false;
            pathCheckExc = null;
            for (int i = 0; i < 1 && !result; i++)
            {
                System.Threading.Thread.Sleep(i * i * 200);
                try
                {
                    var ret = WebDavUtils.LogTime(() => WebDavUtils.AddNetworkConnection(null, ServerNetworkPath), "PathCheck AddNetworkConnection");
                    CoreLog($"AddNetworkConnection result: {ret}", Severity.Information);

                    result = WebDavUtils.LogTime(() => Directory.Exists(ServerNetworkPath), "PathCheck DirectoryExists");
                    if (result || proxyUsed)
                    {
                        break;
                    }
                }
                catch (Exception e)
                {
                    pathCheckExc = e;
                }
            }

            return result;
        }
        /// <summary>
        /// The path check runs synchronously before the first await. It throws only when the path
        /// check fails and throwException is set; otherwise the result also requires the DNS check
        /// to return true. A null detector gives false.
        /// </summary>
        public async Task<bool> CheckConnectionAsync(bool throwException = false)
        {
            bool pathCheckResult = CheckConnection(out var pathCheckExc);
            
            if (!pathCheckResult && throwException)
                throw new Exception("Failed path check after starting WebDAV: " + (pathCheckExc?.ToString() ?? "<no exception>"), pathCheckExc);
            
            var detector = DnsHijackDetector;
            bool dnsHijackResult = detector != null && await detector.Check() == true;

            return pathCheckResult && dnsHijackResult;
        }
        

        /// <summary>
        /// Writes the same Explorer label under three forms of the server address: the UNC form
        /// with '#' in place of '\', the same with DavWWWRoot, and the http URL. Each is in its own
        /// Try, so one failure does not stop the others. It requires Start first, because the
        /// detector call at the end is outside Try and throws if the detector is null.
        /// </summary>
        public void PostStartSetup()
        {
            {
                var innerPath = $@"##{ZenlavoDriveHost}@{Port}#{TresorsFolderNameWPass}";
                Try(() =>
                {
                    Registry.SetValue(@"HKEY_CURRENT_USER\SOFTWARE\Microsoft\Windows\CurrentVersion\Explorer\MountPoints2\" + innerPath + @"\", "_LabelFromReg", "Zenlavo Drive");
                }, "MountPoint set");
            }
            {
                var innerPath = $@"##{ZenlavoDriveHost}@{Port}#DavWWWRoot#{TresorsFolderNameWPass}";
                Try(() =>
                {
                    Registry.SetValue(@"HKEY_CURRENT_USER\SOFTWARE\Microsoft\Windows\CurrentVersion\Explorer\MountPoints2\" + innerPath + @"\", "_LabelFromReg", "Zenlavo Drive");
                }, "MountPoint set");
            }
            {
                var innerPath = $@"http://{ZenlavoDriveHost}:{Port}/{TresorsFolderNameWPass}";
                Try(() =>
                {
                    Registry.SetValue(@"HKEY_CURRENT_USER\SOFTWARE\Microsoft\Windows\CurrentVersion\Explorer\MountPoints2\" + innerPath + @"\", "_LabelFromReg", "Zenlavo Drive");
                }, "MountPoint set");
            }

            
                Try(() =>
                {
                    WebDavUtils.TrustAsIntranet(ZenlavoDriveHost, Port);
                }, "TrustAsIntranet");

            DnsHijackDetector.Start();
        }

        public void PreStop()
        {
            Try(() =>
            {
                DnsHijackDetector?.Stop();
            });
            Try(() =>
            {
                // Port -1 is passed to withdraw the trust that PostStartSetup registered.
                WebDavUtils.TrustAsIntranet(ZenlavoDriveHost, -1);
            }, "Distrust TDrive");
        }

        /// <summary>
        /// Each step is wrapped in Try, so one failure does not skip the rest. The server is
        /// stopped before the store it serves is disposed. Fields are nulled and the calls use ?.,
        /// so calling Stop again or before Start does no more work.
        /// </summary>
        public void Stop()
        {
            PreStop();

            // help the garbage collector

            DnsHijackDetector = null;

            Try(() =>
            {
                httpServer?.Stop();
            });
            httpServer = null;
            

            Try(() =>
            {
                Store?.Dispose();
            });
            Store = null;

            Try(() =>
            {
                httpLogger?.Dispose();
            });
            httpLogger = null;
        }

        /// <summary>
        /// Forwards progress, cancel callback and disposal to the notification window's progress
        /// data.
        /// </summary>
        public class NotificationWndProgressReporter : ZenlavoWebDavStore.IProgressReporter
        {
            IProgressData ProgressData { get; set; }

            public NotificationWndProgressReporter(IProgressData progressData)
            {
                ProgressData = progressData;
            }

            public void Dispose()
            {
                ProgressData.Dispose();
            }

            public void SetProgress(double progress)
            {
                ProgressData.Value = progress;
            }

            public Action OnCancel
            {
                get => ProgressData.OnCancel;
                set => ProgressData.OnCancel = value;
            }
        }

        /// <summary>
        /// Forwards text, cancel callback and disposal to the notification window's text data.
        /// </summary>
        public class NotificationWndTextReporter : ZenlavoWebDavStore.ITextReporter
        {
            ITextData TextData { get; set; }

            public NotificationWndTextReporter(ITextData textData)
            {
                TextData = textData;
            }

            public void Dispose()
            {
                TextData.Dispose();
            }

            public void SetText(string text)
            {
                TextData.Text = text;
            }

            public Action OnCancel
            {
                get => TextData.OnCancel;
                set => TextData.OnCancel = value;
            }
        }
    }
}
