/*
 * Bundles a payment with its bank account, vendor and transaction identifiers for display, and
 * adds derived address text, a visibility string and a selection flag that notifies listeners.
 */
using System;
using VeltaLix.ViewModels;
using QBFC13Lib;
using Ralvira.Data;
using net.Extensions;

namespace VeltaLix.Models
{
    public class PaymentWithDetails : ViewModelBase
    {
        public Payment payment { get; set; }
        public BankAccount account { get; set; }
        public Vendor vendor { get; set; }
        public string txnID { get; set; }
        public string editseq { get; set; }

        /// <summary>
        /// Empty when the vendor or its address info is null; otherwise City "Austin", State "TX"
        /// and Zip "78701" give "Austin, TX 78701", and a null part becomes empty text.
        /// </summary>
        public string CityStateZip
        {
            get
            {
                if (vendor != null && vendor.AddressInfo != null)
                {
                    return vendor.AddressInfo.City + ", " + vendor.AddressInfo.State + " " + vendor.AddressInfo.Zip;
                }

                return "";
            }
        }

        /// <summary>
        /// Returns visibility text for a view: "Visible" when the vendor, its address info or
        /// Address1 is missing or blank, otherwise "Collapsed".
        /// </summary>
        public string missingAddressMsg
        {
            get
            {
                if (vendor == null || vendor.AddressInfo == null || vendor.AddressInfo.Address1.IsNullOrWhiteSpace())
                    return "Visible";

                return "Collapsed";
            }
        }

        private bool _isSelected = false;
        public event EventHandler SelectedChanged;
        /// <summary>
        /// Each set raises SelectedChanged first and then PropertyChanged, even when the value is
        /// unchanged.
        /// </summary>
        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                _isSelected = value;
                if (SelectedChanged != null)
                {
                    SelectedChanged(this, new EventArgs());
                }
                this.RaisePropertyChanged("IsSelected");
            }
        }
    }
}
