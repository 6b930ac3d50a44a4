/*
 * Backs the RC workspace, whose toolbar follows the selected tab. On the Setup tab the toolbar
 * shows the commands of an embedded DRMSetupViewModel; on any other tab it shows commands built
 * here from the current user's command-bar configuration. The constructor builds those commands
 * and replaces the setup view model. When both the update controller and the main view model have
 * a current tab controller, it also restores the last selected tab from ViewModelUpdateController
 * before choosing the toolbar. The commands for ids 13 and 17 call loadDefault and setBack, whose
 * bodies are empty, as are the other load and save methods.
 */
using System.Collections.ObjectModel;
using System.Windows;
using ZalnoZo.Controller;
using ZalnoZo.DataAccess;
using static ZalnoZo.Data.Globals;
using ZalnoZo.Helpers;
using ZalnoZo.ViewModel.Ruffunktionen.DRM;


namespace ZalnoZo.ViewModel.Ruffunktionen.RufController
{
    class RCViewModel : WorkspaceViewModel
    {
       #region Member

        ConfigProvider _myConfigProvider = ConfigProvider.Instance;
        
        XMLProjectdataManager manager = XMLProjectdataManager.Instance;

        ViewModelUpdateController _updatecontroller = ViewModelUpdateController.Instance;
        
        CommandController _commandcontroller = CommandController.Instance;




        /// <summary>
        /// Replaced again in the constructor; updateToolbarCommands reads its SiteCommands for the
        /// Setup tab.
        /// </summary>
        private DRMSetupViewModel _setupViewModel = new DRMSetupViewModel();

        public DRMSetupViewModel SetupViewModel
        {
            get { return _setupViewModel; }
            set { _setupViewModel = value; OnPropertyChanged("SetupViewModel"); }
        }

        

      

        ObservableCollection<CommandViewModel> _siteCommands;

        public ObservableCollection<CommandViewModel> SiteCommands
        {
            get { return _siteCommands; }
            // Unlike SetupViewModel, this setter raises no change notification.
            set { _siteCommands = value; }
        }

       #endregion

        #region Konstruktoren

        /// <summary>
        /// Order matters: SetupViewModel is set before updateToolbarCommands runs, because the
        /// Setup case reads SetupViewModel.SiteCommands.
        /// </summary>
        public RCViewModel()
        {
           
            HelpIndex = "2450";
            _siteCommands = buildSiteCommands(BRIVOTO64LifeCircleManager.Instance.CurrentUser);
            SetupViewModel = new DRMSetupViewModel();




            // Both tab controllers must be non-null; otherwise this constructor leaves the tab
            // selection and ToolbarCommands untouched.
            if (_updatecontroller.CurrentTabController != null && _updatecontroller.Mainviewmodel.CurrentTabController!=null)
            {
                SelectedTabIndex = _updatecontroller.SelectedTab;
                SelectedTab = _updatecontroller.LastSelectedTabItem;

                // A restored tab item is mapped to TabNamen by its Name; without one, the Default
                // toolbar is used.
                if (SelectedTab != null)
                {
                    updateToolbarCommands(GlobalHelpers.getTabnamesasEnum(SelectedTab.Name));
                }
                else
                {
                    updateToolbarCommands(TabNamen.Default);
                }

            }
            
        }




        #endregion


        #region Methoden/Funktionen

        /// <summary>
        /// Empty body, so the id "13" command runs without effect.
        /// </summary>
        public void loadDefault()
        {
        }

        /// <summary>
        /// Empty body; the id "17" command calls it.
        /// </summary>
        public void setBack()
        {
        }

        public void LadeGeräte(XMLTypes ConfigOrDefault)
        {
        }


        public void savePropertiesToXML()
        {
     
       
        }

        /// <summary>
        /// Execute target for commands that act on nothing; id "100" and unrecognised ids use it.
        /// </summary>
        public void nothing()
        {
        }

        #endregion







        #region Commands





