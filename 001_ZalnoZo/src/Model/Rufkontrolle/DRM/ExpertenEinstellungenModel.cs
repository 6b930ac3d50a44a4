/*
 * Stores ten expert parameters of the DRM as strings and writes the whole object to the project
 * XML through the shared XMLProjectdataManager. Values come from the attributes of a settings node
 * when loading and from the property setters during editing, where each single change raises
 * PropertyChanged and saves at once. They can also come from ImportData, which takes ten bytes,
 * stores their decimal text directly in the fields and saves only once at the end.
 */
using ZalnoZo.ViewModel.Zutrittskontrolle;
using System.Xml;
using ZalnoZo.DataAccess;
using ZalnoZo.Helpers;
using static ZalnoZo.Data.Globals;

namespace ZalnoZo.Model.Rufkontrolle.DRM
{
    /// <summary>
    /// Modelklasse Speichern aller Expertenparameter
    /// </summary>
    public class ExpertenEinstellungenModel : MainModelNotificationClass
    {
        /// <summary>
        /// Shared manager; every setter and ImportData pass this whole object to saveObjectinXML.
        /// </summary>
        private XMLProjectdataManager _projectmanager = XMLProjectdataManager.Instance;

        #region MemberVariablen

        /// <summary>
        /// Alph_Rep_Verz 
        /// </summary>
        private string _Alph_Rep_Verz = "";
        /// <summary>
        /// Repeat_Mode 
        /// </summary>
        private string _Repeat_Mode = "";
        /// <summary>
        /// BI_Viele_Einträge 
        /// </summary>
        private string _BI_Viele_Einträge = "";
        /// <summary>
        /// BI_Beschl_Zeich 
        /// </summary>
        private string _BI_Beschl_Zeich = "";
        /// <summary>
        /// BI_Alphabet 
        /// </summary>
        private string _BI_Alphabet = "";
        /// <summary>
        /// BI_Langsam 
        /// </summary>
        private string _BI_Langsam = "";
        /// <summary>
        /// BI_Schnell 
        /// </summary>
        private string _BI_Schnell = "";
        /// <summary>
        /// BI_LangsamZeich 
        /// </summary>
        private string _BILangsamZeich = "";
        /// <summary>
        /// BI_Schnell_Zeich 
        /// </summary>
        private string _BI_Schnell_Zeich = "";
        /// <summary>
        /// BI_WenigEint 
        /// </summary>
        private string _BI_WenigEint = "";

