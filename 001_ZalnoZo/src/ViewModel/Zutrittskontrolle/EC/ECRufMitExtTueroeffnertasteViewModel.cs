/*
 * Backs a view that shows and edits eight Ruf logical numbers, one slot per door, SkExt1 to
 * SkExt8. The constructor reads the doors and the ÖffnerTasteExtRufModel from the temporary
 * project XML. It then fills RufLogicalNumbers with one display string per slot, putting a
 * resource fallback text in place of empty values. SelectLogForDoor opens a modal list and writes
 * the chosen value into both the display list and the model. After each change the code recomputes
 * whether the info text is visible and copies that visibility into the project data manager. The
 * reset command reloads the values from the default XML.
 */
using System;
using System.ComponentModel;
using System.Windows;

using ZalnoZo.Model.Zutrittskontrolle.EC;
using ZalnoZo.Model.Allgemein;
using ZalnoZo.DataAccess;
using static ZalnoZo.Data.Globals;

using ZalnoZo.Resources;

using ZalnoZo.Controller;
using ZalnoZo.Helpers;

namespace ZalnoZo.ViewModel.Zutrittskontrolle.EC
{
    class ECRufMitExtTueroeffnertasteViewModel : WorkspaceViewModel
    {
        #region Fields
        /// <summary>
        /// Shared singletons: the project manager supplies doors, Ruf models and the system setup,
        /// and the config provider supplies the command bar layout.
        /// </summary>
        ConfigProvider _myConfigProvider = ConfigProvider.Instance;
        XMLProjectdataManager _projectManager = XMLProjectdataManager.Instance;
        ViewModelUpdateController _updatecontroller = ViewModelUpdateController.Instance;
        CommandController _commandcontroller = CommandController.Instance;

        /// <summary>
        /// Holds the raw SkExt1 to SkExt8 values as loaded or selected. Unlike rufLogicalNumbers it
        /// keeps empty values empty, and the info text visibility is computed from these fields
        /// alone.
        /// </summary>
        ÖffnerTasteExtRufModel extmodel = new ÖffnerTasteExtRufModel();


        Visibility _showInfoText = Visibility.Hidden;
        /// <summary>
        /// Display strings for slots 0 to 7, which match SkExt1 to SkExt8. The constructor fills
        /// the list with Add, and later code overwrites entries by index, so it must keep exactly
        /// these eight entries.
        /// </summary>
        BindingList<string> rufLogicalNumbers = new BindingList<string>();

        /// <summary>
        /// Door models for slots 1 to 8, taken from the first eight elements returned by ladeTüren;
        /// the TuerNName properties read their Name.
        /// </summary>
        TürModel _tuer1;
        TürModel _tuer2;
        TürModel _tuer3;
        TürModel _tuer4;
        TürModel _tuer5;
        TürModel _tuer6;
        TürModel _tuer7;
        TürModel _tuer8;

        #endregion



        #region Properties
        /// <summary>
        /// A single command serves all eight slot buttons; the command parameter carries the slot
        /// index as a string.
        /// </summary>
        CommandViewModel selectLogForDoor;


        /// <summary>
        /// Setzt/Gibt Infotext
        /// </summary>
        public Visibility ShowInfoText
        {
            get
            {
                return _showInfoText;
            }
            set
            {
                _showInfoText = value;
                OnPropertyChanged("ShowInfoText");
            }
        }


        public BindingList<string> RufLogicalNumbers
        {
            get
            {
                return rufLogicalNumbers;
            }
            set
            {
                // Replacing the list re-runs the visibility check, which reads extmodel and loops
                // over the new list; an empty list leaves the visibility unchanged.
                rufLogicalNumbers = value;
                OnPropertyChanged("RufLogicalNumbers");
                showInfotextWennEinValueVergebenIst();
            }
        }


