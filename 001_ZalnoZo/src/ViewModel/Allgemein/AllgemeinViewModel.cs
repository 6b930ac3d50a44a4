/*
 * Workspace view model for the general settings page. It owns the device list view model and a DRM
 * setup view model, and it fills the toolbar with commands built from the command bar XML of the
 * current user. Which toolbar set is shown depends on the selected tab and is chosen in
 * updateToolbarCommands, which either takes the setup view model's commands or rebuilds them from
 * XML. The reset methods load device or door data from the default or original XML into the device
 * list. They then save it, raise a change for GereateListe and ask the update controller to
 * refresh the tree view, in that order.
 */
using System;
using ZalnoZo.Data;
using static ZalnoZo.Data.Globals;
using ZalnoZo.DataAccess;
using System.Xml;
using ZalnoZo.Model.Allgemein;
using System.Collections.ObjectModel;
using ZalnoZo.Helpers;
using ZalnoZo.Controller;



using System.Windows.Forms;
using ZalnoZo.ViewModel.Ruffunktionen.DRM;
using ZalnoZo.ViewModel.Ruffunktionen.RCDRM;

namespace ZalnoZo.ViewModel.Allgemein
{
    class AllgemeinViewModel : WorkspaceViewModel
    {
        /// <summary>
        /// Backing field of GereateListe; the default-loading methods change the object it holds in
        /// place before saving.
        /// </summary>
        private GeraetelisteViewModel _gereateListe;
        XMLProjectdataManager manager = XMLProjectdataManager.Instance;

        private ConfigProvider _myConfigProvider = ConfigProvider.Instance;
        private ViewModelUpdateController _updatecontroller = ViewModelUpdateController.Instance;
        private CommandController _commandController = CommandController.Instance;
      


        /// <summary>
        /// Replaced by a new instance through the SetupViewModel setter in the constructor.
        /// </summary>
        private DRMSetupViewModel _setupViewModel = new DRMSetupViewModel();
   
        
        

        public AllgemeinViewModel()
        {
            // Starts from the temp XML; LadeGeräte and setBack later replace this list with other
            // XML sources.
            _gereateListe = new GeraetelisteViewModel(XMLTypes.tempXML);        
            SetupViewModel = new DRMSetupViewModel();
            // buildSiteCommands also sets HelpIndex to "1100" as a side effect.
            ToolbarCommands = buildSiteCommands(BRIVOTO64LifeCircleManager.Instance.CurrentUser);

            // The previously selected tab is restored only when both tab controllers exist. Its
            // name is mapped to a TabNamen value to pick the toolbar, and with no selected tab the
            // default toolbar is used.
            if (_updatecontroller.CurrentTabController != null && _updatecontroller.Mainviewmodel.CurrentTabController != null)
            {          
                SelectedTabIndex = _updatecontroller.SelectedTab;
                SelectedTab = _updatecontroller.LastSelectedTabItem;
                if (SelectedTab != null)
                {
                    updateToolbarCommands(ZalnoZo.Helpers.GlobalHelpers.getTabnamesasEnum(SelectedTab.Name));
                }
                else
                {
                    updateToolbarCommands(TabNamen.Default);
                }

            }
           
        }

        /// <summary>
        /// gibt zurück obs erlaubt ist, das selbst firmeinware geladen werden kann
        /// + ist im VaButil eingestellt
        /// + Experte
        /// </summary>
        public bool FirmwareUpdateEnableDisable
        {
            get 
            {
                // Same condition that enables command id 8 when the toolbar is built: true only
                // with expert firmware access and an active VA bus connection.
                return (GeräteAccessNodeController.Instance.GetAccessForControl(ZalnoZo.Data.Globals.FIRMWAREUPDATE_EXPERT) && VABusController.Instance.IstVerbunden);
            }
        }

        public ObservableCollection<CommandViewModel> Globalcommands
        {
            get
            {
                // Delegates to the command controller on each read instead of keeping a collection
                // here.
                return _commandController.buildGlobalCommands();
            }

        }

