namespace Ralvira.Data
{
  //============================================
  public class BankAccount
  {
  }
}
