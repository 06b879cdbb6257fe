/*
 * Kinds held in Invoice.InvoiceType; Standard is 0, the value of an unset one.
 */
namespace Ralvira.Data
{
  //============================================
  public enum InvoiceType
  {
    Standard,
    Credit,
    CreditWithRetainage
  }
}
