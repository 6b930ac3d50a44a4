/*
 * Backs a diagnosis view for one device connection kind (DIM, DRM or COM), chosen when the object
 * is constructed. The view shows how many RCs are active and how many RC entries the temporary
 * project XML holds. For DIM it also shows the number of service names, and for all kinds the
 * number of RCs those counts need. The constructor fills the backing fields directly and picks the
 * help text and the DRM/RC hint visibility. LadeGeräte later reloads the same counts through the
 * notifying setters. Counts are kept as strings and are parsed back to int only in
 * Benötigte_AnzahlRC, which consults GeräteAccessNodeController and the system setup on each read.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using ZalnoZo.Controller;
using ZalnoZo.DataAccess;
using static ZalnoZo.Data.Globals;
using ZalnoZo.Helpers;
using ZalnoZo.Model.Rufkontrolle.RCDIM;
using ZalnoZo.Resources;
using ZalnoZo.ViewModel.Ruffunktionen.RufController;

namespace ZalnoZo.ViewModel.Ruffunktionen.RCDRM
{
    public class RCDRMDiagnoseViewModel : WorkspaceViewModel
    {



        #region Member


       
        ConfigProvider _myConfigProvider = ConfigProvider.Instance;


        /// <summary>
        /// All project-data loads in this class read XMLTypes.tempXML.
        /// </summary>
        XMLProjectdataManager _projectManager = XMLProjectdataManager.Instance;

      
        CommandController _commandcontroller = CommandController.Instance;


        /// <summary>
        /// Fixed by the constructor and selects the branch there and in LadeGeräte; a value other
        /// than DIM, DRM or COM leaves every count at "0", sets no help index and only builds the
        /// commands.
        /// </summary>
        Geräteanschlüsse _gerät;

        /// <summary>
        /// Number of active RCs as text; stays "0" until the constructor fills it from
        /// GlobalHelpers.getNumberOfActiveRCs.
        /// </summary>
        private string _angeschlosseneRC = "0";

        public string AngeschlosseneRC
        {
            get { return _angeschlosseneRC; }
            set { _angeschlosseneRC = value; OnPropertyChanged("AngeschlosseneRC");}

        }

        /// <summary>
        /// Must stay a valid integer string, because Benötigte_AnzahlRC parses it with
        /// Convert.ToInt32, which throws FormatException on text like "" or "abc".
        /// </summary>
        private string _Anzahl_RC_Einträge = "0";

        public string Anzahl_RC_Einträge
        {
            get { return _Anzahl_RC_Einträge; }
            set { _Anzahl_RC_Einträge = value; OnPropertyChanged("Anzahl_RC_Einträge"); OnPropertyChanged("Benötigte_AnzahlRC");}

        }

         /// <summary>
         /// Only the DIM branches fill this, so for DRM and COM it stays "0" and enters the RC
         /// calculation as 0.
         /// </summary>
         private string _anzahl_Servicenamen = "0";

        public string Anzahl_Servicenamen
        {
            get { return _anzahl_Servicenamen; }
            set { _anzahl_Servicenamen = value; OnPropertyChanged("Anzahl_Servicenamen");}

        }


        /// <summary>
        /// Computed on every read. Setting Anzahl_RC_Einträge raises its change as well;
        /// LadeGeräte sets the service-name count first, so the view re-reads the new value.
        /// </summary>
        public string Benötigte_AnzahlRC
        {
            get
            {
                // Three outcomes: with no RC connected the result is "0"; on an N1 system it is
                // computed from both counts whether or not a DIM is connected; on any other system
                // it is computed only while a DIM is connected, else "0".
                if (GeräteAccessNodeController.Instance.RCConnected)
                {
                    // The system setup is loaded from the temporary XML on every read, so a
                    // changed setup takes effect without reloading this view model.
                    if (!(_projectManager.ladeSystemSetup(XMLTypes.tempXML).SystemAsEnum.Equals(TallavelBusAnlage.N1System)))
                    {
                        if (GeräteAccessNodeController.Instance.DIMConnected)
                        {
                            // Example: with Anzahl_RC_Einträge "12" and Anzahl_Servicenamen "0",
                            // the helper receives 12 and 0, and its int result is turned back into
                            // a string for the view.
                            int anzahl = GlobalHelpers.berechneAnzahlBenötigterRCs(Convert.ToInt32(Anzahl_RC_Einträge), (Convert.ToInt32(Anzahl_Servicenamen)));
                            return anzahl.ToString();
                        }
                        else
                        {
                            return "0";
                        }
                    }
                    else
                    {
                        return (GlobalHelpers.berechneAnzahlBenötigterRCs(Convert.ToInt32(Anzahl_RC_Einträge), (Convert.ToInt32(Anzahl_Servicenamen)))).ToString();
                    }
                }
                else
                {
                    return "0";
                }
             }

        }



        /// <summary>
        /// Collapsed by default; only the DIM branches make the service-name row visible.
        /// </summary>
        private Visibility zeigeServicennamen = Visibility.Collapsed;
        public Visibility ZeigeServicennamen
        {
            get { return zeigeServicennamen; }
            set { zeigeServicennamen = value; OnPropertyChanged("ZeigeServicennamen"); }
        }


        /// <summary>
        /// Set once in the constructor from RCConnected (Visible when no RC is connected);
        /// LadeGeräte does not re-evaluate it.
        /// </summary>
        private Visibility zeigeDRMText = Visibility.Hidden;



        public Visibility ZeigeDRMText
        {
            get { return zeigeDRMText; }
            set { zeigeDRMText = value; OnPropertyChanged("ZeigeDRMText"); }
        }

        /// <summary>
        /// Always the inverse of ZeigeDRMText: Hidden gives Visible, while Visible or Collapsed
        /// gives Hidden. It has no setter and raises no change of its own.
        /// </summary>
        public Visibility ZeigeRCText
        {
            get {
                if (ZeigeDRMText == Visibility.Hidden)
                {
                    return Visibility.Visible;
                }
                else
                {
                    return Visibility.Hidden;
                }
                
            }
        }



        ObservableCollection<CommandViewModel> _siteCommands;
        public ObservableCollection<CommandViewModel> SiteCommands
        {
            get { return _siteCommands; }
            set { _siteCommands = value; OnPropertyChanged("SiteCommands"); }
        }


        #endregion
        #region Konstruktoren

        /// <summary>
        /// Writes backing fields rather than setters, so no change notifications fire while the
        /// object is constructed.
        /// </summary>
        public RCDRMDiagnoseViewModel(Geräteanschlüsse gerät)
        {
            ToolTip = false;
            _gerät = gerät;
            _angeschlosseneRC =GlobalHelpers.getNumberOfActiveRCs().ToString();
            
            if (_gerät.Equals(Geräteanschlüsse.DIM))
            {
                HelpIndex = KontextHilfeText.DIM_Diagnose;
                RC_DIM_DRM_COMEinträgeModel comeinträge = _projectManager.ladeRC_DIM_DRMCOMEinträge(XMLTypes.tempXML);
                DIMServiceNamenModel names = _projectManager.ladeDIMServiceNamen(XMLTypes.tempXML);
                _anzahl_Servicenamen = names.getNumerOfEnties().ToString();
                _Anzahl_RC_Einträge = comeinträge.GetNumerOfEntries().ToString();
                zeigeServicennamen = Visibility.Visible;             
                // Refreshes the connection state first, so the RCConnected check below reads
                // current data; the DRM and COM branches do the same.
                GeräteAccessNodeController.Instance.updateAnschlussController();
                    if (GeräteAccessNodeController.Instance.RCConnected)
                    {
                        zeigeDRMText = Visibility.Hidden;
                    }
                    else
                    {
                        zeigeDRMText = Visibility.Visible;
                    }
              
            }
            else if (_gerät.Equals(Geräteanschlüsse.DRM))
            {

                if (GeräteAccessNodeController.Instance.RCConnected)
                {
                    HelpIndex = KontextHilfeText.RC_DRM_Diagnose;
                }
                else
                {
                    HelpIndex = KontextHilfeText.DRM_Diagnose;
                }
                RC_DIM_DRM_COMEinträgeModel comeinträge = _projectManager.ladeRC_DIM_DRMCOMEinträge(XMLTypes.tempXML);
                _Anzahl_RC_Einträge = comeinträge.GetNumerOfEntries().ToString();
    
            
                    GeräteAccessNodeController.Instance.updateAnschlussController();
                    if (GeräteAccessNodeController.Instance.RCConnected)
                    {
                        zeigeDRMText = Visibility.Hidden;
                    }
                    else
                    {
                        zeigeDRMText = Visibility.Visible;
                    }
              
                
                
            }
            else if (_gerät.Equals(Geräteanschlüsse.COM))
            {

                if (GeräteAccessNodeController.Instance.RCConnected)
                {
                    HelpIndex = KontextHilfeText.RC_COM_Diagnose;
                }
                else
                {
                    HelpIndex = KontextHilfeText.RC_COM_Diagnose;
                }
                RC_DIM_DRM_COMEinträgeModel comeinträge = _projectManager.ladeRC_DIM_DRMCOMEinträge(XMLTypes.tempXML);
                _Anzahl_RC_Einträge = comeinträge.GetNumerOfEntries().ToString();
                zeigeServicennamen = Visibility.Collapsed;
                zeigeDRMText = Visibility.Hidden;                  
                GeräteAccessNodeController.Instance.updateAnschlussController();                
                    if (GeräteAccessNodeController.Instance.RCConnected)
                    {
                        zeigeDRMText = Visibility.Hidden;
                    }
                    else
                    {
                        zeigeDRMText = Visibility.Visible;
                    }
              

                 
            } 
            
            // Commands are built last, after the device-specific setup, for the current user of
            // the life-cycle manager.
            _siteCommands = buildSiteCommands(BRIVOTO64LifeCircleManager.Instance.CurrentUser);
        }


        #endregion








        #region Methoden/Funktionen

        /// <summary>
        /// Reloads the counts through the public setters so the view is notified, and refreshes
        /// AngeschlosseneRC. ZeigeDRMText and HelpIndex keep the values the constructor chose.
        /// </summary>
        public void LadeGeräte(XMLTypes type)
        {
            AngeschlosseneRC = GlobalHelpers.getNumberOfActiveRCs().ToString();

            if (_gerät.Equals(Geräteanschlüsse.DIM))
            {
                RC_DIM_DRM_COMEinträgeModel comeinträge = _projectManager.ladeRC_DIM_DRMCOMEinträge(XMLTypes.tempXML);
                DIMServiceNamenModel names = _projectManager.ladeDIMServiceNamen(XMLTypes.tempXML);
                Anzahl_Servicenamen = names.getNumerOfEnties().ToString();
                Anzahl_RC_Einträge = comeinträge.GetNumerOfEntries().ToString();
                ZeigeServicennamen = Visibility.Visible;
            }
            else if (_gerät.Equals(Geräteanschlüsse.DRM))
            {
                RC_DIM_DRM_COMEinträgeModel comeinträge = _projectManager.ladeRC_DIM_DRMCOMEinträge(XMLTypes.tempXML);
                Anzahl_RC_Einträge = comeinträge.GetNumerOfEntries().ToString();
                // This writes the backing field, so no ZeigeServicennamen change is raised and the
                // view keeps the value it last read.
                zeigeServicennamen = Visibility.Collapsed;
             
            }
            else if (_gerät.Equals(Geräteanschlüsse.COM))
            {
                RC_DIM_DRM_COMEinträgeModel comeinträge = _projectManager.ladeRC_DIM_DRMCOMEinträge(XMLTypes.tempXML);
                Anzahl_RC_Einträge = comeinträge.GetNumerOfEntries().ToString();
                zeigeServicennamen = Visibility.Collapsed;        
            }

            // Assigned to the field, so SiteCommands raises no change; a view bound to
            // SiteCommands keeps the previous collection instance.
            _siteCommands = buildSiteCommands(BRIVOTO64LifeCircleManager.Instance.CurrentUser);
        }




        #endregion

        #region Commands





        /// <summary>
        /// Creates one CommandViewModel per child of the user's command-bar node, in document
        /// order. Every child needs an id attribute and Beschreibung, Icon1 and HilfeIndex
        /// elements. A missing attribute or element throws NullReferenceException, because .Value
        /// or .InnerText is read on null.
        /// </summary>
        public ObservableCollection<CommandViewModel> buildSiteCommands(UserMode modus)
        {

           ObservableCollection<CommandViewModel> cmds = new ObservableCollection<CommandViewModel>() ;
            CommandViewModel cmd = null;
            //Laden der Konfigurationsdatei
            System.Xml.XmlNode node = _myConfigProvider.getCommandBarConfig(BRIVOTO64LifeCircleManager.Instance.CurrentUser);
           
            foreach (System.Xml.XmlNode n in node.ChildNodes)
            {


                //Einlesen
                if (n.Attributes["id"].Value == "10")
                {
                    string commandname = GlobalHelpers.getFromProperties(n.SelectNodes("Beschreibung").Item(0).InnerText, GlobalHelpers.PropertyDatei.GUI);


                    // Ids "10" and "11" open the read or write selection through CommandController
                    // and can execute only while VABusController reports a connection; their
                    // enable attribute is passed through as text.
                    cmd = new CommandViewModel(commandname ,
                        new RelayCommand(param => _commandcontroller.openLeseVaBusAuswahl(), param => VABusController.Instance.IstVerbunden),n.Attributes["enable"].Value);
                }
                //Schreiben
                else if (n.Attributes["id"].Value == "11")
                {
                    string commandname = GlobalHelpers.getFromProperties(n.SelectNodes("Beschreibung").Item(0).InnerText, GlobalHelpers.PropertyDatei.GUI);

                    cmd = new CommandViewModel(commandname  ,
                        new RelayCommand(param => _commandcontroller.openSchreibeVaBusAuswahl(), param => VABusController.Instance.IstVerbunden),n.Attributes["enable"].Value);
                }


                else if (n.Attributes["id"].Value == "100")
                {
                    string commandname = GlobalHelpers.getFromProperties(n.SelectNodes("Beschreibung").Item(0).InnerText, GlobalHelpers.PropertyDatei.GUI);
                    // Id "100" gets a fixed width of "20" and EnableDisableCommand false, and its
                    // node must also contain VisibleText and VisibleImageFull.
                    cmd = new CommandViewModel(commandname,
                        new RelayCommand(param => nothing()));
                    cmd.EnableDisableCommand = false;
                    cmd.StandardBild = "/BRIVOTO602-02;component/" + n.SelectNodes("Icon1").Item(0).InnerText;
                    cmd.HilfeIndex = n.SelectNodes("HilfeIndex").Item(0).InnerText;
                    cmd.Width = "20";
                    cmd.VisibTypeTextBox = GlobalHelpers.stringtoBool(n.SelectNodes("VisibleText").Item(0).InnerText);
                    cmd.VisibTypeImageFull = GlobalHelpers.stringtoBool(n.SelectNodes("VisibleImageFull").Item(0).InnerText);
                

                }

                else
                {
                    // Any other id runs nothing(), is passed "false" for enable, and its node also
                    // needs VisibleText, VisibleImageFull and VisibleImage.
                    string commandname = GlobalHelpers.getFromProperties(n.SelectNodes("Beschreibung").Item(0).InnerText, GlobalHelpers.PropertyDatei.GUI);
                    cmd = new CommandViewModel(commandname, new RelayCommand(param => nothing()), "false");
                    cmd.StandardBild = "/BRIVOTO602-02;component/" + n.SelectNodes("Icon1").Item(0).InnerText;
                    cmd.HilfeIndex = n.SelectNodes("HilfeIndex").Item(0).InnerText;                    
                    cmd.VisibTypeTextBox = GlobalHelpers.stringtoBool(n.SelectNodes("VisibleText").Item(0).InnerText);
                    cmd.VisibTypeImageFull = GlobalHelpers.stringtoBool(n.SelectNodes("VisibleImageFull").Item(0).InnerText);
                    cmd.VisibTypeImage = GlobalHelpers.stringtoBool(n.SelectNodes("VisibleImage").Item(0).InnerText); 
                    
                }
                
                // Shared tail for every branch. It sets Id and applies StandardBild and
                // HilfeIndex, which is where ids 10 and 11 get their icon and help index. The icon
                // path is the Icon1 text appended to the assembly's component resource prefix.
                cmd.Id = n.Attributes["id"].Value;
                cmd.StandardBild = "/BRIVOTO602-02;component/" + n.SelectNodes("Icon1").Item(0).InnerText;
                cmd.HilfeIndex = n.SelectNodes("HilfeIndex").Item(0).InnerText;
                cmds.Add(cmd);

                //Reseten
                cmd = null;
                
            }

            return cmds;
        }



        #endregion

    }
}
