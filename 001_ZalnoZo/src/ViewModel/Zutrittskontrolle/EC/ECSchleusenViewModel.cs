/*
 * Backs the EC lock view by loading switch contacts and locks from the temporary project XML,
 * working out which connected contacts are still free, and offering a command bar built from the
 * current user's configuration. The constructor and LadeGeräte run the same steps. Each loads the
 * contacts, marks every connected contact true in StatusSchaltkontakte, and then sets false each
 * contact named as output 1 or 2 of some lock. SchaltkontaktItems is rebuilt from the contact list
 * on every read, so it reflects whichever list was loaded last. The reload command calls setBack,
 * which replaces only the lock list with the default XML data.
 */
using ZalnoZo.Controller;
using ZalnoZo.CustomControlls;
using static ZalnoZo.Data.Globals;
using ZalnoZo.DataAccess;
using ZalnoZo.Helpers;
using ZalnoZo.Model.EC;
using ZalnoZo.Model.Zutrittskontrolle.EC;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Xml;

namespace ZalnoZo.ViewModel.Zutrittskontrolle.EC
{
    class ECSchleusenViewModel : WorkspaceViewModel
    {
        private ConfigProvider _myConfigProvider = ConfigProvider.Instance;
        private XMLProjectdataManager _projectManager = XMLProjectdataManager.Instance;

        private ViewModelUpdateController _updatecontroller = ViewModelUpdateController.Instance;
        private CommandController _commandcontroller = CommandController.Instance;
       
        private ObservableCollection<CommandViewModel> _siteCommands;

        /// <summary>
        /// Maps the name of each connected contact to whether it is still free. The value is true
        /// until some lock uses the contact as an output, then false. Unconnected contacts get no
        /// entry.
        /// </summary>
        private Dictionary<string, bool> _statusSchaltkontakte = new Dictionary<string, bool>();
       

        public Dictionary<string, bool> StatusSchaltkontakte
        {
            get { return _statusSchaltkontakte; }
            set { _statusSchaltkontakte = value; OnPropertyChanged("StatusSchaltkontakte"); }
        }

        /// <summary>
        /// Preset combo box items per lock, indexed as [lock 0..3, output 0..1]; initSchleuse
        /// copies one row onto the matching lock.
        /// </summary>
        private StringCompareComboBoxItem[,] _schleusenInit = new StringCompareComboBoxItem[4, 2];

        /// <summary>
        /// Full contact list as loaded, connected or not; the constructor and LadeGeräte replace
        /// it.
        /// </summary>
        private BindingList<SchaltkontaktModel> _schaltkontaktListe = new BindingList<SchaltkontaktModel>();
        private BindingList<SchleuseModel> _schleusenListe = new BindingList<SchleuseModel>();
        public BindingList<SchleuseModel> SchleusenListe
        {
            get { return _schleusenListe; }
            set { _schleusenListe = value; OnPropertyChanged("SchleusenListe"); }
        }


      

        public ObservableCollection<StringCompareComboBoxItem> SchaltkontaktItems
        {
            // Builds a new collection on every read. The last contact in the list comes first and
            // is added whether or not it is connected; the others follow in list order only if
            // connected. Example: contacts A (connected), B (not), C give the items C, A. The list
            // must hold at least one contact, since index Count - 1 is read unchecked.
            get
            {
                
                    ObservableCollection<StringCompareComboBoxItem> SchaltkontaktItems = new ObservableCollection<StringCompareComboBoxItem>();

                    StringCompareComboBoxItem defaultAusgang = new StringCompareComboBoxItem();
                    defaultAusgang.Content = _schaltkontaktListe[_schaltkontaktListe.Count - 1].Name;
                    defaultAusgang.IsSelected = false;
                    SchaltkontaktItems.Add(defaultAusgang);

                    // Stops before the last index, because that contact was already added as the
                    // first item.
                    for (int i = 0; i < _schaltkontaktListe.Count - 1; i++)
                    {

                        StringCompareComboBoxItem item = new StringCompareComboBoxItem();
                        item.Content = _schaltkontaktListe[i].Name;
                        item.IsSelected = false;


                        

                        if (_schaltkontaktListe[i].Angeschlossen)
                        {
                            SchaltkontaktItems.Add(item);
                        }

                    }

                    return SchaltkontaktItems;
                
            }
        }


        /// <summary>
        /// Takes a 1-based lock number: initSchleuse(2) uses list index 1 and row 1 of
        /// _schleusenInit. Valid numbers are 1 to 4, the row count of _schleusenInit, and the lock
        /// list must hold that many entries.
        /// </summary>
        public void initSchleuse(int schleuse)
        {
            schleuse--;
            SchleusenListe[schleuse].Schaltausgang1ComboBoxItem = _schleusenInit[schleuse, 0];
            SchleusenListe[schleuse].Schaltausgang2ComboBoxItem = _schleusenInit[schleuse, 1];

            // The list object itself is unchanged, so the notification is raised by hand to make
            // bindings re-read the lock entries.
            OnPropertyChanged("SchleusenListe");
        }

