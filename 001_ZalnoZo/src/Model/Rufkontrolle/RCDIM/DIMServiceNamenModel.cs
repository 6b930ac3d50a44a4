using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Xml;
using ZalnoZo.Controller;
using static ZalnoZo.Data.Globals;
using ZalnoZo.DataAccess;
using ZalnoZo.Helpers;
using ZalnoZo.Model.Allgemein;
using ZalnoZo.Resources;
using ZalnoZo.View.Zutrittskontrolle;
using ZalnoZo.ViewModel;
using ZalnoZo.ViewModel.Zutrittskontrolle;
using System.Windows.Input;

namespace ZalnoZo.Model.Rufkontrolle.RCDIM
{
    /// <summary>
    /// Holds the service-name entries of a display module, at most five, together with the selected
    /// entry, the duplicate list and the merge command; every add and remove is mirrored into the
    /// temporary project XML.
    /// </summary>
    public class DIMServiceNamenModel : MainModelNotificationClass
    {
        /// <summary>
        /// Reference to the Project Datamanager
        /// </summary>
        private XMLProjectdataManager _projectmanager = XMLProjectdataManager.Instance;


        /// <summary>
        /// Kept in step by the AusgewählterEintrag setter; the navigation methods read it instead
        /// of searching the list again.
        /// </summary>
        private int _currentIndex;  // current index in AlleEinträge list

        /// <summary>
        /// initialize the System Global Setting Model
        /// </summary>
        private SystemSetupModel _syssetup = new SystemSetupModel();

        /// <summary>
        /// Command zum Befehlen für das Zusammenfügen der Einträgen
        /// </summary>
        private CommandViewModel _zusammenFügen = new CommandViewModel();

        public DIMServiceNamenModel()
        {
            // initialize the System Global Setting Model
            _syssetup = _projectmanager.ladeSystemSetup(XMLTypes.tempXML);
        } // end constructor

        public DIMServiceNamenModel(ObservableCollection<DIMServiceName> AlleEinträge)
        {
            // First() throws on an empty collection, so callers must pass at least one entry.
            _ausgewählterEintrag = AlleEinträge.First();
            _alleEinträge = AlleEinträge;
            // initialize the System Global Setting Model
            _syssetup = _projectmanager.ladeSystemSetup(XMLTypes.tempXML);
        } // end constructor

        public DIMServiceNamenModel(XmlNode einträgeNodelist)
        {
            // Entries are numbered from 1 in node order, so the first XML node becomes entry 1.
            ObservableCollection<DIMServiceName> eigäge = new ObservableCollection<DIMServiceName>();
            TürModel[] alleTüren = _projectmanager.ladeTüren(XMLTypes.tempXML);
            int counter = 1;
            foreach (XmlNode node in einträgeNodelist)
            {
                eigäge.Add(new DIMServiceName(node, alleTüren,counter));
                counter++;
            }
            // With no nodes the selection keeps its default empty entry, which is not in the list
            // and so has no index in it.
            if (eigäge.Count > 0)
            {
                _ausgewählterEintrag = eigäge.First();
            }

            _alleEinträge = eigäge;
            // initialize the System Global Setting Model
            _syssetup = _projectmanager.ladeSystemSetup(XMLTypes.tempXML);
        } // end constructor

        /// <summary>
        /// constructor with variable Geräteanschlüsse
        /// </summary>
        /// <param name="gerätConbi"></param>
        public DIMServiceNamenModel(Geräteanschlüsse gerätConbi)
        {
            // Every branch is empty, so the constructor behaves the same for each Geräteanschlüsse
            // value; only this constructor wires up the merge command.
            switch (gerätConbi)
            {
                case Geräteanschlüsse.DRM:
                    break;
                case Geräteanschlüsse.RCDRM:
                    break;
                case Geräteanschlüsse.RCDIM:
                    break;
                default:
                    break;
            }

            // The other constructors keep the command created without arguments, so Merge only
            // triggers the duplicate merge for models built here.
            _zusammenFügen = new CommandViewModel("Aktualiserien", new RelayCommand(param => this.zusammenfügenvonDublikatenButton()));
        } // end constructor

