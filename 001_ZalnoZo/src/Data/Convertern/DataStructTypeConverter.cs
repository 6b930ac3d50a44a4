using System;
using System.Globalization;
using System.Windows.Data;

namespace ZalnoZo.Data.Convertern
{
    /// <summary>
    /// Wandelt den Wert eines Datenfelds für die Anzeige in eine Ganzzahl und zurück in den Typ des Felds
    /// </summary>
    public class DataStructTypeIntTypeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return System.Convert.ToInt32(value, culture);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return System.Convert.ChangeType(value, targetType, culture);
        }
    }

    /// <summary>
    /// Wandelt einen Int16-Wert in den Typ des Zielfelds und zurück in Int16
    /// </summary>
    public class Int16ToDataStructTypeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return System.Convert.ChangeType(System.Convert.ToInt16(value, culture), targetType, culture);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return System.Convert.ToInt16(value, culture);
        }
    }
}
