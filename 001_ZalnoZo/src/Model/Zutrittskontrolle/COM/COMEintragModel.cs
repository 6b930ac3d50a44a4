/*
 * Holds one COM access-list entry (code number, entry number, index, description, switch contacts
 * SK1 to SK8, Schleusen A to D and a Sperre flag) and writes itself to the project data as it
 * changes. Most setters notify and then call saveItemWhenValideCodeNumer, which hands the whole
 * object to the shared XMLProjectdataManager only while ItemCanBeSaved is true. ItemCanBeSaved
 * comes from code-number checks that load the existing COM entries from the temp XML and reject a
 * duplicate or empty code. setSchaltkontakteEnable and setSchleusenEnable read which contacts are
 * active and clear checks on inactive ones.
 */
using ZalnoZo.Data;
using ZalnoZo.ViewModel.Zutrittskontrolle;
using System;
using System.Xml;

namespace ZalnoZo.Model.Zutrittskontrolle.COM
{
    public class COMEintragModel : MainModelNotificationClass
    {
        #region Membervariables
        /// <summary>
        /// Taken from the manager's Instance property in the field initializer, which runs before
        /// any constructor body, so every constructor and check can already use it.
        /// </summary>
        private DataAccess.XMLProjectdataManager _projectManager = DataAccess.XMLProjectdataManager.Instance;


        /// <summary>
        /// Set to true only by the three constructors that take values directly; the XML and
        /// parameterless constructors leave it false, and the class itself never branches on it.
        /// </summary>
        private bool isNewRecordAfterECRead = false;
        public bool IsNewRecordAfterECRead
        {
            get { return isNewRecordAfterECRead; }
            set { isNewRecordAfterECRead = value; }
        }
        
        
        /// <summary>
        /// Starts true, so a setter called before any check saves at once. The setter keeps
        /// HinweisText in step: empty when saving is allowed, the ECS36 resource text when not.
        /// </summary>
        private bool itemCanBeSaved = true;
        public bool ItemCanBeSaved
        {
            get { return itemCanBeSaved; }
            set {
                itemCanBeSaved = value; 
                if(value)
                    HinweisText = "";
                else
                    HinweisText = Resources.ViewUIStrings.ECS36;
                OnPropertyChanged("ItemCanBeSaved");
            }
        }

        /// <summary>
        /// Written by ItemCanBeSaved; setting it directly does not change whether the item is
        /// saved.
        /// </summary>
        private string _hinweisText = "";
        public string HinweisText
        {
            get { return _hinweisText; }
            set { _hinweisText = value;
                OnPropertyChanged("HinweisText");
            }
        }



        private int index = -1;
        public int Index
        {
            get { return index; }
            // Changing the index notifies and then saves, so the new position is persisted only
            // when the code number passed its last check.
            set { index = value; OnPropertyChanged("Index"); saveItemWhenValideCodeNumer(); }
        }

        /// <summary>
        /// Keeps Globals.EinträgeNummerDefault until a constructor or SetEintragsnummer replaces
        /// it.
        /// </summary>
        private int _eintragsnummer = Globals.EinträgeNummerDefault;
        public int getEintragsnummer
        {
            get { return _eintragsnummer; }
        }
        public string EintragsnummerText
        {
            // Built on each read from the resource prefix, a space and the number, e.g. entry 5
            // gives the prefix followed by " 5".
            get { return Resources.ViewUIStrings.RCDIMDRMCOM1 + " " + _eintragsnummer; }
        }
        /// <summary>
        /// Write-only counterpart to getEintragsnummer; it notifies EintragsnummerText, the only
        /// readable view that changes, and then saves.
        /// </summary>
        public int SetEintragsnummer
        {
            set { _eintragsnummer = value; OnPropertyChanged("EintragsnummerText"); saveItemWhenValideCodeNumer(); }
        }

