/*
 * Detects, installs, uninstalls and updates an add-in for Word, PowerPoint and Excel, and answers
 * lock-state queries that arrive over a named pipe. Install, uninstall and update all follow the
 * same steps: write the embedded installer executable to a fixed path, verify it with retries,
 * then run it with no argument, "uninstall" or "update". An exit code of 0 counts as success.
 * Installation is detected from a per-app DLL plus a per-user registry key, and the installed
 * version is read from a "version" file. Initialize must supply the pipe server before messages
 * are handled, because send failures restart the pipe through that field.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using Microsoft.Win32;
using Newtonsoft.Json;
using Zenlavo.AsyncApi.Messages;
using WinGuiV5.Model;
using WinGuiV5.NamedPipe;
using WinGuiV5.Properties;
using WinGuiV5.ShellCommunicator;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.AsyncApiExtensions;
using WinGuiV5.Utilities.SystemExtensions;

namespace WinGuiV5.Services.AddIns
{
    public class OfficeAddInService : IOfficeAddInService
    {
        /// <summary>
        /// HandleMessageAsync compares this to the first token taken off a message at the first
        /// space.
        /// </summary>
        public const string IsLockedCommandPrefix = "isLocked";
        /// <summary>
        /// The trailing space separates the prefix from the JSON body of the reply.
        /// </summary>
        public const string IsLockedResponsePrefix = "isLockedResponse ";
        private readonly ILogger _logger;
        private readonly ILockService _lockService;
        /// <summary>
        /// Set only by Initialize. The lock-query handler uses it to restart the pipe when a send
        /// times out or the pipe breaks.
        /// </summary>
        private NamedPipeServer pipeServer;
        /// <summary>
        /// Version that the bundled installer provides. UpdateIfNeededAsync runs an update when the
        /// installed version reads lower; for example, a missing version file gives 0, and 0 &lt;
        /// 2.
        /// </summary>
        private const uint CurrentVersion = 2;

        public OfficeAddInService(ILogger logger, ILockService lockService)
        {
            _logger = logger;
            _lockService = lockService;
        }

        public void Initialize(NamedPipeServer namedPipeServer)
        {
            pipeServer = namedPipeServer;
        }

        /// <summary>
        /// Returns true only when all three apps have both their DLL in the install folder and
        /// their HKCU registry key. The first missing item returns false, and any exception is
        /// logged without awaiting and also counts as not installed.
        /// </summary>
        public bool IsInstalled()
        {
            try
            {
                var apps = new[]
                {
                    "Word", "PowerPoint", "Excel"
                };

                foreach (var app in apps)
                {
                    if (!File.Exists(GetInstalledPathOfApp(app)))
                        return false;

                    if (Registry.CurrentUser.OpenSubKey(GetRegistryKeyOfApp(app)) == null)
                        return false;
                }
            }
            catch (Exception e)
            {
                TaskUtilities.FireAndForgetQuietAsync(_logger.LogErrorAsync("Failed to check if office addin is installed",
                    e));
                return false;
            }

            return true;
        }

        /// <summary>
        /// The installer is rewritten at the same path on every call, so a leftover copy from an
        /// earlier run is replaced before it is verified.
        /// </summary>
        public async Task<bool> InstallAsync()
        {
            var path = GetInstallerExtractPath();
            if (!await PrepareInstallerAsync(path)) return false;
            return await RunInstallerAsync(path);
        }

        public async Task<bool> UninstallAsync()
        {
            var path = GetInstallerExtractPath();
            if (!await PrepareInstallerAsync(path)) return false;
            return await RunInstallerAsync(path, "uninstall");
        }

        public async Task<bool> UpdateIfNeededAsync()
        {
            // When the add-in is not installed, there is nothing to update, so this reports
            // success without extracting anything.
            if (!IsInstalled())
                return true;

            if (GetInstalledVersion() >= CurrentVersion)
            {
                await _logger.LogAsync("Office add-ins are up-to-date");
                return true;
            }

            var path = GetInstallerExtractPath();
            if (!await PrepareInstallerAsync(path)) return false;
            return await RunInstallerAsync(path, "update");
        }

        /// <summary>
        /// A message that fails to deserialize is logged and gets no reply, so the add-in receives
        /// nothing back for it.
        /// </summary>
        private async Task HandleIsLockedCommandAsync(NamedPipeServer.Client client, string message)
        {
            IsLockedRequest req;
            try
            {
                req = JsonConvert.DeserializeObject<IsLockedRequest>(message);
            }
            catch (Exception e)
            {
                await _logger.LogErrorAsync("Failed to deserialize request by office add in", e);
                return;
            }

            // A null lock state means the file is not locked. In that case the reply carries
            // IsLocked and IsLockedByMe false, LockedUntil DateTime.MinValue and an empty
            // LockedBy.
            var lockedState = _lockService.GetFileLockState(req.FilePath);
            var response = new IsLockedResponse
            {
                Request = req,
                IsLocked = lockedState != null,
                IsLockedByMe = lockedState?.Proto?.User?.IsMe == true,
                LockedUntil = lockedState?.Proto?.ExpirationDate.ToDateTime(false) ?? DateTime.MinValue,
                LockedBy = lockedState?.Proto?.User?.GetDisplayName() ?? string.Empty,
            };

            var responseString = JsonConvert.SerializeObject(response);

            // A timeout or IOException restarts the pipe server instead of logging. Any other send
            // failure is only logged.
            try
            {
                await ((IMessageStream)client).SendMessageAsync(IsLockedResponsePrefix + responseString);
            }
            catch (TimeoutException)
            {
                pipeServer.Restart("timeout in OfficeAddInService: HandleIsLockedCommandAsync");
            }
            catch (IOException)
            {
                pipeServer.Restart("pipe broken in OfficeAddInService: HandleIsLockedCommandAsync");
            }
            catch (Exception e)
            {
                await _logger.LogErrorAsync("Failed to send message via pipe!", e);
            }
        }

        public async Task HandleMessageAsync(NamedPipeServer.Client client, string message)
        {
            // PopFirstToken removes the first token from message by ref, so the handler receives
            // only the rest; for example, "isLocked {...}" passes "{...}". Any other command is
            // ignored.
            if (StringUtils.PopFirstToken(ref message, ' ') == IsLockedCommandPrefix)
            {
                await HandleIsLockedCommandAsync(client, message);
            }
        }

        /// <summary>
        /// Folder under the user's local application data where the add-in DLLs and the version
        /// file are expected.
        /// </summary>
        private string GetInstallFolder()
        {
            var localAppDataFolder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            var zenlavoFolder = "Zenlavo";
            var officeAddinFolder = "Zenlavo for Office";
            return MyPath.Combine(true, localAppDataFolder, zenlavoFolder, officeAddinFolder);
        }

        private string GetInstalledPathOfApp(string app)
        {
            return MyPath.Combine(true, GetInstallFolder(), app + "AddIn.dll");
        }

        private string GetRegistryKeyOfApp(string app)
        {
            // Path relative to HKEY_CURRENT_USER, which is where IsInstalled opens it.
            return "SOFTWARE\\Microsoft\\Office\\" + app + "\\Addins\\Zenlavo";
        }

        /// <summary>
        /// Reads the first four bytes of the version file as a uint in machine byte order. A
        /// missing file, or a read or conversion failure such as a file shorter than four bytes,
        /// returns 0, and UpdateIfNeededAsync treats 0 as outdated.
        /// </summary>
        private uint GetInstalledVersion()
        {
            var versionFile = MyPath.Combine(true, GetInstallFolder(), "version");

            if (!File.Exists(versionFile))
                return 0;

            try
            {
                return BitConverter.ToUInt32(File.ReadAllBytes(versionFile), 0);
            }
            catch (Exception e)
            {
                _logger.LogAsync("OfficeAddInService.GetCurrentVersion error", e);
                return 0;
            }
        }

        /// <summary>
        /// A null parameter becomes empty arguments, which is the plain install run. A non-zero
        /// exit code is logged together with the parameter, and the method returns false.
        /// </summary>
        private async Task<bool> RunInstallerAsync(string path, string parameter = null)
        {
            var processStartInfo = new ProcessStartInfo
            {
                FileName = path,
                Arguments = parameter ?? string.Empty,
            };
            var process = new Process()
            {
                StartInfo = processStartInfo
            };

            var exitCode = await process.RunAsync();

            if (exitCode != 0)
            {
                await _logger.LogErrorAsync($"Failed running installer with parameter {parameter}. Exit code: {exitCode}");
            }

            return exitCode == 0;
        }

        private async Task<bool> PrepareInstallerAsync(string path)
        {
            var isExtracted = await ExtractInstallerAsync(path);
            if (!isExtracted) return false;

            // Verification runs only after extraction succeeded, so a write failure never reaches
            // the verify loop.
            return await VerifyInstallerAsync(path);
        }

        private string GetInstallerExtractPath()
        {
            return MyPath.Combine(true, ContextEnvironment.DefaultZenlavoDirectory, "OfficeAddInInstaller.exe");
        }

        private async Task<bool> ExtractInstallerAsync(string path)
        {
            try
            {
                // The existing file is deleted first so the resource bytes fully replace it. Any
                // failure, such as a locked file, is logged and returns false.
                if (File.Exists(path))
                {
                    File.Delete(path);
                }

                File.WriteAllBytes(path, FileResources.OfficeAddInInstaller);
            }
            catch (Exception e)
            {
                await _logger.LogErrorAsync("Failed to write office add in installer resource to drive.", e);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Tries VerifyUpdate up to 10 times and waits 3 s after every failure, including the last.
        /// A file that never verifies therefore takes about 30 s before this returns false.
        /// </summary>
        private async Task<bool> VerifyInstallerAsync(string path)
        {
            var isVerified = false;
            for (var i = 0; i < 10; i++)
            {
                if (Updater.UpdateHelpers.VerifyUpdate(path, debug: false, isRemovable: false))
                {
                    isVerified = true;
                    break;
                }

                await Task.Delay(3000);
            }

            if (isVerified) return true;

            await _logger.LogErrorAsync("Failed to verify add-in!");

            return false;
        }
    }
}
