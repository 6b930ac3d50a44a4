/*
 * Holds one card entry of the ELM access list: a card identifier, a description, eight
 * switch-contact flags, four lock flags, a block flag, its position in the entry list and its
 * entry number. Almost every setter ends in saveItemWhenValidKartenKennung, which writes the whole
 * object to the temporary project XML through the shared XMLProjectdataManager whenever
 * ItemCanBeSaved is true, so edits persist as they happen. ItemCanBeSaved is the validity gate:
 * the card identifier must not occur twice among the stored ELM entries and must be at least
 * Globals.KartenKennungMaxChar characters long. The constructors assign backing fields directly
 * and then run that check, so building an entry does not write it, with the exception of the XML
 * constructor. setSchaltkontakteEnable and setSchleusenEnable read the project's contacts and
 * locks to decide which checkboxes may be used, and disabling one also clears its flag.
 */
using System;
using ZalnoZo.ViewModel.Zutrittskontrolle;
using System.ComponentModel;
using ZalnoZo.DataAccess;
using ZalnoZo.Helpers;
using ZalnoZo.Resources;
using System.Xml;
using ZalnoZo.Data;
using ZalnoZo.Model.EC;

namespace ZalnoZo.Model.Zutrittskontrolle.ELM
{
    /// <summary>
    /// Bindable view of a single card entry; each property change is raised through
    /// OnPropertyChanged from the base class, and writes to the temporary XML depend on the
    /// ItemCanBeSaved flag.
    /// </summary>
    public class ELMKartenEintragModel : MainModelNotificationClass
    {
        #region Membervariables

        /// <summary>
        /// Shared singleton; every validation, the description check and every save go through it
        /// against the temporary XML, not the final project file.
        /// </summary>
        XMLProjectdataManager _projectManager = XMLProjectdataManager.Instance;

        /// <summary>
        /// Starts as true, so an entry whose identifier was never validated is treated as savable
        /// until one of the validation methods runs.
        /// </summary>
        bool itemCanBeSaved = true;
        /// <summary>
        /// Set by the parameterised constructors; the class itself only stores it and hands it out
        /// through IsNewRecordAfterECRead.
        /// </summary>
        bool isNewRecordAfterECRead;


        /// <summary>
        /// Message text shown for the entry; ItemCanBeSaved clears it whenever the entry becomes
        /// savable again.
        /// </summary>
        string _hinweisText = "";

        //Index des ELM-Eintrages in der Einträge !WICHTIG
        int index = -1;


        /// <summary>
        /// Entry number shown in EintragsnummerText; it is distinct from index, which is the
        /// entry's position in the list.
        /// </summary>
        int _eintragsnummer = Globals.EinträgeNummerDefault;


        string _KartenNummer = "";

        string _Beschreibung = "";

        /// <summary>
        /// Enable flags say whether the matching contact or lock is active for ELM in the project;
        /// they are filled by setSchaltkontakteEnable and setSchleusenEnable.
        /// </summary>
        bool _EnableSK1 = false;
        bool _EnableSK2 = false;
        bool _EnableSK3 = false;
        bool _EnableSK4 = false;
        bool _EnableSK5 = false;
        bool _EnableSK6 = false;
        bool _EnableSK7 = false;
        bool _EnableSK8 = false;
        bool _EnableSchleuseA = false;
        bool _EnableSchleuseB = false;
        bool _EnableSchleuseC = false;
        bool _EnableSchleuseD = false;

        /// <summary>
        /// Checked flags are the entry's actual settings that get saved and printed by ToString.
        /// </summary>
        bool _isSK1Checked = false;
        bool _isSK2Checked = false;
        bool _isSK3Checked = false;
        bool _isSK4Checked = false;
        bool _isSK5Checked = false;
        bool _isSK6Checked = false;
        bool _isSK7Checked = false;
        bool _isSK8Checked = false;
        bool _isSchleuseAChecked = false;
        bool _isSchleuseBChecked = false;
        bool _isSchleuseCChecked = false;
        bool _isSchleuseDChecked = false;

