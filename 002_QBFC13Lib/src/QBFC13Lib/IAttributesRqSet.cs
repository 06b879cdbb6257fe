/*
 * Request-set attributes whose OnError property can be read and written, taking an ENRqOnError
 * value.
 */
using System.Runtime.InteropServices;

namespace QBFC13Lib {
    [ComImport]
    [Guid("929E580B-3D9F-4252-BE86-511799882B11")]
    [TypeIdentifier]
    public interface IAttributesRqSet {
        [DispId(2)]
        ENRqOnError OnError {
            get;
            [param: In]
            set;
        }
    }
}
