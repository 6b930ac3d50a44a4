/*
 * Holds the list of ELM card entries for one view, together with the selected entry and its
 * position, and mirrors every add and remove into the XMLProjectdataManager project data. The add
 * methods all follow one path: check the count against Data.Globals.KMaxELMKarten, drop a lone
 * placeholder entry, append a new entry with the next free Index, persist it, select it and save
 * it. A list holding exactly one entry whose ItemCanBeSaved is false is treated as empty, which
 * governs the entry count, IsListEnable and whether a new entry may be added. Navigation methods
 * move the selection using the cached _currentIndex, and lookup helpers search the entries by card
 * number.
 */
using ZalnoZo.DataAccess;
using ZalnoZo.Helpers;
using ZalnoZo.Helpers.Datatypes;
using ZalnoZo.ViewModel;
using ZalnoZo.ViewModel.Zutrittskontrolle;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml;
using System.Collections.ObjectModel;
using System.Windows.Data;
using ZalnoZo.Model.Rufkontrolle;


namespace ZalnoZo.Model.Zutrittskontrolle.ELM
{
    public class ELMKartenEinträgeModel : MainModelNotificationClass
    {
        #region Fields

        /// <summary>
        /// Shared project-data singleton; the constructors load the system setup through it, and
        /// every add and remove path writes the change into it.
        /// </summary>
        XMLProjectdataManager _projectmanager = XMLProjectdataManager.Instance;

        /// <summary>
        /// Three of the constructors replace this initial instance with the setup loaded from the
        /// temp XML; the Geräteanschlüsse constructor keeps the instance created here.
        /// </summary>
        SystemSetupModel _syssetup = new SystemSetupModel();

        /// <summary>
        /// Lazily built cache mapping card number to description. It stays null until first read
        /// and is not refreshed when AlleEinträge changes.
        /// </summary>
        private Dictionary<string, string> kennungsBeschreibungsDict;
        /// <summary>
        /// Position of the selected entry in AlleEinträge. Only the AusgewählterEintrag setter and
        /// goToItem write it, so it keeps its old value after an entry is removed until the
        /// selection is set again.
        /// </summary>
        private int _currentIndex;


        #endregion // Fields
        #region Properties

        public Dictionary<string, string> KennungBeschreibungsDict
        {
            get
            {
                // The dictionary is built only on the first read. Later reads return the same
                // snapshot until fülleBeschreibungsDict runs again or the setter assigns a new
                // dictionary.
                if (kennungsBeschreibungsDict == null)
                {
                    fülleBeschreibungsDict();
                }
                return kennungsBeschreibungsDict;
            }

            set { kennungsBeschreibungsDict = value; }
        }