        bool _IssperreMitEingangChecked = false;
        #endregion

        #region Properties

        public bool IsNewRecordAfterECRead
        {
            get { return isNewRecordAfterECRead; }
            set { isNewRecordAfterECRead = value; }
        }


        /// <summary>
        /// Loads the ELM entries from the temporary XML on every read, so the result follows the
        /// current stored state; it is true only when the entry is savable and at least one entry
        /// is already stored.
        /// </summary>
        public bool IsBeschreibungEnable
        {
            get
            {
                if ((this.ItemCanBeSaved) 
                    && (!_projectManager.ladeELMKartenEinträge(Globals.XMLTypes.tempXML).isEmpty()))
                {
                    return true;
                }
                else return false;
            }
        }

        public bool ItemCanBeSaved
        {
            get
            {
                return itemCanBeSaved;
            }
            // Notifies EintragsnummerText as well because that text switches between the confirmed
            // and the open resource string according to this flag. Setting false leaves any
            // existing HinweisText in place; only true clears it.
            set
            {
                itemCanBeSaved = value;
                if (value == true)
                {
                    this.HinweisText = "";
                }
                OnPropertyChanged("ItemCanBeSaved");
                OnPropertyChanged("EintragsnummerText");
            }
        }

        public string HinweisText
        {
            get
            {
                return _hinweisText;
            }
            set
            {
                _hinweisText = value;
                OnPropertyChanged("HinweisText");
            }
        }

        public int Index
        {
            get
            {
                return index;
            }
            // Saves after the change, so assigning an index to a savable entry writes it to the
            // XML at once.
            set
            {
                index = value;
                OnPropertyChanged("Index");
                saveItemWhenValidKartenKennung();
            }
        }

        /// <summary>
        /// Read side of the entry number; writes go through SetEintragsnummer, which also notifies
        /// and saves.
        /// </summary>
        public int getEintragsnummer
        {
            get
            {
                return _eintragsnummer;
            }
        }

        /// <summary>
        /// Example: entry number 5 on a savable entry gives "5 -- " followed by the confirmed
        /// resource text; on an invalid entry the open text is used instead.
        /// </summary>
        public string EintragsnummerText
        {
            get
            {
                if (ItemCanBeSaved == true)
                {
                    return _eintragsnummer + " -- " + ZalnoZo.Resources.ViewUIStrings.ECELMFPMEintragBestätigt;
                }
                else
                {
                    return _eintragsnummer + " -- " + ZalnoZo.Resources.ViewUIStrings.ECELMFPMEintragOffen;
                }
            }
        }
        /// <summary>
        /// Write-only counterpart of getEintragsnummer; it raises EintragsnummerText, not a
        /// notification of its own name, and then saves if allowed.
        /// </summary>
        public int SetEintragsnummer
        {
            set
            {
                _eintragsnummer = value;

                OnPropertyChanged("EintragsnummerText");
                saveItemWhenValidKartenKennung();
            }
        }

        public string KartenNummer
        {
            get { return _KartenNummer; }
            // Assigning the same identifier again does nothing, so no validation and no save
            // happen.
            set
            {
                if (value != _KartenNummer)
                {
                    // Validation runs on the incoming value before the field changes, so
                    // ItemCanBeSaved already reflects the new identifier when the save on the
                    // following lines checks it.
                    saveItemWhenValideKartenNummer(value);
                    _KartenNummer = value;
                    saveItemWhenValidKartenKennung();
                    OnPropertyChanged("KartenNummer");
                }
            }
        }

        public string Beschreibung
        {
            get { return _Beschreibung; }
            set
            {
                _Beschreibung = value;
                OnPropertyChanged("Beschreibung");
                saveItemWhenValidKartenKennung();
            }
        }




        #region BUTTON ENABLE

