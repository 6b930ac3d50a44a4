/*
 * Keeps an observable list of entry models with one selected entry and that entry's list position,
 * and mirrors each add and remove into the project data manager. Constructors fill the list from a
 * given collection or from XML nodes (numbering them from 1), or only wire the merge command. Add
 * methods may first discard a lone blank entry, then append a new entry numbered Count + 1 with
 * the next free index, register it with the project manager, select it and save it. Removal
 * renumbers the entries after the removed one and moves the selection back; removing the last
 * remaining entry replaces it with a fresh one. Lookup helpers find entries by logical number,
 * entry number, sort position or clamp, and report duplicated logical numbers.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using ZalnoZo.ViewModel.Zutrittskontrolle;
using static ZalnoZo.Data.Globals;
using System.Windows.Input;
using ZalnoZo.Helpers;
using System.ComponentModel;
using System.Windows.Data;
using ZalnoZo.Data;
using ZalnoZo.Model.Allgemein;
using ZalnoZo.Controller;
using ZalnoZo.DataAccess;
using ZalnoZo.ViewModel;

namespace ZalnoZo.Model.Rufkontrolle.RCDIM
{
    public class RC_DIM_DRM_COMEinträgeModel : MainModelNotificationClass
    {
        /// <summary>
        /// Shared project data manager; every add and remove below goes through it so the stored
        /// project stays in step with AlleEinträge.
        /// </summary>
        private XMLProjectdataManager _projectmanager = XMLProjectdataManager.Instance;
        /// <summary>
        /// Placeholder selection that is not part of any list; it stays selected after the default
        /// constructor, the device constructor, or when the XML node list is empty.
        /// </summary>
        private RD_DIM_DRM_COMEintragModel _ausgewählterEintrag = new RD_DIM_DRM_COMEintragModel();
        /// <summary>
        /// Position of the selected entry in AlleEinträge, set by both selection setters and by
        /// goToItem; goOneItemBack and gottoNextItem step from it. It is -1 when the selected entry
        /// is not in the list.
        /// </summary>
        private int _currentIndex;
        /// <summary>
        /// Loaded from the temporary XML by three of the four constructors; the device constructor
        /// keeps this default instance.
        /// </summary>
        private SystemSetupModel _syssetup = new SystemSetupModel();

        private ObservableCollection<RD_DIM_DRM_COMEintragModel> _alleEinträge = new ObservableCollection<RD_DIM_DRM_COMEintragModel>();
        private CommandViewModel _zusammenFügen = new CommandViewModel();
        /// <summary>
        /// Source list for MergeDuplicateButton; its items are matched to AlleEinträge by entry
        /// number, not by reference.
        /// </summary>
        private ObservableCollection<RD_DIM_DRM_COMEintragModel> _dublikatenEinträgeListe = new ObservableCollection<RD_DIM_DRM_COMEintragModel>();

        #region Kostrutkoren

        /// <summary>
        /// Starts with an empty list while the placeholder entry stays selected, so Remove and
        /// IndexOf on it find nothing.
        /// </summary>
        public RC_DIM_DRM_COMEinträgeModel()
        {
            _syssetup = _projectmanager.ladeSystemSetup(XMLTypes.tempXML);
        }

        /// <summary>
        /// First() throws InvalidOperationException on an empty collection, so callers must pass at
        /// least one entry; the collection reference itself is kept, so later changes are seen by
        /// the caller too.
        /// </summary>
        public RC_DIM_DRM_COMEinträgeModel(ObservableCollection<RD_DIM_DRM_COMEintragModel> AlleEinträge)
        {
            _ausgewählterEintrag = AlleEinträge.First();
            _alleEinträge = AlleEinträge;
            _syssetup = _projectmanager.ladeSystemSetup(XMLTypes.tempXML);
        }

        /// <summary>
        /// Builds one entry per child node, giving each the full door list and a running entry
        /// number starting at 1.
        /// </summary>
        public RC_DIM_DRM_COMEinträgeModel(System.Xml.XmlNode entriesNodeList)
        {
            LoggingHandler.Instance.WriteToLog(new Log("Initialisiere Liste der aller Einträge (DIM/DRM)", TypeMessageBox.Info), LogLevel.Info);
            ObservableCollection<RD_DIM_DRM_COMEintragModel> _entries = new ObservableCollection<RD_DIM_DRM_COMEintragModel>();
            TürModel[] alleTüren = _projectmanager.ladeTüren(XMLTypes.tempXML);



            // Entry numbers follow node order: the third node becomes entry 3.
            int zähler = 1;
            foreach (System.Xml.XmlNode item in entriesNodeList)
            {
                _entries.Add(new RD_DIM_DRM_COMEintragModel(item, alleTüren, zähler));
                zähler++;
            }

            // Guards First(), which would throw on an empty node list; in that case the
            // placeholder stays selected.
            if (_entries.Count > 0)
                _ausgewählterEintrag = _entries.First();
            _alleEinträge = _entries;
            _syssetup = _projectmanager.ladeSystemSetup(XMLTypes.tempXML);
            LoggingHandler.Instance.WriteToLog(new Log("Eintragsliste für DIM/DRM wurde initialisiert", TypeMessageBox.Info), LogLevel.Info);
        }

        public RC_DIM_DRM_COMEinträgeModel(Geräteanschlüsse deviceCombi)
        {
            switch (deviceCombi)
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

            // Only this constructor binds the merge command; the others keep the default
            // CommandViewModel, and this one leaves the list empty and the system setup unloaded.
            ZusammenFügen = new CommandViewModel("Aktualiserien", new RelayCommand(param => this.MergeDuplicateButton()));
        }

        #endregion

        #region  UI - Properties

        public CommandViewModel ZusammenFügen
        {
            get { return _zusammenFügen; }
            // Raises no change notification, so a binding made before this assignment keeps the
            // old command.
            set { _zusammenFügen = value; }
        }

        public ObservableCollection<RD_DIM_DRM_COMEintragModel> AlleEinträge
        {
            get { return _alleEinträge; }
            // Replacing the collection raises a notification but does not reset the selection or
            // _currentIndex, which may then refer to the old list.
            set
            {
                _alleEinträge = value;
                OnPropertyChanged("AlleEinträge");
            }
        }

        public ICollectionView AlleEinträgeasView
        {
            // Returns the default view of the collection current at call time; after AlleEinträge
            // is replaced a new view is returned, but no change notification is raised for this
            // property.
            get { return CollectionViewSource.GetDefaultView(_alleEinträge); }
        }

        public ObservableCollection<RD_DIM_DRM_COMEintragModel> DublikatenEinträgeListe
        {
            get { return _dublikatenEinträgeListe; }
            set
            {
                _dublikatenEinträgeListe = value;
                OnPropertyChanged("DublikatenEinträgeListe");
            }
        }

        public RD_DIM_DRM_COMEintragModel AusgewählterEintrag
        {
            get { return _ausgewählterEintrag; }
            // Storing the index lets the scroll methods step relative to the selection; each
            // selection also refreshes the entry's RC lists, which the OhneListRefresh variant
            // skips.
            set
            {
                _ausgewählterEintrag = value;
                if (_ausgewählterEintrag != null)
                {
                    _currentIndex = AlleEinträge.IndexOf(_ausgewählterEintrag);
                    _ausgewählterEintrag.RefreshAllRCLists();
                }
                OnPropertyChanged("AusgewählterEintrag");
                // LogischeNummer is raised on this model so bindings to the selected entry's
                // number update as well.
                OnPropertyChanged("LogischeNummer");
            }
        }

        public RD_DIM_DRM_COMEintragModel AusgewählterEintragOhneListRefresh
        {
            get { return _ausgewählterEintrag; }
            // Same as AusgewählterEintrag without RefreshAllRCLists; it raises the
            // AusgewählterEintrag notification so bindings on the main property still update.
            set
            {
                _ausgewählterEintrag = value;
                if (_ausgewählterEintrag != null)
                {
                    _currentIndex = AlleEinträge.IndexOf(_ausgewählterEintrag);
                }
                OnPropertyChanged("AusgewählterEintrag");
                OnPropertyChanged("LogischeNummer");
            }
        }

        #endregion


        #region  Function:

        /// <summary>
        /// True only for a list of exactly one entry that reports itself empty; an empty list
        /// (Count 0) returns false.
        /// </summary>
        public bool IsEmpty()
        {
            if (AlleEinträge.Count == 1 && AlleEinträge[0].isEintragEmpty())
                return true;
            return false;
        }

        /// <summary>
        /// Counts a lone blank entry as zero: one empty entry gives 0, three entries give 3.
        /// </summary>
        public int GetNumerOfEntries()
        {
            if (IsEmpty())
                return 0;
            return AlleEinträge.Count();
        }

        public void AusgewählterEintragUpdateToView()
        {
        }

        /// <summary>
        /// A lone blank entry counts as 0 and passes the limit check, but the next check still
        /// returns false for it, so adding is blocked until it has content.
        /// </summary>
        public bool HelpersCanAddNewEintragCommandBeExecuted()
        {

            if (GetNumerOfEntries() >= Globals.kMaxRCEntries)
                return false;

            if (AlleEinträge.Count() == 1)
            {
                if (AlleEinträge[0].isEintragEmpty())
                    return false;
                else
                    return true;
            }

            return true;
        }

        public bool HelpersCanDeleteEintragCommandBeExecuted()
        {
            return true;
        }


        #region Add methods

        public void addNewEintrag(string rc, string klemmean, string klemme, string sortPos, string sortKrit, RationSelect standardSortAuswahlZeile, int freeSortPos, string zeile1Vor, string zeile2Vor,
            string zeile1Nach, string Zeile2Nach, bool[] anzeigeAnDim)
        {
            // Working count that becomes the new entry number; it is lowered when the placeholder
            // is dropped so the new entry gets number 1.
            int anzahlVonRC = AlleEinträge.Count();


            if (anzahlVonRC == 1)
            {
                // Without a connected RC, or when the loaded setup's System is not "1+n System
                // 711", a lone entry counts as blank when all four line texts are empty.
                if (GeräteAccessNodeController.Instance.RCConnected == false || !_projectmanager.ladeSystemSetup(XMLTypes.tempXML).System.Equals("1+n System 711"))
                {
                    // Removal relies on the selected entry being the lone entry; the count is
                    // lowered after the Remove call regardless of its result.
                    if (anzahlVonRC == 1 && string.IsNullOrEmpty(AusgewählterEintrag.Zeile1Vor) && string.IsNullOrEmpty(AusgewählterEintrag.Zeile1Nach) && string.IsNullOrEmpty(AusgewählterEintrag.Zeile2Vor) && string.IsNullOrEmpty(AusgewählterEintrag.Zeile2Nach))
                    {
                        bool removeRC = false;
                        RD_DIM_DRM_COMEintragModel zuLöschen = AusgewählterEintrag;
                        AlleEinträge.Remove(AusgewählterEintrag);
                        // removeRC is passed as false on every removal in this model.
                        _projectmanager.removeRC_DIM_DRM_COMEinträgeModelEintrag(zuLöschen, removeRC);
                        anzahlVonRC--;
                    }
                }/* 1+n system an in 1+n*/
                else if (GeräteAccessNodeController.Instance.RCConnected == true)
                {
                    // Reached only when the RC is connected and the system matches; since && binds
                    // tighter than ||, the lone entry is dropped when any of RC, clamp or clamp-on
                    // is empty.
                    if (anzahlVonRC == 1 && string.IsNullOrEmpty(AusgewählterEintrag.Ausgewählter_RC) || string.IsNullOrEmpty(AusgewählterEintrag.Ausgewählte_Klemme) || string.IsNullOrEmpty(AusgewählterEintrag.Ausgewählte_KlemmeAn))
                    {
                        bool removeRC = false;
                        RD_DIM_DRM_COMEintragModel zuLöschen = AusgewählterEintrag;
                        AlleEinträge.Remove(AusgewählterEintrag);
                        _projectmanager.removeRC_DIM_DRM_COMEinträgeModelEintrag(zuLöschen, removeRC);
                        anzahlVonRC--;
                    }
                }
            }

            // Arguments run left to right, so the index is computed after any removal: dropping
            // the placeholder from a one-entry list leaves Count 0, giving entry number 1 and
            // index 1 when no other entry exists.
            AlleEinträge.Add(new RD_DIM_DRM_COMEintragModel(getAutogeneratetLogicalNumber(), anzahlVonRC + 1,
                                                                                            getAutogeneratetIndex(), rc,
                                                                                            klemmean, klemme,
                                                                                            sortPos, sortKrit,
                                                                                            standardSortAuswahlZeile,
                                                                                            freeSortPos,
                                                                                            zeile1Vor, zeile2Vor,
                                                                                            zeile1Nach, Zeile2Nach,
                                                                                            anzeigeAnDim));

            // Last() is the entry just appended; it is registered first, then selected by
            // gotToListEnd (which refreshes its RC lists), then saved through the selection.
            _projectmanager.Add_RD_DIM_DRM_COMEintrag(AlleEinträge.Last());
            gotToListEnd();
            AusgewählterEintrag.SaveItem();
        }

        /// <summary>
        /// Same as the first overload, except the caller supplies the logical number and an RC of
        /// "0" is stored as "1".
        /// </summary>
        public void addNewEintrag(string logNummer, string rc, string klemmean, string klemme, string sortPos, string sortKrit, RationSelect standardSortAuswahlZeile, int freeSortPos,
                                    string zeile1Vor,string zeile2Vor, string zeile1Nach, string Zeile2Nach, bool[] anzeigeAnDim)
        {
            int anzahlVonRC = AlleEinträge.Count();

            if (anzahlVonRC == 1)
            {
                // Same placeholder rule as the first overload: without a connected RC or the
                // matching system, blank line texts mark the lone entry for removal.
                if (GeräteAccessNodeController.Instance.RCConnected == false || !_projectmanager.ladeSystemSetup(XMLTypes.tempXML).System.Equals("1+n System 711"))
                {
                    if (anzahlVonRC == 1 && string.IsNullOrEmpty(AusgewählterEintrag.Zeile1Vor) && string.IsNullOrEmpty(AusgewählterEintrag.Zeile1Nach) && string.IsNullOrEmpty(AusgewählterEintrag.Zeile2Vor) && string.IsNullOrEmpty(AusgewählterEintrag.Zeile2Nach))
                    {
                        bool removeRC = false;
                        RD_DIM_DRM_COMEintragModel zuLöschen = AusgewählterEintrag;
                        AlleEinträge.Remove(AusgewählterEintrag);
                        _projectmanager.removeRC_DIM_DRM_COMEinträgeModelEintrag(zuLöschen, removeRC);
                        anzahlVonRC--;
                    }
                } /* 1+n systemn an in 1+n*/
                else if (GeräteAccessNodeController.Instance.RCConnected == true)
                {
                    // Same precedence as in the first overload: with the RC connected, one empty
                    // RC, clamp or clamp-on value is enough.
                    if (anzahlVonRC == 1 && string.IsNullOrEmpty(AusgewählterEintrag.Ausgewählter_RC) || string.IsNullOrEmpty(AusgewählterEintrag.Ausgewählte_Klemme) || string.IsNullOrEmpty(AusgewählterEintrag.Ausgewählte_KlemmeAn))
                    {
                        bool removeRC = false;
                        RD_DIM_DRM_COMEintragModel zuLöschen = AusgewählterEintrag;
                        AlleEinträge.Remove(AusgewählterEintrag);
                        _projectmanager.removeRC_DIM_DRM_COMEinträgeModelEintrag(zuLöschen, removeRC);
                        anzahlVonRC--;
                    }
                }
            }

            // Only the exact string "0" is mapped; other values, including an empty string, pass
            // through unchanged.
            if (rc == "0")
            {
                rc = "1";
            }

            AlleEinträge.Add(new RD_DIM_DRM_COMEintragModel(logNummer, anzahlVonRC + 1,
                                                            getAutogeneratetIndex(), rc,
                                                            klemmean, klemme,
                                                            sortPos, sortKrit,
                                                            standardSortAuswahlZeile, freeSortPos,
                                                            zeile1Vor, zeile2Vor, zeile1Nach,
                                                            Zeile2Nach, anzeigeAnDim));

            // Registration, selection and save happen in the same order as in the first overload.
            _projectmanager.Add_RD_DIM_DRM_COMEintrag(AlleEinträge.Last());
            gotToListEnd();
            AusgewählterEintrag.SaveItem();
        }

        public void addNewEintrag()
        {
            int anzahlVonRC = AlleEinträge.Count();

            if (anzahlVonRC == 1)
            {
                // Placeholder cleanup is the same as in the other add methods, so
                // removeCurrentEintrag can call this on an emptied list and get entry number 1.
                if (GeräteAccessNodeController.Instance.RCConnected == false
                    || !_projectmanager.ladeSystemSetup(XMLTypes.tempXML).System.Equals("1+n System 711"))
                {
                    if (anzahlVonRC == 1 && string.IsNullOrEmpty(AusgewählterEintrag.Zeile1Vor) && string.IsNullOrEmpty(AusgewählterEintrag.Zeile1Nach) && string.IsNullOrEmpty(AusgewählterEintrag.Zeile2Vor) && string.IsNullOrEmpty(AusgewählterEintrag.Zeile2Nach))
                    {
                        bool removeRC = false;
                        RD_DIM_DRM_COMEintragModel zuLöschen = AusgewählterEintrag;
                        AlleEinträge.Remove(AusgewählterEintrag);
                        _projectmanager.removeRC_DIM_DRM_COMEinträgeModelEintrag(zuLöschen, removeRC);
                        anzahlVonRC--;
                    }
                }/* 1+n system an in 1+n*/
                else if (GeräteAccessNodeController.Instance.RCConnected == true)
                {
                    // With the RC connected and the matching system, the entry is dropped when any
                    // of RC, clamp or clamp-on is empty.
                    if (anzahlVonRC == 1 && string.IsNullOrEmpty(AusgewählterEintrag.Ausgewählter_RC) || string.IsNullOrEmpty(AusgewählterEintrag.Ausgewählte_Klemme) || string.IsNullOrEmpty(AusgewählterEintrag.Ausgewählte_KlemmeAn))
                    {
                        bool removeRC = false;
                        RD_DIM_DRM_COMEintragModel zuLöschen = AusgewählterEintrag;
                        AlleEinträge.Remove(AusgewählterEintrag);
                        _projectmanager.removeRC_DIM_DRM_COMEinträgeModelEintrag(zuLöschen, removeRC);
                        anzahlVonRC--;
                    }
                }
            }

            AlleEinträge.Add(new RD_DIM_DRM_COMEintragModel(getAutogeneratetLogicalNumber(), anzahlVonRC + 1,
                                                                                getAutogeneratetIndex(), getAutogeneratetSortPos()));
            _projectmanager.Add_RD_DIM_DRM_COMEintrag(AlleEinträge.Last());
            gotToListEnd();
            AusgewählterEintrag.SaveItem();
        }

        /// <summary>
        /// Like the parameterless overload, but the given call number is used as the logical number
        /// instead of generating one.
        /// </summary>
        public void addNewEintragTestListe(string RufNummer)
        {
            int anzahlVonRC = AlleEinträge.Count();

            if (anzahlVonRC == 1)
            {
                // Same placeholder cleanup as the other add methods.
                if (GeräteAccessNodeController.Instance.RCConnected == false || !_projectmanager.ladeSystemSetup(XMLTypes.tempXML).System.Equals("1+n System 711"))
                {
                    if (anzahlVonRC == 1 && string.IsNullOrEmpty(AusgewählterEintrag.Zeile1Vor) && string.IsNullOrEmpty(AusgewählterEintrag.Zeile1Nach) && string.IsNullOrEmpty(AusgewählterEintrag.Zeile2Vor) && string.IsNullOrEmpty(AusgewählterEintrag.Zeile2Nach))
                    {
                        bool removeRC = false;
                        RD_DIM_DRM_COMEintragModel zuLöschen = AusgewählterEintrag;
                        AlleEinträge.Remove(AusgewählterEintrag);
                        _projectmanager.removeRC_DIM_DRM_COMEinträgeModelEintrag(zuLöschen, removeRC);
                        anzahlVonRC--;
                    }
                }/* 1+n system an in 1+n*/
                else if (GeräteAccessNodeController.Instance.RCConnected == true)
                {
                    // Same precedence rule as in the other add methods.
                    if (anzahlVonRC == 1 && string.IsNullOrEmpty(AusgewählterEintrag.Ausgewählter_RC) || string.IsNullOrEmpty(AusgewählterEintrag.Ausgewählte_Klemme) || string.IsNullOrEmpty(AusgewählterEintrag.Ausgewählte_KlemmeAn))
                    {
                        bool removeRC = false;
                        RD_DIM_DRM_COMEintragModel zuLöschen = AusgewählterEintrag;
                        AlleEinträge.Remove(AusgewählterEintrag);
                        _projectmanager.removeRC_DIM_DRM_COMEinträgeModelEintrag(zuLöschen, removeRC);
                        anzahlVonRC--;
                    }
                }
            }

            // The call number is stored as given, so a number already in use produces a duplicate.
            AlleEinträge.Add(new RD_DIM_DRM_COMEintragModel(RufNummer, anzahlVonRC + 1,
                                                                                getAutogeneratetIndex(), getAutogeneratetSortPos()));
            _projectmanager.Add_RD_DIM_DRM_COMEintrag(AlleEinträge.Last());
            gotToListEnd();
            AusgewählterEintrag.SaveItem();
        }
        #endregion

        #region Remove methods

        /// <summary>
        /// Removes the selected entry; the selected entry must be in the list, because its position
        /// drives renumbering and the next selection. Removing the only entry replaces it with a
        /// fresh one, so the list never stays empty.
        /// </summary>
        public void removeCurrentEintrag()
        {
            bool removeRC = false;
            if (AlleEinträge.Count > 1)
            {
                // Must be read before Remove; afterwards IndexOf would return -1.
                int currentIndex = AlleEinträge.IndexOf(AusgewählterEintrag);
                RD_DIM_DRM_COMEintragModel zuLöschen = AusgewählterEintrag;

                AlleEinträge.Remove(AusgewählterEintrag);
                _projectmanager.removeRC_DIM_DRM_COMEinträgeModelEintrag(zuLöschen, removeRC);


                //Renumerate rest of entries 
                for (int i = currentIndex; i < AlleEinträge.Count; i++)
                {
                    // Closes the gap in entry numbers: removing entry 3 of 5 (index 2) turns old
                    // entries 4 and 5 into 3 and 4.
                    AlleEinträge[i].SetEintragsnummer = i + 1;
                }

                // _currentIndex still holds the removed entry's old position, so this selects the
                // entry that was before it, or the new first entry when the first entry was
                // removed.
                AusgewählterEintrag = goOneItemBack();
            }
            else
            {
                RD_DIM_DRM_COMEintragModel zuLöschen = AusgewählterEintrag;
                AlleEinträge.Remove(AusgewählterEintrag);
                _projectmanager.removeRC_DIM_DRM_COMEinträgeModelEintrag(zuLöschen, removeRC);
                // With the list now empty, the add method skips the placeholder cleanup and
                // creates entry number 1.
                addNewEintrag();
            }
        }

        /// <summary>
        /// Works from the end: with 3 entries it selects index 2, removes it and selects index 1,
        /// removes that and selects index 0, then the final call takes the single-entry branch. The
        /// list therefore ends with one freshly generated entry, not an empty list.
        /// </summary>
        public void löscheAlleEinträge()
        {
            LoggingHandler.Instance.WriteToLog(new Log("Alle DIM/DRM/RC-Einträge werden gelöscht.", TypeMessageBox.Info, true), LogLevel.Info);

            gotToListEnd();
            // Each pass removes the last entry, so the renumbering loop in removeCurrentEintrag
            // has nothing to renumber.
            while (AlleEinträge.Count > 1)
            {
                removeCurrentEintrag();
            }

            //lösche letzten
            removeCurrentEintrag();
        }
        #endregion

        #region Scroll methods

        public void setCurrentToDefault()
        {
        }
        /* Change: Aktuelle sind um ein Eintrag zurüch und gibt den aktuell zurück*/
        public RD_DIM_DRM_COMEintragModel goOneItemBack()
        {
            // Selects the previous entry or, at position 0 or -1, the first one; First() throws
            // when the list is empty.
            if (_currentIndex > 0)
            {
                AusgewählterEintrag = AlleEinträge[_currentIndex - 1];
            }
            else
                goToListFirst();
            return _ausgewählterEintrag;
        }

        public RD_DIM_DRM_COMEintragModel goToListFirst()
        {
            AusgewählterEintrag = AlleEinträge.First();
            return AusgewählterEintrag;
        }

        public RD_DIM_DRM_COMEintragModel gotToListEnd()
        {
            // An empty list leaves the selection unchanged, and that unchanged entry is returned.
            if (AlleEinträge.Count > 0)
                AusgewählterEintrag = AlleEinträge.Last();
            return _ausgewählterEintrag;
        }

        public RD_DIM_DRM_COMEintragModel gottoNextItem()
        {
            // Advances while the position is before the last entry, otherwise selects the last;
            // Last() throws when the list is empty.
            if (_currentIndex < AlleEinträge.IndexOf(AlleEinträge.Last()))
            {
                AusgewählterEintrag = AlleEinträge[_currentIndex + 1];
                return AusgewählterEintrag;
            }
            else
                return gotToListEnd();
        }

        public RD_DIM_DRM_COMEintragModel goToItemWithIndex(int i)
        {
            return _ausgewählterEintrag;
        }

        public RD_DIM_DRM_COMEintragModel goToItem(RD_DIM_DRM_COMEintragModel eintrag)
        {
            // An entry not in the list sets _currentIndex to -1 and keeps the old selection, so a
            // later goOneItemBack jumps to the first entry.
            _currentIndex = getIndexof(eintrag);
            if (_currentIndex >= 0)
                AusgewählterEintrag = eintrag;
            return _ausgewählterEintrag;
        }
        #endregion

        #region List Edit methods

        public int getIndexof(RD_DIM_DRM_COMEintragModel eintrag)
        {
            return AlleEinträge.IndexOf(eintrag);
        }

        /// <summary>
        /// Only appends: no entry number, no registration with the project manager and no change of
        /// selection, unlike the other add overloads.
        /// </summary>
        public void addNewEintrag(RD_DIM_DRM_COMEintragModel eintrag)
        {
            AlleEinträge.Add(eintrag);
        }
        #endregion

        #region Getter

        /// <summary>
        /// Empty numbers are skipped and the rest are parsed with Convert.ToInt32, so a non-numeric
        /// value throws FormatException; for "4", "" and "12" the result is 12, and 0 when nothing
        /// qualifies.
        /// </summary>
        public int getHighestLogicalNumer()
        {
            int re = 0;
            int currentNumber = 0;
            foreach (RD_DIM_DRM_COMEintragModel item in AlleEinträge)
            {
                if (!string.IsNullOrEmpty(item.LogischeNummer))
                {
                    currentNumber = Convert.ToInt32(item.LogischeNummer);
                    if (currentNumber > re)
                        re = currentNumber;
                }

            }
            return re;
        }

        /// <summary>
        /// Starts at 0, so an empty list or only non-positive indexes yield 0 and the next
        /// generated index is 1.
        /// </summary>
        public int getHighestIndex()
        {
            int re = 0;
            foreach (RD_DIM_DRM_COMEintragModel item in AlleEinträge)
            {
                if (item.Index > re)
                    re = item.Index;
            }
            return re;
        }

        private int getAutogeneratetIndex()
        {
            // Example: indexes 1, 4 and 2 give 5.
            int _Index = getHighestIndex();
            _Index++;
            return _Index;
        }

        public int getHighestSortPos()
        {
            int re = 0;
            foreach (RD_DIM_DRM_COMEintragModel item in AlleEinträge)
            {
                if (item.FreieSortPos > re)
                    re = item.FreieSortPos;
            }
            return re;
        }

        /// <summary>
        /// Starts from the highest value and scans downward: positions 5, 2 and 9 give 2; an empty
        /// list gives 0.
        /// </summary>
        public int getLowestSortPos()
        {
            int re = getHighestSortPos();
            foreach (RD_DIM_DRM_COMEintragModel item in AlleEinträge)
            {
                if (item.FreieSortPos < re)
                    re = item.FreieSortPos;
            }
            return re;
        }

        /// <summary>
        /// Returns the first entry in list order with that position, or null when none has it.
        /// </summary>
        public RD_DIM_DRM_COMEintragModel getEintragwithFreeSortPos(int freeSortPos)
        {
            foreach (var item in AlleEinträge)
            {
                if (item.FreieSortPos == freeSortPos)
                    return item;
            }
            return null;
        }

        /// <summary>
        /// Sorted ascending with duplicates kept, so 3, 1, 3 gives 1, 3, 3.
        /// </summary>
        public List<int> getSortedListWithallFreeSortIndexes()
        {
            List<int> _list = new List<int>();
            foreach (RD_DIM_DRM_COMEintragModel item in AlleEinträge)
            {
                _list.Add(item.FreieSortPos);
            }
            _list.Sort();

            return _list;
        }

        /* Autogeneriere eine nummer die sich um eins von der höchsturfnummer befindet*/
        private int getAutogeneratetSortPos()
        {
            int _sortPos = getHighestSortPos();
            _sortPos++;
            return _sortPos;
        }

        /// <summary>
        /// Keeps list order and includes null or empty numbers, which the duplicate checks then
        /// compare like any other value.
        /// </summary>
        private List<string> getallLogicalnumbers()
        {
            List<string> result = new List<string>();
            foreach (RD_DIM_DRM_COMEintragModel item in AlleEinträge)
            {
                result.Add(item.LogischeNummer);
            }


            return result;
        }


        #endregion

        #region Set to editLayer

        public void generateLogicalNumberForCurrent()
        {
            // Overwrites the selected entry's number without checking it against the numbers
            // already in the list.
            AusgewählterEintrag.LogischeNummer = getAutogeneratetLogicalNumber();
        }

        private string getAutogeneratetLogicalNumber()
        {
            // Generation comes from the global helper, called with false; the result is logged
            // before it is returned.
            string result = GlobalHelpers.getAutoGeneratedLogicalNumberForDIM(false);

            LoggingHandler.Instance.WriteToLog(new Log("Autogenerierung einer neuen Rufnummer erfolgt: " + result.ToString(), TypeMessageBox.Info, true), LogLevel.Info);

            return result;
        }
        #endregion

        /// <summary>
        /// Returns every entry with that number, including the entry being checked if it is already
        /// in the list, or null rather than an empty collection when the number is unused.
        /// </summary>
        public ObservableCollection<RD_DIM_DRM_COMEintragModel> checkForDoubleLogicalNumbers(string number)
        {
            List<string> logicalNumbers = getallLogicalnumbers();
            if (logicalNumbers.Contains(number))
            {
                return GetAllEntriesForLogicalNumber(number);
            }
            return null;
        }

        /// <summary>
        /// Gathers every entry whose logical number occurs more than once, or returns null when
        /// there is none.
        /// </summary>
        public ObservableCollection<RD_DIM_DRM_COMEintragModel> checkForDoubleLogicalNumbersAndReturnItems()
        {
            ObservableCollection<RD_DIM_DRM_COMEintragModel> ObservableCollection = new ObservableCollection<RD_DIM_DRM_COMEintragModel>();
            List<string> logicalNumbers = getallLogicalnumbers();

            #region FIND DUPLICATE ITEMS FOR THE LIST
            // Groups by exact string value: numbers "5", "7", "5" yield only "5". Null numbers
            // form a group too, so several entries without a number count as duplicates.
            List<string> duplicateLogicalNumbers =  logicalNumbers.GroupBy(x => x).Where(g => g.Count() > 1)
                                    .Select(g => g.Key).ToList();
            #endregion //Selecsts the list with the double entries

            foreach (var item in duplicateLogicalNumbers)
            {
                // Each duplicate number adds all of its entries, so "5" held by two entries
                // contributes both.
                ObservableCollection = 
                    GlobalHelpers.mergeCollection<RD_DIM_DRM_COMEintragModel>(ObservableCollection, GetAllEntriesForLogicalNumber(item));
            }

            if (ObservableCollection.Count() > 0)
                return ObservableCollection;
        
            return null; // keine ncoh zu hinzunfierenden einträge => nie passende gefunden
        }

        /*Find all entries in RC which uses specified Terminal and Clamp of RC  => for 1+n system*/
        public ObservableCollection<RD_DIM_DRM_COMEintragModel> CheckForDuplicateClampOnRC(string RC, string kelmmean, string klemme)
        {
            ObservableCollection<RD_DIM_DRM_COMEintragModel> ObservableCollectionReturnValue = new ObservableCollection<RD_DIM_DRM_COMEintragModel>();

            // Matches on the RC, KlemmeAn and Ausgewählte_Klemme properties with ordinal string
            // equality; the query is evaluated once by the loop below.
            var FastersList = AlleEinträge.Where
            (
                cust => cust.RC == RC &&
                       cust.KlemmeAn == kelmmean &&
                       cust.Ausgewählte_Klemme == klemme
            );

            foreach (var item in FastersList)
            {
                ObservableCollectionReturnValue.Add(item);
            }

            // Returns an empty collection, not null, when no entry matches, unlike the
            // logical-number checks above.
            return ObservableCollectionReturnValue;
        }

        #region Findings 
        /// <summary>
        /// Returns all matching entries in list order, or an empty collection when there is none.
        /// </summary>
        public ObservableCollection<RD_DIM_DRM_COMEintragModel> GetAllEntriesForLogicalNumber(string number)
        {
            ObservableCollection<RD_DIM_DRM_COMEintragModel> re = new ObservableCollection<RD_DIM_DRM_COMEintragModel>();

            foreach (var item in AlleEinträge)
            {
                if (item.LogischeNummer == number)
                    re.Add(item);
            }
            return re;
        }

        /// <summary>
        /// Returns only the first match in list order, or null when there is none.
        /// </summary>
        public RD_DIM_DRM_COMEintragModel GetEntryForLogicalNumber(string number)
        {
            foreach (var item in AlleEinträge)
            {
                if (item.LogischeNummer == number)
                    return item;
            }
            return null;
        }

        public bool CheckForDuplicateLogicalNumbers()
        {
            List<string> logicalNumbers = getallLogicalnumbers();
            // Detection is left to the global helper; any returned item means at least one number
            // is duplicated.
            List<string> toAddItems = GlobalHelpers.SimleFindDuplicatesLogicalNumbers(logicalNumbers);

            if (toAddItems.Count > 0)
                return true;
            return false;
        }

        /// <summary>
        /// Appends matches to the caller's collection and returns that same instance; entries
        /// already in it are added again.
        /// </summary>
        public ObservableCollection<RD_DIM_DRM_COMEintragModel> addToListEinträegmitLogicalNumber(string logischeNummer, ObservableCollection<RD_DIM_DRM_COMEintragModel> einträge)
        {

            foreach (var item in AlleEinträge)
            {
                if (item.LogischeNummer == logischeNummer)
                    einträge.Add(item);
            }
            return einträge;
        }

        /// <summary>
        /// Same contents as getallLogicalnumbers, including null or empty numbers.
        /// </summary>
        public List<string> GetListOfLogicalNumbers()
        {
            List<string> re = new List<string>();
            foreach (var item in AlleEinträge)
            {
                re.Add(item.LogischeNummer);
            }
            return re;
        }

        #endregion

        #region  Menu Button Events

        /// <summary>
        /// Copies each logical number from the duplicates list onto the list entry with the same
        /// entry number; entries without a match are skipped. When both lists hold the same
        /// instances, the assignment changes nothing.
        /// </summary>
        private void MergeDuplicateButton()
        {
            foreach (var item in DublikatenEinträgeListe)
            {
                var eintrag = GetEntryForEntryNumber(item.getEintragsnummer);
                if (eintrag != null)
                    eintrag.LogischeNummer = item.LogischeNummer;
            }
        }

        /// <summary>
        /// Linear search by entry number; the first match wins, and null is returned when there is
        /// none.
        /// </summary>
        private RD_DIM_DRM_COMEintragModel GetEntryForEntryNumber(int eintragsnummer)
        {
            foreach (var item in AlleEinträge)
            {
                if (item.getEintragsnummer == eintragsnummer)
                    return item;
            }
            return null;
        }
        #endregion

        public void ExchangeSpecialCharToQuestionMark()
        {
            // Each entry replaces its own special characters; the list itself is not changed.
            foreach (var item in AlleEinträge)
            {
                item.ersetztenAllerSonderzeichendurchFragezeichen();
            }
        }
        #endregion
    }
}
