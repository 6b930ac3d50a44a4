using System;
using System.Diagnostics;
using System.ComponentModel;
using ZalnoZo.DataAccess;
using ZalnoZo.Controller;
using ZalnoZo.Data;
using ZalnoZo.Model.Projektdaten;
using ZalnoZo.Model.Zutrittskontrolle.COM;
using ZalnoZo.Model.Zutrittskontrolle.ELM;
using ZalnoZo.Model.Allgemein;
using ZalnoZo.Model.Rufkontrolle;
using ZalnoZo.Model.Zutrittskontrolle.FMP;
using XMLTypes = ZalnoZo.Data.Globals.XMLTypes;
using ZalnoZo.Model.Rufkontrolle.RCDIM;
using ZalnoZo.Helpers;
using System.Windows;
using ZalnoZo.View.Drucken;

namespace ZalnoZo.ViewModel.Drucken
{
    /// <summary>
    /// Read-only print data: on construction it loads the whole project once from the temporary
    /// project XML, together with the entry counts and the version details.
    /// </summary>
    class PrintMainDataViewModel : WorkspaceViewModel
    {

        private string _angeschlosseneRC;
        private ProjektdatenModel _projekt;
        private TürModel[] _türListe;
        private BindingList<RCModel> _rcListe;
        private ECModel _ec;
        private SystemSetupModel _systemSetup;
        private BIM650Model _bim;
        private string _Anzahl_RC_Einträge = "0";
        private string _anzahl_Servicenamen = "0";
        private DIMServiceNamenModel _ServiceNameneinträgeModel;
        private RC_DIM_DRM_COMEinträgeModel _einträgeModel;
        string benötigte_AnzahlRC = "0";
        private ConfigProvider _myConfigProvider = ConfigProvider.Instance;
        private XMLProjectdataManager _projectManager = XMLProjectdataManager.Instance;
        private ViewModelUpdateController _updatecontroller = ViewModelUpdateController.Instance;
        private FPMEinträgeModel _FPMEinträgeModel;
        private COMEinträgeModel _COMeinträgeModel;
        private ELMKartenEinträgeModel _KarteneinträgeModel;

        private string _Versionsnummer = "";
        private string _buildNummer = "";
        private string _datum = "";
        private string _copyrightstring = "";

        /// <summary>
        /// Konstruktor 
        /// </summary>
        public PrintMainDataViewModel()
        {
            // Everything is taken from tempXML at construction time; changes made later are not
            // visible until a new instance is created.
            _projekt = _projectManager.ladeProjektdaten(XMLTypes.tempXML); //Laden der Projektdaten, damit sie auf diese Objektseite stehen
            _türListe = _projectManager.ladeTüren(XMLTypes.tempXML);
            _rcListe = _projectManager.ladeRCs(XMLTypes.tempXML);
            _ec = _projectManager.ladeEC(XMLTypes.tempXML);
            _bim = _projectManager.ladeBIM(XMLTypes.tempXML);
            _systemSetup = _projectManager.ladeSystemSetup(XMLTypes.tempXML);
            _angeschlosseneRC = GlobalHelpers.getNumberOfActiveRCs().ToString();

            _einträgeModel = _projectManager.ladeRC_DIM_DRMCOMEinträge(XMLTypes.tempXML);
            _COMeinträgeModel = _projectManager.ladeECCOMEinträge(XMLTypes.tempXML);
            _KarteneinträgeModel = _projectManager.ladeELMKartenEinträge(XMLTypes.tempXML);
            _FPMEinträgeModel = _projectManager.ladeFPMFingerEinträge(XMLTypes.tempXML);
            // Counts are stored as strings because the print layout binds to them directly as
            // text.
            _Anzahl_RC_Einträge = _einträgeModel.GetNumerOfEntries().ToString();

            _ServiceNameneinträgeModel = _projectManager.ladeDIMServiceNamen(XMLTypes.tempXML);
            _anzahl_Servicenamen = _ServiceNameneinträgeModel.getNumerOfEnties().ToString();

            //Laden der Versionsnummer für den Druck
            System.Reflection.Assembly assembly = System.Reflection.Assembly.GetExecutingAssembly();
            // Assembly version (Build and Revision) is used only to derive the build date below;
            // the displayed number comes from the file's product version.
            System.Version version = assembly.GetName().Version;
            FileVersionInfo fileV = FileVersionInfo.GetVersionInfo(assembly.Location);
            // For example, product version 1.0.5.x is shown as "v1.0.5"; the fourth part is
            // dropped.
            _Versionsnummer = String.Format("v{0}.{1}.{2}",
                                              fileV.ProductMajorPart,
                                              fileV.ProductMinorPart,
                                              fileV.ProductBuildPart);
            //Buildnummer
            _buildNummer = Globals.BUILDNUMMBER;
            //Builddatum
            DateTime buildDate = new DateTime(2000, 1, 1).Add(new TimeSpan(TimeSpan.TicksPerDay * version.Build + // days since 1 January 2000
                                              TimeSpan.TicksPerSecond * 2 * version.Revision)); // seconds since midnight, (multiply by 2 to get original)
            // Build counts days since 1 January 2000 and Revision counts two-second steps since
            // midnight. For example Build 5000 and Revision 21600 give 9 September 2013 at 12:00.
            _datum = buildDate.ToShortDateString();

            //Copyrightstring
            _copyrightstring = Globals.COPYRIGHT + Resources.ViewUIStrings.O19; 
        }

