/*
 * Lists the account categories used with the COM library as an embedded interop enum; values count
 * up from zero in declaration order, so reordering changes their meaning.
 */
using System.Runtime.InteropServices;

namespace QBFC13Lib
{
	[TypeIdentifier("0cb030a6-7b72-42ce-b92a-849b4a4a2cfb", "QBFC13Lib.ENAccountType")]
	public enum ENAccountType
	{
		atAccountsPayable,
		atAccountsReceivable,
		atBank,
		atCostOfGoodsSold,
		atCreditCard,
		atEquity,
		atExpense,
		atFixedAsset,
		atIncome,
		atLongTermLiability,
		atNonPosting,
		atOtherAsset,
		atOtherCurrentAsset,
		atOtherCurrentLiability,
		atOtherExpense,
		atOtherIncome
	}
}
