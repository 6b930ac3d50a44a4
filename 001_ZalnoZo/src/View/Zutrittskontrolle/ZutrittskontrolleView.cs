/*
 * WPF page type with only a parameterless constructor and no content.
 */
namespace ZalnoZo.View.Zutrittskontrolle
{
    public class ZutrittskontrolleView : System.Windows.Controls.Page
    {
        public ZutrittskontrolleView()
        {
        }
    }
}
