/*
 * Holds one entry that links a logical number to two pairs of display text lines, called "Vor" and
 * "Nach", plus eight per-DIM display flags and an optional call-centre route made of RC, KlemmeAn
 * and Klemme. It works as a bindable model: most public setters store the value, raise
 * OnPropertyChanged and then persist the whole object through the shared
 * XMLProjectdataManager.saveObjectinXML. The "Ausgewählte…" properties serve as selection front
 * ends for the route fields and call RefreshAllRCLists, which rebuilds the RC, KlemmenAn and
 * Klemmen lists from the temporary project XML. Three constructors create a blank entry, a new
 * numbered entry or an entry loaded from stored values or an XmlNode, and they write fields
 * directly, so mostly nothing is saved or checked while they run. The *_Für_Autogenerierung
 * setters also change fields without notifying or saving, so callers must save afterwards.
 */
using ZalnoZo.Data;
using ZalnoZo.DataAccess;
using ZalnoZo.Helpers;
using ZalnoZo.Model.Allgemein;
using ZalnoZo.Resources;
using ZalnoZo.ViewModel.Allgemein;
using ZalnoZo.ViewModel.Zutrittskontrolle;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Xml;

namespace ZalnoZo.Model.Rufkontrolle.RCDIM
{
    /// <summary>
    /// Derives from MainModelNotificationClass, which supplies the OnPropertyChanged calls used by
    /// every notifying setter.
    /// </summary>
    public class DIMServiceName : MainModelNotificationClass
    {
        //Alle Attribute des DRM-Eintrags
        private XMLProjectdataManager _projectmanager = XMLProjectdataManager.Instance;
        /// <summary>
        /// Shared singleton whose only use here is getRCHelper, where it supplies the list of
        /// active call centres.
        /// </summary>
        private RCCheckboxesUserControlViewModel _CheckboxListmodel = RCCheckboxesUserControlViewModel.Instance;

        /// <summary>
        /// Kept as a string with the default "-1"; its setter notifies but does not persist.
        /// </summary>
        private string _RCIndex = "-1";
        /// <summary>
        /// Stays -1 until a constructor or the Index setter assigns it; ToString prints it.
        /// </summary>
        private int index = -1;
        private string _logischenummer = string.Empty;
        /// <summary>
        /// Read through getEintragsnummer and written through the write-only SetEintragsnummer.
        /// </summary>
        private int _eintragsnummer = Globals.EinträgeNummerDefault;
        /// <summary>
        /// Per-DIM display flags; a newly created entry starts with all eight set to true.
        /// </summary>
        private bool _anzeigeDIM1;
        private bool _anzeigeDIM2;
        private bool _anzeigeDIM3;
        private bool _anzeigeDIM4;
        private bool _anzeigeDIM5;
        private bool _anzeigeDIM6;
        private bool _anzeigeDIM7;
        private bool _anzeigeDIM8;

        /// <summary>
        /// Connection state per DIM, copied from the door models in two constructors; these flags
        /// are never written to XML by their setters.
        /// </summary>
        private bool isDIM1Connected = false;
        private bool isDIM2Connected = false;
        private bool isDIM3Connected = false;
        private bool isDIM4Connected = false;
        private bool isDIM5Connected = false;
        private bool isDIM6Connected = false;
        private bool isDIM7Connected = false;
        private bool isDIM8Connected = false;

        //Attribute für den DIM-Textversand
        private string _zeile1Vor                             = "";
        /// <summary>
        /// The XmlNode constructor fills the four lines from D1Z1 (zeile1Vor), D1Z2 (zeile2Vor),
        /// D2Z1 (zeile1Nach) and D2Z2 (zeile2Nach).
        /// </summary>
        private string _zeile2Vor                             = "";
        private string _zeile1Nach                            = "";
        private string _zeile2Nach                            = "";

        //Attribut für den Service-Name - Ruf-Zentrale Befehl
        private string _RC                                  = "";
        /// <summary>
        /// An empty string means "not chosen"; EintragMitRCGültig and isEintragEmpty test for that.
        /// </summary>
        private string _klemmeAn                            = "";
        private string _kelmme                              = "";

        /// <summary>
        /// Backing lists for the selection controls; RefreshAllRCLists and Ausgewählte_KlemmeAn
        /// replace them with new collections rather than changing them in place.
        /// </summary>
        private ObservableCollection<string> _RCNummern      = new ObservableCollection<string>();
        private ObservableCollection<string> _Klemmen        = new ObservableCollection<string>();
        private ObservableCollection<string> _KlemmenAn      = new ObservableCollection<string>();

