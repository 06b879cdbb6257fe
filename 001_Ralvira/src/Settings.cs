/*
 * Exposes three read-only, application-scoped string settings, each read through
 * ApplicationSettingsBase's indexer by the property's own name, which gives the
 * DefaultSettingValue when the app config sets none; callers reach them through the one shared
 * Default instance.
 */
using System.Configuration;

namespace Ralvira
{
  //============================================
  // The SDK's application settings: the OAuth resource paths, with their defaults.
  public sealed class Settings : ApplicationSettingsBase
  {
    /// <summary>
    /// Synchronized wraps the instance so its indexer is thread-safe, letting every thread share
    /// this single instance.
    /// </summary>
    private static readonly Settings _default = (Settings)Synchronized(new Settings());

    //======================================
    public static Settings Default { get { return _default; } }

    //======================================
    [ApplicationScopedSetting]
    [DefaultSettingValue("access_token")]
    public string AccessTokenUriResourcePath { get { return (string)this["AccessTokenUriResourcePath"]; } }

    //======================================
    [ApplicationScopedSetting]
    [DefaultSettingValue("authorize")]
    public string AuthorizeUriResourcePath { get { return (string)this["AuthorizeUriResourcePath"]; } }

    //======================================
    [ApplicationScopedSetting]
    [DefaultSettingValue("request_token")]
    public string RequestTokenUriResourcePath { get { return (string)this["RequestTokenUriResourcePath"]; } }
  }
}
