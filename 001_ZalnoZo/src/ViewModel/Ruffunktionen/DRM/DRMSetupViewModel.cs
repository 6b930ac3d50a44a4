/*
 * Backs the DRM setup page. Construction loads the system, RCDIM and DRM setup models from the
 * temporary project XML, records the loaded country and system, then points the country drop-down
 * at the matching list entry. Bound properties read and write straight through to those models,
 * and savePropertiesToXML hands this whole object to the project manager. Choosing a country with
 * another system language asks the user, then either replaces special characters in four related
 * text sets or queues a revert. setBack resets values picked by the selected view item's mapping
 * key, and the command bar comes from the current user's XML configuration.
 */
using ZalnoZo.Controller;
using static ZalnoZo.Data.Globals;
using ZalnoZo.DataAccess;
using ZalnoZo.Helpers;
using ZalnoZo.Helpers.Datatypes;
using ZalnoZo.Model.Rufkontrolle;
using ZalnoZo.Model.Rufkontrolle.DRM;
using ZalnoZo.Model.Rufkontrolle.RCDIM;
using ZalnoZo.Resources;
using ZalnoZo.View.Ruffunktionen.DRM;
using System;
using System.Windows;
using System.Windows.Threading;
using System.Xml;

namespace ZalnoZo.ViewModel.Ruffunktionen.DRM
{
    public class DRMSetupViewModel : WorkspaceViewModel
    {
        private ConfigProvider _myConfigProvider = ConfigProvider.Instance;
        private XMLProjectdataManager _projectManager = XMLProjectdataManager.Instance;
        private CommandController _commandcontroller = CommandController.Instance;

        /// <summary>
        /// Replaced wholesale by LadeGeräte; DRMPasswort, DRMZusatzanzeige and DRMStandarsortierung
        /// write through to whichever instance is current.
        /// </summary>
        private DRMSetupModel _drmsetupdModel = new DRMSetupModel();

        /// <summary>
        /// Holds the selected country (Ländereinstellung) and system name; LadeGeräte replaces it
        /// through the Syssetup property.
        /// </summary>
        private SystemSetupModel _syssetup = new SystemSetupModel();
        private RCDIMSetupModel _dimsetup = new RCDIMSetupModel();
        /// <summary>
        /// Mirror of _dimsetup.DIMFunktionsweise: LadeGeräte copies it from the loaded model and
        /// the DIMFunktionsweise setter writes both.
        /// </summary>
        private bool _dimAlpha;

        /// <summary>
        /// Country as loaded at construction; initSelectedLänder matches list entries against its
        /// SystemSprache to choose the drop-down item.
        /// </summary>
        private CustomGeräteLänderEinstellung saveforstartup_Land;

        private CommandViewModel _OpendExpertSettings = new CommandViewModel();


        /// <summary>
        /// Order matters: LadeGeräte must run before country and system are recorded, and
        /// initSelectedLänder needs both the fresh Länderliste and that record. Because the
        /// recorded country has the same SystemSprache as the loaded one, the drop-down setter
        /// takes its no-dialog branch here.
        /// </summary>
        public DRMSetupViewModel()
        {
            // Replaces the list from the field initializer with a fresh one from the same helper
            // before initSelectedLänder searches it.
            Länderliste = GlobalHelpers.getTallavelSystemCountryList();

            // The help topic is chosen once, from the RC connection state at construction.
            if (GeräteAccessNodeController.Instance.RCConnected)
            {
                HelpIndex = KontextHilfeText.RC_DRM_Setup;
            }
            else
            {
                HelpIndex = KontextHilfeText.DRM_Setup;
            }

            _siteCommands = buildSiteCommands(BRIVOTO64LifeCircleManager.Instance.CurrentUser);

            LadeGeräte(XMLTypes.tempXML);
            saveforstartup_Land = _syssetup.Ländereinstellung;
            saveforstartup_System = _syssetup.System;
            initSelectedLänder();
            OpendExpertSettings = new CommandViewModel("OpenExpertSetting",
                new RelayCommand(
                    param => this.openExpertEinstellungen()
                )
            );
        }

        /// <summary>
        /// Enable state of the expert button comes from the access node controller for the
        /// DRM_ExpertButton control.
        /// </summary>
        public bool DRMExpertButtonEnableDisable
        {
            get
            {
                return GeräteAccessNodeController.Instance.GetAccessForControl(Data.Globals.DRM_ExpertButton);
            }
        }



