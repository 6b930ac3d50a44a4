using System.Xml;
using ZalnoZo.ViewModel.Zutrittskontrolle;
using ZalnoZo.DataAccess;
using ZalnoZo.Model.Import;

namespace ZalnoZo.Model.Projektdaten
{
    /// <summary>
    /// Klasse zum Speichern und Laden der Kundendendaten
    /// </summary>
    public class KundendatenModel : MainModelNotificationClass
    {
        #region Singleton 
        /// <summary>
        /// Every model instance shares this manager, so each property change below writes through
        /// the same project XML handling.
        /// </summary>
        private XMLProjectdataManager _projectmanager = XMLProjectdataManager.Instance;
        #endregion


        #region Member Variablen
        /// <summary>
        /// Kundennummer
        /// </summary>
        private string _kundenNr = "";
        /// <summary>
        /// Firmenname 1
        /// </summary>
        private string _firmaz1 = "";
        /// <summary>
        /// Firmenname 2
        /// </summary>
        private string _firmaz2 = "";
        /// <summary>
        /// Firmenabteilung
        /// </summary>
        private string _abteilung = "";
        /// <summary>
        /// Straße
        /// </summary>
        private string _straße = "";
        /// <summary>
        /// Postleitzahl Ort
        /// </summary>
        private string _plzO = "";
        /// <summary>
        /// Ort
        /// </summary>
        private string _ort = "";
        /// <summary>
        /// Postleitzahl Postfach
        /// </summary>
        private string _plzP = "";
        /// <summary>
        /// Postfach
        /// </summary>
        private string _postfach = "";
        /// <summary>
        /// Land
        /// </summary>
        private string _land = "";
        /// <summary>
        /// Kundenname bei Kundendatenbankanbindung (LEGACY)
        /// </summary>
        private string _kundename = "";
        /// <summary>
        /// Speichervariable zum Ausstellen des XML Speicherns
        /// </summary>
        private bool doNotSave = false;
        #endregion

        #region Konstruktoren

        /// <summary>
        /// Constructor
        /// </summary>
        public KundendatenModel()
        {
        }
        /// <summary>
        /// Constructor
        /// Lese aus Übergabeknoten den Kundendatensatz heraus
        /// </summary>
        /// <param name="Kunde">Kundenknoten</param>
        public KundendatenModel(XmlNode Kunde)
        {
            // Each attribute and child element must exist: a missing attribute throws
            // NullReferenceException on .Value, and a missing child element does the same on
            // .InnerText.
            _kundename = Kunde.Attributes["kundename"].Value;
            _kundenNr = Kunde.Attributes["kundennummer"].Value;
            _firmaz1 = Kunde["FirmaZ1"].InnerText;
            _firmaz2 = Kunde["FirmaZ2"].InnerText;
            _abteilung = Kunde["Abteilung"].InnerText;
            _straße = Kunde["Straße"].InnerText;
            _plzO = Kunde["PLZO"].InnerText;
            _ort = Kunde["Ort"].InnerText;
            _plzP = Kunde["PLZP"].InnerText;
            _postfach = Kunde["Postfach"].InnerText;
            _land = Kunde["Land"].InnerText;
        }
        /// <summary>
        /// Constructor
        /// Init KundendatenModel mit übergebenen Datenfeldern
        /// </summary>
        /// <param name="kundenNr">Kundennummer</param>
        /// <param name="kundenname">Kundenname (LEGACY)</param>
        /// <param name="firmaz1">Firmenname1</param>
        /// <param name="firmaz2">Firmenname2</param>
        /// <param name="abteilung">Firmenabteilung</param>
        /// <param name="straße">Straße</param>
        /// <param name="plzO">PLZ_O</param>
        /// <param name="ort">Ort</param>
        /// <param name="plzP">PLZ_P</param>
        /// <param name="postfach">Postfach</param>
        /// <param name="land">Land</param>
        public KundendatenModel(string kundenNr, string kundenname, string firmaz1, string firmaz2, string abteilung, string straße, string plzO, string ort, string plzP, string postfach, string land)
        {
            // Values are stored without saving, so building a model from fields never writes to
            // the XML file.
            _kundename = kundenname;
            _kundenNr = kundenNr;
            _firmaz1 = firmaz1;
            _firmaz2 = firmaz2;
            _abteilung = abteilung;
            _straße = straße;
            _plzO = plzO;
            _ort = ort;
            _plzP = plzP;
            _postfach = postfach;
            _land = land;
        }
        #endregion

