/*
 * Manages the ordered list of COM code entries and the currently selected entry. Each add or
 * remove is applied to the in-memory collection and mirrored to XMLProjectdataManager. A list
 * holding exactly one entry whose ItemCanBeSaved is false counts as empty. The add methods replace
 * that placeholder, and removing the last entry creates a new blank one. Eintragsnummer is the
 * 1-based list position and is renumbered after removals, while Index comes from the highest
 * existing Index plus one. Lookups by code number, duplicate checks and a lazily built
 * code-to-description dictionary serve the rest of the application.
 */
using ZalnoZo.DataAccess;
using ZalnoZo.Resources;
using ZalnoZo.ViewModel.Zutrittskontrolle;
using ZalnoZo.Helpers;
using ZalnoZo.Helpers.Datatypes;
using ZalnoZo.Controller;
using ZalnoZo.Data;
using static ZalnoZo.Data.Globals;
using System.Windows.Data;
using System.Collections.ObjectModel;
using System;
using System.Xml;
using System.Reflection;
using System.Collections.Generic;
using System.Linq;
using ZalnoZo.ViewModel;
using ZalnoZo.Model.Rufkontrolle;
using System.ComponentModel;

namespace ZalnoZo.Model.Zutrittskontrolle.COM
{
    public class COMEinträgeModel : MainModelNotificationClass
    {
        /// <summary>
        /// Built on first read of CodeBeschreibungsDict. List changes do not rebuild it, so
        /// fülleBeschreibungsDict must be called again to refresh it.
        /// </summary>
        private Dictionary<string, string> codeBeschreibungsDict;
        /// <summary>
        /// Updated by the AusgewählterEintrag setter and by goToItem. goOneItemBack and
        /// gottoNextItem read it to step relative to the selection.
        /// </summary>
        private int _currentIndex;
        private ZalnoZo.DataAccess.XMLProjectdataManager _projectmanager = XMLProjectdataManager.Instance;
        /// <summary>
        /// Replaced by the loaded system setup in every constructor except the device-type one.
        /// </summary>
        private SystemSetupModel _syssetup = new SystemSetupModel();
        private CommandViewModel _zusammenFügen = new CommandViewModel();
        private SafeObservableCollection<COMEintragModel> _alleEinträge = new SafeObservableCollection<COMEintragModel>();
        /// <summary>
        /// Default selection, so the parameterless and device-type constructors still have a
        /// non-null selected entry even though it is not in the list.
        /// </summary>
        private COMEintragModel _ausgewählterEintrag = new COMEintragModel();
        public COMEinträgeModel()
        {
            this._syssetup = _projectmanager.ladeSystemSetup(ZalnoZo.Data.Globals.XMLTypes.tempXML);
        }

