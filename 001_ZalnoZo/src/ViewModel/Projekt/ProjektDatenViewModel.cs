/*
 * Presents the project data model for editing, along with the toolbar commands shown beside it.
 * The constructor loads the model from the temporary XML through the shared XMLProjectdataManager.
 * It then fills the inherited ToolbarCommands from the current user's command bar configuration.
 * Two actions replace the bound model wholesale: loadDefault loads the default XML and setBack
 * loads the original XML. Each assigns through Projektdatenproperty so bound views are notified,
 * and then calls SaveObject on the newly loaded model.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using ZalnoZo.Controller;
using ZalnoZo.DataAccess;
using static ZalnoZo.Data.Globals;
using ZalnoZo.Helpers;
using ZalnoZo.View;
using System.Windows;
using System.Xml;
using System.Windows.Forms;
using ZalnoZo.Model.Projektdaten;
using ZalnoZo.Helpers.Datatypes;



namespace ZalnoZo.ViewModel.Projekt
{
    class ProjektDatenViewModel : WorkspaceViewModel
    {
        #region Interfaces
        /// <summary>
        /// Shared singleton instances, fetched once when this object is created.
        /// </summary>
        XMLProjectdataManager _projectmanager = XMLProjectdataManager.Instance;
        private ConfigProvider _myConfigProvider = ConfigProvider.Instance;
        private CommandController _commandcontroller = CommandController.Instance;
        #endregion
        /// <summary>
        /// After construction this field is replaced only through Projektdatenproperty, so that
        /// change notification fires.
        /// </summary>
        private ProjektdatenModel _projektdaten;

        public ProjektDatenViewModel()
        {
            // Assigned to the field rather than the property, so no PropertyChanged is raised
            // during construction.
            this._projektdaten = LadeData();

            // Building the toolbar also sets HelpIndex to "1200" as a side effect.
            ToolbarCommands = this.buildSiteCommands(BRIVOTO64LifeCircleManager.Instance.CurrentUser);

        }

        #region properties


        /// <summary>
        /// The setter raises PropertyChanged on every assignment, even when the same instance is
        /// assigned again.
        /// </summary>
        public ProjektdatenModel Projektdatenproperty
        {

            get { return _projektdaten; }
            set
            {
                _projektdaten = value;
                OnPropertyChanged("Projektdatenproperty");
            }
        }
      
        #endregion

        public ProjektdatenModel LadeData()
        {
            return _projectmanager.ladeProjektdaten(XMLTypes.tempXML);
        }
        /// <summary>
        /// Aufbau der Toolbar
        /// </summary>
        private ObservableCollection<CommandViewModel> buildSiteCommands(UserMode modus)
        {
      
            // The help index is set inside the builder rather than the constructor, so every call
            // to this method resets it.
            HelpIndex = "1200";
            ObservableCollection<CommandViewModel> erg = new ObservableCollection<CommandViewModel>();
            CommandViewModel temp = null;
            // Every child of this node must carry an id attribute and Beschreibung, Icon1 and
            // HilfeIndex child elements. A missing attribute, or Item(0) on an empty match, yields
            // null and the following access throws.
            XmlNode config = _myConfigProvider.getCommandBarConfig(BRIVOTO64LifeCircleManager.Instance.CurrentUser);
            foreach (XmlNode node in config.ChildNodes)
            {
        
                // Ids 10 and 11 open the read and write selection through CommandController. They
                // can execute only while VABusController reports a connection, and their enable
                // attribute is passed through as given.
                if (node.Attributes["id"].Value == "10")
                {
                    String _label = GlobalHelpers.getFromProperties(node.SelectNodes("Beschreibung").Item(0).InnerText, GlobalHelpers.PropertyDatei.GUI);
                    temp = new CommandViewModel(
                      _label,
          new RelayCommand(param => _commandcontroller.openLeseVaBusAuswahl(), param => VABusController.Instance.IstVerbunden), node.Attributes["enable"].Value);
                }
                else if (node.Attributes["id"].Value == "11")
                {
                    String _label = GlobalHelpers.getFromProperties(node.SelectNodes("Beschreibung").Item(0).InnerText, GlobalHelpers.PropertyDatei.GUI);
                    temp = new CommandViewModel(
                       _label,
                   new RelayCommand(param => _commandcontroller.openSchreibeVaBusAuswahl(),param => VABusController.Instance.IstVerbunden), node.Attributes["enable"].Value);
                }
                else if (node.Attributes["id"].Value == "17")
                {
                    // Id 17 reloads the default project data and saves it.
                    String _label = GlobalHelpers.getFromProperties(node.SelectNodes("Beschreibung").Item(0).InnerText, GlobalHelpers.PropertyDatei.GUI);
                    temp = new CommandViewModel(
                    _label,
                    new RelayCommand(param => loadDefault()), node.Attributes["enable"].Value);
                }

                else if (node.Attributes["id"].Value == "100")
                {
                    // Id 100 gets no enable string, is marked as not enable-switchable, and has a
                    // fixed width of 20. It does not read VisibleImage.
                    String _label = GlobalHelpers.getFromProperties(node.SelectNodes("Beschreibung").Item(0).InnerText, GlobalHelpers.PropertyDatei.GUI);
                    temp = new CommandViewModel(
                                            _label,
                                            new RelayCommand(param => nothing()));
                    temp.EnableDisableCommand = false;
                    temp.StandardBild = "/BRIVOTO602-02;component/" + node.SelectNodes("Icon1").Item(0).InnerText;
                    temp.HilfeIndex = node.SelectNodes("HilfeIndex").Item(0).InnerText;
                    temp.Width = "20";
                    temp.VisibTypeTextBox = GlobalHelpers.stringtoBool(node.SelectNodes("VisibleText").Item(0).InnerText);
                    temp.VisibTypeImageFull = GlobalHelpers.stringtoBool(node.SelectNodes("VisibleImageFull").Item(0).InnerText);
                }
                else
                {
                    String _label = GlobalHelpers.getFromProperties(node.SelectNodes("Beschreibung").Item(0).InnerText, GlobalHelpers.PropertyDatei.GUI);
                    // Every other id is a placeholder created with enable "false"; running it only
                    // shows a message box.
                    temp = new CommandViewModel(
                                            _label,
                                            new RelayCommand(param => nothing()), "false");
                    temp.StandardBild = "/BRIVOTO602-02;component/" + node.SelectNodes("Icon1").Item(0).InnerText;
                    temp.HilfeIndex = node.SelectNodes("HilfeIndex").Item(0).InnerText;
                    temp.VisibTypeTextBox = GlobalHelpers.stringtoBool(node.SelectNodes("VisibleText").Item(0).InnerText);
                    temp.VisibTypeImageFull = GlobalHelpers.stringtoBool(node.SelectNodes("VisibleImageFull").Item(0).InnerText);
                    temp.VisibTypeImage = GlobalHelpers.stringtoBool(node.SelectNodes("VisibleImage").Item(0).InnerText);
                }
                // Applied to every entry after the branches; the Icon1 and HilfeIndex values
                // repeat what some branches already set.
                temp.Id = node.Attributes["id"].Value;
                temp.StandardBild = "/BRIVOTO602-02;component/" + node.SelectNodes("Icon1").Item(0).InnerText;
                temp.HilfeIndex = node.SelectNodes("HilfeIndex").Item(0).InnerText;
                erg.Add(temp);
                temp = null;
            }
            return erg;    
        }

        /// <summary>
        /// Fully qualified because both System.Windows and System.Windows.Forms are imported and
        /// each defines a MessageBox.
        /// </summary>
        public void nothing() { System.Windows.Forms.MessageBox.Show("Projektview"); }
        public void loadDefault() { 
            Projektdatenproperty = _projectmanager.ladeProjektdaten(XMLTypes.defaultXML);
            Projektdatenproperty.SaveObject();
        }
        /// <summary>
        /// Same pattern as loadDefault, but the model is restored from the original XML before
        /// SaveObject runs.
        /// </summary>
        public void setBack()
        {
            Projektdatenproperty = _projectmanager.ladeProjektdaten(XMLTypes.orginalXML);
            Projektdatenproperty.SaveObject();
        }
    }
}
