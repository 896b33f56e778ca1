using System;
using System.Linq;
using System.ServiceProcess;

namespace WinGuiV5.WebDAV
{
    /// <summary>
    /// Looks up Windows services; the drive needs the WebClient service (the Windows WebDAV client).
    /// </summary>
    public static class ServiceHelper
    {
        public const string WebClient = "WebClient";

        public static bool Exists(string serviceName)
        {
            return ServiceController.GetServices().Any(service => string.Equals(service.ServiceName, serviceName, StringComparison.OrdinalIgnoreCase));
        }

        public static bool IsRunning(string serviceName)
        {
            using (var service = new ServiceController(serviceName))
            {
                return service.Status == ServiceControllerStatus.Running;
            }
        }
    }
}