        /// <summary>
        /// First() throws InvalidOperationException on an empty collection. The selection is set
        /// via the field, so _currentIndex keeps its default of 0, which matches the first item.
        /// </summary>
        public COMEinträgeModel(SafeObservableCollection<COMEintragModel> AlleEinträge)
        {
            _ausgewählterEintrag = AlleEinträge.First();
            _alleEinträge = AlleEinträge;
            this._syssetup = _projectmanager.ladeSystemSetup(ZalnoZo.Data.Globals.XMLTypes.tempXML);
        }
        public COMEinträgeModel(XmlNode einträgeNodelist)
        {
            SafeObservableCollection<COMEintragModel> einträge = new SafeObservableCollection<COMEintragModel>();
            // Entries are numbered from 1 in document order.
            int Eintragsnummer = 1;
            //Ablauf pro Eintrag
            foreach (XmlNode eintrag in einträgeNodelist)
            {
                //neues Objekt erstellen und in Liste hinzufügen
                COMEintragModel neuerEintrag = new COMEintragModel(eintrag, Eintragsnummer);
                // Flags an entry when any earlier entry already has its code number. For codes
                // "7", "7", "7", the second and third entries are flagged and the first is not.
                neuerEintrag.setFlagWhenCodenummerIsIncorrect(einträge.Any(e => e.CodeNummer == neuerEintrag.CodeNummer));
                einträge.Add(neuerEintrag);
                Eintragsnummer++;
            }

            // An empty node list keeps the default selection, which is not part of the list.
            if (einträge.Count > 0) { _ausgewählterEintrag = einträge.First(); }
            _alleEinträge = einträge;
            _syssetup = _projectmanager.ladeSystemSetup(ZalnoZo.Data.Globals.XMLTypes.tempXML);
        }
        //constructor for ComboBox Items
        public COMEinträgeModel(Geräteanschlüsse gerätConbi)
        {

        }
        public Dictionary<string, string> CodeBeschreibungsDict
        {
            get
            {
                // Lazy fill. fülleBeschreibungsDict assigns through the setter, so the getter then
                // returns the new dictionary.
                if (codeBeschreibungsDict == null)
                {
                    fülleBeschreibungsDict();
                }
                return codeBeschreibungsDict;
            }
            set
            {
                codeBeschreibungsDict = value;
            }
        }
        public CommandViewModel ZusammenFügen
        {
            get { return _zusammenFügen; }
            set { _zusammenFügen = value; }
        }
        //list of objekts in collection
        public SafeObservableCollection<COMEintragModel> AlleEinträge
        {
            get { return _alleEinträge; }
            set
            {
                _alleEinträge = value;
                OnPropertyChanged("AlleEinträge");
            }
        }
        public ICollectionView AlleEinträgeasView
        {
            // CollectionViewSource hands back the same default view for the same collection, so
            // all bindings share its sorting, filtering and current item.
            get { return CollectionViewSource.GetDefaultView(this._alleEinträge); }
        }
        //current item in collection with given index
        public COMEintragModel AusgewählterEintrag
        {
            get { return _ausgewählterEintrag; }
            set
            {
                // _currentIndex becomes -1 if the value is not in the list. Listeners of
                // "CodeNummer" are notified too.
                _ausgewählterEintrag = value;
                _currentIndex = this.AlleEinträge.IndexOf(_ausgewählterEintrag);
                OnPropertyChanged("AusgewählterEintrag");
                OnPropertyChanged("CodeNummer");
            }
        }
        /// <summary>
        /// True wenn im Datenmodell keine gültigen Daten wurden. Ein ungültiger Datensatz immer ein einzelnen Eintrag welcher nicht Speicherbar ist
        /// </summary>
        /// <returns></returns>
        public bool isEmpty()
        {

            // An empty list returns false here, because only the single-placeholder case counts as
            // empty.
            if (AlleEinträge.Count == 1 && AlleEinträge[0].ItemCanBeSaved == false)
            {
                return true;
            }
            return false;
        }
        public int getNumerOfEnties()
        {
            // Reports 0 for the placeholder case and the real count otherwise.
            if (isEmpty()) return 0;
            return AlleEinträge.Count();

        }
        /// <summary>
        /// Checks if a new Entry can be added to the List
        /// </summary>
        /// <returns></returns>
        public bool HelpersCanAddNewEintragCommandBeExecuted()
        {
            // The limit check comes first. A single unsaveable entry then blocks adding until that
            // entry becomes saveable.
            if (getNumerOfEnties() >= Globals.kMaxECCodes)
            {
                return false;
            }
            if (AlleEinträge.Count() == 1)
            {
                if (AlleEinträge[0].ItemCanBeSaved == false)
                {
                    return false;
                }
                return true;
            }
            return true;
        }
        public void setAllEntryToOldDataSet()
        {
            // Once every flag is cleared, removeEinträgeNotNewRecords targets every entry.
            foreach (var item in AlleEinträge)
            {
                item.IsNewRecordAfterECRead = false;
            }
        }
        /// <summary>
        /// Fills a Dictionary with all Entries in the List. This is used to get quick access of a specific Codenummer and the assoziated name and is used quite a lot of place in the Apllication.
        /// </summary>
        public void fülleBeschreibungsDict()
        {

            LoggingHandler.Instance.WriteToLog(new Log(Globals.START, MethodBase.GetCurrentMethod(), Globals.TypeMessageBox.Info), LogLevel.Info);
            //Code Dictionary
            CodeBeschreibungsDict = new Dictionary<string, string>();
            foreach (COMEintragModel code in AlleEinträge)
            {
                //Falls Code Zuordnung besteht
                if (!string.IsNullOrEmpty(code.Beschreibung))
                {
                    // Only the first entry with a given code number and a non-empty description
                    // is kept.
                    if (!CodeBeschreibungsDict.ContainsKey(code.CodeNummer))
                        CodeBeschreibungsDict.Add(code.CodeNummer, code.Beschreibung);
                }
            }
        }
        /// <summary>
        /// Adds a new Entry to the List if condition are matched. Sets the Entry after adding in to the datamodel as new Item
        /// </summary>
        /// <param name="codenummer"></param>
        /// <param name="beschreibung"></param>
        /// <param name="sk1"></param>
        /// <param name="sk2"></param>
        /// <param name="sk3"></param>
        /// <param name="sk4"></param>
        /// <param name="sk5"></param>
        /// <param name="sk6"></param>
        /// <param name="sk7"></param>
        /// <param name="sk8"></param>
        /// <param name="schleuA"></param>
        /// <param name="schleuB"></param>
        /// <param name="schleuC"></param>
        /// <param name="schleuD"></param>
        public void addNewEintrag(string codenummer, string beschreibung, bool sk1, bool sk2, bool sk3, bool sk4, bool sk5, bool sk6, bool sk7, bool sk8, bool schleuA, bool schleuB, bool schleuC, bool schleuD,bool IsSperreMitEingangChecked)
        {
            int Counter = AlleEinträge.Count();
            if (Counter < Globals.kMaxECCodes)
            {
                // When the only entry cannot be saved, the selected entry is removed from the list
                // and the project data and the counter drops by one, so the new entry gets number
                // 1.
                if (Counter == 1 && AlleEinträge[0].ItemCanBeSaved == false) { bool zuruecksetzen = false; COMEintragModel gel = AusgewählterEintrag; AlleEinträge.Remove(AusgewählterEintrag); _projectmanager.removeEC_COMEinträgeModelEintrag(gel, zuruecksetzen); --Counter; }

                AlleEinträge.Add(new COMEintragModel(codenummer, Counter + 1, getAutogeneratetIndex(), beschreibung, sk1, sk2, sk3, sk4, sk5, sk6, sk7, sk8, schleuA, schleuB, schleuC, schleuD, IsSperreMitEingangChecked));
                _projectmanager.Add_new_EC_COMEintrag(AlleEinträge.Last());
                gotToListEnd();
                AusgewählterEintrag.SaveItem();
            }
            else
            {
                // At the limit nothing is added; the message joins two resource texts around
                // kMaxECCodes.
                MessageController.InfoBoxasDialog(Informessages.DRMDIMELMFPMMAXINFO1 + " " + Globals.kMaxECCodes + " " + Informessages.DRMDIMELMFPMMAXINCODE);
            }
        }
        /// <summary>
        /// Adds a new Entry to the List. Sets the Entry after adding in to the datamodel as new Item
        /// </summary>
        /// <param name="codeNummer"></param>
        /// <param name="beschreibung"></param>
        public void addNewEintrag(string codeNummer, string beschreibung)
        {
            int Counter = AlleEinträge.Count();
            if (Counter < Globals.kMaxECCodes)
            {
                if (Counter == 1 && AlleEinträge[0].ItemCanBeSaved == false) { bool zuruecksetzen = false; COMEintragModel gel = AusgewählterEintrag; AlleEinträge.Remove(AusgewählterEintrag); _projectmanager.removeEC_COMEinträgeModelEintrag(gel, zuruecksetzen); --Counter; }

                // Same flow as the full overload, with only the code number and description
                // supplied.
                AlleEinträge.Add(new COMEintragModel(codeNummer, Counter + 1, getAutogeneratetIndex(), beschreibung));
                _projectmanager.Add_new_EC_COMEintrag(AlleEinträge.Last());
                gotToListEnd();
                AusgewählterEintrag.SaveItem();
            }
            else
            {
                MessageController.InfoBoxasDialog(Informessages.DRMDIMELMFPMMAXINFO1 + " " + Globals.kMaxECCodes + " " + Informessages.DRMDIMELMFPMMAXINCODE);
            }
        }
        /// <summary>
        /// Adds a new Entry to the List if condition are matched. Sets the Entry after adding in to the datamodel as new Item.
        /// </summary>
        public void addNewEintrag()
        {
            int Counter = AlleEinträge.Count();
            if (Counter < Globals.kMaxECCodes)
            {
                if (Counter == 1 && AlleEinträge[0].ItemCanBeSaved == false) { bool zuruecksetzen = false; COMEintragModel gel = AusgewählterEintrag; AlleEinträge.Remove(AusgewählterEintrag); _projectmanager.removeEC_COMEinträgeModelEintrag(gel, zuruecksetzen); --Counter; }

                // Creates a blank entry with an empty code number. Removal methods use this to
                // leave a placeholder behind.
                AlleEinträge.Add(new COMEintragModel("", Counter + 1, getAutogeneratetIndex()));
                _projectmanager.Add_new_EC_COMEintrag(AlleEinträge.Last());
                gotToListEnd();
                AusgewählterEintrag.SaveItem();
            }
            else
            {
                MessageController.InfoBoxasDialog(Informessages.DRMDIMELMFPMMAXINFO1 + " " + Globals.kMaxECCodes + " " + Informessages.DRMDIMELMFPMMAXINCODE);
            }
        }
        public void removeEinträgeNotNewRecords()
        {
            // Collects code numbers first and removes afterwards, so the collection is not changed
            // while being enumerated. Each listed number removes the first entry that still
            // carries it.
            List<string> list = this.getallCodeNumbersWhereItemIsNotNew();
            foreach (string codeNumber in list)
            {
                removeEinträgeMitCodeNumber(codeNumber);
            }
        }
        /// <summary>
        /// With more than one entry, removes the first entry with that code number, renumbers the
        /// entries after it and selects the first entry. With one entry, removes the selected entry
        /// whatever its code number and adds a blank placeholder.
        /// </summary>
        public void removeEinträgeMitCodeNumber(string codeNumer)
        {
            //schreiben in Datei false
            bool zuruecksetzen = false;
            if (AlleEinträge.Count() > 1)
            {
                COMEintragModel einreagZumRmove = getCodeMitCodeNummer(codeNumer);
                int currentIndex = AlleEinträge.IndexOf(einreagZumRmove);
                AlleEinträge.Remove(einreagZumRmove);
                _projectmanager.removeEC_COMEinträgeModelEintrag(einreagZumRmove, zuruecksetzen);
                // Renumbers only from the removed position on. Removing position 1 of entries
                // numbered 1–4 turns the former numbers 3 and 4 into 2 and 3.
                for (int i = currentIndex; i < AlleEinträge.Count; i++)
                {
                    AlleEinträge[i].SetEintragsnummer = i + 1;
                }
                goToListFirst();
            }
            else
            {
                COMEintragModel einreagZumRmove = AusgewählterEintrag;
                AlleEinträge.Remove(AusgewählterEintrag);
                _projectmanager.removeEC_COMEinträgeModelEintrag(einreagZumRmove, zuruecksetzen);
                addNewEintrag();
            }
        }
        /// <summary>
        /// After removal, _currentIndex still holds the removed position, so goOneItemBack selects
        /// the entry before it, or the first entry when position 0 was removed.
        /// </summary>
        public void removeCurrentEintrag()
        {
            //Schreiben in Datei false
            bool zuruecksetzen = false;
            if (AlleEinträge.Count() > 1)
            {
                int currentIndex = AlleEinträge.IndexOf(AusgewählterEintrag);
                COMEintragModel einreagZumRmove = AusgewählterEintrag;
                AlleEinträge.Remove(AusgewählterEintrag);
                _projectmanager.removeEC_COMEinträgeModelEintrag(einreagZumRmove, zuruecksetzen);

                for (int i = currentIndex; i < AlleEinträge.Count; i++)
                {
                    AlleEinträge[i].SetEintragsnummer = i + 1;
                }

                AusgewählterEintrag = goOneItemBack();
            }
            else
            {
                COMEintragModel einreagZumRmove = AusgewählterEintrag;
                AlleEinträge.Remove(AusgewählterEintrag);
                _projectmanager.removeEC_COMEinträgeModelEintrag(einreagZumRmove, zuruecksetzen);
                addNewEintrag();
            }

        }
        /// <summary>
        /// Starts at the end and removes the current entry repeatedly; each removal selects the
        /// previous entry, so the list empties from back to front. For entries a, b, c: c, then b,
        /// then the final call removes a and adds one blank placeholder.
        /// </summary>
        public void löscheAlleEinträge()
        {
            gotToListEnd();
            while (AlleEinträge.Count > 1)
            {
                removeCurrentEintrag();
            }
            removeCurrentEintrag();
        }

