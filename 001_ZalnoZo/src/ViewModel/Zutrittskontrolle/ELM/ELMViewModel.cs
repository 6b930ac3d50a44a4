/*
 * Builds the command bar for this access-control page from the XML command-bar configuration, and
 * points the toolbar at the card list view model it holds. The constructor first builds
 * SiteCommands. Then, if the shared update controller has a tab controller, it restores the last
 * selected tab and calls updateToolbarCommands. The toolbar commands and help index come from the
 * held ECELMKartenViewModel, so replacing it through the property changes what the next update
 * shows. Shared state lives in singletons: the command controller, config provider and update
 * controller.
 */
using System.Collections.ObjectModel;
using System.Windows;
using ZalnoZo.DataAccess;
using ZalnoZo.Controller;
using static ZalnoZo.Data.Globals;
using System.Xml;
using System.Windows.Controls;
using ZalnoZo.Helpers;
using System.Windows.Threading;
using ZalnoZo.View;


namespace ZalnoZo.ViewModel.Zutrittskontrolle.ELM
{
    class ELMViewModel : WorkspaceViewModel
    {
        #region Private Members
        /// <summary>
        /// XML Projektdaten Manager
        /// </summary>
        private XMLProjectdataManager _projectManager = XMLProjectdataManager.Instance;
        private CommandController _commandcontroller = CommandController.Instance;
        private ConfigProvider _myConfigProvider = ConfigProvider.Instance;
        private ViewModelUpdateController _updatecontroller = ViewModelUpdateController.Instance;
        private ObservableCollection<CommandViewModel> _siteCommands;

        /// <summary>
        /// Card list view model whose SiteCommands and HelpIndex feed the toolbar in
        /// updateToolbarCommands.
        /// </summary>
        private ECELMKartenViewModel _ECCOMEinträgeViewModel = new ECELMKartenViewModel();


        #endregion

        #region Public Properties

        public ECELMKartenViewModel ECELMKartenViewModel
        {
            get
            {
                return _ECCOMEinträgeViewModel;
            }

            set
            {
                _ECCOMEinträgeViewModel = value;
                // Raises change notification so bindings pick up the new instance; the toolbar
                // only changes at the next updateToolbarCommands call.
                OnPropertyChanged("ECELMKartenViewModel");
               
            }
        }
        
    

        /// <summary>
        /// Kommandoleiste
        /// </summary>
        public ObservableCollection<CommandViewModel> SiteCommands
        {
            get
            {

                return _siteCommands;
            }
            set
            {
                // Raises no change notification, so a collection swapped in after binding is not
                // seen by bound views.
                _siteCommands = value;
            }

        }
        #endregion
        #region Konstruktor