        /// <summary>
        /// Property for accessing the CommandViewModel of zusammenFügen
        /// Das Astualiserien button für die Eründigung der Einträgen
        /// </summary>
        public CommandViewModel Merge
        {
            get
            {
                return _zusammenFügen;
            }
            set
            {
                _zusammenFügen = value;
            }
        } // end Merge

        /// <summary>
        /// the global strorage for all Entries
        /// </summary>
        private ObservableCollection<DIMServiceName> _alleEinträge = new ObservableCollection<DIMServiceName>();
        public ObservableCollection<DIMServiceName> AlleEinträge
        {
            get
            {
                return _alleEinträge;
            }
            set
            {
                _alleEinträge = value;
                OnPropertyChanged("AlleEinträge");
            } // end set
        } // end AlleEinträge

        /// <summary>
        /// the global strorage for all Entries
        /// for accessing as ICollectionView
        /// </summary>
        public ICollectionView AlleEinträgeasView
        {
            get
            {
                // The default view is shared by every binding to this collection, so sorting or a
                // current item set on it affects all of them.
                return CollectionViewSource.GetDefaultView(_alleEinträge);
            } // end get
        } // end AlleEinträgeasView

        /// <summary>
        /// Dublicate Entries found by logical number check
        /// </summary>
        private ObservableCollection<DIMServiceName> _dublikatenEinträgeListe = new ObservableCollection<DIMServiceName>();
        public ObservableCollection<DIMServiceName> DublikatenEinträgeListe
        {
            get
            {
                return _dublikatenEinträgeListe;
            }
            set
            {
                _dublikatenEinträgeListe = value;
                OnPropertyChanged("DublikatenEinträgeListe");
            } // end set
        }

        /// <summary>
        /// the global storage for current selected entry
        /// </summary>
        private DIMServiceName _ausgewählterEintrag = new DIMServiceName();
        /// <summary>
        /// will be executed when current selected entry changed
        /// </summary>
        public DIMServiceName AusgewählterEintrag
        {
            get
            {
                return _ausgewählterEintrag;
            }
            set
            {
                _ausgewählterEintrag = value;
                if (_ausgewählterEintrag != null)
                {
                    // A null selection leaves _currentIndex at its old value, so navigation
                    // carries on from the last valid position.
                    _currentIndex = AlleEinträge.IndexOf(_ausgewählterEintrag);
                }
                OnPropertyChanged("AusgewählterEintrag");
                // LogischeNummer is announced as well, which lets bindings on that name refresh
                // when the selection moves.
                OnPropertyChanged("LogischeNummer");
            } // end set
        }