        public System.Collections.ObjectModel.ObservableCollection<CustomGeräteLänderEinstellung> Länderliste
        {
            get
            {
                return _länderliste;
            }
            set
            {
                _länderliste = value;
                OnPropertyChanged("Länderliste");
            }
        }

        public System.Collections.ObjectModel.ObservableCollection<string> Systemliste
        {
            get
            {
                return _systemliste;
            }
            set
            {
                _systemliste = value;
            }
        }

        /// <summary>
        /// Null is ignored, and the current System must be non-null for the Equals check. Only a
        /// real change is stored, announced and followed by a full rebuild of the tree view, so
        /// re-selecting the same system does nothing.
        /// </summary>
        public string AusgewählteAnlage
        {
            get
            {
                return _syssetup.System;

            }
            set
            {
                if (value != null)
                {
                    if (!_syssetup.System.Equals(value))
                    {
                        _syssetup.System = value;
                        OnPropertyChanged("AusgewählteAnlage");
                        ViewModelUpdateController.Instance.updateFullTreeViewandSetToIndexAgain();
                    }
                }
            }
        }

        public SystemSetupModel Syssetup
        {
            get
            {
                return _syssetup;
            }
            set
            {
                _syssetup = value;
                OnPropertyChanged("Syssetup");
            }
        }

        /// <summary>
        /// Null is ignored; the value is stored only when Equals reports a difference, but the
        /// change notification is raised either way, so a binding re-reads the selection.
        /// </summary>
        public CustomGeräteLänderEinstellung AusgewähltesLand
        {
            get
            {
                return _syssetup.Ländereinstellung;

            }
            set
            {
                if (value != null)
                {
                    if (!_syssetup.Ländereinstellung.Equals(value))
                    {
                        _syssetup.Ländereinstellung = value;
                    }
                    OnPropertyChanged("AusgewähltesLand");
                }
            }
        }

        /// <summary>
        /// Compares by SystemSprache, not by object. Example: the current entry has language A and
        /// the user picks language B; B is stored and the user is asked, Yes rewrites special
        /// characters, No restores A later. Picking another instance with language A just swaps the
        /// instance without a dialog, which is how initSelectedLänder aligns the selection with a
        /// list entry.
        /// </summary>
        public CustomGeräteLänderEinstellung AusgewähltesLandFürDropDown
        {
            get
            {
                return _syssetup.Ländereinstellung;
            }
            set
            {
                if (value != null)
                {

                    // Kept so a declined language change can be restored.
                    CustomGeräteLänderEinstellung tempsave = _syssetup.Ländereinstellung;   
                    if (!_syssetup.Ländereinstellung.SystemSprache.Equals(value.SystemSprache))
                    {
                        _syssetup.Ländereinstellung = value;
                        // Raised before the dialog so the new country is already shown while the
                        // user decides.
                        OnPropertyChanged("AusgewähltesLandFürDropDown");
                        System.Windows.Forms.DialogResult result = 
                            MessageController.DecicionBoxYesNo(Informessages.ChangeLangugeInfo, Informessages.HLInfo);
                        if (result.Equals(System.Windows.Forms.DialogResult.Yes))
                        {
                            wechsleAlleSonderzeichen();
                        }
                        else
                        {
                            // The revert is queued at ContextIdle instead of done here, so it runs
                            // after the binding update that called this setter has finished and
                            // the ComboBox then picks up the restored item.
                            Dispatcher selectedDispatcher = System.Windows.Application.Current.Dispatcher;
                            selectedDispatcher.BeginInvoke(new Action(() =>
                            {
                                _syssetup.Ländereinstellung = tempsave;
                                OnPropertyChanged("AusgewähltesLandFürDropDown");
                            }),
                            DispatcherPriority.ContextIdle,
                            null);
                        }
                    }
                    else
                    {
                        _syssetup.Ländereinstellung = value;
                    }                   
                    // Raised for every non-null value, including the same-language path.
                    OnPropertyChanged("AusgewähltesLandFürDropDown");
                }
            }
        }

        public string DRMPasswort
        {
            get
            {
                return _drmsetupdModel.DRMPasswort;

            }
            set
            {
                _drmsetupdModel.DRMPasswort = value;
                OnPropertyChanged("DRMPasswort");
            }
        }