        /// <summary>
        /// True only when all three route fields are non-empty; for example RC "2", KlemmeAn "1"
        /// and Klemme "" gives false.
        /// </summary>
        public bool EintragMitRCGültig
        {
            get
            {
                if (RC != "" && KlemmeAn != "" && Klemme != "")
                    return true;
                else
                    return false;
            }
        }

        /// <summary>
        /// Decides emptiness in one of two modes. Without a connected RC, or when the temp system
        /// setup is not "1+n System 711", only the four text lines count. With a connected RC on
        /// that system, a missing route part counts as empty instead.
        /// </summary>
        public bool isEintragEmpty()
        {
            // Because || short-circuits, the system setup is loaded from the temp XML only when an
            // RC is connected.
            if (GeräteAccessNodeController.Instance.RCConnected == false
                  || (_projectmanager.ladeSystemSetup(Globals.XMLTypes.tempXML).System.Equals("1+n System 711") == false))
            {

                // Uses exact comparison, so a line that holds only spaces counts as filled.
                if (_zeile1Vor.Equals("") && _zeile1Nach.Equals("") && _zeile2Vor.Equals("") && _zeile2Nach.Equals(""))
                    return true;
                else
                    return false;
            }
            else if (GeräteAccessNodeController.Instance.RCConnected == true)
            {
                // Any one missing part of the route is enough to call the entry empty, even if
                // text lines are filled.
                if (string.IsNullOrEmpty(Ausgewählter_RC) || string.IsNullOrEmpty(Ausgewählte_Klemme) || string.IsNullOrEmpty(Ausgewählte_KlemmeAn))
                    return true;
                else
                    return false;
            }
            return false;

        }


        public string RCIndex
        {
            get { return _RCIndex; }
            // Only notifies; it does not persist.
            set { _RCIndex = value; OnPropertyChanged("RCIndex"); }
        }

        public int Index
        {
            get { return index; }
            // Every assignment saves, including one that repeats the current value; the XML
            // constructor relies on this to persist after loading.
            set { index = value; OnPropertyChanged("Index"); this._projectmanager.saveObjectinXML(this); }
        }

        /// <summary>
        /// Read-only half of the entry number; writes go through SetEintragsnummer.
        /// </summary>
        public int getEintragsnummer
        {
            get { return this._eintragsnummer; }
        }

        public string EintragsnummerText
        {
            // Concatenates the resource string ViewUIStrings.RCDIM23, a space and the number, so
            // entry 5 shows the resource text followed by " 5".
            get { return ViewUIStrings.RCDIM23 + " " + _eintragsnummer; }
        }

        /// <summary>
        /// Write-only counterpart of getEintragsnummer. It notifies EintragsnummerText rather than
        /// a number property because that text is what the display reads.
        /// </summary>
        public int SetEintragsnummer
        {
            set
            {
                _eintragsnummer = value;
                OnPropertyChanged("EintragsnummerText");
                this._projectmanager.saveObjectinXML(this);
            }
        }

        public string LogischeNummer
        {
            get { return _logischenummer; }
            // Does nothing when the value is unchanged, so no duplicate check and no save run in
            // that case.
            set
            {
                if (value != _logischenummer)
                {
                    bool AlertIfIsDoubleNumber = false;

                    // The duplicate check receives this entry and the kind rc_dim_drm. The flag is
                    // local, and the new number is stored on the next line whatever the check sets
                    // it to.
                    GlobalHelpers.prüfeOBLogischeNummerDoppeltBelegt(value, ref AlertIfIsDoubleNumber, this, Globals.EintragsArt.rc_dim_drm);

                    _logischenummer = value;
                    this._projectmanager.saveObjectinXML(this);
                    OnPropertyChanged("LogischeNummer");
                }
            }
        }

