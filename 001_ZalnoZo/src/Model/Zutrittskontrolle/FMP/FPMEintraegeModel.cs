/*
 * Keeps a list of finger entries (FPMEintragModel) that a view can bind to, tracks which entry is
 * selected and where it sits, and mirrors every add and remove into XMLProjectdataManager so the
 * project data matches the list. The addNewEintrag overloads and ImportNewEntry share one pattern:
 * refuse when Globals.KMaxFPMFinger is reached, drop a lone unsaveable placeholder, append a new
 * entry with the next free Index, select it and save it. Removal goes through the selection:
 * removeCurrentEintrag renumbers the entries after the removed one and steps the selection back,
 * or swaps the last remaining entry for a new one. Four dictionaries keyed by finger number are
 * built from the entries on first read and supply description, minutiae count, image quality and
 * confirmed flag when an entry is added by finger number alone. Every selection change raises
 * property notifications and the SelectionChanged event with the selected finger number.
 */
using ZalnoZo.Controller;
using ZalnoZo.Data;
using ZalnoZo.Helpers.Datatypes;
using ZalnoZo.Helpers.Events;
using ZalnoZo.DataAccess;
using ZalnoZo.ViewModel;
using ZalnoZo.ViewModel.Zutrittskontrolle;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Data;
using ZalnoZo.Resources;
namespace ZalnoZo.Model.Zutrittskontrolle.FMP
{
    public class FPMEinträgeModel : MainModelNotificationClass
    {
       

        /// <summary>
        /// Finger number to description cache; stays null until the FingerNummerBeschreibungsDict
        /// getter first builds it from the current entries.
        /// </summary>
        private Dictionary<int, string> fingerNummerBeschreibungsDict;

        /// <summary>
        /// Finger number to minutiae count cache, built on first read of FingerNummerMinutienDict.
        /// Nothing in this class clears it after adds or removals; it is only replaced through
        /// fülleMinutienDict or the setter.
        /// </summary>
        private Dictionary<int, int> _fingerNummerMinutienDict;
        /// <summary>
        /// Finger number to image quality cache, built on first read of FingerNummerBQDict and
        /// filled the same way as the minutiae cache.
        /// </summary>
        private Dictionary<int, int> _fingerNummerBQDict;
        /// <summary>
        /// Finger number to confirmed flag cache, built on first read of FingerBestätigtDict;
        /// ImportNewEntry and addNewEintrag read it only when the caller passes false.
        /// </summary>
        private Dictionary<int, bool> _FingerBestätigtDict;
        /// <summary>
        /// Position of the selected entry in AlleEinträge. The AusgewählterEintrag setter and
        /// goToItem set it; goOneItemBack and gottoNextItem move relative to it. It is -1 when the
        /// selected entry is not in the list.
        /// </summary>
        private int _currentIndex;
        /// <summary>
        /// Shared project data manager; every add and remove in this class is repeated here so the
        /// stored data follows the list.
        /// </summary>
        private XMLProjectdataManager _projectmanager = XMLProjectdataManager.Instance;
        /// <summary>
        /// Default setup object; the constructors that load from the temp XML replace it.
        /// </summary>
        private Model.Rufkontrolle.SystemSetupModel _syssetup = new Model.Rufkontrolle.SystemSetupModel();
        private CommandViewModel _zusammenFügen = new CommandViewModel();
        /// <summary>
        /// Backing delegate for SelectionChanged; the AusgewählterEintrag setter invokes it.
        /// </summary>
        private EventHandler fl;
        SafeObservableCollection<FPMEintragModel> _alleEinträge = new SafeObservableCollection<FPMEintragModel>();
        /// <summary>
        /// Starts as a fresh entry, so the selection is not null even before any entry is loaded.
        /// </summary>
        private FPMEintragModel _ausgewählterEintrag = new FPMEintragModel();

        /// <summary>
        /// Starts with an empty list and loads the system setup from the temp XML.
        /// </summary>
        public FPMEinträgeModel()
        {
            this._syssetup = _projectmanager.ladeSystemSetup(Globals.XMLTypes.tempXML);
        }

        /// <summary>
        /// Leaves every field at its initializer, so _syssetup keeps the default object and is not
        /// loaded from XML.
        /// </summary>
        public FPMEinträgeModel(Globals.Geräteanschlüsse gerätConbi)
        {
        }

        /// <summary>
        /// First() throws InvalidOperationException on an empty collection, so the caller must pass
        /// at least one entry. The given collection becomes the list itself and is not copied.
        /// </summary>
        public FPMEinträgeModel(SafeObservableCollection<FPMEintragModel> AlleEinträge)
        {

            this._ausgewählterEintrag = AlleEinträge.First();
            this._alleEinträge = AlleEinträge;
            this._syssetup = _projectmanager.ladeSystemSetup(Globals.XMLTypes.tempXML);
            
        }