        /// <summary>
        /// Each getter dereferences its door field, so the doors must already be loaded (the
        /// constructor does this) before the view reads the names.
        /// </summary>
        public string Tuer1Name { get { return _tuer1.Name; } }
        public string Tuer2Name { get { return _tuer2.Name; } }
        public string Tuer3Name { get { return _tuer3.Name; } }
        public string Tuer4Name { get { return _tuer4.Name; } }
        public string Tuer5Name { get { return _tuer5.Name; } }
        public string Tuer6Name { get { return _tuer6.Name; } }
        public string Tuer7Name { get { return _tuer7.Name; } }
        public string Tuer8Name { get { return _tuer8.Name; } }


        public CommandViewModel SelectLogForDoor
        {
            get
            {
                return selectLogForDoor;
            }
            set
            {
                selectLogForDoor = value;
                //Notify that value changed
                OnPropertyChanged("SelectLogForDoor");
            }
        }

        /// <summary>
        /// Gets and Sets the Site Commands (the buttons underneat
        /// the userControl, for the interaction with the user.
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<CommandViewModel> _siteCommands;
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
            // Reset path: only the defaultXML branch of LadeGeräte copies the Ruf values, so this
            // is what restores them.
            LadeGeräte(XMLTypes.defaultXML);
        }



        /// <summary>
        /// Door names are refreshed from the temporary XML whatever the argument is, and a change
        /// is raised for each name. The Ruf values are replaced only when defaultXML is passed;
        /// otherwise they stay as they are.
        /// </summary>
        public void LadeGeräte(XMLTypes ConfigOrDefault)
        {
            // Indexes 0 to 7 are read without a check, so ladeTüren must return at least eight
            // doors.
            TürModel[] tempTuerTupel = _projectManager.ladeTüren(XMLTypes.tempXML);
            _tuer1 = tempTuerTupel[0];
            OnPropertyChanged("Tuer1Name");
            _tuer2 = tempTuerTupel[1];
            OnPropertyChanged("Tuer2Name");
            _tuer3 = tempTuerTupel[2];
            OnPropertyChanged("Tuer3Name");
            _tuer4 = tempTuerTupel[3];
            OnPropertyChanged("Tuer4Name");
            _tuer5 = tempTuerTupel[4];
            OnPropertyChanged("Tuer5Name");
            _tuer6 = tempTuerTupel[5];
            OnPropertyChanged("Tuer6Name");
            _tuer7 = tempTuerTupel[6];
            OnPropertyChanged("Tuer7Name");
            _tuer8 = tempTuerTupel[7];
            OnPropertyChanged("Tuer8Name");

            if (ConfigOrDefault.Equals(XMLTypes.defaultXML))
            {
                // The values are assigned field by field into the existing extmodel instead of
                // replacing it, so this view model keeps the same model instance.
                ÖffnerTasteExtRufModel tmpextmodel = _projectManager.ladeÖffnertasteRufExternModel(ConfigOrDefault);


                extmodel.SkExt1RufLogNumber = tmpextmodel.SkExt1RufLogNumber;
                extmodel.SkExt2RufLogNumber = tmpextmodel.SkExt2RufLogNumber;
                extmodel.SkExt3RufLogNumber = tmpextmodel.SkExt3RufLogNumber;
                extmodel.SkExt4RufLogNumber = tmpextmodel.SkExt4RufLogNumber;
                extmodel.SkExt5RufLogNumber = tmpextmodel.SkExt5RufLogNumber;
                extmodel.SkExt6RufLogNumber = tmpextmodel.SkExt6RufLogNumber;
                extmodel.SkExt7RufLogNumber = tmpextmodel.SkExt7RufLogNumber;
                extmodel.SkExt8RufLogNumber = tmpextmodel.SkExt8RufLogNumber;

                // Assigning by index relies on the eight entries added in the constructor.
                // BindingList raises an item change for each set, and the PropertyChanged
                // afterwards notifies bindings to the whole property.
                RufLogicalNumbers[0] = setCCorrectFallback(tmpextmodel.SkExt1RufLogNumber);

                RufLogicalNumbers[1] = setCCorrectFallback(tmpextmodel.SkExt2RufLogNumber);
                RufLogicalNumbers[2] = setCCorrectFallback(tmpextmodel.SkExt3RufLogNumber);
                RufLogicalNumbers[3] = setCCorrectFallback(tmpextmodel.SkExt4RufLogNumber);
                RufLogicalNumbers[4] = setCCorrectFallback(tmpextmodel.SkExt5RufLogNumber);
                RufLogicalNumbers[5] = setCCorrectFallback(tmpextmodel.SkExt6RufLogNumber);
                RufLogicalNumbers[6] = setCCorrectFallback(tmpextmodel.SkExt7RufLogNumber);
                RufLogicalNumbers[7] = setCCorrectFallback(tmpextmodel.SkExt8RufLogNumber);

                OnPropertyChanged("RufLogicalNumbers");
                // Runs after all eight model fields are set, so the visibility reflects the
                // default values.
                showInfotextWennEinValueVergebenIst();
            }
        }

