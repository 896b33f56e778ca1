/*
 * Extensions that run a process to completion asynchronously and look up its owning account
 * through WMI.
 */
using System;
using System.Diagnostics;
using System.Management;
using System.Security.Principal;
using System.Threading.Tasks;

namespace WinGuiV5.Utilities.SystemExtensions
{
  public static class ProcessExtensions
  {
    public static async Task<int> RunAsync(this Process process)
    {
      // Must be set before Start, otherwise Exited is not raised and the await never completes.
      process.EnableRaisingEvents = true;
      var tcs = new TaskCompletionSource<int>();
      EventHandler exitedHandler = (sender, args) =>
      {
        // The handler disposes the process, so callers must not use it after the await.
        tcs.SetResult(process.ExitCode);
        process.Dispose();
      };
      process.Exited += exitedHandler;
      process.Start();
      var res = await tcs.Task;
      process.Exited -= exitedHandler;
      return res;
    }

    public static string GetProcessOwner(this Process proc)
    {
      try
      {
        int id = proc.Id;
        ManagementObjectSearcher searcher = new ManagementObjectSearcher("Select * From Win32_Process Where ProcessID = " + id);
        foreach (ManagementBaseObject o in searcher.Get())
        {
          ManagementObject mo = (ManagementObject)o;
          string[] argList = new[] { string.Empty, string.Empty };
          int returnVal = Convert.ToInt32(mo.InvokeMethod("GetOwner", argList));
          if (returnVal == 0)
          {
            return argList[1] + "\\" + argList[0];
          }
        }
      }
      catch
      {
      }

      return "";
    }
  }
}
