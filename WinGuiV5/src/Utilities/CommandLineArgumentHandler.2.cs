/*
 * Reads the process command line once and answers questions about switches. Flag checks compare
 * whole arguments after ToLower, so "/TRAY" matches "/tray". Value getters read the argument after
 * a switch or strip a prefix. Args comes from Environment.GetCommandLineArgs, so index 0 is the
 * program itself.
 */
using System;
using System.Linq;

namespace WinGuiV5.Utilities
{
    public class CommandLineArgumentHandler
    {
        /// <summary>
        /// Public and writable; every method except GetOverrideLanguage reads this array.
        /// </summary>
        public string[] Args;

        public CommandLineArgumentHandler()
        {
            Args = Environment.GetCommandLineArgs();
        }

        public bool IsRenderThreadFailure()
        {
            return Args.Any(x => x.ToLower().Equals("/renderthreadfailure"));
        }

        public bool IsStartOnTray()
        {
            return Args.Any(x => x.ToLower().Equals("/tray"));
        }

        public bool IsRestart()
        {
            return Args.Any(x => x.ToLower().Equals("/restart"));
        }

        public bool IsDatabaseCorrupt()
        {
            return Args.Any(x => x.ToLower().Equals("/databasecorrupt"));
        }

        public bool IsLazyInviteStart()
        {
            return Args.Any(x => x.ToLower().Equals("/lazyinvite"));
        }

        public string GetInstallShieldFailure()
        {
            try
            {
                try
                {
                    // Contains rather than Equals, so the marker can sit anywhere inside an
                    // argument, with any prefix or suffix.
                    if (!Args.Any(x => x.ToLower().Contains("installshieldfailure"))) return null;
                }
                catch 
                {
                    return null;
                }

                try
                {
                    var res = Args.FirstOrDefault(x => x.ToLower().Contains("installshieldfailure"));
                    // Substring(22) drops the first 22 characters. If the argument is shorter, it
                    // throws, and the inner catch returns the whole argument.
                    if (!string.IsNullOrEmpty(res))
                        return res.Substring(22);

                    return null;
                } 
                catch 
                {
                    return Args.FirstOrDefault(x => x.ToLower().Contains("installshieldfailure"));
                }
            } 
            catch 
            {
                return null;
            }
        }


        public string GetInstallerName()
        {
            if (!IsLazyInviteStart())
                return null;
            // Stopping at Length-1 keeps Args[i + 1] in range; a trailing "/lazyinvite" with no
            // value yields null.
            for (int i = 0; i < Args.Length-1; ++i)
                if (Args[i].ToLower().Equals("/lazyinvite"))
                    return Args[i + 1];

            return null;
        }

        public int GetSilentInstallValue()
        {
            // Returns the integer after the switch, e.g. "/silentinstall 2" gives 2. It gives 0 if
            // the switch is absent, last or followed by a non-integer.
            for (int i = 0; i < Args.Length-1; ++i)
                if (Args[i].ToLower().Equals("/silentinstall") && int.TryParse(Args[i + 1], out int res))
                    return res;

            return 0;
        }

        public bool IsMessageTypeStart(out string msg)
        {
            msg = null;
            // Exactly two entries means the program path plus one argument; any extra argument
            // rules out a message start.
            if (Args.Length != 2)
                return false;

            var lastArg = Args[1];

            // StartsWith here is case-sensitive, unlike the switch checks above.
            if (lastArg.StartsWith("zenlavo://"))
            {
                msg = lastArg;
                return true;
            }

            return false;
        }

        public string GetOverrideLanguage()
        {
            // Reads a fresh command line instead of Args and matches "/lang=" case-sensitively. It
            // returns the whole argument, e.g. "/lang=de", prefix included.
            var argument = Environment.GetCommandLineArgs().FirstOrDefault(x => x.StartsWith("/lang="));
            if(!string.IsNullOrEmpty(argument))
            {
                return argument;
            }

            return null;
        }
    }
}
