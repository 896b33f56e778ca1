/*
 * Names every page by a string key and holds the shared map from key to view type that navigation
 * resolves against. The map starts empty, and a key must be in it before NavigateAsync can open
 * that page.
 */
using System;
using System.Collections.Generic;

namespace WinGuiV5.Services
{
    public class Pages
    {
        public const string Main = "Main";
        public const string Login = "Login";
        public const string Register = "Register";
        /// <summary>
        /// An alias with the same value as Register, so both name one entry.
        /// </summary>
        public const string Registration = Register;
        public const string Verification = "Verification";
        public const string AdminPolicyConflict = "AdminPolicyConflict";
        public const string TwoFactorAuth = "TwoFactorAuth";
        public const string MustSetupTwoFactor = "MustSetupTwoFactor";
        public const string Recents = "Recents";
        public const string Settings = "Settings";
        public const string Links = "Links";
        public const string Contacts = "Contacts";
        public const string Tresors = "Tresors";
        public const string FileRequestLinks = "FileRequestLinks";
        public const string SignRequests = "SignRequests";
        public const string Marketplace = "Marketplace";
        public const string Edx = "Edx";
        public const string Engage = "Engage";
        /// <summary>
        /// The property is get-only, but the dictionary it returns is mutable and shared, with no
        /// locking of its own.
        /// </summary>
        public static Dictionary<string, Type> PageKeys { get; } = new();
    }
}
