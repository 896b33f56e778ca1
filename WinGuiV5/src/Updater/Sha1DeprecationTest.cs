/*
 * Checks whether the platform still accepts a known signed binary. It writes an embedded resource
 * to a temporary file, runs the update signature check on it and, when that fails, asks WinTrust
 * for its Authenticode result. GetTestResult gathers each outcome and any exception text into a
 * string map, and removes the temporary file itself. SendSha1DeprecationMetrics passes that map to
 * the session logger as a metric.
 */
namespace WinGuiV5.Updater
{
    using System;
    using System.Collections.Generic;

    using System.IO;

    using WinGuiV5.Model;
    using WinGuiV5.Properties;
    using WinGuiV5.Utilities;

    public class Sha1DeprecationResult
    {
        #region Properties

        public Dictionary<string, string> Details { get; }

        public bool Success { get; }

        #endregion

        #region Constructors

        public Sha1DeprecationResult(bool success, Dictionary<string, string> details)
        {
            this.Success = success;
            this.Details = details;
        }

        #endregion        
    }

    public static class Sha1DeprecationTest
    {
        #region Public Methods

        public static Sha1DeprecationResult GetTestResult()
        {
            bool success = false;
            var details = new Dictionary<string, string>();
            string tmpFile = null;

            try
            {
                // tmpFile stays null if this call throws, so the cleanup below skips deletion.
                tmpFile = Path.GetTempFileName();
                File.WriteAllBytes(tmpFile, FileResources.SignatureTest_signed);
                // The no-delete variant is used because the WinTrust check still needs the file,
                // and this method deletes it afterwards.
                var signatureTestResult = UpdateHelpers.VerifyUpdateNoDeleteOnError(tmpFile);
                details["verifyUpdate"] = signatureTestResult.ToString();

                if (signatureTestResult == UpdateVerificationResult.NoError)
                {
                    success = true;
                }
                else
                {
                    var result = WinTrust.GetAuthenticodeCheckResult(tmpFile);
                    details["winTrust"] = result.ToString();
                }
            }
            catch (Exception e)
            {
                details["exception"] = Logger.FilterMessage(e.ToString());
            }

            try
            {
                if (tmpFile != null && File.Exists(tmpFile))
                {
                    File.Delete(tmpFile);
                }
            }
            catch (Exception e)
            {
                details["exceptionTmpFile"] = Logger.FilterMessage(e.ToString());
            }

            // Written even after a caught exception, so the map always carries a "result" entry.
            details["result"] = success ? "success" : "fail";

            return new Sha1DeprecationResult(success, details);
        }

        public static void SendSha1DeprecationMetrics()
        {
            var result = GetTestResult();

            UserSessionLogger.Instance.LogMetricAlwaysGeneric(SystemMetricsType.SystemMetrics_Sha1Deprecation.ToString(), result.Details);
        }

        #endregion
    }
}