        //Übergabe für den DIM-Textversand Befehl, immer 18 Zeichen
        public string Zeile1Vor_asBusASCII_DRM
        {
            // The four DRM variants pass a length of 18 to convertASCIIfromPCtoBUS, while the four
            // RC variants below convert the same texts with 16. All are computed fresh on each
            // read.
            get { return GlobalHelpers.convertASCIIfromPCtoBUS(_zeile1Vor, 18); }
        }
        //Übergabe für den DIM-Textversand Befehl, immer 18 Zeichen
        public string Zeile2Vor_asBusASCII_DRM
        {
            get { return GlobalHelpers.convertASCIIfromPCtoBUS(_zeile2Vor, 18); }
        }
        //Übergabe für den DIM-Textversand Befehl, immer 18 Zeichen
        public string Zeile1Nach_asBusASCII_DRM
        {

            get { return GlobalHelpers.convertASCIIfromPCtoBUS(_zeile1Nach, 18); }
        }
        //Übergabe für den DIM-Textversand Befehl, immer 18 Zeichen
        public string Zeile2Nach_asBusASCII_DRM
        {
            get { return GlobalHelpers.convertASCIIfromPCtoBUS(_zeile2Nach, 18); }
        }
        //Übergabe für den Service-Name - DIM-Textversand Befehl, muss 16 Zeichen lang sein
        public string Zeile1Vor_asBusASCII_RC
        {

            // Same source text as Zeile1Vor_asBusASCII_DRM, converted with length 16 instead of
            // 18.
            get { return GlobalHelpers.convertASCIIfromPCtoBUS(_zeile1Vor, 16); }
        }
        //Übergabe für den Service-Name - DIM-Textversand Befehl, muss 16 Zeichen lang sein
        public string Zeile2Vor_asBusASCII_RC
        {
            get { return GlobalHelpers.convertASCIIfromPCtoBUS(_zeile2Vor, 16); }
        }
        //Übergabe für den Service-Name - DIM-Textversand Befehl, muss 16 Zeichen lang sein
        public string Zeile1Nach_asBusASCII_RC
        {
            get { return GlobalHelpers.convertASCIIfromPCtoBUS(_zeile1Nach, 16); }
        }
        //Übergabe für den Service-Name - DIM-Textversand Befehl, muss 16 Zeichen lang sein
        public string Zeile2Nach_asBusASCII_RC
        {
            get { return GlobalHelpers.convertASCIIfromPCtoBUS(_zeile2Nach, 16); }
        }

        //Getter und Setter für den DIM-Textversand
        public string Zeile1Vor
        {
            get { return _zeile1Vor; }
            // There is no equality test, so even an unchanged value notifies and saves;
            // ersetztenAllerSonderzeichendurchFragezeichen therefore saves four times.
            set { _zeile1Vor = value; OnPropertyChanged("Zeile1Vor"); this._projectmanager.saveObjectinXML(this); }
        }
        public string Zeile2Vor
        {
            get { return _zeile2Vor; }
            set { _zeile2Vor = value; OnPropertyChanged("Zeile2Vor"); this._projectmanager.saveObjectinXML(this); }
        }
        public string Zeile1Nach
        {
            get { return _zeile1Nach; }
            set { _zeile1Nach = value; OnPropertyChanged("Zeile1Nach"); this._projectmanager.saveObjectinXML(this); }
        }
        public string Zeile2Nach
        {
            get { return _zeile2Nach; }
            set { _zeile2Nach = value; OnPropertyChanged("Zeile2Nach"); this._projectmanager.saveObjectinXML(this); }
        }

        //Getter und Setter für die Service-Name - Ruf-Zentrale
        public string RC
        {
            get { return _RC; }
            set
            {
                // An empty value is ignored, so this setter cannot clear RC. Only the constructors
                // and RC_Für_Autogenerierung can set it back to "".
                if (!RC.Equals(value) && value != "")
                {

                    if (GeräteAccessNodeController.Instance.RCConnected == true)
                    {
                        bool AlertIfIsDoubleNumber = false;
                        // The duplicate check combines the new RC with the current KlemmeAn,
                        // Klemme and LogischeNummer, and runs only while an RC is connected. Its
                        // result does not stop the assignment.
                        GlobalHelpers.checkForDoubleRCwithServicename(value, KlemmeAn, Klemme, LogischeNummer, ref AlertIfIsDoubleNumber);
                    }

                    _RC = value;
                    OnPropertyChanged("RC");
                    this._projectmanager.saveObjectinXML(this);
                }
            }
        }

        /// <summary>
        /// Hier wird ein innerer Wert neu gesetzt nach dem PropertyChange aber ohne Event.
        /// Der Wert reicht weiter für auto. Dimtextpacket!
        /// </summary>
        public string RC_Für_Autogenerierung
        {
            // Unlike RC, it accepts "" and runs no duplicate check, notification or save; call
            // SaveItem afterwards to persist the change.
            get { return _RC; }
            set
            {
                if (!RC.Equals(value))
                {
                    _RC = value;
                }
            }
        }

