/*
 * Models one lock unit that drives up to two switching contacts, plus a small holder for a code
 * ID, description and time-control flag. Each lock keeps every output twice: as the contact's
 * display name for the UI and as the contact's ID for lookups and persistence. Most property
 * setters raise a change notification and then write the whole object back through the shared
 * XMLProjectdataManager instance. The combo-box item properties first ask GlobalHelpers whether
 * the chosen contact is already taken by another lock. If it is, they show a dialog and queue a
 * refresh that puts the previous selection back on screen.
 */
using ZalnoZo.Controller;
using ZalnoZo.CustomControlls;
using static ZalnoZo.Data.Globals;
using ZalnoZo.DataAccess;
using ZalnoZo.Helpers;
using ZalnoZo.Resources;
using ZalnoZo.ViewModel.Zutrittskontrolle;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Threading;
using System.Xml;

namespace ZalnoZo.Model.EC
{
    /// <summary>
    /// Plain value holder: the constructor sets all three fields, and the setters assign without
    /// notifications or saving.
    /// </summary>
    public class Code
    {
        int _codeID;
        string _beschreibung;
        bool _isZeitgesteuert;       
        public Code(int codeID, string beschreibung, bool isZeitgesteuert)
        {
            _beschreibung = beschreibung;
            _codeID = codeID;
            _isZeitgesteuert = isZeitgesteuert;
        }
        /// <summary>
        /// CodeId siehe Enum.
        /// </summary>
        public int CodeID
        {
            get { return _codeID; }
            set { _codeID = value; }
        }
        /// <summary>
        /// Beschreibung des Schleießkreises. Zugriff mittels Tallavel-"Computer-Code".
        /// </summary>
        public string Beschreibung
        {
            get { return _beschreibung; }
            set { _beschreibung = value; }
        }
        /// <summary>
        /// CodeId Zeitgesteurt=true, Standby=false;
        /// </summary>
        public bool IsZeitgesteuert
        {
            get { return _isZeitgesteuert; }
            set { _isZeitgesteuert = value; }
        }
    }
}
namespace ZalnoZo.Model.EC
{
    /// <summary>
    /// The loaded contact list links the two views of each output: names are matched to IDs when
    /// the user picks, and IDs are matched to names when loading or reloading.
    /// </summary>
    public class SchleuseModel : MainModelNotificationClass
    {
        #region private
        /// <summary>
        /// Every save passes `this`, so the manager receives the whole lock object rather than a
        /// single changed value.
        /// </summary>
        private ZalnoZo.DataAccess.XMLProjectdataManager _projectmanager = XMLProjectdataManager.Instance;       
        /// <summary>
        /// Both contact IDs start as empty strings and stay empty when no loaded contact matches
        /// the stored output.
        /// </summary>
        private string _SchaltkontaktID1 = "";
        private string _SchaltkontaktID2 = "";
        private string _schleusenverzögerungszeitenMin;
        private string _schleusenverzögerungszeitenSec;
        private string _beschreibung;
        /// <summary>
        /// Only the XML constructor and reloadSKNamen fill this list. The five-argument constructor
        /// leaves it null, and the Schaltausgang1 setter skips the ID lookup in that case.
        /// </summary>
        private BindingList<SchaltkontaktModel> _schaltkontakte;
        private string _id;
        private bool _aktiviert;
        private bool _angeschlossen;
        private string _schaltausgang2;
        private string _schaltausgang1;
        private string _name;
        #endregion
        #region public
        /// <summary>
        /// Assigns fields directly, so nothing is saved. Contact IDs stay empty, Angeschlossen is
        /// false, and both delay values stay null.
        /// </summary>
        public SchleuseModel(string id, string name, bool aktiviert, string schaltausgang1, string schaltausgang2)
        {
            _id = id;
            _name = name;
            _aktiviert = aktiviert;
            _schaltausgang1 = schaltausgang1;
            _schaltausgang2 = schaltausgang2;
        }
        /// <summary>
        /// A missing attribute or child element here throws NullReferenceException. The flags go
        /// through Convert.ToBoolean, which accepts only "True" or "False" in any letter case and
        /// throws FormatException for anything else. Fields are set directly, so loading never
        /// triggers a save.
        /// </summary>
        public SchleuseModel(XmlNode Schleuse, BindingList<SchaltkontaktModel> Schaltkontakte)
        {
            _id = Schleuse.Attributes["id"].Value;
            _name = Schleuse["Name"].InnerText;
            _aktiviert = Convert.ToBoolean(Schleuse.Attributes["aktiviert"].Value);
            _angeschlossen = Convert.ToBoolean(Schleuse.Attributes["angeschlossen"].Value);
            _schleusenverzögerungszeitenMin = Schleuse["Schleusenverzoegerungszeiten"].Attributes["min"].Value;
            _schleusenverzögerungszeitenSec = Schleuse["Schleusenverzoegerungszeiten"].Attributes["sec"].Value;
            _schaltkontakte = Schaltkontakte;
            // Matches each contact's ID against the stored output IDs. If several contacts share
            // an ID, the last one wins. If none matches, that output's name stays null and its ID
            // stays empty.
            foreach (SchaltkontaktModel item in Schaltkontakte)
            {
                if (item.ID.Equals(Schleuse["Schaltausgang1"].InnerText)) { _schaltausgang1 = item.Name; _SchaltkontaktID1 = item.ID; }
                if (item.ID.Equals(Schleuse["Schaltausgang2"].InnerText)) { _schaltausgang2 = item.Name; _SchaltkontaktID2 = item.ID; }
            }
        }

