using ZalnoZo.ViewModel;
using System.Windows;



namespace ZalnoZo.Helpers.Datatypes
{
   /// <summary>
   /// Pairs a search criterion with its display text for use in lists and combo boxes. Both values
   /// come from the constructor or the setters.
   /// </summary>
   public class CustomSearchType
    {
       string _übersetztungsText = "";

       /// <summary>
       /// Überstzung für diese Instanz
       /// </summary>
       public string ÜbersetztungsText
       {
           get { return _übersetztungsText; }
           set { _übersetztungsText = value; }
       }

       /// <summary>
       /// Defaults to Alle, but the only constructor always overwrites it.
       /// </summary>
       Data.Globals.OverallSearchKritENUM _searchKritKey = Data.Globals.OverallSearchKritENUM.Alle;

       /// <summary>
       /// Gibt den SearchKritKey zurück, den die Instanz entspricht
       /// </summary>
       public Data.Globals.OverallSearchKritENUM SearchKritKey
       {
           get { return _searchKritKey; }
           set { _searchKritKey = value; }
       }

       /// <summary>
       /// "für Verwendung in Versch. Controls"
       /// </summary>
       public CustomSearchType Self
       {
           // Lets a binding use the whole object as the selected value.
           get { return this; }
       }

       /// <summary>
       /// Selbsterstellter Konstruktor
       /// </summary>
       /// <param name="enumm"></param>
       /// <param name="übersetztung"></param>
       public CustomSearchType(Data.Globals.OverallSearchKritENUM enumm, string übersetztung)
       {
           _searchKritKey = enumm;
           _übersetztungsText = übersetztung;
       }


    }
}
