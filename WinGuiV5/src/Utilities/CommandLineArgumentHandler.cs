/*
 * Reads the process command line once in a static constructor and answers questions about it
 * through flag checks and value lookups. Most flags are compared case-insensitively as whole
 * arguments, but IsTesting and IsCbfsInstall match any argument that contains their flag text.
 */
using System;
using System.Linq;

namespace WinGuiV5.Utilities
{
	public class CommandLineArgumentHandler
	{
		/// <summary>
		/// Element zero is the executable path as returned by Environment.GetCommandLineArgs, so
		/// flags start at index one.
		/// </summary>
		public static string[] Args;

		static CommandLineArgumentHandler()
		{
			Args = Environment.GetCommandLineArgs();
		}


		#region Methods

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


		public bool IsMetricLoggingMode()
		{
			return Args.Any(x => x.ToLower().Equals("/logmetrics"));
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
					if (!Args.Any(x => x.ToLower().Contains("installshieldfailure")))
					{
						return null;
					}
				}
				catch
				{
					return null;
				}

				try
				{
					string installShieldFailure = Args.FirstOrDefault(x => x.ToLower().Contains("installshieldfailure"));

					if(!string.IsNullOrEmpty(installShieldFailure))
					{
						// The fixed prefix length is cut off, so "/installshieldfailure:abc"
						// yields "abc"; an argument shorter than the prefix throws, and the catch
						// returns the whole argument instead.
						return installShieldFailure.Substring("/installshieldfailure:".Length);
					}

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
			if(!IsLazyInviteStart())
				return null;

			// The loop stops one short of the end because the value is the next argument; a
			// trailing "/lazyinvite" with no name returns null.
			for (int i = 0; i < Args.Length - 1; i++)
			{
				if (Args[i].ToLower().Equals("/lazyinvite"))
					return Args[i + 1];
			}

			return null;
		}

		public int GetSilentInstallValue()
		{
			for (int i = 0; i < Args.Length - 1; i++)
			{
				// The first occurrence followed by an integer wins; if every value fails to parse
				// or the flag is absent, the result is 0.
				if (Args[i].ToLower().Equals("/silentinstall") && int.TryParse(Args[i + 1], out int silentInstall))
					return silentInstall;
			}
			return 0;
		}


		public string GetOverrideLanguage()
		{
			// The prefix match is case-sensitive and the whole argument is returned, so "/lang=de"
			// yields "/lang=de", not "de".
			string result = Args.FirstOrDefault(x => x.StartsWith("/lang="));
			if (!string.IsNullOrEmpty(result))
				return result;
			else
				return null;
		}


		public static bool IsTesting()
		{
			
			return Args.Any(x => x.ToLower().Contains("/testing"));
		}


		public static bool IsCbfsInstall()
		{
			return Args.Any(x => x.ToLower().Contains("/cbfs"));
		}

		#endregion
	}
}
