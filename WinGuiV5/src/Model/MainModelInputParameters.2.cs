/*
 * Extends CurrentUserInputParameters with one settable bool, FromRegistration, which defaults to
 * false.
 */
using System.Net.Http;

namespace WinGuiV5.Model
{
    internal class MainModelInputParameters : CurrentUserInputParameters
    {
        public bool FromRegistration { get; set; }
    }
}
