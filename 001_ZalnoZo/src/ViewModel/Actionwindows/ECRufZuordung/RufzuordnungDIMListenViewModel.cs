/*
 * Loads the logical-number entries from the temporary project XML into one table and, only when a
 * DIM device is connected, the service-name entries into a second. Each table becomes visible only
 * if it has rows. Selecting a row in either table writes that row's LogischeNummer into the shared
 * SelectedLogicalNumber. All loading happens once in the constructor, which then calls
 * makeVisible, so the lists and visibility reflect the state at construction time.
 */
using System.Collections.ObjectModel;
using ZalnoZo.Model.Rufkontrolle.RCDIM;
using ZalnoZo.DataAccess;
using static ZalnoZo.Data.Globals;
using ZalnoZo.Helpers;
using System.Windows;

namespace ZalnoZo.ViewModel.Actionwindows.ECRufZuordung
{
    /// <summary>
    /// Change notifications pass the property names as string literals to OnPropertyChanged, so
    /// renaming a property also means changing its string.
    /// </summary>
    public class RufzuordnungDIMListenViewModel:WorkspaceViewModel
    {
                //  Konfigurationsdatei einlesen
        ConfigProvider _myConfigProvider = ZalnoZo.DataAccess.ConfigProvider.Instance;

        /// <summary>
        /// Shared singleton; the constructor reads both lists from it using XMLTypes.tempXML.
        /// </summary>
        XMLProjectdataManager _projectManager = XMLProjectdataManager.Instance;

        /// <summary>
        /// Empty until a row in either table is selected; it is held as text made by ToString of
        /// that row's LogischeNummer.
        /// </summary>
        string _SelectedLogicalNumber="";
        public string  SelectedLogicalNumber
        {
            get
            {
                return _SelectedLogicalNumber; 
            }set
            {
                _SelectedLogicalNumber = value;
                OnPropertyChanged("SelectedLogicalNumber");
            }
        }
        // Einträge aus tempXML
        ObservableCollection<RD_DIM_DRM_COMEintragModel> _Einträge = new ObservableCollection<RD_DIM_DRM_COMEintragModel>();
        public ObservableCollection<RD_DIM_DRM_COMEintragModel> AlleEinträge
        {
            get
            {
                return _Einträge;
            }
            set
            {
                _Einträge = value;
                OnPropertyChanged("AlleEinträge");

            }
        }



        RD_DIM_DRM_COMEintragModel _AusgewählterEintrag;
        /// <summary>
        /// The setter updates SelectedLogicalNumber, which raises its own notification before this
        /// property's.
        /// </summary>
        public RD_DIM_DRM_COMEintragModel AusgewählterEintrag
        {
            get
            {
                return _AusgewählterEintrag;
            }
            set
            {
                _AusgewählterEintrag = value;
                // A cleared selection (null) keeps the number; both tables write the same
                // SelectedLogicalNumber, so the last selection wins.
                if (_AusgewählterEintrag != null)
                    SelectedLogicalNumber = _AusgewählterEintrag.LogischeNummer.ToString();
                OnPropertyChanged("AusgewählterEintrag");
            }
        }
        
        // Einträge aus Servicenamen.cfg

        ObservableCollection<DIMServiceName> _ServicenamenEinträge = new ObservableCollection<DIMServiceName>();
        public ObservableCollection<DIMServiceName> ServicenamenEinträge
        {
            get
            {
                return _ServicenamenEinträge;
            }
            set
            {
                _ServicenamenEinträge = value;
                OnPropertyChanged("ServicenamenEinträge");

            }
        }

        DIMServiceName _AusgewählterServiceEintrag;
        public DIMServiceName AusgewählterServiceEintrag
        {
            get
            {
                return _AusgewählterServiceEintrag;
            }
            set
            {
                _AusgewählterServiceEintrag = value;
                // Like AusgewählterEintrag, a null value keeps the number.
                if (_AusgewählterServiceEintrag != null)
                    SelectedLogicalNumber = _AusgewählterServiceEintrag.LogischeNummer.ToString();
                OnPropertyChanged("AusgewählterServiceEintrag");
            }
        }

        /// <summary>
        /// Both tables start collapsed; makeVisible is the only code here that shows them.
        /// </summary>
        Visibility _servicenamenTabelleVisible = Visibility.Collapsed;
        public Visibility ServicenamenTabelleVisible
        {
            get
            {
                return _servicenamenTabelleVisible;
            }
            set
            {
                _servicenamenTabelleVisible = value;
                OnPropertyChanged("ServicenamenTabelleVisible");
            }
        }

        Visibility _einträgeTabelleVisible = Visibility.Collapsed;

        
        public Visibility EinträgeTabelleVisible
        {
            get
            {
                return _einträgeTabelleVisible;
            }
            set
            {
                _einträgeTabelleVisible = value;
                OnPropertyChanged("EinträgeTabelleVisible");
            }
        }

        // Konstruktor
        public RufzuordnungDIMListenViewModel()
        {
            RC_DIM_DRM_COMEinträgeModel eintrasmodel = _projectManager.ladeRC_DIM_DRMCOMEinträge(XMLTypes.tempXML);
            // Assigned to the field rather than through the setter, so no AlleEinträge
            // notification is raised here; makeVisible below reads this field.
            _Einträge = eintrasmodel.AlleEinträge;

            //  Servicenamen nur wenn DIM vorhanden ist.
            if (Helpers.GeräteAccessNodeController.Instance.DIMConnected)
            {
                // Skipped when no DIM is connected; ServicenamenEinträge then stays the empty
                // collection from its field initializer.
                DIMServiceNamenModel servicenamenmodel = _projectManager.ladeDIMServiceNamen(XMLTypes.tempXML);
                ServicenamenEinträge = servicenamenmodel.AlleEinträge;
            }
            
            // Must run after both loads, because it decides visibility from the row counts at this
            // moment.
            makeVisible();
        }

        /// <summary>
        /// Only ever switches tables to Visible, never back to Collapsed. For example, with 3
        /// entries and no DIM connected, only EinträgeTabelleVisible becomes Visible.
        /// </summary>
        public void makeVisible()
        {
            // ausgabe Bereich der RCDim-Namen und Logsichen Nummer
            if (_Einträge != null && _Einträge.Count > 0 )
            { 
                 EinträgeTabelleVisible = Visibility.Visible;
            }
            // Ausgabe Bereich Serivcenamenzuordnungsdatei 

            if (_ServicenamenEinträge != null && _ServicenamenEinträge.Count > 0 && Helpers.GeräteAccessNodeController.Instance.DIMConnected )
            { 
                // Needs rows and a connected DIM at the time of the call; the connection state is
                // read again from the controller singleton instead of reusing the constructor's
                // check.
                ServicenamenTabelleVisible = Visibility.Visible;
            }
        }
        
    }
}
