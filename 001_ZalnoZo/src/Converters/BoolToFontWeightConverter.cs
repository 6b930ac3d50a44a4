/*
 * WPF value converter that renders true as bold text and false as normal weight, usable in one-way
 * bindings only.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using static ZalnoZo.Data.Globals;
using ZalnoZo.Properties;
using ZalnoZo.ViewModel;
using ZalnoZo.Converters;

//---------------------------------------------------------------------------

namespace ZalnoZo.Converters
{
    public class BoolToFontWeightConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The cast throws for null or any value that is not a bool.
            if ((bool)value == true)
            {
                return FontWeights.Bold;
            }
            return FontWeights.Normal;
        }

        /// <summary>
        /// Binding back throws NotSupportedException, so a TwoWay binding fails once the target
        /// value changes.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}    

//---------------------------------------------------------------------------
