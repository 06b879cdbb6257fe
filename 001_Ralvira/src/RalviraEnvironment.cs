namespace Ralvira
{
  //============================================
  // Which Ralvira service the settings point at; Custom reads its URL from the app settings.
  public enum RalviraEnvironment
  {
    Staging,
    Live,
    Development,
    Rehearsal,
    Custom
  }
}
