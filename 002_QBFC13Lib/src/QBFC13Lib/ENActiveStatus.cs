/*
 * Choice of active records, inactive records or all records, numbered 0 to 2 by position.
 */
using System.Runtime.InteropServices;

namespace QBFC13Lib
{
	[TypeIdentifier("0cb030a6-7b72-42ce-b92a-849b4a4a2cfb", "QBFC13Lib.ENActiveStatus")]
	public enum ENActiveStatus
	{
		asActiveOnly,
		asInactiveOnly,
		asAll
	}
}
