/*
 * Holds view models for a DRM screen, each driven by XML. One loads and resets the idle text
 * (Ruhetext) and builds its toolbar from the command-bar configuration. One loads the expert
 * settings and can overwrite them with defaults. The third is a template that repeats the same
 * toolbar pattern. Project data comes from XMLProjectdataManager, and Globals.XMLTypes picks the
 * working temp XML or the default XML; the singletons are captured in field initializers, which
 * run before each constructor body.
 */
namespace ZalnoZo.ViewModel.Ruffunktionen.DRM
{
    using ZalnoZo.Controller;
    using ZalnoZo.Data;
    using ZalnoZo.DataAccess;
    using ZalnoZo.Helpers;
    using ZalnoZo.Model.Rufkontrolle.DRM;
    using ZalnoZo.Resources;
    using ZalnoZo.ViewModel.Zutrittskontrolle;
    using System.Collections.ObjectModel;
    using System.Windows.Forms;
    using System.Xml;

    /// <summary>
    /// Edits the idle-text model and offers a toolbar whose entries are mapped from the command-bar
    /// XML by their id attribute.
    /// </summary>
    public class DRMRuhetexteViewModel : WorkspaceViewModel
    {
        ConfigProvider _myConfigProvider = ConfigProvider.Instance;

        XMLProjectdataManager _projectManager = XMLProjectdataManager.Instance;

        CommandController _commandcontroller = CommandController.Instance;

        private DRMRuhetextModel _ruheText = new DRMRuhetextModel();

        ObservableCollection<CommandViewModel> _siteCommands;

        /// <summary>
        /// The setter raises a change notification, so bindings follow when LadeGeräte swaps in a
        /// freshly loaded model.
        /// </summary>
        public DRMRuhetextModel RuheText
        {
            get
            {
                return this._ruheText;
            }

            set
            {
                this._ruheText = value;
                this.OnPropertyChanged("RuheText");
            }
        }

        public ObservableCollection<CommandViewModel> SiteCommands
        {
            get { return this._siteCommands; }
            set { this._siteCommands = value; }
        }

        /// <summary>
        /// The help topic depends on whether the RC connection is up. The toolbar is built before
        /// the working data is loaded from the temp XML.
        /// </summary>
        public DRMRuhetexteViewModel()
        {
            if (GeräteAccessNodeController.Instance.RCConnected)
            {
                this.HelpIndex = KontextHilfeText.RC_DRM_Ruhetext;
            }
            else
            {
                this.HelpIndex = KontextHilfeText.DRM_Ruhetext_sec;
            }

            this._siteCommands = this.buildSiteCommands(BRIVOTO64LifeCircleManager.Instance.CurrentUser);
            this.LadeGeräte(Globals.XMLTypes.tempXML);
        }

        /// <summary>
        /// Replaces the whole model through the RuheText setter instead of copying values into the
        /// existing instance.
        /// </summary>
        public void LadeGeräte(Globals.XMLTypes ConfigOrDefault)
        {
            this.RuheText = this._projectManager.ladeDRMRuhetext(ConfigOrDefault);
        }

        public void savePropertiesToXML()
        {
        }

        /// <summary>
        /// Reloads from the default XML into memory only; nothing is written back to the project
        /// data here.
        /// </summary>
        public void loadDefault()
        {
            this.LadeGeräte(Globals.XMLTypes.defaultXML);
        }

        /// <summary>
        /// Clears the three lines and sets TimeOut to the string "40" on the current instance, so
        /// no RuheText notification is raised by this method.
        /// </summary>
        public void setBack()
        {
            this.RuheText.Zeile1 = string.Empty;
            this.RuheText.Zeile2 = string.Empty;
            this.RuheText.Zeile3 = string.Empty;
            this.RuheText.TimeOut = "40";
        }