        //--------------------
        public void setCurrentToDefault()
        {
        }
        #region Navigation
        public COMEintragModel goOneItemBack()
        {
            // At position 0, or after _currentIndex became -1, the first entry is selected.
            if (_currentIndex > 0)
            {
                this.AusgewählterEintrag = AlleEinträge[_currentIndex - 1];
            }
            else
            {
                goToListFirst();
            }
            return _ausgewählterEintrag;
        }
        public COMEintragModel goToListFirst()
        {
            // First() throws on an empty list.
            this.AusgewählterEintrag = AlleEinträge.First();
            return AusgewählterEintrag;
        }

        public COMEintragModel gotToListEnd()
        {
            // On an empty list the current selection is returned unchanged.
            if (AlleEinträge.Count > 0)
            {
                this.AusgewählterEintrag = AlleEinträge.Last();
            }
            return _ausgewählterEintrag;
        }
        public COMEintragModel gottoNextItem()
        {
            // At the last entry the selection stays there. Last() throws on an empty list.
            if (_currentIndex < AlleEinträge.IndexOf(AlleEinträge.Last()))
            {
                this.AusgewählterEintrag = AlleEinträge[_currentIndex + 1];
                return AusgewählterEintrag;
            }
            else
            {
                return gotToListEnd();
            }
        }
        public COMEintragModel goToItemWithIndex(int i)
        {
            return _ausgewählterEintrag;
        }
        public COMEintragModel goToItem(COMEintragModel eintrag)
        {
            // If the entry is not in the list, _currentIndex becomes -1 but the selection is kept,
            // so a later goOneItemBack jumps to the first entry.
            _currentIndex = getIndexof(eintrag);
            if (_currentIndex >= 0)
            {
                this.AusgewählterEintrag = eintrag;
            }
            return _ausgewählterEintrag;
        }
        /// <summary>
        /// Returns the indexOf with given Item from the list
        /// </summary>
        /// <param name="eintrag"></param>
        /// <returns></returns>
        public int getIndexof(COMEintragModel eintrag)
        {
            return AlleEinträge.IndexOf(eintrag);
        }
        #endregion

