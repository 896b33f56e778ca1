/*
 * Helpers that end the running process. One of them first starts a new copy of the same executable
 * with a command-line switch.
 */
using GalaSoft.MvvmLight.Ioc;
using System.Reflection;
using WinGuiV5.Services;

namespace WinGuiV5.ZenlavoModel
{
    internal class ModelCreatorHelpers
    {
        public static void KillClientNowDeprecated()
        {
            System.Environment.Exit(0);
        }

        /// <summary>
        /// Disposes the tray service first, ignoring any failure, then starts the new process
        /// before exiting. A null restartParam gives "/restart". Otherwise one leading slash is
        /// stripped and one is prepended, so "/sync" and "sync" both become "/sync".
        /// </summary>
        public static void KillAndHardRestartClientNow(string restartParam = null)
        {
            // close systray icon
            try
            {
                SimpleIoc.Default.GetInstance<ISystrayService>().Dispose();
            }
            catch { }

            if (restartParam == null)
            {
                // start new client instance
                System.Diagnostics.Process.Start(Assembly.GetExecutingAssembly().Location, "/restart");
            }
            else
            {
                if (restartParam.StartsWith("/"))
                {
                    restartParam = restartParam.Substring(1); // remove slash
                }

                // start new client instance
                System.Diagnostics.Process.Start(Assembly.GetExecutingAssembly().Location, "/" + restartParam);
            }

            System.Environment.Exit(0);
        }
    }
}