        public ECSchleusenViewModel()
        {
            HelpIndex = "950";
            _siteCommands = buildSiteCommands(BRIVOTO64LifeCircleManager.Instance.CurrentUser);
            _schaltkontaktListe = _projectManager.ladeSchaltkontakte(XMLTypes.tempXML);
            _schleusenListe = _projectManager.ladeSchleusen(XMLTypes.tempXML);

            // Names must be unique among connected contacts, since Dictionary.Add throws on a
            // duplicate key.
            for (int i = 0; i < _schaltkontaktListe.Count; i++)
            {
                if (_schaltkontaktListe[i].Angeschlossen)
                {
                    _statusSchaltkontakte.Add(_schaltkontaktListe[i].Name, true);
                }
            }


            // A contact used by any lock becomes false. Example: with connected K1 and K2 and one
            // lock whose Schaltausgang1 is K2, K1 stays true and K2 becomes false. Outputs that
            // name an unconnected or unknown contact are ignored.
            foreach (SchleuseModel item in _schleusenListe)
            {
                // Dictionary.ContainsKey throws on a null key, so each output is checked for null
                // before the lookup.
                if (item.Schaltausgang1 != null || item.Schaltausgang2 != null)
                {
                    if (item.Schaltausgang1 != null && _statusSchaltkontakte.ContainsKey(item.Schaltausgang1))
                    {
                        _statusSchaltkontakte[item.Schaltausgang1] = false;
                    }
                    if (item.Schaltausgang2 != null && _statusSchaltkontakte.ContainsKey(item.Schaltausgang2))
                    {
                        _statusSchaltkontakte[item.Schaltausgang2] = false;
                    }
                }
            }

        }


        /// <summary>
        /// Turns each child of the command bar XML node into a CommandViewModel, choosing the
        /// behaviour by the id attribute. Ids 10 and 11 open the VA bus read and write selection
        /// and can execute only while VABusController reports a connection. Id 17 runs setBack, id
        /// 100 becomes an inert entry of width 20 with EnableDisableCommand off, and any other id
        /// becomes an inert entry created with enable "false". Every node needs an id attribute and
        /// Beschreibung, Icon1 and HilfeIndex children, and ids 10, 11 and 17 also need enable. A
        /// missing one raises a NullReferenceException.
        /// </summary>
        private ObservableCollection<CommandViewModel> buildSiteCommands(UserMode modus)
        {

            ObservableCollection<CommandViewModel> siteCommands = new ObservableCollection<CommandViewModel>();
            CommandViewModel commandViewModel = null;
            XmlNode nodes = _myConfigProvider.getCommandBarConfig(BRIVOTO64LifeCircleManager.Instance.CurrentUser);

            foreach (XmlNode node in nodes.ChildNodes)
            {
                if (node.Attributes["id"].Value == "10")
                {
                    // The Beschreibung text serves as a key into the GUI property file to obtain
                    // the shown label.
                    String commandLeseVaBusAuswahl = Helpers.GlobalHelpers.getFromProperties(node.SelectNodes("Beschreibung").Item(0).InnerText,
                                             Helpers.GlobalHelpers.PropertyDatei.GUI);
                    commandViewModel = new CommandViewModel(commandLeseVaBusAuswahl,
                                                            new RelayCommand(param => _commandcontroller.openLeseVaBusAuswahl(),
                                                                             param => VABusController.Instance.IstVerbunden),
                                                            node.Attributes["enable"].Value);
                }
                else if (node.Attributes["id"].Value == "11")
                {
                    String commandSchreibeVaBusAuswahl = Helpers.GlobalHelpers.getFromProperties(node.SelectNodes("Beschreibung").Item(0).InnerText, 
                                                         Helpers.GlobalHelpers.PropertyDatei.GUI);
                    commandViewModel = new CommandViewModel(commandSchreibeVaBusAuswahl,
                                            new RelayCommand(param => _commandcontroller.openSchreibeVaBusAuswahl(),
                                                             param => VABusController.Instance.IstVerbunden),
                                                             node.Attributes["enable"].Value);
                }
                else if (node.Attributes["id"].Value == "17")
                {
                    String commandReload = Helpers.GlobalHelpers.getFromProperties(node.SelectNodes("Beschreibung").Item(0).InnerText, 
                                                                                                        Helpers.GlobalHelpers.PropertyDatei.GUI);
                    commandViewModel = new CommandViewModel(commandReload, new RelayCommand(param => setBack()), node.Attributes["enable"].Value);
                }

                else if (node.Attributes["id"].Value == "100")
                {
                    String command20 = Helpers.GlobalHelpers.getFromProperties(node.SelectNodes("Beschreibung").Item(0).InnerText, 
                                                                                       Helpers.GlobalHelpers.PropertyDatei.GUI);
                    commandViewModel = new CommandViewModel(command20, new RelayCommand(param => nothing()));
                    commandViewModel.EnableDisableCommand = false;
                    commandViewModel.StandardBild = "/BRIVOTO602-02;component/" + node.SelectNodes("Icon1").Item(0).InnerText;
                    commandViewModel.HilfeIndex = node.SelectNodes("HilfeIndex").Item(0).InnerText;
                    commandViewModel.Width = "20";
                    commandViewModel.VisibTypeTextBox = Helpers.GlobalHelpers.stringtoBool(node.SelectNodes("VisibleText").Item(0).InnerText);
                    commandViewModel.VisibTypeImageFull = Helpers.GlobalHelpers.stringtoBool(node.SelectNodes("VisibleImageFull").Item(0).InnerText);
                }
                else
                {
                    String command21 = Helpers.GlobalHelpers.getFromProperties(node.SelectNodes("Beschreibung").Item(0).InnerText, 
                                                                          Helpers.GlobalHelpers.PropertyDatei.GUI);
                    commandViewModel = new CommandViewModel(command21, new RelayCommand(param => nothing()), "false");
                    commandViewModel.StandardBild = "/BRIVOTO602-02;component/" + node.SelectNodes("Icon1").Item(0).InnerText;
                    commandViewModel.HilfeIndex = node.SelectNodes("HilfeIndex").Item(0).InnerText;
                    commandViewModel.VisibTypeTextBox = Helpers.GlobalHelpers.stringtoBool(node.SelectNodes("VisibleText").Item(0).InnerText);
                    commandViewModel.VisibTypeImageFull = Helpers.GlobalHelpers.stringtoBool(node.SelectNodes("VisibleImageFull").Item(0).InnerText);
                    commandViewModel.VisibTypeImage = Helpers.GlobalHelpers.stringtoBool(node.SelectNodes("VisibleImage").Item(0).InnerText);
                }
                // Runs for every branch, so each command gets its id, its Icon1 path with the
                // fixed component prefix, and its help index, even where a branch set these
                // already.
                commandViewModel.Id = node.Attributes["id"].Value;
                commandViewModel.StandardBild = "/BRIVOTO602-02;component/" + node.SelectNodes("Icon1").Item(0).InnerText;
                commandViewModel.HilfeIndex = node.SelectNodes("HilfeIndex").Item(0).InnerText;
                siteCommands.Add(commandViewModel);
                commandViewModel = null;
            }

            return siteCommands;
         
        }


