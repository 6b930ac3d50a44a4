/*
 * View model for the COM-connected page. It owns an entries view model and a diagnostics view
 * model, both created for the COM connection, plus its own toolbar commands built from the current
 * user's command-bar configuration. The constructor restores the last selected tab from the shared
 * update controller and chooses the matching toolbar. updateToolbarCommands then switches
 * ToolbarCommands and HelpIndex between the page's own commands and those of a child view model.
 * After each switch it asks the update controller to refresh the shared toolbar.
 */
using System;
using System.Collections.ObjectModel;
using ZalnoZo.Data;
using ZalnoZo.DataAccess;
using ZalnoZo.Helpers;
using ZalnoZo.Controller;
using System.Windows.Forms;

using ZalnoZo.ViewModel.Ruffunktionen.RCDIM;
using ZalnoZo.ViewModel.Ruffunktionen.RCDRM;


namespace ZalnoZo.ViewModel.Ruffunktionen.RCCOM
{
    class RCCOMViewModel : WorkspaceViewModel
    {
        /// <summary>
        /// Built once in the constructor; the Default and fallback branches of
        /// updateToolbarCommands reuse this same collection rather than building a new one.
        /// </summary>
        private ObservableCollection<CommandViewModel> _siteCommands;
        /// <summary>
        /// Each of these fields is the shared singleton instance, captured when the view model is
        /// constructed.
        /// </summary>
        private ConfigProvider _myConfigProvider = ConfigProvider.Instance;
        private XMLProjectdataManager manager = XMLProjectdataManager.Instance;
        private ViewModelUpdateController _updatecontroller = ViewModelUpdateController.Instance;
        private CommandController _commandcontroller = CommandController.Instance;

        
        /// <summary>
        /// The setter raises change notification, so bindings pick up a replaced entries view
        /// model.
        /// </summary>
        public RC_DIMDRMCOMEinträgeViewModel EinträgeViewModel
        {
            get
            {
                return _einträgeViewModel;
            }
            set
            {
                _einträgeViewModel = value;
                this.OnPropertyChanged("EinträgeViewModel");
            }
        }

        /// <summary>
        /// The entries view model is created for the COM connection, as is the diagnostics view
        /// model below.
        /// </summary>
        private RC_DIMDRMCOMEinträgeViewModel _einträgeViewModel = new RC_DIMDRMCOMEinträgeViewModel(Globals.Geräteanschlüsse.COM);

        /// <summary>
        /// Unlike EinträgeViewModel, this setter raises no change notification, so a replacement is
        /// not pushed to bindings.
        /// </summary>
        public RCDRMDiagnoseViewModel RCDRMDiagnoseViewModel
        {
            get
            {
                return _RCDRMDiagnoseViewModel;
            }
            set
            {
                _RCDRMDiagnoseViewModel = value;
            }
        }

        /// <summary>
        /// Field initialisers run before the constructor body, so both child view models already
        /// exist when the constructor calls updateToolbarCommands.
        /// </summary>
        private RCDRMDiagnoseViewModel _RCDRMDiagnoseViewModel = new RCDRMDiagnoseViewModel(Globals.Geräteanschlüsse.COM);
 
        public ObservableCollection<CommandViewModel> SiteCommands
        {
            get { return _siteCommands; }
            set { _siteCommands = value; }
        }

        public RCCOMViewModel
            ()
        {
            // This is the page's own help index. Child branches overwrite it with their own value,
            // and the Default branch keeps whatever value is current at that point.
            this.HelpIndex = "5500";
            // The modus argument is passed, but buildSiteCommands reads the current user again by
            // itself.
            this._siteCommands = buildSiteCommands(BRIVOTO64LifeCircleManager.Instance.CurrentUser);

            // The toolbar is chosen here only when both the update controller and its main view
            // model report a current tab controller. Otherwise ToolbarCommands stays unset until
            // updateToolbarCommands is called.
            if (this._updatecontroller.CurrentTabController != null && this._updatecontroller.Mainviewmodel.CurrentTabController != null)
            {
                // Takes the tab index and tab item last recorded by the shared update controller,
                // so the page reopens on that tab.
                this.SelectedTabIndex = this._updatecontroller.SelectedTab;
                this.SelectedTab = this._updatecontroller.LastSelectedTabItem;


                if (this.SelectedTab != null)
                {
                    // The tab's name is converted to the tab-name enum. Only Eingabeformular and
                    // Diagnoseanzeige select a child's commands; every other value ends up in the
                    // page's own set.
                    this.updateToolbarCommands(GlobalHelpers.getTabnamesasEnum(this.SelectedTab.Name));
                }
                else 
                {
                    this.updateToolbarCommands(Globals.TabNamen.Default);
                }
            }
        }

