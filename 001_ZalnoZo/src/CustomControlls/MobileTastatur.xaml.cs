/*
 * Shows a row of special-character buttons and types the chosen character into whichever text box
 * has keyboard focus. The constructor reads the country presets from the project data manager and
 * builds one button for each non-zero character code. While DIM is connected it leaves out
 * characters listed in Globals.zeichenReduzierungFürDIM. Each button's command calls
 * InsertToTextBox, which writes the character into the model property bound behind the box, under
 * a line-length limit that depends on the model type. When the control gets focus it reloads the
 * presets and rebuilds the buttons only if they no longer equal the stored ones.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using ZalnoZo.Data;
using ZalnoZo.DataAccess;
using ZalnoZo.Model;
using ZalnoZo.Model.Rufkontrolle;
using ZalnoZo.Model.Rufkontrolle.DRM;
using ZalnoZo.Model.Rufkontrolle.RCDIM;
using ZalnoZo.ViewModel;
using ZalnoZo.Controller;
using ZalnoZo.ViewModel.BusController;
using ZalnoZo.Helpers;
using System.Windows.Resources;



namespace ZalnoZo.CustomControlls
{
    /// <summary>
    /// Interaction logic for MobileTastatur.xaml
    /// </summary>
    public partial class MobileTastatur : UserControl, INotifyPropertyChanged
    {
        #region Member
        
        /// <summary>
        /// Presets the current buttons were built from: generateToolbar reads its
        /// Keyboard.SonderZeichenDerSprache, and refreshToolbar compares it with a fresh copy to
        /// decide whether to rebuild.
        /// </summary>
        private LänderVoreinstellungsModel ländervorEinstellung;
        #endregion

        #region dependde Proberty

        /// <summary>
        /// Registered as "DataSourceOfControls" and binds two-way by default, so a XAML binding on
        /// it writes back to its source without Mode=TwoWay. The default new object() is created
        /// once at registration and shared by every instance that has no local value.
        /// </summary>
        private static DependencyProperty DatacontextViewModel =
           DependencyProperty.Register("DataSourceOfControls", typeof(object), typeof(MobileTastatur),
                   new FrameworkPropertyMetadata(new object(), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnDatakontextPropertyChanged));


        /// <summary>
        /// The getter and setter go straight through the dependency property, so bindings and code
        /// see the same value.
        /// </summary>
        public object DataSourceOfControls
        {
            get { return (object)GetValue(DatacontextViewModel); }
            set { SetValue(DatacontextViewModel, value); }
        }

        private static void OnDatakontextPropertyChanged(DependencyObject source, DependencyPropertyChangedEventArgs DatacontextViewModel)
        {

        }


        /// <summary>
        /// Same pattern as the data-source property: registered as "Buttonssprache", two-way by
        /// default, with one shared default object.
        /// </summary>
        private static DependencyProperty Sprache =
            DependencyProperty.Register("Buttonssprache", typeof(object), typeof(MobileTastatur),
                   new FrameworkPropertyMetadata(new object(), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnSprachePropertyChanged));

        public object Buttonssprache
        {
            get { return (object)GetValue(Sprache); }
            set { SetValue(Sprache, value); }
        }

        private static void OnSprachePropertyChanged(DependencyObject source, DependencyPropertyChangedEventArgs Buttonssprache)
        {
        
        }

        #endregion

        #region DataSource

        
        private ConfigProvider _myConfigProvider = ConfigProvider.Instance;
        /// <summary>
        /// refreshToolbar replaces this collection as a whole instead of editing it in place, which
        /// is why the property setter raises PropertyChanged.
        /// </summary>
        private ObservableCollection<CommandViewModel> _commandoButtonliste = new ObservableCollection<CommandViewModel>();
      
        public ObservableCollection<CommandViewModel> CommandoButtonliste
        {
            get { return _commandoButtonliste; }
            set     
            {
                // Raising PropertyChanged lets a bound items control pick up the new collection;
                // without it a rebuilt toolbar would not appear.
                _commandoButtonliste = value;
                OnPropertyChanged("CommandoButtonliste"); 
            }
        }

        #endregion


        #region constructor

        public MobileTastatur()
        {
            // startet das Befüllen, wenn die aktuell Sprachen
            XMLProjectdataManager g = XMLProjectdataManager.Instance;
            // Must be loaded before generateToolbar, which iterates over its keyboard characters.
            ländervorEinstellung = g.getTallavelSystemLänderEinstellung();
            // Filled before InitializeComponent so the XAML bindings find a populated list when
            // they first evaluate.
            this.CommandoButtonliste = generateToolbar();
            // GotFocus is a bubbling routed event, so focus landing on any element inside the
            // control, its buttons included, also triggers the preset check.
            GotFocus += ONFocusRefesh;
            InitializeComponent();
        }

        #endregion

        #region Methodes


        /// <summary>
        /// Generiert die ToolBar
        /// </summary>
        private ObservableCollection<CommandViewModel> generateToolbar()
        {
            ObservableCollection<CommandViewModel> befülleToolbar = new ObservableCollection<CommandViewModel>();
           
            CommandViewModel buttonModel;

            // Buttons follow the order of the presets, and an empty character list gives an empty
            // toolbar. The DIM filter runs only here, so a change in DIMConnected alone leaves the
            // buttons as they are until the presets change and the toolbar is rebuilt.
            foreach (KeyboardSonderzeichenModel inhalt in this.ländervorEinstellung.Keyboard.SonderZeichenDerSprache)
            {
                // Falls DIM angeschlossen ist, werden für Zeichen aus der Liste "zeichenReduzierungFürDIM" keine Buttons erzeugt.
                if (!GeräteAccessNodeController.Instance.DIMConnected || !Globals.zeichenReduzierungFürDIM.Contains(inhalt.PCASCIIZeichen))
                {
                    // A code of zero produces no button.
                    if (inhalt.PCASCIIZeichen != 0)
                    {
                        // Declared inside the loop, so each lambda captures its own one-character
                        // string; the button label on the next line is built from the same code.
                        string Ascikode = Convert.ToChar(inhalt.PCASCIIZeichen).ToString();
                        buttonModel = new CommandViewModel(Convert.ToChar(Convert.ToInt32(inhalt.PCASCIIZeichen)).ToString(), new RelayCommand(param => this.InsertToTextBox(Ascikode)));
                        // The image path is the entry's Name plus .png; ImageVisibility decides
                        // whether it is shown.
                        buttonModel.StandardBild = "/BRIVOTO602-02;component/Data/Icons/Sonderzeichen/" + inhalt.Name + ".png";
                        buttonModel.Width = "32";
                        buttonModel.Height = "32";
                        buttonModel.VisibTypeImage = inhalt.ImageVisibility;

                        befülleToolbar.Add(buttonModel);
                    }
                }
            }
            
           return befülleToolbar;

        }

        private void ONFocusRefesh(object sender, EventArgs e)
        {
            refreshToolbar();
        }

        /// <summary>
        /// aktalisiert die Toolbar, wenn die Sprache umgestellt wird
        /// </summary>
        public void refreshToolbar()
        {
            XMLProjectdataManager g = XMLProjectdataManager.Instance;

            // Rebuilds only when Equals reports a difference, so repeated focus without a preset
            // change keeps the existing collection and its bindings.
            if (!this.ländervorEinstellung.Equals(g.getTallavelSystemLänderEinstellung()))
            {
                ländervorEinstellung = g.getTallavelSystemLänderEinstellung();
                CommandoButtonliste = generateToolbar(); 
            }
        }

        private ObservableCollection<CommandViewModel> buildSiteCommands(Globals.UserMode modus)
        {
            ObservableCollection<CommandViewModel> Commmands = new ObservableCollection<CommandViewModel>();

            _myConfigProvider.getCommandBarConfig(BRIVOTO64LifeCircleManager.Instance.CurrentUser);

            return Commmands;

        }

        /// <summary>
        /// Picks the target property by the box's DataContext type and Name, and inserts only when
        /// the Name is the expected one and the box's Text equals that property's current value. If
        /// no branch matches, or focus is not on a TextBox, the press is ignored. The length check
        /// runs before inserting: with a limit of 18, a box holding 17 characters grows to 18, and
        /// one holding 18 ignores the press.
        /// </summary>
        public void InsertToTextBox(String anhang)
        {
            // Keyboard focus at the moment the command runs decides the target; no target is
            // stored.
            var activeTextbox = Keyboard.FocusedElement as UIElement;

            if (activeTextbox is TextBox)
            {
                TextBox myText = activeTextbox as TextBox;

                if (myText.DataContext is DRMRuhetextModel)
                {

                    // DRMRuhetextModel lines take at most 18 characters, counted on the box's text
                    // rather than the model.
                    if (myText.Text.Length < 18)
                    {
                        
                        // The character goes in at the caret; any selected text is kept, not
                        // replaced.
                        int myLastPos = myText.SelectionStart;

                        DRMRuhetextModel mymodel = myText.DataContext as DRMRuhetextModel;
                        if (myText.Text == mymodel.Zeile1 && myText.Name == "D1TextZeile1")
                        {
                            // The model is changed rather than myText.Text, so the new value
                            // reaches the box through its binding. The caret then moves one past
                            // the insertion point, which fits because each button inserts exactly
                            // one character.
                            mymodel.Zeile1 = mymodel.Zeile1.Insert(myLastPos, anhang);
                            myText.SelectionStart = myLastPos + 1;

                        }
                        else if (myText.Text == mymodel.Zeile2 && myText.Name == "D1TextZeile2")
                        {
                            mymodel.Zeile2 = mymodel.Zeile2.Insert(myLastPos, anhang);
                            myText.SelectionStart = myLastPos + 1;
                        }
                        else if (myText.Text == mymodel.Zeile3 && myText.Name == "D1TextZeile3" && myText.Text.Length < 18)
                        {
                            mymodel.Zeile3 = mymodel.Zeile3.Insert(myLastPos, anhang);
                            myText.SelectionStart = myLastPos + 1;
                        }
                    }

                }
                else if (myText.DataContext is RC_DIM_DRM_COMEinträgeModel)
                {
                    // The limit is 16 characters, or 18 while DRM is connected. For example, with
                    // DRM connected a 17-character line still takes one more; without it a
                    // 16-character line takes none.
                    int intmaxlength = 16;
                    if (GeräteAccessNodeController.Instance.DRMConnected)
                    {
                        intmaxlength = 18;
                    }
                        
                    if (myText.Text.Length < intmaxlength)
                    {
                        int myLastPos = myText.SelectionStart;
                        RC_DIM_DRM_COMEinträgeModel mymodel = myText.DataContext as RC_DIM_DRM_COMEinträgeModel;

                        // Edits go to the entry in AusgewählterEintrag: D1 boxes map to the Vor
                        // lines and D2 boxes to the Nach lines.
                        if (myText.Text == mymodel.AusgewählterEintrag.Zeile1Vor && myText.Name == "D1TextZeile1")
                        {
                            mymodel.AusgewählterEintrag.Zeile1Vor = mymodel.AusgewählterEintrag.Zeile1Vor.Insert(myLastPos, anhang);
                            myText.SelectionStart = myLastPos + 1;

                        }
                        else if (myText.Text == mymodel.AusgewählterEintrag.Zeile2Vor && myText.Name == "D1TextZeile2")
                        {
                            mymodel.AusgewählterEintrag.Zeile2Vor = mymodel.AusgewählterEintrag.Zeile2Vor.Insert(myLastPos, anhang);
                            myText.SelectionStart = myLastPos + 1;
                        }
                        else if (myText.Text == mymodel.AusgewählterEintrag.Zeile1Nach && myText.Name == "D2TextZeile1")
                        {
                            mymodel.AusgewählterEintrag.Zeile1Nach = mymodel.AusgewählterEintrag.Zeile1Nach.Insert(myLastPos, anhang);
                            myText.SelectionStart = myLastPos + 1;
                        }
                        else if (myText.Text == mymodel.AusgewählterEintrag.Zeile2Nach && myText.Name == "D2TextZeile2")
                        {
                            mymodel.AusgewählterEintrag.Zeile2Nach = mymodel.AusgewählterEintrag.Zeile2Nach.Insert(myLastPos, anhang);
                            myText.SelectionStart = myLastPos + 1;
                        }
                    }
                }
                else if (myText.DataContext is RD_DIM_DRM_COMEintragModel)
                {
                    // Same 16/18 limit as above, but this model holds the lines itself instead of
                    // through a selected entry.
                    int intmaxlength = 16;
                    if (GeräteAccessNodeController.Instance.DRMConnected)
                    {
                        intmaxlength = 18;
                    }

                    if (myText.Text.Length < intmaxlength)
                    {

                        int myLastPos = myText.SelectionStart;
                        RD_DIM_DRM_COMEintragModel mymodel = myText.DataContext as RD_DIM_DRM_COMEintragModel;

                        if (myText.Text == mymodel.Zeile1Vor && myText.Name == "D1TextZeile1")
                        {
                            mymodel.Zeile1Vor = mymodel.Zeile1Vor.Insert(myLastPos, anhang);
                            myText.SelectionStart = myLastPos + 1;

                        }
                        else if (myText.Text == mymodel.Zeile2Vor && myText.Name == "D1TextZeile2")
                        {
                            mymodel.Zeile2Vor = mymodel.Zeile2Vor.Insert(myLastPos, anhang);
                            myText.SelectionStart = myLastPos + 1;
                        }
                        else if (myText.Text == mymodel.Zeile1Nach && myText.Name == "D2TextZeile1")
                        {
                            mymodel.Zeile1Nach = mymodel.Zeile1Nach.Insert(myLastPos, anhang);
                            myText.SelectionStart = myLastPos + 1;
                        }
                        else if (myText.Text == mymodel.Zeile2Nach && myText.Name == "D2TextZeile2")
                        {
                            mymodel.Zeile2Nach = mymodel.Zeile2Nach.Insert(myLastPos, anhang);
                            myText.SelectionStart = myLastPos + 1;
                        }
                    }
                   
                }
                else if (myText.DataContext is DIMServiceNamenModel)
                {
                    // Fixed 16-character limit, whichever device is connected.
                    if (myText.Text.Length < 16)
                    {
                       
                            int myLastPos = myText.SelectionStart;
                        DIMServiceNamenModel mymodel = myText.DataContext as DIMServiceNamenModel;

                            // Same Vor/Nach mapping as for RC_DIM_DRM_COMEinträgeModel, applied to
                            // the selected entry of the service-name model.
                            if (myText.Text == mymodel.AusgewählterEintrag.Zeile1Vor && myText.Name == "D1TextZeile1")
                            {
                                mymodel.AusgewählterEintrag.Zeile1Vor = mymodel.AusgewählterEintrag.Zeile1Vor.Insert(myLastPos, anhang);
                                myText.SelectionStart = myLastPos + 1;

                            }
                            else if (myText.Text == mymodel.AusgewählterEintrag.Zeile2Vor && myText.Name == "D1TextZeile2")
                            {
                                mymodel.AusgewählterEintrag.Zeile2Vor = mymodel.AusgewählterEintrag.Zeile2Vor.Insert(myLastPos, anhang);
                                myText.SelectionStart = myLastPos + 1;
                            }
                            else if (myText.Text == mymodel.AusgewählterEintrag.Zeile1Nach && myText.Name == "D2TextZeile1")
                            {
                                mymodel.AusgewählterEintrag.Zeile1Nach = mymodel.AusgewählterEintrag.Zeile1Nach.Insert(myLastPos, anhang);
                                myText.SelectionStart = myLastPos + 1;
                            }
                            else if (myText.Text == mymodel.AusgewählterEintrag.Zeile2Nach && myText.Name == "D2TextZeile2")
                            {
                                mymodel.AusgewählterEintrag.Zeile2Nach = mymodel.AusgewählterEintrag.Zeile2Nach.Insert(myLastPos, anhang);
                                myText.SelectionStart = myLastPos + 1;
                            }
                        

                    }

                }
                else if (myText.DataContext is DIMRuheTextModel)
                {
                    // Fixed 16-character limit over six lines, matched to the boxes D1TextZeile1
                    // to D1TextZeile6.
                    if (myText.Text.Length < 16)
                    {
                        int myLastPos = myText.SelectionStart;
                        DIMRuheTextModel mymodel = myText.DataContext as DIMRuheTextModel;
                        if (myText.Text == mymodel.Zeile1 && myText.Name == "D1TextZeile1")
                        {
                            mymodel.Zeile1 = mymodel.Zeile1.Insert(myLastPos, anhang);
                            myText.SelectionStart = myLastPos + 1;

                        }
                        else if (myText.Text == mymodel.Zeile2 && myText.Name == "D1TextZeile2")
                        {
                            mymodel.Zeile2 = mymodel.Zeile2.Insert(myLastPos, anhang);
                            myText.SelectionStart = myLastPos + 1;
                        }
                        else if (myText.Text == mymodel.Zeile3 && myText.Name == "D1TextZeile3")
                        {
                            mymodel.Zeile3 = mymodel.Zeile3.Insert(myLastPos, anhang);
                            myText.SelectionStart = myLastPos + 1;
                        }
                        else if (myText.Text == mymodel.Zeile4 && myText.Name == "D1TextZeile4")
                        {
                            mymodel.Zeile4 = mymodel.Zeile4.Insert(myLastPos, anhang);
                            myText.SelectionStart = myLastPos + 1;
                        }
                        else if (myText.Text == mymodel.Zeile5 && myText.Name == "D1TextZeile5")
                        {
                            mymodel.Zeile5 = mymodel.Zeile5.Insert(myLastPos, anhang);
                            myText.SelectionStart = myLastPos + 1;
                        }
                        else if (myText.Text == mymodel.Zeile6 && myText.Name == "D1TextZeile6")
                        {
                            mymodel.Zeile6 = mymodel.Zeile6.Insert(myLastPos, anhang);
                            myText.SelectionStart = myLastPos + 1;
                        }
                    }
                }
            }
        }

        #endregion

        #region Interface Implementation

        /// <summary>
        /// Backing delegate for PropertyChanged; the explicit add and remove accessors forward to
        /// it.
        /// </summary>
        private event PropertyChangedEventHandler _myPropertyChanged;
        public event PropertyChangedEventHandler PropertyChanged
        {
            add { _myPropertyChanged += value; }
            remove { _myPropertyChanged -= value; }
        }

        protected virtual void OnPropertyChanged(string propertyName)
        {
            // With no handler attached, raising a change does nothing.
            if (_myPropertyChanged != null)
            {
                _myPropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion

    }
}
