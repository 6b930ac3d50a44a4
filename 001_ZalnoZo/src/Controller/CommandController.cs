/*
 * Builds the main window's command bar from an XML description and carries out the project, bus,
 * dialog and help actions those commands trigger. buildGlobalCommands walks the child nodes that
 * ConfigProvider returns for a user mode. For each node it creates a CommandViewModel whose
 * RelayCommand points at one of this class's methods, with an optional can-execute predicate. The
 * class is a lazily created singleton and keeps references to the config, view-model update,
 * project data and bus controller singletons. Actions that replace the current project, such as
 * loading the default project or opening a file, first go through CloseProject and continue only
 * when it returns true. After each change they ask ViewModelUpdateController to refresh the tree
 * view or the toolbar.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Windows;
using System.IO;
using System.Reflection;
using System.Windows.Controls;
using System.Windows.Media;

using System.Xml;

using ZalnoZo.ViewModel;
using ZalnoZo.ViewModel.Optionen.Passworteinstellung;
using ZalnoZo.DataAccess;
using ZalnoZo.Resources;
using ZalnoZo.Helpers;

using ZalnoZo.View;
using ZalnoZo.View.Allgemein;
using ZalnoZo.View.Allgemein.Firmwareupdate;
using ZalnoZo.View.Drucken;
using ZalnoZo.View.Import;
using ZalnoZo.View.Optionen;
using ZalnoZo.View.Optionen.VaBus;


using ZalnoZo.Data;

using System.Windows.Forms;



namespace ZalnoZo.Controller
{
    /// <summary>
    /// Singleton; all access goes through Instance. Most public methods read and change the state
    /// of the shared project manager and bus controller, so their result depends on what other
    /// windows have already done with those singletons.
    /// </summary>
    class CommandController
    {
        #region Felder

        /// <summary>
        /// The four collaborator references are taken from their singletons once, when the single
        /// CommandController is constructed, and are used by every method below. myConfig supplies
        /// the XML node list and is used only by buildGlobalCommands.
        /// </summary>
        ConfigProvider myConfig = ConfigProvider.Instance;
        private ViewModelUpdateController _updateController = ViewModelUpdateController.Instance;
        private XMLProjectdataManager _projectmanager = XMLProjectdataManager.Instance;
        private VABusController _buscontroller = VABusController.Instance;

        #region Global-Instanzierung

        /// <summary>
        /// Lock object guarding the lazy creation in Instance. It is static, so it is shared by all
        /// callers.
        /// </summary>
        private static readonly object padlock = new object();
        private static CommandController instance = null;

        #endregion

        #region Command-Listen

        private ObservableCollection<CommandViewModel> _siteCommands = new ObservableCollection<CommandViewModel>();
        private ObservableCollection<CommandViewModel> _allFixCommands = new ObservableCollection<CommandViewModel>();
        private ObservableCollection<CommandViewModel> _fixToolBarCommands = new ObservableCollection<CommandViewModel>();

        #endregion
        #region default-werte

        /// <summary>
        /// Default user mode for the parameterless buildGlobalCommands overload; callers can change
        /// it through Modus before rebuilding the command list.
        /// </summary>
        private Globals.UserMode _modus = Globals.UserMode.Installateur;
        #endregion

        #endregion

        #region Eigenschaften

        ///<summary>
        /// Instanz des Singletons CommandController
        ///</summary>
        public static CommandController Instance
        {
            // Lazy, thread-safe creation: the check and the construction both run inside the lock,
            // so two threads asking at the same moment cannot create two controllers. Every call
            // takes the lock, even after the instance exists.
            get
            {
                lock (padlock)
                {
                    if (instance == null)
                    {
                        instance = new CommandController();
                    }
                    return instance;
                }
            }
        }

        #region Zugriffsrechte der Benutzer

        /// <summary>
        /// Modus der Software
        /// </summary>
        public Globals.UserMode Modus
        {
            get { return _modus; }
            set { _modus = value; }
        }

        #endregion

        #region Alle festen Commands
        /// <summary>
        /// Alle festen Commands, die übrigbleiben sollen
        /// </summary>
        public ObservableCollection<CommandViewModel> GlobalFixCommands
        {
            get { return _allFixCommands; }
            set { _allFixCommands = value; }
        }

        #endregion

        #endregion

        #region CommandBar im Mainfenster erstellen

        /// <summary>
        /// Erstellt die Navigation anhand der in der XML gesetzten Einträge.
        /// </summary>
        public ObservableCollection<CommandViewModel> buildGlobalCommands(Globals.UserMode modus)
        {
            // The result list is created outside the try block so the catch handler can still
            // return it. A failure midway therefore returns the entries built so far rather than
            // null.
            ObservableCollection<CommandViewModel> _GlobalCommandsBuild = new ObservableCollection<CommandViewModel>();
            #region try-catch
            // Any exception in the loop ends up in the catch handler below. That includes a
            // missing "id" attribute, a missing child element (SelectNodes(...).Item(0) then
            // yields null and the .InnerText access fails), or a null node list.
            try
            {
                #region default-parameter

                //Instanz des Globalconfig null setzen
                CommandViewModel _tempCommandModel = null;
                //holt sich die Eigenschaft des Controls
                XmlNode pResult = myConfig.getCommandBarConfigGlobal(modus);
                #endregion

                #region 0-Start/Home

                // Entries are added in the order of the XML child nodes, so the toolbar order is
                // set by the configuration file, not by the ids. Each branch below matches the
                // "id" attribute as a string, so "05" would not match "5" and would fall into the
                // default placeholder branch.
                foreach (XmlNode childCommand in pResult.ChildNodes)
                {

                    // Every branch reads the "Beschreibung" element as a property key and resolves
                    // it through the GUI property file into the displayed text. Most branches also
                    // require an "Icon1" and a "HilfeIndex" element.
                    if (childCommand.Attributes["id"].Value == "0")
                    {
                        //setzte das eingelesene Label
                        string _tempToolTip = ZalnoZo.Helpers.GlobalHelpers.getFromProperties(
                                                childCommand.SelectNodes("Beschreibung").Item(0).InnerText,
                                                 GlobalHelpers.PropertyDatei.GUI);

                        // The home entry loads the default project. LoadDefault may first ask to
                        // save or discard the currently open project and does nothing further if
                        // the user backs out.
                        _tempCommandModel = new CommandViewModel(_tempToolTip, new RelayCommand(param => this.LoadDefault()));
                        // Icon paths in the XML are relative to the assembly resources. For
                        // example "Images/home.png" becomes
                        // "/BRIVOTO602-02;component/Images/home.png".
                        _tempCommandModel.StandardBild = "/BRIVOTO602-02;component/" + childCommand.SelectNodes("Icon1").Item(0).InnerText;
                        _tempCommandModel.HilfeIndex =  childCommand.SelectNodes("HilfeIndex").Item(0).InnerText;
                    }

                    #endregion

                    else if (childCommand.Attributes["id"].Value == "1")
                    {
                        //setzte das eingelesene Label
                        string _tempToolTip = ZalnoZo.Helpers.GlobalHelpers.getFromProperties(
                                                childCommand.SelectNodes("Beschreibung").Item(0).InnerText,
                                                 GlobalHelpers.PropertyDatei.GUI);

                        // Opening a file goes through CloseProject first whenever a project or the
                        // default project is present, so unsaved work is offered for saving before
                        // the file dialog appears.
                        _tempCommandModel = new CommandViewModel(_tempToolTip, new RelayCommand(param => this.OpenFiletoLoadProjectData()));
                        _tempCommandModel.StandardBild = "/BRIVOTO602-02;component/" + childCommand.SelectNodes("Icon1").Item(0).InnerText;
                        _tempCommandModel.HilfeIndex = childCommand.SelectNodes("HilfeIndex").Item(0).InnerText;

                        _tempCommandModel.HilfeIndex = childCommand.SelectNodes("HilfeIndex").Item(0).InnerText;
                    }

                    #region 2-Project Sichern
                    #region 2-Project Sichern
                    else if (childCommand.Attributes["id"].Value == "2")
                    {
                        //setzte das eingelesene Label
                        string _tempToolTip = ZalnoZo.Helpers.GlobalHelpers.getFromProperties(
                                                childCommand.SelectNodes("Beschreibung").Item(0).InnerText,
                                                 GlobalHelpers.PropertyDatei.GUI);

                        // Save is enabled only while a project or the default project is present
                        // and its configuration has unsaved changes. For example, it is disabled
                        // right after a successful save, because IsConfigSaved is then true.
                        _tempCommandModel = new CommandViewModel(_tempToolTip, new RelayCommand(param => this.saveProject(), param => this.canSaveProjectExecute()));
                        _tempCommandModel.StandardBild = "/BRIVOTO602-02;component/" + childCommand.SelectNodes("Icon1").Item(0).InnerText;
                        _tempCommandModel.HilfeIndex = childCommand.SelectNodes("HilfeIndex").Item(0).InnerText;

                        _tempCommandModel.HilfeIndex = childCommand.SelectNodes("HilfeIndex").Item(0).InnerText;
                    }
                    #endregion

                    #region 3-Project Sichern als
                    else if (childCommand.Attributes["id"].Value == "3")
                    {
                        //setzte das eingelesene Label
                        string _tempToolTip = ZalnoZo.Helpers.GlobalHelpers.getFromProperties(
                                                childCommand.SelectNodes("Beschreibung").Item(0).InnerText,
                                                 GlobalHelpers.PropertyDatei.GUI);

                        // Save-as differs from save only in the predicate: it stays enabled after
                        // saving, as long as a real project or the default project is present.
                        _tempCommandModel = new CommandViewModel(_tempToolTip, new RelayCommand(param => this.saveProjectAsNewFile(),
                                                param => this._projectmanager.IsProjectLoaded || this._projectmanager.IsStillDefaultProject));
                        _tempCommandModel.StandardBild = "/BRIVOTO602-02;component/" + childCommand.SelectNodes("Icon1").Item(0).InnerText;
                        _tempCommandModel.HilfeIndex = childCommand.SelectNodes("HilfeIndex").Item(0).InnerText;

                        _tempCommandModel.HilfeIndex = childCommand.SelectNodes("HilfeIndex").Item(0).InnerText;
                    }
                    #endregion

                    #region 12-Print

                    else if (childCommand.Attributes["id"].Value == "12")
                    {
                        //setzte das eingelesene Label
                        string _tempToolTip = ZalnoZo.Helpers.GlobalHelpers.getFromProperties(
                                                childCommand.SelectNodes("Beschreibung").Item(0).InnerText,
                                                 GlobalHelpers.PropertyDatei.GUI);

                        // Printing opens a modal dialog and is offered only while some project,
                        // including the default project, is present.
                        _tempCommandModel = new CommandViewModel(_tempToolTip, new RelayCommand(param => this.showPrintDialog(),
                                           param => this.canDruckenExecute()));
                        _tempCommandModel.StandardBild = "/BRIVOTO602-02;component/" + childCommand.SelectNodes("Icon1").Item(0).InnerText;
                        _tempCommandModel.HilfeIndex = childCommand.SelectNodes("HilfeIndex").Item(0).InnerText;

                        _tempCommandModel.HilfeIndex = childCommand.SelectNodes("HilfeIndex").Item(0).InnerText;
                    }

                    #endregion
                    #endregion

                    #region 23-Projekt Importieren

                    else if (childCommand.Attributes["id"].Value == "23")
                    {
                        //setzte das eingelesene Label
                        string _tempToolTip = ZalnoZo.Helpers.GlobalHelpers.getFromProperties(
                                                childCommand.SelectNodes("Beschreibung").Item(0).InnerText,
                                                 GlobalHelpers.PropertyDatei.GUI);

                        // Import has no can-execute predicate. Its availability comes solely from
                        // the XML "enable" attribute, so that attribute must exist on an id 23
                        // node or the whole build stops in the catch handler.
                        _tempCommandModel = new CommandViewModel(_tempToolTip, new RelayCommand(param => this.OpenImportProject()));
                        _tempCommandModel.StandardBild = "/BRIVOTO602-02;component/" + childCommand.SelectNodes("Icon1").Item(0).InnerText;
                        // The "enable" attribute text goes through GlobalHelpers.stringtoBool and
                        // is stored in EnableDisableCommand.
                        _tempCommandModel.EnableDisableCommand = ZalnoZo.Helpers.GlobalHelpers.stringtoBool(childCommand.Attributes["enable"].Value);
                        _tempCommandModel.HilfeIndex = childCommand.SelectNodes("HilfeIndex").Item(0).InnerText;
                    }
                    #endregion

                    #region 4-Close

                    else if (childCommand.Attributes["id"].Value == "4")
                    {

                        //setzte das eingelesene Label
                        string _tempToolTip = ZalnoZo.Helpers.GlobalHelpers.getFromProperties(
                                                childCommand.SelectNodes("Beschreibung").Item(0).InnerText,
                                                 GlobalHelpers.PropertyDatei.GUI);

                        // Close shares the "project or default project present" rule with print,
                        // so it can be executed even when nothing is unsaved. CloseProject then
                        // closes without asking.
                        _tempCommandModel = new CommandViewModel(_tempToolTip, new RelayCommand(param => this.CloseProject(),
                              param => this.canCloseProjectExecute()));
                        _tempCommandModel.StandardBild = "/BRIVOTO602-02;component/" + childCommand.SelectNodes("Icon1").Item(0).InnerText;
                        _tempCommandModel.HilfeIndex = childCommand.SelectNodes("HilfeIndex").Item(0).InnerText;

                        _tempCommandModel.HilfeIndex = childCommand.SelectNodes("HilfeIndex").Item(0).InnerText;

                        _tempCommandModel.Command.CanExecute(!this._projectmanager.IsConfigSaved);
                    }

                    #endregion
                    #region 5-VaBus

                    else if (childCommand.Attributes["id"].Value == "5")
                    {
                        // The bus entry is fixed at build time from the current connection state.
                        // When connected it uses the second description and icon ("Beschreibung2",
                        // "Icon2") and disconnects; otherwise it uses the first pair and connects.
                        // The command list must be rebuilt for the button to switch after the
                        // state changes.
                        if (this._buscontroller.IstVerbunden)
                        {
                            //setzte das eingelesene Label
                            string _tempToolTip = ZalnoZo.Helpers.GlobalHelpers.getFromProperties(
                                                childCommand.SelectNodes("Beschreibung2").Item(0).InnerText,
                                                 GlobalHelpers.PropertyDatei.GUI);
                            // In the connected branch only "Beschreibung2" and "Icon2" are read,
                            // so a HilfeIndex element is not needed there.
                            _tempCommandModel = new CommandViewModel(_tempToolTip, new RelayCommand(param => this.disconnectFromBus()));
                            _tempCommandModel.StandardBild = "/BRIVOTO602-02;component/" + childCommand.SelectNodes("Icon2").Item(0).InnerText;
                        }
                        else
                        {
                            //setzte das eingelesene Label
                            string _tempToolTip = ZalnoZo.Helpers.GlobalHelpers.getFromProperties(
                                                childCommand.SelectNodes("Beschreibung").Item(0).InnerText,
                                                 GlobalHelpers.PropertyDatei.GUI);

                            // Connecting may also create the default project first and may only
                            // show the port selection dialog; see connectToBusShowConfig.
                            _tempCommandModel = new CommandViewModel(_tempToolTip, new RelayCommand(param => this.connectToBusShowConfig()));
                            _tempCommandModel.StandardBild = "/BRIVOTO602-02;component/" + childCommand.SelectNodes("Icon1").Item(0).InnerText;
                            _tempCommandModel.HilfeIndex = childCommand.SelectNodes("HilfeIndex").Item(0).InnerText;
                            _tempCommandModel.HilfeIndex = childCommand.SelectNodes("HilfeIndex").Item(0).InnerText;
                        }
                    }

                    #endregion
                    #region 6-Hilfe

                    else if (childCommand.Attributes["id"].Value == "6")
                    {
                        //setzte das eingelesene Label
                        string _tempToolTip = ZalnoZo.Helpers.GlobalHelpers.getFromProperties(
                                                childCommand.SelectNodes("Beschreibung").Item(0).InnerText,
                                                 GlobalHelpers.PropertyDatei.GUI);


                        // Help ignores the node's own HilfeIndex for its action and always opens
                        // the fixed help entry used in helpToolStripMenuItem_Click.
                        _tempCommandModel = new CommandViewModel(_tempToolTip, new RelayCommand(param => this.helpToolStripMenuItem_Click()));
                        _tempCommandModel.StandardBild = "/BRIVOTO602-02;component/" + childCommand.SelectNodes("Icon1").Item(0).InnerText;
                        _tempCommandModel.HilfeIndex = childCommand.SelectNodes("HilfeIndex").Item(0).InnerText;
                        _tempCommandModel.HilfeIndex = childCommand.SelectNodes("HilfeIndex").Item(0).InnerText;
                    }

                    #endregion

                    #region 100-Trenner

                    else if (childCommand.Attributes["id"].Value == "100")
                    {
                        //setzte das eingelesene Label
                        string _tempToolTip = ZalnoZo.Helpers.GlobalHelpers.getFromProperties(
                                                childCommand.SelectNodes("Beschreibung").Item(0).InnerText,
                                                 GlobalHelpers.PropertyDatei.GUI);

                        // Id 100 is a separator: it is disabled, has the placeholder action, and
                        // gets a fixed width of "20". Unlike most entries it also needs the
                        // "VisibleText" and "VisibleImageFull" elements.
                        _tempCommandModel = new CommandViewModel(_tempToolTip, new RelayCommand(param => this.nothing()));
                        _tempCommandModel.EnableDisableCommand = false;
                        _tempCommandModel.StandardBild = "/BRIVOTO602-02;component/" + childCommand.SelectNodes("Icon1").Item(0).InnerText;
                        _tempCommandModel.HilfeIndex = childCommand.SelectNodes("HilfeIndex").Item(0).InnerText;

                        _tempCommandModel.HilfeIndex = childCommand.SelectNodes("HilfeIndex").Item(0).InnerText;
                        // Width is a string here, so it is passed on as text rather than as a
                        // number.
                        _tempCommandModel.Width = "20";
                        _tempCommandModel.VisibTypeTextBox = ZalnoZo.Helpers.GlobalHelpers.stringtoBool(childCommand.SelectNodes("VisibleText").Item(0).InnerText);
                        _tempCommandModel.VisibTypeImageFull = ZalnoZo.Helpers.GlobalHelpers.stringtoBool(childCommand.SelectNodes("VisibleImageFull").Item(0).InnerText);
                    }
                    #endregion

                    #region 7-Global Option

                    else if (childCommand.Attributes["id"].Value == "7")
                    {
                        //setzte das eingelesene Label
                        string _tempToolTip = ZalnoZo.Helpers.GlobalHelpers.getFromProperties(
                                                childCommand.SelectNodes("Beschreibung").Item(0).InnerText,
                                                 GlobalHelpers.PropertyDatei.GUI);

                        // Global options are always enabled and open the options window with a
                        // fresh password-options view model each time.
                        _tempCommandModel = new CommandViewModel(_tempToolTip, new RelayCommand(param => this.openMajorOption()));
                        _tempCommandModel.EnableDisableCommand = true;
                        _tempCommandModel.StandardBild = "/BRIVOTO602-02;component/" + childCommand.SelectNodes("Icon1").Item(0).InnerText;
                        _tempCommandModel.HilfeIndex = childCommand.SelectNodes("HilfeIndex").Item(0).InnerText;
                        _tempCommandModel.HilfeIndex = childCommand.SelectNodes("HilfeIndex").Item(0).InnerText;
                    }

                    #endregion
                    #region 8-Firmware-Update

                    else if (childCommand.Attributes["id"].Value == "8")
                    {
                        //setzte das eingelesene Label
                        string _tempToolTip = ZalnoZo.Helpers.GlobalHelpers.getFromProperties(
                                                childCommand.SelectNodes("Beschreibung").Item(0).InnerText,
                                                 GlobalHelpers.PropertyDatei.GUI);

                        // The firmware update dialog is offered only when
                        // canFirmwareUpdateCommandExecute allows it, meaning expert access and an
                        // open bus connection.
                        _tempCommandModel = new CommandViewModel(_tempToolTip, new RelayCommand(param => this.openFirmwareUpdateDialog(),
                                         param => this.canFirmwareUpdateCommandExecute()));
                        _tempCommandModel.EnableDisableCommand = true;
                        _tempCommandModel.StandardBild = "/BRIVOTO602-02;component/" + childCommand.SelectNodes("Icon1").Item(0).InnerText;
                        _tempCommandModel.HilfeIndex = childCommand.SelectNodes("HilfeIndex").Item(0).InnerText;
                        _tempCommandModel.HilfeIndex = childCommand.SelectNodes("HilfeIndex").Item(0).InnerText;
                    }

                    #endregion

                    #region 14-Trenner

                    else if (childCommand.Attributes["id"].Value == "14")
                    {
                        //setzte das eingelesene Label
                        string _tempToolTip = ZalnoZo.Helpers.GlobalHelpers.getFromProperties(
                                                childCommand.SelectNodes("Beschreibung").Item(0).InnerText,
                                                 GlobalHelpers.PropertyDatei.GUI);

                        // Id 14 is a second disabled placeholder entry like id 100, but without
                        // the fixed width and visibility settings.
                        _tempCommandModel = new CommandViewModel(_tempToolTip, new RelayCommand(param => this.nothing()));
                        _tempCommandModel.EnableDisableCommand = false;
                        _tempCommandModel.StandardBild = "/BRIVOTO602-02;component/" + childCommand.SelectNodes("Icon1").Item(0).InnerText;
                        _tempCommandModel.HilfeIndex = childCommand.SelectNodes("HilfeIndex").Item(0).InnerText;

                        _tempCommandModel.HilfeIndex = childCommand.SelectNodes("HilfeIndex").Item(0).InnerText;
                    }
                    #endregion

                    #region 9-Info

                    else if (childCommand.Attributes["id"].Value == "9")
                    {
                        //setzte das eingelesene Label
                        string _tempToolTip = ZalnoZo.Helpers.GlobalHelpers.getFromProperties(
                                                childCommand.SelectNodes("Beschreibung").Item(0).InnerText,
                                                 GlobalHelpers.PropertyDatei.GUI);
                        // The program info entry is always enabled and only shows a modal dialog.
                        _tempCommandModel = new CommandViewModel(_tempToolTip, new RelayCommand(param => this.openProgrammInfo()));
                        _tempCommandModel.EnableDisableCommand = true;
                        _tempCommandModel.StandardBild = "/BRIVOTO602-02;component/" + childCommand.SelectNodes("Icon1").Item(0).InnerText;
                        _tempCommandModel.HilfeIndex = childCommand.SelectNodes("HilfeIndex").Item(0).InnerText;
                        _tempCommandModel.HilfeIndex = childCommand.SelectNodes("HilfeIndex").Item(0).InnerText;
                    }

                    #endregion

                    #region 101-Exit

                    else if (childCommand.Attributes["id"].Value == "101")
                    {

                        // The life cycle manager is fetched once while building and captured by
                        // the lambda, so later clicks use this same instance.
                        BRIVOTO64LifeCircleManager lifmanager = BRIVOTO64LifeCircleManager.Instance;
                        //setzt die Eigenschaften
                        //setzte das eingelesene Label
                        string _tempToolTip = ZalnoZo.Helpers.GlobalHelpers.getFromProperties(
                                                childCommand.SelectNodes("Beschreibung").Item(0).InnerText,
                                                 GlobalHelpers.PropertyDatei.GUI);
                        // Exit calls QuitApplication directly and does not go through CloseProject
                        // here. EnableDisableCommand is set to false for this entry.
                        _tempCommandModel = new CommandViewModel(_tempToolTip, new RelayCommand(param => lifmanager.QuitApplication()));
                        _tempCommandModel.EnableDisableCommand = false;
                        _tempCommandModel.StandardBild = "/BRIVOTO602-02;component/" + childCommand.SelectNodes("Icon1").Item(0).InnerText;
                        _tempCommandModel.HilfeIndex = childCommand.SelectNodes("HilfeIndex").Item(0).InnerText;
                        _tempCommandModel.HilfeIndex = childCommand.SelectNodes("HilfeIndex").Item(0).InnerText;
                    }

                    #endregion
                    #region 22-default-fpm

                    else if (childCommand.Attributes["id"].Value == "22")
                    {
                        //setzte das eingelesene Label
                        string _tempToolTip = ZalnoZo.Helpers.GlobalHelpers.getFromProperties(
                                                childCommand.SelectNodes("Beschreibung").Item(0).InnerText,
                                                 GlobalHelpers.PropertyDatei.GUI);

                        // The FPM reset is executable only while the FPM device is reported
                        // connected and the bus is connected. Both values are read each time the
                        // command's CanExecute is queried, not once at build time.
                        _tempCommandModel = new CommandViewModel(
                            _tempToolTip, new RelayCommand(param => this.resetFPM(),
                            param => (GeräteAccessNodeController.Instance.FPMConnected
                            && VABusController.Instance.IstVerbunden)));
                        _tempCommandModel.EnableDisableCommand = ZalnoZo.Helpers.GlobalHelpers.stringtoBool(childCommand.Attributes["enable"].Value);
                        _tempCommandModel.StandardBild = "/BRIVOTO602-02;component/" + childCommand.SelectNodes("Icon1").Item(0).InnerText;
                        _tempCommandModel.HilfeIndex = childCommand.SelectNodes("HilfeIndex").Item(0).InnerText;
                    }
                    #endregion
                    #region 21-QR-Code

                    else if (childCommand.Attributes["id"].Value == "21")
                    {

                        //setzte das eingelesene Label
                        string text = ZalnoZo.Helpers.GlobalHelpers.getFromProperties(
                                                childCommand.SelectNodes("Beschreibung").Item(0).InnerText,
                                                 GlobalHelpers.PropertyDatei.GUI);

                        // This constructor overload also receives the raw "enable" attribute text.
                        // The predicate is true when either the RC or the DRM device is reported
                        // connected. The action generates entries through
                        // GlobalHelpers.createFullSetofEntries.
                        _tempCommandModel = new CommandViewModel(
                            text, new RelayCommand(param => GlobalHelpers.createFullSetofEntries(),
                            param => (GeräteAccessNodeController.Instance.RCConnected
                            || GeräteAccessNodeController.Instance.DRMConnected
                            || (GeräteAccessNodeController.Instance.RCConnected 
                            && GeräteAccessNodeController.Instance.COMConnected))), 
                            childCommand.Attributes["enable"].Value);

                        _tempCommandModel.IsGlobal = false;
                        _tempCommandModel.StandardBild = "/BRIVOTO602-02;component/" + childCommand.SelectNodes("Icon1").Item(0).InnerText;
                        _tempCommandModel.HilfeIndex = childCommand.SelectNodes("HilfeIndex").Item(0).InnerText;

                        // This entry needs the three visibility elements "VisibleText",
                        // "VisibleImageFull" and "VisibleImage"; if any one is missing, the build
                        // stops at this node.
                        _tempCommandModel.VisibTypeTextBox = ZalnoZo.Helpers.GlobalHelpers.stringtoBool(childCommand.SelectNodes("VisibleText").Item(0).InnerText);
                        _tempCommandModel.VisibTypeImageFull = ZalnoZo.Helpers.GlobalHelpers.stringtoBool(childCommand.SelectNodes("VisibleImageFull").Item(0).InnerText);
                        _tempCommandModel.VisibTypeImage = ZalnoZo.Helpers.GlobalHelpers.stringtoBool(childCommand.SelectNodes("VisibleImage").Item(0).InnerText);
                    }
                    #endregion
                    #region 24-FPM-SecLevel

                    else if (childCommand.Attributes["id"].Value == "24")
                    {
                        //setzte das eingelesene Label
                        string _tempToolTip = ZalnoZo.Helpers.GlobalHelpers.getFromProperties(
                                                childCommand.SelectNodes("Beschreibung").Item(0).InnerText,
                                                 GlobalHelpers.PropertyDatei.GUI);

                        // Writing the security level requires only an open bus connection; the
                        // level itself is taken later from the temporary project data.
                        _tempCommandModel = new CommandViewModel(_tempToolTip, new RelayCommand(param => this.WriteFPMSecurityLevel(),
                                                          param => VABusController.Instance.IstVerbunden));
                        ZalnoZo.Helpers.GlobalHelpers.stringtoBool(childCommand.Attributes["enable"].Value);

                        // Availability from the "enable" attribute is stored in
                        // EnableDisableCommand; the predicate above still decides CanExecute.
                        _tempCommandModel.EnableDisableCommand = ZalnoZo.Helpers.GlobalHelpers.stringtoBool(childCommand.Attributes["enable"].Value);
                        _tempCommandModel.StandardBild = "/BRIVOTO602-02;component/" + childCommand.SelectNodes("Icon1").Item(0).InnerText;
                        _tempCommandModel.HilfeIndex = childCommand.SelectNodes("HilfeIndex").Item(0).InnerText;
                    }
                    #endregion
                    #region 25-GFeatures

                    else if (childCommand.Attributes["id"].Value == "25")
                    {
                        //setzte das eingelesene Label
                        string _tempToolTip = ZalnoZo.Helpers.GlobalHelpers.getFromProperties(
                                                childCommand.SelectNodes("Beschreibung").Item(0).InnerText,
                                                 GlobalHelpers.PropertyDatei.GUI);

                        // Id 25 is present only as a placeholder: clicking it shows the "no
                        // function yet" message box.
                        _tempCommandModel = new CommandViewModel(_tempToolTip, new RelayCommand(param => this.nothing()));
                        _tempCommandModel.EnableDisableCommand = ZalnoZo.Helpers.GlobalHelpers.stringtoBool(childCommand.Attributes["enable"].Value);
                        _tempCommandModel.StandardBild = "/BRIVOTO602-02;component/" + childCommand.SelectNodes("Icon1").Item(0).InnerText;
                        _tempCommandModel.HilfeIndex = childCommand.SelectNodes("HilfeIndex").Item(0).InnerText;
                    }
                    #endregion

                    #region Default

                    else
                    {
                        //setzte das eingelesene Label
                        string _tempToolTip = ZalnoZo.Helpers.GlobalHelpers.getFromProperties(
                                                childCommand.SelectNodes("Beschreibung").Item(0).InnerText,
                                                 GlobalHelpers.PropertyDatei.GUI);

                        // Any id not handled above becomes a placeholder entry. Unknown ids in the
                        // XML do not cause an error as long as the node has all the elements this
                        // branch reads, including the three visibility elements.
                        _tempCommandModel = new CommandViewModel(_tempToolTip, new RelayCommand(param => this.nothing()));
                        _tempCommandModel.StandardBild = "/BRIVOTO602-02;component/" + childCommand.SelectNodes("Icon1").Item(0).InnerText;
                        _tempCommandModel.HilfeIndex = childCommand.SelectNodes("HilfeIndex").Item(0).InnerText;

                        _tempCommandModel.HilfeIndex = childCommand.SelectNodes("HilfeIndex").Item(0).InnerText;
                        // These visibility flags are set only for separator id 100, QR-code id 21
                        // and unknown ids; the other entries keep the defaults of
                        // CommandViewModel.
                        _tempCommandModel.VisibTypeTextBox = ZalnoZo.Helpers.GlobalHelpers.stringtoBool(childCommand.SelectNodes("VisibleText").Item(0).InnerText);
                        _tempCommandModel.VisibTypeImageFull = ZalnoZo.Helpers.GlobalHelpers.stringtoBool(childCommand.SelectNodes("VisibleImageFull").Item(0).InnerText);
                        _tempCommandModel.VisibTypeImage = ZalnoZo.Helpers.GlobalHelpers.stringtoBool(childCommand.SelectNodes("VisibleImage").Item(0).InnerText);
                    }
                    #endregion

                    #region zusammensetzten des _tempCommandbars
                    // Common to every entry: the id is copied as its string value, so callers can
                    // find a command by the same id text used in the XML.
                    _tempCommandModel.Id = childCommand.Attributes["id"].Value;
                    // Every node must contain a "Toolbar" element; its value decides IsGlobal for
                    // the entry and replaces any value set in the branch above.
                    _tempCommandModel.IsGlobal = ZalnoZo.Helpers.GlobalHelpers.stringtoBool(childCommand.SelectNodes("Toolbar").Item(0).InnerText);

                    // The local variable is reset after each add, so one node's model cannot leak
                    // into the next iteration.
                    _GlobalCommandsBuild.Add(_tempCommandModel);
                    _tempCommandModel = null;
                    #endregion
                }

                // Normal exit: one CommandViewModel for each child node, in document order.
                return _GlobalCommandsBuild;
            }
            catch (Exception ex)
            {
                // On failure an error box is shown with the exception, and the partial list is
                // returned. For example, if the third node lacks "Icon1", the toolbar shows only
                // the first two commands.
                MessageController.ErrorBox(ex, Informessages.CommandControllerInitializeError, true);
                return _GlobalCommandsBuild;
            }
            #endregion

        }

        #endregion

        #region Fix-CommandBars

        /// <summary>
        /// Zeigt den Singeldialog für die Druckeaufrufe
        /// </summary>
        public void showPrintDialog()
        {
            // ShowDialog is modal, so this call returns only after the print window is closed.
            PrintMainView dlPrintMain = new PrintMainView();
            dlPrintMain.ShowDialog();
        }

        #region InConfigurationModus
        /// <summary>
        /// Bringt über die Businterface das Device in den Configurationsmodus
        /// bzw aus diesem Modus wieder heraus
        /// </summary>
        public void inConfig()
        {
            # region Wenn es verbunden ist oder nicht
            //schaut ob der Testport schon geöffnet ist
            if (this._buscontroller.IstVerbunden)
            {
                //bringt ein Device in den ConfigModus
                this._buscontroller.BusConnector.inConfigModusSetzen(false);
            }
            else
            {
                // When not yet connected, a connection attempt is made first. That attempt may
                // only show the port selection dialog, so IstVerbunden is checked again afterwards
                // before the device is switched.
                this.connectToBusShowConfig();
                // Only when the second check finds a connection is the configuration mode request
                // sent; otherwise the error box is shown.
                if (this._buscontroller.IstVerbunden)
                {
                    this._buscontroller.BusConnector.inConfigModusSetzen(false);
                }
                else
                {
                    MessageController.ErrorBox("Nicht Verbunden");
                }
            }
            #endregion

        }

        #endregion

        #endregion

        #region Help

        /// <summary>
        /// Prüft ob Ausführung möglich
        /// </summary>
        /// <returns>Ja wenn Project geladen oder Default</returns>
        public bool canCloseProjectExecute()
        {
            // True for a real loaded project and for the default project; false only when neither
            // is present.
            if (this._projectmanager.IsProjectLoaded
                                || this._projectmanager.IsStillDefaultProject)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Save predicate: a project or the default project must be present and its configuration
        /// must have unsaved changes. For example, loaded with IsConfigSaved false gives true;
        /// loaded with IsConfigSaved true gives false.
        /// </summary>
        public bool canSaveProjectExecute()
        {
            // The saved state is checked only inside the project check, so a missing project
            // always yields false whatever the saved flag says.
            if ((this._projectmanager.IsProjectLoaded
                || this._projectmanager.IsStillDefaultProject))
            {
                if (!this._projectmanager.IsConfigSaved)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Same rule as canCloseProjectExecute; printing needs some project, default or loaded, but
        /// not unsaved changes.
        /// </summary>
        public bool canDruckenExecute()
        {
            if ((this._projectmanager.IsProjectLoaded
                                || this._projectmanager.IsStillDefaultProject))
            {
                return true;
            }
            return false;
        }
        #endregion

        #region Drop-In

        /// <summary>
        /// Parameterless overload that builds the command list for the mode currently stored in
        /// Modus.
        /// </summary>
        public ObservableCollection<CommandViewModel> buildGlobalCommands()
        {
            return buildGlobalCommands(this._modus);
        }
        #endregion
        #region Verbinde zum Bus

        /// <summary>
        /// Connecting needs project data to work on, so the default project is created first when
        /// neither a project nor the default project is present.
        /// </summary>
        private void connectToBusShowConfig()
        {
            //ruft die Liste zur Auswahl des Comports auf
            if (!XMLProjectdataManager.Instance.IsProjectLoaded
                && !XMLProjectdataManager.Instance.IsStillDefaultProject)
            {
                // LoadDefault may ask about unsaved changes; the bus steps below run regardless of
                // the answer.
                this.LoadDefault();
            }

            // Only one of the two steps runs per call. Without a selected port, the selection
            // dialog is shown and no port is opened in this call. With a port selected but not
            // connected, the port is opened. When already connected, nothing happens.
            if (!this._buscontroller.IstComportAusgewählt)
            {   //Port auswählen wenn noch nicht ausgewählt
                // The selection dialog is modal. Opening the port happens only on a later call,
                // when IstComportAusgewählt is true.
                this.openVaBusConnectionConfig();
            }
            //Port öffnen wenn ausgewählt und ncith verbunden
            else if ((this._buscontroller.IstComportAusgewählt)
                && (!this._buscontroller.IstVerbunden))
            {
                //regelt den open und close Dialog
                this._buscontroller.openPortasConnect();
                //nun noch die MenüCommands Aktualisieren
                this._updateController.updateSiteCommendsInToolbar();
            }
        }

        #endregion
        #region Disconnect to Bus

        /// <summary>
        /// Disconnects and always refreshes the toolbar commands, even when there was no connection
        /// to close.
        /// </summary>
        private void disconnectFromBus()
        {

            // The guard keeps closePortasDisconnect from being called when no connection is open.
            if (this._buscontroller.IstVerbunden)
            {
                this._buscontroller.closePortasDisconnect();
            }
            //nun noch die MenüCommands Aktualisieren
            this._updateController.updateSiteCommendsInToolbar();
        }

        #endregion
        #region Lade Geräteliste in Hintergrund

        /// <summary>
        /// Reads the device list from the bus after making sure a port has been chosen and a
        /// project exists, then rebuilds the tree so the devices that were read are shown.
        /// </summary>
        public void leseGeräteListe()
        {
            // The port dialog is modal, but the method continues after it closes even if no port
            // was chosen.
            if (!this._buscontroller.IstComportAusgewählt)
            {   //Port auswählen wenn noch nicht ausgewählt
                this.openVaBusConnectionConfig();
            }
            // Only IsProjectLoaded is checked here, so with just the default project present
            // LoadDefault runs. It then goes through CloseProject, which may ask about saving.
            if (!this._projectmanager.IsProjectLoaded)
            {
                this.LoadDefault();
            }

            // The tree is refreshed after reading and the current selection index is restored.
            this._buscontroller.leseGeräteListe();
            this._updateController.updateFullTreeViewandSetToIndexAgain();
        }

        /// <summary>
        /// Closes the bus port through the bus controller.
        /// </summary>
        private void readBus()
        {
            this._buscontroller.closePortasDisconnect();
        }

        #endregion

        #region Restesend an AlleModulle

        /// <summary>
        /// Delegates to the bus controller, which shows its preselection dialog before resetting
        /// the FPM to defaults.
        /// </summary>
        private void resetFPM()
        {
            //schickt das Restesend
            VABusController.Instance.ResetToDefault_FPM_PreSelectDialog();
        }

        /// <summary>
        /// The security level is the slider index of the FPM setup in the temporary project data
        /// minus one. For example, a slider index of 3 gives level 2, and that number is shown in
        /// the confirmation text and written to the device.
        /// </summary>
        private void WriteFPMSecurityLevel()
        {
            //hole global den Sicherheitslevel aus dem Sonderprojekt
            int securitylevel =(int) XMLProjectdataManager.Instance.ladeECFPMSetup(Globals.XMLTypes.tempXML).SliderIndex - 1;

            // The message consists of the general change warning, a line break, and the formatted
            // line naming the new level.
            StringBuilder sb = new StringBuilder(Informessages.SecLevelChange);
            sb.Append(Environment.NewLine);
            sb.Append(string.Format(Informessages.SecLevelChangeNewLevel, securitylevel));
            // Nothing is written unless the user answers Yes; No leaves the device untouched.
            DialogResult decision = MessageController.DecicionBoxYesNo(sb.ToString(), Informessages.HLInfo);
            //Messagebox um sicher zu gehen ob man auch schreiben will
            if (decision == DialogResult.Yes)
            {
                // The same computed level that the user confirmed is passed to the bus controller.
                VABusController.Instance.WriteFPMSecurityLevel(securitylevel);
            }
        }

        #endregion

        #region Speichern


        /// <summary>
        /// Speichert das Projekt am alten Pfad
        /// </summary>
        public void saveProject()
        {
            // A real, non-default project is saved in place. The default project and the "nothing
            // loaded" case go to save-as, because only a loaded file has a path to write back to.
            if (this._projectmanager.IsProjectLoaded && !this._projectmanager.IsStillDefaultProject)
            {
                this._projectmanager.fullSaveProjectData();

                this._updateController.updateFullTreeViewandSetToIndexAgain();
            }
            else
            {
                // For the default project this opens the folder dialog; with no project at all,
                // save-as only shows the PM3 info message.
                this.saveProjectAsNewFile();
            }
        }
        #endregion
        #region Save Project as New File

        /// <summary>
        /// speichert das Projekt an einem neuen Pfad
        /// </summary>
        public void saveProjectAsNewFile()
        {
            // All three project states below do the same thing: ask for a folder, then save there
            // and refresh the tree. An empty path from the dialog means the user cancelled, and
            // nothing is saved.
            if (this._projectmanager.IsProjectLoaded && !this._projectmanager.IsStillDefaultProject)
            {   // das ist der aufruf aus der Commandbar
                string pPfad = this._updateController.opendSelectDirDialog();
                if (pPfad != "")
                {
                    // aufruf des kompletten zu speicherunge
                    this._projectmanager.fullSaveProjectDataAsNewFile(pPfad);
                    this._updateController.updateFullTreeViewandSetToIndexAgain();
                }
            }
            else if (this._projectmanager.IsProjectLoaded && this._projectmanager.IsStillDefaultProject)
            {
                // Loaded default project: same folder dialog and save as for a real project.
                string pPfad = this._updateController.opendSelectDirDialog();
                if (pPfad != "")
                {
                    // aufruf des kompletten zu speicherunge
                    this._projectmanager.fullSaveProjectDataAsNewFile(pPfad);
                    this._updateController.updateFullTreeViewandSetToIndexAgain();
                }
            }
            else if (!this._projectmanager.IsProjectLoaded && this._projectmanager.IsStillDefaultProject)
            {
                // Default project that is not marked as loaded: same sequence again.
                string pPfad = this._updateController.opendSelectDirDialog();
                if (pPfad != "")
                {
                    // aufruf des kompletten zu speicherunge
                    this._projectmanager.fullSaveProjectDataAsNewFile(pPfad);
                    this._updateController.updateFullTreeViewandSetToIndexAgain();
                }

            }
            else
            {
                // Neither a project nor the default project is present, so there is nothing to
                // save and only the info message is shown.
                MessageController.InfoBoxasDialog(Informessages.PM3);
            }
        }
        #endregion

        #region Öffne XMLProjectdate
        /// <summary>
        /// Liest mit OpenFileDialog ein
        /// und öffnet dann das Projekt in der Instance
        /// Flaggen werden wieder zurückgesetzt
        /// </summary>
        public void OpenFiletoLoadProjectData()
        {
            // Whenever a project or the default project is present, it must be closed first. If
            // CloseProject returns false (user cancelled or saving failed), no file dialog is
            // shown.
            if (this._projectmanager.IsProjectLoaded)
            {
                if (this.CloseProject())
                {
                    this.openProjekctHelper();
                }
            }
            else if (!this._projectmanager.IsProjectLoaded && this._projectmanager.IsStillDefaultProject)
            {
                // Default-only state: the same close step, with possible save prompt, before
                // choosing a file.
                if (this.CloseProject())
                {
                    this.openProjekctHelper();
                }
            }
            else
            {
                // Nothing present: the file dialog opens directly.
                this.openProjekctHelper();
            }
        }

        /// <summary>
        /// Asks for a project file, loads it, and controls the status bar flag by outcome.
        /// </summary>
        private void openProjekctHelper()
        {
            LoggingHandler.Instance.WriteToLog(
                new Log("Öffne Filedialog zur Projektdateiauswahl", Globals.TypeMessageBox.Info),
                Globals.LogLevel.Info);
            // An empty string means the dialog returned no path.
            string path = "";
            // The update controller owns the file dialog; an empty result marks a cancelled
            // choice.
            path = this._updateController.opendFileDialog();
            // A cancelled dialog clears the status bar flag. A failed load keeps the flag's
            // previous value and does not refresh the tree.
            if (path != "")
            {
                // The tree is rebuilt and the first root selected only when LoadProjektXMLFile
                // reports success.
                if (this._projectmanager.LoadProjektXMLFile(path))
                {

                    this.RefreshTree();
                    this._projectmanager.ShowSystemInStatusbar = true;
                }
            }
            else
            {
                // The cancelled path clears the status bar flag even though CloseProject may
                // already have closed the previous project.
                this._projectmanager.ShowSystemInStatusbar = false;
            }
        }
        #endregion

        #region alles was für das erstellen des Default - Project zusammengehört
        /// <summary>
        /// Same close-first structure as OpenFiletoLoadProjectData: the default project replaces
        /// the current one only if CloseProject allows it.
        /// </summary>
        private void LoadDefault()
        {
            if (this._projectmanager.IsProjectLoaded)
            {
                if (this.CloseProject())
                {
                    this.LoadDefaultHelper();
                }
            }
            else if (!this._projectmanager.IsProjectLoaded && this._projectmanager.IsStillDefaultProject)
            {
                if (this.CloseProject())
                {
                    this.LoadDefaultHelper();
                }
            }
            else
            {
                this.LoadDefaultHelper();
            }
        }

        /// <summary>
        /// Creates the default project. The project manager's saved flag decides whether the user
        /// is asked first.
        /// </summary>
        private void LoadDefaultHelper()
        {
            LoggingHandler.Instance.WriteToLog(
           new Log(
               Globals.START, MethodInfo.GetCurrentMethod(),
               Globals.TypeMessageBox.Info),
           Globals.LogLevel.Info);
            // With unsaved changes the user must confirm with Yes. On No, no project is created,
            // but the status bar flag below is still set.
            if (!this._projectmanager.IsConfigSaved)
            {
                DialogResult result = MessageController.DecicionBoxYesNo(
                   Informessages.PM9,
                   Informessages.HLInfo);

                // Only an explicit Yes creates the project and rebuilds the tree with the first
                // root selected.
                if (result == DialogResult.Yes)
                {
                    this._projectmanager.createProject();

                    //ruft Methode zum aufbdecken

                    this._updateController.updateFullTreeViewAndSelectFirstRoot();
                }
            }
            else
            {
                this._projectmanager.createProject();

                //ruft Methode zum aufdecken
                this._updateController.updateFullTreeViewAndSelectFirstRoot();
            }
            // Runs on every path through this helper, including the declined one.
            this._projectmanager.ShowSystemInStatusbar = true;
        }
        #endregion

        #region Close Project

        /// <summary>
        /// Returns true when the caller may go on and replace the project, and false when the user
        /// backed out or a requested save did not complete. The two project branches below run the
        /// same steps; the shown callers enter only with a loaded project or the default project
        /// present.
        /// </summary>
        private bool CloseProject()
        {
            DialogResult decision;
            //wenn ein projekt geladen ist dann das aktuelle schliessen
            if (this._projectmanager.IsProjectLoaded)
            {
                #region Rückfrage auf Projekt wenn es nicht geladen wurde
                // When the FPM still needs synchronising, a red warning is shown first. No stops
                // everything and leaves the project open.
                if (this._projectmanager.MussFPMSynchoronisieren)
                {
                    //Rückfrage ob gewollt da alle änderungen verloren gehen
                    decision = MessageController.DecicionBoxYesNo(Informessages.FPMSynchroInfoNachricht,
                        Informessages.HLQuestion, System.Windows.Media.Colors.Red);

                    if (decision == DialogResult.No)
                    {
                        return false;
                    }
                }


                #endregion

                #region Close ohne frage
                // An already saved configuration is closed without a question. The tree is
                // cleared, the view models are dropped and the toolbar commands refreshed, in that
                // order, and the method then reaches the final return true.
                if (this._projectmanager.IsConfigSaved)
                {
                    //schliesst das Projekt
                    this._projectmanager.closeProject();

                    //ruft Methode zum aufdecken
                    this._updateController.createEmptyBlankTreeView();

                    // The view models are cleared after the blank tree is created, so no view
                    // keeps pointing at data of the closed project.
                    this._updateController.clearViewModelOnClose();

                    this._updateController.updateSiteCommendsInToolbar();
                }
                #endregion

                #region close mit Rückfrage
                else
                {
                    //aufruf Abfragewindow mit Sonderbutton
                    //Yes Speichern
                    //No Nicht
                    //Aussteigen
                    decision = MessageController.DecicionTripleBoxYesNoCancleOrVar(Informessages.PM10,
                        Informessages.HLQuestion,
                        Informessages.DrippleB1, Informessages.DrippleB2, Informessages.DrippleB3);

                    //funktion close
                    if (decision == DialogResult.No)
                    {
                        //schliesst das Projekt
                        this._projectmanager.closeProject();

                        //ruft Methode zum aufdecken
                        this._updateController.createEmptyBlankTreeView();

                        this._updateController.clearViewModelOnClose();

                        this._updateController.updateSiteCommendsInToolbar();

                        return true;
                    }
                    //funktion save
                    if (decision == DialogResult.Yes)
                    {
                        // The Yes button saves first. For the default project, or when no path is
                        // known, this goes through the save-as dialog, which the user can cancel.
                        this.saveProject();
                        // If the save did not clear the unsaved flag, for example because the
                        // folder dialog was cancelled, the project stays open and false tells the
                        // caller to stop.
                        if (!this._projectmanager.IsConfigSaved)
                        {
                            return false;
                        }
                        //schliesst das Projekt
                        this._projectmanager.closeProject();

                        //ruft Methode zum aufdecken
                        this._updateController.createEmptyBlankTreeView();

                        this._updateController.clearViewModelOnClose();

                        this._updateController.updateSiteCommendsInToolbar();

                        return true;
                    }
                    // Any other result from the three-button box (the cancel-like third button)
                    // keeps the project open and returns false.
                    return false;
                }
                #endregion
            }
            else if (!this._projectmanager.IsProjectLoaded && this._projectmanager.IsStillDefaultProject)
            {

                #region Rückfrage auf Projekt wenn es nicht geladen wurde
                // Default-project branch: the same FPM synchronisation warning, with the same
                // effect of No.
                if (this._projectmanager.MussFPMSynchoronisieren)
                {
                    //Rückfrage ob gewollt da alle änderungen verloren gehen
                    decision = MessageController.DecicionBoxYesNo(Informessages.FPMSynchroInfoNachricht,
                        Informessages.HLQuestion, System.Windows.Media.Colors.Red);

                    if (decision == DialogResult.No)
                    {
                        return false;
                    }
                }


                #endregion

                #region Close ohne frage

                // Saved default project: closed without a question, with the same cleanup steps as
                // above.
                if (this._projectmanager.IsConfigSaved)
                {
                    this._projectmanager.closeProject();


                    //ruft Methode zum aufdecken
                    this._updateController.createEmptyBlankTreeView();

                    //alle Viewmodelle weg
                    this._updateController.clearViewModelOnClose();

                    //ALLES WEG
                    this._updateController.updateSiteCommendsInToolbar();
                }
                #endregion

                #region close mit rückfrage
                else
                {
                    //aufruf Abfragewindow mit Sonderbutton
                    //Yes Speichern
                    //No Nicht
                    //Aussteigen
                    decision = MessageController.DecicionTripleBoxYesNoCancleOrVar(Informessages.PM10,
                        Informessages.HLQuestion,
                        Informessages.DrippleB1, Informessages.DrippleB2, Informessages.DrippleB3);

                    //funktion schliessen
                    if (decision == DialogResult.No)
                    {
                        //schliesst das Projekt
                        this._projectmanager.closeProject();

                        //ruft Methode zum aufdecken
                        this._updateController.createEmptyBlankTreeView();

                        //alle Viewmodelle weg
                        this._updateController.clearViewModelOnClose();

                        //ALLES WEG
                        this._updateController.updateSiteCommendsInToolbar();

                        return true;
                    }
                    //funktion speichern
                    if (decision == DialogResult.Yes)
                    {
                        //Projekt speichern zu Werken
                        this.saveProject();
                        // As in the loaded branch, a save that left changes unsaved returns false
                        // and keeps the default project open.
                        if (!this._projectmanager.IsConfigSaved)
                        {
                            return false;
                        }

                        //schliesst das Projekt
                        this._projectmanager.closeProject();


                        //ruft Methode zum aufdecken
                        this._updateController.createEmptyBlankTreeView();

                        //alle Viewmodelle weg
                        this._updateController.clearViewModelOnClose();

                        //ALLES WEG
                        this._updateController.updateSiteCommendsInToolbar();

                        return true;
                    }
                    return false;
                }
                #endregion
            }
            else
            {
                // Nothing present: the info message is shown and true is returned, so a caller
                // would go on as if closing had succeeded.
                MessageController.InfoBoxasDialog(Informessages.PM3);
                return true;
            }

            // Reached after the saved-without-question cases in either branch.
            return true;
        }


        #endregion

        #region help
        /// <summary>
        /// Lädt Die Helpdatei in die Hilfe
        /// </summary>
        private void helpToolStripMenuItem_Click()
        {
            // Opens help at the fixed entry used here, not at the HilfeIndex read from the XML.
            HelpProvider.Instance.ShowHelpnotStatic("22000");
        }
        #endregion

        #region Import

        /// <summary>
        /// Resets to the default project before importing. LoadDefault reports no outcome, so the
        /// import dialog opens even when the user declined to replace the current project.
        /// </summary>
        private void OpenImportProject()
        {
            //Reset des Projekts - Lade Default
            this.LoadDefault();

            // The import dialog is modal; this method returns only after it is closed.
            ImportDataView idview = new ImportDataView();
            idview.ShowDialog();
        }


        #endregion


        #region Dialog - Aufrufe

        #region VaBuseinstellungen

        /// <summary>
        /// Öffnet den VaBus-Verbindungsaufruf
        /// </summary>
        private void openVaBusConnectionConfig()
        {
            //lade die Einstellungsdialog
            Verbindungsauswahl wnd = new Verbindungsauswahl();
            // Modal dialog. Callers such as connectToBusShowConfig and leseGeräteListe read the
            // bus controller's state only after it closes.
            wnd.ShowDialog();
        }

        /// <summary>
        /// Öffnet die globalen Optionen
        /// </summary>
        private void openMajorOption()
        {
            //lade die Einstellungsdialog
            OverallOptionWindow wnd = new OverallOptionWindow();
            // Each opening gets a new view model, so settings left in an earlier instance of the
            // window are not reused.
            wnd.DataContext = new PasswortOptionenViewModel();
            wnd.ShowDialog();
        }

        /// <summary>
        /// Dialog zum einstellen des Lesebusses
        /// </summary>
        public void openLeseVaBusAuswahl()
        {
            // The flag passed to the read dialog: true only when the bus is connected and a loaded
            // or default project is present.
            bool komplettLesen = false;
            //Wenn Projekt geladen und verbunden, dann komplettLesen true
            if ((this._projectmanager.IsProjectLoaded && this._buscontroller.IstVerbunden)
                                || (this._projectmanager.IsStillDefaultProject && this._buscontroller.IstVerbunden))
            {
                komplettLesen = true;
            }

            //lade die Einstellungsdialog
            BusLesenAuswahl wnd = new BusLesenAuswahl(komplettLesen);
            // The constructor receives the flag computed above; the dialog is modal.
            wnd.ShowDialog();
            // Runs after the dialog closes, so data read in the dialog appears in the tree with
            // the previous selection index restored.
            this._updateController.updateFullTreeViewandSetToIndexAgain();
        }
        /// <summary>
        /// Die Einstellungen des Schreibbusses
        /// </summary>
        public void openSchreibeVaBusAuswahl()
        {
            // Unlike the read dialog, only a real loaded project counts here; with just the
            // default project present the flag stays false even when connected.
            bool istverbunden = false;
            //Wenn Projekt geladen und verbunden, dann istverbunden true
            if ((this._projectmanager.IsProjectLoaded
                && this._buscontroller.IstVerbunden))
            {
                istverbunden = true;
            }

            //lade die Einstellungsdialog
            BusSchreibenAuswahl wnd = new BusSchreibenAuswahl(istverbunden);
            // Modal write dialog; the tree is refreshed once it closes.
            wnd.ShowDialog();
            this._updateController.updateFullTreeViewandSetToIndexAgain();
        }

        #endregion

        #region Firmwareupdate öffnen

        /// <summary>
        /// Für das FW-Updatedialog
        /// </summary>
        public void openFirmwareUpdateDialog()
        {
            // Opens the firmware update window modally; whether the command may run is checked
            // separately by canFirmwareUpdateCommandExecute.
            FirmwareUpdateDialog wnd = new FirmwareUpdateDialog();
            wnd.ShowDialog();
        }

        #endregion
        #region Hilfsmeldungen

        /// <summary>
        /// Aktualisiert den Baum und wählt den ersten Eintrag
        /// </summary>
        private void RefreshTree()
        {
            // Used after a successful file load to rebuild the whole tree and select its first
            // root.
            this._updateController.updateFullTreeViewAndSelectFirstRoot();
        }
        /// <summary>
        /// wenn der Commandmenupunkt noch nicht aktiv ist
        /// </summary>
        private void nothing()
        {
            // Placeholder action for separators and command ids that have no function assigned in
            // buildGlobalCommands.
            System.Windows.Forms.MessageBox.Show("Noch keine Funktion :-)");
        }
        #endregion


        #endregion

        #region FirmwareUpdate

        /// <summary>
        /// Bedingungen für den FW-Update
        /// danach kann es geöffnet werden
        /// </summary>
        /// <returns></returns>
        private bool canFirmwareUpdateCommandExecute()
        {
            #region Kriterien an unter welchen ein FW-Update möglich ist

            //muss Expert sein.
            if (GeräteAccessNodeController.Instance.
                GetAccessForControl(Globals.FIRMWAREUPDATE_EXPERT)
                && VABusController.Instance.IstVerbunden)
            {
                // True only when the device access rules grant the firmware-update expert right
                // and the bus is connected; either one missing disables the command.
                return true;
            }
            else
            {
                return false;
            }
            #endregion
        }

        #endregion
        #region Versionsinfo
        /// <summary>
        /// macht einen Dialog auf in dem die Versions
        /// der Software bzw des Projekties ausgegeben wird
        /// </summary>
        private void openProgrammInfo()
        {
            //lade die Einstellungsdialog
            Programmbeschreibung info = new Programmbeschreibung();
            // Modal window; no project or bus state is read or changed here.
            info.ShowDialog();
        }
        #endregion
    }
}
