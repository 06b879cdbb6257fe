using System;

namespace Ralvira
{
  //============================================
  public class RalviraApiSettingsChangedEventArgs : EventArgs
  {
    //======================================
    public static RalviraApiSettingsChangedEventArgs Empty { get { return new RalviraApiSettingsChangedEventArgs(); } }

    //======================================
    public virtual string SettingName { get; set; }

    //======================================
    public virtual object SettingValue { get; set; }

    //======================================
    public RalviraApiSettings Settings { get; set; }

    //======================================
    public RalviraApiSettingsChangedEventArgs()
      : this(null, null, null)
    {
    }

    //======================================
    public RalviraApiSettingsChangedEventArgs(string settingName, object settingValue)
      : this(settingName, settingValue, null)
    {
    }

    //======================================
    public RalviraApiSettingsChangedEventArgs(
      string settingName,
      object settingValue,
      RalviraApiSettings settings
   )
    {
      SettingName = settingName;
      SettingValue = settingValue;
      Settings = settings;
    }
  }
}