        public GeraetelisteViewModel GereateListe
    {
        set
        {
            _gereateListe = value;
            OnPropertyChanged("GereateListe");
        }

        get
        {
            return _gereateListe;
        }
    }  

       
        public DRMSetupViewModel SetupViewModel
        {
            set
            {
                _setupViewModel = value;
                OnPropertyChanged("SetupViewModel");
            }
            get
            {
                return _setupViewModel;
            }
        }       


        public void LadeGeräte(XMLTypes ConfigOrDefault)
        {
            // Goes through the property setter, so a GereateListe change is raised.
            GereateListe = new GeraetelisteViewModel(ConfigOrDefault);
        }

        public void savePropertiesToXML()
        {
            // Saving is delegated to the device list view model.
            _gereateListe.savePropertiesToXML();
        }

        public void loadDefaultTür()
        {
             // Only door names are taken from the default XML, and the other door settings stay.
             // The array must hold at least eight doors, because indices 0 to 7 are read.
             TürModel[] alleTüren = manager.ladeTüren(XMLTypes.defaultXML);

             GereateListe.Tuer1.Name = alleTüren[0].Name;
             GereateListe.Tuer2.Name = alleTüren[1].Name;
             GereateListe.Tuer3.Name = alleTüren[2].Name;
             GereateListe.Tuer4.Name = alleTüren[3].Name;
             GereateListe.Tuer5.Name = alleTüren[4].Name;
             GereateListe.Tuer6.Name = alleTüren[5].Name;
             GereateListe.Tuer7.Name = alleTüren[6].Name;
             GereateListe.Tuer8.Name = alleTüren[7].Name;

                // Saves first, then notifies and refreshes the tree so the view shows what was
                // written.
                savePropertiesToXML();


                OnPropertyChanged("GereateListe");
                ViewModelUpdateController.Instance.updateFullTreeViewandSetToIndexAgain();
        }

        public void loadDefaultGeräteliste()
        {
                // The RC list and the BIM model are replaced whole with their default values.
                System.ComponentModel.BindingList<RCModel> alleRcs = manager.ladeRCs(XMLTypes.defaultXML);
                GereateListe.RCListeListModel.RcListe = alleRcs;

                BIM650Model alleBims = manager.ladeBIM(XMLTypes.defaultXML);
                GereateListe.BIMViewModel.BIM = alleBims;

                ECModel alleEnrysentrale = manager.ladeEC(XMLTypes.defaultXML);
                // The EC counts as connected when IsConnectedwithECE is true in the default data,
                // or otherwise when IsConnected is true.
                GereateListe.ECViewModel.Ec.IsConnected = alleEnrysentrale.IsConnectedwithECE;

            if (GereateListe.ECViewModel.Ec.IsConnected == false)
            {
                    GereateListe.ECViewModel.Ec.IsConnected = alleEnrysentrale.IsConnected;
            }
           
                // Doors work the reverse way of loadDefaultTür: each door object is replaced by
                // its default, but the current name is kept first and written back. Example: a
                // Tuer1 renamed by the user keeps that name, while every other setting comes from
                // the default XML.
                String itemValue = "";
                TürModel[] alleTüren = manager.ladeTüren(XMLTypes.defaultXML);
                itemValue = GereateListe.Tuer1.Name;
                GereateListe.Tuer1 = alleTüren[0];
                GereateListe.Tuer1.Name = itemValue;

                itemValue = GereateListe.Tuer2.Name;
                GereateListe.Tuer2 = alleTüren[1];
                GereateListe.Tuer2.Name = itemValue;

                itemValue = GereateListe.Tuer3.Name;
                GereateListe.Tuer3 = alleTüren[2];
                GereateListe.Tuer3.Name = itemValue;

                itemValue = GereateListe.Tuer4.Name;
                GereateListe.Tuer4 = alleTüren[3];
                GereateListe.Tuer4.Name = itemValue;

                itemValue = GereateListe.Tuer5.Name;
                GereateListe.Tuer5 = alleTüren[4];
                GereateListe.Tuer5.Name = itemValue;

                itemValue = GereateListe.Tuer6.Name;
                GereateListe.Tuer6 = alleTüren[5];
                GereateListe.Tuer6.Name = itemValue;


                itemValue = GereateListe.Tuer7.Name;
                GereateListe.Tuer7 = alleTüren[6];
                GereateListe.Tuer7.Name = itemValue;

                itemValue = GereateListe.Tuer8.Name;
                GereateListe.Tuer8 = alleTüren[7];
                GereateListe.Tuer8.Name = itemValue;

            
                // Same save, notify and refresh order as loadDefaultTür.
                savePropertiesToXML();


                OnPropertyChanged("GereateListe");

                ViewModelUpdateController.Instance.updateFullTreeViewandSetToIndexAgain();
       
           
        }

