using System.Collections.Generic;
using System.Globalization;

namespace WTAlphacamInterface.Data
{
    /// <summary>One named value of the exchange file, kept as its text.</summary>
    public class DataField
    {
        public DataField(string name, string value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; }
        public string Value { get; }
    }

    /// <summary>
    /// Typed reads of a field set: each gives the default when the field is missing, empty or cannot be
    /// read as the type. Numbers are read in the invariant culture.
    /// </summary>
    public static class DataFieldExtensions
    {
        public static string GetStringValue(this Dictionary<string, DataField> fields, string name, string defaultValue) =>
            fields != null && fields.TryGetValue(name, out DataField field) && !string.IsNullOrEmpty(field.Value) ? field.Value : defaultValue;

        public static int GetInt32Value(this Dictionary<string, DataField> fields, string name, int defaultValue) =>
            int.TryParse(fields.GetStringValue(name, null), NumberStyles.Integer, CultureInfo.InvariantCulture, out int value) ? value : defaultValue;

        public static double GetDoubleValue(this Dictionary<string, DataField> fields, string name, double defaultValue) =>
            double.TryParse(fields.GetStringValue(name, null), NumberStyles.Float, CultureInfo.InvariantCulture, out double value) ? value : defaultValue;

        public static float GetSingleValue(this Dictionary<string, DataField> fields, string name, float defaultValue) =>
            float.TryParse(fields.GetStringValue(name, null), NumberStyles.Float, CultureInfo.InvariantCulture, out float value) ? value : defaultValue;

        /// <summary>true/false, or a number where anything but 0 is true.</summary>
        public static bool GetBooleanValue(this Dictionary<string, DataField> fields, string name, bool defaultValue)
        {
            string text = fields.GetStringValue(name, null);
            if (bool.TryParse(text, out bool value))
            {
                return value;
            }
            return int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out int number) ? number != 0 : defaultValue;
        }
    }
}
