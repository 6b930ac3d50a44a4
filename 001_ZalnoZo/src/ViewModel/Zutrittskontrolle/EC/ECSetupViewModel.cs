/*
 * Backs the EC setup view by loading an ECSetupModel from the temporary project XML and exposing
 * its lock time in minutes and its password as bindable properties. These properties read and
 * write straight into that model. The command bar is built from the current user's configuration,
 * with id 17 wired to setBack, which swaps in the default setup. Because the properties go through
 * setupModel directly, whichever model instance is held at the time of a call is the one read or
 * changed.
 */
using ZalnoZo.Controller;
using static ZalnoZo.Data.Globals;
using ZalnoZo.DataAccess;
using ZalnoZo.Helpers;
using ZalnoZo.Model.Zutrittskontrolle.EC;
using System;
using System.Collections.ObjectModel;
using System.Xml;

namespace ZalnoZo.ViewModel.Zutrittskontrolle.EC
{
    class ECSetupViewModel : WorkspaceViewModel
    {
        private ConfigProvider _myConfigProvider = ConfigProvider.Instance;
        private XMLProjectdataManager _projectManager = XMLProjectdataManager.Instance;

        private ViewModelUpdateController _updatecontroller = ViewModelUpdateController.Instance;
        private CommandController _commandcontroller = CommandController.Instance;

        /// <summary>
        /// Starts as an empty model and is replaced by loaded data in the constructor and in
        /// setBack. Both properties forward to whatever instance is held here.
        /// </summary>
        private ECSetupModel setupModel = new ECSetupModel();

        private ObservableCollection<CommandViewModel> _siteCommands;
       

        public ECSetupViewModel()
        {
            HelpIndex = "111000";

            setupModel = _projectManager.ladeECSetup(XMLTypes.tempXML);
            _siteCommands = buildSiteCommands(BRIVOTO64LifeCircleManager.Instance.CurrentUser);
        }

        /// <summary>
        /// Lock time in minutes, stored as given in EcSperrZeitinMin. The setter checks no range,
        /// so zero or negative values pass through unchanged.
        /// </summary>
        public int Sperrzeit
        {
            get
            {
                return setupModel.EcSperrZeitinMin;
            }

            set
            {
                setupModel.EcSperrZeitinMin = value;
                OnPropertyChanged("Sperrzeit");
            }
        }

        /// <summary>
        /// Reads and writes EcPasswort on the current model as given, with no checks on empty or
        /// null text.
        /// </summary>
        public String ECPassword
        {
            get
            {
                return setupModel.EcPasswort;
            }
            set
            {
                setupModel.EcPasswort = value;
                OnPropertyChanged("ECPassword");
            }
        }


        public ObservableCollection<CommandViewModel> SiteCommands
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

        /// <summary>
        /// Loads the default setup first, then assigns its own values back through the properties.
        /// The values stay the same, since setupModel already holds them, but each setter raises
        /// OnPropertyChanged so the view shows the defaults. Replacing the field alone would leave
        /// bindings showing the old values, because setupModel is a plain field with no
        /// notification.
        /// </summary>
        public void setBack()
        {
            setupModel = _projectManager.ladeECSetup(XMLTypes.defaultXML);

            ECPassword = setupModel.EcPasswort;
            Sperrzeit = setupModel.EcSperrZeitinMin;



        }
        public void LadeGeräte(XMLTypes ConfigOrDefault)
        {
           
        }

        public void savePropertiesToXML()
        {

           
        }


        /// <summary>
        /// Builds one CommandViewModel per child of the user's command bar XML node, dispatching on
        /// the id attribute. Ids 10 and 11 open the VA bus read and write selection and are
        /// executable only while VABusController is connected. Id 17 reloads defaults through
        /// setBack, id 100 is an inert entry of width 20, and every other id is an inert entry
        /// created with enable "false". Each node must carry an id attribute and Beschreibung,
        /// Icon1 and HilfeIndex children, plus enable for ids 10, 11 and 17, or a
        /// NullReferenceException follows.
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
                    // Beschreibung holds a key that is looked up in the GUI property file to give
                    // the label.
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
                    String command22 = Helpers.GlobalHelpers.getFromProperties(node.SelectNodes("Beschreibung").Item(0).InnerText,
                                                                                        Helpers.GlobalHelpers.PropertyDatei.GUI);
                    // Created without an enable value; EnableDisableCommand is switched off on the
                    // next line instead.
                    commandViewModel = new CommandViewModel(command22, new RelayCommand(param => nothing()));
                    commandViewModel.EnableDisableCommand = false;
                    commandViewModel.StandardBild = "/BRIVOTO602-02;component/" + node.SelectNodes("Icon1").Item(0).InnerText;
                    commandViewModel.HilfeIndex = node.SelectNodes("HilfeIndex").Item(0).InnerText;
                    commandViewModel.Width = "20";
                    commandViewModel.VisibTypeTextBox = Helpers.GlobalHelpers.stringtoBool(node.SelectNodes("VisibleText").Item(0).InnerText);
                    commandViewModel.VisibTypeImageFull = Helpers.GlobalHelpers.stringtoBool(node.SelectNodes("VisibleImageFull").Item(0).InnerText);
                }
                else
                {
                    String command23 = Helpers.GlobalHelpers.getFromProperties(node.SelectNodes("Beschreibung").Item(0).InnerText, 
                                                                                        Helpers.GlobalHelpers.PropertyDatei.GUI);
                    commandViewModel = new CommandViewModel(command23, new RelayCommand(param => nothing()), "false");
                    commandViewModel.StandardBild = "/BRIVOTO602-02;component/" + node.SelectNodes("Icon1").Item(0).InnerText;
                    commandViewModel.HilfeIndex = node.SelectNodes("HilfeIndex").Item(0).InnerText;
                    commandViewModel.VisibTypeTextBox = Helpers.GlobalHelpers.stringtoBool(node.SelectNodes("VisibleText").Item(0).InnerText);
                    commandViewModel.VisibTypeImageFull = Helpers.GlobalHelpers.stringtoBool(node.SelectNodes("VisibleImageFull").Item(0).InnerText);
                    commandViewModel.VisibTypeImage = Helpers.GlobalHelpers.stringtoBool(node.SelectNodes("VisibleImage").Item(0).InnerText);
                }
                // Applies to every id, so each command ends with its id, its Icon1 path with the
                // fixed component prefix, and its help index, even where the branch above set
                // them.
                commandViewModel.Id = node.Attributes["id"].Value;
                commandViewModel.StandardBild = "/BRIVOTO602-02;component/" + node.SelectNodes("Icon1").Item(0).InnerText;
                commandViewModel.HilfeIndex = node.SelectNodes("HilfeIndex").Item(0).InnerText;
                siteCommands.Add(commandViewModel);
                commandViewModel = null;
            }

            return siteCommands;
        }

    }
}