        /// <summary>
        /// Stored in _standardsort as well as in the model; LadeGeräte refreshes _standardsort from
        /// the loaded model.
        /// </summary>
        public RationSelect DRMStandarsortierung
        {
            get
            {
                return _standardsort;

            }
            set
            {
                _standardsort = value;
                _drmsetupdModel.Standardsortierung = _standardsort;
                OnPropertyChanged("DRMStandarsortierung");
            }
        }

        public RationSelect DRMZusatzanzeige
        {
            get
            {
                return _drmsetupdModel.Zusatzanzeige;
            }
            set
            {
                _drmsetupdModel.Zusatzanzeige = value;
                OnPropertyChanged("DRMZusatzanzeige");
            }
        }

        /// <summary>
        /// Writes both the mirror field and the RCDIM model.
        /// </summary>
        public bool DIMFunktionsweise
        {
            get
            {
                return _dimAlpha;
            }
            set
            {
                _dimAlpha = value;
                _dimsetup.DIMFunktionsweise = _dimAlpha;
                OnPropertyChanged("DIMFunktionsweise");

            }
        }

        public string Saveforstartup_System
        {
            get
            {
                return saveforstartup_System;
            }
            set
            {
                saveforstartup_System = value;
                OnPropertyChanged("saveforstartup_System");
            }
        }

        public CustomGeräteLänderEinstellung Saveforstartup_Land
        {
            get
            {
                return saveforstartup_Land;
            }
            set
            {
                saveforstartup_Land = value;
                OnPropertyChanged("Saveforstartup_Land");
            }
        }

        /// <summary>
        /// Each call replaces all three models with fresh loads from the given XML source. Syssetup
        /// goes through its property so bindings on it are notified, while the DIM mirror and the
        /// sort field are refreshed silently from the new models.
        /// </summary>
        public void LadeGeräte(XMLTypes ConfigOrDefault)
        {

            Syssetup = _projectManager.ladeSystemSetup(ConfigOrDefault);
            _dimsetup = _projectManager.ladeRCDIMSetup(ConfigOrDefault);
            _dimAlpha = _dimsetup.DIMFunktionsweise;
            _drmsetupdModel = _projectManager.ladeDRMSetup(ConfigOrDefault);
            _standardsort = _drmsetupdModel.Standardsortierung;
        }

        /// <summary>
        /// The project manager receives the whole view model and takes the current values from it.
        /// </summary>
        public void savePropertiesToXML()
        {
            _projectManager.saveObjectinXML(this);
        }

      
        /// <summary>
        /// Does nothing without a current tab controller; otherwise the mapping key of the selected
        /// view item decides what is reset, and any other key changes nothing. Values go through
        /// the public setters, so notifications fire and a changed system name triggers the tree
        /// view rebuild.
        /// </summary>
        public void setBack()
        {
            if (ViewModelUpdateController.Instance.CurrentTabController != null)
            {
                if (ViewModelUpdateController.Instance.Mainviewmodel.SelectedViewItemName.MappingKey == "MRC")
                {
                    // Every entry with the German SystemSprache is assigned in turn, so with
                    // duplicates the last one stays selected.
                    foreach (CustomGeräteLänderEinstellung tempeinstellung in Länderliste)
                    {
                        if (tempeinstellung.SystemSprache.Equals(Data.Globals.SystemSprache.Deutschland))
                        {
                            AusgewähltesLand = tempeinstellung;
                        }

                    }
                    // Restores a fixed default system name.
                    AusgewählteAnlage = "1+n System 711";
                }
                else if (ViewModelUpdateController.Instance.Mainviewmodel.SelectedViewItemName.MappingKey == "MRCDIM")
                {
                    DIMFunktionsweise = false;
                }
                else if (ViewModelUpdateController.Instance.Mainviewmodel.SelectedViewItemName.MappingKey == "MDRM"
                    || ViewModelUpdateController.Instance.Mainviewmodel.SelectedViewItemName.MappingKey == "MRCDRM")
                {
                    DRMStandarsortierung = RationSelect.First;
                    // Restores the fixed default DRM password.
                    DRMPasswort = "2222";
                    DRMStandarsortierung = RationSelect.First;
                }
            }
        }