        private string _CodeNummer = "";
        public string CodeNummer
        {
            get { return _CodeNummer; }
            set
            {
                // Assigning the same text again does nothing, so no check, save or notification
                // runs.
                if (value != _CodeNummer)
                {
                    // The duplicate check runs on the new value before it is stored and sets
                    // ItemCanBeSaved; this overload tests only for duplicates, not for an empty
                    // code.
                    saveItemWhenValideCodeNumer(value);
                    _CodeNummer = value;
                    // Saves only if the check above allowed it, so a duplicate code stays out of
                    // the XML while the model still holds it and HinweisText shows the warning.
                    saveItemWhenValideCodeNumer();
                    OnPropertyChanged("CodeNummer");
                }
                    
            }
        }

        private string _Beschreibung = "";
        public string Beschreibung
        {
            get { return _Beschreibung; }
            set
            {
                // The save after the notification uses whatever ItemCanBeSaved the last code check
                // left.
                _Beschreibung = value;
                OnPropertyChanged("Beschreibung");
                saveItemWhenValideCodeNumer();
            }
        }

        #region Schaltkontakte

        private bool _EnableSK1 = false;
        public bool EnableSK1
        {
            get { return _EnableSK1; }
            set
            {
                _EnableSK1 = value;
                // Disabling a contact clears its checked flag through the backing field, so
                // IsSK1Checked raises no notification and nothing is saved here; SK2 to SK8 and
                // the Schleusen follow the same pattern.
                if (value == false)
                    _isSK1Checked = value;
                OnPropertyChanged("EnableSK1");
            }
        }

        private bool _EnableSK2 = false;
        public bool EnableSK2
        {
            get { return _EnableSK2; }
            set
            {
                _EnableSK2 = value;
                if (value == false)
                    _isSK2Checked = value;
                OnPropertyChanged("EnableSK2");
            }
        }

        private bool _EnableSK3 = false;
        public bool EnableSK3
        {
            get { return _EnableSK3; }
            set
            {
                _EnableSK3 = value;
                if (value == false)
                    _isSK3Checked = value;
                OnPropertyChanged("EnableSK3");
            }
        }

        private bool _EnableSK4 = false;
        public bool EnableSK4
        {
            get { return _EnableSK4; }
            set
            {
                _EnableSK4 = value;
                if (value == false)
                    _isSK4Checked = value;
                OnPropertyChanged("EnableSK4");
            }
        }

        private bool _EnableSK5 = false;
        public bool EnableSK5
        {
            get { return _EnableSK5; }
            set
            {
                _EnableSK5 = value;
                if (value == false)
                    _isSK5Checked = value;
                OnPropertyChanged("EnableSK5");
            }
        }

        private bool _EnableSK6 = false;
        public bool EnableSK6
        {
            get { return _EnableSK6; }
            set
            {
                _EnableSK6 = value;
                if (value == false)
                    _isSK6Checked = value;
                OnPropertyChanged("EnableSK6");
            }
        }

        private bool _EnableSK7 = false;
        public bool EnableSK7
        {
            get { return _EnableSK7; }
            set
            {
                _EnableSK7 = value;
                if (value == false)
                    _isSK7Checked = value;
                OnPropertyChanged("EnableSK7");
            }
        }

        private bool _EnableSK8 = false;
        public bool EnableSK8
        {
            get { return _EnableSK8; }
            set
            {
                _EnableSK8 = value;
                if (value == false)
                    _isSK8Checked = value;
                OnPropertyChanged("EnableSK8");
            }
        }
        #endregion
        
        #region Schleusen
        private bool _EnableSchleuseA = false;
        public bool EnableSchleuseA
        {
            get { return _EnableSchleuseA; }
            set
            {
                _EnableSchleuseA = value;
                if (value == false)
                    _isSchleuseAChecked = value;
                OnPropertyChanged("EnableSchleuseA");
            }
        }

        private bool _EnableSchleuseB = false;
        public bool EnableSchleuseB
        {
            get { return _EnableSchleuseB; }
            set
            {
                _EnableSchleuseB = value;
                if (value == false)
                    _isSchleuseBChecked = value;
                OnPropertyChanged("EnableSchleuseB");
            }
        }

