/*
 * Declares folder migration: importing directories, and starting with optional flags to skip the
 * welcome step and to force. It also checks whether a given application is installed and reports
 * dialog state and migration state, each with its own change event.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

namespace WinGuiV5.Services
{
    public interface IMigrationService
    {
        Task ImportAsync(IEnumerable<DirectoryInfo> folders);

        Task StartAsync(bool skipWelcome = false, bool force = false);

        bool IsBoxcryptorInstalled();

        bool IsMigrationDialogActive { get; }

        bool IsMigrationStarted { get; }

        bool IsMigrationRunning { get; }

        event EventHandler MigrationDialogStateChanged;

        event EventHandler MigrationStateChanged;
    }
}