        #region Properties Binding

        /// <summary>
        /// Kundennummer Property Binding
        /// </summary>
        public string KundenNr
        {
            get
            {
                return _kundenNr;
            }
            set
            {
                // Setting a value always saves the whole object right away unless an import is
                // running; binding one field per keystroke means one XML write per keystroke.
                _kundenNr = value;
                OnPropertyChanged("KundenNr");
                SaveObject();
            }
        }
        /// <summary>
        /// Firmenname 1 Property Binding
        /// </summary>
        public string Firmaz1
        {
            get
            {
                return _firmaz1;
            }
            set
            {
                _firmaz1 = value;
                OnPropertyChanged("Firmaz1");
                SaveObject();
            }
        }
        /// <summary>
        /// Firmenname 2 Property Binding 
        /// </summary>
        public string Firmaz2
        {
            get
            {
                return _firmaz2;
            }
            set
            {
                _firmaz2 = value;
                OnPropertyChanged("Firmaz2");
                SaveObject();
            }
        }
        /// <summary>
        /// Firmenabteilung Property Binding
        /// </summary>
        public string Abteilung
        {
            get
            {
                return _abteilung;
            }
            set
            {
                _abteilung = value;
                OnPropertyChanged("Abteilung");
                SaveObject();
            }
        }
        /// <summary>
        /// Straße Property Binding
        /// </summary>
        public string Straße
        {
            get
            {
                return _straße;
            }
            set
            {
                _straße = value;
                OnPropertyChanged("Straße");
                SaveObject();
            }
        }
        /// <summary>
        /// PLZ_O Property Binding
        /// </summary>
        public string PlzO
        {
            get
            {
                return _plzO;
            }
            set
            {
                _plzO = value;
                OnPropertyChanged("PlzO");
                SaveObject();
            }
        }
        /// <summary>
        /// Ort Property Binding
        /// </summary>
        public string Ort
        {
            get
            {
                return _ort;
            }
            set
            {
                _ort = value;
                OnPropertyChanged("Ort");
                SaveObject();
            }
        }
        /// <summary>
        /// PLZ_P Property Binding
        /// </summary>
        public string PlzP
        {
            get
            {
                return _plzP;
            }
            set
            {
                _plzP = value;
                OnPropertyChanged("PlzP");
                SaveObject();
            }
        }
        /// <summary>
        /// Postfach Property Binding
        /// </summary>
        public string Postfach
        {
            get
            {
                return _postfach;
            }
            set
            {
                _postfach = value;
                OnPropertyChanged("Postfach");
                SaveObject();
            }
        }
        /// <summary>
        /// Land Property Binding
        /// </summary>
        public string Land
        {
            get
            {
                return _land;
            }
            set
            {
                _land = value;
                OnPropertyChanged("Land");
                SaveObject();
            }
        }
        /// <summary>
        /// Kundenname(LEGACY) Proeprty Binding
        /// </summary>
        public string Kundename
        {
            get
            {
                return _kundename;
            }
            set
            {
                _kundename = value;
                OnPropertyChanged("Kundename");
                SaveObject();
            }
        }

        #endregion

        #region Private Methoden
        /// <summary>
        /// Speichert die aktuelle Instanz des Objekts in der XML Datei
        /// </summary>
        public void SaveObject()
        {
            // Import sets doNotSave so the eleven property setters do not each write the file;
            // change notifications still fire for every field.
            if (doNotSave==false)
            {
                _projectmanager.saveObjectinXML(this);
            }
                
        }
        #endregion

        #region Import

        internal void Import(CustomerModel customer)
        {
            // Saving is suspended here so the import writes once at the end instead of after every
            // field.
            doNotSave = true;
            KundenNr = customer.KundenNr;
            Firmaz1 = customer.Firma1;
            Firmaz2 = customer.Firma2;
            Abteilung = customer.Section;
            Straße = customer.Street;
            PlzO = customer.ZipCodeCity;
            Ort = customer.City;
            PlzP = customer.ZipCodePOB;
            Postfach = customer.Pobox;
            Land = customer.Country;
            // The legacy customer name is always cleared on import, because the imported customer
            // carries no such field.
            Kundename = "";
            // The flag must be reset before the final save, otherwise SaveObject would skip the
            // write and later edits would not be saved either. An exception in a setter above
            // leaves the flag set.
            doNotSave = false;
            SaveObject();
        }

        #endregion
    }
}