        /// <summary>
        /// check for emtry list
        /// </summary>
        /// <returns></returns>
        public Boolean IsEmpty()
        {
            // A single blank entry counts as an empty list, because the list is kept with at least
            // one placeholder entry.
            if (AlleEinträge.Count == 1 && AlleEinträge[0].isEintragEmpty())
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// get het count of entries in list
        /// </summary>
        /// <returns></returns>
        public int getNumerOfEnties()
        {
            // The placeholder is not counted, so a list holding only one blank entry reports 0.
            if (IsEmpty())
            {
                return 0;
            }
            else
            {
                return AlleEinträge.Count();
            }
        } // end getNumerOfEnties

        /// <summary>
        /// Adding is refused at five entries; otherwise it is refused only when the list is just
        /// the blank placeholder.
        /// </summary>
        public Boolean HelpersCanAddNewEintragCommandBeExecuted()
        {
            if (this.getNumerOfEnties() >= 5) //5 ist max für neue Einträge
            {
                return false;
            }
            else
            {
                if (_projectmanager.ladeSystemSetup(XMLTypes.tempXML).SystemAsEnum != TallavelBusAnlage.N1System)
                {
                    if (AlleEinträge.Count() == 1)
                    {
                        if (AlleEinträge[0].isEintragEmpty())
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
                else
                {
                    if (AlleEinträge.Count() == 1)
                    {
                        // In this branch the system is already 1+n, so the second test is always
                        // false and only the blank check decides.
                        if (AlleEinträge[0].isEintragEmpty() || _projectmanager.ladeSystemSetup(XMLTypes.tempXML).SystemAsEnum != TallavelBusAnlage.N1System)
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
            }
        }

        /// <summary>
        /// adds a new Entry to the List
        /// </summary>
        public void addNewEintrag(String logNummer, String rc, String klemmean, String klemme, String sortPos,
            String sortKrit, String zeile1Vor, String zeile2Vor, String zeile1Nach, String Zeile2Nach, Boolean[] anzeigeAnDim)
        {
            // The limit is checked before any placeholder is removed, so a full list of five is
            // never changed here.
            int maxCount = kMaxServiceNamen;
            int anzahlEinträge = AlleEinträge.Count();
            if (anzahlEinträge < maxCount)
            {
                if (anzahlEinträge == 1 )
                {
                    // With an RC connected on a 1+n system the single entry counts as a
                    // placeholder when RC or either terminal is missing; in every other case it
                    // counts only when all four text lines are empty.
                    if(GeräteAccessNodeController.Instance.RCConnected && _projectmanager.ladeSystemSetup(XMLTypes.tempXML).System.Equals("1+n System 711"))
                    {
                        if (GeräteAccessNodeController.Instance.RCConnected)
                        {
                            if (anzahlEinträge == 1 && (String.IsNullOrEmpty(AusgewählterEintrag.Ausgewählter_RC) ||
                                String.IsNullOrEmpty(AusgewählterEintrag.Ausgewählte_Klemme) ||
                                String.IsNullOrEmpty(AusgewählterEintrag.Ausgewählte_KlemmeAn)))
                            {
                                bool keepfiles = false;
                                // The reference is kept first because removing it from the list
                                // moves the selection through bindings, and the XML removal needs
                                // the same object.
                                DIMServiceName EntryToRemove = AusgewählterEintrag;
                                AlleEinträge.Remove(AusgewählterEintrag);
                                _projectmanager.removeDIMServicenamen(EntryToRemove, keepfiles);
                                // The count goes down so the new entry takes number 1 in place of
                                // the dropped placeholder.
                                anzahlEinträge--;
                            }
                        }
                    }
                    else
                    {
                        if (anzahlEinträge == 1 && String.IsNullOrEmpty(AusgewählterEintrag.Zeile1Vor) && String.IsNullOrEmpty(AusgewählterEintrag.Zeile1Nach) &&
                            String.IsNullOrEmpty(AusgewählterEintrag.Zeile2Vor) && String.IsNullOrEmpty(AusgewählterEintrag.Zeile2Nach))
                        {
                            Boolean keepFiles = false;
                            DIMServiceName EntryToRemove = AusgewählterEintrag;
                            AlleEinträge.Remove(AusgewählterEintrag);
                            _projectmanager.removeDIMServicenamen(EntryToRemove, keepFiles);
                            anzahlEinträge--;
                        }
                    }
                }
                
                // An RC of "0" is stored as "1".
                if (rc == "0")
                {
                    rc = "1";
                }
                // The entry number is the position (count + 1); the index is one above the highest
                // index found among entries that have a logical number.
                AlleEinträge.Add(new DIMServiceName(logNummer, anzahlEinträge + 1, getAutogeneratetIndex(),rc,
                                  klemmean,klemme,sortPos,sortKrit,zeile1Vor,zeile2Vor,zeile1Nach,Zeile2Nach, anzeigeAnDim ));
                // save item to xml
                _projectmanager.addnewDIMServiceNamen(AlleEinträge.Last());

                // The new entry is selected before SaveItem so that the call acts on it.
                this.gotToListEnd();
                AusgewählterEintrag.SaveItem();
            }
            else
            {
                MessageController.InfoBoxasDialog(Informessages.DRMDIMELMFPMMAXINFO1 + " " + maxCount + " " + Informessages.DRMDIMELMFPMMAXINService);
            }
        } // end addNewEintrag

        /// <summary>
        /// adds a new entry with standart informations
        /// </summary>
        public void addNewEintrag()
        {
            int maxCount = kMaxServiceNamen;
            int anzahlEinträge = AlleEinträge.Count();
            if (anzahlEinträge < maxCount)
            {
                if (anzahlEinträge == 1)
                {
                    if (GeräteAccessNodeController.Instance.RCConnected && _projectmanager.ladeSystemSetup(XMLTypes.tempXML).System.Equals("1+n System 711"))
                    {
                        if (GeräteAccessNodeController.Instance.RCConnected)
                        {
                            if (anzahlEinträge == 1 && (String.IsNullOrEmpty(AusgewählterEintrag.Ausgewählter_RC) ||
                                String.IsNullOrEmpty(AusgewählterEintrag.Ausgewählte_Klemme) ||
                                String.IsNullOrEmpty(AusgewählterEintrag.Ausgewählte_KlemmeAn)))
                            {
                                DIMServiceName EntryToRemove = AusgewählterEintrag;
                                AlleEinträge.Remove(AusgewählterEintrag);
                                _projectmanager.removeDIMServicenamen(EntryToRemove, false);
                                anzahlEinträge--;
                            }
                        }
                    }
                    else
                    {
                        if (anzahlEinträge == 1 && String.IsNullOrEmpty(AusgewählterEintrag.Zeile1Vor) && String.IsNullOrEmpty(AusgewählterEintrag.Zeile1Nach) &&
                            String.IsNullOrEmpty(AusgewählterEintrag.Zeile2Vor) && String.IsNullOrEmpty(AusgewählterEintrag.Zeile2Nach))
                        {
                            DIMServiceName EntryToRemove = AusgewählterEintrag;
                            AlleEinträge.Remove(AusgewählterEintrag);
                            _projectmanager.removeDIMServicenamen(EntryToRemove, false);
                            anzahlEinträge--;
                        }
                    }
                }
                // Same placeholder rule as the overload above, but the logical number comes from
                // the global generator and every other field keeps its default.
                AlleEinträge.Add(new DIMServiceName(getAutogeneratetLogicalNumber(), anzahlEinträge + 1, getAutogeneratetIndex()));
                // save item to xml
                _projectmanager.addnewDIMServiceNamen(AlleEinträge.Last());

                this.gotToListEnd();
                AusgewählterEintrag.SaveItem();
            }
            else
            {
                MessageController.InfoBoxasDialog(Informessages.DRMDIMELMFPMMAXINFO1 + " " + maxCount + " " + Informessages.DRMDIMELMFPMMAXINService);
            }
        } // end addNewEintrag

        /// <summary>
        /// removes the current entry from the list
        /// </summary>
        public void removeCurrentEintrag()
        {
            Boolean keepFiles = false;
            if (AlleEinträge.Count > 1)
            {
                // Entries after the removed one are renumbered so the entry numbers stay 1..n with
                // no gaps; for example, removing entry 2 of 4 turns 3 and 4 into 2 and 3.
                int indexOfCurrentEntry = AlleEinträge.IndexOf(AusgewählterEintrag);
                // Kept first: removing it from the list moves the selection through bindings.
                DIMServiceName EntryToRemove = AusgewählterEintrag;
                AlleEinträge.Remove(AusgewählterEintrag);
                _projectmanager.removeDIMServicenamen(EntryToRemove, keepFiles);
                for (int i = indexOfCurrentEntry; i < AlleEinträge.Count; i++)
                {
                    AlleEinträge[i].SetEintragsnummer = i + 1;
                }
                // goOneItemBack uses the _currentIndex of the removed item, so the selection moves
                // to the entry before it, or to the first when the removed item was first.
                this.AusgewählterEintrag = goOneItemBack();
            }
            else
            {
                // The last entry is never left out: it is removed and a default one is added, so
                // the list is never empty afterwards.
                DIMServiceName EntryToRemove = AusgewählterEintrag;
                AlleEinträge.Remove(AusgewählterEintrag);
                _projectmanager.removeDIMServicenamen(EntryToRemove, keepFiles);
                addNewEintrag();
            }
        } // end removeCurrentEintrag

        /// <summary>
        /// delete all entries
        /// </summary>
        public void löscheAlleEinträge()
        {
            LoggingHandler.Instance.WriteToLog(new Log("Alle Servicenamen werden gelöscht.", TypeMessageBox.Info, true), LogLevel.Info);
            // Selecting the last entry first makes each removal step back one item, so the loop
            // keeps removing from the end.
            this.gotToListEnd();
            while (AlleEinträge.Count > 1)
            {
                removeCurrentEintrag();
            }
            // The final call takes the one-entry path and leaves a new default entry behind.
            removeCurrentEintrag();
        } // end löscheAlleEinträge

        public void setCurrentToDefault()
        {

        } // end setCurrentToDefault


        /// <summary>
        /// set current to index -1
        /// </summary>
        /// <returns>Entry</returns>
        public DIMServiceName goOneItemBack()
        {
            if (this._currentIndex > 0)
            {
                AusgewählterEintrag = AlleEinträge[_currentIndex - 1];
            }
            else
            {
                this.goToListFirst();
            }
            return _ausgewählterEintrag;
        } // end goOneItemBack

        /// <summary>
        /// set current item to first
        /// </summary>
        /// <returns>Entry</returns>
        public DIMServiceName goToListFirst()
        {
            AusgewählterEintrag = AlleEinträge.First();
            return AusgewählterEintrag;
        } // end goToListStart
        /// <summary>
        /// set current item ti last
        /// </summary>
        /// <returns>Entry</returns>
        public DIMServiceName gotToListEnd()
        {
            AusgewählterEintrag = AlleEinträge.Last();
            return _ausgewählterEintrag;
        } // end goToListEnd

        /// <summary>
        /// set current item to next
        /// if next is zero, set to last
        /// </summary>
        /// <returns>Entry</returns>
        public DIMServiceName gottoNextItem()
        {
            // The last valid index is Count - 1; when there is no next item the selection stays on
            // the last one.
            if (_currentIndex < AlleEinträge.IndexOf(AlleEinträge.Last()))
            {
                AusgewählterEintrag = AlleEinträge[_currentIndex + 1];
                return AusgewählterEintrag;
            }
            else
            {
                return gotToListEnd();
            }
        } // end gottoNextItem

        /// <summary>
        /// goto item with number
        /// </summary>
        /// <param name="i">Table entry number</param>
        /// <returns>Entry</returns>
        public DIMServiceName goToItemWithIndex(int i)
        {
            return _ausgewählterEintrag;
        } // end goToItemWithIndex

        /// <summary>
        /// goto the entered item
        /// </summary>
        /// <param name="eintrag">Entry</param>
        /// <returns>Entry</returns>
        public DIMServiceName goToItem(DIMServiceName eintrag)
        {
            // An entry not in the list gives -1, and the selection is left unchanged.
            this._currentIndex = getIndexof(eintrag);
            if (_currentIndex >= 0)
            {
                AusgewählterEintrag = eintrag;
            }
            return _ausgewählterEintrag;
        } // end goToItem


        /// <summary>
        /// Return the index in the Entry list
        /// </summary>
        /// <param name="eintrag">Entry which is searched</param>
        /// <returns></returns>
        public int getIndexof(DIMServiceName eintrag)
        {
            return AlleEinträge.IndexOf(eintrag);
        } // end getIndexof

        /// <summary>
        /// returns the highest index of the entries
        /// </summary>
        /// <returns></returns>
        public int getHighestIndex()
        {
            // Only entries with a logical number count; with none the result is -1, so the next
            // generated index is 0.
            int highestNumber = -1;
            foreach (DIMServiceName eintrag in AlleEinträge)
            {
                if (!String.IsNullOrEmpty(eintrag.LogischeNummer))
                {
                    if (eintrag.Index > highestNumber)
                    {
                        highestNumber = eintrag.Index;
                    }
                }

            }
            return highestNumber;
        } // end getHighestIndex

        /// <summary>
        /// returns the highest logical number of the entries
        /// </summary>
        /// <returns></returns>
        public int getHighestLogicalNumer()
        {
            int highestNumber = 0;
            int convertNr = 0;
            foreach (DIMServiceName eintrag in AlleEinträge)
            {
                if (!String.IsNullOrEmpty(eintrag.LogischeNummer))
                {
                    // Convert.ToInt32 throws FormatException on non-numeric text, so every
                    // non-empty logical number must hold digits only.
                    convertNr = Convert.ToInt32(eintrag.LogischeNummer);
                    if (convertNr > highestNumber)
                    {
                        highestNumber = convertNr;
                    }
                }
            }
            return highestNumber;
        } // end getHighestLogicalNumer

        public void generateLogicalNumberForCurrent(Boolean isService = false)
        {
            AusgewählterEintrag.LogischeNummer = getAutogeneratetLogicalNumber(isService);
        } // end generateLogicalNumberForCurrent


        /// <summary>
        /// checks if a double logical number exists
        /// </summary>
        /// <param name="number">Number</param>
        /// <returns></returns>
        public ObservableCollection<DIMServiceName> checkForDoubleLogicalNumbers(String number)
        {
            // Any entry with this number, the selected one included, counts as a match; the result
            // is null rather than empty when none matches.
            List<String> dublikateList = getallLogicalnumbers();
            if (dublikateList.Contains(number))
            {
                return getalleEinträgeMitLogischerNummer(number);
            }
            else
            {
                return null;
            }
        } // end checkForDoubleLogicalNumbers


        /// <summary>
        /// checks if a double logical number exists and return a collection of the entries
        /// </summary>
        /// <returns></returns>
        public ObservableCollection<DIMServiceName> checkForDoubleLogicalNumbersAndReturnItems()
        {
            ObservableCollection<DIMServiceName> dublikateList = new ObservableCollection<DIMServiceName>();
            List<string> logicalNumberIs = getallLogicalnumbers();
            // Null logical numbers also form a group here, so two entries with no number show up
            // as duplicates.
            List<string> duplicates =
            logicalNumberIs.GroupBy(x => x)
            .Where(g => g.Count() > 1)
            .Select(g => g.Key)
            .ToList();

            foreach (string logNummerDouble in duplicates)
            {
                dublikateList = GlobalHelpers.mergeCollection(dublikateList, getalleEinträgeMitLogischerNummer(logNummerDouble));
            }

            // Null is returned instead of an empty collection when there are no duplicates.
            if (dublikateList.Count() > 0)
            {
                return dublikateList;
            }
            else
            {
                return null;
            }
        } // end checkForDoubleLogicalNumbers


        /// <summary>
        /// checks if a double use of Klemmean in combination with an RC is entered
        /// </summary>
        /// <returns></returns>
        public ObservableCollection<DIMServiceName> checkForDoubleKlemmeonRC(String RC, String kelmmean, String klemme)
        {
            ObservableCollection<DIMServiceName> dublikateList = new ObservableCollection<DIMServiceName>();
            // All three values must match for an entry to count; the edited entry itself is
            // included in the result.
            var query = from eintrag in AlleEinträge
                        where eintrag.RC == RC &&
                        eintrag.KlemmeAn == kelmmean &&
                        eintrag.Ausgewählte_Klemme == klemme
                        select eintrag;

            foreach (DIMServiceName eintrag in query)
            {
                dublikateList.Add(eintrag);
            }
            return dublikateList;
            
        } // end checkForDoubleKlemmeonRC


        /// <summary>
        /// gets all entries wich contains logical number
        /// </summary>
        /// <param name="number"></param>
        /// <returns></returns>
        public ObservableCollection<DIMServiceName> getalleEinträgeMitLogischerNummer(String number)
        {
            ObservableCollection<DIMServiceName> liste = new ObservableCollection<DIMServiceName>();
            foreach (DIMServiceName eintrag in AlleEinträge)
            {
                if (eintrag.LogischeNummer == number)
                {
                    liste.Add(eintrag);
                }
            }
            return liste;
        } // end getalleEinträgeMitLogischerNummer

        /// <summary>
        /// gets first entry with the logical number
        /// </summary>
        /// <param name="number">number</param>
        /// <returns>Entry</returns>
        public DIMServiceName getEintragMitLogischerNummer(String number)
        {
            foreach (DIMServiceName eintrag in AlleEinträge)
            {
                if (eintrag.LogischeNummer == number)
                {
                    return eintrag;
                }
            }
            return null;
        } // end getEintragMitLogischerNummer

        /// <summary>
        /// checks for Double logical Numbers on the List
        /// </summary>
        /// <returns>if logical number is double</returns>
        public Boolean checkForDoubleLogicalNumbers()
        {
            List<String> dublikateList = GlobalHelpers.SimleFindDuplicatesLogicalNumbers(getallLogicalnumbers());
            if (dublikateList.Count > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        } // end checkForDoubleLogicalNumbers

        public ObservableCollection<DIMServiceName> addToListEinträegmitLogicalNumber(String logischeNummer, ObservableCollection<DIMServiceName> einträge)
        {
            // The passed collection is changed in place and returned; it is not copied.
            foreach (DIMServiceName eintrag in AlleEinträge)
            {
                if (eintrag.LogischeNummer == logischeNummer)
                {
                    einträge.Add(eintrag);
                }
            }
            return einträge;
        } // end addToListEinträegmitLogicalNumber

        /// <summary>
        /// get the List of logical numbers for double ckeck
        /// </summary>
        /// <returns></returns>
        public List<String> getlogicalNumbersList()
        {
            List<String> liste = new List<string>();
            foreach (DIMServiceName eintrag in AlleEinträge)
            {
                liste.Add(eintrag.LogischeNummer);
            }
            return liste;
        } // end getlogicalNumbersList

        /// <summary>
        /// replaces all Zeilen with forbidden Chars entered as "?"
        /// </summary>
        public void ersetztenAllerSonderzeichendurchFragezeichen()
        {
            String special = "?";

            List<String> forbiddenChars;

            foreach (DIMServiceName eintrag in AlleEinträge)
            {
                forbiddenChars = new List<String>();
                forbiddenChars.Add("2");
                forbiddenChars.Add("4");
                forbiddenChars.Add("5");

                foreach (String forbidden in forbiddenChars)
                {
                    // String.Replace returns a new string, and the results here are discarded, so
                    // the entries' lines stay as they were.
                    eintrag.Zeile1Vor.Replace(forbidden, special);
                    eintrag.Zeile2Vor.Replace(forbidden, special);
                    eintrag.Zeile1Nach.Replace(forbidden, special);
                    eintrag.Zeile2Nach.Replace(forbidden, special);
                } // end foreach
            } // and Foreach
        } // end ersetztenAllerSonderzeichendurchFragezeichen

        /// <summary>
        /// ersetzte mit Hilfe der Interpretationlogik einzelne zeichen durch ein einfaches Fragenzeichen 
        /// </summary>
        public void tauscheSonderZeichenDerEinträgeZuFragezeichen()
        {
            foreach (DIMServiceName eintrag in AlleEinträge)
            {
                eintrag.ersetztenAllerSonderzeichendurchFragezeichen();
            }
        } // end tauscheSonderZeichenDerEinträgeZuFragezeichen

        /// <summary>
        /// ersetzt in allem Einträgen die logischenNummern, mit allen Einträgen die aus der scanvorgang als Dublikate erkannt wurden
        /// </summary>
        private void zusammenfügenvonDublikatenButton()
        {
            DIMServiceName merkedEintrag;
            // Each duplicate's logical number is written back to the list entry with the same
            // entry number, so the entry numbers must be unique.
            foreach (DIMServiceName dubEintrag in DublikatenEinträgeListe)
            {
                merkedEintrag = getEintragmitEintragsnummer(dubEintrag.getEintragsnummer);
                if (merkedEintrag != null)
                {
                    merkedEintrag.LogischeNummer = dubEintrag.LogischeNummer;
                }
            }
        } // end zusammenfügenvonDublikatenButton

        /// <summary>
        /// gibt den Eintrag mit der angeforderten Eintragsnummer zurück
        /// </summary>
        /// <param name="eintragsnummer">Eintragsnummer</param>
        /// <returns>DIMServiceName</returns>
        private DIMServiceName getEintragmitEintragsnummer(int eintragsnummer)
        {
            foreach (DIMServiceName eintrag in AlleEinträge)
            {
                if (eintrag.getEintragsnummer == eintragsnummer)
                {
                    return eintrag;
                }
            }
            return null;
        } // end getEintragmitEintragsnummer

        /// <summary>
        /// get an autogeeratet Logical Number
        /// </summary>
        private String getAutogeneratetLogicalNumber(Boolean isService = false)
        {
            return GlobalHelpers.getAutoGeneratedLogicalNumberForDIM(isService);
        }
        /// <summary>
        /// get a List of all Logical Numbers
        /// </summary>
        /// <returns></returns>
        private List<String> getallLogicalnumbers()
        {
            List<String> logicalNues = new List<string>();
            foreach (DIMServiceName eintrag in AlleEinträge)
            {
                logicalNues.Add(eintrag.LogischeNummer);
            }
            return logicalNues;
        }

        /// <summary>
        /// generated the next logical number that is not Taken
        /// </summary>
        /// <returns></returns>
        private int getAutogeneratetIndex()
        {
            // Example: if the highest index is 3, the new index is 4.
            int index = getHighestIndex();
            index++;
            return index;
        } // end getAutogeneratetIndex
    } // end class
} // end namespace
