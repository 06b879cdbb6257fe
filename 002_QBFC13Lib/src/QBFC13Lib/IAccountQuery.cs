/*
 * COM account query whose only exposed member returns the OR-choice object for list filtering; it
 * is getter-only, so setup goes through that object.
 */
using System.Runtime.InteropServices;

namespace QBFC13Lib {
    [ComImport]
    [Guid("DF330112-953C-4813-BAEC-F65DDBBFEB5B")]
    [TypeIdentifier]
    public interface IAccountQuery : IQBBase {
        [DispId(5)]
        IORAccountListQuery ORAccountListQuery {
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
    }
}