        public string KlemmeAn
        {
            get { return _klemmeAn; }
            set
            {
                // Unlike RC, an empty value is accepted here, so KlemmeAn can be cleared through
                // this setter.
                if (_klemmeAn != value)
                {
                    if (GeräteAccessNodeController.Instance.RCConnected == true)
                    {
                        bool AlertIfIsDoubleNumber = false;
                        // Passes the new KlemmeAn with the current RC and Klemme; again only while
                        // an RC is connected.
                        GlobalHelpers.checkForDoubleRCwithServicename(RC, value, Klemme, LogischeNummer, ref AlertIfIsDoubleNumber);
                    }

                    _klemmeAn = value;
                    OnPropertyChanged("KlemmeAn");
                    this._projectmanager.saveObjectinXML(this);
                }

            }
        }

        /// <summary>
        /// Ist wie Rufzentrale Helper weiter oben im Code
        /// </summary>
        public string KlemmeAn_Für_Autogenerierung
        {
            // Writes the field without notification, duplicate check or save.
            get { return _klemmeAn; }
            set
            {
                if (_klemmeAn != value)
                {
                    _klemmeAn = value;
                }
            }
        }

        public string Klemme
        {
            get { return _kelmme; }
            set
            {
                // Uses Equals on the current field; the route check passes the new Klemme with the
                // current RC and KlemmeAn.
                if (!_kelmme.Equals(value))
                {

                    if (GeräteAccessNodeController.Instance.RCConnected == true)
                    {
                        bool AlertIfIsDoubleNumber = false;
                        GlobalHelpers.checkForDoubleRCwithServicename(RC, KlemmeAn, value, LogischeNummer, ref AlertIfIsDoubleNumber);
                    }

                    _kelmme = value;
                    OnPropertyChanged("Klemme");
                    this._projectmanager.saveObjectinXML(this);
                }
            }
        }

        /// <summary>
        /// Ist wie Rufzeentrale Helper weiter oben
        /// </summary>
        public string Klemme_Für_Autogenrierung
        {
            // Writes the field without notification, duplicate check or save.
            get { return _kelmme; }
            set
            {
                if (!_kelmme.Equals(value))
                {
                    _kelmme = value;
                }
            }
        }

        //Getter und Setter für die DIM-Anzeige
        public bool AnzeigeDIM1
        {
            get { return _anzeigeDIM1; }
            // Also reached from IsDIM1Connected when that DIM is disconnected, which saves the
            // cleared flag.
            set { _anzeigeDIM1 = value; OnPropertyChanged("AnzeigeDIM1"); this._projectmanager.saveObjectinXML(this); }
        }

        public bool AnzeigeDIM2
        {
            get { return _anzeigeDIM2; }
            set { _anzeigeDIM2 = value; OnPropertyChanged("AnzeigeDIM2"); this._projectmanager.saveObjectinXML(this); }
        }
        public bool AnzeigeDIM3
        {
            get { return _anzeigeDIM3; }
            set { _anzeigeDIM3 = value; OnPropertyChanged("AnzeigeDIM3"); this._projectmanager.saveObjectinXML(this); }
        }

        public bool AnzeigeDIM4
        {
            get { return _anzeigeDIM4; }
            set { _anzeigeDIM4 = value; OnPropertyChanged("AnzeigeDIM4"); this._projectmanager.saveObjectinXML(this); }
        }

        public bool AnzeigeDIM5
        {
            get { return _anzeigeDIM5; }
            set { _anzeigeDIM5 = value; OnPropertyChanged("AnzeigeDIM5"); this._projectmanager.saveObjectinXML(this); }
        }

        public bool AnzeigeDIM6
        {
            get { return _anzeigeDIM6; }
            set { _anzeigeDIM6 = value; OnPropertyChanged("AnzeigeDIM6"); this._projectmanager.saveObjectinXML(this); }
        }

        public bool AnzeigeDIM7
        {
            get { return _anzeigeDIM7; }
            set { _anzeigeDIM7 = value; OnPropertyChanged("AnzeigeDIM7"); this._projectmanager.saveObjectinXML(this); }
        }

        public bool AnzeigeDIM8
        {
            get { return _anzeigeDIM8; }
            set { _anzeigeDIM8 = value; OnPropertyChanged("AnzeigeDIM8"); this._projectmanager.saveObjectinXML(this); }
        }

