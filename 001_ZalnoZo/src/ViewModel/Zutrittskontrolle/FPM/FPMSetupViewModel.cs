/*
 * Backs the FPM setup page, which holds an identifier entered as hex, a slider index and a colour
 * scheme choice. All three are read from and written back to the setup model that
 * XMLProjectdataManager returns for the temporary XML. The constructor builds the toolbar and
 * fills three colour tables keyed 0 to 7. It then copies slider, identifier and scheme from the
 * model into fields before colouring. setColorForSelected greys every text-field brush and paints
 * only the one keyed by the current slider index, using the scheme chosen by FarbschemaAnzeige.
 * Changing the identifier also writes its parsed value into every FPM finger entry.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using ZalnoZo.Controller;
using ZalnoZo.DataAccess;
using static ZalnoZo.Data.Globals;
using ZalnoZo.Helpers;
using System.Windows.Forms;
using ZalnoZo.View;
using System.Xml;
using System.ComponentModel.Design;
using ZalnoZo.Model.Zutrittskontrolle.FMP;
using ZalnoZo.Model;
using System.Windows.Media;
using ZalnoZo.Model.Zutrittskontrolle.EC;
using ZalnoZo.Helpers.Datatypes;
namespace ZalnoZo.ViewModel.Zutrittskontrolle.FPM
{
    public class FPMSetupViewModel : WorkspaceViewModel
    {
        /// <summary>
        /// Built once in the constructor; its setter raises no change notification.
        /// </summary>
        private ObservableCollection<CommandViewModel> _siteCommands;

        /*Interfaces und eigene Klassen*/
        private ConfigProvider _myConfigProvider = ConfigProvider.Instance;
        private XMLProjectdataManager _projectManager = XMLProjectdataManager.Instance;
        private ViewModelUpdateController _updatecontroller = ViewModelUpdateController.Instance;
        private CommandController _commandcontroller = CommandController.Instance;
        /*Lokale Variablen*/
     
        private String _FPMKennziffer = "";
        /// <summary>
        /// The stored slider index, one above what SliderValue_Scanner shows, and overwritten from
        /// the model in the constructor. When colours are applied it must be a whole number from 0
        /// to 7, because it is used as a dictionary key.
        /// </summary>
        private double _sliderValue = 3;
        private String _aktuelleStatusmeldung = "";
        /// <summary>
        /// Both schemes use the same keys in reversed order. In the first, higher indices are
        /// greener; in the second, lower indices are greener.
        /// </summary>
        private Dictionary<double, Brush> farbenschemaSicherheitsLvl = new Dictionary<double, Brush>();
        private Dictionary<double, Brush> farbenschemaBequmlichkeit = new Dictionary<double, Brush>();
        /// <summary>
        /// Brushes bound by the view, one per index. After setColorForSelected, only the selected
        /// index has a brush that is not grey.
        /// </summary>
        private ObservableDictionary<double, Brush> _farbenfürTextFelder = new ObservableDictionary<double, Brush>();
        private RationSelect _FarbschemaAnzeige = RationSelect.First;

        public FPMSetupViewModel()
        {
            HelpIndex = "9900";
            _siteCommands = this.buildSiteCommands(BRIVOTO64LifeCircleManager.Instance.CurrentUser);

            // Keys 0 to 7 must all exist in both schemes; otherwise setColorForSelected throws
            // KeyNotFoundException for a slider index without an entry.
            farbenschemaSicherheitsLvl.Add(0, System.Windows.Media.Brushes.LightGray);
            farbenschemaSicherheitsLvl.Add(7,System.Windows.Media.Brushes.DarkGreen);
            farbenschemaSicherheitsLvl.Add(6,System.Windows.Media.Brushes.Green);
            farbenschemaSicherheitsLvl.Add(5,System.Windows.Media.Brushes.YellowGreen);
            farbenschemaSicherheitsLvl.Add(4,System.Windows.Media.Brushes.Orange);
            farbenschemaSicherheitsLvl.Add(3, System.Windows.Media.Brushes.IndianRed);
            farbenschemaSicherheitsLvl.Add(2,System.Windows.Media.Brushes.OrangeRed);
            farbenschemaSicherheitsLvl.Add(1,System.Windows.Media.Brushes.Red);

            farbenschemaBequmlichkeit.Add(0, System.Windows.Media.Brushes.LightGray);
            farbenschemaBequmlichkeit.Add(1, System.Windows.Media.Brushes.DarkGreen);
            farbenschemaBequmlichkeit.Add(2, System.Windows.Media.Brushes.Green);
            farbenschemaBequmlichkeit.Add(3, System.Windows.Media.Brushes.YellowGreen);
            farbenschemaBequmlichkeit.Add(4, System.Windows.Media.Brushes.Orange);
            farbenschemaBequmlichkeit.Add(5, System.Windows.Media.Brushes.IndianRed);
            farbenschemaBequmlichkeit.Add(6, System.Windows.Media.Brushes.OrangeRed);
            farbenschemaBequmlichkeit.Add(7, System.Windows.Media.Brushes.Red);

            // Eight entries keyed 0 to 7. setColorForSelected relies on Count matching these keys
            // so that it greys them all.
            _farbenfürTextFelder.Add(0, System.Windows.Media.Brushes.LightGray);
            _farbenfürTextFelder.Add(7, System.Windows.Media.Brushes.DarkGreen);
            _farbenfürTextFelder.Add(6, System.Windows.Media.Brushes.Green);
            _farbenfürTextFelder.Add(5, System.Windows.Media.Brushes.YellowGreen);
            _farbenfürTextFelder.Add(4, System.Windows.Media.Brushes.Orange);
            _farbenfürTextFelder.Add(3, System.Windows.Media.Brushes.IndianRed);
            _farbenfürTextFelder.Add(2, System.Windows.Media.Brushes.OrangeRed);
            _farbenfürTextFelder.Add(1, System.Windows.Media.Brushes.Red);
 
            // The fields must be filled before setColorForSelected runs, because it reads
            // _sliderValue and FarbschemaAnzeige (backed by _FarbschemaAnzeige). Reversing the
            // order would colour the fields using the initial values instead.
            _sliderValue = (double)_projectManager.ladeECFPMSetup(XMLTypes.tempXML).SliderIndex;   
            _FPMKennziffer = _projectManager.ladeECFPMSetup(XMLTypes.tempXML).FPMKennziffer_AlsHex;
            _FarbschemaAnzeige = _projectManager.ladeECFPMSetup(XMLTypes.tempXML).Farbschema;
            setColorForSelected();
        }

        #region properties
        public String FPMKennziffer_AlsHex
        {
            // The getter reads the model, not _FPMKennziffer; the field is only used to detect
            // changes in the setter.
            get { return _projectManager.ladeECFPMSetup(XMLTypes.tempXML).FPMKennziffer_AlsHex; }
            set
            {
                // Entries are re-stamped only when the text differs from the last value set here
                // or loaded in the constructor.
                if (_FPMKennziffer != value)
                {
                    UpdateFPMEintraegeModel(value);
                }
                // The new string is stored and notified even when it is not valid hex; only the
                // entry update is skipped in that case.
                _FPMKennziffer = value;
                _projectManager.ladeECFPMSetup(XMLTypes.tempXML).FPMKennziffer_AlsHex = value;
                OnPropertyChanged("FPMKennziffer_AlsHex");
            }
        }
        public ObservableDictionary<double, Brush> FarbenfürTextFelder {
            get { return _farbenfürTextFelder; }
            set {
                _farbenfürTextFelder = value;
                OnPropertyChanged("FarbenfürTextFelder");
            }
        }
        public RationSelect FarbschemaAnzeige {
            get { return _FarbschemaAnzeige; }
            set
            {
                // The value is compared against the model rather than the field. Setting the value
                // the model already holds therefore does nothing, not even a notification.
                if (value != _projectManager.ladeECFPMSetup(XMLTypes.tempXML).Farbschema)
                {
                    _FarbschemaAnzeige = value;
                    this.OnPropertyChanged("FarbschemaAnzeige");
                    _projectManager.ladeECFPMSetup(XMLTypes.tempXML).Farbschema = value;
                    setColorForSelected();
                }
            }
        }
        public Double SliderValue_Scanner
        {
            // The shown value is the stored index minus one; for example, a stored 4 shows as 3.
            get { return _sliderValue - 1; }
            set { 
                // Either inequality is enough for the change to apply: the value is written if it
                // differs from the model's index or from the field, each shifted by one. Example:
                // setting 2 stores 3 in both field and model, then paints key 3.
                if(value != (_projectManager.ladeECFPMSetup(XMLTypes.tempXML).SliderIndex - 1) || value != (_sliderValue -1)  )
                {
                    _sliderValue = value + 1;
                    _projectManager.ladeECFPMSetup(XMLTypes.tempXML).SliderIndex = value+1;
                    setColorForSelected();
                    OnPropertyChanged("SliderValue_Scanner");
                }
            }
        }
        /// <summary>
        /// A plain field with no change notification, so a view will not see updates made after
        /// binding.
        /// </summary>
        public String AktuelleStatusmeldung
        {
            get { return _aktuelleStatusmeldung; }
            set { _aktuelleStatusmeldung = value; }
        }
        /// <summary>
        /// Evaluated through GeräteAccessNodeController on every read, with no notification when
        /// access changes.
        /// </summary>
        public Boolean FPMKennzifferEnable { get { return GeräteAccessNodeController.Instance.GetAccessForControl(Data.Globals.FPM_KENNZIFFER); } }
        #endregion properties
        public ObservableCollection<CommandViewModel> SiteCommands
        {
            get { return _siteCommands; }
            set { _siteCommands = value; }
        }
        /// <summary>
        /// Ids 10, 11, 17 and 100 get specific commands; every other id gets a placeholder command
        /// created with enable "false". Each child node needs id, Beschreibung, Icon1 and
        /// HilfeIndex, or the lookups throw.
        /// </summary>
        public ObservableCollection<CommandViewModel> buildSiteCommands(UserMode modus)
        {
            ObservableCollection<CommandViewModel> erg = new ObservableCollection<CommandViewModel>();
            CommandViewModel temp = null;
            XmlNode config = _myConfigProvider.getCommandBarConfig(BRIVOTO64LifeCircleManager.Instance.CurrentUser);
            foreach (XmlNode node in config.ChildNodes)
            {
                /* GUI-kram das oben nicht irrelevant ist, wird in dem Attribut geparst, allerdings für den View Teil*/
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
                    // Id 17 runs loadDefault on this view model.
                    String _label = GlobalHelpers.getFromProperties(node.SelectNodes("Beschreibung").Item(0).InnerText, GlobalHelpers.PropertyDatei.GUI);
                    temp = new CommandViewModel(
                    _label,
                    new RelayCommand(param => loadDefault()), node.Attributes["enable"].Value);
                }

                else if (node.Attributes["id"].Value == "100")
                {
                    // Id 100 is marked as not enable-switchable and fixed at width 20.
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
                    temp = new CommandViewModel(
                                            _label,
                                            new RelayCommand(param => nothing()), "false");
                    temp.StandardBild = "/BRIVOTO602-02;component/" + node.SelectNodes("Icon1").Item(0).InnerText;
                    temp.HilfeIndex = node.SelectNodes("HilfeIndex").Item(0).InnerText;

                    temp.VisibTypeTextBox = GlobalHelpers.stringtoBool(node.SelectNodes("VisibleText").Item(0).InnerText);
                    temp.VisibTypeImageFull = GlobalHelpers.stringtoBool(node.SelectNodes("VisibleImageFull").Item(0).InnerText);
                    temp.VisibTypeImage = GlobalHelpers.stringtoBool(node.SelectNodes("VisibleImage").Item(0).InnerText);
                }
                // Set for every entry, whichever branch created it.
                temp.Id = node.Attributes["id"].Value;
                temp.StandardBild = "/BRIVOTO602-02;component/" + node.SelectNodes("Icon1").Item(0).InnerText;
                temp.HilfeIndex = node.SelectNodes("HilfeIndex").Item(0).InnerText;
                erg.Add(temp);
                temp = null;
            }
            return erg;
        }
        /// <summary>
        /// Resets the page through the properties, so each change runs its own side effects and
        /// notifications.
        /// </summary>
        public void loadDefault()
        {
            FPMSetupModel tempsetupmodel = XMLProjectdataManager.Instance.ladeECFPMSetup(XMLTypes.tempXML);
            // Reassigns the model's own identifier, so entries are re-stamped only if it differs
            // from the cached _FPMKennziffer.
            FPMKennziffer_AlsHex = tempsetupmodel.FPMKennziffer_AlsHex;
            // Passes through the setter's minus-one mapping, so the stored index becomes 4.
            SliderValue_Scanner = 3;
            FarbschemaAnzeige = RationSelect.First;
        }

        private void setColorForSelected()
        {
            // The int index converts to a double key. With eight entries keyed 0 to 7 this greys
            // every brush, but a key outside 0 to Count-1 would not be reset.
            for(int i = 0; i < _farbenfürTextFelder.Count; i++)
            {
                _farbenfürTextFelder[i] = System.Windows.Media.Brushes.LightGray; 
            }
            // Example: with scheme First and index 7, key 7 is painted DarkGreen; with the other
            // scheme it is painted Red. An index missing from the chosen scheme throws.
            if (FarbschemaAnzeige.Equals(RationSelect.First))
                FarbenfürTextFelder[_sliderValue] = farbenschemaSicherheitsLvl[_sliderValue];
            else
                FarbenfürTextFelder[_sliderValue] = farbenschemaBequmlichkeit[_sliderValue];
        }

        /// <summary>
        /// Parses as hexadecimal without a 0x prefix, allowing surrounding white space. For
        /// example, "1A" gives 26 and "FFFFFFFF" gives -1. Empty, non-hex or over-long text fails,
        /// and nothing changes.
        /// </summary>
        private void UpdateFPMEintraegeModel(String value)
        {
            int result = 0;
            if (int.TryParse(value, System.Globalization.NumberStyles.HexNumber, System.Globalization.CultureInfo.InvariantCulture, out result))
            {
                // Every entry loaded from the temporary XML receives the same value.
                FPMEinträgeModel fpmeinträgeModel = XMLProjectdataManager.Instance.ladeFPMFingerEinträge(XMLTypes.tempXML);
                foreach (FPMEintragModel fpmEinträge in fpmeinträgeModel.AlleEinträge)
                {
                    fpmEinträge.FPMKennung = result;
                }
            }
        }
    }
}
