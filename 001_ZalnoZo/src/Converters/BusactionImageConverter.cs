using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media.Imaging;
using ZalnoZo.Data;

namespace ZalnoZo.Converters
{
    /// <summary>
    /// Bild der Statusleiste zu einer Busaktion (XMLProjectdataManager.*Image_R/_W): HOOK zeigt den
    /// grünen Haken, CROSS das rote Kreuz, NONE das transparente Bild.
    /// </summary>
    public class BusactionImageConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string pfad = Globals.PATHOFTRANSPARENTIMAGE;
            switch ((Globals.BusactionImageAnzeige)value)
            {
                case Globals.BusactionImageAnzeige.CROSS:
                    pfad = Globals.PATHOFCROSSIMAGE;
                    break;
                case Globals.BusactionImageAnzeige.HOOK:
                    pfad = Globals.PATHOFHOOKIMAGE;
                    break;
            }
            return new BitmapImage(new Uri(pfad));
        }

        /// <summary>
        /// One-way only.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