        /// <summary>
        /// Builds one entry per child node of einträgeNodelist and passes each a running number
        /// starting at 1, so the first node gets 1, the second 2, and so on.
        /// </summary>
        public FPMEinträgeModel(System.Xml.XmlNode einträgeNodelist)
        {

            LoggingHandler.Instance.WriteToLog(new Log("Initialisiere Liste der Finger", Globals.TypeMessageBox.Info), Globals.LogLevel.Info);

            SafeObservableCollection<FPMEintragModel> allData = new SafeObservableCollection<FPMEintragModel>();
            int index = 1;
            foreach (System.Xml.XmlNode node in einträgeNodelist)
            {
                FPMEintragModel eintrag = new FPMEintragModel(node,index);
                eintrag.setFlagWhenFingerNummerIsIncorrect(checkForFingerNummergetBool(eintrag.getEintragsnummer));
                allData.Add(eintrag);
                index++;
            }

            // With no child nodes the selection stays the fresh entry from the field initializer,
            // and AlleEinträge ends up empty.
            if (allData.Count > 0)
            {
                this._ausgewählterEintrag = allData.First();
            }
            this._alleEinträge = allData;
            this._syssetup = _projectmanager.ladeSystemSetup(Globals.XMLTypes.tempXML);

            LoggingHandler.Instance.WriteToLog(new Log("Fingerliste wurde initialisiert", Globals.TypeMessageBox.Info), Globals.LogLevel.Info);
        }

       

        /// <summary>
        /// Custom accessors that add and remove handlers without a lock. Each pass reads fl, builds
        /// the combined or reduced delegate, and swaps it in only if fl still holds the value that
        /// was read. If another thread changed fl in between, the loop retries with the newer
        /// value, so no handler is lost.
        /// </summary>
        public event EventHandler SelectionChanged
        {
            add
            {
                EventHandler original;
                EventHandler tmp = this.fl;
                do
                {
                    original = tmp;
                    // Delegate.Combine returns a new multicast delegate and leaves original
                    // unchanged, which is what lets the compare-exchange detect a concurrent
                    // change.
                    EventHandler value2 = (EventHandler)Delegate.Combine(original, value);
                    tmp = Interlocked.CompareExchange<EventHandler>(ref this.fl, value2, original);
                }
                while (tmp != original);
            }
            remove
            {
                EventHandler original;
                EventHandler tmp = this.fl;
                do
                {
                    original = tmp;
                    EventHandler value2 = (EventHandler)Delegate.Remove(original, value);
                    tmp = Interlocked.CompareExchange<EventHandler>(ref this.fl, value2, original);
                }
                while (tmp != original);
            }
        }

        /// <summary>
        /// Built lazily. The getter fills the cache from the current entries the first time it
        /// finds it null; later reads return the same dictionary.
        /// </summary>
        public Dictionary<int, string> FingerNummerBeschreibungsDict
        {
            get
            {
                if (fingerNummerBeschreibungsDict == null)
                {
                    fülleBeschreibungsDict();
                }
                return fingerNummerBeschreibungsDict;
            }
            set
            {
                fingerNummerBeschreibungsDict = value;
            }
        }
        /// <summary>
        /// Same lazy pattern as FingerNummerBeschreibungsDict, backed by fülleMinutienDict.
        /// </summary>
        public Dictionary<int, int> FingerNummerMinutienDict
        {
            get
            {
                if (_fingerNummerMinutienDict == null)
                {
                    fülleMinutienDict();
                }
                return _fingerNummerMinutienDict;
            }
            set
            {
                this._fingerNummerMinutienDict = value;
            }
        }
        /// <summary>
        /// Same lazy pattern, backed by fülleBQDict.
        /// </summary>
        public Dictionary<int, int> FingerNummerBQDict
        {
            get
            {
                if (_fingerNummerBQDict == null)
                {
                    fülleBQDict();
                }
                return _fingerNummerBQDict;
            }
            set
            {
                this._fingerNummerBQDict = value;
            }
        }
        /// <summary>
        /// Same lazy pattern, backed by fülleBestätigtDict.
        /// </summary>
        public Dictionary<int, bool> FingerBestätigtDict
        {
            get
            {
                if (_FingerBestätigtDict == null)
                {
                    fülleBestätigtDict();
                }
                return _FingerBestätigtDict;
            }
            set
            {
                this._FingerBestätigtDict = value;
            }
        }

