/*
 * Feeds a view with a BindingList of ÖffnertasteModel obtained through ladeÖffnertastenIntern,
 * together with a command bar built from the current user's XML configuration. Construction loads
 * the temp XML and builds the bar once. LadeGeräte replaces the list from a chosen XMLTypes source
 * and notifies bindings of both the list and the info-text visibility. Commands reach the list
 * only through the field, so the reset button always resets the list that is current when it is
 * clicked.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

using ZalnoZo.Controller;
using ZalnoZo.DataAccess;
using ZalnoZo.Model;
using ZalnoZo.Model.Zutrittskontrolle.EC;
using static ZalnoZo.Data.Globals;
using ZalnoZo.Helpers;
using System.Xml;
using System.Windows.Forms;
using System.Collections.ObjectModel;
using System.Windows;


namespace ZalnoZo.ViewModel.Zutrittskontrolle.EC
{
    class ECInterneOeffnertastenViewModel : WorkspaceViewModel
    {
        #region Managers
        private ConfigProvider _myConfigProvider = ConfigProvider.Instance;
        XMLProjectdataManager _projectManager = XMLProjectdataManager.Instance;
        ViewModelUpdateController _updatecontroller = ViewModelUpdateController.Instance;
        CommandController _commandcontroller = CommandController.Instance;
        #endregion 
        #region Privat
        /// <summary>
        /// Swapped wholesale by LadeGeräte, so nothing bound to an old instance sees later changes
        /// unless the Öffnertasten notification is handled.
        /// </summary>
        private BindingList<ÖffnertasteModel> _öffnertasten;
        private ObservableCollection<CommandViewModel> _siteCommands;
        #endregion
        #region Public

        public BindingList<ÖffnertasteModel> Öffnertasten
        {
            get { return _öffnertasten; }
            set
            {
                _öffnertasten = value;
                OnPropertyChanged("Öffnertasten");
            }

        }

        /// <summary>
        /// Read live from the project manager on every get, with no notification of its own apart
        /// from the one LadeGeräte raises.
        /// </summary>
        public Visibility ShowInfoText
        {
            get
            {
                return XMLProjectdataManager.Instance.ShowECBrückenInfotext;
                
            }
        }



        /// <summary>
        /// Reassigning this raises no change notification, unlike Öffnertasten.
        /// </summary>
        public ObservableCollection<CommandViewModel> SiteCommands
        {
            get { return _siteCommands; }
            set { _siteCommands = value; }
        }
        
        #endregion


        /// <summary>
        /// Loads the list before building the commands, although the reset command only reads the
        /// field when it runs.
        /// </summary>
        public ECInterneOeffnertastenViewModel()
        {
            HelpIndex = "25000";
            _öffnertasten = _projectManager.ladeÖffnertastenIntern(XMLTypes.tempXML);
            _siteCommands = buildSiteCommands(BRIVOTO64LifeCircleManager.Instance.CurrentUser);
        }

        public void loadDefault()
        {

        }

        /// <summary>
        /// Only index 0 is touched: its eight switch contacts, four Schleuse flags and Sperre
        /// become false, and later entries stay as they are. The BindingList indexer throws
        /// ArgumentOutOfRangeException when the list is empty.
        /// </summary>
        public void setBack()
        {
            _öffnertasten[0].ÖffnertasteSchaltkontakt1isChecked = false;
            _öffnertasten[0].ÖffnertasteSchaltkontakt2isChecked = false;
            _öffnertasten[0].ÖffnertasteSchaltkontakt3isChecked = false;
            _öffnertasten[0].ÖffnertasteSchaltkontakt4isChecked = false;
            _öffnertasten[0].ÖffnertasteSchaltkontakt5isChecked = false;
            _öffnertasten[0].ÖffnertasteSchaltkontakt6isChecked = false;
            _öffnertasten[0].ÖffnertasteSchaltkontakt7isChecked = false;
            _öffnertasten[0].ÖffnertasteSchaltkontakt8isChecked = false;
            _öffnertasten[0].ÖffnertasteSchleuseAAngeschlossen = false;
            _öffnertasten[0].ÖffnertasteSchleuseBAngeschlossen = false;
            _öffnertasten[0].ÖffnertasteSchleuseCAngeschlossen = false;
            _öffnertasten[0].ÖffnertasteSchleuseDAngeschlossen = false;
            _öffnertasten[0].Sperre = false;
        }

        public void LadeGeräte(XMLTypes ConfigOrDefault)
        {
            // Bypasses the setter, so both property names are raised here. Without the
            // ShowInfoText notification the view would keep its previous visibility value.
            _öffnertasten = _projectManager.ladeÖffnertastenIntern(ConfigOrDefault);
            OnPropertyChanged("Öffnertasten");
            OnPropertyChanged("ShowInfoText");
        }

        /// <summary>
        /// Each child node of the current user's command-bar XML becomes one entry, in the same
        /// order. The id attribute is matched by exact string, so "10" hits the first branch but "
        /// 10" falls to the default. A child lacking the id attribute or a Beschreibung, Icon1 or
        /// HilfeIndex element gives null and throws NullReferenceException.
        /// </summary>
        ObservableCollection<CommandViewModel> buildSiteCommands(UserMode modus)
        {
            ObservableCollection<CommandViewModel> cvm = new ObservableCollection<CommandViewModel>();
            CommandViewModel cvmm = null;

            XmlNode Result = _myConfigProvider.getCommandBarConfig(BRIVOTO64LifeCircleManager.Instance.CurrentUser);
            foreach (XmlNode el in Result.ChildNodes)
            {
                // Variabler Button 
                if (el.Attributes["id"].Value == "10")  // Lesen VaBUS
                {
                    String w = GlobalHelpers.getFromProperties(el.SelectNodes("Beschreibung").Item(0).InnerText,GlobalHelpers.PropertyDatei.GUI);
                    // The can-execute lambda is checked against VABusController on each query, so
                    // the read command is available only while connected. The XML must supply an
                    // enable attribute.
                    cvmm = new CommandViewModel(w,
                       new RelayCommand(param =>  _commandcontroller.openLeseVaBusAuswahl(), 
                           param => VABusController.Instance.IstVerbunden),
                                 el.Attributes["enable"].Value);
                }

                else if (el.Attributes["id"].Value == "11")  // Schreiben VaBUS
                {
                    String w = GlobalHelpers.getFromProperties(el.SelectNodes("Beschreibung").Item(0).InnerText, GlobalHelpers.PropertyDatei.GUI);
                    cvmm = new CommandViewModel(w,
                       new RelayCommand(param => _commandcontroller.openSchreibeVaBusAuswahl(), 
                           param=> VABusController.Instance.IstVerbunden),
                                 el.Attributes["enable"].Value);
                }
                else if (el.Attributes["id"].Value == "17")  // Reset
                {
                    String w = GlobalHelpers.getFromProperties(el.SelectNodes("Beschreibung").Item(0).InnerText, GlobalHelpers.PropertyDatei.GUI);
                    // The id 17 entry is bound to setBack and so clears the first entry of the
                    // current list.
                    cvmm = new CommandViewModel(w,
                      new RelayCommand(param => setBack()),
                       el.Attributes["enable"].Value);
                }
                
                else if (el.Attributes["id"].Value == "100")  // Name des Moduls
                {
                    String w = GlobalHelpers.getFromProperties(el.SelectNodes("Beschreibung").Item(0).InnerText, GlobalHelpers.PropertyDatei.GUI);
                    cvmm = new CommandViewModel(w,
                      new RelayCommand(param => nothing()));
                    // The module-name entry cannot be triggered: the command is a no-op and
                    // EnableDisableCommand is false. Its width is set to "20", and VisibleImage is
                    // not read.
                    cvmm.EnableDisableCommand = false;
                    //Bild Standard
                    cvmm.StandardBild = @"/BRIVOTO602-02;component/" + el.SelectNodes("Icon1").Item(0).InnerText;
                    //Hilfe
                    cvmm.HilfeIndex = el.SelectNodes("HilfeIndex").Item(0).InnerText;
                    cvmm.Width = "20";
                    cvmm.VisibTypeTextBox = GlobalHelpers.stringtoBool(el.SelectNodes("VisibleText").Item(0).InnerText);
                    cvmm.VisibTypeImageFull = GlobalHelpers.stringtoBool(el.SelectNodes("VisibleImageFull").Item(0).InnerText);
                }
                
                // Normale Buttons
                else
                {
                    String e = GlobalHelpers.getFromProperties(el.SelectNodes("Beschreibung").Item(0).InnerText,GlobalHelpers.PropertyDatei.GUI);
                    // For ids without their own branch, enable is the literal "false" regardless
                    // of the XML. The VisibleText, VisibleImageFull and VisibleImage elements are
                    // required or the lookup throws.
                    cvmm = new CommandViewModel(e,
                        new RelayCommand(param => nothing()),"false");
                    //Bild Standard
                    cvmm.StandardBild = @"/BRIVOTO602-02;component/" + el.SelectNodes("Icon1").Item(0).InnerText;
                    //Hilfe
                    cvmm.HilfeIndex = el.SelectNodes("HilfeIndex").Item(0).InnerText;
                    cvmm.VisibTypeTextBox = GlobalHelpers.stringtoBool(el.SelectNodes("VisibleText").Item(0).InnerText);
                    cvmm.VisibTypeImageFull = GlobalHelpers.stringtoBool(el.SelectNodes("VisibleImageFull").Item(0).InnerText);
                    cvmm.VisibTypeImage = GlobalHelpers.stringtoBool(el.SelectNodes("VisibleImage").Item(0).InnerText);
                }

                // Referenz speichern
                // These three assignments run for every id. Icon and help index are always taken
                // from the XML, even for ids 10, 11 and 17, which set no icon themselves.
                cvmm.Id = el.Attributes["id"].Value;
                cvmm.StandardBild = @"/BRIVOTO602-02;component/" + el.SelectNodes("Icon1").Item(0).InnerText;
                cvmm.HilfeIndex = el.SelectNodes("HilfeIndex").Item(0).InnerText;

                // Add to List
                cvm.Add(cvmm);
                cvmm = null;
            }


            // Return
            return cvm;
        }



        
    }
}
