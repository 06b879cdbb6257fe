/*
 * COM view of an account list filter with an active-status choice and a list of account types.
 * Both properties only have getters, so any change has to go through the returned objects.
 */
using System.Runtime.InteropServices;

namespace QBFC13Lib {
    [ComImport]
    [Guid("DF330107-953C-4813-BAEC-F65DDBBFEB5B")]
    [TypeIdentifier]
    public interface IAccountListFilter : IQBBase {
        [DispId(5)]
        IQBENActiveStatusType ActiveStatus {
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        [DispId(9)]
        IENAccountTypeList AccountTypeList {
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
    }
}
