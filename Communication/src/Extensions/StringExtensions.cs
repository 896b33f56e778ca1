namespace Communication.Extensions
{
    /// <summary>
    /// Instance-call forms of string.IsNullOrEmpty, usable in lambdas over path and name lists.
    /// </summary>
    public static class StringExtensions
    {
        public static bool IsNullOrEmpty(this string @this) => string.IsNullOrEmpty(@this);

        public static bool IsNotNullOrEmpty(this string @this) => !string.IsNullOrEmpty(@this);
    }
}
