/*
 * Proxy configuration serialized to and from JSON under the property names in the attributes. The
 * full constructor derives the authentication flags from its arguments, adjusting them first for
 * one fixed host on port 8080 and then for Kerberos.
 */
using Newtonsoft.Json;

namespace WinGuiV5.Utilities.Timed
{
  public class ProxySettingsData
  {
    [JsonProperty("ProxyEnabled")]
    public bool ProxyEnabled;

    [JsonProperty("ProxyHost")]
    public string ProxyHost;

    [JsonProperty("ProxySetting")]
    public ProxySettingTypes ProxySetting;

    [JsonProperty("ProxyType")]
    public ProxyType ProxyType;

    [JsonProperty("ProxyUseNetworkCredentials")]
    public bool ProxyUseNetworkCredentials;

    [JsonProperty("ProxyAuthRequired")]
    public bool ProxyAuthRequired;
    [JsonProperty("ProxyPort")]
    public int ProxyPort;

    public bool IsCustomPasswordProtected
    {
      get
      {
        // Auth required without network credentials means a separately entered user name and
        // password.
        return ProxyAuthRequired && !ProxyUseNetworkCredentials;
      }
    }

    [JsonProperty("IsKerberos")]
    public bool IsKerberos { get; private set; }

    public ProxySettingsData()
    {
      ProxyEnabled = false;
      ProxyHost = "";
      ProxySetting = ProxySettingTypes.None;
      ProxyType = ProxyType.None;
      ProxyUseNetworkCredentials = false;
      ProxyAuthRequired = false;
      ProxyPort = 0;
    }

    public ProxySettingsData(string host, ushort port, ProxyType proxyType, ProxySettingTypes initialMode, bool useNetworkCredentials = false, 
                             bool isCustomPasswordProtected = false, bool isKerberos = false)
    {
      ProxyHost = host;
      ProxyPort = port;
      ProxyType = proxyType;

      ProxySetting = initialMode;
      // Either credential option marks authentication as required.
      ProxyAuthRequired = useNetworkCredentials || isCustomPasswordProtected;
      ProxyUseNetworkCredentials = useNetworkCredentials;
      ProxyEnabled = true;
      OverrideAuthSettingsIfNeeded();

      // Runs after the host override, so Kerberos always ends with authentication required and
      // without network credentials, which also makes IsCustomPasswordProtected true.
      if (isKerberos)
      {
        ProxyAuthRequired = true;
        ProxyUseNetworkCredentials = false;
        IsKerberos = true;
      }
    }

    public override string ToString()
    {
      return $"Type: {ProxyType}; Host: {ProxyHost}; Port: {ProxyPort}; IsAuthRequired: {ProxyAuthRequired}; " +
             $"UseNetworkCredentials: {ProxyUseNetworkCredentials}; IsKerberos: {IsKerberos}";
    }

    private void OverrideAuthSettingsIfNeeded()
    {
      // For that host on port 8080, any requested authentication is dropped.
      if (ProxyHost.Equals("proxy.customer.example",System.StringComparison.OrdinalIgnoreCase) && ProxyPort == 8080)
      {
        ProxyAuthRequired = false;
        ProxyUseNetworkCredentials = false;
      }
    }
  }
}
