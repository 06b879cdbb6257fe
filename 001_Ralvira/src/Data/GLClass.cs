namespace Ralvira.Data
{
  //============================================
  // A class that GL amounts can be tracked by.
  public class GLClass
  {
    public string Name { get; set; }
  }
}