        /// <summary>
        /// If several entries match, the last one is selected; if none matches, the selection stays
        /// as loaded.
        /// </summary>
        public void initSelectedLänder()
        {
            //dem Combobox zugewiesene Item soll identisch zur Aktuellen ISO Steuerung sein, damit wird das ausgewählte Land aktualisiert.
            foreach (CustomGeräteLänderEinstellung tempeinstellung in Länderliste)
            {
                if (tempeinstellung.SystemSprache.Equals(saveforstartup_Land.SystemSprache))
                {
                    AusgewähltesLandFürDropDown = tempeinstellung;
                }
            }

        }

        /// <summary>
        /// Not called by the constructor; the saved system is applied only when a caller runs this.
        /// </summary>
        public void initSelectedSystem()
        {
            //ComboBox ListItem wird gesetzt, wenn Standertswert in AnlagenListe enthalten ist, ansonsten wird Anlage ohne Frage geladen.
            if (_systemliste.Contains(saveforstartup_System))
            {
                AusgewählteAnlage = saveforstartup_System;
            }
        }

        /// <summary>
        /// ShowDialog blocks until the modal expert window closes; each call creates a new window
        /// and view model, so nothing carries over between openings.
        /// </summary>
        public void openExpertEinstellungen()
        {
            DRMExpertenSetting ExperSettings = new DRMExpertenSetting();
            ExpertenEinstellungViewModel viewMod = new ExpertenEinstellungViewModel();
            ExperSettings.DataContext = viewMod;
            ExperSettings.ShowDialog();
        }

        /// <summary>
        /// Each of the four data sets is loaded from the temporary project XML and has its special
        /// characters replaced with question marks; runs only after the user confirms a language
        /// change.
        /// </summary>
        private void wechsleAlleSonderzeichen()
        {
            _projectManager.ladeRC_DIM_DRMCOMEinträge(XMLTypes.tempXML).ExchangeSpecialCharToQuestionMark();
            _projectManager.ladeDIMServiceNamen(XMLTypes.tempXML).tauscheSonderZeichenDerEinträgeZuFragezeichen();
            _projectManager.ladeDIMRuhetext(XMLTypes.tempXML).ersetztenAllerSonderzeichendurchFragezeichen();
            _projectManager.ladeDRMRuhetext(XMLTypes.tempXML).ersetztenAllerSonderzeichendurchFragezeichen();
        }

        public CommandViewModel OpendExpertSettings
        {
            get
            {
                return _OpendExpertSettings;
            }
            set
            {
                _OpendExpertSettings = value;
            }
        }

        public System.Collections.ObjectModel.ObservableCollection<CommandViewModel> SiteCommands
        {
            get
            {
                return _siteCommands;
            }
            set
            {
                _siteCommands = value;
            }
        }

        System.Collections.ObjectModel.ObservableCollection<CommandViewModel> _siteCommands;

        /// <summary>
        /// Default lists from the global helpers; Länderliste is replaced again in the constructor.
        /// </summary>
        System.Collections.ObjectModel.ObservableCollection<CustomGeräteLänderEinstellung> _länderliste = GlobalHelpers.getTallavelSystemCountryList();
        System.Collections.ObjectModel.ObservableCollection<string> _systemliste = GlobalHelpers.getTallavelSystemList();

        /// <summary>
        /// Starts at First and is overwritten from the loaded model by LadeGeräte.
        /// </summary>
        RationSelect _standardsort = RationSelect.First;

        string saveforstartup_System = "";