        /// <summary>
        /// False whenever getNumerOfEnties is 0. That covers both a truly empty list and a list
        /// holding only the unsaveable placeholder. Each read also raises a FingerCountEmpty
        /// notification, so a binding to that count refreshes together with this flag.
        /// </summary>
        public bool IsListEnable
        {
            get
            {
                OnPropertyChanged("FingerCountEmpty");
                if (getNumerOfEnties() == 0)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }

        /// <summary>
        /// The entry count as text, taken from getNumerOfEnties, so a list holding only the
        /// placeholder shows "0".
        /// </summary>
        public string FingerCountEmpty
        {
            get
            {
                return getNumerOfEnties().ToString();
            }
        }

        

        public CommandViewModel ZusammenFügen
        {
            get
            {
                return _zusammenFügen;
            }
            set
            {
                _zusammenFügen = value;
            }
        }

        #region Properties
        /// <summary>
        /// The setter swaps the whole collection and notifies. It does not touch the selection or
        /// _currentIndex, which can still refer to the old collection.
        /// </summary>
        public SafeObservableCollection<FPMEintragModel> AlleEinträge
        {
            get
            {
                return _alleEinträge;
            }
            set
            {
                this._alleEinträge = value;
                this.OnPropertyChanged("AlleEinträge");
            }
        }

        /// <summary>
        /// Returns the default collection view of whichever collection _alleEinträge holds at the
        /// time of the read, so after AlleEinträge is replaced the next read gives the new
        /// collection's view.
        /// </summary>
        public ICollectionView AlleEinträgeasView
        {
            get { return CollectionViewSource.GetDefaultView(_alleEinträge); }
        }


        /// <summary>
        /// A null value is ignored and keeps the current selection.
        /// </summary>
        public FPMEintragModel AusgewählterEintrag
        {
            get
            {
                return this._ausgewählterEintrag;
            }
            set
            {
                if (value != null)
                {
                    this._ausgewählterEintrag = value;
                    // IndexOf gives -1 when the value is not in AlleEinträge. goOneItemBack treats
                    // that like position 0 and goes to the first entry.
                    this._currentIndex = this.AlleEinträge.IndexOf(this._ausgewählterEintrag);
                    this.OnPropertyChanged("AusgewählterEintrag");
                    this.OnPropertyChanged("CodeNummer");
                    this.OnPropertyChanged("FingerCountEmpty");
                    // SelectionChanged fires on every non-null assignment, including re-selecting
                    // the same entry, and carries the finger number of the new selection.
                    if (this.fl != null && AusgewählterEintrag != null)
                    {
                        this.fl(this, new SelectionChangeEventArgs(AusgewählterEintrag.FingerNummer));
                    }
                }
            }
        }

        #endregion   

        #region helpingmethods

        /// <summary>
        /// Passes this model to each entry so each one can judge its finger number against the
        /// whole list.
        /// </summary>
        public void setFlagsForAllEntries()
        {
            foreach (FPMEintragModel eintrag in AlleEinträge)
            {
                eintrag.setFlagWhenFingerNummerIsIncorrect(this);
            }
        }
        /// <summary>
        /// Clears IsNewRecordAfterECRead on every entry. Any entry not marked new again before
        /// löscheAlleEinträgeMitOldFlag runs will then be removed by it.
        /// </summary>
        public void setAllEntryToOldDataSet()
        {
            foreach (FPMEintragModel eintrag in AlleEinträge)
            {
                eintrag.IsNewRecordAfterECRead = false;
            }
        }
        public void setAllEntryToBestätigt()
        {
            foreach (FPMEintragModel eintrag in AlleEinträge)
            {
                eintrag.EintragBestätig = true;
            }
        }


        /// <summary>
        /// The Index values are collected before any removal, because removing from AlleEinträge
        /// while looping over it would break the loop. Each removal selects the entry and calls
        /// removeCurrentEintrag, so each one raises SelectionChanged, goes to the project manager,
        /// and renumbers the entries after it.
        /// </summary>
        public void löscheAlleEinträgeMitOldFlag()
        {
            int[] markedFinger = this.gellAllOrdEntrys();
            foreach (int index in markedFinger)
            {
                this.AusgewählterEintrag = this.getEintragmitIndex(index);
                this.removeCurrentEintrag();
            }
        }

        /// <summary>
        /// Returns the Index values, not the finger numbers, of entries whose
        /// IsNewRecordAfterECRead is false, in list order; an empty array when there are none.
        /// </summary>
        public int[] gellAllOrdEntrys()
        {
            int[] ordEntrys = new int[] { };

            foreach (FPMEintragModel eintrag in AlleEinträge)
            {
                if (!eintrag.IsNewRecordAfterECRead)
                {
                    ordEntrys = ordEntrys.Concat(new int[] { eintrag.Index }).ToArray();
                }
            }
            return ordEntrys;
        }
        /// <summary>
        /// Assigns through the property setter before the loop, so the later reads of
        /// FingerNummerBeschreibungsDict find a non-null dictionary. If the assignment moved after
        /// the loop, the getter would call this method again and recurse.
        /// </summary>
        public void fülleBeschreibungsDict()
        {
            LoggingHandler.Instance.WriteToLog(new Log(Globals.START, MethodBase.GetCurrentMethod(), Globals.TypeMessageBox.Info), Globals.LogLevel.Info);
            this.FingerNummerBeschreibungsDict = new Dictionary<int, string>();
            foreach (FPMEintragModel eintrag in this.AlleEinträge)
            {
                if (!string.IsNullOrEmpty(eintrag.Beschreibung))
                { 
                    // Only the first entry with a given finger number is kept. Entries with an
                    // empty description are left out.
                    if (!this.FingerNummerBeschreibungsDict.ContainsKey(eintrag.FingerNummer))
                        this.FingerNummerBeschreibungsDict.Add(eintrag.FingerNummer, eintrag.Beschreibung);
                }
            }
        }

        /// <summary>
        /// Like fülleBeschreibungsDict, the new dictionary is set before the loop so the getter
        /// does not call back into this method.
        /// </summary>
        public void fülleMinutienDict()
        {
            LoggingHandler.Instance.WriteToLog(new Log(Globals.START, MethodBase.GetCurrentMethod(), Globals.TypeMessageBox.Info), Globals.LogLevel.Info);
            this.FingerNummerMinutienDict = new Dictionary<int, int>();
            foreach (FPMEintragModel eintrag in this.AlleEinträge)
            {
                    // Every entry is added. For a repeated finger number the value of the later
                    // entry is kept.
                    this.FingerNummerMinutienDict[eintrag.FingerNummer] = eintrag.AnzMinutien;
            }
        }

        /// <summary>
        /// Last entry wins for a repeated finger number. With two entries for finger 4 with image
        /// quality 30 and then 55, the cache holds 4 → 55.
        /// </summary>
        public void fülleBQDict()
        {
            LoggingHandler.Instance.WriteToLog(new Log(Globals.START, MethodBase.GetCurrentMethod(), Globals.TypeMessageBox.Info), Globals.LogLevel.Info);
            this.FingerNummerBQDict = new Dictionary<int, int>();
            foreach (FPMEintragModel eintrag in this.AlleEinträge)
            {
                    this.FingerNummerBQDict[eintrag.FingerNummer] = eintrag.BildQualität;
            }
        }

        /// <summary>
        /// Same last-wins rule. If finger 2 appears first confirmed and then unconfirmed, the cache
        /// holds 2 → false.
        /// </summary>
        public void fülleBestätigtDict()
        {
            LoggingHandler.Instance.WriteToLog(new Log(Globals.START, MethodBase.GetCurrentMethod(), Globals.TypeMessageBox.Info), Globals.LogLevel.Info);
            this.FingerBestätigtDict = new Dictionary<int, bool>();
            foreach (FPMEintragModel eintrag in this.AlleEinträge)
            {
                   this.FingerBestätigtDict[eintrag.FingerNummer] = eintrag.EintragBestätig;
            }
        }    




        /// <summary>
        /// Treats the list as empty only when it holds exactly one entry that cannot be saved,
        /// which is the placeholder. A collection with no items returns false here; the &amp;&amp;
        /// stops before AlleEinträge[0] is read, so nothing throws.
        /// </summary>
        public bool isEmpty()
        {
            if (this.AlleEinträge.Count == 1 && this.AlleEinträge[0].ItemCanBeSaved == false)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Examples: [placeholder] → 0; [] → 0 through Count; [a, b] → 2.
        /// </summary>
        public int getNumerOfEnties()
        {
            if (this.isEmpty())
            {
                return 0;
            }
            else
            {
                return this.AlleEinträge.Count();
            }
        }

       
        #endregion

        #region tablehelpers

        /// <summary>
        /// Returns false in every case.
        /// </summary>
        public bool HelpersCanAddNewEintragCommandBeExecuted()
        {
            return false;
        }

        /// <summary>
        /// This method adds a new line at the end of the table. The new item will be <code ref="FPMEintragModel">FPMEintragModel</code>
        /// </summary>
        public void addNewEintrag(int fingerNummer, string beschreibung)
        {
            // Adds only while the list has fewer than Globals.KMaxFPMFinger entries. At the limit
            // it shows the limit message and changes nothing.
            int len = this.AlleEinträge.Count();
            if (len < Globals.KMaxFPMFinger)
            {
                // A lone unsaveable placeholder is dropped from the list and the project manager
                // before the add, and len is lowered so the new entry becomes number 1. The code
                // removes AusgewählterEintrag, which is the placeholder only when the placeholder
                // is the selected entry.
                if (len == 1 && this.AlleEinträge[0].ItemCanBeSaved == false)
                {
                    bool freigabe = false;
                    FPMEintragModel todelete = this.AusgewählterEintrag;
                    this.AlleEinträge.Remove(this.AusgewählterEintrag);
                    this._projectmanager.removeEC_FPMEinträgeModelEintrag(todelete, freigabe);
                    len--;
                }
                // len + 1 is the new entry's 1-based position, and getAutogeneratetIndex gives one
                // above the highest Index. With entries having Index 2 and 5, the new entry gets
                // number 3 and Index 6.
                AlleEinträge.Add(new FPMEintragModel(fingerNummer, len + 1, getAutogeneratetIndex(), beschreibung));
                // After the list, the project manager gets the same entry. gotToListEnd then
                // selects it, raising SelectionChanged, so SaveItem runs on the new entry.
                this._projectmanager.Add_new_EC_FPMFingerEintrag(AlleEinträge.Last());
                this.gotToListEnd();
                AusgewählterEintrag.SaveItem();
                this.OnPropertyChanged("IsListEnable");
            }
            else
            {
                ZalnoZo.Controller.MessageController.InfoBoxasDialog(Informessages.DRMDIMELMFPMMAXINFO1 + " " + Globals.KMaxFPMFinger + " " + Informessages.DRMDIMELMFPMMAXINFPM);
            }
        }

        /// <summary>
        /// Works like the sixteen-flag addNewEintrag overload but reports the result: true when the
        /// entry was added, false when the limit blocked it. It uses its own limit message and
        /// raises no IsListEnable notification.
        /// </summary>
        public bool ImportNewEntry(int fingerNummer, int FPMKennung,
            bool sk1, bool sk2, bool sk3, bool sk4, bool sk5, bool sk6, bool sk7, bool sk8,
            bool schleuA, bool schleuB, bool schleuC, bool schleuD, bool IsSperreMitEingangChecked, bool bestätigt)
        {
            int len = this.AlleEinträge.Count();
            bool retVal = true;
            if (len < Globals.KMaxFPMFinger)
            {
                if (AlleEinträge.Count > 0)
                {
                    AlleEinträge[0].setFlagWhenFingerNummerIsIncorrect();
                }

                if (len == 1 && this.AlleEinträge[0].ItemCanBeSaved == false)
                {
                    bool freigabe = false;
                    FPMEintragModel todelete = this.AusgewählterEintrag;
                    this.AlleEinträge.Remove(this.AusgewählterEintrag);
                    this._projectmanager.removeEC_FPMEinträgeModelEintrag(todelete, freigabe);
                    len--;
                }
                string beschreibung = "";
                int anzmin = 0;
                int qualBild = 0;
                // Description, minutiae and image quality come from the finger number caches and
                // fall back to "", 0 and 0 when the finger number is not there. Reading the caches
                // builds them on first use from the entries present at that moment.
                if (this.FingerNummerBeschreibungsDict.ContainsKey(fingerNummer))
                {
                    beschreibung = (string)this.FingerNummerBeschreibungsDict[fingerNummer];
                }
                if (this.FingerNummerMinutienDict.ContainsKey(fingerNummer))
                {
                    anzmin = this.FingerNummerMinutienDict[fingerNummer];
                }
                if (this.FingerNummerBQDict.ContainsKey(fingerNummer))
                {
                    qualBild = this.FingerNummerBQDict[fingerNummer];
                }
                // A true passed by the caller is kept; only false is replaced by the cached flag.
                // For example, if the caller passes false and the cache has 7 → true, finger 7 is
                // added as confirmed.
                if (bestätigt == false)
                {
                    if (this.FingerBestätigtDict.ContainsKey(fingerNummer))
                    {
                        bestätigt = (bool)this.FingerBestätigtDict[fingerNummer];
                    }
                }
                AlleEinträge.Add(new FPMEintragModel(fingerNummer, FPMKennung, len + 1, getAutogeneratetIndex(), beschreibung, anzmin, qualBild,
                    sk1, sk2, sk3, sk4, sk5, sk6, sk7, sk8, schleuA, schleuB, schleuC, schleuD, IsSperreMitEingangChecked, bestätigt));
                this._projectmanager.Add_new_EC_FPMFingerEintrag(AlleEinträge.Last());
                this.gotToListEnd();
                AusgewählterEintrag.SaveItem();
            }
            else
            {
                MessageController.InfoBoxasDialog(string.Format(ZalnoZo.Resources.Informessages.ImportMaxFpmFingers, Globals.KMaxFPMFinger));
                retVal = false;
            }
            return retVal;
        }


        /// <summary>
        /// Same steps as ImportNewEntry: fill description, minutiae and image quality from the
        /// caches, then append. Here hitting the limit only shows the message, and a successful add
        /// raises IsListEnable.
        /// </summary>
        public void addNewEintrag(int fingerNummer, int FPMKennung, 
            bool sk1, bool sk2, bool sk3, bool sk4, bool sk5, bool sk6, bool sk7, bool sk8,
            bool schleuA, bool schleuB, bool schleuC, bool schleuD, bool IsSperreMitEingangChecked, bool bestätigt)
        {
            int len = this.AlleEinträge.Count();
            if (len < Globals.KMaxFPMFinger)
            {
                if (AlleEinträge.Count > 0)
                {
                    AlleEinträge[0].setFlagWhenFingerNummerIsIncorrect();
                }

                if (len == 1 && this.AlleEinträge[0].ItemCanBeSaved == false)
                {
                    bool freigabe = false;
                    FPMEintragModel todelete = this.AusgewählterEintrag;
                    this.AlleEinträge.Remove(this.AusgewählterEintrag);
                    this._projectmanager.removeEC_FPMEinträgeModelEintrag(todelete, freigabe);
                    len--;
                }
                string beschreibung = "";
                int anzmin = 0;
                int qualBild = 0; 
                if (this.FingerNummerBeschreibungsDict.ContainsKey(fingerNummer))
                {
                    beschreibung = (string)this.FingerNummerBeschreibungsDict[fingerNummer];
                }
                if (this.FingerNummerMinutienDict.ContainsKey(fingerNummer))
                {
                    anzmin = this.FingerNummerMinutienDict[fingerNummer];
                }
                if (this.FingerNummerBQDict.ContainsKey(fingerNummer))
                {
                    qualBild = this.FingerNummerBQDict[fingerNummer];
                    
                }
                if (bestätigt == false)
                {
                    if (this.FingerBestätigtDict.ContainsKey(fingerNummer))
                    {
                        bestätigt = (bool)this.FingerBestätigtDict[fingerNummer]; 
                    }
                }
                AlleEinträge.Add(new FPMEintragModel(fingerNummer,FPMKennung,len + 1, getAutogeneratetIndex(), beschreibung, anzmin, qualBild,
                    sk1, sk2, sk3, sk4, sk5, sk6, sk7, sk8, schleuA, schleuB, schleuC, schleuD, IsSperreMitEingangChecked,bestätigt));
                this._projectmanager.Add_new_EC_FPMFingerEintrag(AlleEinträge.Last());
                this.gotToListEnd();
                AusgewählterEintrag.SaveItem();
                this.OnPropertyChanged("IsListEnable");
            }
            else
            {
                ZalnoZo.Controller.MessageController.InfoBoxasDialog(Informessages.DRMDIMELMFPMMAXINFO1 + " " + Globals.KMaxFPMFinger + " " + Informessages.DRMDIMELMFPMMAXINFPM);
            }
        }


        /// <summary>
        /// All values come from the caller, so the finger number caches are not read. The limit,
        /// placeholder, numbering, selection and save steps match the other overloads.
        /// </summary>
        public void addNewEintrag(int fingerNummer, int FPMKennung, string beschreibung, int minutien, int bq, bool sk1, 
            bool sk2, bool sk3, bool sk4, bool sk5, bool sk6, bool sk7, bool sk8,
            bool schleuA, bool schleuB, bool schleuC, bool schleuD, bool IsSperreMitEingangChecked, bool bestätigt)
        {
            int len = this.AlleEinträge.Count();
            if (len < Globals.KMaxFPMFinger)
            {
                if (AlleEinträge.Count > 0)
                {
                    AlleEinträge[0].setFlagWhenFingerNummerIsIncorrect();
                }

                if (len == 1 && this.AlleEinträge[0].ItemCanBeSaved == false)
                {
                    bool freigabe = false;
                    FPMEintragModel todelete = this.AusgewählterEintrag;
                    this.AlleEinträge.Remove(this.AusgewählterEintrag);
                    this._projectmanager.removeEC_FPMEinträgeModelEintrag(todelete, freigabe);
                    len--;
                }
                AlleEinträge.Add(new FPMEintragModel(fingerNummer,FPMKennung,len + 1, getAutogeneratetIndex(), beschreibung, minutien, bq,
                    sk1, sk2, sk3, sk4, sk5, sk6, sk7, sk8, schleuA, schleuB, schleuC, schleuD,IsSperreMitEingangChecked, bestätigt));
                this._projectmanager.Add_new_EC_FPMFingerEintrag(AlleEinträge.Last());
                this.gotToListEnd();
                AusgewählterEintrag.SaveItem();
                this.OnPropertyChanged("IsListEnable");
            }
            else
            {
                ZalnoZo.Controller.MessageController.InfoBoxasDialog(Informessages.DRMDIMELMFPMMAXINFO1 + " " + Globals.KMaxFPMFinger + " " + Informessages.DRMDIMELMFPMMAXINFPM);
            }
        }


        /// <summary>
        /// This method adds a new line at the end of the table. The new item will be <code ref="FPMEintragModel">FPMEintragModel</code>
        /// </summary>
        public void addNewEintrag()
        {
            // Used by removeCurrentEintrag to refill the list. The new entry gets finger number
            // -1, position len + 1 and the next Index, and it becomes the selection.
            int len = this.AlleEinträge.Count();
            if (len < Globals.KMaxFPMFinger)
            {
                if (AlleEinträge.Count > 0)
                {
                    AlleEinträge[0].setFlagWhenFingerNummerIsIncorrect();
                }
                if (len == 1 && this.AlleEinträge[0].ItemCanBeSaved == false)
                {
                    bool freigabe = false;
                    FPMEintragModel todelete = this.AusgewählterEintrag;
                    this.AlleEinträge.Remove(this.AusgewählterEintrag);
                    this._projectmanager.removeEC_FPMEinträgeModelEintrag(todelete, freigabe);
                    len--;
                }
                AlleEinträge.Add(new FPMEintragModel(-1,len + 1, getAutogeneratetIndex()));

                this._projectmanager.Add_new_EC_FPMFingerEintrag(AlleEinträge.Last());

                this.gotToListEnd();
                AusgewählterEintrag.SaveItem();
                this.OnPropertyChanged("IsListEnable");
            }
            else
            {
                ZalnoZo.Controller.MessageController.InfoBoxasDialog(Informessages.DRMDIMELMFPMMAXINFO1 + " " + Globals.KMaxFPMFinger+" "+ Informessages.DRMDIMELMFPMMAXINFPM);
            }
        }


        /// <summary>
        /// With more than one entry, removes the selection, renumbers the entries after it and
        /// steps back. For [A, B, C] with B selected (_currentIndex 1), B is removed, C becomes
        /// number 2, and goOneItemBack selects A. With A selected (_currentIndex 0), C ends up
        /// selected through goToListFirst. With one or no entries, the removed entry is replaced by
        /// a new one from addNewEintrag().
        /// </summary>
        public void removeCurrentEintrag()
        {
            bool freigabe = false;
            if (AlleEinträge.Count > 1)
            {
                // The position is read before Remove, because after removal IndexOf would no
                // longer find the entry.
                int index = this.AlleEinträge.IndexOf(this.AusgewählterEintrag);

                FPMEintragModel todelete = this.AusgewählterEintrag;
                this.AlleEinträge.Remove(this.AusgewählterEintrag);
                this._projectmanager.removeEC_FPMEinträgeModelEintrag(todelete, freigabe);
                // Renumbers only from the removed position on; the entries before it keep their
                // numbers.
                for (int i = index; i < this.AlleEinträge.Count(); i++)
                {
                    this.AlleEinträge[i].SetEintragsnummer = i + 1;
                }
                // _currentIndex still holds the removed entry's old position here, which is why
                // stepping back lands on the entry that came before it.
                this.AusgewählterEintrag = this.goOneItemBack();
            }
            else
            {
                FPMEintragModel todelete = this.AusgewählterEintrag;
                this.AlleEinträge.Remove(this.AusgewählterEintrag);
                this._projectmanager.removeEC_FPMEinträgeModelEintrag(todelete, freigabe);
                this.addNewEintrag();
            }
        }

        /// <summary>
        /// Only sets the flag. löscheAlleEinträgeMitDeleteFlag does the actual removal later.
        /// </summary>
        public void markEntryAsDeleted()
        {
            this.AusgewählterEintrag.IsSetAsDeleted = true;
        }

        /// <summary>
        /// Starts at the end so that each removal steps back onto the entry that is now last. The
        /// loop runs until one entry remains, and the final call removes that one and adds a new
        /// entry. Three entries give two removals in the loop, one more after it, and one fresh
        /// entry at the end.
        /// </summary>
        public void löscheAlleEinträge()
        {
            this.gotToListEnd();
            while (this.AlleEinträge.Count > 1)
            {
                this.removeCurrentEintrag();
            }
            this.removeCurrentEintrag();
        }

        public void setCurrentToDefault()
        {
        }

        /// <summary>
        /// Moves to the entry before _currentIndex, or to the first entry when _currentIndex is 0
        /// or -1. On an empty list that path throws through First().
        /// </summary>
        public FPMEintragModel goOneItemBack()
        {
            if (this._currentIndex > 0)
            {
                this.AusgewählterEintrag = this.AlleEinträge[this._currentIndex - 1];
            }
            else
            {
                this.goToListFirst();
            }
            return this._ausgewählterEintrag;
        }

        /// <summary>
        /// First() throws InvalidOperationException when the list is empty.
        /// </summary>
        public FPMEintragModel goToListFirst()
        {
            this.AusgewählterEintrag = this.AlleEinträge.First();
            return this.AusgewählterEintrag;
        }

        /// <summary>
        /// On an empty list the selection stays as it was and that old entry is returned.
        /// </summary>
        public FPMEintragModel gotToListEnd()
        {
            if (this.AlleEinträge.Count > 0)
            {
                this.AusgewählterEintrag = this.AlleEinträge.Last();
            }

            return this._ausgewählterEintrag;
        }

        /// <summary>
        /// Moves forward one entry and stays on the last one at the end of the list. Last() throws
        /// when the list is empty.
        /// </summary>
        public FPMEintragModel gottoNextItem()
        {
            if (this._currentIndex < this.AlleEinträge.IndexOf(this.AlleEinträge.Last()))
            {
                this.AusgewählterEintrag = this.AlleEinträge[this._currentIndex + 1];
                return this.AusgewählterEintrag;
            }
            else
            {
                return this.gotToListEnd();
            }
        }

        public FPMEintragModel goToItemWithIndex(int i)
        {
            return this._ausgewählterEintrag;
        }
        /// <summary>
        /// An entry that is not in the list leaves the selection unchanged but sets _currentIndex
        /// to -1, so a following goOneItemBack goes to the first entry.
        /// </summary>
        public FPMEintragModel goToItem(FPMEintragModel eintrag)
        {
            this._currentIndex = this.getIndexof(eintrag);
            if (this._currentIndex >= 0)
            {
                this.AusgewählterEintrag = eintrag;
            }

            return this._ausgewählterEintrag;
        }

        public int getIndexof(FPMEintragModel eintrag)
        {
            return this.AlleEinträge.IndexOf(eintrag);
        }

        /// <summary>
        /// Appends the given entry unchanged, so its own Index and number are kept. There is no
        /// placeholder replacement, no project manager call and no change of selection. Only the
        /// limit check is shared with the other overloads.
        /// </summary>
        public void addNewEintrag(FPMEintragModel eintrag)
        {
            int len = this.AlleEinträge.Count();
            if (len < Globals.KMaxFPMFinger)
            {
                AlleEinträge.Add(eintrag);
                this.OnPropertyChanged("IsListEnable");
            }
            else
            {
                ZalnoZo.Controller.MessageController.InfoBoxasDialog(Informessages.DRMDIMELMFPMMAXINFO1 + " " + Globals.KMaxFPMFinger + " " + Informessages.DRMDIMELMFPMMAXINFPM);
            }
        }

        #endregion

        #region checkingmethods

        public int getHighestIndex()
        {
            int index = 0;
            foreach (FPMEintragModel eintrag in AlleEinträge)
            {
                if (eintrag.Index > index)
                {
                    index = eintrag.Index;
                }
            }
            return index;
        }

        /// <summary>
        /// One above the current highest Index; for Index values 1, 4 and 2 this returns 5.
        /// </summary>
        private int getAutogeneratetIndex()
        {
            int index = this.getHighestIndex();
            index++;
            return index;
        }

        /// <summary>
        /// Finger numbers in list order, with any duplicates kept.
        /// </summary>
        public List<int> getallFingerNummern()
        {
            List<int> nummern = new List<int>();
            foreach (FPMEintragModel eintrag in AlleEinträge)
            {
                nummern.Add(eintrag.FingerNummer);
            }
            return nummern;
        }

        /// <summary>
        /// Smallest finger number from 1 to 10000 that no entry uses. [1, 2, 4] gives 3. Numbers
        /// below 1, such as -1, never block a slot. When all 10000 are taken it returns 1, even
        /// though 1 is in use.
        /// </summary>
        public int getNextFreeFingerNummer()
        {
            List<int> alleZahlen = this.getallFingerNummern();
            for (int i = 1; i <= 10000; i++)
            {
                if (!alleZahlen.Contains(i))
                {
                    return i;
                }
            }
            return 1;
        }

        /// <summary>
        /// Returns null when no entry has the number, and otherwise a new collection that holds
        /// every matching entry.
        /// </summary>
        public ObservableCollection<FPMEintragModel> checkForFingerNummer(int number)
        {
            List<int> eintragsnummeren = this.getallFingerNummern();
            if (eintragsnummeren.Contains(number))
            {
                return this.getalleEinträgeMitFingerNummer(number);
            }
            else
            {
                return null;
            }

        }

        /// <summary>
        /// True when at least one entry has the finger number.
        /// </summary>
        public bool checkForFingerNummergetBool(int number)
        {
            List<int> eintragsnummeren = this.getallFingerNummern();
            if (eintragsnummeren.Contains(number))
            {
                return true;
            }
            else
            {
                return false;
            }

        }



        /// <summary>
        /// The result is a new collection; adding to it or removing from it does not change
        /// AlleEinträge.
        /// </summary>
        public ObservableCollection<FPMEintragModel> getalleEinträgeMitFingerNummer(int number)
        {
            ObservableCollection<FPMEintragModel> eintrage = new ObservableCollection<FPMEintragModel>();
            foreach (FPMEintragModel eintrag in this.AlleEinträge)
            {
                if (eintrag.FingerNummer == number)
                {
                    eintrage.Add(eintrag);
                }
            }
            return eintrage;

        }

        /// <summary>
        /// Entry numbers in list order.
        /// </summary>
        public List<int> getEintragNummerList()
        {
            List<int> eintragsnummeren = new List<int>();
            foreach (FPMEintragModel eintrag in this.AlleEinträge)
            {

                eintragsnummeren.Add(eintrag.getEintragsnummer);

            }
            return eintragsnummeren;
        }

        /// <summary>
        /// Returns the first entry with that number, or null.
        /// </summary>
        private FPMEintragModel getEintragmitEintragsnummer(int eintragsnummer)
        {
            foreach (FPMEintragModel eintrag in AlleEinträge)
            {
                if (eintrag.getEintragsnummer == eintragsnummer)
                {
                    return eintrag;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the first entry with that Index, or null when none has it.
        /// </summary>
        private FPMEintragModel getEintragmitIndex(int index)
        {
            foreach (FPMEintragModel eintrag in AlleEinträge)
            {
                if (eintrag.Index == index)
                {
                    return eintrag;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the first match only, so when several entries share a finger number,
        /// löscheEintrag removes just the earliest of them.
        /// </summary>
        private FPMEintragModel getEintragmitFingerNummer(int fingernummer)
        {
            foreach (FPMEintragModel eintrag in AlleEinträge)
            {
                if (eintrag.FingerNummer == fingernummer)
                {
                    return eintrag;
                }
            }
            return null;
        }




        /// <summary>
        /// Finger numbers of every entry flagged IsSetAsDeleted, in list order.
        /// </summary>
        public int[] getMarkedAsDeletedFinger_FingerNumbers()
        {
            int[] markedFinger = new int[] { };

            foreach (FPMEintragModel eintrag in AlleEinträge)
            {
                if (eintrag.IsSetAsDeleted)
                {
                    markedFinger = markedFinger.Concat(new int[] { eintrag.FingerNummer }).ToArray();
                }
            }
            return markedFinger;
        }

        /// <summary>
        /// Returns Index values rather than finger numbers, because getEintragmitIndex looks
        /// entries up by Index during removal.
        /// </summary>
        private int[] getMarkedAsDeletedFinger_Index()
        {
            int[] markedFinger = new int[] { };

            foreach (FPMEintragModel eintrag in AlleEinträge)
            {
                if (eintrag.IsSetAsDeleted)
                {
                    markedFinger = markedFinger.Concat(new int[] { eintrag.Index }).ToArray();
                }
            }
            return markedFinger;
        }

        private bool areThereFingersMarkedAsDeleted()
        {
            Array sd = this.getMarkedAsDeletedFinger_FingerNumbers();
            if (sd.Length == 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The flagged Index values are collected first and then each entry is selected and removed
        /// in turn. Removing the last remaining entry this way still leaves one new entry, as in
        /// removeCurrentEintrag.
        /// </summary>
        public void löscheAlleEinträgeMitDeleteFlag()
        {
            int[] markedFinger = this.getMarkedAsDeletedFinger_Index();
            foreach (int index in markedFinger)
            {
                this.AusgewählterEintrag = this.getEintragmitIndex(index);
                this.removeCurrentEintrag();
            }
        }

        /// <summary>
        /// An unknown finger number returns at once, with no change and no notification.
        /// </summary>
        public void löscheEintrag(int fingerNummer)
        {
            FPMEintragModel eintrag = this.getEintragmitFingerNummer(fingerNummer);
            if (eintrag == null)
            {
                return;
            }
            this.AusgewählterEintrag = eintrag;
            this.removeCurrentEintrag();
            this.OnPropertyChanged("IsListEnable");
        }
        #endregion
    }
}