        private bool _EnableSchleuseC = false;
        public bool EnableSchleuseC
        {
            get { return _EnableSchleuseC; }
            set
            {
                _EnableSchleuseC = value;
                if (value == false)
                    _isSchleuseCChecked = value;
                OnPropertyChanged("EnableSchleuseC");
            }
        }

        private bool _EnableSchleuseD = false;
        public bool EnableSchleuseD
        {
            get { return _EnableSchleuseD; }
            set
            {
                _EnableSchleuseD = value;

                if (value == false)
                    _isSchleuseDChecked = value;
                OnPropertyChanged("EnableSchleuseD");
            }
        }

        #endregion
        #region Setter und Getter
        /// <summary>
        /// Each IsSK and IsSchleuse setter follows one order: store, notify, then save if the code
        /// number is valid.
        /// </summary>
        private bool _isSK1Checked = false;
        public bool IsSK1Checked
        {
            get { return _isSK1Checked; }
            set { _isSK1Checked = value; 
                OnPropertyChanged("IsSK1Checked");
                saveItemWhenValideCodeNumer();
            }
        }

       
        private bool _isSK2Checked = false;
        public bool IsSK2Checked
        {
            get { return _isSK2Checked; }
            set { _isSK2Checked = value; 
                OnPropertyChanged("IsSK2Checked");
                saveItemWhenValideCodeNumer();
            }
        }

        private bool _isSK3Checked = false;
        public bool IsSK3Checked
        {
            get { return _isSK3Checked; }
            set { _isSK3Checked = value; 
                OnPropertyChanged("IsSK3Checked");
                saveItemWhenValideCodeNumer();
            }
        }
        private bool _isSK4Checked = false;
        public bool IsSK4Checked
        {
            get { return _isSK4Checked; }
            set { _isSK4Checked = value; 
                OnPropertyChanged("IsSK4Checked");
                saveItemWhenValideCodeNumer();
            }
        }

        private bool _isSK5Checked = false;
        public bool IsSK5Checked
        {
            get { return _isSK5Checked; }
            set { _isSK5Checked = value; 
                OnPropertyChanged("IsSK5Checked");
                saveItemWhenValideCodeNumer();
            }
        }

        private bool _isSK6Checked = false;
        public bool IsSK6Checked
        {
            get { return _isSK6Checked; }
            set { _isSK6Checked = value; 
                OnPropertyChanged("IsSK6Checked");
                saveItemWhenValideCodeNumer();
            }
        }

        private bool _isSK7Checked = false;
        public bool IsSK7Checked
        {
            get { return _isSK7Checked; }
            set { _isSK7Checked = value; 
                OnPropertyChanged("IsSK7Checked");
                saveItemWhenValideCodeNumer();
            }
        }

        

        private bool _isSK8Checked = false;
        public bool IsSK8Checked
        {
            get { return _isSK8Checked; }
            set { _isSK8Checked = value; 
                OnPropertyChanged("IsSK8Checked");
                saveItemWhenValideCodeNumer();
            }
        }

        private bool _isSchleuseAChecked = false;
        public bool IsSchleuseAChecked
        {
            get { return _isSchleuseAChecked; }
            set {
                _isSchleuseAChecked = value; 
                OnPropertyChanged("IsSchleuseAChecked");
                saveItemWhenValideCodeNumer();
            }
        }

        private bool _isSchleuseBChecked = false;
        public bool IsSchleuseBChecked
        {
            get { return _isSchleuseBChecked; }
            set { _isSchleuseBChecked = value; 
                OnPropertyChanged("IsSchleuseBChecked");
                saveItemWhenValideCodeNumer();
            }
        }
        

        private bool _isSchleuseCChecked = false;
        public bool IsSchleuseCChecked
        {
            get { return _isSchleuseCChecked; }
            set { _isSchleuseCChecked = value; 
                OnPropertyChanged("IsSchleuseCChecked");
                saveItemWhenValideCodeNumer();
            }
        }

