namespace Ralvira.Data
{
  //============================================
  // A user's role in a company account.
  public enum ContactType
  {
    Administrator,
    Approver,
    Bookkeeper,
    Accountant,
    Vendor
  }
}
