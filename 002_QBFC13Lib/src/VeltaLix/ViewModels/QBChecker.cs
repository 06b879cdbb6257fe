/*
 * Adds an extension method that reads a QBFC string field and returns null in two cases: when the
 * field object is null, and when its value is an empty string.
 */
using QBFC13Lib;

namespace VeltaLix.ViewModels
{
    public static class QBChecker
    {
        public static string CheckNullAndReturnString(this IQBStringType s)
        {
            if (s == null)
            {
                return null;
            }
            else
            {
                if (s.GetValue() != string.Empty)
                {
                    return s.GetValue();
                }
                else
                {
                    return null;
                }
            }
        }
    }
}
