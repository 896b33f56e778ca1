/*
 * Collects every message the core raises into an in-memory log, mirrors it into the debug
 * console's displayed list, and turns the console's commands into core calls. Incoming messages go
 * through messageReceivedDelegate. While the console is hidden they are only logged and trimmed to
 * messagelimit. While it is shown they are either appended and displayed, or held in writeBuffer
 * while writing is paused, until IsWriteEnabled turns on again. Filter changes, and showing or
 * closing the console, rebuild the displayed list on the GUI thread from a snapshot of the log via
 * RedrawList.
 */
namespace WinGuiV5.Model
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.Composition;
    using System.IO;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Threading.Tasks;
    using System.Timers;
    using System.Windows;
    using System.Windows.Controls;
    using Zenlavo.AsyncCore.ManagedWrapper;
    using Zenlavo.AsyncCore.ManagedWrapper.Console;
    using Zenlavo.AsyncCore.ManagedWrapper.Logging.Generated;
    using Zenlavo.AsyncCore.ManagedWrapper.Native;
    using Zenlavo.AsyncCore.ManagedWrapper.Utils;
    using Garrimex.Asyncapi.Messages;
    using Garrimex.Asyncapi.Types;
    using Garrimex.Parameters;
    using Garrimex.Parameters.ClientStartup;
    using Garrimex.Parameters.Types;
    using WinGuiV5.Assets;
    using WinGuiV5.ZenlavoModel;
    using WinGuiV5.Utilities;
    using WinGuiV5.ViewModel;
    using WinGuiV5.Windows;
    using Colors = System.Windows.Media.Colors;
    using MessageBox = WinGuiV5.Windows.MessageBox;
    using MessageBoxButton = WinGuiV5.Windows.MessageBoxButton;

    internal class DebugModel : ZenlavoModelBase, ICreatableModel, IDisposable
    {
        /// <summary>
        /// Bound as the console window's DataContext; the constructor sets every command property
        /// it uses.
        /// </summary>
        internal DebugViewModel DebugVM = new DebugViewModel();

        /// <summary>
        /// Null until ShowDebugConsole first runs, and null again after CloseDebugConsole.
        /// </summary>
        private DebugConsole debugWindow;

        /// <summary>
        /// Held in a field so the same delegate instance is the one added to
        /// CoreBase.MessageReceivedEvent at the end of the constructor.
        /// </summary>
        private MessageReceivedDelegate messageReceivedDelegate;

        /// <summary>
        /// Messages that arrive while the console is shown but writing is paused; they are moved
        /// into messages once IsWriteEnabled becomes true.
        /// </summary>
        private List<DebugMessageViewModel> writeBuffer = new List<DebugMessageViewModel>();

        /// <summary>
        /// Full log, including messages the current filters hide, so a later RedrawList can show
        /// them again; RedrawList and export work on snapshots of it.
        /// </summary>
        private List<DebugMessageViewModel> messages = new List<DebugMessageViewModel>();

        /// <summary>
        /// True means incoming messages are only logged and trimmed, not pushed to the view.
        /// </summary>
        private bool hidden;

        /// <summary>
        /// Sent console texts, newest at index 0, with no duplicates and no empty strings.
        /// </summary>
        private List<string> SendMessageHistory = new List<string>();

        /// <summary>
        /// Position in SendMessageHistory for up/down navigation; -1 means no entry is selected,
        /// and it is reset to -1 after every send.
        /// </summary>
        private int historyIndex = -1;

        /// <summary>
        /// Caps both the hidden-state log length and the displayed list size that triggers
        /// autoclear.
        /// </summary>
        private const int messagelimit = 2000;

        public DebugModel()
            : base()
        {
            hidden = true;

            messageReceivedDelegate = (msg) =>
            {
                // Runs on whatever thread raises the core event, so view changes below are queued
                // to the GUI thread.
                DebugMessageViewModel message = new DebugMessageViewModel(msg, DebugVM);
                // The log and the buffer are also read and changed on the GUI thread, so every
                // access holds the messages lock.
                lock (messages)
                {
                    if (!hidden)
                    {
                        if (DebugVM.IsWriteEnabled)
                        {
                            messages.Add(message);
                            // Messages the filters reject still go into the log; only the view
                            // skips them.
                            if (message.CanBeDisplayed)
                            {
                                // ApplicationIdle priority lets bursts of core messages queue up
                                // without blocking input handling.
                                RunOnGui(() =>
                                {
                                    DebugVM.MessageItems.Add(message);
                                }, System.Windows.Threading.DispatcherPriority.ApplicationIdle);
                            }
                        }
                        else
                        {
                            writeBuffer.Add(message);
                        }
                    }
                    else
                    {
                        messages.Add(message);
                        // Oldest entries are dropped first: with 2000 logged, the 2001st message
                        // removes the first one and the count stays at 2000.
                        while (messages.Count > messagelimit)
                            messages.Remove(messages.First());
                    }
                }
            };

            DebugVM.MessageItems.CollectionChanged += MessageItems_CollectionChanged;

            // When writing resumes, buffered messages are appended in arrival order and the whole
            // view is rebuilt once rather than item by item; RedrawList snapshots the log later on
            // the GUI thread, so clearing the buffer here is fine.
            DebugVM.OnDangerousPropertyChanged(x => x.IsWriteEnabled, () =>
             {
                 lock (messages)
                 {
                     if (DebugVM.IsWriteEnabled && writeBuffer.Count != 0)
                     {
                         messages.AddRange(writeBuffer);
                         RedrawList();
                         writeBuffer.Clear();
                     }
                 }
             });

            // Each filter setting rebuilds the view from the log, because CanBeDisplayed depends
            // on these settings.
            DebugVM.OnDangerousPropertyChanged(x => x.GrepText, () =>
            {
                RedrawList();
            });

            DebugVM.OnDangerousPropertyChanged(x => x.IsHideInfoLogsEnabled, () =>
            {
                RedrawList();
            });

            DebugVM.OnDangerousPropertyChanged(x => x.IsHideTransferStatesEnabled, () =>
            {
                RedrawList();
            });

            DebugVM.OnDangerousPropertyChanged(x => x.IsHideSetRefreshRateEnabled, () =>
            {
                RedrawList();
            });

            DebugVM.BeforeClosingCommand = new DelegateCommand((arg) => beforeClosingConsole());

            DebugVM.GetGlobalStateCommand = new AsyncDelegateCommand(async (a) =>
            {
                try
                {
                    await CoreBase.GetGlobalStateAsync();
                }
                catch
                {
                    //Catching all exceptions just in case because we only only using this function for debugging
                }
            });

            // Down moves toward older entries because index 0 is the newest; at the last entry it
            // stays put, e.g. with 3 entries and index 2 it goes to 3 and back to 2. The caret is
            // then moved to the end of the text.
            DebugVM.HistoryNavigateDownCommand = new DelegateCommand((a) =>
            {
                try
                {
                    historyIndex++;
                    if (historyIndex == SendMessageHistory.Count())
                        historyIndex--;

                    DebugVM.SendMessageText = SendMessageHistory[historyIndex];
                    debugWindow.SendMessageBox.CaretIndex = debugWindow.SendMessageBox.Text.Length;
                }
                catch { }
            });

            DebugVM.HistoryNavigateUpCommand = new DelegateCommand((a) =>
            {
                try
                {
                    // Up moves toward newer entries and stops at index 0.
                    if (historyIndex > 0)
                        historyIndex--;

                    DebugVM.SendMessageText = SendMessageHistory[historyIndex];
                    debugWindow.SendMessageBox.CaretIndex = debugWindow.SendMessageBox.Text.Length;
                }
                catch { }
            });

            DebugVM.SendMessageCommand = new AsyncDelegateCommand(async (a) =>
            {
                try
                {
                    // The sent text is echoed into the log and the view before it is acted on.
                    DebugMessageViewModel msg = new DebugMessageViewModel("### Console ###: " + DebugVM.SendMessageText, DebugVM);
                    lock (messages) messages.Add(msg);
                    historyIndex = -1;
                    if (!SendMessageHistory.Contains(DebugVM.SendMessageText) && !string.IsNullOrEmpty(DebugVM.SendMessageText))
                        SendMessageHistory.Insert(0, DebugVM.SendMessageText);

                    RunOnGui(() =>
                    {
                        DebugVM.MessageItems.Add(msg);
                    }, System.Windows.Threading.DispatcherPriority.ApplicationIdle);

                    // Texts are matched in this order, so any text starting with "restart" never
                    // reaches ConsoleManager.
                    if (DebugVM.SendMessageText.StartsWith("restart"))
                    {
                        // Everything after "restart " is passed on, e.g. "restart abc" passes
                        // "abc".
                        App.Current.KillAndHardRestartClientNow(DebugVM.SendMessageText.Replace("restart ", ""));
                    }
                    else if (DebugVM.SendMessageText == "kill" || DebugVM.SendMessageText == "exit")
                    {
                        await App.Current.ZenlavoShutdown();
                    }
                    else if (DebugVM.SendMessageText == "unlink")
                    {
                        await TheCore.LogoutAsync(Garrimex.Asyncapi.Messages.Logout.Types.Mode.ModeUnlink);
                    }
                    else if (DebugVM.SendMessageText == "refresh")
                    {
                        await TheCore.ForceRefreshTestUserAsync();
                    }
                    else if (DebugVM.SendMessageText.StartsWith("export "))
                    {
                        // The path is the text between the first pair of double quotes, e.g.
                        // export "trace.json" gives trace.json.
                        String path = DebugVM.SendMessageText.Split('"')[1];
                        // Builds a JSON array by joining each message's JSONFormat, with a comma
                        // after every element except the last. Parsing it with JToken before
                        // writing means the file gets JToken's re-serialized form, and malformed
                        // JSON throws into the catch below.
                        string jsonExport = "[ ";
                        DebugMessageViewModel[] exported;
                        lock (messages) exported = messages.ToArray();
                        foreach (DebugMessageViewModel m in exported)
                        {
                            jsonExport += m.JSONFormat;
                            if (!(exported.Last() == m))
                            {
                                jsonExport += ", ";
                            }
                        }
                        jsonExport += " ]";

                        using (StreamWriter sw = new StreamWriter(path))
                        {
                            sw.Write(Newtonsoft.Json.Linq.JToken.Parse(jsonExport));
                        }
                    }
                    else
                    {
#pragma warning disable CS0612
                        IConsoleResult result = ConsoleManager.Send(DebugVM.SendMessageText);
                        // ConsoleManager output is echoed only when the first range's red channel
                        // is above 200; any other result adds nothing to the log.
                        if (result.First().First().Color?.R > 200) //Create a new RED console message
                        {
                            string sb = "### ConsoleError ###: ";
                            // Ranges within a line are concatenated, and lines are separated by
                            // Environment.NewLine.
                            foreach (ILine line in result)
                            {
                                foreach (IRange range in line)
                                {
                                    sb += range.Data;
                                }
                                if (line != result.Last())
                                    sb += Environment.NewLine;
                            }
                            if (sb.Length > 1)
                                sb = sb.Substring(0, sb.Length - Environment.NewLine.Length);
                            DebugMessageViewModel msg = new DebugMessageViewModel(sb, DebugVM);
                            lock (messages) messages.Add(msg);

                            RunOnGui(() =>
                            {
                                DebugVM.MessageItems.Add(msg);
                            }, System.Windows.Threading.DispatcherPriority.ApplicationIdle);
                        }
#pragma warning restore CS0612
                    }

                    // Cleared only on success; the catch clears the text on the GUI thread
                    // instead.
                    DebugVM.SendMessageText = "";
                }
                catch (Exception e)
                {
                    // Any exception from the dispatch above, including failed export writes,
                    // becomes a visible UnexpectedError entry rather than escaping the command.
                    DebugMessageViewModel msg = new DebugMessageViewModel("### UnexpectedError ###: " + e.Message, DebugVM);
                    lock (messages) messages.Add(msg);

                    RunOnGui(() =>
                    {
                        DebugVM.MessageItems.Add(msg);
                        DebugVM.SendMessageText = "";
                    }, System.Windows.Threading.DispatcherPriority.ApplicationIdle);
                }
            });

            DebugVM.GetUserspaceStateCommand = new AsyncDelegateCommand(async (a) =>
            {
                try
                {
                    await TheCore.GetUserspaceStateAsync();
                }
                catch { }
            });

            DebugVM.GetTresorStatesCommand = new AsyncDelegateCommand(async (a) =>
            {
                try
                {
                    await TheCore.GetTresorStatesAsync(default(TresorId));
                }
                catch { }
            });

            DebugVM.ForceRefreshTestUserCommand = new AsyncDelegateCommand(async (a) =>
            {
                try
                {
                    await TheCore.ForceRefreshTestUserAsync();
                }
                catch { }
            });

            // The log and buffer are cleared under the lock; the view is cleared outside it, on
            // the thread running the command.
            DebugVM.ClearLogCommand = new DelegateCommand((a) =>
            {
                lock (messages)
                {
                    messages.Clear();
                    writeBuffer.Clear();
                }
                DebugVM.MessageItems.Clear();
            });

            DebugVM.StartTracingCommand = new DelegateCommand((a) =>
            {
                // The pattern yyMMdd_H-mm-ss gives the hour without a leading zero; the name ends
                // in " .json.gz" inside the default directory.
                string dateTime = DateTime.Now.ToString("yyMMdd_H-mm-ss");
                StartTracing startTracing = new StartTracing
                {
                    FileName = MyPath.Combine(true, ContextEnvironment.DefaultZenlavoDirectory, "traceLog" + dateTime + " .json.gz"),
                };
                // Each enabled checkbox adds one category; with none enabled, Categories stays
                // empty.
                if (DebugVM.IsTracingFilesystemEnabled)
                    startTracing.Categories.Add(StartTracing.Types.TraceCategory.Filesystem);
                if (DebugVM.IsTracingNetworkEnabled)
                    startTracing.Categories.Add(StartTracing.Types.TraceCategory.Network);
                if (DebugVM.IsTracingSQLEnabled)
                    startTracing.Categories.Add(StartTracing.Types.TraceCategory.Sql);
                if (DebugVM.IsTracingTaskEnabled)
                    startTracing.Categories.Add(StartTracing.Types.TraceCategory.Task);
                // Not awaited, so the command returns before tracing has started.
                CoreBase.StartTracingAsync(startTracing);
            });

            DebugVM.StopTracingCommand = new DelegateCommand((a) =>
            {
                CoreBase.StopTracingAsync();
            });

            // Subscribed last, after every handler and command above is in place.
            CoreBase.MessageReceivedEvent += messageReceivedDelegate;
        }

        private void MessageItems_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Past the limit, the log, buffer and view are all cleared. This is queued at idle
            // priority, so it runs after the current collection change has finished. Otherwise the
            // view scrolls to the newest item.
            if (DebugVM.IsAutoclearEnabled && DebugVM.MessageItems.Count > messagelimit)
            {
                RunOnGui(() =>
                {
                    lock (messages)
                    {
                        messages.Clear();
                        writeBuffer.Clear();
                    }
                    DebugVM.MessageItems.Clear();
                }, System.Windows.Threading.DispatcherPriority.ApplicationIdle);
            }
            else
            {
                debugWindow?.ScrollToEnd();
            }
        }

        /// <summary>
        /// Rebuilds the view from a snapshot of the log, keeping only displayable messages. It
        /// restores the selection by matching the ID of the previously selected item; if that
        /// message is now filtered out, nothing is reselected. The snapshot is taken under the
        /// lock, so the core thread can keep appending while the list is rebuilt.
        /// </summary>
        private void RedrawList()
        {
            RunOnGui(() =>
            {
                string myselected_ID = null;
                if (DebugVM.MySelected != null)
                {
                    myselected_ID = DebugVM.MySelected.ID;
                }
                DebugVM.MessageItems.Clear();

                DebugMessageViewModel[] snapshot;
                lock (messages) snapshot = messages.ToArray();
                foreach (DebugMessageViewModel m in snapshot)
                {
                    if (m.CanBeDisplayed)
                    {
                        DebugVM.MessageItems.Add(m);
                        if (myselected_ID != null)
                        {
                            if (m.ID == myselected_ID)
                            {
                                DebugVM.MySelected = m;
                            }
                        }
                    }
                }
            }, System.Windows.Threading.DispatcherPriority.ApplicationIdle);
        }

        public void Initialize(IModelInputParameters parameters)
        {
        }

        public void Dispose()
        {
        }

        /// <summary>
        /// Shows VM as an actual window
        /// </summary>
        public void ShowDebugConsole()
        {
            // A visible window is brought to the front; a hidden one is not reused, and a new
            // DebugConsole replaces it.
            if (debugWindow?.IsVisible ?? false)
            {
                debugWindow.ShowWindow();
                debugWindow.Activate();
                return;
            }

            debugWindow = new DebugConsole()
            {
                DataContext = DebugVM,
            };

            DebugMessageViewModel StartMsg = new DebugMessageViewModel("----Console opened----", DebugVM);
            // Set before the start message and redraw, so messages arriving from now on go
            // straight to the view.
            hidden = false;

            lock (messages) messages.Add(StartMsg);

            RedrawList();

            debugWindow.Show();
        }

        /// <summary>
        /// Hides VM window
        /// </summary>
        public void HideDebugConsole()
        {
            // Hiding also logs a closing message and redraws through beforeClosingConsole;
            // CloseDebugConsole does neither and drops the window reference.
            debugWindow?.Hide();
            hidden = true;
            beforeClosingConsole();
        }

        /// <summary>
        /// Closes window
        /// </summary>
        public void CloseDebugConsole()
        {
            debugWindow?.Close();
            hidden = true;
            debugWindow = null;
        }

        /// <summary>
        /// Marks the console as hidden and adds a closing message to the log
        /// </summary>
        private void beforeClosingConsole()
        {
            DebugMessageViewModel ClosedMsg = new DebugMessageViewModel("----Console closed----", DebugVM);
            // From here on, incoming messages are only logged and trimmed.
            hidden = true;

            lock (messages) messages.Add(ClosedMsg);

            RedrawList();
        }

        /// <summary>
        /// Gets the viewmodel
        /// </summary>
        /// <returns>DebugViewModel object</returns>
        public object GetViewModel()
        {
            return DebugVM;
        }

        /// <summary>
        /// Logouts the current client
        /// </summary>
        public async Task Logout()
        {
            // Uses ModeNormal, whereas the console's "unlink" text logs out with ModeUnlink.
            await TheCore.LogoutAsync(Garrimex.Asyncapi.Messages.Logout.Types.Mode.ModeNormal);
        }
    }
}
