// Stand-in for the Elvavex platform: text templates filled from an object's properties.
using System.Text.RegularExpressions;

namespace Elvavex
{
    /// <summary>An object that fills "{Property}" placeholders of a template with its values.</summary>
    public interface IStringFormater
    {
        string Format(string template);
    }
}

namespace Elvavex.Helpers
{
    public static class ReflectionHelper
    {
        /// <summary>Replaces each "{Name}" or "{Name.Sub}" with that property's value; unknown names stay.</summary>
        public static string FormatProperties<T>(T obj, string template)
        {
            return Regex.Replace(template ?? "", @"\{([A-Za-z_][\w.]*)\}", m =>
            {
                object value = obj;
                foreach (var name in m.Groups[1].Value.Split('.'))
                {
                    var property = value == null ? null : value.GetType().GetProperty(name);
                    if (property == null) return m.Value;
                    value = property.GetValue(value);
                }
                return System.Convert.ToString(value);
            });
        }
    }
}