        public void setBack()
        {
            // Reloads the whole device list from the original XML, replacing the in-memory list
            // object.
            LadeGeräte(XMLTypes.orginalXML);
            OnPropertyChanged("GereateListe");


            ViewModelUpdateController.Instance.updateFullTreeViewandSetToIndexAgain();

        }


        public void setBackTüren()
        {
            // Same steps as setBack: the door data is reloaded as part of the whole device list.
            LadeGeräte(XMLTypes.orginalXML);
            OnPropertyChanged("GereateListe");


            ViewModelUpdateController.Instance.updateFullTreeViewandSetToIndexAgain();

        }

        /// <summary>
        /// Has no body; command id 13 in buildSiteCommands is bound to it.
        /// </summary>
        public void loadDefault()
        {
          
        }

        /// <summary>
        /// Empty action for commands that do nothing when run, such as id 100 and any id without
        /// its own branch.
        /// </summary>
        public void nothing()
        {

        }

       public void updateToolbarCommands(TabNamen tabname)
       {
           // Each case replaces ToolbarCommands and then asks the update controller to refresh the
           // toolbar. Setup uses the setup view model's own commands and help index "2450". The
           // other cases rebuild the commands from XML, and those builders set HelpIndex to
           // "1100".
           switch (tabname)
           {
               case TabNamen.Setup:
                   {
                       ToolbarCommands = SetupViewModel.SiteCommands;
                       HelpIndex = "2450";
                       _updatecontroller.updateSiteCommendsInToolbar();
                       break;
                   }
               case TabNamen.Türnamen:
                   {
                       ToolbarCommands = buildSiteCommandsTürliste(BRIVOTO64LifeCircleManager.Instance.CurrentUser);
                       HelpIndex = HelpIndex;
                       _updatecontroller.updateSiteCommendsInToolbar();
                       break;
                   }
               case TabNamen.Geräteliste:
                   {
                       ToolbarCommands = buildSiteCommands(BRIVOTO64LifeCircleManager.Instance.CurrentUser);
                       HelpIndex = HelpIndex;
                       _updatecontroller.updateSiteCommendsInToolbar();
                        break;
                   }

               default:
                   {
                       ToolbarCommands = buildSiteCommands(BRIVOTO64LifeCircleManager.Instance.CurrentUser);
                       HelpIndex = HelpIndex;
                       _updatecontroller.updateSiteCommendsInToolbar();
                       break;
                   }
           
           }
       }

