namespace Ralvira.Data
{
  //============================================
  // One item line of an invoice.
  public class LineItem
  {
    public string Description { get; set; }
    public decimal? Quantity { get; set; }
    public decimal? UnitPrice { get; set; }
  }
}
