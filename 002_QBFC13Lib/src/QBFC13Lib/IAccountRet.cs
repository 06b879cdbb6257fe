/*
 * One account record returned by the COM library, exposing its ID, name, parent reference and
 * account number as wrapper interfaces rather than raw strings. Each DispId fixes which dispatch
 * member is called, so changing one reads a different field.
 */
using System.Runtime.InteropServices;

namespace QBFC13Lib {
    [ComImport]
    [Guid("DF330466-953C-4813-BAEC-F65DDBBFEB5B")]
    [TypeIdentifier]
    public interface IAccountRet : IQBBase {
        [DispId(4)]
        IQBIDType ListID {
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        [DispId(8)]
        IQBStringType Name {
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        [DispId(11)]
        IQBBaseRef ParentRef {
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        [DispId(17)]
        IQBStringType AccountNumber {
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
    }
}