    /// <summary>
    /// Builds one CommandViewModel per child node of the command bar config for the current user,
    /// with the label looked up in the GUI property file using the Beschreibung text as key. Every
    /// node needs an id attribute and Beschreibung, Icon1 and HilfeIndex elements. Ids 10, 11, 13
    /// and 17 also read an enable attribute, and the fallback branch reads VisibleText,
    /// VisibleImageFull and VisibleImage. A missing attribute or element makes the lookup throw.
    /// </summary>
    private ObservableCollection<CommandViewModel> buildSiteCommands(UserMode modus)
    {
       


        HelpIndex = "1100";

        ObservableCollection<CommandViewModel> siteCommands = new ObservableCollection<CommandViewModel>();
        CommandViewModel cmd = null;




        XmlNode MenuBarCollon = _myConfigProvider.getCommandBarConfig(BRIVOTO64LifeCircleManager.Instance.CurrentUser);

        foreach (XmlNode xmlnode in MenuBarCollon.ChildNodes)
        {

            // Ids 10 and 11 open the VA bus read and write selection; their RelayCommand can
            // execute only while the bus is connected, checked each time it is queried.
            if (xmlnode.Attributes["id"].Value == "10")
            {
                String labeltext = GlobalHelpers.getFromProperties(xmlnode.SelectNodes("Beschreibung").Item(0).InnerText, GlobalHelpers.PropertyDatei.GUI);

                cmd = new CommandViewModel(
                               labeltext,
                               new RelayCommand(param => _commandController.openLeseVaBusAuswahl(),   param => VABusController.Instance.IstVerbunden),
                               xmlnode.Attributes["enable"].Value);

            }

            else if (xmlnode.Attributes["id"].Value == "11")
            {
                String labeltext= GlobalHelpers.getFromProperties(xmlnode.SelectNodes("Beschreibung").Item(0).InnerText, GlobalHelpers.PropertyDatei.GUI);
                cmd = new CommandViewModel(
                            labeltext,
                            new RelayCommand(param => _commandController.openSchreibeVaBusAuswahl(), param => VABusController.Instance.IstVerbunden),
                            xmlnode.Attributes["enable"].Value);
            }

            else if (xmlnode.Attributes["id"].Value == "13")
            {
                String labeltext = GlobalHelpers.getFromProperties(xmlnode.SelectNodes("Beschreibung").Item(0).InnerText, GlobalHelpers.PropertyDatei.GUI);
                // Id 13 runs loadDefault.
                cmd = new CommandViewModel(labeltext, new RelayCommand(param => loadDefault()), xmlnode.Attributes["enable"].Value);
            }

            else if (xmlnode.Attributes["id"].Value == "17")
            {
                String labeltext = GlobalHelpers.getFromProperties(xmlnode.SelectNodes("Beschreibung").Item(0).InnerText, GlobalHelpers.PropertyDatei.GUI);
                // Id 17 restores the default device list through loadDefaultGeräteliste.
                cmd = new CommandViewModel(labeltext, new RelayCommand(param => loadDefaultGeräteliste()), xmlnode.Attributes["enable"].Value);
            }

            else if (xmlnode.Attributes["id"].Value == "100")
            {
                String labeltext = GlobalHelpers.getFromProperties(xmlnode.SelectNodes("Beschreibung").Item(0).InnerText, GlobalHelpers.PropertyDatei.GUI);
                // Id 100 is always disabled with width 20; its text and full-image visibility come
                // from the XML.
                cmd = new CommandViewModel(labeltext, new RelayCommand(param => nothing()));
                cmd.EnableDisableCommand = false;
                cmd.StandardBild = "/BRIVOTO602-02;component/" + xmlnode.SelectNodes("Icon1").Item(0).InnerText;
                cmd.HilfeIndex = xmlnode.SelectNodes("HilfeIndex").Item(0).InnerText;
                cmd.Width = "20";
                cmd.VisibTypeTextBox = GlobalHelpers.stringtoBool(xmlnode.SelectNodes("VisibleText").Item(0).InnerText);
                cmd.VisibTypeImageFull = GlobalHelpers.stringtoBool(xmlnode.SelectNodes("VisibleImageFull").Item(0).InnerText);
               
            }
        
            else if (xmlnode.Attributes["id"].Value == "8")
            {            
                cmd = new CommandViewModel(GlobalHelpers.getFromProperties(xmlnode.SelectNodes("Beschreibung").Item(0).InnerText, GlobalHelpers.PropertyDatei.GUI), new RelayCommand(param => CommandController.Instance.openFirmwareUpdateDialog()));
                // The firmware entry's enabled state is fixed when the toolbar is built, unlike
                // ids 10 and 11, so it changes only after updateToolbarCommands runs again.
                if (GeräteAccessNodeController.Instance.GetAccessForControl(ZalnoZo.Data.Globals.FIRMWAREUPDATE_EXPERT) && VABusController.Instance.IstVerbunden)
                {                
                        cmd.EnableDisableCommand = true;
                    
                }

                else
                {
                    cmd.EnableDisableCommand = false;
                }

                cmd.StandardBild = "/BRIVOTO602-02;component/" + xmlnode.SelectNodes("Icon1").Item(0).InnerText;
                cmd.HilfeIndex = xmlnode.SelectNodes("HilfeIndex").Item(0).InnerText;
                cmd.HilfeIndex = xmlnode.SelectNodes("HilfeIndex").Item(0).InnerText;

            }

            else
            { 
                String labeltext = GlobalHelpers.getFromProperties(xmlnode.SelectNodes("Beschreibung").Item(0).InnerText, GlobalHelpers.PropertyDatei.GUI);
                // Any other id gets a disabled command that runs nothing, with its visibility
                // flags read from the XML.
                cmd = new CommandViewModel(labeltext, new RelayCommand(param => nothing()), "false");
                cmd.StandardBild = "/BRIVOTO602-02;component/" + xmlnode.SelectNodes("Icon1").Item(0).InnerText;
                cmd.HilfeIndex = xmlnode.SelectNodes("HilfeIndex").Item(0).InnerText;
                cmd.VisibTypeTextBox = GlobalHelpers.stringtoBool(xmlnode.SelectNodes("VisibleText").Item(0).InnerText);
                cmd.VisibTypeImageFull = GlobalHelpers.stringtoBool(xmlnode.SelectNodes("VisibleImageFull").Item(0).InnerText);
                cmd.VisibTypeImage = GlobalHelpers.stringtoBool(xmlnode.SelectNodes("VisibleImage").Item(0).InnerText);


            }


            // For every command, the id, icon path and help index are set here from the node,
            // after the branch, overwriting any values the branch set.
            cmd.Id = xmlnode.Attributes["id"].Value;
            cmd.StandardBild = "/BRIVOTO602-02;component/" + xmlnode.SelectNodes("Icon1").Item(0).InnerText;
            cmd.HilfeIndex = xmlnode.SelectNodes("HilfeIndex").Item(0).InnerText;           

            siteCommands.Add(cmd);
            cmd = null;

        
        

        }

        return siteCommands;
    }