        /// <summary>
        /// Each Enable setter writes the checked backing field directly when it turns off, so the
        /// checkbox flag is cleared without an IsSKnChecked notification and without a save.
        /// Turning it on leaves the checked flag as it was.
        /// </summary>
        public bool EnableSK1
        {
            get { return _EnableSK1; }
            set
            {
                _EnableSK1 = value;
                if (value == false)
                {
                    this._isSK1Checked = value;
                }
                OnPropertyChanged("EnableSK1");
            }
        }

        public bool EnableSK2
        {
            get { return _EnableSK2; }
            set
            {
                _EnableSK2 = value;
                if (value == false)
                {
                    this._isSK2Checked = value;
                }
                OnPropertyChanged("EnableSK2");
            }
        }

        public bool EnableSK3
        {
            get { return _EnableSK3; }
            set
            {
                _EnableSK3 = value;
                if (value == false)
                {
                    this._isSK3Checked = value;
                }
                OnPropertyChanged("EnableSK3");
            }
        }

        public bool EnableSK4
        {
            get { return _EnableSK4; }
            set
            {
                _EnableSK4 = value;
                if (value == false)
                {
                    this._isSK4Checked = value;
                }
                OnPropertyChanged("EnableSK4");
            }
        }

        public bool EnableSK5
        {
            get { return _EnableSK5; }
            set
            {
                _EnableSK5 = value;
                if (value == false)
                {
                    this._isSK5Checked = value;
                }
                OnPropertyChanged("EnableSK5");
            }
        }

        public bool EnableSK6
        {
            get { return _EnableSK6; }
            set
            {
                _EnableSK6 = value;
                if (value == false)
                {
                    this._isSK6Checked = value;
                }
                OnPropertyChanged("EnableSK6");
            }
        }

        public bool EnableSK7
        {
            get { return _EnableSK7; }
            set
            {
                _EnableSK7 = value;
                if (value == false)
                {
                    this._isSK7Checked = value;
                }
                OnPropertyChanged("EnableSK7");
            }
        }

        public bool EnableSK8
        {
            get { return _EnableSK8; }
            set
            {
                _EnableSK8 = value;
                if (value == false)
                {
                    this._isSK8Checked = value;
                }
                OnPropertyChanged("EnableSK8");
            }
        }




        public bool EnableSchleuseA
        {
            get { return _EnableSchleuseA; }
            set
            {
                _EnableSchleuseA = value;
                if (value == false)
                {
                    this._isSchleuseAChecked = value;
                }
                OnPropertyChanged("EnableSchleuseA");
            }
        }

        public bool EnableSchleuseB
        {
            get { return _EnableSchleuseB; }
            set
            {
                _EnableSchleuseB = value;
                if (value == false)
                {
                    this._isSchleuseBChecked = value;
                }
                OnPropertyChanged("EnableSchleuseB");
            }
        }

        public bool EnableSchleuseC
        {
            get { return _EnableSchleuseC; }
            set
            {
                _EnableSchleuseC = value;
                if (value == false)
                {
                    this._isSchleuseCChecked = value;
                }
                OnPropertyChanged("EnableSchleuseC");
            }
        }

        public bool EnableSchleuseD
        {
            get { return _EnableSchleuseD; }
            set
            {
                _EnableSchleuseD = value;
                if (value == false)
                {
                    this._isSchleuseDChecked = value;
                }
                OnPropertyChanged("EnableSchleuseD");
            }
        }

        public ELMKartenEintragModel Self
        {
            get
            {
                return this;
            }
        }

        #endregion

        #region CHECKED CHECKBOX

        /// <summary>
        /// Each checked setter notifies and then saves the whole entry if ItemCanBeSaved is true;
        /// an invalid identifier means the change stays only in memory.
        /// </summary>
        public bool IsSK1Checked
        {
            get
            {
                return _isSK1Checked;
            }
            set
            {
                _isSK1Checked = value;
                OnPropertyChanged("IsSK1Checked");
                saveItemWhenValidKartenKennung();
            }
        }

