using System;
using System.Collections.ObjectModel;
using System.Windows.Input;
using ZalnoZo.Properties;
using ZalnoZo.Resources;
using ZalnoZo.DataAccess;
using ZalnoZo.Model;
using ZalnoZo.Controller;
using ZalnoZo.Data;
using ZalnoZo.Helpers;
using ZalnoZo.Helpers.Datatypes;
using System.Xml;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;

namespace ZalnoZo.ViewModel
{
    /// <summary>
    /// Toolbar made of the global commands from CommandController followed by the site commands
    /// read from the command bar XML for the user mode.
    /// </summary>
    public class ToolBarViewModel : WorkspaceViewModel
    {
        #region Properties
        public ObservableCollection<CommandViewModel> GlobalFixCommands
        {
            get 
            {
                return this._allFixCommands;
            }
            set
            {
                if (value != null)
                {
                    this._allFixCommands = value;
                }
                else
                {
                    this._allFixCommands = value;
                }
            }
        }
        public CommandBindingCollection CommandBindings
        {
            get { return _CommandBindings; }

        }
        public ObservableCollection<CommandViewModel> Commands
        {
            get { return _toolbarCommands; }
            set
            {
                _toolbarCommands = value;
                this.OnPropertyChanged("Commands");
            }
        }
        #endregion
        

        #region Private Attributes
        private Globals.UserMode _modus; // Welcher User ist eigeloggt
        private CommandController _commandControll = CommandController.Instance;
        private ConfigProvider myConfig = ConfigProvider.Instance;
        private ViewModelUpdateController updateController = ViewModelUpdateController.Instance;
        private XMLProjectdataManager _projectmanager = XMLProjectdataManager.Instance;
        private VABusController _buscontroller = VABusController.Instance;

        // Toolbarelemente zusammensetzen 
        private ObservableCollection<CommandViewModel> _siteCommands = new ObservableCollection<CommandViewModel>();
        #endregion
        
        #region Member Files
        private ObservableCollection<CommandViewModel> _allFixCommands = new ObservableCollection<CommandViewModel>();
        private ObservableCollection<CommandViewModel> _fixToolBarCommands = new ObservableCollection<CommandViewModel>();

        /// <summary>
        /// Enthaelt alle Commands die auf DropDownmButtons verfügbar sind
        /// </summary>
        private readonly CommandBindingCollection _CommandBindings = new CommandBindingCollection();
        /// <summary>
        /// Enthaelt alle Commands die in der Toolbar stehen 
        /// </summary>
        private ObservableCollection<CommandViewModel> _toolbarCommands = new ObservableCollection<CommandViewModel>();
        #endregion
       
        #region Constructor and init
        /// <summary>
        /// _modus is taken from BRIVOTO64LifeCircleManager's current user, not from the argument.
        /// BRIVOTO64_MainViewModel passes that same value.
        /// </summary>
        public ToolBarViewModel(Globals.UserMode modus)
        {
            _modus = BRIVOTO64LifeCircleManager.Instance.CurrentUser;
            this.buildDefaultToolbar(_modus);
        }
        /// <summary>
        /// Bau eine Toolbar als STandard Toolbar
        /// </summary>
        /// <param name="modus">User mit dem der ProjektMAnager gestartet wird</param>
        private void buildDefaultToolbar(Globals.UserMode modus)
        {
            // Global commands must exist before they are filtered. The Commands setter raises
            // "Commands" for the new list.
            this._allFixCommands = this._commandControll.buildGlobalCommands(modus);
            this._siteCommands = buildSiteCommands(modus);
             // filterNonGlobals returns a new collection, so the merge appends to that copy and
             // leaves _allFixCommands and _siteCommands unchanged. Globals come first: 2 global
             // plus 5 site commands give 7 entries in that order.
             Commands = mergeCollection(filterNonGlobals(_allFixCommands), _siteCommands);
        }
        public void updateGlobalCommands()
        {
			// Only the globals are rebuilt. The site commands from the last default build are
			// reused.
			_allFixCommands = _commandControll.buildGlobalCommands(_modus);
            Commands = mergeCollection(filterNonGlobals(_allFixCommands), _siteCommands); 
        }
      /// <summary>
        /// Aktualisiert die Sitecommands mit enable disable Funktionen
        /// </summary>
        /// <param name="siteControlls"></param>
        public void refreshMainControllBar(ObservableCollection<CommandViewModel> siteControlls)
        {

            // Without a loaded or default project, siteControlls is ignored and the whole default
            // toolbar is rebuilt. Otherwise the given commands are shown but not stored, so a
            // later updateGlobalCommands falls back to _siteCommands.
            if ((!_projectmanager.IsProjectLoaded) && (!_projectmanager.IsStillDefaultProject))
            {

                buildDefaultToolbar(_modus);

            }
            else
            {
                Commands = mergeCollection(filterNonGlobals(_allFixCommands), siteControlls);
            }
        }

     
       
