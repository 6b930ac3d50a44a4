using System.Xml;
using ZalnoZo.ViewModel.Zutrittskontrolle;
using ZalnoZo.DataAccess;
using ZalnoZo.Model.Import;

namespace ZalnoZo.Model.Projektdaten
{
    /// <summary>
    /// Klasse für die Anbindung und Bindung der Projektdaten an die Oberflache(View),
    /// hält auch die Instanz des Anspreschpartners und Kundendaten.
    /// </summary>
    public class ProjektdatenModel : MainModelNotificationClass
    {
        #region Singleton 

        /// <summary>
        /// XML Projektdaten MgrSingleton
        /// </summary>
        private XMLProjectdataManager _projectmanager = XMLProjectdataManager.Instance;

        #endregion


        #region Member Variablen
        /// <summary>
        /// Projektnummer
        /// </summary>
        private string _projektnummer = "";
        /// <summary>
        /// Projektname
        /// </summary>
        private string _projektName = "";
        /// <summary>
        /// Gebietsbezeichnung(Kurzname) 
        /// </summary>
        private string _gebiet = "";
        /// <summary>
        /// Sachbearbeiter
        /// </summary>
        private string _sachbearbeiter;
        /// <summary>
        /// Straße
        /// </summary>
        private string _straße = "";
        /// <summary>
        /// PLZ
        /// </summary>
        private string _plz = "";
        /// <summary>
        /// Ort
        /// </summary>
        private string _ort = "";
        /// <summary>
        /// Telefonnummer
        /// </summary>
        private string _telefon = "";
        /// <summary>
        /// Instanz des Ansprechpartners
        /// </summary>
        private AnsprechpartnerModel _nasprechparter = new AnsprechpartnerModel();
        /// <summary>
        /// Instanz der Kundendaten
        /// </summary>
        private KundendatenModel _kundendaten = new KundendatenModel();
        /// <summary>
        /// Speichervariable zum Ausstellen des XML Speicherns
        /// </summary>
        private bool doNotSave = false;

        #endregion

        #region Konstruktoren

        /// <summary>
        /// Constructor
        /// </summary>
        public ProjektdatenModel()
        {
        }
        /// <summary>
        /// Constructor
        /// Lese aus Übergabeknoten die Projektdaten heraus & erzeuge Instanzen des Ansprechpartner und Kundendaten
        /// </summary>
        /// <param name="ProjektdatenNode">Projektdatenknoten</param>
        /// <param name="AnsprechpartnerNode">Ansprechpartnerknoten</param>
        /// <param name="KundendatenNode">Kundendatenknoten</param>

        public ProjektdatenModel(XmlNode ProjektdatenNode, XmlNode AnsprechpartnerNode, XmlNode KundendatenNode)
        {

            // The project number comes from the "id" attribute while the other fields come from
            // child elements; any missing one throws during construction.
            _projektnummer = ProjektdatenNode.Attributes["id"].Value;
            _projektName = ProjektdatenNode["Name"].InnerText;
            _gebiet = ProjektdatenNode["Gebiet"].InnerText;
            _sachbearbeiter = ProjektdatenNode["Sachbearbeiter"].InnerText;
            _straße = ProjektdatenNode["Straße"].InnerText;
            _plz = ProjektdatenNode["PLZ"].InnerText;
            _ort = ProjektdatenNode["Ort"].InnerText;
            _telefon = ProjektdatenNode["Telefon"].InnerText;


            // Contact person and customer data are rebuilt from their own nodes, so all three
            // nodes must be non-null and complete.
            _nasprechparter = new AnsprechpartnerModel(AnsprechpartnerNode);
            _kundendaten = new KundendatenModel(KundendatenNode);

        }