        public void loadDefault()
        {
        }

        public void setBack()
        {
        }


      
        public void LadeGeräte(Globals.XMLTypes ConfigOrDefault)
        {
        }

        public void savePropertiesToXML()
        {
        }

        /// <summary>
        /// Reads the command-bar node for the current user and creates one CommandViewModel per
        /// child node, choosing the branch by its id attribute. Every child node needs an id
        /// attribute and Beschreibung, Icon1 and HilfeIndex elements. Ids 10, 11, 13 and 17 also
        /// need an enable attribute, and the other branches read the Visible* elements.
        /// </summary>
        private ObservableCollection<CommandViewModel> buildSiteCommands(Globals.UserMode modus)
        {
            ObservableCollection<CommandViewModel> _commands = new ObservableCollection<CommandViewModel>();
            CommandViewModel command = null;
            System.Xml.XmlNode _ourconfigHead = _myConfigProvider.getCommandBarConfig(BRIVOTO64LifeCircleManager.Instance.CurrentUser);

            foreach (System.Xml.XmlNode CommandBarConfig in _ourconfigHead.ChildNodes)
            {
                // Ids 10 and 11 open the read and write bus selection. Their can-execute delegate
                // checks the VABusController connection, so they are only executable while
                // connected.
                if (CommandBarConfig.Attributes["id"].Value == "10")
                {
                    // The Beschreibung text serves as a key, and its display text is looked up in
                    // the GUI properties.
                    String Display = GlobalHelpers.getFromProperties(CommandBarConfig.SelectNodes("Beschreibung").Item(0).InnerText, GlobalHelpers.PropertyDatei.GUI);
                    command = new CommandViewModel(Display, new RelayCommand(param => _commandcontroller.openLeseVaBusAuswahl(), param => VABusController.Instance.IstVerbunden), CommandBarConfig.Attributes["enable"].Value);
                }
                else if (CommandBarConfig.Attributes["id"].Value == "11")
                {
                    String Display = GlobalHelpers.getFromProperties(CommandBarConfig.SelectNodes("Beschreibung").Item(0).InnerText, GlobalHelpers.PropertyDatei.GUI);
                    command = new CommandViewModel(Display, new RelayCommand(param => _commandcontroller.openSchreibeVaBusAuswahl(), param => VABusController.Instance.IstVerbunden), CommandBarConfig.Attributes["enable"].Value);
                }
                else if (CommandBarConfig.Attributes["id"].Value == "13")
                {
                    String Display = GlobalHelpers.getFromProperties(CommandBarConfig.SelectNodes("Beschreibung").Item(0).InnerText, GlobalHelpers.PropertyDatei.GUI);
                    // Ids 13 and 17 are bound to loadDefault and setBack; their enable state comes
                    // from the enable attribute text.
                    command = new CommandViewModel(Display,  new RelayCommand(param => loadDefault()), CommandBarConfig.Attributes["enable"].Value);
                }
                else if (CommandBarConfig.Attributes["id"].Value == "17")
                {
                    String Display = GlobalHelpers.getFromProperties(CommandBarConfig.SelectNodes("Beschreibung").Item(0).InnerText, GlobalHelpers.PropertyDatei.GUI);
                    command = new CommandViewModel(Display, new RelayCommand(param => setBack()), CommandBarConfig.Attributes["enable"].Value);
                }
                else if (CommandBarConfig.Attributes["id"].Value == "100")
                {
                    String Display = GlobalHelpers.getFromProperties(CommandBarConfig.SelectNodes("Beschreibung").Item(0).InnerText, GlobalHelpers.PropertyDatei.GUI);
                    // Id 100 becomes a 20-wide entry whose command runs nothing and has
                    // EnableDisableCommand set to false. Its text and full-image visibility are
                    // read from the configuration.
                    command = new CommandViewModel(Display, new RelayCommand(param => nothing()));
                    command.EnableDisableCommand = false;
                    command.StandardBild = "/BRIVOTO602-02;component/" + CommandBarConfig.SelectNodes("Icon1").Item(0).InnerText;
                    command.HilfeIndex = CommandBarConfig.SelectNodes("HilfeIndex").Item(0).InnerText;
                    command.Width = "20";
                    command.VisibTypeTextBox = GlobalHelpers.stringtoBool(CommandBarConfig.SelectNodes("VisibleText").Item(0).InnerText);
                    command.VisibTypeImageFull = GlobalHelpers.stringtoBool(CommandBarConfig.SelectNodes("VisibleImageFull").Item(0).InnerText);
                }
                else
                {
                    String Display = GlobalHelpers.getFromProperties(CommandBarConfig.SelectNodes("Beschreibung").Item(0).InnerText, GlobalHelpers.PropertyDatei.GUI);
                    // Any other id gets a command that runs nothing, with enable fixed to "false"
                    // whatever the configuration says. This branch also reads the VisibleImage
                    // flag.
                    command = new CommandViewModel(Display, new RelayCommand(param => nothing()), "false");
                    command.StandardBild = "/BRIVOTO602-02;component/" + CommandBarConfig.SelectNodes("Icon1").Item(0).InnerText;
                    command.HilfeIndex = CommandBarConfig.SelectNodes("HilfeIndex").Item(0).InnerText;
                    command.VisibTypeTextBox = GlobalHelpers.stringtoBool(CommandBarConfig.SelectNodes("VisibleText").Item(0).InnerText);
                    command.VisibTypeImageFull = GlobalHelpers.stringtoBool(CommandBarConfig.SelectNodes("VisibleImageFull").Item(0).InnerText);
                    command.VisibTypeImage = GlobalHelpers.stringtoBool(CommandBarConfig.SelectNodes("VisibleImage").Item(0).InnerText);
                }


                // These three assignments apply to every entry after its branch, so they rewrite
                // the image path and help index already set in the id 100 and fallback branches
                // with the same values. The image path is the component prefix followed by the
                // Icon1 text.
                command.Id = CommandBarConfig.Attributes["id"].Value;
                command.StandardBild = "/BRIVOTO602-02;component/" + CommandBarConfig.SelectNodes("Icon1").Item(0).InnerText;
                command.HilfeIndex = CommandBarConfig.SelectNodes("HilfeIndex").Item(0).InnerText;
                _commands.Add(command);
                command = null;
            }

            return _commands;
        }

