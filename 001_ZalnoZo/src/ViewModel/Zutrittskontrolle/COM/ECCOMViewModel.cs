/*
 * Hosts the COM tab area: it owns an ECCOMEinträgeViewModel and switches the shown toolbar between
 * that child's commands and its own. Its own toolbar is built from the current user's command bar
 * configuration and recognizes only the bus read and write commands and the gallery item, turning
 * everything else into placeholders. In the constructor, when the update controller has a current
 * tab controller, the last selected tab decides through updateToolbarCommands which toolbar and
 * help index are set. The shared ViewModelUpdateController is then asked to refresh the toolbar.
 */
using System;
using ZalnoZo.Controller;
using ZalnoZo.DataAccess;
using ZalnoZo.View.Zutrittskontrolle;
using ZalnoZo.Helpers;
using System.Xml;
using ZalnoZo.Data;
using System.Collections.ObjectModel;
using System.Windows.Forms;
using System.Windows.Controls;
using ZalnoZo.Resources;


namespace ZalnoZo.ViewModel.Zutrittskontrolle.COM
{
    class ECCOMViewModel : WorkspaceViewModel
    {
        #region Attribute

        private XMLProjectdataManager _projectManager = XMLProjectdataManager.Instance;

        private CommandController _commandcontroller = CommandController.Instance;

        private ConfigProvider _myConfigProvider = ConfigProvider.Instance;

        private ViewModelUpdateController _updatecontroller = ViewModelUpdateController.Instance;

        /// <summary>
        /// Field initializers run before the constructor body, so the child has already loaded
        /// devices and entries from the temporary XML when this constructor starts.
        /// </summary>
        private ECCOMEinträgeViewModel _ECCOMEinträgeViewModel = new ECCOMEinträgeViewModel();
               
        private ObservableCollection<CommandViewModel> _siteCommands;
        
        #endregion

        #region Properties

        /// <summary>
        /// Replacing the child notifies bindings, but ToolbarCommands keeps the old child's
        /// commands until updateToolbarCommands runs again.
        /// </summary>
        public ECCOMEinträgeViewModel ECCOMEinträgeViewModel
        {
            get { return _ECCOMEinträgeViewModel; }
            set
            {
                _ECCOMEinträgeViewModel = value;
                this.OnPropertyChanged("ECCOMEinträgeViewModel");
            }
        }

        #region CommandToolbar
        /// <summary>
        /// Built once in the constructor; the default branch of updateToolbarCommands builds a
        /// fresh collection instead of reusing this one.
        /// </summary>
        public ObservableCollection<CommandViewModel> SiteCommands
        {
            get { return _siteCommands; }
            set { _siteCommands = value; }
        }

        #endregion


        #endregion

        #region Konstruktor

        public ECCOMViewModel()
        {
            // Set first because the default branch of updateToolbarCommands leaves HelpIndex at
            // its current value, so this value is what non-ECCom tabs show.
            HelpIndex = "750";
            _siteCommands = buildSiteCommands(BRIVOTO64LifeCircleManager.Instance.CurrentUser);
                     

            // Toolbar setup runs only when both the update controller's and the main view model's
            // current tab controller are set; otherwise this constructor leaves ToolbarCommands
            // untouched.
            if (!(_updatecontroller.CurrentTabController == null) 
                && _updatecontroller.Mainviewmodel.CurrentTabController != null)
            {
                //Gibt den Index des im unterliegenden View ausgewählten Tab zurück
                SelectedTabIndex = _updatecontroller.SelectedTab;

                SelectedTab = _updatecontroller.LastSelectedTabItem;
                // A null last selected tab falls back to the Default tab name, which takes the
                // default branch of updateToolbarCommands.
                if (SelectedTab != null)
                {
                    // The tab's Name is converted to a TabNamen value; only ECCom selects the
                    // child's toolbar.
                    updateToolbarCommands(GlobalHelpers.getTabnamesasEnum(SelectedTab.Name));
                }
                else
                {
                    updateToolbarCommands(Globals.TabNamen.Default);
                }
            }
        }

        #endregion