        /// <summary>
        /// Saving is allowed when a project is loaded or the default project is still open.
        /// Otherwise it is disabled.
        /// </summary>
        private void canExcecuteSaveFile(object sender, CanExecuteRoutedEventArgs e)
        {
            // CanExecute
            {
                if (_projectmanager.IsProjectLoaded == true)
                {
                    e.CanExecute = true;
                }
                else if ((_projectmanager.IsProjectLoaded == false) && (_projectmanager.IsStillDefaultProject == true))
                {
                    e.CanExecute = true;
                }
                else
                    e.CanExecute = false;
            }
        }
        private void ExcecuteSaveFile(object sender, ExecutedRoutedEventArgs e)
        {

        }
        #endregion
        #region Ganze ToolBar, Vorbereitung SitCommands
        /// <summary>
        /// Elemente für Toolbar Menü erstellen
        /// </summary>
        /// <param name="modus"></param>
        /// <returns></returns>
        private ObservableCollection<CommandViewModel> buildSiteCommands(Globals.UserMode modus)
        {
            // BENUTZTE VARIABLEN
            var SiteBar = new ObservableCollection<CommandViewModel>();
            CommandViewModel Temp2 = null;

            // XML Element extrahieren
            XmlNode configsNode = myConfig.getCommandBarConfig(modus);

            // Each child must carry an "id" attribute and the child elements read below.
            // XmlNodeList.Item(0) returns null for a missing element, so the following InnerText
            // throws NullReferenceException.
            foreach (XmlNode CmdConfig in (configsNode as XmlNode).ChildNodes)
            {
                #region Toolbarelemente zusammensetzen 
                // Toolbar für einzelne Elemente 
                if (CmdConfig.Attributes["id"].Value != "0")
                {
                    // Id "100" gets a fixed width of "20" and is always disabled. It reads neither
                    // the "enable" attribute nor VisibleImage.
                    if (CmdConfig.Attributes["id"].Value == "100")
                    {

                        // Beschreibung holds a key that is looked up in the GUI property file, not
                        // the displayed text itself.
                        var temp3 = GlobalHelpers.getFromProperties(CmdConfig.SelectNodes("Beschreibung").Item(0).InnerText, GlobalHelpers.PropertyDatei.GUI);

                        Temp2 = new CommandViewModel(temp3
                           , new RelayCommand(param => this.nothing()));
                        Temp2.EnableDisableCommand = false;
                        // Icon1 is made a pack URI into the BRIVOTO602-02 assembly: "Resources/a.png"
                        // becomes "/BRIVOTO602-02;component/Resources/a.png".
                        Temp2.StandardBild = "/BRIVOTO602-02;component/" + CmdConfig.SelectNodes("Icon1").Item(0).InnerText;
                        Temp2.HilfeIndex = CmdConfig.SelectNodes("HilfeIndex").Item(0).InnerText;
                        Temp2.Width = "20";
                       
                        Temp2.VisibTypeTextBox = CmdConfig.SelectNodes("VisibleText").Item(0).InnerText.stringtoBool();
                        Temp2.VisibTypeImageFull = CmdConfig.SelectNodes("VisibleImageFull").Item(0).InnerText.stringtoBool();
                    }
                    else
                    {
                        // Neues Element aufsetzen
                        var temp2 = GlobalHelpers.getFromProperties(CmdConfig.SelectNodes("Beschreibung").Item(0).InnerText, GlobalHelpers.PropertyDatei.GUI);
                        Temp2 = new CommandViewModel(temp2
                       , new RelayCommand(param => this.nothing()),
                        CmdConfig.Attributes["enable"].Value);
                        Temp2.StandardBild = "/BRIVOTO602-02;component/" + CmdConfig.SelectNodes("Icon1").Item(0).InnerText;
                        Temp2.HilfeIndex = CmdConfig.SelectNodes("HilfeIndex").Item(0).InnerText;

                        Temp2.VisibTypeTextBox = CmdConfig.SelectNodes("VisibleText").Item(0).InnerText.stringtoBool();
                        Temp2.VisibTypeImageFull = CmdConfig.SelectNodes("VisibleImageFull").Item(0).InnerText.stringtoBool();
                        Temp2.VisibTypeImage = CmdConfig.SelectNodes("VisibleImage").Item(0).InnerText.stringtoBool();
                    }
                }
                if (Temp2 == null)
                {
                    continue;
                }
                

                // Id keeps the XML string. Sorting by it in sortCommandCollectionafterID compares
                // strings, so "100" comes before "20".
                Temp2.Id = CmdConfig.Attributes["id"].Value;
                // Bisher ist das Projekt nicht geladen, es MUSS erst geladed werden, dann
                // Elemente aktiv schaltbar!
                if (!_projectmanager.IsProjectLoaded)
                { Temp2.EnableDisableCommand = false; }

                Temp2.StandardBild = "/BRIVOTO602-02;component/" + CmdConfig.SelectNodes("Icon1").Item(0).InnerText;
                   Temp2.HilfeIndex = CmdConfig.SelectNodes("HilfeIndex").Item(0).InnerText;

                SiteBar.Add(Temp2);
                Temp2 = null;
            }
                #endregion 
            return SiteBar;

        }
        /// <summary>
        /// Baut ein Toolbar-Control aus den STandard und den per Projekt verändeten
        /// Toolbarelementen zusammen. Benutzt wird dies in mehreren Methoden
        /// zur Aktualisierung der Commands im Da Mainfenster
        /// </summary>
        /// <param name="first">STD Elemente</param>
        /// <param name="second">Zusammensetzungen der Gruppen</param>
        /// <returns></returns>
        private ObservableCollection<CommandViewModel> mergeCollection(ObservableCollection<CommandViewModel> first, ObservableCollection<CommandViewModel> second)
        {
            // This appends second into first in place and returns first. A null second is caught,
            // reported in two error boxes, and first is returned unchanged.
            try
            {
                foreach (CommandViewModel BtnGrp in second)
                {
                    first.Add(BtnGrp);
                }
            }
            catch (NullReferenceException ex)
            {
                MessageController.ErrorBox(new CumstomEmptyException(ex.Message), "", true);
                MessageController.ErrorBox(Informessages.HELPERS2);
            }
            return first;
        }
        #endregion
       

