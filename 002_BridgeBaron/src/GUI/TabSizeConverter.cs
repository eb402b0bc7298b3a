/*
 * Used in a multi-binding, this converter splits a TabControl's actual width evenly among its tabs
 * to give a header width. Converting back is not supported.
 */
using System;
using System.Windows.Data;
using System.Windows.Controls;

namespace BridgeBaron.GUI
{
    public class TabSizeConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            TabControl tabControl = values[0] as TabControl;

            double witdh = tabControl.ActualWidth / tabControl.Items.Count;

            // For example, 600 wide with 4 tabs gives 150, returned as 149. Widths of 1 or less
            // return 0, so the result is never negative.
            return witdh <= 1 ? 0 : witdh - 1;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
