// Stand-in for the Elvavex platform: string helpers the platform places in namespace System.
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace System
{
    public static class StringHelper
    {
        public static string FormatWith(this string format, params object[] args)
        {
            return string.Format(format, args);
        }

        /// <summary>The value, or the fallback when the value is null or empty.</summary>
        public static string NullOrEmpty(string value, string fallback)
        {
            return string.IsNullOrEmpty(value) ? fallback : value;
        }

        /// <summary>A CSS class / id / key form of a text, in its case: "Barva Červená" gives "Barva-Cervena", "Order.IC" gives "Order_IC".</summary>
        public static string FormatAsClassname(this string text)
        {
            if (text == null) return "";
            var decomposed = text.Normalize(NormalizationForm.FormD);
            var ascii = new string(decomposed.Where(c => CharUnicodeInfo.GetUnicodeCategory(c) != UnicodeCategory.NonSpacingMark).ToArray());
            return Regex.Replace(ascii.Replace('.', '_'), "[^A-Za-z0-9_]+", "-").Trim('-');
        }
    }
}
