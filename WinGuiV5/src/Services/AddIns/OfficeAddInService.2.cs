/*
 * Installs, uninstalls and updates the Zenlavo add-ins for Word, PowerPoint and Excel, and answers
 * file-lock queries that those add-ins send over a named pipe. Each install, uninstall or update
 * writes the embedded installer executable to disk, verifies it with retries, and then runs it
 * with an optional argument. Whether the add-ins are installed depends on a per-app DLL under
 * local app data plus a per-app HKCU registry key. The installed version comes from a binary
 * "version" file and is compared with CurrentVersion. Initialize must be called before pipe
 * messages arrive, because send failures restart the stored pipe server.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using Microsoft.Win32;
using Newtonsoft.Json;
using Zenlavo.AsyncApi.Messages;
using WinGuiV5.NamedPipe;
using WinGuiV5.Model;
using WinGuiV5.Properties;
using WinGuiV5.ShellCommunicator;
using WinGuiV5.Updater;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.AsyncApiExtensions;
using WinGuiV5.Utilities.SystemExtensions;

namespace WinGuiV5.Services.AddIns
{
    public class OfficeAddInService : IOfficeAddInService
    {
        private readonly ILogger _logger;
        private readonly ILockService _lockService;

        private NamedPipeServer pipeServer;
        /// <summary>
        /// Compared with the value read by GetInstalledVersion; an installed version below this
        /// makes UpdateIfNeededAsync run the installer with "update".
        /// </summary>
        private const uint CurrentVersion = 2;

        public const string IsLockedCommandPrefix = "isLocked";
        /// <summary>
        /// The trailing space separates the prefix from the JSON body, giving messages like
        /// "isLockedResponse {...}".
        /// </summary>
        public const string IsLockedResponsePrefix = "isLockedResponse ";

        public OfficeAddInService(ILogger logger, ILockService lockService)
        {
            _logger = logger;
            _lockService = lockService;
        }

        /// <summary>
        /// Keeps the server so HandleIsLockedCommandAsync can restart it after a timeout or broken
        /// pipe.
        /// </summary>
        public void Initialize(NamedPipeServer namedPipeServer)
        {
            this.pipeServer = namedPipeServer;
        }

        /// <summary>
        /// Returns true only if all three apps have both their DLL and their registry key. The
        /// first missing item returns false, and any exception is logged and also returns false.
        /// </summary>
        public bool IsInstalled()
        {
            try
            {
                foreach (var app in new[] { "Word", "PowerPoint", "Excel" })
                {
                    if (!File.Exists(GetInstalledPathOfApp(app)))
                    {
                        return false;
                    }

                    if (Registry.CurrentUser.OpenSubKey(GetRegistryKeyOfApp(app)) == null)
                    {
                        return false;
                    }
                }
            }
            catch (Exception e)
            {
                // The log call is not awaited because this method is synchronous.
                TaskUtilities.FireAndForgetQuietAsync(_logger.LogErrorAsync("Failed to check if office addin is installed", e));
                return false;
            }

            return true;
        }

        /// <summary>
        /// Install the add-ins for the found Office apps
        /// </summary>
        public async Task<bool> InstallAsync()
        {
            var installerPath = GetInstallerExtractPath();
            if (!await PrepareInstallerAsync(installerPath))
            {
                return false;
            }

            // Passes a null parameter, which RunInstallerAsync turns into an empty argument
            // string.
            return await RunInstallerAsync(installerPath);
        }

        public async Task<bool> UninstallAsync()
        {
            var installerPath = GetInstallerExtractPath();
            if (!await PrepareInstallerAsync(installerPath))
            {
                return false;
            }

            return await RunInstallerAsync(installerPath, "uninstall");
        }

        /// <summary>
        /// A missing installation counts as success because there is nothing to update. A missing
        /// version file reads as 0, which is below CurrentVersion 2, so the installer runs with
        /// "update".
        /// </summary>
        public async Task<bool> UpdateIfNeededAsync()
        {
            if (!IsInstalled())
            {
                return true;
            }

            if (GetInstalledVersion() >= CurrentVersion)
            {
                await _logger.LogAsync("Office add-ins are up-to-date");
                return true;
            }

            var installerPath = GetInstallerExtractPath();
            if (!await PrepareInstallerAsync(installerPath))
            {
                return false;
            }

            return await RunInstallerAsync(installerPath, "update");
        }

        /// <summary>
        /// If deserialization fails, the error is logged and no reply is sent, so the add-in gets
        /// no answer for that request.
        /// </summary>
        private async Task HandleIsLockedCommandAsync(NamedPipeServer.Client client, string message)
        {
            IsLockedRequest request;

            try
            {
                request = JsonConvert.DeserializeObject<IsLockedRequest>(message);
            }
            catch (Exception e)
            {
                await _logger.LogErrorAsync("Failed to deserialize request by office add in", e);
                return;
            }

            // A null lock state means the file is not locked. The fields below then fall back to
            // false, DateTime.MinValue and an empty name.
            var lockState = _lockService.GetFileLockState(request.FilePath);

            var response = new IsLockedResponse
            {
                Request = request,
                IsLocked = lockState != null,
                IsLockedByMe = lockState?.Proto?.User?.IsMe ?? false,
                LockedUntil = lockState?.Proto?.ExpirationDate.ToDateTime() ?? DateTime.MinValue,
                LockedBy = lockState?.Proto?.User?.GetDisplayName() ?? string.Empty,
            };

            var responseMessage = JsonConvert.SerializeObject(response);

            try
            {
                await client.SendMessageAsync(IsLockedResponsePrefix + responseMessage);
            }
            catch (TimeoutException)
            {
                // Timeouts and IO errors restart the pipe with a reason string. Any other send
                // failure is only logged.
                pipeServer.Restart("timeout");
            }
            catch (IOException)
            {
                pipeServer.Restart("pipe broken");
            }
            catch (Exception e)
            {
                await _logger.LogErrorAsync("Failed to send message via pipe!", e);
            }
        }

        /// <summary>
        /// Handle NamedPipe message from add-ins
        /// </summary>
        public async Task HandleMessageAsync(NamedPipeServer.Client client, string message)
        {
            // Removes the first token from message, so only the remaining payload is passed on.
            // For example, "isLocked {...}" gives the command "isLocked" with payload "{...}".
            // Messages with any other command are ignored.
            var command = StringUtils.PopFirstToken(ref message);

            if (command == IsLockedCommandPrefix)
            {
                await HandleIsLockedCommandAsync(client, message);
            }
        }

        private string GetInstallFolder()
        {
            var localAppDataFolder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            // Same folder as used for the add-in DLLs and the version file.
            return MyPath.Combine(true, localAppDataFolder, "Zenlavo", "Zenlavo for Office");
        }

        /// <summary>
        /// Get path of the installed add-in of an office app
        /// </summary>
        /// <param name="app">The name of the app, with the first letter in uppercase</param>
        private string GetInstalledPathOfApp(string app)
        {
            return MyPath.Combine(true, GetInstallFolder(), $"{app}AddIn.dll");
        }

        /// <summary>
        /// Get path of an office app's add-in registry key (without the HKCU\ part).
        /// </summary>
        /// <param name="app">The name of the app, with the first letter in uppercase</param>
        private string GetRegistryKeyOfApp(string app)
        {
            return $@"SOFTWARE\Microsoft\Office\{app}\Addins\Zenlavo";
        }

        /// <summary>
        /// Reads the first four bytes of the version file as a uint in machine byte order. A
        /// missing, unreadable or shorter-than-four-byte file yields 0.
        /// </summary>
        private uint GetInstalledVersion()
        {
            var versionFilePath = MyPath.Combine(true, GetInstallFolder(), "version");
            if (!File.Exists(versionFilePath))
            {
                return 0;
            }

            try
            {
                var bytes = File.ReadAllBytes(versionFilePath);
                return System.BitConverter.ToUInt32(bytes, 0);
            }
            catch (Exception e)
            {
                _logger.LogAsync(
                    "OfficeAddInService.GetCurrentVersion error",
                    e,
                    Zenlavo.AsyncApi.Messages.Log.Types.Severity.Error);
                return 0;
            }
        }

        /// <summary>
        /// Awaits the installer process and treats exit code 0 as success. Any other code is logged
        /// together with the argument used.
        /// </summary>
        private async Task<bool> RunInstallerAsync(string path, string parameter = null)
        {
            var exitCode = await new Process
            {
                StartInfo =
                {
                    FileName = path,
                    Arguments = parameter ?? string.Empty,
                }
            }.RunAsync();

            if (exitCode != 0)
            {
                await _logger.LogErrorAsync($"Failed running installer with parameter {parameter}. Exit code: {exitCode}");
            }

            return exitCode == 0;
        }

        /// <summary>
        /// Verification runs only if extraction succeeded.
        /// </summary>
        private async Task<bool> PrepareInstallerAsync(string path)
        {
            if (!await ExtractInstallerAsync(path))
            {
                return false;
            }
            return await VerifyInstallerAsync(path);
        }

        private string GetInstallerExtractPath()
        {
            return MyPath.Combine(true, ContextEnvironment.DefaultZenlavoDirectory, "OfficeAddInInstaller.exe");
        }

        /// <summary>
        /// Deletes any existing copy first, so the embedded installer bytes always replace what is
        /// at that path. Any IO failure is logged and returns false.
        /// </summary>
        private async Task<bool> ExtractInstallerAsync(string path)
        {
            try
            {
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
        /// Tries up to ten times and waits 3000 ms after each failure. Ten failures therefore wait
        /// 10 × 3 s = 30 s in total before giving up.
        /// </summary>
        private async Task<bool> VerifyInstallerAsync(string path)
        {
            const int maxAttempts = 10; // + 30 secs

            var isVerified = false;

            for (int i = 0; i < maxAttempts; ++i)
            {
                // Only NoError counts as verified; any other result leads to a retry.
                if (UpdateHelpers.VerifyUpdate(path, false, false) == UpdateVerificationResult.NoError)
                {
                    isVerified = true;
                    break;
                }

                await Task.Delay(3000);
            }

            if (isVerified)
            {
                return true;
            }

            await _logger.LogErrorAsync("Failed to verify add-in!");
            return false;
        }
    }
}