        public ELMViewModel()
        {
            HelpIndex = "750";
           
            // Built before the tab check, so the commands exist even when no tab controller is set
            // and the toolbar is left untouched.
            _siteCommands = buildSiteCommands(BRIVOTO64LifeCircleManager.Instance.CurrentUser);
           
            //Sicherheitsabfrage falls TabController noch nicht gesetzt
            if (_updatecontroller.CurrentTabController != null && _updatecontroller.Mainviewmodel.CurrentTabController != null)
            {
            
                //Toolbar Update
                SelectedTabIndex = _updatecontroller.SelectedTab;

                // Read from the update controller before its name is used; a null tab falls back
                // to TabNamen.Default.
                SelectedTab = _updatecontroller.LastSelectedTabItem;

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

        #region Public Methods

        private ObservableCollection<CommandViewModel> buildSiteCommands(UserMode modus)
        {

            var siteCommands = new ObservableCollection<CommandViewModel>();
            CommandViewModel cvm = null;
            // The config node depends on the current user, and each child node becomes one command
            // in document order. Every child needs an id attribute and Beschreibung, Icon1 and
            // HilfeIndex elements, or the attribute lookup or Item(0).InnerText throws.
            XmlNode node = _myConfigProvider.getCommandBarConfig(BRIVOTO64LifeCircleManager.Instance.CurrentUser);


            #region ButtonText_Sprache_auswählen

            foreach (XmlNode nd in node.ChildNodes)
            {
                if (nd.Attributes["id"].Value == "10")
                {
                    // Id 10 opens the read selection. The second lambda lets the command run only
                    // while VABusController reports a connection, and the enable attribute is
                    // passed through as a string.
                    string name = GlobalHelpers.getFromProperties(nd.SelectNodes("Beschreibung").Item(0).InnerText, GlobalHelpers.PropertyDatei.GUI);
                    cvm = new CommandViewModel(name,
                    new RelayCommand(param => _commandcontroller.openLeseVaBusAuswahl()
                    , param => VABusController.Instance.IstVerbunden),
                    nd.Attributes["enable"].Value);

                }
                else if (nd.Attributes["id"].Value == "11")
                {
                    string name = GlobalHelpers.getFromProperties(nd.SelectNodes("Beschreibung").Item(0).InnerText, GlobalHelpers.PropertyDatei.GUI);
                    // Same as id 10, but opens the write selection.
                    cvm = new CommandViewModel(name,
                     new RelayCommand(param => _commandcontroller.openSchreibeVaBusAuswahl()
                    , param => VABusController.Instance.IstVerbunden),
                    nd.Attributes["enable"].Value);

                }
                else if (nd.Attributes["id"].Value == "100")
                {
                    //Space Seperator
                    string name = GlobalHelpers.getFromProperties(nd.SelectNodes("Beschreibung").Item(0).InnerText, GlobalHelpers.PropertyDatei.GUI);
                    // Id 100 is a spacer: a command that does nothing, fixed width 20, and
                    // EnableDisableCommand switched off.
                    cvm = new CommandViewModel(name, new RelayCommand(param => nothing()));

                    cvm.EnableDisableCommand = false;
                    cvm.StandardBild = "/BRIVOTO602-02;component/" + nd.SelectNodes("Icon1").Item(0).InnerText;
                    cvm.HilfeIndex = nd.SelectNodes("HilfeIndex").Item(0).InnerText;
                    cvm.Width = "20";
                    cvm.VisibTypeTextBox = GlobalHelpers.stringtoBool(nd.SelectNodes("VisibleText").Item(0).InnerText);
                    cvm.VisibTypeImageFull = GlobalHelpers.stringtoBool(nd.SelectNodes("VisibleImageFull").Item(0).InnerText);
                }

                else
                {
                    string name = GlobalHelpers.getFromProperties(nd.SelectNodes("Beschreibung").Item(0).InnerText, GlobalHelpers.PropertyDatei.GUI);
                    // Any other id becomes a placeholder with a do-nothing command and the enable
                    // value "false"; its visibility flags come from VisibleText, VisibleImageFull
                    // and VisibleImage.
                    cvm = new CommandViewModel(name, new RelayCommand(param => nothing()), "false");
                    cvm.StandardBild = "/BRIVOTO602-02;component/" + nd.SelectNodes("Icon1").Item(0).InnerText;
                    cvm.HilfeIndex = nd.SelectNodes("HilfeIndex").Item(0).InnerText;
                    cvm.VisibTypeTextBox = GlobalHelpers.stringtoBool(nd.SelectNodes("VisibleText").Item(0).InnerText);
                    cvm.VisibTypeImageFull = GlobalHelpers.stringtoBool(nd.SelectNodes("VisibleImageFull").Item(0).InnerText);
                    cvm.VisibTypeImage = GlobalHelpers.stringtoBool(nd.SelectNodes("VisibleImage").Item(0).InnerText);
                }
                // Applied to every node after the branch, so ids 10 and 11, which set no icon or
                // help index inside their branch, get them here.
                cvm.Id = nd.Attributes["id"].Value;
                cvm.StandardBild = "/BRIVOTO602-02;component/" + nd.SelectNodes("Icon1").Item(0).InnerText;
                cvm.HilfeIndex = nd.SelectNodes("HilfeIndex").Item(0).InnerText;

                siteCommands.Add(cvm);
                cvm = null;
            }

            #endregion

            return siteCommands;
        }


        public void updateToolbarCommands(TabNamen tabname)
        {

         
            // Every tab name, ECELM or not, takes the same path: the card view model's commands
            // and help index become the toolbar's, and the update controller is then asked to
            // refresh the toolbar.
            switch (tabname)
            {
                
                case TabNamen.ECELM:
                    ToolbarCommands = this.ECELMKartenViewModel.SiteCommands;
                    HelpIndex = this.ECELMKartenViewModel.HelpIndex;
                    
                    _updatecontroller.updateSiteCommendsInToolbar();
                    break;
              
                default:
                    ToolbarCommands = this.ECELMKartenViewModel.SiteCommands;
                    HelpIndex = this.ECELMKartenViewModel.HelpIndex;

                    _updatecontroller.updateSiteCommendsInToolbar();
                    break;
            }

           
        }
        #endregion

      



    }
}
