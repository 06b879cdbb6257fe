/*
 * Query for bill payment checks: ORTxnQuery holds the transaction filter choices, and
 * IncludeRetElementList collects the strings added through IBSTRList.Add.
 */
using System.Runtime.InteropServices;

namespace QBFC13Lib {
    [ComImport]
    [Guid("DF330260-953C-4813-BAEC-F65DDBBFEB5B")]
    [TypeIdentifier]
    public interface IBillPaymentCheckQuery : IQBBase {
        [DispId(7)]
        IORTxnQuery ORTxnQuery {
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        [DispId(9)]
        IBSTRList IncludeRetElementList {
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
    }
}
