/*
 * Backs the DIM rest-text page: on construction it loads a DIMRuheTextModel from the temporary
 * project XML and exposes it, with two preview-line strings, for binding. LadeGeräte reloads the
 * model from a chosen XML source, and setBack clears its six text lines. The command bar is built
 * from the current user's XML configuration, with the entry of id 17 wired to setBack.
 */
using ZalnoZo.Controller;
using static ZalnoZo.Data.Globals;
using ZalnoZo.DataAccess;
using ZalnoZo.Helpers;
using ZalnoZo.Model.Rufkontrolle.RCDIM;
using ZalnoZo.Resources;
using System;
using System.Xml;

namespace ZalnoZo.ViewModel.Ruffunktionen.RCDIM
{
    public class RCDIMRuhetextViewModel : WorkspaceViewModel
    {
        ConfigProvider _myConfigProvider = ConfigProvider.Instance;
        XMLProjectdataManager _projectmanager = XMLProjectdataManager.Instance;

        ViewModelUpdateController _updatecontroller = ViewModelUpdateController.Instance;
        CommandController _commandcontroller = CommandController.Instance;


        /// <summary>
        /// Replaced by the constructor and by LadeGeräte; setBack edits whichever instance is
        /// current.
        /// </summary>
        DIMRuheTextModel _ruheTextModel = new DIMRuheTextModel();

        /// <summary>
        /// Preview lines start empty and change only through their properties.
        /// </summary>
        private string _VorschauZeile1 = "";
        private string _VorschauZeile2 = "";
        
        public DIMRuheTextModel RuheTextModel
        {
            get
            {
                return _ruheTextModel;
            }
            set
            {
                _ruheTextModel = value;
                OnPropertyChanged("RuheTextModel");
            }
        }

        public string VorschauZeile1
        {
            get
            {
                return _VorschauZeile1;
            }
            set
            {
                _VorschauZeile1 = value;
                OnPropertyChanged("VorschauZeile1");
            }
        }

        public string VorschauZeile2
        {
            get
            {
                return _VorschauZeile2;
            }
            set
            {
                _VorschauZeile2 = value;
                OnPropertyChanged("VorschauZeile2");
            }
        }

        /// <summary>
        /// The command bar is built before the model is loaded, and the model goes straight into
        /// the field, so no change notification is raised here.
        /// </summary>
        public RCDIMRuhetextViewModel()
        {

            HelpIndex = "750";

            _siteCommands = buildSiteCommands(BRIVOTO64LifeCircleManager.Instance.CurrentUser);

            _ruheTextModel = _projectmanager.ladeDIMRuhetext(XMLTypes.tempXML);


        }

        /// <summary>
        /// Clears the six lines of the current model in place instead of loading a new one; the
        /// RuheTextModel property itself raises no notification here.
        /// </summary>
        public void setBack()
        {
            RuheTextModel.Zeile1 = "";
            RuheTextModel.Zeile2 = "";
            RuheTextModel.Zeile3 = "";
            RuheTextModel.Zeile4 = "";
            RuheTextModel.Zeile5 = "";
            RuheTextModel.Zeile6 = "";
        }

        /// <summary>
        /// Goes through the RuheTextModel property so bindings are told about the new instance.
        /// </summary>
        public void LadeGeräte(XMLTypes ConfigOrDefault)
        {
            RuheTextModel = _projectmanager.ladeDIMRuhetext(ConfigOrDefault);
        }

        public void savePropertiesToXML()
        {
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
        /// Builds one command per child of the current user's command bar configuration, in
        /// document order. Every child needs an id attribute and Beschreibung, Icon1 and HilfeIndex
        /// elements; ids 10, 11 and 17 also need an enable attribute, and id 100 and unknown ids
        /// need the visibility elements they read. A missing attribute or element yields null and
        /// the build fails with a NullReferenceException.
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
                    // connection.
                    _temp = new CommandViewModel(_temptext, new RelayCommand(param => _commandcontroller.openLeseVaBusAuswahl(), param => VABusController.Instance.IstVerbunden), node.Attributes["enable"].Value);
                }
                else if (node.Attributes["id"].Value == "11")
                {
                    // Id-Node lesen
                    string _temptext = GlobalHelpers.getFromProperties(node.SelectNodes("Beschreibung").Item(0).InnerText, GlobalHelpers.PropertyDatei.GUI);
                    // Write command, with the same connection condition.
                    _temp = new CommandViewModel(_temptext, new RelayCommand(param => _commandcontroller.openSchreibeVaBusAuswahl(), param => VABusController.Instance.IstVerbunden), node.Attributes["enable"].Value);
                }
                else if (node.Attributes["id"].Value == "17")
                {
                    // Id-Node lesen
                    string _temptext = GlobalHelpers.getFromProperties(node.SelectNodes("Beschreibung").Item(0).InnerText, GlobalHelpers.PropertyDatei.GUI);
                    // Id 17 runs setBack, clearing the text lines.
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
                // Applied to every node after the branch, so values set inside the id 100 and
                // fallback branches are written again with the same content.
                _temp.StandardBild = "/BRIVOTO602-02;component/" + node.SelectNodes("Icon1").Item(0).InnerText;
                _temp.HilfeIndex = node.SelectNodes("HilfeIndex").Item(0).InnerText;
                cmds.Add(_temp);
                _temp = null;
            }
            return cmds;
        }
    }
}