        public bool IsSK2Checked
        {
            get
            {
                return _isSK2Checked;
            }
            set
            {
                _isSK2Checked = value;
                OnPropertyChanged("IsSK2Checked");
                saveItemWhenValidKartenKennung();
            }
        }

        public bool IsSK3Checked
        {
            get
            {
                return _isSK3Checked;
            }
            set
            {
                _isSK3Checked = value;
                OnPropertyChanged("IsSK3Checked");
                saveItemWhenValidKartenKennung();
            }
        }

        public bool IsSK4Checked
        {
            get
            {
                return _isSK4Checked;
            }
            set
            {
                _isSK4Checked = value;
                OnPropertyChanged("IsSK4Checked");
                saveItemWhenValidKartenKennung();
            }
        }

        public bool IsSK5Checked
        {
            get
            {
                return _isSK5Checked;
            }
            set
            {
                _isSK5Checked = value;
                OnPropertyChanged("IsSK5Checked");
                saveItemWhenValidKartenKennung();
            }
        }

        public bool IsSK6Checked
        {
            get
            {
                return _isSK6Checked;
            }
            set
            {
                _isSK6Checked = value;
                OnPropertyChanged("IsSK6Checked");
                saveItemWhenValidKartenKennung();
            }
        }

        public bool IsSK7Checked
        {
            get
            {
                return _isSK7Checked;
            }
            set
            {
                _isSK7Checked = value;
                OnPropertyChanged("IsSK7Checked");
                saveItemWhenValidKartenKennung();
            }
        }

        public bool IsSK8Checked
        {
            get
            {
                return _isSK8Checked;
            }
            set
            {
                _isSK8Checked = value;
                OnPropertyChanged("IsSK8Checked");
                saveItemWhenValidKartenKennung();
            }
        }

        public bool IsSchleuseAChecked
        {
            get
            {
                return _isSchleuseAChecked;
            }
            set
            {
                _isSchleuseAChecked = value;
                OnPropertyChanged("IsSchleuseAChecked");
                saveItemWhenValidKartenKennung();
            }
        }

        public bool IsSchleuseBChecked
        {
            get
            {
                return _isSchleuseBChecked;
            }
            set
            {
                _isSchleuseBChecked = value;
                OnPropertyChanged("IsSchleuseBChecked");
                saveItemWhenValidKartenKennung();
            }
        }

        public bool IsSchleuseCChecked
        {
            get
            {
                return _isSchleuseCChecked;
            }
            set
            {
                _isSchleuseCChecked = value;
                OnPropertyChanged("IsSchleuseCChecked");
                saveItemWhenValidKartenKennung();
            }
        }

        public bool IsSchleuseDChecked
        {
            get
            {
                return _isSchleuseDChecked;
            }
            set
            {
                _isSchleuseDChecked = value;
                OnPropertyChanged("IsSchleuseDChecked");
                saveItemWhenValidKartenKennung();
            }
        }

        /// <summary>
        /// Block flag; the XML constructor reads it from the "sperre" attribute and ToString prints
        /// it under "Speere".
        /// </summary>
        public bool IsSperreMitEingangChecked
        {
            get
            {
                return this._IssperreMitEingangChecked;
            }
            set
            {
                this._IssperreMitEingangChecked = value;
                OnPropertyChanged("IsSperreMitEingangChecked");
                saveItemWhenValidKartenKennung();
            }
        }
        #endregion

        #endregion

        /// <summary>
        /// Public way to request a write; it is silently skipped while the entry is invalid.
        /// </summary>
        public void SaveItem()
        {
            saveItemWhenValidKartenKennung();
        }


        #region Konstruktoren Überladungen

        /// <summary>
        /// Leaves every field at its initializer, including index -1 and ItemCanBeSaved true, and
        /// runs no validation.
        /// </summary>
        public ELMKartenEintragModel()
        {

        }