        /// <summary>
        /// Same layout as the diagnosis view model's builder, plus ids "13" and "17", whose enable
        /// attribute is passed through. Every child needs id, Beschreibung, Icon1 and HilfeIndex.
        /// Id "100" and unknown ids also need VisibleText and VisibleImageFull, and unknown ids
        /// need VisibleImage too. A missing one throws NullReferenceException.
        /// </summary>
        private ObservableCollection<CommandViewModel> buildSiteCommands(UserMode modus)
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
                    cmd = new CommandViewModel(commandname,
                        new RelayCommand(param => _commandcontroller.openLeseVaBusAuswahl(), param => VABusController.Instance.IstVerbunden), n.Attributes["enable"].Value);
                }
                //Schreiben
                else if (n.Attributes["id"].Value == "11")
                {
                    string commandname = GlobalHelpers.getFromProperties(n.SelectNodes("Beschreibung").Item(0).InnerText, GlobalHelpers.PropertyDatei.GUI);
                    cmd = new CommandViewModel(commandname,
                        new RelayCommand(param => _commandcontroller.openSchreibeVaBusAuswahl(), param => VABusController.Instance.IstVerbunden), n.Attributes["enable"].Value);
                }


               else if (n.Attributes["id"].Value == "13")
               {
                   string commandname = GlobalHelpers.getFromProperties(n.SelectNodes("Beschreibung").Item(0).InnerText, GlobalHelpers.PropertyDatei.GUI);
                   cmd = new CommandViewModel(commandname,
                        new RelayCommand(param => loadDefault()), n.Attributes["enable"].Value);
                    
               }
               else if (n.Attributes["id"].Value == "17")
               {
                   string commandname = GlobalHelpers.getFromProperties(n.SelectNodes("Beschreibung").Item(0).InnerText, GlobalHelpers.PropertyDatei.GUI);
                   cmd = new CommandViewModel(commandname,
                       new RelayCommand(param => setBack()), n.Attributes["enable"].Value);

               }
                else if (n.Attributes["id"].Value == "100")
                {
                    string commandname = GlobalHelpers.getFromProperties(n.SelectNodes("Beschreibung").Item(0).InnerText, GlobalHelpers.PropertyDatei.GUI);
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
                    string commandname = GlobalHelpers.getFromProperties(n.SelectNodes("Beschreibung").Item(0).InnerText, GlobalHelpers.PropertyDatei.GUI);
                    cmd = new CommandViewModel(commandname,
                        new RelayCommand(param => nothing()),"false");
                    cmd.StandardBild = "/BRIVOTO602-02;component/" + n.SelectNodes("Icon1").Item(0).InnerText;
                    cmd.HilfeIndex = n.SelectNodes("HilfeIndex").Item(0).InnerText;
                    cmd.VisibTypeTextBox = GlobalHelpers.stringtoBool(n.SelectNodes("VisibleText").Item(0).InnerText);
                    cmd.VisibTypeImageFull = GlobalHelpers.stringtoBool(n.SelectNodes("VisibleImageFull").Item(0).InnerText);
                    cmd.VisibTypeImage = GlobalHelpers.stringtoBool(n.SelectNodes("VisibleImage").Item(0).InnerText); 
                    
                }
                
            
                // Shared tail for every branch: sets Id and applies the icon and help index from
                // the config node.
                cmd.Id = n.Attributes["id"].Value;
                cmd.StandardBild = "/BRIVOTO602-02;component/" + n.SelectNodes("Icon1").Item(0).InnerText;
                cmd.HilfeIndex = n.SelectNodes("HilfeIndex").Item(0).InnerText;
                cmds.Add(cmd);

                //Reseten
                cmd = null;
                
            }
            
            return cmds;
        }



        /// <summary>
        /// Swaps ToolbarCommands for the given tab and then calls updateSiteCommendsInToolbar,
        /// after the new list is assigned. Setup reuses the setup view model's collection and sets
        /// HelpIndex to "2450". Every other tab gets a freshly built collection, so commands are
        /// rebuilt from the configuration on each call and HelpIndex stays unchanged.
        /// </summary>
        public void updateToolbarCommands(TabNamen tabname)
        {
            switch (tabname)
            {

                case TabNamen.Setup:
                    ToolbarCommands = SetupViewModel.SiteCommands;
                    HelpIndex = "2450";
                    _updatecontroller.updateSiteCommendsInToolbar();
                    break;
                
                default: ToolbarCommands = buildSiteCommands(BRIVOTO64LifeCircleManager.Instance.CurrentUser);
                    _updatecontroller.updateSiteCommendsInToolbar();
                    HelpIndex = HelpIndex;
                    break;

            }
                      

        }




        #endregion
    }
}
