/*
 * Treats null, empty and whitespace-only strings alike, by trimming before the emptiness check.
 */
namespace BraneDex.Lib
{
    public static class StringExtensions
    {
        public static bool IsNullOrWhiteSpace(this string value)
        {
            if (value == null) return true;
            return string.IsNullOrEmpty(value.Trim());
        }
    }
}