        /// <summary>
        /// Only appends under the limit. It does not replace the placeholder, persist, number or
        /// select the entry.
        /// </summary>
        public void addNewEintrag(COMEintragModel eintrag)
        {
            int listSize = AlleEinträge.Count();
            if (listSize < Globals.kMaxECCodes)
            {
                AlleEinträge.Add(eintrag);
            }
            else
            {
                MessageController.InfoBoxasDialog(Informessages.DRMDIMELMFPMMAXINFO1 + " " + Globals.kMaxECCodes + " " + Informessages.DRMDIMELMFPMMAXINCODE);
            }
        }
        //gets the highest Index from an item in the collection
        public int getHighestIndex()
        {
            int max = 0;
            foreach (COMEintragModel item in AlleEinträge)
            {
                if (item.Index > max)
                {
                    max = item.Index;
                }
            }
            return max;
        }
        //--------------
        public ObservableCollection<COMEintragModel> checkForDoubleCodeNumbers(string number)
        {
            // Returns every entry with the number, or null rather than an empty collection when
            // there are none.
            List<string> list = getallCodeNumbers();
            if (list.Contains(number))
            {
                return getalleEinträgeMitCodeNummer(number);
            }
            return null;
        }
        public Boolean checkForDoubleCodeNumbersgetBool(string number)
        {
            List<string> list = getallCodeNumbers();
            if (list.Contains(number))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Returns the first matching entry, or null.
        /// </summary>
        public COMEintragModel getCodeMitCodeNummer(string number)
        {
            foreach (COMEintragModel code in AlleEinträge)
            {
                if (code.CodeNummer == number)
                {
                    return code;
                }
            }
            return null;
        }
        public ObservableCollection<COMEintragModel> getalleEinträgeMitCodeNummer(string number)
        {
            ObservableCollection<COMEintragModel> returnList = new ObservableCollection<COMEintragModel>();
            foreach (COMEintragModel code in AlleEinträge)
            {
                if (code.CodeNummer == number)
                {
                    returnList.Add(code);
                }
            }
            return returnList;
        }
        public bool checkForDoubleLogicalNumbers()
        {
            // Passes all code numbers, duplicates included, to GlobalHelpers and reports true when
            // it returns any.
            List<string> list = GlobalHelpers.SimleFindDuplicatesLogicalNumbers(getallCodeNumbers());
            if (list.Count > 0)
            {
                return true;
            }
            return false;
        }
        // fügt alle einträge mit der Codenummer 
        public ObservableCollection<COMEintragModel> addToListEinträegmitLogicalNumber(string CodeNummer, ObservableCollection<COMEintragModel> einträge)
        {
            foreach (COMEintragModel code in AlleEinträge)
            {
                if (code.CodeNummer == CodeNummer)
                {
                    einträge.Add(code);
                }
            }
            return einträge;
        }
        public List<string> getCodeNumbersList()
        {
            // Code numbers in list order, including duplicates and the placeholder's number.
            List<string> list = new List<string>();
            foreach (COMEintragModel item in AlleEinträge)
            {
                list.Add(item.CodeNummer);
            }
            return list;
        }
        /// <summary>
        /// Ersetzt alle Sonderzeichen die verboten sind anhand deinner Readme mit einem ?
        /// </summary>
        public void ersetztenAllerSonderzeichendurchFragezeichen()
        {
            string fragezeichen = "?";
            foreach (var item in AlleEinträge)
            {
                List<string> sonderzeichen = new List<string>();
                sonderzeichen.Add("2");
                sonderzeichen.Add("4");
                sonderzeichen.Add("5");
                foreach (var special in sonderzeichen)
                {
                    item.Beschreibung.Replace(special, fragezeichen);
                }
            }
        }     
        //--------------

        private COMEintragModel getEintragmitEintragsnummer(int eintragsnummer)
        {
            // Returns the first entry with that number, or null.
            foreach (var eintrag in AlleEinträge)
            {
                if (eintrag.getEintragsnummer == eintragsnummer)
                {
                    return eintrag;
                }
            }
            return null;
        }

        private int getAutogeneratetIndex()
        {
            // Does not fill gaps. Index values 2 and 9 give 10, even after lower entries were
            // removed.
            int i = getHighestIndex();
            i++;
            return i;
        }
        //--------------
        private List<string> getallCodeNumbers()
        {
            List<string> list = new List<string>();
            foreach (COMEintragModel item in AlleEinträge)
            {
                list.Add(item.CodeNummer);
            }
            return list;
        }
        private List<string> getallCodeNumbersWhereItemIsNotNew()
        {
            // Gathers the code numbers of entries loaded before the last read, i.e. those with
            // IsNewRecordAfterECRead false.
            List<string> list = new List<string>();
            foreach (COMEintragModel item in AlleEinträge)
            {
                if(!item.IsNewRecordAfterECRead)
                {
                    list.Add(item.CodeNummer);
                }
            }
            return list;
        }
    }

}
