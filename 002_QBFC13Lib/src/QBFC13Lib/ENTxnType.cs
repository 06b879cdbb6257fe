/*
 * Transaction kinds known to the COM library, numbered from zero by position; inserting or
 * reordering a member shifts every later value, so it no longer lines up with the library's
 * numbers.
 */
using System.Runtime.InteropServices;

namespace QBFC13Lib
{
	[TypeIdentifier("0cb030a6-7b72-42ce-b92a-849b4a4a2cfb", "QBFC13Lib.ENTxnType")]
	public enum ENTxnType
	{
		ttARRefundCreditCard,
		ttBill,
		ttBillPaymentCheck,
		ttBillPaymentCreditCard,
		ttBuildAssembly,
		ttCharge,
		ttCheck,
		ttCreditCardCharge,
		ttCreditCardCredit,
		ttCreditMemo,
		ttDeposit,
		ttEstimate,
		ttInventoryAdjustment,
		ttInvoice,
		ttItemReceipt,
		ttJournalEntry,
		ttLiabilityAdjustment,
		ttPaycheck,
		ttPayrollLiabilityCheck,
		ttPurchaseOrder,
		ttReceivePayment,
		ttSalesOrder,
		ttSalesReceipt,
		ttSalesTaxPaymentCheck,
		ttTransfer,
		ttVendorCredit,
		ttYTDAdjustment
	}
}
