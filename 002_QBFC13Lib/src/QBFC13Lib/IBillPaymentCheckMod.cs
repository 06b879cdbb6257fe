/*
 * Modification request for a bill payment check: TxnID identifies the transaction, EditSequence
 * carries its edit sequence, and ORCheckPrint exposes the print choice, all as getter-only wrapper
 * objects.
 */
using System.Runtime.InteropServices;

namespace QBFC13Lib {
    [ComImport]
    [Guid("DF330717-953C-4813-BAEC-F65DDBBFEB5B")]
    [TypeIdentifier]
    public interface IBillPaymentCheckMod : IQBBase {
        [DispId(4)]
        IQBIDType TxnID {
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        [DispId(5)]
        IQBStringType EditSequence {
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        [DispId(10)]
        IORCheckPrint ORCheckPrint {
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
    }
}
