namespace Ralvira.Data
{
  //============================================
  // A GL account of the company, or its share of an invoice's amount (GLAmount, Class).
  public class GLCode
  {
    public string FullGLCode { get; set; }
    public string ExternalID { get; set; }
    public string FriendlyName { get; set; }
    public decimal GLAmount { get; set; }
    public string Class { get; set; }
  }
}