        #endregion


        #region Bindingmethoden
        /// <summary>
        /// Initialisiert die nötigen Commands für die
        /// Buttons in der UserControl.
        /// </summary>
        private void iniCommands()
        {
            // The command parameter is parsed as the slot index by selectListfor1; CanExecute is
            // the connection and system check in areButtonsEnable.
            SelectLogForDoor = new CommandViewModel(
                "select1",
                new RelayCommand(param => this.selectListfor1((string)param), param => this.areButtonsEnable()));

        }
        #endregion

        #region Helfer
        public ECRufMitExtTueroeffnertasteViewModel()
        {
            HelpIndex = "27000";

            // The doors are loaded here without change notifications, because no bindings on this
            // instance can exist during construction.
            TürModel[] tempTuerTupel = _projectManager.ladeTüren(XMLTypes.tempXML);
            _tuer1 = tempTuerTupel[0];
            _tuer2 = tempTuerTupel[1];
            _tuer3 = tempTuerTupel[2];
            _tuer4 = tempTuerTupel[3];
            _tuer5 = tempTuerTupel[4];
            _tuer6 = tempTuerTupel[5];
            _tuer7 = tempTuerTupel[6];
            _tuer8 = tempTuerTupel[7];



            iniCommands();


            // Replaces the model created by the field initializer with the one read from the
            // temporary XML.
            extmodel = _projectManager.ladeÖffnertasteRufExternModel(XMLTypes.tempXML);


            // These Add calls create the eight entries in slot order; LadeGeräte and
            // selectListfor1 later depend on indexes 0 to 7 existing.
            rufLogicalNumbers.Add(setCCorrectFallback(extmodel.SkExt1RufLogNumber));
            rufLogicalNumbers.Add(setCCorrectFallback(extmodel.SkExt2RufLogNumber));
            rufLogicalNumbers.Add(setCCorrectFallback(extmodel.SkExt3RufLogNumber));
            rufLogicalNumbers.Add(setCCorrectFallback(extmodel.SkExt4RufLogNumber));
            rufLogicalNumbers.Add(setCCorrectFallback(extmodel.SkExt5RufLogNumber));
            rufLogicalNumbers.Add(setCCorrectFallback(extmodel.SkExt6RufLogNumber));
            rufLogicalNumbers.Add(setCCorrectFallback(extmodel.SkExt7RufLogNumber));
            rufLogicalNumbers.Add(setCCorrectFallback(extmodel.SkExt8RufLogNumber));


            // Initial visibility: if at least one SkExt value is non-empty, the info text starts
            // visible.
            showInfotextWennEinValueVergebenIst();

            //Create commands
            _siteCommands = this.buildSiteCommands(BRIVOTO64LifeCircleManager.Instance.CurrentUser);
        }


        /// <summary>
        /// Evaluated each time CanExecute is queried. EC and RC must be connected,
        /// ExterneÖffnerRufEnabled must be true, and the system setup must be N1System; the setup
        /// is read again from the temporary XML on every query.
        /// </summary>
        private bool areButtonsEnable()
        {

            return GeräteAccessNodeController.Instance.ECConnected &&
                GeräteAccessNodeController.Instance.RCConnected &&
                GeräteAccessNodeController.Instance.ExterneÖffnerRufEnabled &&
                _projectManager.ladeSystemSetup(XMLTypes.tempXML).SystemAsEnum == TallavelBusAnlage.N1System;
        }