        /// <summary>
        /// Fields are written directly so no save happens; only the identifier check runs, and it
        /// sets ItemCanBeSaved and notifies through the property.
        /// </summary>
        public ELMKartenEintragModel(string kartenKennung, int eintragsnummer, int index, string beschreibung)
        {
            isNewRecordAfterECRead = true;
            _KartenNummer = kartenKennung;
            this.index = index;
            _eintragsnummer = eintragsnummer;
            _Beschreibung = beschreibung;
            setFlagWhenKartenKennungIsIncorrect();
        }


        /// <summary>
        /// Same as the overload with a description, but the description stays at the empty string.
        /// </summary>
        public ELMKartenEintragModel(string kartenKennung, int eintragsnummer, int index)
        {
            isNewRecordAfterECRead = true;
            _KartenNummer = kartenKennung;
            this.index = index;
            _eintragsnummer = eintragsnummer;
            setFlagWhenKartenKennungIsIncorrect();
        }


        /// <summary>
        /// Like the other constructors, fields are assigned directly so that constructing the entry
        /// does not save it.
        /// </summary>
        public ELMKartenEintragModel(string kartenKennung, int eintragsnummer, int index, string beschreibung, bool sk1, bool sk2, bool sk3, bool sk4, bool sk5, bool sk6, bool sk7, bool sk8, bool schleuA, bool schleuB, bool schleuC, bool schleuD, bool IsSperreMitEingangChecked)
        {
            // The identifier check runs before index and entry number are assigned; this is
            // harmless because setting ItemCanBeSaved only notifies and never saves.
            isNewRecordAfterECRead = true;
            _isSK1Checked = sk1;
            _isSK2Checked = sk2;
            _isSK3Checked = sk3;
            _isSK4Checked = sk4;
            _isSK5Checked = sk5;
            _isSK6Checked = sk6;
            _isSK7Checked = sk7;
            _isSK8Checked = sk8;
            _isSchleuseAChecked = schleuA;
            _isSchleuseBChecked = schleuB;
            _isSchleuseCChecked = schleuC;
            _isSchleuseDChecked = schleuD;
            _IssperreMitEingangChecked = IsSperreMitEingangChecked;
            _Beschreibung = beschreibung;
            _KartenNummer = kartenKennung;
            setFlagWhenKartenKennungIsIncorrect();
            this.index = index;
            _eintragsnummer = eintragsnummer;
        }