        /// <summary>
        /// Each child node of the command-bar configuration yields exactly one entry, in document
        /// order, so a repeated id produces repeated buttons.
        /// </summary>
        public ObservableCollection<CommandViewModel> buildSiteCommands(Globals.UserMode modus)
        {
            ObservableCollection<CommandViewModel> temp = new ObservableCollection<CommandViewModel>();
            CommandViewModel c = null;
            // The layout is looked up for the user currently logged in through
            // BRIVOTO64LifeCircleManager.
            XmlNode commandList = this._myConfigProvider.getCommandBarConfig(BRIVOTO64LifeCircleManager.Instance.CurrentUser);
            // Every child must carry an id attribute and Beschreibung, Icon1 and HilfeIndex
            // elements, because Attributes[...] and Item(0) are dereferenced without checks. The
            // entries for ids 10, 11 and 17 also need an enable attribute.
            foreach (XmlNode child in commandList.ChildNodes)
            {
                if (child.Attributes["id"].Value == "10")
                {
                    // Beschreibung holds a key that is resolved to the display label through the
                    // GUI properties file.
                    string sp = GlobalHelpers.getFromProperties(child.SelectNodes("Beschreibung").Item(0).InnerText, GlobalHelpers.PropertyDatei.GUI);
                    // The can-execute predicate ties the button to VABusController.IstVerbunden,
                    // so reading from the bus is offered only while it is connected; id 11 below
                    // does the same for writing.
                    c = new CommandViewModel(sp, new RelayCommand(param => _commandcontroller.openLeseVaBusAuswahl(), (param => VABusController.Instance.IstVerbunden)), child.Attributes["enable"].Value);
                }
                else if (child.Attributes["id"].Value == "11")
                {
                    string sp = GlobalHelpers.getFromProperties(child.SelectNodes("Beschreibung").Item(0).InnerText, GlobalHelpers.PropertyDatei.GUI);
                    c = new CommandViewModel(sp, new RelayCommand(param => _commandcontroller.openSchreibeVaBusAuswahl(), (param => VABusController.Instance.IstVerbunden)), child.Attributes["enable"].Value);
                }
                else if (child.Attributes["id"].Value == "17")
                {
                    string sp = GlobalHelpers.getFromProperties(child.SelectNodes("Beschreibung").Item(0).InnerText, GlobalHelpers.PropertyDatei.GUI);
                    // Id 17 resets the idle text through setBack and has no can-execute condition.
                    c = new CommandViewModel(sp, new RelayCommand(param => this.setBack()), child.Attributes["enable"].Value);
                }
                else if (child.Attributes["id"].Value == "100")
                {
                    string sp = GlobalHelpers.getFromProperties(child.SelectNodes("Beschreibung").Item(0).InnerText, GlobalHelpers.PropertyDatei.GUI);
                    // Id 100 gets an inert command with EnableDisableCommand off and a fixed width
                    // of "20". It reads the VisibleText and VisibleImageFull flags but not
                    // VisibleImage.
                    c = new CommandViewModel(sp, new RelayCommand(param => this.nothing()));
                    c.EnableDisableCommand = false;
                    c.StandardBild = "/BRIVOTO602-02;component/" + child.SelectNodes("Icon1").Item(0).InnerText;
                    c.HilfeIndex = child.SelectNodes("HilfeIndex").Item(0).InnerText;
                    c.Width = "20";
                    c.VisibTypeTextBox = GlobalHelpers.stringtoBool(child.SelectNodes("VisibleText").Item(0).InnerText);
                    c.VisibTypeImageFull = GlobalHelpers.stringtoBool(child.SelectNodes("VisibleImageFull").Item(0).InnerText);
                }
                else
                {
                    string sp = GlobalHelpers.getFromProperties(child.SelectNodes("Beschreibung").Item(0).InnerText, GlobalHelpers.PropertyDatei.GUI);
                    // Every id not matched above becomes a no-op entry with its enable value fixed
                    // to "false". It reads all three visibility flags.
                    c = new CommandViewModel(sp, new RelayCommand(param => this.nothing()), "false");
                    c.StandardBild = "/BRIVOTO602-02;component/" + child.SelectNodes("Icon1").Item(0).InnerText;
                    c.HilfeIndex = child.SelectNodes("HilfeIndex").Item(0).InnerText;
                    c.VisibTypeTextBox = GlobalHelpers.stringtoBool(child.SelectNodes("VisibleText").Item(0).InnerText);
                    c.VisibTypeImageFull = GlobalHelpers.stringtoBool(child.SelectNodes("VisibleImageFull").Item(0).InnerText);
                    c.VisibTypeImage = GlobalHelpers.stringtoBool(child.SelectNodes("VisibleImage").Item(0).InnerText);
                }


                // This common tail runs for every branch and overwrites StandardBild and
                // HilfeIndex even where a branch already set them. For Icon1 text "a.png" the
                // image path becomes "/BRIVOTO602-02;component/a.png".
                c.Id = child.Attributes["id"].Value;
                c.StandardBild = "/BRIVOTO602-02;component/" + child.SelectNodes("Icon1").Item(0).InnerText;
                c.HilfeIndex = child.SelectNodes("HilfeIndex").Item(0).InnerText;
                temp.Add(c);
                c = null;
            }

            return temp;
        }
    }

