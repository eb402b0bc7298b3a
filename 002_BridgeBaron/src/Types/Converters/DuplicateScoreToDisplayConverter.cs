/*
 * One-way WPF converter that shows one field of a score: the bound value must be a
 * Dictionary<string, string> and the ConverterParameter a string key, and a key that is not
 * present shows as empty text.
 */
using System;
using System.Collections.Generic;
using System.Windows.Data;
using System.Globalization;

namespace BridgeBaron.Types.Converters
{
    public class DuplicateScoreToDisplayConverter : IValueConverter
    {

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The casts throw InvalidCastException for other value or parameter types; a null
            // value passes the cast and then throws NullReferenceException at ContainsKey.
            var dict = (Dictionary<string, string>) value;
            if (dict.ContainsKey((string) parameter))
                return dict[(string) parameter];
            return "";
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
