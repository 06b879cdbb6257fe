/*
 * Wraps an Invoice so a view can select it. IsSelected fires SelectedChanged and then a property
 * change notice, and InvoiceNumber reads and writes straight through to the wrapped invoice.
 */
using System;
using VeltaLix.ViewModels;
using QBFC13Lib;
using Ralvira.Data;

namespace VeltaLix.Models
{
    public class InvoiceModel : ViewModelBase
    {
        private bool _isSelected = false;
        public event EventHandler SelectedChanged;
        /// <summary>
        /// Every set fires both notifications, even when the value is unchanged, and
        /// SelectedChanged runs before PropertyChanged.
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

        public Invoice Invoice { get; protected set; }

        /// <summary>
        /// Raises no change notification, and throws if the model was built with a null invoice.
        /// </summary>
        public string InvoiceNumber
        {
            get { return Invoice.InvoiceNumber; }
            set
            {
                Invoice.InvoiceNumber = value;
            }
        }

        public InvoiceModel(Invoice invoice)
        {
            Invoice = invoice;
        }
    }
}