        public string Ausgewählter_RC
        {
            // Reads and writes go through RC, so the empty-value rule and the duplicate check of
            // RC apply.
            get { return RC; }
            set
            {
                // Null and unchanged values are ignored. Both branches below run the same three
                // steps: set RC, notify, refresh the lists.
                if (value != null && !RC.Equals(value))
                {
                    if (RC.Equals(""))
                    {
                        // For example, RC "" set to "2": RC stores "2" and saves, then
                        // RefreshAllRCLists loads call centre 2 and its KlemmenAn list. If "" is
                        // passed while RC is "3", RC ignores it, but the notification and refresh
                        // still run.
                        RC = value;
                        OnPropertyChanged("Ausgewählter_RC");

                        RefreshAllRCLists();
                        return;
                    }
                    RC = value;
                    OnPropertyChanged("Ausgewählter_RC");
                    RefreshAllRCLists();
                }
            }
        }
        public string Ausgewählte_Klemme
        {
            get { return Klemme; }
            set
            {
                // Delegates to Klemme, which does the duplicate check and the save.
                if (value != null && !Klemme.Equals(value))
                {
                    Klemme = value;
                    OnPropertyChanged("Ausgewählte_Klemme");
                }
            }
        }
        public string Ausgewählte_KlemmeAn
        {
            get { return KlemmeAn; }
            set
            {
                // When no call centre is listed, the assignment is dropped entirely.
                if (RCNummerListe.Count() > 0)
                {
                    if (_RC == "")
                    {
                        // With no RC chosen, the first listed call centre is written straight into
                        // the field: there is no notification, duplicate check or save for RC
                        // itself.
                        _RC = RCNummerListe[0];
                    }
                    if (value != null)
                    {
                        // The terminal list is reloaded even when the value is unchanged.
                        // getRCHelper returns null if RC is not among the active call centres;
                        // the terminal list then stays as it is.
                        RCModel selectedRC = getRCHelper(RC);
                        if (selectedRC != null)
                            KlemmenListe = selectedRC.getKlemmenListe(value);

                        // The KlemmeAn setter saves the object, and only then is the selection
                        // change announced.
                        if (!KlemmeAn.Equals(value))
                        {
                            KlemmeAn = value;
                            OnPropertyChanged("Ausgewählte_KlemmeAn");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the selection lists from the RCs in the temp project XML. With RC set, the RC
        /// list, KlemmenAn and Klemmen are all reloaded; without RC, only the RC list is reloaded.
        /// </summary>
        public void RefreshAllRCLists()
        {
            if (RC != "")
            {
                // Convert.ToInt32 requires RC to hold a decimal integer string and throws
                // FormatException otherwise. If no call centre has that index, all lists stay
                // unchanged.
                RCModel currentRC = GlobalHelpers.getRCWithIndex(_projectmanager.ladeRCs(Globals.XMLTypes.tempXML), Convert.ToInt32(RC));

                if (currentRC != null)
                {
                    // set for RCNummerListe
                    RCNummerListe = GlobalHelpers.getIndexofActiveRCsList(_projectmanager.ladeRCs(Globals.XMLTypes.tempXML));

                    // Checks the list just assigned above; with no active call centres, the
                    // terminal lists keep their old contents.
                    if (_RCNummern.Count > 0)
                    {
                        // set for KlemmenListe
                        KlemmenAnListe = currentRC.getKlemmenAnListe();

                        // The terminal list comes from currentRC.
                        if (_klemmeAn != "")
                            KlemmenListe = currentRC.getKlemmenListe(_klemmeAn);
                    }
                }
            }
            else
            {
                // set for RCNummerListe
                RCNummerListe = GlobalHelpers.getIndexofActiveRCsList(_projectmanager.ladeRCs(Globals.XMLTypes.tempXML));
            }
        }

        /// <summary>
        /// Setters replace the whole collection and notify, so bound controls pick up the new
        /// instance.
        /// </summary>
        public ObservableCollection<string> RCNummerListe {
            get { return _RCNummern; }
            set { _RCNummern = value; OnPropertyChanged("RCNummerListe"); }
        }

        public ObservableCollection<string> KlemmenListe {
            get { return _Klemmen; }
            set { _Klemmen= value; OnPropertyChanged("KlemmenListe"); }
        }

        public ObservableCollection<string> KlemmenAnListe {
            get { return _KlemmenAn; }
            set
            {
                // Assignments are silently dropped while no RC is chosen, so KlemmenAnListe keeps
                // its previous collection.
                if (RC != "")
                {
                    _KlemmenAn = value; OnPropertyChanged("KlemmenAnListe");
                }
            }
        }

        public bool IsDIM1Connected
        {
            get { return isDIM1Connected; }
            set
            {
                // Disconnecting also clears the display flag through AnzeigeDIM1, which saves.
                // Reconnecting does not set the flag back to true.
                isDIM1Connected = value;
                if (value == false)
                    AnzeigeDIM1 = value;
                OnPropertyChanged("IsDIM1Connected");
            }
        }

        public bool IsDIM2Connected
        {
            get { return isDIM2Connected; }
            set
            {
                isDIM2Connected = value;
                if (value == false)
                    AnzeigeDIM2 = value;
                OnPropertyChanged("IsDIM2Connected");
            }
        }

        public bool IsDIM3Connected
        {
            get { return isDIM3Connected; }
            set
            {
                isDIM3Connected = value;
                if (value == false)
                    AnzeigeDIM3 = value;
                OnPropertyChanged("IsDIM3Connected");
            }
        }
        public bool IsDIM4Connected
        {
            get { return isDIM4Connected; }
            set
            {
                isDIM4Connected = value;
                if (value == false)
                    AnzeigeDIM4 = value;
                OnPropertyChanged("IsDIM4Connected");
            }
        }
        public bool IsDIM5Connected
        {
            get { return isDIM5Connected; }
            set
            {
                isDIM5Connected = value;
                if (value == false)
                    AnzeigeDIM5 = value;
                OnPropertyChanged("IsDIM5Connected");
            }
        }
        public bool IsDIM6Connected
        {
            get { return isDIM6Connected; }
            set
            {
                isDIM6Connected = value;
                if (value == false)
                    AnzeigeDIM6 = value;
                OnPropertyChanged("IsDIM6Connected");
            }
        }
        public bool IsDIM7Connected
        {
            get { return isDIM7Connected; }
            set
            {
                isDIM7Connected = value;
                if (value == false)
                    AnzeigeDIM7 = value;
                OnPropertyChanged("IsDIM7Connected");
            }
        }
        public bool IsDIM8Connected
        {
            get { return isDIM8Connected; }
            set
            {
                isDIM8Connected = value;
                if (value == false)
                    AnzeigeDIM8 = value;
                OnPropertyChanged("IsDIM8Connected");
            }
        }

        /// <summary>
        /// Persists the current state; this is needed after the *_Für_Autogenerierung setters or
        /// ImportData-style field writes that bypass saving.
        /// </summary>
        public void SaveItem()
        {
            this._projectmanager.saveObjectinXML(this);
        }



        /// <summary>
        /// Leaves every field at its default; the lists stay empty until RefreshAllRCLists is
        /// called.
        /// </summary>
        public DIMServiceName()
        {
        }

        //Konstruktor wird benutzt beim Anlegen eines neuen Eintrages, fügt den Eintrag mit leerem Text und gesetzten DIM's auf true dem Textversand hinzu
        public DIMServiceName(string logischeNummer, int eintragnummer, int index)
        {
            // Fields are written directly, so no duplicate check or save runs. RefreshAllRCLists
            // sees RC "" and loads only the RC list.
            this.index = index;
            this._eintragsnummer = eintragnummer;
            this._logischenummer = logischeNummer;
            RefreshAllRCLists();
            _anzeigeDIM1 = _anzeigeDIM2 = _anzeigeDIM3 = _anzeigeDIM4 = _anzeigeDIM5 = _anzeigeDIM6 = _anzeigeDIM7 = _anzeigeDIM8 = true;
            // The door array must have at least eight entries; element 0 feeds DIM1 through
            // element 7 for DIM8, and fewer entries throw IndexOutOfRangeException.
            TürModel[] modelarray = _projectmanager.ladeTüren(Globals.XMLTypes.tempXML);
            isDIM1Connected = modelarray[0].IsDIMEnabled;
            isDIM2Connected = modelarray[1].IsDIMEnabled;
            isDIM3Connected = modelarray[2].IsDIMEnabled;
            isDIM4Connected = modelarray[3].IsDIMEnabled;
            isDIM5Connected = modelarray[4].IsDIMEnabled;
            isDIM6Connected = modelarray[5].IsDIMEnabled;
            isDIM7Connected = modelarray[6].IsDIMEnabled;
            isDIM8Connected = modelarray[7].IsDIMEnabled;
            _eintragsnummer = eintragnummer;
        }

        //Konstriktor wird für das laden der Daten benutzt, wird benutzt, wenn Projektdaten aus dem File geöffnet werden
        public DIMServiceName(string logischeNummer, int eintragsnummer, int index, string rc, string klemmean, string klemme, string sortPos, string sortKrit, string zeile1Vor, string zeile2Vor, string zeile1Nach, string zeile2Nach, bool[] anzeigeAnDim)
        {
            // sortPos and sortKrit are not read. anzeigeAnDim needs at least eight elements, and
            // the connection flags stay false in this constructor.
            this.index = this.index = index;
            _zeile1Vor = zeile1Vor;
            _zeile2Vor = zeile2Vor;
            _zeile1Nach = zeile1Nach;
            _zeile2Nach = zeile2Nach;
            _anzeigeDIM1 = anzeigeAnDim[0];
            _anzeigeDIM2 = anzeigeAnDim[1];
            _anzeigeDIM3 = anzeigeAnDim[2];
            _anzeigeDIM4 = anzeigeAnDim[3];
            _anzeigeDIM5 = anzeigeAnDim[4];
            _anzeigeDIM6 = anzeigeAnDim[5];
            _anzeigeDIM7 = anzeigeAnDim[6];
            _anzeigeDIM8 = anzeigeAnDim[7];

            // The route fields are set before RefreshAllRCLists runs, so the lists match the
            // stored RC; the route is not duplicate-checked here.
            this._RC = rc;
            this._klemmeAn = klemmean;
            this._kelmme = klemme;

            this._logischenummer = logischeNummer;
            // Going through the setter means this constructor notifies and saves once.
            this.SetEintragsnummer = eintragsnummer;
            RefreshAllRCLists();
        }

        /// <summary>
        /// Every listed child element and attribute must exist: a missing one makes the XmlNode
        /// indexer return null and the following member access throws.
        /// </summary>
        public DIMServiceName(XmlNode DIMServicenameEintrag, TürModel[] türen, int eintragsnummer)
        {

            //Service-Name, Klemme und Klemme An, wenn im XML direkt drin stehen hat
            //Texte Zeile1 und Zeile2
            this._zeile1Vor = GlobalHelpers.convertValidSafeStringBackToInvalidChar(DIMServicenameEintrag["D1Z1"].InnerText);
            this._zeile2Vor = GlobalHelpers.convertValidSafeStringBackToInvalidChar(DIMServicenameEintrag["D1Z2"].InnerText);
            this._zeile1Nach = GlobalHelpers.convertValidSafeStringBackToInvalidChar(DIMServicenameEintrag["D2Z1"].InnerText);
            this._zeile2Nach = GlobalHelpers.convertValidSafeStringBackToInvalidChar(DIMServicenameEintrag["D2Z2"].InnerText);
            
            // Stored route values are taken as they are, with no duplicate check, so a non-numeric
            // verbundenerRC fails later in RefreshAllRCLists.
            this._RC = DIMServicenameEintrag.Attributes["verbundenerRC"].Value;
            this._klemmeAn = DIMServicenameEintrag.Attributes["klemmeanGeraet"].Value;
            this._kelmme = DIMServicenameEintrag.Attributes["klemme"].Value;

            _anzeigeDIM1 = GlobalHelpers.stringtoBool(DIMServicenameEintrag.Attributes["D1"].Value);
            _anzeigeDIM2 = GlobalHelpers.stringtoBool(DIMServicenameEintrag.Attributes["D2"].Value);
            _anzeigeDIM3 = GlobalHelpers.stringtoBool(DIMServicenameEintrag.Attributes["D3"].Value);
            _anzeigeDIM4 = GlobalHelpers.stringtoBool(DIMServicenameEintrag.Attributes["D4"].Value);
            _anzeigeDIM5 = GlobalHelpers.stringtoBool(DIMServicenameEintrag.Attributes["D5"].Value);
            _anzeigeDIM6 = GlobalHelpers.stringtoBool(DIMServicenameEintrag.Attributes["D6"].Value);
            _anzeigeDIM7 = GlobalHelpers.stringtoBool(DIMServicenameEintrag.Attributes["D7"].Value);
            _anzeigeDIM8 = GlobalHelpers.stringtoBool(DIMServicenameEintrag.Attributes["D8"].Value);



            //Verbindungsstatus der DIM's wird aus den Türen übernommen
            isDIM1Connected = türen[0].IsDIMEnabled;
            isDIM2Connected = türen[1].IsDIMEnabled;
            isDIM3Connected = türen[2].IsDIMEnabled;
            isDIM4Connected = türen[3].IsDIMEnabled;
            isDIM5Connected = türen[4].IsDIMEnabled;
            isDIM6Connected = türen[5].IsDIMEnabled;
            isDIM7Connected = türen[6].IsDIMEnabled;
            isDIM8Connected = türen[7].IsDIMEnabled;

            // An empty stored number is replaced by the entry number through the LogischeNummer
            // setter, which runs the duplicate check and saves because the field still holds "".
            if (DIMServicenameEintrag.Attributes["logischeNummer"].Value == "")
            {
                LogischeNummer = eintragsnummer.ToString();
            }
            else
            {
                // A stored number must parse as an integer and is reformatted by
                // GetStringCallNumber; writing the field directly skips the duplicate check and
                // save.
                _logischenummer = Convert.ToInt32(DIMServicenameEintrag.Attributes["logischeNummer"].Value).GetStringCallNumber();
            }

            // Must follow the route fields above; after it, the Index and SetEintragsnummer
            // setters each save the loaded entry.
            RefreshAllRCLists();
            Index = Convert.ToInt32(DIMServicenameEintrag.Attributes["index"].Value);

            this.SetEintragsnummer = eintragsnummer;
        }

        /// <summary>
        /// Linear search through the active call centres, comparing their string Index with ==; it
        /// returns the first match or null. The parameter hides the int field index within this
        /// method.
        /// </summary>
        private RCModel getRCHelper(string index)
        {
            ObservableCollection<RCModel> myList = _CheckboxListmodel.getActiveRCsList();
            foreach(RCModel item in myList)
            {
                if (item.Index == index)
                    return item;          
            }
            return null;
        }

        //Im Zeichensatz des IPS vorhandene Zeichen werden beibehalten Umlaute bleiben im Text erhalten ."#$%&'()+,-./<=>:;_^°123456789AaBbCcDdEeFfGgHhIiJjKkLlMmNnOoPpQqRrSsTtUuVvWwXxYyZz \\[]
        //Ersetzte alle Sonderzeichen, welches nicht im Zeichensatz des IPS hinterlegt sind, durch Fragezeichen, da diese als Space erkannt werden
        public void ersetztenAllerSonderzeichendurchFragezeichen()
        {
            // Each line goes through its setter, so every replacement notifies and saves.
            Zeile1Vor = GlobalHelpers.setQuestionSignForEspecialCharsInString(this.Zeile1Vor);
            Zeile2Vor = GlobalHelpers.setQuestionSignForEspecialCharsInString(this.Zeile2Vor);
            Zeile1Nach = GlobalHelpers.setQuestionSignForEspecialCharsInString(this.Zeile1Nach);
            Zeile2Nach = GlobalHelpers.setQuestionSignForEspecialCharsInString(this.Zeile2Nach);
        }

        public override string ToString()
        {

            string returnString = "";

            // At Info level or above only the short class name is used; below it, the full name.
            if (Globals.APPLOGLEVEL >= Globals.LogLevel.Info)
            {
                returnString = GetType().Name + ": ";
            }
            else
            {
                returnString = (GetType().FullName + ": ");
            }

            // Builds one line such as "DIMServiceName: {Index: 2}{Eintragsnummer: 5}{Rufnummer:
            // …}…{DIM8: True}"; null text or route fields would make these ToString calls throw.
            returnString += "{Index: " + index.ToString() +  "}";
            returnString += "{Eintragsnummer: " + this._eintragsnummer.ToString() + "}";
            returnString += "{Rufnummer: " + this._logischenummer + "}";
            returnString += "{Zeile1Vor: " + this._zeile1Vor.ToString() + "}";
            returnString += "{Zeile2Vor: " + this._zeile2Vor.ToString() + "}";
            returnString += "{Zeile1Nach: " + this._zeile1Nach.ToString() + "}";
            returnString += "{Zeile2Nach: " + this._zeile2Nach.ToString() + "}";
            returnString += "{RC: " + this._RC.ToString() + "}";
            returnString += "{KlemmeAn: " + this._klemmeAn.ToString() + "}";
            returnString += "{Klemme: " + this._kelmme.ToString() + "}";
            returnString += "{DIM1: " + this._anzeigeDIM1.ToString() + "}";
            returnString += "{DIM2: " + this._anzeigeDIM2.ToString() + "}";
            returnString += "{DIM3: " + this._anzeigeDIM3.ToString() + "}";
            returnString += "{DIM4: " + this._anzeigeDIM4.ToString() + "}";
            returnString += "{DIM5: " + this._anzeigeDIM5.ToString() + "}";
            returnString += "{DIM6: " + this._anzeigeDIM6.ToString() + "}";
            returnString += "{DIM7: " + this._anzeigeDIM7.ToString() + "}";
            returnString += "{DIM8: " + this._anzeigeDIM8.ToString() + "}";

            return returnString;
        }
    }
}
