/*
 * Exception that pairs a DrmInitErrorCode with the optional message and inner exception, so
 * handlers can branch on the code.
 */
using System;

namespace WinGuiV5.DRM
{
    public class DrmInitException : Exception
    {
        public DrmInitErrorCode DrmErrorCode { get; set; }

        public DrmInitException(DrmInitErrorCode error, string message = null, Exception innerException = null)
            : base(message, innerException)
        {
            DrmErrorCode = error;
        }
    }
}