        #region CommandToolbar
        /// <summary>
        /// Follows the same scheme as ECCOMEinträgeViewModel.buildSiteCommands but recognizes only
        /// ids 10, 11 and 100. Every other id, including the entry commands, becomes a placeholder
        /// passed "false" as its enable argument.
        /// </summary>
        private ObservableCollection<CommandViewModel> buildSiteCommands(Globals.UserMode modus)
        {
            ObservableCollection<CommandViewModel> commands = new ObservableCollection<CommandViewModel>();
            CommandViewModel cVM = null;
            XmlNode toolbarKnoten = _myConfigProvider.getCommandBarConfig(BRIVOTO64LifeCircleManager.Instance.CurrentUser);
            foreach (XmlNode command in toolbarKnoten.ChildNodes)
            {
                //COM-Port lesen...
                if (command.Attributes["id"].Value == "10")
                {
                    string ButtonString = GlobalHelpers.getFromProperties(command.SelectNodes("Beschreibung").Item(0).InnerText, GlobalHelpers.PropertyDatei.GUI);
                    cVM = new CommandViewModel(
                    ButtonString,
                    new RelayCommand(param => _commandcontroller.openLeseVaBusAuswahl(), param => VABusController.Instance.IstVerbunden), command.Attributes["enable"].Value);
                }
                //COM-Port für Schreiben öffnen
                else if (command.Attributes["id"].Value == "11")
                {
                    string ButtonString = GlobalHelpers.getFromProperties(command.SelectNodes("Beschreibung").Item(0).InnerText, GlobalHelpers.PropertyDatei.GUI);
                    cVM = new CommandViewModel(
                     ButtonString,
                    new RelayCommand(param => _commandcontroller.openSchreibeVaBusAuswahl(), param => VABusController.Instance.IstVerbunden), command.Attributes["enable"].Value);
                }
                //Galerie...
                else if (command.Attributes["id"].Value == "100")
                {
                    string ButtonString = GlobalHelpers.getFromProperties(command.SelectNodes("Beschreibung").Item(0).InnerText, GlobalHelpers.PropertyDatei.GUI);
                    cVM = new CommandViewModel(
                        ButtonString,
                    new RelayCommand(param => nothing()));
                    cVM.EnableDisableCommand = false;
                    cVM.StandardBild = "/BRIVOTO602-02;component/" + command.SelectNodes("Icon1").Item(0).InnerText;
                    cVM.HilfeIndex = command.SelectNodes("HilfeIndex").Item(0).InnerText;
                    cVM.Width = "20";
                    cVM.VisibTypeTextBox = GlobalHelpers.stringtoBool(command.SelectNodes("VisibleText").Item(0).InnerText);
                    cVM.VisibTypeImageFull = GlobalHelpers.stringtoBool(command.SelectNodes("VisibleImageFull").Item(0).InnerText);
                }

                else
                {
                    //Command für alle UserTypen gleich..
                    string ButtonString = GlobalHelpers.getFromProperties(command.SelectNodes("Beschreibung").Item(0).InnerText, GlobalHelpers.PropertyDatei.GUI);
                    cVM = new CommandViewModel(
                        ButtonString,
                    new RelayCommand(param => nothing()),"false");
                    cVM.StandardBild = "/BRIVOTO602-02;component/" + command.SelectNodes("Icon1").Item(0).InnerText;
                    cVM.HilfeIndex = command.SelectNodes("HilfeIndex").Item(0).InnerText;
                    cVM.VisibTypeTextBox = GlobalHelpers.stringtoBool(command.SelectNodes("VisibleText").Item(0).InnerText);
                    cVM.VisibTypeImageFull = GlobalHelpers.stringtoBool(command.SelectNodes("VisibleImageFull").Item(0).InnerText);
                    cVM.VisibTypeImage = GlobalHelpers.stringtoBool(command.SelectNodes("VisibleImage").Item(0).InnerText);
                }

                // Applied to every command, so each configured child needs Icon1 and HilfeIndex
                // elements, or Item(0) returns null and InnerText throws.
                cVM.Id = command.Attributes["id"].Value;
                cVM.StandardBild = "/BRIVOTO602-02;component/" + command.SelectNodes("Icon1").Item(0).InnerText;
                cVM.HilfeIndex = command.SelectNodes("HilfeIndex").Item(0).InnerText;
                commands.Add(cVM);
                cVM = null;

            }
            return commands;
        }
        #endregion

        #region Methods

        #region Update der am Tab angezeigten CommandBar

        /// <summary>
        /// For ECCom it shows the child's SiteCommands and help index; for any other tab it
        /// rebuilds this class's own commands. In both branches, updateSiteCommendsInToolbar is
        /// called only after ToolbarCommands and HelpIndex are assigned, so the refresh happens
        /// with the new values in place.
        /// </summary>
        public void updateToolbarCommands(Globals.TabNamen tabname)
        {
            switch (tabname)
            {
                case Globals.TabNamen.ECCom:
                    ToolbarCommands = ECCOMEinträgeViewModel.SiteCommands;
                    // Copies the child's help index, set in its constructor, so help for the ECCom
                    // tab follows the entry page rather than this host.
                    HelpIndex = ECCOMEinträgeViewModel.HelpIndex;

                    _updatecontroller.updateSiteCommendsInToolbar();
                    break;
                default:
                    ToolbarCommands = buildSiteCommands(BRIVOTO64LifeCircleManager.Instance.CurrentUser);
                    HelpIndex = this.HelpIndex;
                    _updatecontroller.updateSiteCommendsInToolbar();
                    break;
            }
        }


        #endregion

        #endregion
    }
}
