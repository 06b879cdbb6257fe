using System;
using System.Collections.Generic;

namespace Ralvira.Data
{
  //============================================
  // An approved payable invoice, with its item lines or its split over GL codes.
  public class Invoice
  {
    public int InvoiceID { get; set; }
    public string InvoiceNumber { get; set; }
    public InvoiceType InvoiceType { get; set; }
    public Vendor Vendor { get; set; }
    public string Description { get; set; }
    public string Term { get; set; }
    public decimal Amount { get; set; }
    public DateTime InvoiceDate { get; set; }
    public DateTime DueDate { get; set; }
    public List<LineItem> LineItems { get; set; }
    public List<GLCode> GLCodes { get; set; }
  }
}