        /// <summary>
        /// Selects which command collection and help index the shared toolbar shows for the given
        /// tab name. Each branch ends with updateSiteCommendsInToolbar, after both values have been
        /// assigned, so the refresh reads the new ones.
        /// </summary>
        public void updateToolbarCommands(Globals.TabNamen tabname)
        {
            switch (tabname)
            {
                case Globals.TabNamen.Eingabeformular:
                        // This reuses the child's existing SiteCommands collection instead of
                        // building a new one.
                        this.ToolbarCommands = _einträgeViewModel.SiteCommands;
                        this.HelpIndex = _einträgeViewModel.HelpIndex;
                        this._updatecontroller.updateSiteCommendsInToolbar();
                    break;

                case Globals.TabNamen.Diagnoseanzeige:
                        this.ToolbarCommands = RCDRMDiagnoseViewModel.SiteCommands;
                        this.HelpIndex = RCDRMDiagnoseViewModel.HelpIndex;
                        this._updatecontroller.updateSiteCommendsInToolbar();
                    break;

                case Globals.TabNamen.Default:
						this.ToolbarCommands = _siteCommands;
						// The self-assignment keeps the current HelpIndex, which may still be a
						// child's value left from an earlier tab switch.
						this.HelpIndex = this.HelpIndex;
                        this._updatecontroller.updateSiteCommendsInToolbar();
                    break;

                default:
                        // Any tab name not handled above, including names used by other pages,
                        // behaves like Default.
                        this.ToolbarCommands = _siteCommands;
                        this.HelpIndex = this.HelpIndex;
                        this._updatecontroller.updateSiteCommendsInToolbar();
                    break;
            }
        }
    }
}