        private bool _isSchleuseDChecked = false;
        public bool IsSchleuseDChecked
        {
            get { return _isSchleuseDChecked; }
            set { _isSchleuseDChecked = value; 
                OnPropertyChanged("IsSchleuseDChecked");
                saveItemWhenValideCodeNumer();
            }
        }

        /// <summary>
        /// Read from the sperre attribute when loading from XML and printed by ToString under the
        /// label Speere.
        /// </summary>
        private bool _IssperreMitEingangChecked = false;
        public bool IsSperreMitEingangChecked
        {
            get { return _IssperreMitEingangChecked; }
            set { _IssperreMitEingangChecked = value; 
                OnPropertyChanged("IsSperreMitEingangChecked");
                saveItemWhenValideCodeNumer();
            }
        }
        #endregion

        #endregion

        #region Methoden

        /// <summary>
        /// Public entry point for the same conditional save the setters use; it writes nothing
        /// while ItemCanBeSaved is false.
        /// </summary>
        public void SaveItem()
        {
            saveItemWhenValideCodeNumer();
        }

        /// <summary>
        /// Runs no check, so ItemCanBeSaved stays true and any setter other than CodeNummer saves
        /// at once, even with an empty code.
        /// </summary>
        public COMEintragModel()
        {

        }

        public COMEintragModel(string codenummer,int eintragsnummer,int index, string beschreibung)
        {
            isNewRecordAfterECRead = true;
            this._CodeNummer = codenummer;
            this.index = index;
            _eintragsnummer = eintragsnummer;
            this._Beschreibung = beschreibung;

            // Runs after the fields are set, since it reads _CodeNummer and loads the current
            // entries to look for the same code; the result lands in ItemCanBeSaved and
            // HinweisText.
            setFlagWhenCodenummerIsIncorrect();
            
        }

        /// <summary>
        /// Same as the four-argument constructor but leaves the description empty.
        /// </summary>
        public COMEintragModel(string codenummer, int eintragsnummer, int index)
        {
            isNewRecordAfterECRead = true;
            this._CodeNummer = codenummer;
            this.index = index;
            _eintragsnummer = eintragsnummer;

            setFlagWhenCodenummerIsIncorrect();

        }

        public COMEintragModel(string codenummer,
            int eintragsnummer,
            int index,
            string beschreibung, 
            bool sk1,
            bool sk2,
            bool sk3,
            bool sk4,
            bool sk5,
            bool sk6,
            bool sk7,
            bool sk8,
            bool schleuA,
            bool schleuB,
            bool schleuC,
            bool schleuD,
            bool IsSperreMitEingangChecked)
        {
            // All values go to the backing fields, so nothing is saved while ItemCanBeSaved still
            // has its default true, before the code is validated.
            isNewRecordAfterECRead = true;
            this._isSK1Checked = sk1;
            this._isSK2Checked = sk2;
            this._isSK3Checked = sk3;
            this._isSK4Checked = sk4;
            this._isSK5Checked = sk5;
            this._isSK6Checked = sk6;
            this._isSK7Checked = sk7;
            this._isSK8Checked = sk8;
            this._isSchleuseAChecked = schleuA;
            this._isSchleuseBChecked = schleuB;
            this._isSchleuseCChecked = schleuC;
            this._isSchleuseDChecked = schleuD;
            this._IssperreMitEingangChecked= IsSperreMitEingangChecked;
            
            this._Beschreibung = beschreibung;
            this._CodeNummer = codenummer;

            setFlagWhenCodenummerIsIncorrect();


            // The check reads only _CodeNummer, so setting index and entry number after it does
            // not change its result.
            this.index = index;
            _eintragsnummer = eintragsnummer;

        }

