/*
 * Picks a background brush from a Boolean binding value: true gives light green, and false or
 * anything that fails the Boolean cast gives white.
 */
using System;
using System.Windows.Data;
using System.Windows.Media;
namespace BridgeBaron.GUI
{
    public class BooleanToBackGroundConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                if ((Boolean)value)
                    return new SolidColorBrush(Colors.LightGreen);
                else
                    return new SolidColorBrush(Colors.White);
 
            }
            catch (Exception)
            {
                // Reached when value is null or not a Boolean, because the unboxing cast throws;
                // the row then shows the neutral white background.
                return new SolidColorBrush(Colors.White);
            }
        }

        /// <summary>
        /// Only one-way conversion is supported, so bindings using this converter must not write
        /// back.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