        /// <summary>
        /// Recomputed on every read: false for zero entries or for the lone unsaveable placeholder.
        /// Bindings only refresh when the add methods raise IsListEnable.
        /// </summary>
        public bool IsListEnable
        {
            get
            {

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


        public CommandViewModel ZusammenFügen
        {
            get { return _zusammenFügen; }
            set { _zusammenFügen = value; }
        }


        public SafeObservableCollection<ELMKartenEintragModel> AlleEinträge
        {
            get
            {

                return _alleEinträge;
            }

            set
            {
                // Raises AlleEinträge only. Bindings on AlleEinträgeasView keep the view of the
                // old collection until they read that property again.
                _alleEinträge = value;
                OnPropertyChanged("AlleEinträge");
            }
        }

        public ICollectionView AlleEinträgeasView
        {
            get
            {
                // Returns the WPF default view for whichever collection _alleEinträge currently
                // holds, so replacing the collection also yields a different view.
                return CollectionViewSource.GetDefaultView(_alleEinträge);
            }

        }


        public ELMKartenEintragModel AusgewählterEintrag
        {
            get
            {
                return _ausgewählterEintrag;
            }

            set
            {
                // Null is ignored, so the selection can never be cleared through this setter. A
                // value that is not in the list sets _currentIndex to -1.
                if (value != null)
                {
                    _ausgewählterEintrag = value;
                    _currentIndex = AlleEinträge.IndexOf(_ausgewählterEintrag);
                    OnPropertyChanged("AusgewählterEintrag");
                }
            }
        }


        // Backing up filds for properties above

        private CommandViewModel _zusammenFügen = new CommandViewModel();

        /// <summary>
        /// Starts empty; the default constructor and the Geräteanschlüsse constructor keep this
        /// empty collection.
        /// </summary>
        private SafeObservableCollection<ELMKartenEintragModel> _alleEinträge = new SafeObservableCollection<ELMKartenEintragModel>();

        /// <summary>
        /// Starts as a standalone entry that is not part of AlleEinträge, and stays that way
        /// whenever no constructor selects a real entry.
        /// </summary>
        private ELMKartenEintragModel _ausgewählterEintrag = new ELMKartenEintragModel();



        #endregion // Properties

        #region Constructors


        public ELMKartenEinträgeModel()
        {
            _syssetup = _projectmanager.ladeSystemSetup(Data.Globals.XMLTypes.tempXML);
        }

        public ELMKartenEinträgeModel(SafeObservableCollection<ELMKartenEintragModel> AlleEinträge)
        {
            // First throws InvalidOperationException on an empty collection, so callers must pass
            // at least one entry. _currentIndex stays 0, which matches this first entry.
            _ausgewählterEintrag = AlleEinträge.First<ELMKartenEintragModel>();
            _alleEinträge = AlleEinträge;
            _syssetup = _projectmanager.ladeSystemSetup(Data.Globals.XMLTypes.tempXML);

        }

        /// <summary>
        /// Each child node becomes one entry, numbered 1, 2, 3… in document order.
        /// </summary>
        public ELMKartenEinträgeModel(XmlNode einträgeNodelist)
        {
            SafeObservableCollection<ELMKartenEintragModel> einträge = new SafeObservableCollection<ELMKartenEintragModel>();
            _alleEinträge = einträge;
            int currentIndex = 1;
            ELMKartenEintragModel tempeintrag;
            foreach (XmlNode node in einträgeNodelist)
            {
                tempeintrag = new ELMKartenEintragModel(node, currentIndex);
                // The duplicate check runs before the entry is added, so it only sees earlier
                // nodes. For card numbers A, B, A, only the third entry receives true.
                tempeintrag.setFlagWhenKartenKennungIsIncorrect(checkForDoubleKartenKennunggetBool(tempeintrag.KartenNummer));
                einträge.Add(tempeintrag);
                currentIndex++;
            }
            // For an empty node list the selection stays the standalone default entry.
            if (einträge.Count > 0)
            {
                _ausgewählterEintrag = einträge.First<ELMKartenEintragModel>();
            }
            _alleEinträge = einträge;
            _syssetup = _projectmanager.ladeSystemSetup(Data.Globals.XMLTypes.tempXML);
            
        }




        public ELMKartenEinträgeModel(Data.Globals.Geräteanschlüsse gerätConbi)
        {
        }

        #endregion //Constructors
        #region Methods

        /// <summary>
        /// Marks every entry as no longer new after a read; the collection itself is unchanged.
        /// </summary>
        public void setAllEntryToOldDataSet()
        {
            foreach (var item in AlleEinträge)
            {
                item.IsNewRecordAfterECRead = false;
            }
        }

        /// <summary>
        /// Rebuilds the dictionary from scratch through the property setter, so any earlier
        /// snapshot is replaced. Entries with a null or empty description add no key, so their card
        /// number is missing unless another entry with that number has a description.
        /// </summary>
        public void fülleBeschreibungsDict()
        {

            Controller.LoggingHandler.Instance.WriteToLog(new Controller.Log(Data.Globals.START,
System.Reflection.MethodBase.GetCurrentMethod(), Data.Globals.TypeMessageBox.Info), Data.Globals.LogLevel.Info);
            // Only the first entry with a given card number and a non-empty description is
            // kept.
            KennungBeschreibungsDict = new Dictionary<string, string>();
            foreach (var item in AlleEinträge)
            {
                if (!String.IsNullOrEmpty(item.Beschreibung))
                {
                    if (!KennungBeschreibungsDict.ContainsKey(item.KartenNummer))
                        KennungBeschreibungsDict.Add(item.KartenNummer, item.Beschreibung);
                }
            }
        }


        /// <summary>
        /// Exactly one entry with ItemCanBeSaved false counts as empty. A truly empty list returns
        /// false here, although getNumerOfEnties still reports 0 for it through Count.
        /// </summary>
        public bool isEmpty()
        {
            if (AlleEinträge.Count == 1)
            {
                if (!AlleEinträge[0].ItemCanBeSaved)
                {
                    return true;
                }
            }
            return false;
        }


        /// <summary>
        /// Returns 0 for the placeholder case and the real count otherwise. For example, one
        /// unsaveable entry gives 0, while one saveable entry gives 1.
        /// </summary>
        public int getNumerOfEnties()
        {
            if (isEmpty())
            {
                return 0;
            }
            return AlleEinträge.Count<ELMKartenEintragModel>();
        }

        /// <summary>
        /// Returns false at the limit, or when the only entry is the unsaveable placeholder. It
        /// returns true for an empty list and for any list of two or more below the limit.
        /// </summary>
        public bool HelpersCanAddNewEintragCommandBeExecuted()
        {
            if (getNumerOfEnties() >= Data.Globals.KMaxELMKarten)
            {
                return false;
            }

            if (AlleEinträge.Count<ELMKartenEintragModel>() == 1)
            {
                if (!AlleEinträge[0].ItemCanBeSaved)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            else
            {
                return true;
            }

        }


        /// <summary>
        /// Follows the same path as the long addNewEintrag, but reports the over-limit case through
        /// its return value and a formatted message. It does not raise IsListEnable.
        /// </summary>
        public bool ImportNewEntry(string kartenkennung, String beschreibung,
            Boolean sk1, Boolean sk2, Boolean sk3, Boolean sk4, Boolean sk5, Boolean sk6, Boolean sk7, Boolean sk8,
            Boolean schleuA, Boolean schleuB, Boolean schleuC, Boolean schleuD, Boolean IsSperreMitEingangChecked)
        {
            int i = AlleEinträge.Count<ELMKartenEintragModel>();
            bool canByImportedWithoutErrorMessage = true;
            if (i < Data.Globals.KMaxELMKarten)
            {
                // When the sole entry cannot be saved, the current selection is removed from the
                // list and from the project data, and i drops to 0 so the new entry gets number 1.
                // This assumes the selection is that sole entry.
                if (i == 1)
                {
                    if (!AlleEinträge[0].ItemCanBeSaved)
                    {
                        Boolean ResetProgramCanBereseted = false;
                        var TempRemove = AusgewählterEintrag;
                        AlleEinträge.Remove(AusgewählterEintrag);
                        _projectmanager.removeEC_ELMKartenEinträgeModelEintrag(TempRemove, ResetProgramCanBereseted);
                        i = i - 1;
                    }
                }
                // The entry number is the list position (i + 1), while Index is the highest
                // existing Index plus one. With Index values 3 and 7 already present, the new
                // entry gets Index 8 and number 3.
                AlleEinträge.Add(new ELMKartenEintragModel(kartenkennung, i + 1, getAutogeneratetIndex(), beschreibung,
                    sk1, sk2, sk3, sk4, sk5, sk6, sk7, sk8, schleuA, schleuB, schleuC, schleuD, IsSperreMitEingangChecked));
                // Persisted right after the append, before gotToListEnd selects it, so SaveItem
                // below acts on the new entry.
                _projectmanager.Add_new_EC_ELMKartenEintrag(AlleEinträge.Last<ELMKartenEintragModel>());
                // Letzter Eintrag wird immer der aktuelle Eintrag
                gotToListEnd();
                AusgewählterEintrag.SaveItem();
            }
            else
            {
                // The limit is only checked before placeholder removal, so a full list never
                // reaches the add path.
                Controller.MessageController.InfoBoxasDialog(string.Format(ZalnoZo.Resources.Informessages.ImportMaxElmCards, Data.Globals.KMaxELMKarten));
                canByImportedWithoutErrorMessage = false;
            }

            return canByImportedWithoutErrorMessage;
        }

        /// <summary>
        /// Adds a fully specified entry. Over the limit it shows an info box and leaves the list
        /// unchanged.
        /// </summary>
        public void addNewEintrag(string kartenkennung, String beschreibung,
            Boolean sk1, Boolean sk2, Boolean sk3, Boolean sk4, Boolean sk5, Boolean sk6, Boolean sk7, Boolean sk8,
            Boolean schleuA, Boolean schleuB, Boolean schleuC, Boolean schleuD, Boolean IsSperreMitEingangChecked)
        {
            int i = AlleEinträge.Count<ELMKartenEintragModel>();
            if (i < Data.Globals.KMaxELMKarten)
            {
                if (i == 1)
                {
                    if (!AlleEinträge[0].ItemCanBeSaved)
                    {
                        Boolean ResetProgramCanBereseted = false;
                        var TempRemove = AusgewählterEintrag;
                        AlleEinträge.Remove(AusgewählterEintrag);
                        _projectmanager.removeEC_ELMKartenEinträgeModelEintrag(TempRemove, ResetProgramCanBereseted);
                        i = i - 1;
                    }
                }
                AlleEinträge.Add(new ELMKartenEintragModel(kartenkennung, i + 1, getAutogeneratetIndex(), beschreibung,
                    sk1, sk2, sk3, sk4, sk5, sk6, sk7, sk8, schleuA, schleuB, schleuC, schleuD, IsSperreMitEingangChecked));
                _projectmanager.Add_new_EC_ELMKartenEintrag(AlleEinträge.Last<ELMKartenEintragModel>());
                // Letzter Eintrag wird immer der aktuelle Eintrag
                gotToListEnd();
                AusgewählterEintrag.SaveItem();
                // Lets bindings re-read IsListEnable, since it is computed rather than stored.
                OnPropertyChanged("IsListEnable");
                return;
            }
            Controller.MessageController.InfoBoxasDialog(ZalnoZo.Resources.Informessages.DRMDIMELMFPMMAXINFO1
                                                       + " " + Data.Globals.KMaxELMKarten + " "
                                                       + ZalnoZo.Resources.Informessages.DRMDIMELMFPMMAXINELM);
        }

        /// <summary>
        /// Same add path, but only card number and description are passed to the new entry.
        /// </summary>
        public void addNewEintrag(String KartenNummer, String beschreibung)
        {
            int i = AlleEinträge.Count<ELMKartenEintragModel>();
            if (i < Data.Globals.KMaxELMKarten)
            {
                if (i == 1)
                {
                    if (!AlleEinträge[0].ItemCanBeSaved)
                    {
                        Boolean ResetProgramCanBereseted = false;
                        var TempRemove = AusgewählterEintrag;
                        AlleEinträge.Remove(AusgewählterEintrag);
                        _projectmanager.removeEC_ELMKartenEinträgeModelEintrag(TempRemove, ResetProgramCanBereseted);
                        i = i - 1;
                    }
                }
                AlleEinträge.Add(new ELMKartenEintragModel(KartenNummer, i + 1, getAutogeneratetIndex(), beschreibung));
                _projectmanager.Add_new_EC_ELMKartenEintrag(AlleEinträge.Last<ELMKartenEintragModel>());
                // Letzter Eintrag wird immer der aktuelle Eintrag
                gotToListEnd();
                AusgewählterEintrag.SaveItem();
                OnPropertyChanged("IsListEnable");
                return;
            }
            Controller.MessageController.InfoBoxasDialog(ZalnoZo.Resources.Informessages.DRMDIMELMFPMMAXINFO1
                                + " " + Data.Globals.KMaxELMKarten + " "
                                + ZalnoZo.Resources.Informessages.DRMDIMELMFPMMAXINELM);
        }

        /// <summary>
        /// Adds an entry with an empty card number. removeCurrentEintrag uses this so the list
        /// never ends up with no entries.
        /// </summary>
        public void addNewEintrag()
        {
            int i = AlleEinträge.Count<ELMKartenEintragModel>();
            if (i < Data.Globals.KMaxELMKarten)
            {

                if (i == 1)
                {
                    if (!AlleEinträge[0].ItemCanBeSaved)
                    {
                        Boolean ResetProgramCanBereseted = false;
                        var TempRemove = AusgewählterEintrag;
                        AlleEinträge.Remove(AusgewählterEintrag);
                        _projectmanager.removeEC_ELMKartenEinträgeModelEintrag(TempRemove, ResetProgramCanBereseted);
                        i = i - 1;
                    }
                }
                AlleEinträge.Add(new ELMKartenEintragModel("", i + 1, getAutogeneratetIndex()));
                _projectmanager.Add_new_EC_ELMKartenEintrag(AlleEinträge.Last<ELMKartenEintragModel>());
                // Letzter Eintrag wird immer der aktuelle Eintrag
                gotToListEnd();
                AusgewählterEintrag.SaveItem();
                OnPropertyChanged("IsListEnable");
                return;
            }
            Controller.MessageController.InfoBoxasDialog(ZalnoZo.Resources.Informessages.DRMDIMELMFPMMAXINFO1
                + " " + Data.Globals.KMaxELMKarten + " "
                + ZalnoZo.Resources.Informessages.DRMDIMELMFPMMAXINELM);
        }

        /// <summary>
        /// Removes the selected entry from the list and from the project data, then either
        /// renumbers the rest or replaces a last remaining entry with a blank one.
        /// </summary>
        public void removeCurrentEintrag()
        {
            Boolean ResetProgramCanBereseted = false;
            if (this.AlleEinträge.Count > 1)
            {
                int currentindex, i;

                currentindex = AlleEinträge.IndexOf(AusgewählterEintrag);
                var TempRemove = AusgewählterEintrag;
                AlleEinträge.Remove(AusgewählterEintrag);
                _projectmanager.removeEC_ELMKartenEinträgeModelEintrag(TempRemove, ResetProgramCanBereseted);
                // Entries after the removed one shift left, so renumbering starts at its old
                // position. Removing number 2 of 4 turns numbers 1, 3, 4 into 1, 2, 3.
                for (i = currentindex; i < AlleEinträge.Count; i++)
                {
                    AlleEinträge[i].SetEintragsnummer = i + 1;
                }
                // _currentIndex still holds the removed position here, so goOneItemBack selects
                // the entry just before it. If the first entry was removed, it selects the new
                // first entry.
                AusgewählterEintrag = goOneItemBack();
            }
            else
            {
                // With one entry, or none, the selection is removed and a blank entry is added, so
                // the list always ends with one entry.
                var TempRemove = AusgewählterEintrag;
                AlleEinträge.Remove(AusgewählterEintrag);
                _projectmanager.removeEC_ELMKartenEinträgeModelEintrag(TempRemove, ResetProgramCanBereseted);
                addNewEintrag();
            }
        }

        /// <summary>
        /// Starting at the end means each removeCurrentEintrag removes the last entry. No
        /// renumbering is needed, and goOneItemBack then selects the new last entry.
        /// </summary>
        public void löscheAlleEinträge()
        {
            gotToListEnd();

            while (AlleEinträge.Count > 1)
            {
                removeCurrentEintrag();
            }
            removeCurrentEintrag(); // damit der letzte Eintrag noch gelöscht wird und aus der Datenbank auch verschwindet
        }

        public void setCurrentToDefault()
        {

        }

        /// <summary>
        /// Steps back one position using the cached index. At position 0 or below it falls back to
        /// the first entry.
        /// </summary>
        public ELMKartenEintragModel goOneItemBack()
        {
            if (_currentIndex > 0)
            {
                AusgewählterEintrag = AlleEinträge[_currentIndex - 1];
            }
            else
            {
                goToListFirst();
            }
            return _ausgewählterEintrag;
        }

        /// <summary>
        /// First throws on an empty list, so this needs at least one entry.
        /// </summary>
        public ELMKartenEintragModel goToListFirst()
        {
            AusgewählterEintrag = AlleEinträge.First<ELMKartenEintragModel>();
            return AusgewählterEintrag;
        }

        /// <summary>
        /// On an empty list the selection is left unchanged and returned as is.
        /// </summary>
        public ELMKartenEintragModel gotToListEnd()
        {
            if (AlleEinträge.Count > 0)
            {
                AusgewählterEintrag = AlleEinträge.Last<ELMKartenEintragModel>();
            }
            return _ausgewählterEintrag;
        }

        /// <summary>
        /// Needs a non-empty list. It moves forward one entry, and on the last entry it stays there
        /// through gotToListEnd.
        /// </summary>
        public ELMKartenEintragModel gottoNextItem()
        {
            ELMKartenEintragModel toRetrun;

            if (_currentIndex < AlleEinträge.IndexOf(AlleEinträge.Last<ELMKartenEintragModel>()))
            {
                AusgewählterEintrag = AlleEinträge[_currentIndex + 1];
                return AusgewählterEintrag;
            }
            toRetrun = gotToListEnd();
            return toRetrun;

        }

        public ELMKartenEintragModel goToItemWithIndex(int i)
        {
            return _ausgewählterEintrag;
        }
        /// <summary>
        /// The selection changes only when the entry is found. _currentIndex is assigned before
        /// that check.
        /// </summary>
        public ELMKartenEintragModel goToItem(ELMKartenEintragModel eintrag)
        {
            _currentIndex = getIndexof(eintrag);
            if (_currentIndex >= 0)
            {
                AusgewählterEintrag = eintrag;
            }

            return _ausgewählterEintrag;
        }

        public int getIndexof(ELMKartenEintragModel eintrag)
        {
            return AlleEinträge.IndexOf(eintrag);
        }



        /// <summary>
        /// Appends the given object as is: no number, Index, persistence, placeholder handling or
        /// selection change.
        /// </summary>
        public void addNewEintrag(ELMKartenEintragModel eintrag)
        {
            int i = AlleEinträge.Count<ELMKartenEintragModel>();
            if (i < Data.Globals.KMaxELMKarten)
            {
                AlleEinträge.Add(eintrag);
                OnPropertyChanged("IsListEnable");
                return;
            }
            Controller.MessageController.InfoBoxasDialog(ZalnoZo.Resources.Informessages.DRMDIMELMFPMMAXINFO1
                                                       + " " + Data.Globals.KMaxELMKarten + " "
                                                       + ZalnoZo.Resources.Informessages.DRMDIMELMFPMMAXINELM);
        }

        /// <summary>
        /// Returns 0 for an empty list, since only Index values above 0 raise the result.
        /// </summary>
        public int getHighestIndex()
        {
            int highestindex = 0;
            foreach (var item in AlleEinträge)
            {
                if (item.Index > highestindex)
                {
                    highestindex = item.Index;
                }
            }

            return highestindex;
        }

        /// <summary>
        /// One more than the highest Index. It gives 1 for an empty list, and gaps in the Index
        /// values are never reused.
        /// </summary>
        private int getAutogeneratetIndex()
        {
            int highestindex = getHighestIndex();
            highestindex++;
            return highestindex;
        }

        /// <summary>
        /// Keeps list order and duplicates, one card number per entry.
        /// </summary>
        private List<string> getallKartenKennungen()
        {
            List<string> kartenicons = new List<string>();
            foreach (var item in AlleEinträge)
            {
                kartenicons.Add(item.KartenNummer);
            }
            return kartenicons;
        }


        /// <summary>
        /// Returns null, not an empty collection, when no entry has the number. Otherwise it
        /// returns every matching entry.
        /// </summary>
        public ObservableCollection<ELMKartenEintragModel> checkForKartenKennungen(string number)
        {
            List<String> kartenkennungen = getallKartenKennungen();
            if (kartenkennungen.Contains(number))
            {
                return getalleEinträgeMitKartenNummer(number);
            }
            return null;
        }
        /// <summary>
        /// True if any entry, including a placeholder, has exactly this card number.
        /// </summary>
        public bool checkForDoubleKartenKennunggetBool(string number)
        {
            List<String> kartenkennungen = getallKartenKennungen();
            if (kartenkennungen.Contains(number))
            {
                return true;
            }
            return false;
        }

        public ObservableCollection<ELMKartenEintragModel> getalleEinträgeMitKartenNummer(string number)
        {

            ObservableCollection<ELMKartenEintragModel> einträge = new ObservableCollection<ELMKartenEintragModel>();
            foreach (var item in AlleEinträge)
            {
                if (item.KartenNummer == number)
                {
                    einträge.Add(item);
                }
            }
            return einträge;
        }


        /// <summary>
        /// Returns the first match in list order, or null.
        /// </summary>
        public ELMKartenEintragModel getFirstEintragMitKartenNummer(string number)
        {
            ObservableCollection<ELMKartenEintragModel> einträge = new ObservableCollection<ELMKartenEintragModel>();
            foreach (var item in AlleEinträge)
            {
                if (item.KartenNummer == number)
                {
                    return item;
                }
            }
            return null;
        }


        /// <summary>
        /// True when the helper's result for all card numbers is non-empty.
        /// </summary>
        public bool checkForDoubleLogicalNumbers()
        {
            List<string> first = GlobalHelpers.SimleFindDuplicatesLogicalNumbers(getallKartenKennungen());
            if (first.Count > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Appends matches to the caller's collection and returns that same collection, so earlier
        /// contents are kept.
        /// </summary>
        public ObservableCollection<ELMKartenEintragModel> addToListEinträegmitLogicalNumber(string KartenNummer, ObservableCollection<ELMKartenEintragModel> einträge)
        {
            foreach (ELMKartenEintragModel item in AlleEinträge)
            {
                if (item.KartenNummer == KartenNummer)
                {
                    einträge.Add(item);
                }
            }
            return einträge;
        }

        /// <summary>
        /// Returns a new list of all card numbers in list order, one per entry.
        /// </summary>
        public List<string> getKartenKennungList()
        {
            List<string> kartenkennungen = new List<string>();

            foreach (ELMKartenEintragModel item in AlleEinträge)
            {
                kartenkennungen.Add(item.KartenNummer);
            }

            return kartenkennungen;
        }

        /// <summary>
        /// Linear search by entry number; returns null when no entry has it.
        /// </summary>
        private ELMKartenEintragModel getEintragmitEintragsnummer(int eintragsnummer)
        {

            foreach (ELMKartenEintragModel item in AlleEinträge)
            {
                if (item.getEintragsnummer == eintragsnummer)
                {
                    return item;
                }
            }
            return null;
        }


        public void ersetztenAllerSonderzeichendurchFragezeichen()
        {
            String fragezeichen = "?";
            foreach (var item in AlleEinträge)
            {
                List<string> sonderzeichen = new List<string>();
                sonderzeichen.Add("2");
                sonderzeichen.Add("4");
                sonderzeichen.Add("5");
                foreach (var sonderzeichenitem in sonderzeichen)
                {
                    item.Beschreibung.Replace(sonderzeichenitem, fragezeichen);
                }
            }
        }


        #endregion // Methods
    }
}