        /// <summary>
        /// Erstellt die COmmandbar ab und holt die Commands.
        /// </summary>
        /// <param name="modus"></param>
        /// <returns></returns>
        private System.Collections.ObjectModel.ObservableCollection<CommandViewModel> buildSiteCommands(UserMode modus)
        {
            //Creat the CommandBar
            System.Collections.ObjectModel.ObservableCollection<CommandViewModel> commands = new System.Collections.ObjectModel.ObservableCollection<CommandViewModel>();
            // The same variable is reused for each node and reset to null at the end of each pass.
            CommandViewModel cvm = null;



            //get the necessary buttons
            System.Xml.XmlNode tempnode = _myConfigProvider.getCommandBarConfig(BRIVOTO64LifeCircleManager.Instance.CurrentUser);
            // Creates one button per child node of the current user's command bar config, in
            // document order. Every node needs an id attribute and Beschreibung, Icon1 and
            // HilfeIndex children. If one is missing, the indexer or Item(0) returns null and the
            // access throws NullReferenceException. Ids 10, 11 and 17 also read an enable
            // attribute.
            foreach (System.Xml.XmlNode node in tempnode.ChildNodes)
            {
                if (node.Attributes["id"].Value == "10")
                {
                    // Id 10 calls openLeseVaBusAuswahl on the command controller and can execute
                    // only while VABusController reports IstVerbunden.
                    cvm = new CommandViewModel(
                        GlobalHelpers.getFromProperties(node.SelectNodes("Beschreibung").Item(0).InnerText, GlobalHelpers.PropertyDatei.GUI),
                        new RelayCommand(
                            param => this._commandcontroller.openLeseVaBusAuswahl(),
                            param => VABusController.Instance.IstVerbunden),
                        node.Attributes["enable"].Value);
                }
                else if (node.Attributes["id"].Value == "11")
                {
                    // Id 11 calls openSchreibeVaBusAuswahl and can execute under the same
                    // IstVerbunden condition as id 10.
                    cvm = new CommandViewModel(
                        GlobalHelpers.getFromProperties(node.SelectNodes("Beschreibung").Item(0).InnerText, GlobalHelpers.PropertyDatei.GUI),
                        new RelayCommand(
                            param => this._commandcontroller.openSchreibeVaBusAuswahl(),
                            param => VABusController.Instance.IstVerbunden),
                        node.Attributes["enable"].Value);
                }

                else if (node.Attributes["id"].Value == "17")
                {
                    // Id 17 runs setBack; it is built with no CanExecute delegate.
                    cvm = new CommandViewModel(
                        GlobalHelpers.getFromProperties(node.SelectNodes("Beschreibung").Item(0).InnerText, GlobalHelpers.PropertyDatei.GUI),
                        new RelayCommand(
                            param => this.setBack()),
                        node.Attributes["enable"].Value);
                }
                else if (node.Attributes["id"].Value == "100")//portbutton
                {
                    // Id 100 does nothing when clicked; EnableDisableCommand is switched off, its
                    // width is fixed to 20, and it reads the VisibleText and VisibleImageFull
                    // children.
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
                    // Any other id becomes a button whose action is nothing() and whose enable
                    // string is false; it also reads the VisibleImage child.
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
                // Runs for every branch, so Id, image and help index are set on every button,
                // repeating values that some branches already assigned.
                cvm.Id = node.Attributes["id"].Value;
                cvm.StandardBild = "/BRIVOTO602-02;component/" + node.SelectNodes("Icon1").Item(0).InnerText;
                cvm.HilfeIndex = node.SelectNodes("HilfeIndex").Item(0).InnerText;

                commands.Add(cvm);
                cvm = null;
            }



            return commands;
        }

        /// <summary>
        /// Wird bei Click auf einen Zuordnungs-Button aufgerufen.
        /// Öffnet die Auswahlliste und übernimmt den gewählten Wert.
        /// </summary>
        /// <param name="buttonnumber"></param>
        private void selectListfor1(string buttonnumber)
        {
            // ShowDialog is modal, so the selected value is read only after the list window has
            // closed.
            ZalnoZo.View.Actionwindows.ECRufZuordung.RufzuordnungDIMListen tmp = new ZalnoZo.View.Actionwindows.ECRufZuordung.RufzuordnungDIMListen();
            tmp.ShowDialog();


            // The parameter is parsed with Convert.ToInt32, and a value outside 0 to 7 throws when
            // indexing the eight-entry list. For example, "2" updates entry 2 here and
            // SkExt3RufLogNumber in the switch below. An empty selection shows the fallback text
            // in the list while the model keeps the empty value.
            RufLogicalNumbers[Convert.ToInt32(buttonnumber)] = setCCorrectFallback(tmp.getSelectedValue());
            OnPropertyChanged("RufLogicalNumbers");

            // Maps the slot index to the matching model field, index n to SkExt(n+1).
            switch (Convert.ToInt32(buttonnumber))
            {
                case 0:
                    extmodel.SkExt1RufLogNumber = tmp.getSelectedValue();
                    break;
                case 1:
                    extmodel.SkExt2RufLogNumber = tmp.getSelectedValue();
                    break;
                case 2:
                    extmodel.SkExt3RufLogNumber = tmp.getSelectedValue();
                    break;
                case 3:
                    extmodel.SkExt4RufLogNumber = tmp.getSelectedValue();
                    break;
                case 4:
                    extmodel.SkExt5RufLogNumber = tmp.getSelectedValue();
                    break;
                case 5:
                    extmodel.SkExt6RufLogNumber = tmp.getSelectedValue();
                    break;
                case 6:
                    extmodel.SkExt7RufLogNumber = tmp.getSelectedValue();
                    break;
                case 7:
                    extmodel.SkExt8RufLogNumber = tmp.getSelectedValue();
                    break;
            }
            // Recomputes the visibility from the updated model, so setting the last non-empty slot
            // to an empty value hides the info text again.
            showInfotextWennEinValueVergebenIst();
        }

        /// <summary>
        /// Ist der Wert leer, wird der Fallback-Text aus den Ressourcen zurückgegeben.
        /// </summary>
        /// <param name="valueforFallback"></param>
        /// <returns>Fallback-Text oder valueforFallback, wenn nicht leer</returns>
        private string setCCorrectFallback(string valueforFallback)
        {
            // For example, null or an empty string yields ViewUIStrings.ECS30, while any other
            // string, including whitespace, is returned unchanged.
            return String.IsNullOrEmpty(valueforFallback) ? ViewUIStrings.ECS30 : valueforFallback;
        }


        /// <summary>
        /// Setzt die Visibility des Infotextes, sobald mindestens eine Taste belegt ist.
        /// </summary>
        private void showInfotextWennEinValueVergebenIst()
        {

            // The condition inside does not use the loop variable. With eight entries the same
            // result is assigned eight times; with an empty list the visibility is not touched.
            foreach (string var in rufLogicalNumbers)
            {
                // The info text is hidden only when all eight SkExt values are null or empty; any
                // one assigned value makes it visible. The result is also stored in the project
                // manager singleton's ShowECBrückenInfotext, where other code can read it.
                if (string.IsNullOrEmpty(extmodel.SkExt1RufLogNumber)
                    && string.IsNullOrEmpty(extmodel.SkExt2RufLogNumber)
                    && string.IsNullOrEmpty(extmodel.SkExt3RufLogNumber)
                    && string.IsNullOrEmpty(extmodel.SkExt4RufLogNumber)
                    && string.IsNullOrEmpty(extmodel.SkExt5RufLogNumber)
                    && string.IsNullOrEmpty(extmodel.SkExt6RufLogNumber)
        && string.IsNullOrEmpty(extmodel.SkExt7RufLogNumber)
                    && string.IsNullOrEmpty(extmodel.SkExt8RufLogNumber))
                {
                    ShowInfoText = Visibility.Hidden;
                    XMLProjectdataManager.Instance.ShowECBrückenInfotext = ShowInfoText;
                }
                else
                {
                    ShowInfoText = Visibility.Visible;
                    XMLProjectdataManager.Instance.ShowECBrückenInfotext = ShowInfoText;
                }
            }

        }

        #endregion

    }
}
