/*
 * Indexed COM collection of applied-to transaction records, read one at a time through GetAt with
 * Count giving its size.
 */
using System.Runtime.InteropServices;

namespace QBFC13Lib {
    [ComImport]
    [Guid("DF331092-953C-4813-BAEC-F65DDBBFEB5B")]
    [TypeIdentifier]
    public interface IAppliedToTxnRetList : IQBBase {
        [DispId(4)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAppliedToTxnRet GetAt(int index);

        [DispId(5)]
        int Count {
            get;
        }
    }
}
