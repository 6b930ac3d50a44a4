using System;
using ZalnoZo.DataAccess;
using static ZalnoZo.Data.Globals;
using ZalnoZo.Controller;
using ZalnoZo.Helpers;

namespace ZalnoZo.Model.Rufkontrolle
{
    /// <summary>
    /// this Class informs all other Models and views about the system Setting
    /// i.e. 
    /// -> a n+1System needs one level less then the 1+n ystem.
    /// </summary>
    public class SystemSetupModel : ViewModel.Zutrittskontrolle.MainModelNotificationClass
    {
        /// <summary>
        /// Reference to the Project Datamanager
        /// </summary>
        private XMLProjectdataManager _projectmanager = XMLProjectdataManager.Instance;

        /// Ländereinstellung für das aktuelle System                  
        private Helpers.Datatypes.CustomGeräteLänderEinstellung _ländereinstellung = new Helpers.Datatypes.CustomGeräteLänderEinstellung();
        /// including language, standar nummering, DRM default Klingeltext
        public Helpers.Datatypes.CustomGeräteLänderEinstellung Ländereinstellung // saves the settings
        {
            get
            {
                return _ländereinstellung;
            }
            set
            {
                _ländereinstellung = value;
                LoggingHandler.Instance.WriteToLog(new Log(
                    "Ländereinstellung" + ZalnoZo.Data.Globals.SETTO + value.ToString(),
                    TypeMessageBox.Info), LogLevel.Info);
                OnPropertyChanged("Ländereinstellung");
                _projectmanager.saveObjectinXML(this);
            }
        } //end Ländereinstellung

        /// <summary>
        /// the system name
        /// </summary>
        private String _system = "";
        /// <summary>
        /// system
        /// </summary>
        public String System
        {
            get
            {
                return _system;
            }
            set
            {
                _system = value;
                LoggingHandler.Instance.WriteToLog(new Log("System" + ZalnoZo.Data.Globals.SETTO + value.ToString(),
                    TypeMessageBox.Info), LogLevel.Info);
                // The logical-number check runs only when the stored name maps to the 1+n system,
                // which includes any unknown name.
                if (TallavelBusAnlage.N1System.Equals(SystemAsEnum))
                {
                    GlobalHelpers.prüfeOBLogischeNummerDoppeltBelegt();
                }
                OnPropertyChanged("System");
                _projectmanager.saveObjectinXML(this);
            }
        } // end System
        /// <summary>
        /// holds the siedlesystem as Enum
        /// </summary>
        private TallavelBusAnlage _systemAsEnum = TallavelBusAnlage.N1System;
        /// <summary>
        /// current system as enum
        /// </summary>
        public TallavelBusAnlage SystemAsEnum
        {
            get
            {
                // An unknown or empty system name falls back to N1System, so a new model reports
                // the 1+n system.
                switch (_system)
                {
                    case "1+n System 711":
                        return TallavelBusAnlage.N1System;
                    case "Tallavel-In-Home":
                        return TallavelBusAnlage.INHOME;
                    case "Multi-System":
                        return TallavelBusAnlage.MULTISYSTEM;
                    default:
                        return TallavelBusAnlage.N1System;
                } // end switch
            }
            set
            {
                switch (value)
                {
                    case TallavelBusAnlage.N1System:
                        // Going through the System setter logs the change, runs the 1+n check and
                        // saves the object before the enum field is set.
                        this.System = "1+n System 711";
                        break;
                    case TallavelBusAnlage.INHOME:
                        this.System = "Tallavel-In-Home";
                        break;
                    case TallavelBusAnlage.MULTISYSTEM:
                        this.System = "Multi-System";
                        break;
                } // end switch
                // The getter never reads this field; the value reported always comes from the
                // system name.
                _systemAsEnum = value;
                LoggingHandler.Instance.WriteToLog(new Log("SystemAsEnum" + ZalnoZo.Data.Globals.SETTO + value.ToString(),
                    TypeMessageBox.Info), LogLevel.Info);
            }
        } // end SystemAnsEnum
        /// <summary>
        /// returns the DRM standard in degepdence of the country or setting
        /// </summary>
        public String KlingelTextZ1
        {
            // The default ring text depends on the global country setting from the project
            // manager, not on this instance's Ländereinstellung.
            get { return _projectmanager.getTallavelSystemLänderEinstellung().DRMDefaulzeile1; }
        } // end KlingelTextZ1

        /// <summary>
        /// returns the DRM standard in degepdence of the country or setting
        /// </summary>
        public String KlingelTextZ2
        {
            get { return _projectmanager.getTallavelSystemLänderEinstellung().DRMDefaulzeile2; }
        } // end KlingelTextZ2

        /// <summary>
        /// returns the DRM standard in degepdence of the country or setting
        /// </summary>
        public String KlingelTextZ3
        {
            get { return _projectmanager.getTallavelSystemLänderEinstellung().DRMDefaulzeile3;}
        } // end KlingelTextZ3

        /// <summary>
        /// returns the DRM standard in degepdence of the country or setting
        /// </summary>
        public String KlingelTextZ4
        {
            get { return _projectmanager.getTallavelSystemLänderEinstellung().DRMDefaulzeile4;}
        } // end KlingelTextZ4

        public SystemSetupModel() {}

        public SystemSetupModel(System.Xml.XmlNode DRMSetup)
        {
            // The constructor sets the fields directly, so nothing is logged or saved while
            // loading; missing "System" or "Land" nodes throw.
            this._system = DRMSetup.SelectSingleNode("System").InnerText;
            // The "Land" text must be an integer that is cast to SystemSprache; no check is made
            // that it names a defined value.
            this._ländereinstellung = new Helpers.Datatypes.CustomGeräteLänderEinstellung((SystemSprache)Convert.ToInt32(DRMSetup.SelectSingleNode("Land").InnerText));
        } // end constructor

        /// <summary>
        /// Gibt das System als Integervalue zurück
        /// </summary> 
        public int getSystemAsInt()
        {
            // The numbering matches the SystemAsEnum mapping: 0 = 1+n, 1 = In-Home, 2 =
            // Multi-System, and unknown names give 0.
            if ("1+n System 711" == this.System)
            {
                return 0;
            }
            else if ("Tallavel-In-Home" == this.System)
            {
                return 1;
            }
            else if ("Multi-System" == this.System)
            {
                return 2;
            }
            else
            {
                return 0;
            }


        }

        /// <summary>
        ///  saves the options to xml
        /// </summary>
        public void saveObjectToXML()
        {
            _projectmanager.saveObjectinXML(this);
        }
    } // end class
} // end namespace