        /// <summary>
        /// Constructor
        /// Init ProjektdatenModel mit übergebenen Datenfeldern
        /// </summary>
        /// <param name="kundendat">Kundendaten</param>
        /// <param name="ansprechpartner">Ansprechpartner</param>
        /// <param name="projektnr">Projektnummer</param>
        /// <param name="projektname">Projektname</param>
        /// <param name="gebiet">Gebiet (Kurzname)</param>
        /// <param name="sachbearbeiter">Sachbearbeiter</param>
        /// <param name="straße">Straße</param>
        /// <param name="plz">PLZ</param>
        /// <param name="ort">Ort</param>
        /// <param name="telefon">Telefon</param>
        public ProjektdatenModel(KundendatenModel kundendat, AnsprechpartnerModel ansprechpartner, string projektnr, string projektname, string gebiet, string sachbearbeiter, string straße, string plz, string ort, string telefon)
        {
            // The passed instances are kept by reference, not copied, so changes made through them
            // show up in this model.
            _kundendaten = kundendat;
            _nasprechparter = ansprechpartner;
            _projektnummer = projektnr;
            _projektName = projektname;
            _gebiet = gebiet;
            _sachbearbeiter = sachbearbeiter;
            _straße = straße;
            _plz = plz;
            _ort = ort;
            _telefon = telefon;
        }

        #endregion


        #region Properties Binding

        /// <summary>
        /// Projektnummer Property Binding
        /// </summary>
        public string Projektnummer
        {
            get
            {
                return _projektnummer;
            }
            // Every setter saves the whole project data object at once unless an import has set
            // doNotSave.
            set
            {
                _projektnummer = value;
                OnPropertyChanged("Projektnummer");
                SaveObject();
            }
        }
        /// <summary>
        /// Projektname Property Binding
        /// </summary>
        public string ProjektName
        {
            get
            {
                return _projektName;
            }
            set
            {
                _projektName = value;
                OnPropertyChanged("ProjektName");
                SaveObject();
            }
        }
        /// <summary>
        /// Gebiet(Kurzname) Property Binding
        /// </summary>
        public string Gebiet
        {
            get
            {
                return _gebiet;
            }
            set
            {
                _gebiet = value;
                OnPropertyChanged("Gebiet");
                SaveObject();
            }
        }
        /// <summary>
        /// Sachbearbeiter Property Binding
        /// </summary>
        public string Sachbearbeiter
        {
            get
            {
                return _sachbearbeiter;
            }
            set
            {
                _sachbearbeiter = value;
                OnPropertyChanged("Sachbearbeiter");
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
        /// PLZ Property Binding
        /// </summary>
        public string Plz
        {
            get
            {
                return _plz;
            }
            set
            {
                _plz = value;
                OnPropertyChanged("Plz");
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
        /// Telefon Property Binding
        /// </summary>
        public string Telefon
        {
            get
            {
                return _telefon;
            }
            set
            {
                _telefon = value;
                OnPropertyChanged("Telefon");
                SaveObject();
            }
        }
        /// <summary>
        /// Ansprechpartner Instanz Property Binding
        /// </summary>
        public AnsprechpartnerModel Ansprechpartner
        {
            get
            {
                return _nasprechparter;
            }
            // Replacing the contact person or customer instance saves this object as well, so the
            // new reference is written together with the project data.
            set
            {
                _nasprechparter = value;
                OnPropertyChanged("Ansprechpartner");
                SaveObject();
            }
        }

        /// <summary>
        /// Kundendaten Instanz Property Binding
        /// </summary>
        public KundendatenModel Kundendaten
        {
            get
            {
                return _kundendaten;
            }
            set
            {
                _kundendaten = value;
                OnPropertyChanged("Kundendaten");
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
            // Import sets doNotSave to collect the eight field updates into a single write.
            if (doNotSave == false)
            {
                _projectmanager.saveObjectinXML(this);
            }
        }
        #endregion

        #region Import

        internal void ImportData(ProjectModel project)
        {
            // Saving is suspended so that each assignment below only raises its change
            // notification.
            doNotSave = true;
            Gebiet = project.Area;
            Ort = project.City;
            Plz = project.ZipCode;
            ProjektName = project.Name;
            Projektnummer = project.Id;
            Sachbearbeiter = project.Specialist;
            Straße = project.Street;
            Telefon = project.Phone;
            // The flag is reset before the final save, or the single save would be skipped. If a
            // setter throws, it stays set and later edits are not saved.
            doNotSave = false;
            SaveObject();
        }

        #endregion
    }
}
