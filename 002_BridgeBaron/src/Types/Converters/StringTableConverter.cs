using System;
using System.Windows.Data;

namespace BridgeBaron.Types.Converters
{
    /// <summary>
    /// Shows the string table's text for a key such as "North", so that items written in XAML
    /// read the program's own strings.
    /// </summary>
    public class StringTableConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return BBStrings.GetString((string)value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
