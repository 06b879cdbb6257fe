namespace Ralvira.Data
{
  //============================================
  public class Payment
  {
  }
}