    /// <summary>
    /// Same node loop as buildSiteCommands, used for the door-name tab. Id 17 restores default door
    /// names through loadDefaultTür, and id 13 has no branch, so it falls into the disabled
    /// fallback.
    /// </summary>
    private ObservableCollection<CommandViewModel> buildSiteCommandsTürliste(UserMode modus)
    {

 

        HelpIndex = "1100";



        ObservableCollection<CommandViewModel> siteCommands = new ObservableCollection<CommandViewModel>();
        CommandViewModel cmd = null;


        XmlNode MenuBarCollon = _myConfigProvider.getCommandBarConfig(BRIVOTO64LifeCircleManager.Instance.CurrentUser);

        foreach (XmlNode xmlnode in MenuBarCollon.ChildNodes)
        {

            if (xmlnode.Attributes["id"].Value == "10")
            {
                String labeltext = GlobalHelpers.getFromProperties(xmlnode.SelectNodes("Beschreibung").Item(0).InnerText, GlobalHelpers.PropertyDatei.GUI);

                cmd = new CommandViewModel(
                               labeltext,
                               new RelayCommand(param => _commandController.openLeseVaBusAuswahl(), param => VABusController.Instance.IstVerbunden),
                               xmlnode.Attributes["enable"].Value);

            }

            else if (xmlnode.Attributes["id"].Value == "11")
            {
                String labeltext = GlobalHelpers.getFromProperties(xmlnode.SelectNodes("Beschreibung").Item(0).InnerText, GlobalHelpers.PropertyDatei.GUI);
                cmd = new CommandViewModel(
                            labeltext,
                            new RelayCommand(param => _commandController.openSchreibeVaBusAuswahl(), param => VABusController.Instance.IstVerbunden),
                            xmlnode.Attributes["enable"].Value);
            }

            else if (xmlnode.Attributes["id"].Value == "17")
            {
                String labeltext = GlobalHelpers.getFromProperties(xmlnode.SelectNodes("Beschreibung").Item(0).InnerText, GlobalHelpers.PropertyDatei.GUI);
                cmd = new CommandViewModel(labeltext, new RelayCommand(param => loadDefaultTür()), xmlnode.Attributes["enable"].Value);
            }

            else if (xmlnode.Attributes["id"].Value == "100")
            {
                String labeltext = GlobalHelpers.getFromProperties(xmlnode.SelectNodes("Beschreibung").Item(0).InnerText, GlobalHelpers.PropertyDatei.GUI);
                cmd = new CommandViewModel(labeltext, new RelayCommand(param => nothing()));
                cmd.EnableDisableCommand = false;
                cmd.StandardBild = "/BRIVOTO602-02;component/" + xmlnode.SelectNodes("Icon1").Item(0).InnerText;
                cmd.HilfeIndex = xmlnode.SelectNodes("HilfeIndex").Item(0).InnerText;
                cmd.Width = "20";
                cmd.VisibTypeTextBox = GlobalHelpers.stringtoBool(xmlnode.SelectNodes("VisibleText").Item(0).InnerText);
                cmd.VisibTypeImageFull = GlobalHelpers.stringtoBool(xmlnode.SelectNodes("VisibleImageFull").Item(0).InnerText);
            }

            else if (xmlnode.Attributes["id"].Value == "8")
            {
                cmd = new CommandViewModel(GlobalHelpers.getFromProperties(xmlnode.SelectNodes("Beschreibung").Item(0).InnerText, GlobalHelpers.PropertyDatei.GUI), new RelayCommand(param => CommandController.Instance.openFirmwareUpdateDialog()));
                if (GeräteAccessNodeController.Instance.GetAccessForControl(ZalnoZo.Data.Globals.FIRMWAREUPDATE_EXPERT) && VABusController.Instance.IstVerbunden)
                {
                    cmd.EnableDisableCommand = true;

                }

                else
                {
                    cmd.EnableDisableCommand = false;
                }

                cmd.StandardBild = "/BRIVOTO602-02;component/" + xmlnode.SelectNodes("Icon1").Item(0).InnerText;
                cmd.HilfeIndex = xmlnode.SelectNodes("HilfeIndex").Item(0).InnerText;
                cmd.HilfeIndex = xmlnode.SelectNodes("HilfeIndex").Item(0).InnerText;
            }

            else
            {
                String labeltext = GlobalHelpers.getFromProperties(xmlnode.SelectNodes("Beschreibung").Item(0).InnerText, GlobalHelpers.PropertyDatei.GUI);
                cmd = new CommandViewModel(labeltext, new RelayCommand(param => nothing()), "false");
                cmd.StandardBild = "/BRIVOTO602-02;component/" + xmlnode.SelectNodes("Icon1").Item(0).InnerText;
                cmd.HilfeIndex = xmlnode.SelectNodes("HilfeIndex").Item(0).InnerText;
                cmd.VisibTypeTextBox = GlobalHelpers.stringtoBool(xmlnode.SelectNodes("VisibleText").Item(0).InnerText);
                cmd.VisibTypeImageFull = GlobalHelpers.stringtoBool(xmlnode.SelectNodes("VisibleImageFull").Item(0).InnerText);
                cmd.VisibTypeImage = GlobalHelpers.stringtoBool(xmlnode.SelectNodes("VisibleImage").Item(0).InnerText);


            }


            // As in buildSiteCommands, these common settings override the branch values.
            cmd.Id = xmlnode.Attributes["id"].Value;
            cmd.StandardBild = "/BRIVOTO602-02;component/" + xmlnode.SelectNodes("Icon1").Item(0).InnerText;
            cmd.HilfeIndex = xmlnode.SelectNodes("HilfeIndex").Item(0).InnerText;

            siteCommands.Add(cmd);
            cmd = null;




        }
        return siteCommands;
    }

    }
}