    /// <summary>
    /// Holds the DRM expert settings loaded from project XML and a command that resets them to the
    /// defaults.
    /// </summary>
    public class ExpertenEinstellungViewModel : MainModelNotificationClass
    {
        /// <summary>
        /// Exposes the shared menu background brush from Globals for binding.
        /// </summary>
        public System.Windows.Media.SolidColorBrush MenuebackgroundColor
        {
            get
            {
                return Globals.MENUBACKGROUND;
            }
        }

        ConfigProvider _myConfigProvider = ConfigProvider.Instance;

        XMLProjectdataManager _projectManager = XMLProjectdataManager.Instance;

        /// <summary>
        /// Also read through ExpertSettings, whose setter is the only path here that raises a
        /// change notification.
        /// </summary>
        private ExpertenEinstellungenModel _eperts = new ExpertenEinstellungenModel();

        public ExpertenEinstellungenModel ExpertSettings
        {
            get
            {
                return this._eperts;
            }

            set
            {
                this._eperts = value;
                this.OnPropertyChanged("ExpertSettings");
            }
        }

        private CommandViewModel _setDefault = new CommandViewModel();

        public CommandViewModel SetDefault
        {
            get
            {
                return this._setDefault;
            }

            set
            {
                this._setDefault = value;
            }
        }

        /// <summary>
        /// Writes the field directly, without a notification, since nothing can be bound yet during
        /// construction.
        /// </summary>
        public ExpertenEinstellungViewModel()
        {
            this._eperts = this._projectManager.ladeDRMExpertenEinstellungen(Globals.XMLTypes.tempXML);
            // SetDefault runs loadDefault, so binding a button to it restores the defaults.
            this._setDefault = new CommandViewModel("defaul", new RelayCommand(param => this.loadDefault()));
        }

        /// <summary>
        /// Copies values from a freshly loaded default model into the existing instance instead of
        /// replacing it, so any holder of the current ExpertSettings reference sees the defaults.
        /// Only these ten properties are copied.
        /// </summary>
        public void loadDefault()
        {
            ExpertenEinstellungenModel temp = this._projectManager.ladeDRMExpertenEinstellungen(Globals.XMLTypes.defaultXML);
            this.ExpertSettings.Alph_Rep_Verz = temp.Alph_Rep_Verz;
            this.ExpertSettings.BI_Alphabet = temp.BI_Alphabet;
            this.ExpertSettings.BI_Beschl_Zeich = temp.BI_Beschl_Zeich;
            this.ExpertSettings.BI_Langsam = temp.BI_Langsam;
            this.ExpertSettings.BI_Schnell = temp.BI_Schnell;
            this.ExpertSettings.BI_Schnell_Zeich = temp.BI_Schnell_Zeich;
            this.ExpertSettings.BI_Viele_Einträge = temp.BI_Viele_Einträge;
            this.ExpertSettings.BI_WenigEint = temp.BI_WenigEint;
            this.ExpertSettings.BILangsamZeich = temp.BILangsamZeich;
            this.ExpertSettings.Repeat_Mode = temp.Repeat_Mode;
        }
    }

    /// <summary>
    /// Template with the same singleton fields and toolbar pattern as the idle-text view model,
    /// with ids 10, 13 and 17 bound to the local methods.
    /// </summary>
    public class ViewModelVorlage : WorkspaceViewModel
    {
        ConfigProvider _myConfigProvider = ConfigProvider.Instance;

        XMLProjectdataManager manager = XMLProjectdataManager.Instance;

        ObservableCollection<CommandViewModel> _siteCommands;

