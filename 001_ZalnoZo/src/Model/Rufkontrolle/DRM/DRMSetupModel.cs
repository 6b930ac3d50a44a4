/*
 * Holds the DRM setup values (standard sort order, additional-display mode and password) and
 * writes the whole object to the project XML through the shared XMLProjectdataManager whenever a
 * property is set. Values arrive either from a node's attributes in the constructor or from raw
 * import data through ImportData, which goes through the setters.
 */
using System;
using ZalnoZo.ViewModel.Zutrittskontrolle;
using System.Xml;
using ZalnoZo.DataAccess;
using ZalnoZo.Helpers;
using static ZalnoZo.Data.Globals;

namespace ZalnoZo.Model.Rufkontrolle.DRM
{
    /// <summary>
    /// Modelklasse für das Setup des DRM
    /// </summary>
    public class DRMSetupModel : MainModelNotificationClass
    {
        /// <summary>
        /// Shared manager instance; each setter and saveObjectToXML pass this whole object to its
        /// saveObjectinXML.
        /// </summary>
        private XMLProjectdataManager _projectmanager = XMLProjectdataManager.Instance;    
        #region MemberVariablen

        private RationSelect _zusatzanzeige = RationSelect.First;

        private RationSelect _standardsortierung = RationSelect.First;

        private string _DRMPasswort = "";

        #endregion
        #region Constructoren

        public DRMSetupModel()
        {
        }

        public DRMSetupModel(XmlNode DRMSetup)
        {
            // Each attribute must exist, since reading Value on a missing attribute throws; the
            // two enum attributes must hold a RationSelect name or number, or Enum.Parse throws.
            _DRMPasswort = DRMSetup.Attributes["passwort"].Value;
            _standardsortierung = (RationSelect)Enum.Parse(typeof(RationSelect), DRMSetup.Attributes["standardsortierung"].Value);
            _zusatzanzeige = (RationSelect)Enum.Parse(typeof(RationSelect), DRMSetup.Attributes["zusatztextanzeige"].Value);

            // This runs only while loading, not in the Standardsortierung setter: a stored sort of
            // Second with a connected DIM sets DIMFunktionsweise to true on the DIM setup loaded
            // from the temporary XML.
            if (_standardsortierung.Equals(RationSelect.Second) && GeräteAccessNodeController.Instance.DIMConnected)
            {
                _projectmanager.ladeRCDIMSetup(XMLTypes.tempXML).DIMFunktionsweise = true;
            }
        }
        #endregion
        #region Properties

        /// <summary>
        /// Property Standardsortierung(Einträge/Gebiet)
		///						Wert:	Wert1: 'Einträge ausgeben'
		///								Wert2: 'Gebäude ausgeben'
        /// </summary>
        public RationSelect Standardsortierung
        {
            get
            {
                return _standardsortierung;
            }
            set
            {
                _standardsortierung = value;
                OnPropertyChanged("Standardsortierung");
                _projectmanager.saveObjectinXML(this);
            }
        }/// <summary>
        /// Property Zusatzanzeige  (Automatik/Hörer)z.b 2 Zeilen anzeige beim klingeln...
		///						Wert:	Wert1: 'Automatische Anzeige'
		///								Wert2: 'Anzeige nach Hörerabheben'
        /// </summary>
        public RationSelect Zusatzanzeige
        {
            get
            {
                return _zusatzanzeige;
            }
            set
            {
                _zusatzanzeige = value;
                OnPropertyChanged("Zusatzanzeige");
                _projectmanager.saveObjectinXML(this);
            }
        }

        /// <summary>
        /// Passwort für den Zugriff auf die Konfiguration im Haustelefon
        /// </summary>
        public string DRMPasswort
        {
            get
            {
                return _DRMPasswort;
            }
            set
            {
                _DRMPasswort = value;
                OnPropertyChanged("DRMPasswort");
                _projectmanager.saveObjectinXML(this);
            }
        }

        #endregion
        #region Methoden

        /// <summary>
        /// Saves the current state without changing any value.
        /// </summary>
        public void saveObjectToXML()
        {
            _projectmanager.saveObjectinXML(this);
        }


        /// <summary>
        /// Byte 0 maps to First and every other value to Second, e.g. 1 or 255 give Second; both
        /// assignments go through the setters, so PropertyChanged fires and the object is saved
        /// twice, while Zusatzanzeige keeps its value.
        /// </summary>
        public void ImportData(string password, byte sort)
        {
            DRMPasswort = password;
            Standardsortierung = sort.Equals((byte)0) ? RationSelect.First : RationSelect.Second;
        }

        #endregion
    }

}