        /// <summary>
        /// Builds an entry from a stored XML element, which must have a "Beschreibung" child and
        /// the attributes kartennummer, sk1 to sk8, schleu1 to schleu4, sperre and index. Unlike
        /// the other constructors it ends with the Index and SetEintragsnummer property setters.
        /// Since no identifier check runs here, ItemCanBeSaved is still its initial true, and each
        /// of the two setters writes the entry to the XML.
        /// </summary>
        public ELMKartenEintragModel(XmlNode ELMEintrag, int eintragsnummer)
        {
            // The contact and lock lists are loaded here but their results are not kept by this
            // constructor.
            _projectManager.ladeSchaltkontakte(Globals.XMLTypes.tempXML);
            _projectManager.ladeSchleusen(Globals.XMLTypes.tempXML);
            _Beschreibung = ELMEintrag["Beschreibung"].InnerText;
            // An empty stored identifier is replaced by the entry number as text; for example,
            // entry number 12 becomes the identifier "12".
            if (ELMEintrag.Attributes["kartennummer"].Value == "")
            {
                _KartenNummer = eintragsnummer.ToString();
            }
            else
            {
                _KartenNummer = ELMEintrag.Attributes["kartennummer"].Value;
            }

            _isSK1Checked = GlobalHelpers.stringtoBool(ELMEintrag.Attributes["sk1"].Value);
            _isSK2Checked = GlobalHelpers.stringtoBool(ELMEintrag.Attributes["sk2"].Value);
            _isSK3Checked = GlobalHelpers.stringtoBool(ELMEintrag.Attributes["sk3"].Value);
            _isSK4Checked = GlobalHelpers.stringtoBool(ELMEintrag.Attributes["sk4"].Value);
            _isSK5Checked = GlobalHelpers.stringtoBool(ELMEintrag.Attributes["sk5"].Value);
            _isSK6Checked = GlobalHelpers.stringtoBool(ELMEintrag.Attributes["sk6"].Value);
            _isSK7Checked = GlobalHelpers.stringtoBool(ELMEintrag.Attributes["sk7"].Value);
            _isSK8Checked = GlobalHelpers.stringtoBool(ELMEintrag.Attributes["sk8"].Value);
            _isSchleuseAChecked = GlobalHelpers.stringtoBool(ELMEintrag.Attributes["schleu1"].Value);
            _isSchleuseBChecked = GlobalHelpers.stringtoBool(ELMEintrag.Attributes["schleu2"].Value);
            _isSchleuseCChecked = GlobalHelpers.stringtoBool(ELMEintrag.Attributes["schleu3"].Value);
            _isSchleuseDChecked = GlobalHelpers.stringtoBool(ELMEintrag.Attributes["schleu4"].Value);
            _IssperreMitEingangChecked = GlobalHelpers.stringtoBool(ELMEintrag.Attributes["sperre"].Value);
            // The index attribute must hold an integer string; Convert.ToInt32 throws a
            // FormatException otherwise.
            this.Index = Convert.ToInt32(ELMEintrag.Attributes["index"].Value);
            this.SetEintragsnummer = eintragsnummer;
        }

        #endregion



        #region Schaltkontakte und Schleusen aus Projektdaten laden

        /// <summary>
        /// Expects at least eight contacts, with positions 0 to 7 mapping to SK1 to SK8; a shorter
        /// list makes the BindingList indexer throw ArgumentOutOfRangeException. Any contact
        /// reported inactive for ELM also clears the matching checked flag through EnableSKn.
        /// </summary>
        public void setSchaltkontakteEnable()
        {
            BindingList<SchaltkontaktModel> schaltkontakteList = _projectManager.ladeSchaltkontakte(Globals.XMLTypes.tempXML);
            this.EnableSK1 = schaltkontakteList[0].isAktivForELM();
            this.EnableSK2 = schaltkontakteList[1].isAktivForELM();
            this.EnableSK3 = schaltkontakteList[2].isAktivForELM();
            this.EnableSK4 = schaltkontakteList[3].isAktivForELM();
            this.EnableSK5 = schaltkontakteList[4].isAktivForELM();
            this.EnableSK6 = schaltkontakteList[5].isAktivForELM();
            this.EnableSK7 = schaltkontakteList[6].isAktivForELM();
            this.EnableSK8 = schaltkontakteList[7].isAktivForELM();
        }

        /// <summary>
        /// Same scheme for the locks: positions 0 to 3 map to lock A to D, so at least four locks
        /// are needed.
        /// </summary>
        public void setSchleusenEnable()
        {
            BindingList<SchleuseModel> schleusenList = _projectManager.ladeSchleusen(Globals.XMLTypes.tempXML);
            this.EnableSchleuseA = schleusenList[0].isAktivForELM();
            this.EnableSchleuseB = schleusenList[1].isAktivForELM();
            this.EnableSchleuseC = schleusenList[2].isAktivForELM();
            this.EnableSchleuseD = schleusenList[3].isAktivForELM();
        }
                
        #endregion

        #region Speicher und Update Funktionen

        /// <summary>
        /// Validates a proposed identifier that has not been stored yet; duplicate or too short
        /// means not savable. Example: if the limit were 8, a 6-character identifier is rejected
        /// even when it is unique.
        /// </summary>
        private void saveItemWhenValideKartenNummer(string kartenNummer)
        {
            if ((_projectManager.ladeELMKartenEinträge(Globals.XMLTypes.tempXML).checkForDoubleKartenKennunggetBool(kartenNummer)) || (kartenNummer.Length < Globals.KartenKennungMaxChar))
            {
                ItemCanBeSaved = false;
            }
            else
            {
                ItemCanBeSaved = true;
            }
        }