        public ObservableCollection<CommandViewModel> SiteCommands
        {
            get { return this._siteCommands; }
            set { this._siteCommands = value; }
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
        /// No-op target for toolbar entries that do nothing when executed.
        /// </summary>
        public void nothing()
        {
        }

        /// <summary>
        /// Same node walk and XML requirements as in the idle-text view model, but the layout is
        /// taken for the passed modus. Id 10 is inert, id 13 reloads defaults, id 17 runs setBack,
        /// and any other id becomes a disabled no-op.
        /// </summary>
        private ObservableCollection<CommandViewModel> buildSiteCommands(Globals.UserMode modus)
        {
            ObservableCollection<CommandViewModel> temp = new ObservableCollection<CommandViewModel>();
            CommandViewModel c = null;
            XmlNode commandList = this._myConfigProvider.getCommandBarConfig(modus);
            foreach (XmlNode child in commandList.ChildNodes)
            {
                if (child.Attributes["id"].Value == "10")
                {
                    string sp = GlobalHelpers.getFromProperties(child.SelectNodes("Beschreibung").Item(0).InnerText, GlobalHelpers.PropertyDatei.GUI);
                    c = new CommandViewModel(sp, new RelayCommand(param => this.nothing()), child.Attributes["enable"].Value);
                }
                else if (child.Attributes["id"].Value == "13")
                {
                    string sp = GlobalHelpers.getFromProperties(child.SelectNodes("Beschreibung").Item(0).InnerText, GlobalHelpers.PropertyDatei.GUI);
                    c = new CommandViewModel(sp, new RelayCommand(param => this.loadDefault()), child.Attributes["enable"].Value);
                }
                    else if (child.Attributes["id"].Value == "17")
                {
                    string sp = GlobalHelpers.getFromProperties(child.SelectNodes("Beschreibung").Item(0).InnerText, GlobalHelpers.PropertyDatei.GUI);
                    c = new CommandViewModel(sp, new RelayCommand(param => this.setBack()), child.Attributes["enable"].Value);
                }
                else
                {
                    string sp = GlobalHelpers.getFromProperties(child.SelectNodes("Beschreibung").Item(0).InnerText, GlobalHelpers.PropertyDatei.GUI);
                    c = new CommandViewModel(sp, new RelayCommand(param => this.nothing()), "false");
                    c.StandardBild = "/BRIVOTO602-02;component/" + child.SelectNodes("Icon1").Item(0).InnerText;
                    c.HilfeIndex = child.SelectNodes("HilfeIndex").Item(0).InnerText;
                    c.VisibTypeTextBox = GlobalHelpers.stringtoBool(child.SelectNodes("VisibleText").Item(0).InnerText);
                    c.VisibTypeImageFull = GlobalHelpers.stringtoBool(child.SelectNodes("VisibleImageFull").Item(0).InnerText);
                    c.VisibTypeImage = GlobalHelpers.stringtoBool(child.SelectNodes("VisibleImage").Item(0).InnerText);
                }


                c.Id = child.Attributes["id"].Value;
                c.StandardBild = "/BRIVOTO602-02;component/" + child.SelectNodes("Icon1").Item(0).InnerText;
                c.HilfeIndex = child.SelectNodes("HilfeIndex").Item(0).InnerText;
                temp.Add(c);
                c = null;
            }

            return temp;
        }

        /// <summary>
        /// Only Ruhetexte and any tab not listed (the default label) rebuild ToolbarCommands for
        /// the current user. Setup, Einträge, Servicenamen and Diagnose leave the toolbar
        /// unchanged, and the position of the default label does not affect which case is chosen.
        /// </summary>
        public void updateToolbarCommands(Globals.TabNamen tabname)
        {
            switch (tabname)
            {
                case Globals.TabNamen.Setup:
                    break;
                case Globals.TabNamen.Ruhetexte:
                default:
                    this.ToolbarCommands = this.buildSiteCommands(BRIVOTO64LifeCircleManager.Instance.CurrentUser);
                    break;
                case Globals.TabNamen.Einträge:
                    break;
                case Globals.TabNamen.Servicenamen:
                    break;
                case Globals.TabNamen.Diagnose:
                    break;
            }
        }
    }
}
