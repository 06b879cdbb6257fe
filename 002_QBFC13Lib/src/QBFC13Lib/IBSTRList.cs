/*
 * String list for the COM library; Add marshals each .NET string as a BSTR.
 */
using System.Runtime.InteropServices;

namespace QBFC13Lib {
    [ComImport]
    [Guid("727A1BF8-1571-4D56-AA0C-CC42BCE87632")]
    [TypeIdentifier]
    public interface IBSTRList : IQBBase {
        [DispId(4)]
        void Add([MarshalAs(UnmanagedType.BStr)] string addValue);
    }
}