        /// <summary>
        /// Builds one command per child of the current user's command bar configuration, in
        /// document order. Every child needs an id attribute and Beschreibung, Icon1 and HilfeIndex
        /// elements; ids 10, 11 and 17 also need an enable attribute, id 100 and unknown ids need
        /// VisibleText and VisibleImageFull, and unknown ids also VisibleImage. A missing attribute
        /// or element yields null and the build fails with a NullReferenceException.
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<CommandViewModel>
            buildSiteCommands(UserMode modus)
        {
            System.Collections.ObjectModel.ObservableCollection<CommandViewModel> cmds = new System.Collections.ObjectModel.ObservableCollection<CommandViewModel>();
            CommandViewModel _temp = null;
            XmlNode _tempnode = _myConfigProvider.getCommandBarConfig(BRIVOTO64LifeCircleManager.Instance.CurrentUser);
            // In der Config wird jetzt die ID mit der 10 zum lesen in der Node gesucht
            foreach (XmlNode node in _tempnode.ChildNodes)
            {
                //Befehle
                if (node.Attributes["id"].Value == "10")
                {
                    // Id-Node lesen
                    string _temptext = GlobalHelpers.getFromProperties(node.SelectNodes("Beschreibung").Item(0).InnerText, GlobalHelpers.PropertyDatei.GUI);
                    // Read command; it can execute only while VABusController reports a
                    // connection, and its enable text comes from the node.
                    _temp = new CommandViewModel(_temptext, new RelayCommand(param => _commandcontroller.openLeseVaBusAuswahl(), param => VABusController.Instance.IstVerbunden), node.Attributes["enable"].Value);
                }
                else if (node.Attributes["id"].Value == "11")
                {
                    // Id-Node lesen
                    string _temptext = GlobalHelpers.getFromProperties(node.SelectNodes("Beschreibung").Item(0).InnerText, GlobalHelpers.PropertyDatei.GUI);
                    // Write command, with the same connection condition as the read command.
                    _temp = new CommandViewModel(_temptext, new RelayCommand(param => _commandcontroller.openSchreibeVaBusAuswahl(), param => VABusController.Instance.IstVerbunden), node.Attributes["enable"].Value);
                }
                else if (node.Attributes["id"].Value == "17")
                {
                    // Id-Node lesen
                    string _temptext = GlobalHelpers.getFromProperties(node.SelectNodes("Beschreibung").Item(0).InnerText, GlobalHelpers.PropertyDatei.GUI);
                    // Id 17 runs setBack for this page.
                    _temp = new CommandViewModel(_temptext, new RelayCommand(param => setBack()), node.Attributes["enable"].Value);
                }
                else if (node.Attributes["id"].Value == "100")
                {
                    // Id-Node lesen
                    string _temptext = GlobalHelpers.getFromProperties(node.SelectNodes("Beschreibung").Item(0).InnerText, GlobalHelpers.PropertyDatei.GUI);
                    // Id 100 becomes a disabled, 20-wide entry that only calls nothing().
                    _temp = new CommandViewModel(_temptext, new RelayCommand(param => this.nothing()));
                    _temp.EnableDisableCommand = false;
                    _temp.StandardBild = "/BRIVOTO602-02;component/" + node.SelectNodes("Icon1").Item(0).InnerText;
                    _temp.HilfeIndex = node.SelectNodes("HilfeIndex").Item(0).InnerText;
                    _temp.Width = "20";
                    _temp.VisibTypeTextBox = GlobalHelpers.stringtoBool(node.SelectNodes("VisibleText").Item(0).InnerText);
                    _temp.VisibTypeImageFull = GlobalHelpers.stringtoBool(node.SelectNodes("VisibleImageFull").Item(0).InnerText);
                }
                else
                {
                    // Fuer den Rest gibt es noch nichts zu tun bzw blende alles aus was noch nicht geht

                    string _temptext = GlobalHelpers.getFromProperties(node.SelectNodes("Beschreibung").Item(0).InnerText, GlobalHelpers.PropertyDatei.GUI);
                    // Any other id becomes a disabled command whose visibility flags come from the
                    // node.
                    _temp = new CommandViewModel(_temptext, new RelayCommand(param => this.nothing()), "false");
                    _temp.StandardBild = "/BRIVOTO602-02;component/" + node.SelectNodes("Icon1").Item(0).InnerText;
                    _temp.HilfeIndex = node.SelectNodes("HilfeIndex").Item(0).InnerText;
                    _temp.VisibTypeTextBox = GlobalHelpers.stringtoBool(node.SelectNodes("VisibleText").Item(0).InnerText);
                    _temp.VisibTypeImageFull = GlobalHelpers.stringtoBool(node.SelectNodes("VisibleImageFull").Item(0).InnerText);
                    _temp.VisibTypeImage = GlobalHelpers.stringtoBool(node.SelectNodes("VisibleImage").Item(0).InnerText);

                }
                //Freigabe

                // Id laden
                _temp.Id = node.Attributes["id"].Value;
                // Applied to every node after the branch, so the icon path and help index set
                // inside the id 100 and fallback branches are written again with the same values.
                _temp.StandardBild = "/BRIVOTO602-02;component/" + node.SelectNodes("Icon1").Item(0).InnerText;
                _temp.HilfeIndex = node.SelectNodes("HilfeIndex").Item(0).InnerText;
                cmds.Add(_temp);
                _temp = null;
            }
            return cmds;
        }
    }
}
