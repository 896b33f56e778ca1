using System.Net;

namespace WinGuiV5.DRM.Entities
{
    /// <summary>
    /// The state of one RMS login that RmsAuthHelper carries from step to step: the
    /// authentication URL found by discovery and the federation (FedAuth) cookies of the
    /// session, in the form Authentication.HttpClient keeps cookies; null before the login.
    /// </summary>
    public class RmsLoginData
    {
        public string AuthUrl { get; set; }

        public CookieContainer FedAuthCookies { get; set; }
    }
}