        #endregion

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public ExpertenEinstellungenModel()
        {
            
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="einstellungsNode">Expert_Einstellungs_Node</param>
        public ExpertenEinstellungenModel(XmlNode einstellungsNode)
        {
            // All ten attributes are required, since a missing one returns null and reading Value
            // makes the constructor throw. Values are taken as raw text with no check that they
            // are numbers.
            _Alph_Rep_Verz = einstellungsNode.Attributes["Alph_Rep_Verz"].Value;
            _Repeat_Mode = einstellungsNode.Attributes["Repeat_Mode"].Value;
            // The XML attribute is spelled BI_Viele_Eintraege while the field and property use
            // BI_Viele_Einträge, so a change to either spelling must keep this mapping.
            _BI_Viele_Einträge = einstellungsNode.Attributes["BI_Viele_Eintraege"].Value;
            _BI_Beschl_Zeich = einstellungsNode.Attributes["BI_Beschl_Zeich"].Value;
            _BI_Alphabet = einstellungsNode.Attributes["BI_Alphabet"].Value;
            _BI_Langsam = einstellungsNode.Attributes["BI_Langsam"].Value;
            _BI_Schnell = einstellungsNode.Attributes["BI_Schnell"].Value;
            // Attribute and property are named BILangsamZeich, without the underscore the other
            // BI_ names carry, so the node must use exactly this name.
            _BILangsamZeich = einstellungsNode.Attributes["BILangsamZeich"].Value;
            _BI_Schnell_Zeich = einstellungsNode.Attributes["BI_Schnell_Zeich"].Value;
            _BI_WenigEint = einstellungsNode.Attributes["BI_WenigEint"].Value;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Alph_Rep_Verz Property
        /// </summary>
        public string Alph_Rep_Verz
        {
            get
            {
                return _Alph_Rep_Verz;
            } 
            set
            {
                // Any string is stored as given, including empty text or text that is not a
                // number.
                _Alph_Rep_Verz = value;
                // The notification name must match the property name exactly for data binding to
                // refresh.
                OnPropertyChanged("Alph_Rep_Verz");
                // Each assignment triggers one save, so setting all ten properties one by one
                // saves ten times.
                _projectmanager.saveObjectinXML(this);
            }
        }
        /// <summary>
        /// Repeat_Mode Property
        /// </summary>
        public string Repeat_Mode
        {
            get
            {
                return _Repeat_Mode;
            }
            set
            {
                _Repeat_Mode = value;
                OnPropertyChanged("Repeat_Mode");
                _projectmanager.saveObjectinXML(this);
            }
        }
        /// <summary>
        /// BI_Viele_Einträge Property
        /// </summary>
        public string BI_Viele_Einträge
        {
            get
            {
                return _BI_Viele_Einträge;
            }
            set
            {
                _BI_Viele_Einträge = value;
                // The notification uses the umlaut spelling of the property, not the Eintraege
                // spelling of the XML attribute.
                OnPropertyChanged("BI_Viele_Einträge");
                _projectmanager.saveObjectinXML(this);
            }
        }
        /// <summary>
        /// BI_Beschl_Zeich Property
        /// </summary>
        public string BI_Beschl_Zeich
        {
            get
            {
                return _BI_Beschl_Zeich;
            }
            set
            {
                _BI_Beschl_Zeich = value;
                OnPropertyChanged("BI_Beschl_Zeich");
                _projectmanager.saveObjectinXML(this);
            }
        }
        /// <summary>
        /// BI_Alphabet Property
        /// </summary>
        public string BI_Alphabet
        {
            get
            {
                return _BI_Alphabet;
            }
            set
            {
                _BI_Alphabet = value;
                OnPropertyChanged("BI_Alphabet");
                _projectmanager.saveObjectinXML(this);
            }
        }
        /// <summary>
        /// BI_Langsam Property
        /// </summary>
        public string BI_Langsam
        {
            get
            {
                return _BI_Langsam;
            }
            set
            {
                _BI_Langsam = value;
                OnPropertyChanged("BI_Langsam");
                _projectmanager.saveObjectinXML(this);
            }
        }
        /// <summary>
        /// BI_Schnell Property
        /// </summary>
        public string BI_Schnell
        {
            get
            {
                return _BI_Schnell;
            }
            set
            {
                _BI_Schnell = value;
                OnPropertyChanged("BI_Schnell");
                _projectmanager.saveObjectinXML(this);
            }
        }
        /// <summary>
        /// BI_LangsamZeich Property
        /// </summary>
        public string BILangsamZeich
        {
            get
            {
                return _BILangsamZeich;
            }
            set
            {
                _BILangsamZeich = value;
                OnPropertyChanged("BILangsamZeich");
                _projectmanager.saveObjectinXML(this);
            }
        }
        /// <summary>
        /// BI_Schnell_Zeich Property
        /// </summary>
        public string BI_Schnell_Zeich
        {
            get
            {
                return _BI_Schnell_Zeich;
            }
            set
            {
                _BI_Schnell_Zeich = value;
                OnPropertyChanged("BI_Schnell_Zeich");
                _projectmanager.saveObjectinXML(this);
            }
        }
        /// <summary>
        /// BI_WenigEint Property
        /// </summary>
        public string BI_WenigEint
        {
            get
            {
                return _BI_WenigEint;
            }
            set
            {
                _BI_WenigEint = value;
                OnPropertyChanged("BI_WenigEint");
                _projectmanager.saveObjectinXML(this);
            }
        }

        #endregion

        /// <summary>
        /// Takes the ten parameters in field order and stores each byte as decimal text, e.g. byte
        /// 7 becomes "7" and 255 becomes "255". Fields are written directly, not through the
        /// setters, so no PropertyChanged is raised and bound views are not told of the new values.
        /// </summary>
        public void ImportData(byte alphRepVerz, byte repeatMode, byte biVieleEinträge, byte biBeschlZeich, byte biAlphabet, byte biLangsam, byte biSchnell, byte biLangsamZeich, byte biSchnellZeich, byte biWenigEint, ref int position)
        {
            // position is set to the zero-based index of each parameter just before it is stored,
            // from 0 for Alph_Rep_Verz to 9 for BI_WenigEint, so the caller's variable shows the
            // last step reached; after a normal return it holds 9.
            position = 0;
            _Alph_Rep_Verz = alphRepVerz.ToString();
            position = 1;
            _Repeat_Mode = repeatMode.ToString();
            position = 2;
            _BI_Viele_Einträge = biVieleEinträge.ToString();
            position = 3;
            _BI_Beschl_Zeich = biBeschlZeich.ToString();
            position = 4;
            _BI_Alphabet = biAlphabet.ToString();
            position = 5;
            _BI_Langsam = biLangsam.ToString();
            position = 6;
            _BI_Schnell = biSchnell.ToString();
            position = 7;
            _BILangsamZeich = biLangsamZeich.ToString();
            position = 8;
            _BI_Schnell_Zeich = biSchnellZeich.ToString();
            position = 9;
            // No position update follows the last value, so 9 stands both for the start of
            // BI_WenigEint and for a finished import.
            _BI_WenigEint = biWenigEint.ToString();
            // One save covers all ten values, where assigning through the setters would cause ten
            // saves.
            _projectmanager.saveObjectinXML(this);
        }
    }
}
