namespace Ralvira.Data
{
  //============================================
  // Payment terms; the type IDs say whether the days count from the invoice date or are days of
  // the month.
  public class InvoiceTerm
  {
    public string Description { get; set; }
    public int DueDateDays { get; set; }
    public int DiscountDateDays { get; set; }
    public decimal DiscountPercentage { get; set; }
    public byte DiscountTypeID { get; set; }
    public byte DueTypeID { get; set; }
  }
}
