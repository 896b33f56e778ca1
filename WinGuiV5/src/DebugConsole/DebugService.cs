/*
 * Opens, shows and closes the debug console window, packs the log directory into a temporary ZIP,
 * and starts or stops the engine's tracing through CoreBase. Initialize fetches the console view
 * model lazily from the SimpleIoc container, and ShowDebugConsole calls it first.
 * CloseDebugConsole and PrepareLogsAsync only use the view model if it already exists. IsHidden is
 * false after ShowDebugConsole opens a new window and true again after CloseDebugConsole.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Ioc;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.DebugConsole;
using WinGuiV5.Utilities;

namespace WinGuiV5.Services
{
    /// <summary>
    /// Owns the console's view model (DebugViewModel, registered as IDebugViewModel) and opens it
    /// in a DebugView window.
    /// </summary>
    public class DebugService : IDebugService
    {
        private readonly object _initLock = new object();
        private DebugViewModel _viewModel;

        public bool IsHidden { get; private set; } = true;

        public bool IsPopupTimeoutToastEnabled { get; set; }

        public bool IsBypassPopupTimeoutEnabled { get; set; }

        public bool IsTresorGenChooserAvailable { get; set; }

        public void Initialize()
        {
            // The lock makes concurrent first calls fetch the view model only once; the cast
            // throws if the registered IDebugViewModel is not a DebugViewModel.
            lock (_initLock)
            {
                if (_viewModel == null)
                {
                    _viewModel = (DebugViewModel)SimpleIoc.Default.GetInstance<IDebugViewModel>();
                }
            }
        }

        public void ShowDebugConsole()
        {
            Initialize();

            // A visible console is only brought forward; a closed one is replaced by a new window.
            if (_viewModel.View != null && _viewModel.View.IsVisible)
            {
                _viewModel.View.Activate();
                return;
            }

            var view = new DebugView(_viewModel);
            IsHidden = false;
            _viewModel.NotifyConsoleOpened();
            view.Show();
        }

        public void CloseDebugConsole(bool closeWindow)
        {
            // The flag is set whether or not the window is closed here, so with closeWindow false
            // only the flag changes.
            IsHidden = true;
            if (closeWindow)
            {
                _viewModel?.View?.Close();
            }
        }

        public async Task<string> PrepareLogsAsync(bool createAndUploadZip, bool addExtendedDebugInfo)
        {
            if (createAndUploadZip)
            {
                // The upload is awaited first, so an exception from it ends the call before any
                // local ZIP is written.
                await CoreBase.SendLogsAsync();
            }

            var zipPath = Path.Combine(Path.GetTempPath(), $"ZenlavoLogs_{DateTime.Now:yyMMdd_HHmmss}.zip");
            await Task.Run(() =>
            {
                ZipFile.CreateFromDirectory(ContextEnvironment.LogsDirectory, zipPath);

                // _viewModel is null until Initialize has run, in which case no console export is
                // added.
                if (addExtendedDebugInfo && _viewModel != null)
                {
                    // A Guid name keeps concurrent exports from sharing a temp file.
                    var consolePath = Path.Combine(Path.GetTempPath(), $"ZenlavoConsole_{Guid.NewGuid():N}.json");
                    _viewModel.ExportToFile(consolePath);
                    // Update mode reopens the ZIP just written; the using block closes it before
                    // the temporary JSON is deleted.
                    using (var zip = ZipFile.Open(zipPath, ZipArchiveMode.Update))
                    {
                        zip.CreateEntryFromFile(consolePath, "console.json");
                    }

                    File.Delete(consolePath);
                }
            });

            return zipPath;
        }

        public async Task StartTracingAsync(string fileName = null, bool filesystem = false, bool network = false, bool sql = false, bool task = false,
                                            bool addMetricsTracers = false, bool addTrayHandlerTracers = false, bool addModelTracers = false, bool addNetworkingTracers = false)
        {
            // The timestamp keeps each trace in its own file.
            var startTracing = new StartTracing
            {
                FileName = fileName ?? MyPath.Combine(true, ContextEnvironment.DefaultZenlavoDirectory, "traceLog" + DateTime.Now.ToString("yyMMdd_H-mm-ss") + ".json.gz"),
            };
            if (filesystem) startTracing.Categories.Add("Filesystem");
            // Either flag adds Network, and only once, since both share one condition.
            if (network || addNetworkingTracers) startTracing.Categories.Add("Network");
            if (sql) startTracing.Categories.Add("Sql");
            if (task) startTracing.Categories.Add("Task");
            if (addMetricsTracers) startTracing.Categories.Add("Metrics");
            if (addTrayHandlerTracers) startTracing.Categories.Add("TrayHandler");
            if (addModelTracers) startTracing.Categories.Add("Model");

            await CoreBase.StartTracingAsync(startTracing);
        }

        public async Task StopTracingAsync()
        {
            await CoreBase.StopTracingAsync();
        }
    }
}
