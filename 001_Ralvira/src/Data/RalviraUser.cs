namespace Ralvira.Data
{
  //============================================
  public class RalviraUser
  {
  }
}