        /// <summary>
        /// Loading from XML does not check for duplicates. The setter for SetEintragsnummer
        /// runs last and saves while ItemCanBeSaved is still true. Every
        /// listed attribute must be present, or the code throws.
        /// </summary>
        public COMEintragModel(XmlNode COMEintrag, int eintragsnummer)
        {
            // Requires a Beschreibung child element; its InnerText becomes the description.
            _Beschreibung = COMEintrag["Beschreibung"].InnerText;
            // An empty codeNummer attribute falls back to the entry number as text, e.g.
            // eintragsnummer 7 gives the code "7".
            if (COMEintrag.Attributes["codeNummer"].Value == "") // bei Leser und Elektronische Schlüssel der Fall
                _CodeNummer = eintragsnummer.ToString();
            else
                _CodeNummer = COMEintrag.Attributes["codeNummer"].Value;
            // Each flag string becomes a bool through GlobalHelpers.stringtoBool; the attributes
            // schleu1 to schleu4 map to Schleusen A to D.
            _isSK1Checked = Helpers.GlobalHelpers.stringtoBool(COMEintrag.Attributes["sk1"].Value);
            _isSK2Checked = Helpers.GlobalHelpers.stringtoBool(COMEintrag.Attributes["sk2"].Value);
            _isSK3Checked = Helpers.GlobalHelpers.stringtoBool(COMEintrag.Attributes["sk3"].Value);
            _isSK4Checked = Helpers.GlobalHelpers.stringtoBool(COMEintrag.Attributes["sk4"].Value);
            _isSK5Checked = Helpers.GlobalHelpers.stringtoBool(COMEintrag.Attributes["sk5"].Value);
            _isSK6Checked = Helpers.GlobalHelpers.stringtoBool(COMEintrag.Attributes["sk6"].Value);
            _isSK7Checked = Helpers.GlobalHelpers.stringtoBool(COMEintrag.Attributes["sk7"].Value);
            _isSK8Checked = Helpers.GlobalHelpers.stringtoBool(COMEintrag.Attributes["sk8"].Value);
            _isSchleuseAChecked = Helpers.GlobalHelpers.stringtoBool(COMEintrag.Attributes["schleu1"].Value);
            _isSchleuseBChecked = Helpers.GlobalHelpers.stringtoBool(COMEintrag.Attributes["schleu2"].Value);
            _isSchleuseCChecked = Helpers.GlobalHelpers.stringtoBool(COMEintrag.Attributes["schleu3"].Value);
            _isSchleuseDChecked = Helpers.GlobalHelpers.stringtoBool(COMEintrag.Attributes["schleu4"].Value);
            _IssperreMitEingangChecked = Helpers.GlobalHelpers.stringtoBool(COMEintrag.Attributes["sperre"].Value);
            // The index comes from the attribute, not from the eintragsnummer parameter, and
            // Convert.ToInt32 throws on a non-numeric value.
            index = Convert.ToInt32(COMEintrag.Attributes["index"].Value);
            SetEintragsnummer = eintragsnummer;
        }

        public void setSchaltkontakteEnable()
        {
            // Expects at least eight switch contacts from the temp XML; positions 0 to 7 map to
            // SK1 to SK8, and a shorter list throws.
            var SKS = _projectManager.ladeSchaltkontakte(Globals.XMLTypes.tempXML);
            EnableSK1 = SKS[0].isAktivForCOM();
            EnableSK2 = SKS[1].isAktivForCOM();
            EnableSK3 = SKS[2].isAktivForCOM();
            EnableSK4 = SKS[3].isAktivForCOM();
            EnableSK5 = SKS[4].isAktivForCOM();
            EnableSK6 = SKS[5].isAktivForCOM();
            EnableSK7 = SKS[6].isAktivForCOM();
            EnableSK8 = SKS[7].isAktivForCOM();
        }

        public void setSchleusenEnable()
        {
            // Same pattern for four Schleusen, positions 0 to 3 mapping to A to D; a shorter list
            // throws.
            var Schleusen = _projectManager.ladeSchleusen(Globals.XMLTypes.tempXML);
            EnableSchleuseA = Schleusen[0].isAktivForCOM();
            EnableSchleuseB = Schleusen[1].isAktivForCOM();
            EnableSchleuseC = Schleusen[2].isAktivForCOM();
            EnableSchleuseD = Schleusen[3].isAktivForCOM();
        }

