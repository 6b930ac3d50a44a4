/*
 * Provides a view with a list of SchaltkontaktModel entries, a two-value area list and a command
 * bar. The constructor loads the contacts from the temporary project XML and builds the command
 * bar from the current user's configuration. LadeGeräte replaces the whole list. setBack instead
 * copies Bereich, Name and the switching times from the default XML into the existing items by
 * position, so the bound item objects stay the same.
 */
using System.ComponentModel;
using System.Collections.ObjectModel;
using ZalnoZo.Helpers;
using ZalnoZo.View;
using ZalnoZo.Controller;
using ZalnoZo.DataAccess;
using System.Xml;
using ZalnoZo.Resources;

using ZalnoZo.Model.EC;
using static ZalnoZo.Data.Globals;

namespace ZalnoZo.ViewModel.Zutrittskontrolle.EC
{
    class ECSchaltkontakteViewModel : WorkspaceViewModel
    {
        #region Fields
        ConfigProvider _myConfigProvider = ConfigProvider.Instance;
        XMLProjectdataManager _projectManager = XMLProjectdataManager.Instance;
        ViewModelUpdateController _updatecontroller = ViewModelUpdateController.Instance;
        CommandController _commandcontroller = CommandController.Instance;


        private string[] _schaltkontaktBereichInit = new string[9];


        /// <summary>
        /// LadeGeräte replaces this list through the property setter, while setBack edits its items
        /// in place.
        /// </summary>
        BindingList<SchaltkontaktModel> schaltkontaktListe = new BindingList<SchaltkontaktModel>();
        /// <summary>
        /// The constructor replaces this initial value with the two resource strings ECAreaLocal
        /// and ECAreaGlobal.
        /// </summary>
        private ObservableCollection<string> _bereichListe = GlobalHelpers.getSchaltkontaktBereiche();
        #endregion

        #region Properties
        public BindingList<SchaltkontaktModel> SchaltkontaktListe
        {
            get { return schaltkontaktListe; }
            // The setter raises SchaltkontaktListe so that bindings move to the new list instance.
            set { schaltkontaktListe = value; OnPropertyChanged("SchaltkontaktListe"); }
        }

        public ObservableCollection<string> BereichListe
        {
            get { return _bereichListe; }
            set { _bereichListe = value; }
        }

        ///Site Commands (button and so on)
        private ObservableCollection<CommandViewModel> _siteCommands;
        public ObservableCollection<CommandViewModel> SiteCommands
        {
            get { return _siteCommands; }
            set { _siteCommands = value; }
        }
        #endregion


        #region Methoden

        /// <summary>
        /// Wird aufgerufen wenn der ViewModelUpdateController die nachricht loadDefault
        /// verschickt. (von den Actionwindows)
        /// </summary>
        public void loadDefault()
        {

        }


        /// <summary>
        /// Wird aufgerufen wenn der ViewModelUpdateController die nachricht setBack
        /// verschickt. (von der Commandbar)
        /// </summary>
        public void setBack()
        {
            // Positional copy: item i takes the values of default entry i. The default list must
            // hold at least as many entries as SchaltkontaktListe, or the indexer throws
            // ArgumentOutOfRangeException; extra default entries are ignored. No list-level
            // notification is raised here.
            BindingList<SchaltkontaktModel> tempSchaltkontaktListe = _projectManager.ladeSchaltkontakte(XMLTypes.defaultXML);

            int counter = 0;
            foreach (SchaltkontaktModel item in SchaltkontaktListe)
            {
                item.Bereich = tempSchaltkontaktListe[counter].Bereich;
                item.Name = tempSchaltkontaktListe[counter].Name;
                item.SchaltzeitenMin = tempSchaltkontaktListe[counter].SchaltzeitenMin;
                item.SchaltzeitenSec = tempSchaltkontaktListe[counter].SchaltzeitenSec;
                counter++;
            }




        }

        public void LadeGeräte(XMLTypes ConfigOrDefault)
        {
            // Going through the property rather than the field raises the change notification for
            // the new list.
            SchaltkontaktListe = _projectManager.ladeSchaltkontakte(ConfigOrDefault);

        }


        /// <summary>
        /// Bereich eines Schaltkontaktes initialisieren.
        /// </summary>
        /// <param name="SchaltkontaktNr"></param>
        public void initSchaltkontaktBereich(int SchaltkontaktNr)
        {
        }

        #endregion



        #region Helfer
        /// <summary>
        /// Konstruktor. Lädt die Schaltkontakte, erstellt die Commandbar
        /// und füllt die Bereichsliste.
        /// </summary>
        public ECSchaltkontakteViewModel()
        {
            HelpIndex = "900";
            // Assigned to the field without notification, because nothing can be bound during
            // construction.
            schaltkontaktListe = _projectManager.ladeSchaltkontakte(XMLTypes.tempXML);
            // The command bar is built from the current user's config before the area list is set;
            // neither step depends on the other.
            _siteCommands = this.buildSiteCommands(BRIVOTO64LifeCircleManager.Instance.CurrentUser);

            _bereichListe = new ObservableCollection<string> {
                ViewUIStrings.ECAreaLocal, ViewUIStrings.ECAreaGlobal
            };
        }



