// Part of the QBFC13Lib stand-in. The program's interop copies in 002_QBFC13Lib/src/QBFC13Lib
// carry [TypeIdentifier], which makes the C# compiler treat them as types embedded from a real
// interop assembly and hide them from every assembly that references this one. Inside namespace
// QBFC13Lib this attribute of the same name is found first, so the copies compile unchanged into
// an ordinary assembly that the program and the tests can reference.
using System;

namespace QBFC13Lib {
    [AttributeUsage(AttributeTargets.Interface | AttributeTargets.Enum)]
    internal sealed class TypeIdentifierAttribute : Attribute {
        public TypeIdentifierAttribute() {
        }

        public TypeIdentifierAttribute(string scope, string identifier) {
        }
    }
}