        public ObservableCollection<CommandViewModel> SiteCommands
        {
            get { return _siteCommands; }
            set { _siteCommands = value; }
        }

        public void loadDefault()
        {

        }

        /// <summary>
        /// Replaces the lock list through the property setter, so bindings are notified, but leaves
        /// the contact list and StatusSchaltkontakte as they were. When ECConnected is true, the
        /// first four locks are marked connected, so the default data must then hold at least four
        /// locks. Otherwise Angeschlossen keeps the value loaded from the default XML.
        /// </summary>
        public void setBack()
        {

            SchleusenListe = _projectManager.ladeSchleusen(XMLTypes.defaultXML);

               
            if (GeräteAccessNodeController.Instance.ECConnected)
            {
                SchleusenListe[0].Angeschlossen = true;
                SchleusenListe[1].Angeschlossen = true;
            }
               
            
            if (GeräteAccessNodeController.Instance.ECConnected)
            {
               
                    SchleusenListe[2].Angeschlossen = true;
                    SchleusenListe[3].Angeschlossen = true;
                
            }

        }


        /// <summary>
        /// Repeats the constructor's loading steps from the given XML source. It clears the
        /// existing status dictionary in place rather than creating a new one, so holders of
        /// StatusSchaltkontakte see the new content. The fields are set directly, so notifications
        /// for SchaltkontaktItems and SchleusenListe are raised at the end; StatusSchaltkontakte
        /// gets none.
        /// </summary>
        public void LadeGeräte(XMLTypes ConfigOrDefault)
        {
            _schaltkontaktListe = _projectManager.ladeSchaltkontakte(ConfigOrDefault);
            _schleusenListe = _projectManager.ladeSchleusen(ConfigOrDefault);

            _statusSchaltkontakte.Clear();

            for (int i = 0; i < _schaltkontaktListe.Count; i++)
            {
                if (_schaltkontaktListe[i].Angeschlossen)
                {
                    _statusSchaltkontakte.Add(_schaltkontaktListe[i].Name, true);
                }
            }


            foreach (SchleuseModel item in _schleusenListe)
            {
                if (item.Schaltausgang1 != null || item.Schaltausgang2 != null)
                {
                    if (item.Schaltausgang1 != null && _statusSchaltkontakte.ContainsKey(item.Schaltausgang1))
                    {
                        _statusSchaltkontakte[item.Schaltausgang1] = false;
                    }
                    if (item.Schaltausgang2 != null && _statusSchaltkontakte.ContainsKey(item.Schaltausgang2))
                    {
                        _statusSchaltkontakte[item.Schaltausgang2] = false;
                    }
                }
            }
           
            OnPropertyChanged("SchaltkontaktItems");
            OnPropertyChanged("SchleusenListe");
        }

    }
}
