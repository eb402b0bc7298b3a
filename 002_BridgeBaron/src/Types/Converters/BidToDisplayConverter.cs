/*
 * One-way WPF value converter: Convert returns a string for display and does not throw, checking
 * the value for null and then for blank text; ConvertBack throws NotSupportedException, so a
 * two-way binding cannot write back through it.
 */
using System;
using System.Windows.Data;
using System.Globalization;

namespace BridgeBaron.Types.Converters
{
    public class BidToDisplayConverter : IValueConverter
    {

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null) return "";
            var temp = value as string;
            if (temp != null)
                if (String.IsNullOrWhiteSpace(temp))
                    return "";
            return "";
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
