namespace net.Extensions
{
    public static class StringExtensions
    {
        /// <summary>
        /// Gives the text, or "" for null.
        /// </summary>
        public static string MakeStr(this string value)
        {
            return value ?? "";
        }

        /// <summary>
        /// Gives the text read as a whole number, or the default when it is not one.
        /// </summary>
        public static int MakeInt(this string value, int defaultValue)
        {
            int result;
            return int.TryParse(value, out result) ? result : defaultValue;
        }

        public static bool IsNullOrWhiteSpace(this string value)
        {
            return string.IsNullOrWhiteSpace(value);
        }
    }
}