        /// <summary>
        /// Lets a caller supply the duplicate result it already has, so the entries are not
        /// reloaded from XML; only the length rule is checked here, against the current field.
        /// </summary>
        public void setFlagWhenKartenKennungIsIncorrect(bool isDouble)
        {
            if ((isDouble) || (_KartenNummer.Length < Globals.KartenKennungMaxChar))
            {
                ItemCanBeSaved = false;
            }
            else
            {
                ItemCanBeSaved = true;
            }
        }

        /// <summary>
        /// Same rule as the overload, but the duplicate test loads the ELM entries from the
        /// temporary XML and checks the stored identifier.
        /// </summary>
        public void setFlagWhenKartenKennungIsIncorrect()
        {
            if ((_projectManager.ladeELMKartenEinträge(Globals.XMLTypes.tempXML).checkForDoubleKartenKennunggetBool(_KartenNummer)) || (_KartenNummer.Length < Globals.KartenKennungMaxChar))
            {
                ItemCanBeSaved = false;
            }
            else
            {
                ItemCanBeSaved = true;
            }
        }
        /// <summary>
        /// Central save path used by nearly every setter. It raises IsBeschreibungEnable before
        /// writing, so bound views re-read that flag, and then hands the whole object to
        /// saveObjectinXML.
        /// </summary>
        private void saveItemWhenValidKartenKennung()
        {
            if (ItemCanBeSaved == true)
            {
                OnPropertyChanged("IsBeschreibungEnable");
                _projectManager.saveObjectinXML(this);
            }
        }
        #endregion


        #region Override ToString (für TESTZWECKE)
        /// <summary>
        /// Builds a one-line text dump of the entry's state.
        /// </summary>
        public override string ToString()
        {
            string result = "";
            // At log level Info or higher only the short type name is used, otherwise the
            // namespace-qualified name; for example "ELMKartenEintragModel: " versus
            // "ZalnoZo.Model.Zutrittskontrolle.ELM.ELMKartenEintragModel: ".
            if (Globals.APPLOGLEVEL >= Globals.LogLevel.Info)
            {
                result = this.GetType().Name + ": ";
            }
            else
            {
                result = this.GetType().FullName + ": ";
            }
            result += "{Index: " + index.ToString() + "}";

            // The value printed under "Kartennummer" is the entry number, while the card
            // identifier appears under "Kartenkennung".
            result += "{Kartennummer: " + _eintragsnummer.ToString() + "}";
            result += "{Kartenkennung: " + this.KartenNummer.ToString() + "}";
            result += "{Beschreibung: " + _Beschreibung.ToString() + "}";
            result += "{SchleuseA: " + _isSchleuseAChecked.ToString() + "}";
            result += "{SchleuseB: " + _isSchleuseBChecked.ToString() + "}";
            result += "{SchleuseC: " + _isSchleuseCChecked.ToString() + "}";
            result += "{SchleuseD: " + _isSchleuseDChecked.ToString() + "}";
            result += "{SK1: " + _isSK1Checked.ToString() + "}";
            result += "{SK2: " + _isSK2Checked.ToString() + "}";
            result += "{SK3: " + _isSK3Checked.ToString() + "}";
            result += "{SK4: " + _isSK4Checked.ToString() + "}";
            result += "{SK5: " + _isSK5Checked.ToString() + "}";
            result += "{SK6: " + _isSK6Checked.ToString() + "}";
            result += "{SK7: " + _isSK7Checked.ToString() + "}";
            result += "{SK8: " + _isSK8Checked.ToString() + "}";
            result += "{Speere: " + this.IsSperreMitEingangChecked.ToString() + "}";

            return result;
        }

        #endregion

    }
}