        /// <summary>
        /// The delay is stored as text and is not range-checked here. Each write notifies first and
        /// then saves.
        /// </summary>
        public string SchleusenverzögerungszeitenMin
        {
            get { return _schleusenverzögerungszeitenMin; }
            set
            {
                _schleusenverzögerungszeitenMin = value;
                OnPropertyChanged("SchleusenverzögerungszeitenMin");
                _projectmanager.saveObjectinXML(this);
            }
        }
        public string SchleusenverzögerungszeitenSec
        {
            get { return _schleusenverzögerungszeitenSec; }
            set
            {
                _schleusenverzögerungszeitenSec = value;
                OnPropertyChanged("SchleusenverzögerungszeitenSec");
                _projectmanager.saveObjectinXML(this);
            }
        }
        /// <summary>
        /// Unlike the other notifying setters, this one does not call saveObjectinXML.
        /// </summary>
        public string Beschreibung
        {
            get { return _beschreibung; }
            set { _beschreibung = value; OnPropertyChanged("Beschreibung"); }
        }
        /// <summary>
        /// Both ID setters assign silently: no notification, no save, and the matching output name
        /// is not updated.
        /// </summary>
        public string SchaltkontaktID1
        {
            get { return _SchaltkontaktID1; }
            set { _SchaltkontaktID1 = value; }
        }
        public string SchaltkontaktID2
        {
            get { return _SchaltkontaktID2; }
            set { _SchaltkontaktID2 = value; }
        }
        public string ID
        {
            get
            {
                return _id;
            }
            set
            {
                // Saves the new ID but raises no notification for ID, Name or ID_AsNumber.
                _id = value; _projectmanager.saveObjectinXML(this);
            }
        }
        /// <summary>
        /// Schleuse A = 1, Schleuse B = 2, Schleuse C = 3, Schleuse D = 4
        /// </summary>
        public int ID_AsNumber
        {
            // Maps the letter ID to its position, for example "C" gives 3. Any other value,
            // including lowercase letters, gives -1. The result identifies this lock in the in-use
            // check.
            get
            {
                switch (_id)
                {
                    case "A":
                        return 1;
                    case "B":
                        return 2;
                    case "C":
                        return 3;
                    case "D":
                        return 4;
                    default:
                        return -1;
                }
            }
        }
        public bool Aktiviert
        {
            get
            {
                return _aktiviert;
            }
            set
            {
                _aktiviert = value; OnPropertyChanged("Aktiviert"); _projectmanager.saveObjectinXML(this);
            }
        }
        public bool Angeschlossen
        {
            get
            {
                return _angeschlossen;
            }
            // Writing false also switches Aktiviert off through its property, which notifies and
            // saves on its own, so disconnecting saves twice. Writing true leaves Aktiviert
            // unchanged.
            set
            {
                _angeschlossen = value;
                if (!value)
                {
                    Aktiviert = value;
                }
                OnPropertyChanged("Angeschlossen");
                _projectmanager.saveObjectinXML(this);
            }
        }
        public string Name
        {
            get
            {
                // Built from the ID on every read, for example "B" followed by a space and the
                // localized resource text. The stored _name field is not used.
                return ID + " " + Resources.ViewUIStrings.ECS35;
            }
        }
        public string Schaltausgang1
        {
            get { return _schaltausgang1; }
            // Looks up the ID by exact name match, with the last match winning. If no contact has
            // that name, the previous ID is kept. This path does not run the in-use check.
            set
            {
                _schaltausgang1 = value;
                if (_schaltkontakte != null)
                {
                    foreach (SchaltkontaktModel item in _schaltkontakte)
                    {
                        if (item.Name.Equals(value))
                        {
                            _SchaltkontaktID1 = item.ID;
                        }
                    }
                }
                OnPropertyChanged("Schaltausgang1"); _projectmanager.saveObjectinXML(this);
            }
        }