        /// <summary>
        /// Informationen über die Anzahl der gerade angeschlossenen RC für die statusbar
        /// </summary>
        public string AngeschlosseneRC
        {
            get
            {
                return _angeschlosseneRC;
            }
        }

        /// <summary>
        /// Anzahl der Ruftaster in der Gegensprechgruppe
        /// </summary>
        public string Anzahl_RC_Einträge
        {
            get
            {
                return _Anzahl_RC_Einträge;
            }
        }

        /// <summary>
        /// Anzahl der Servciegruppen
        /// </summary>
        public string Anzahl_Servicenamen
        {
            get
            {
                return _anzahl_Servicenamen;
            }
        }

        /// <summary>
        /// Benötigte Anzahl an RC
        /// </summary>
        public string Benötigte_AnzahlRC
        {
            // Never assigned after initialisation, so this always reports "0".
            get
            {
                return benötigte_AnzahlRC;
            }
        }

        public string Versionsnummer
        {
            get { return _Versionsnummer; }
        }

        public string BuildNummer
        {
            get { return _buildNummer; }
        }

        public string Datum
        {
            get { return _datum; }
        }

        public string Copyrightstring
        {
            get { return _copyrightstring; }
        }

        /// <summary>
        /// Alle Projektdaten.
        /// </summary>
        public ProjektdatenModel Projektdatenproperty
        {
            get
            {
                return _projekt;
            }
        }

        /// <summary>
        /// Türliste zum binden an die Data Tabs.
        /// </summary>
        public TürModel[] TürListe
        {
            get
            {
                return _türListe;
            }
        }

        /// <summary>
        /// RC-Liste zum binden an die Data Tabs.
        /// </summary>
        public BindingList<RCModel> RcListe
        {
            get
            {
                return _rcListe;
            }
        }

        /// <summary>
        /// EC zum binden an die Data Tabs.
        /// </summary>
        public ECModel Ec
        {
            get
            {
                return _ec;
            }
        }

        /// <summary>
        /// BIM zum binden an die Data Tabs.
        /// </summary>
        public BIM650Model Bim
        {
            get
            {
                return _bim;
            }
        }

        /// <summary>
        /// SystemSetup zum binden an die Data Tabs.
        /// </summary>
        public SystemSetupModel SystemSetup
        {
            get
            {
                return _systemSetup;
            }
        }

        /// <summary>
        /// Das heutige Datum
        /// </summary>
        public string DatumHeute
        {
            // Evaluated on every read, so it shows the date of printing, not the date the data was
            // loaded.
            get
            {
                return DateTime.Now.ToShortDateString();
            }
        }
        

        /// <summary>
        /// Einträge der Servicenamen an DIM
        /// </summary>
        public DIMServiceNamenModel ServiceNamenEinträgeModel
        {
            get
            {
                return _ServiceNameneinträgeModel;
            }
        }

  

        /// <summary>
        /// Einträge des RC, DIM- COM oder DRM an EC extern od Fingeridentifikation
        /// </summary>
        public RC_DIM_DRM_COMEinträgeModel EinträgeModel
        {
            get
            {
                return _einträgeModel;
            }
        }

        /// <summary>
        /// Einträge an den Finger
        /// </summary>
        public FPMEinträgeModel FPMEinträgeModel
        {
            get
            {
                return _FPMEinträgeModel;
            }
        }
        /// <summary>
        /// Einträge an den COM / EC
        /// </summary>
        public COMEinträgeModel COMEinträgeModel
        {
            get
            {
                return _COMeinträgeModel;
            }
        }

        public ELMKartenEinträgeModel KartenEinträgeModel
        {
            get
            {
                return _KarteneinträgeModel;
            }
        }
    }
}
