/*
 * Defines the string keys that name each navigable page, plus one shared dictionary that maps
 * those keys to page types. Each key getter returns the text of its own property name. Keys
 * therefore compare by value in dictionary lookups and in equality checks.
 */
using System;
using System.Collections.Generic;

namespace WinGuiV5.Services
{
  public class Pages
  {
    #region PageKeys
    // this should be camel case since its used as a UI identifier like in the SelectedTab property
    public static string Main { get { return "Main"; } }
    public static string Login { get { return "Login"; } }
    public static string Register { get { return "Register"; } }
    public static string Verification { get { return "Verification"; } }
    public static string AdminPolicyConflict { get { return "AdminPolicyConflict"; } }
    public static string TwoFactorAuth { get { return "TwoFactorAuth"; } }
    public static string MustSetupTwoFactor { get { return "MustSetupTwoFactor"; } }
    public static string Recents { get { return "Recents"; } }
    public static string Settings { get { return "Settings"; } }
    public static string Links { get { return "Links"; } }
    public static string Contacts { get { return "Contacts"; } }
    public static string Tresors { get { return "Tresors"; } }
    public static string FileRequestLinks { get { return "FileRequestLinks"; } }
    public static string Integrations { get { return "Integrations"; } }
    #endregion 
    /// <summary>
    /// Starts empty and is never reassigned, so every caller shares this one instance. Whatever
    /// fills it decides which keys resolve, and reading a key that was never added through the
    /// indexer throws KeyNotFoundException.
    /// </summary>
    public static Dictionary<string, Type> PageKeys { get; } = new Dictionary<string, Type>();
  }
}