        /// <summary>
        /// Created die Commandbar (unterhalb des Programmes)
        /// </summary>
        /// <returns></returns>
        private ObservableCollection<CommandViewModel> buildSiteCommands(UserMode modus)
        {
            //Creat the CommandBar
            ObservableCollection<CommandViewModel> commands = new ObservableCollection<CommandViewModel>();
            CommandViewModel cvm = null;



            //get the necessary buttons
            XmlNode tempnode = _myConfigProvider.getCommandBarConfig(BRIVOTO64LifeCircleManager.Instance.CurrentUser);

            // Creates one button per child of the user's command bar config node, in document
            // order. Each node must carry an id attribute and Beschreibung, Icon1 and HilfeIndex
            // children, or the null attribute or Item(0) access throws NullReferenceException.
            foreach (XmlNode node in tempnode.ChildNodes)
            {
                if (node.Attributes["id"].Value == "10")
                {
                    // Id 10 opens the read selection through the command controller and is
                    // executable only while VABusController reports IstVerbunden.
                    cvm = new CommandViewModel(
                        GlobalHelpers.getFromProperties(node.SelectNodes("Beschreibung").Item(0).InnerText, GlobalHelpers.PropertyDatei.GUI),
                        new RelayCommand(
                            param => this._commandcontroller.openLeseVaBusAuswahl(),
                            param => VABusController.Instance.IstVerbunden),
                        node.Attributes["enable"].Value);
                }
                else if (node.Attributes["id"].Value == "11")
                {
                    // Id 11 opens the write selection under the same IstVerbunden condition.
                    cvm = new CommandViewModel(
                        GlobalHelpers.getFromProperties(node.SelectNodes("Beschreibung").Item(0).InnerText, GlobalHelpers.PropertyDatei.GUI),
                        new RelayCommand(
                            param => this._commandcontroller.openSchreibeVaBusAuswahl(),
                            param => VABusController.Instance.IstVerbunden),
                        node.Attributes["enable"].Value);

                }
                else if (node.Attributes["id"].Value == "13")
                {
                    // Id 13 is wired to loadDefault, but its CanExecute always returns false, so
                    // the command never runs.
                    cvm = new CommandViewModel(
                        GlobalHelpers.getFromProperties(node.SelectNodes("Beschreibung").Item(0).InnerText, GlobalHelpers.PropertyDatei.GUI),
                        new RelayCommand(
                            param => this.loadDefault(), (param => false)),
                        node.Attributes["enable"].Value);
                }
                else if (node.Attributes["id"].Value == "17")
                {
                    // Id 17 restores the items to the default values through setBack.
                    cvm = new CommandViewModel(
                        GlobalHelpers.getFromProperties(node.SelectNodes("Beschreibung").Item(0).InnerText, GlobalHelpers.PropertyDatei.GUI),
                        new RelayCommand(
                            param => this.setBack()),
                        node.Attributes["enable"].Value);
                }
                else if (node.Attributes["id"].Value == "100")//portbutton
                {

                    // Id 100 does nothing when clicked, has EnableDisableCommand switched off and
                    // a fixed width of 20.
                    cvm = new CommandViewModel(
                        GlobalHelpers.getFromProperties(node.SelectNodes("Beschreibung").Item(0).InnerText, GlobalHelpers.PropertyDatei.GUI),
                        new RelayCommand(
                            param => this.nothing()));
                    cvm.EnableDisableCommand = false;

                    cvm.StandardBild = "/BRIVOTO602-02;component/" + node.SelectNodes("Icon1").Item(0).InnerText;
                    cvm.HilfeIndex = node.SelectNodes("HilfeIndex").Item(0).InnerText;

                    cvm.Width = "20";
                    cvm.VisibTypeTextBox = GlobalHelpers.stringtoBool(node.SelectNodes("VisibleText").Item(0).InnerText);
                    cvm.VisibTypeImageFull = GlobalHelpers.stringtoBool(node.SelectNodes("VisibleImageFull").Item(0).InnerText);


                }
                else
                {
                    // Any other id gets an action of nothing(), the enable string false, and its
                    // visibility flags from the VisibleText, VisibleImageFull and VisibleImage
                    // children.
                    cvm = new CommandViewModel(
                       GlobalHelpers.getFromProperties(node.SelectNodes("Beschreibung").Item(0).InnerText, GlobalHelpers.PropertyDatei.GUI),
                       new RelayCommand(
                           param => this.nothing()),
                       "false");

                    cvm.StandardBild = "/BRIVOTO602-02;component/" + node.SelectNodes("Icon1").Item(0).InnerText;
                    cvm.HilfeIndex = node.SelectNodes("HilfeIndex").Item(0).InnerText;
                    cvm.VisibTypeTextBox = GlobalHelpers.stringtoBool(node.SelectNodes("VisibleText").Item(0).InnerText);
                    cvm.VisibTypeImageFull = GlobalHelpers.stringtoBool(node.SelectNodes("VisibleImageFull").Item(0).InnerText);
                    cvm.VisibTypeImage = GlobalHelpers.stringtoBool(node.SelectNodes("VisibleImage").Item(0).InnerText);
                }
                // Runs for every branch, so each button gets its Id, image and help index, even
                // where its branch already set the image and help index.
                cvm.Id = node.Attributes["id"].Value;
                cvm.StandardBild = "/BRIVOTO602-02;component/" + node.SelectNodes("Icon1").Item(0).InnerText;
                cvm.HilfeIndex = node.SelectNodes("HilfeIndex").Item(0).InnerText;

                commands.Add(cvm);

                cvm = null;
            }

            return commands;
        }


        #endregion

    }

}