        /// <summary>
        /// Helper sortiert Commands aufgrund ihrer internen Reihenfolge und fügt diese in eine neue
        /// Collection+
        /// </summary>
        /// <param name="colTOSort">umzusortierende Collection</param>
        /// <returns></returns>
        private SortableObservableCollection<CommandViewModel> sortCommandCollectionafterID(ObservableCollection<CommandViewModel> colTOSort)
        {
            // This sorts a copy, so the passed collection keeps its order.
            SortableObservableCollection<CommandViewModel> tempCollection = new SortableObservableCollection<CommandViewModel>(colTOSort);
            tempCollection.Sort(CommandViewModel => CommandViewModel.Id, ListSortDirection.Ascending);
            return tempCollection;
        }

        /// <summary>
        /// Helper filtert die Ausgabecollection nach globalen Funktionen
        /// </summary>
        /// <param name="collectionToFilter">Collection aus allen GUI Elementen</param>
        /// <returns>Collection mit global gültigen Elementen wie zb die "Neu Lade" oder Berechtigungsknopf</returns>
        private ObservableCollection<CommandViewModel> filterNonGlobals(ObservableCollection<CommandViewModel> collectionToFilter)
        {
            // This returns a new collection with only the IsGlobal items. The input is not
            // modified, and an empty input gives an empty collection.
            ObservableCollection<CommandViewModel> globCollection = new ObservableCollection<CommandViewModel>();
            foreach (CommandViewModel globCmdGUI in collectionToFilter)
            {
                if (globCmdGUI.IsGlobal)
                {
                    globCollection.Add(globCmdGUI);
                }
            }
            return globCollection;
        }  
        /// <summary>
        /// Every site command built from the XML runs this, which only shows a message box.
        /// </summary>
        private void nothing()
        {
            System.Windows.Forms.MessageBox.Show("Noch keine Funktion :-)");
        }

        /// <summary>
        /// nimmt die übergebene Angelegteigenschaft vom umgebenden Ansichtscontroller und setzt 
        /// entsprechend den Button auf disable
        /// </summary>
        /// <param name="id">Übergebene Aktion</param>
        public void setElementDisable(int[] id)
        {

            foreach (CommandViewModel cmdView in this._toolbarCommands)
            {
            }
            
        }
    }
}