        public StringCompareComboBoxItem Schaltausgang1ComboBoxItem
        {
            // Returns a new item on every read, wrapping the current name and marked as selected.
            get
            {
                return new StringCompareComboBoxItem()
                {
                    Content = _schaltausgang1,
                    IsSelected = true
                };
            }

            // Resolves the picked name to a contact ID, defaulting to "0" when no name matches. It
            // asks whether the pair of this candidate and the current second ID is already used
            // for this lock number. Only when the pair is free are the ID and name committed,
            // notified and saved.
            set
            {
                // Captures the shown name before anything changes so the rejection path can
                // restore it.
                string _currentselecteditem = _schaltausgang1;
                if (value != null)
                {
                    string SKID = "0";
                    foreach (SchaltkontaktModel item in _schaltkontakte)
                    {
                        if (item.Name.Equals(value.Content.ToString()))
                        {
                            SKID = item.ID;
                        }
                    }
                    if (!GlobalHelpers.checkIfSchleuseSKisAlreadyInUse(SKID, _SchaltkontaktID2, this.ID_AsNumber))
                    {
                        _SchaltkontaktID1 = SKID;
                        _schaltausgang1 = value.Content.ToString();                      
                        OnPropertyChanged("Schaltausgang1ComboBoxItem");
                        _projectmanager.saveObjectinXML(this);
                    }
                    else
                    {
                        //Messagebox fehlermeldung, der Schaltkontakt ist schon vergeben
                        MessageController.InfoBoxasDialog(Informessages.SchleusenAuswahlFehlerDoppel);                        
                        // The field is unchanged in this branch. The queued notification runs at
                        // ContextIdle, after the current dispatcher work, and makes the bound
                        // combo box read the getter again and show the previous name.
                        Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.ContextIdle, new Action(() => { _schaltausgang1 = _currentselecteditem; OnPropertyChanged("Schaltausgang1ComboBoxItem"); }));
                    }
                }
            }
        }
        public string Schaltausgang2
        {
            get { return _schaltausgang2; }
            set 
            {
                // Same name-to-ID lookup as Schaltausgang1, with the last match winning and no
                // in-use check.
                _schaltausgang2 = value; 
                foreach (SchaltkontaktModel item in _schaltkontakte)
                {
                    if (item.Name.Equals(value))
                    {                        
                        _SchaltkontaktID2 = item.ID;                        
                    }
                }             
                OnPropertyChanged("Schaltausgang2"); 
                _projectmanager.saveObjectinXML(this);
            }
        }
        public StringCompareComboBoxItem Schaltausgang2ComboBoxItem
        {
            get
            {
                return new StringCompareComboBoxItem()
                                        {
                                            Content = _schaltausgang2,
                                            IsSelected = true
                                        };
            }

            set
            {
                string _currentselecteditem = _schaltausgang2;
                if (value != null)
                {
                    string SKID = "0";
                    foreach (SchaltkontaktModel item in _schaltkontakte)
                    {
                        if (item.Name.Equals(value.Content.ToString()))
                        {                      
                            SKID = item.ID;                  
                        }
                    }
                    
                    // Mirrors the first output: the current first ID is passed with the candidate
                    // in the second position.
                    if (!GlobalHelpers.checkIfSchleuseSKisAlreadyInUse(_SchaltkontaktID1,SKID,this.ID_AsNumber))
                    {                                            
                        _SchaltkontaktID2 = SKID;                    
                        _schaltausgang2 = value.Content.ToString();                    
                        OnPropertyChanged("Schaltausgang2ComboBoxItem");
                        _projectmanager.saveObjectinXML(this);
                    }
                    else
                    {
                        //Messagebox fehlermeldung, der Schaltkontakt ist schon vergeben
                        MessageController.InfoBoxasDialog(Informessages.SchleusenAuswahlFehlerDoppel);                       
                        Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.ContextIdle, new Action(() => { _schaltausgang2 = _currentselecteditem; OnPropertyChanged("Schaltausgang2ComboBoxItem"); }));
                    }
                }
            }
        }
        /// <summary>
        /// Writes fields directly without notifications, forces Aktiviert to true and saves once at
        /// the end. Byte inputs limit the times to 0–255, for example 2 and 30 become "2" and "30".
        /// A null contact leaves that output unchanged.
        /// </summary>
        public void ImportData(byte timeMin, byte timeSec, SchaltkontaktModel contactOne, SchaltkontaktModel contactTwo)
        {
            _schleusenverzögerungszeitenMin = timeMin.ToString();
            _schleusenverzögerungszeitenSec = timeSec.ToString();

            if (contactOne != null)
            {
                _schaltausgang1 = contactOne.Name;
                _SchaltkontaktID1 = contactOne.ID;
            }
            if (contactTwo != null)
            {
                _schaltausgang2 = contactTwo.Name;
                _SchaltkontaktID2 = contactTwo.ID;
            }
            _aktiviert = true;
            _projectmanager.saveObjectinXML(this);
        }
        #region helper
        /// <summary>
        /// Mit dieser Funktion könen Leser und Schaltkontakt neu am Schaltkontakt geladen und aktualisiert werden.
        /// </summary>
        public void reloadSKNamen()
        {
            // Replaces the contact list with a fresh load from the temporary XML and re-derives
            // the names from the stored IDs. IDs are not touched, nothing is notified or saved,
            // and an output whose ID no longer exists keeps its old name.
            _schaltkontakte = _projectmanager.ladeSchaltkontakte(ZalnoZo.Data.Globals.XMLTypes.tempXML);

            foreach (SchaltkontaktModel item in _schaltkontakte)
            {
                if (item.ID.Equals(_SchaltkontaktID1)) { _schaltausgang1 = item.Name; }
                if (item.ID.Equals(_SchaltkontaktID2)) { _schaltausgang2 = item.Name; }
            }
        }
        #endregion
        #region comboboxfilter        
        public bool isAktivForELM()
        {
            // Each of the three filters delegates to the same helper, differing only in the device
            // value passed.
            return GlobalHelpers.checkifSchleuseCanbeAktivForDevice(this, Geräteanschlüsse.ELM);
        }
        public bool isAktivForFPM()
        {
            return GlobalHelpers.checkifSchleuseCanbeAktivForDevice(this, Geräteanschlüsse.FPM);
        }
        public bool isAktivForCOM()
        {
            return GlobalHelpers.checkifSchleuseCanbeAktivForDevice(this, Geräteanschlüsse.COM);
        }
        #endregion
        #endregion
    }
}