        /// <summary>
        /// Takes the candidate code as a parameter so CodeNummer can check it before storing it; it
        /// only sets ItemCanBeSaved and saves nothing.
        /// </summary>
        private void saveItemWhenValideCodeNumer(string codenumber)
        {
            if(_projectManager.ladeECCOMEinträge(Globals.XMLTypes.tempXML).checkForDoubleCodeNumbersgetBool(codenumber))
            {
                ItemCanBeSaved = false;
                return;
            }
            ItemCanBeSaved = true;
        }

        /// <summary>
        /// Lets a caller that already knows whether the code is duplicated skip loading the
        /// entries; an empty code is rejected either way.
        /// </summary>
        public void setFlagWhenCodenummerIsIncorrect(bool isDouble)
        {
            if (isDouble ||string.IsNullOrEmpty(_CodeNummer))
            {
                ItemCanBeSaved = false;
                return;
            }
            ItemCanBeSaved = true;
        }

        public void setFlagWhenCodenummerIsIncorrect()
        {
            // Loads the COM entries from the temp XML on every call; a duplicate or empty code
            // sets ItemCanBeSaved to false, which also sets the warning text.
            if (_projectManager.ladeECCOMEinträge(Globals.XMLTypes.tempXML).checkForDoubleCodeNumbersgetBool(_CodeNummer) || string.IsNullOrEmpty(_CodeNummer))
            {
                ItemCanBeSaved = false;
                return;
            }
            ItemCanBeSaved = true;
        }

        private void saveItemWhenValideCodeNumer()
        {
            // Passes the whole object, so every setter that calls this writes all current values,
            // not just the one it changed.
            if (ItemCanBeSaved)
            {
                _projectManager.saveObjectinXML(this);
            }

        }

        public override string ToString()
        {
           
            string InPutClassName = "";
            // At Info level or above the short type name is used, below it the full name with
            // namespace.
            if (Globals.APPLOGLEVEL >= Globals.LogLevel.Info)
                InPutClassName = this.GetType().Name + ": ";
            else
                InPutClassName = this.GetType().FullName + ": ";

          
              // Produces one line of brace-wrapped pairs, e.g. "COMEintragModel: {Index:
              // 3}{Eintragsnummer: 5}{CodeNummer: 1234}..." followed by the description and every
              // flag.
              string tostring = InPutClassName + "{Index: " + index.ToString() + "}";
              tostring += "{Eintragsnummer: " + _eintragsnummer.ToString() + "}";
              tostring += "{CodeNummer: " + _CodeNummer.ToString() + "}";
                tostring += "{Beschreibung: " + _Beschreibung.ToString() + "}";
                tostring += "{SchleuseA: " + _isSchleuseAChecked.ToString() + "}";
                tostring += "{SchleuseB: " + _isSchleuseBChecked.ToString() + "}";
                tostring += "{SchleuseC: " + _isSchleuseCChecked.ToString() + "}";
                tostring += "{SchleuseD: " + _isSchleuseDChecked.ToString() + "}";
                tostring += "{SK1: " + _isSK1Checked.ToString() + "}";
                tostring += "{SK2: " + _isSK2Checked.ToString() + "}";
                tostring += "{SK3: " + _isSK3Checked.ToString() + "}";
                tostring += "{SK4: " + _isSK4Checked.ToString() + "}";
                tostring += "{SK5: " + _isSK5Checked.ToString() + "}";
                tostring += "{SK6: " + _isSK6Checked.ToString() + "}";
                tostring += "{SK7: " + _isSK7Checked.ToString() + "}";
                tostring += "{SK8: " + _isSK8Checked.ToString() + "}";
                tostring += "{Speere: " + IsSperreMitEingangChecked.ToString() + "}";
           

            return tostring;

        }
        #endregion

      
    }
}
