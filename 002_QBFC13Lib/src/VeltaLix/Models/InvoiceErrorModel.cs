/*
 * Bindable record of a vendor name, an invoice number and an error message; its setters raise no
 * change notifications.
 */
using VeltaLix.ViewModels;
using QBFC13Lib;
using Ralvira.Data;

namespace VeltaLix.Models
{
    public class InvoiceErrorModel : ViewModelBase
    {
        public string VendorName { get; set; }
        public string InvoiceNumber { get; set; }
        public string ErrorMessage { get; set; }
    }
}
