namespace Ralvira.Data
{
  //============================================
  // One company account that the signed-in user may work in, and the user's role there.
  public class RalviraLogin
  {
    public int AccountID { get; set; }
    public string CompanyName { get; set; }
    public ContactType ContactType { get; set; }
  }
}
