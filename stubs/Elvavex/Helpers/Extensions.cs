// Stand-in for the Elvavex platform (Elvavex.Helpers): conversions and collection, session and
// request-item helpers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.SessionState;

namespace Elvavex.Helpers
{
    /// <summary>
    /// Conversions here turn failures into a default rather than an exception: ChangeType returns
    /// null for null, DBNull, blank or unparsable input or a failed conversion, and
    /// ChangeTypeWithoutError maps that null to the caller's default. The dictionary, session and
    /// request-item getters below read through ChangeTypeWithoutError, and the session and
    /// request-item helpers return the default when there is no session or current request.
    /// </summary>
    public static class ConvertExtensions
    {
        /// <summary>The value converted to T, or defaultValue when it cannot be converted.</summary>
        public static T ChangeTypeWithoutError<T>(this object value, T defaultValue = default(T))
        {
            var result = ChangeType(value, typeof(T));
            return result == null ? defaultValue : (T)result;
        }

        public static object ChangeType(object value, Type type)
        {
            if (value == null || value is DBNull) return null;
            if (type.IsInstanceOfType(value)) return value;
            var target = Nullable.GetUnderlyingType(type) ?? type;
            try
            {
                if (target == typeof(string))
                {
                    var list = value as IEnumerable;
                    return list != null ? string.Join(";", list.Cast<object>()) : Convert.ToString(value, CultureInfo.InvariantCulture);
                }
                var text = value as string;
                if (text != null)
                {
                    text = text.Trim();
                    if (text == "") return null;
                    if (target.IsEnum) return Enum.Parse(target, text, true);
                    if (target == typeof(bool)) return text == "1" || text.Equals("true", StringComparison.OrdinalIgnoreCase) || text.StartsWith("true,", StringComparison.OrdinalIgnoreCase);
                    if (target == typeof(DateTime)) return DateTime.Parse(text, CultureInfo.InvariantCulture);
                    if (target == typeof(Guid)) return Guid.Parse(text);
                    double d;
                    if (!double.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out d)
                        && !double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out d)) return null;
                    return target == typeof(decimal) ? (object)decimal.Parse(text, NumberStyles.Float, text.Contains(CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator) ? CultureInfo.CurrentCulture : CultureInfo.InvariantCulture)
                        : Convert.ChangeType(d, target, CultureInfo.InvariantCulture);
                }
                if (target.IsEnum) return Enum.ToObject(target, Convert.ToInt64(value));
                if (target == typeof(bool)) return Convert.ToInt64(value) != 0;
                return Convert.ChangeType(value, target, CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>Writes the number's decimal separator as separator (the culture's own by default).</summary>
        public static string ReplaceDecimalSeparator(this string value, string separator = null)
        {
            if (value == null) return null;
            separator = separator ?? CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            return value.Replace(",", separator).Replace(".", separator);
        }

        public static string FormatStr(this string format, params object[] args)
        {
            return string.Format(format, args);
        }

        /// <summary>Downloads the URL and returns the body.</summary>
        public static string RecieveUrl(this string url)
        {
            using (var client = new WebClient { Encoding = Encoding.UTF8 })
                return client.DownloadString(url);
        }
    }

    public static class CollectionHelpers
    {
        public static string Join(this IEnumerable<string> items, string separator)
        {
            return string.Join(separator, items ?? new string[0]);
        }

        public static IEnumerable<T> DistinctBy<T, TKey>(this IEnumerable<T> items, Func<T, TKey> keySelector)
        {
            var seen = new HashSet<TKey>();
            return items.Where(it => seen.Add(keySelector(it)));
        }

        public static T GetValue<T>(this IDictionary dictionary, object key, T defaultValue = default(T))
        {
            if (dictionary == null || key == null || !dictionary.Contains(key)) return defaultValue;
            return dictionary[key].ChangeTypeWithoutError(defaultValue);
        }

        public static void SetValue<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, TValue value)
        {
            dictionary[key] = value;
        }

        public static void SetValue(this IDictionary dictionary, object key, object value)
        {
            dictionary[key] = value;
        }
    }

    public static class SessionHelper
    {
        public static T GetValue<T>(this HttpSessionState session, string key)
        {
            return session == null ? default(T) : session[key].ChangeTypeWithoutError<T>();
        }

        /// <summary>Stores the value; null removes the key.</summary>
        public static void SetValue<T>(this HttpSessionState session, string key, T value)
        {
            if (session == null) return;
            if (value == null) session.Remove(key);
            else session[key] = value;
        }
    }

    /// <summary>Items of the current request.</summary>
    public static class Context
    {
        public static T GetItem<T>(string key)
        {
            return HttpContext.Current == null ? default(T) : HttpContext.Current.Items[key].ChangeTypeWithoutError<T>();
        }

        public static void SetItem(string key, object value)
        {
            if (HttpContext.Current != null) HttpContext.Current.Items[key] = value;
        }
    }

    /// <summary>Items of the current session.</summary>
    public static class Session
    {
        public static T GetItem<T>(string key)
        {
            return HttpContext.Current == null ? default(T) : HttpContext.Current.Session.GetValue<T>(key);
        }
    }
}

namespace Elvavex.Extensions
{
    public static class StringExtensions
    {
        /// <summary>The text without its HTML tags, entities decoded.</summary>
        public static string RemoveHtml(this string html)
        {
            if (html == null) return null;
            return HttpUtility.HtmlDecode(Regex.Replace(html, "<[^>]*>", " ")).Trim();
        }
    }
}
