  /*
   * Holds one display entry for DIM/DRM units and, where an RC is in use, its RC connection: four
   * text lines (two "Vor", two "Nach"), a logical number, a sort position with its derived sort
   * criterion, eight per-door display flags and the chosen RC, KlemmeAn and Klemme. An entry is
   * created new, rebuilt from stored values, or read from an XmlNode together with the door array.
   * The XML constructor fills fields directly and through the _OhneSave setters, then writes the
   * entry once at the end. Most public setters store the value, raise PropertyChanged and save the
   * whole object through the shared XMLProjectdataManager instance. Changing a "Vor" line
   * re-checks the 16-character DIM limit, corrects the sort position and recomputes the sort
   * criterion from the chosen line. The RC and terminal choice lists are rebuilt from the RCs in
   * the temp XML.
   */
  using System;
  using System.Collections.Generic;
  using System.Collections.ObjectModel;
  using System.Linq;
  using System.Windows;
  using System.Xml;

  using ZalnoZo.DataAccess;
  using ZalnoZo.Data;
  using static ZalnoZo.Data.Globals;
  using ZalnoZo.Resources;
  using ZalnoZo.ViewModel.Zutrittskontrolle;
  using ZalnoZo.Model.Allgemein;
  using ZalnoZo.Helpers;



  namespace ZalnoZo.Model.Rufkontrolle.RCDIM
  {
      /// <summary>
      /// Raises change notifications through OnPropertyChanged for WPF binding. Persists itself by
      /// handing the whole object to _projectmanager.saveObjectinXML, so every saving setter writes
      /// the full entry and not just one field.
      /// </summary>
      public class RD_DIM_DRM_COMEintragModel : MainModelNotificationClass
      {
      /// <summary>
      /// XML DataAccessLib für das Projekt
      /// Erlaubt die Veränderung der XML Daten im File
      /// </summary>
      XMLProjectdataManager _projectmanager = XMLProjectdataManager.Instance;

      #region Variablen
        /// <summary>
        /// XML index of the entry. It stays -1 until a constructor or the Index setters assign it;
        /// the XML constructor takes it from the "index" attribute.
        /// </summary>
        private int index = -1;
        /// <summary>
        /// Logical call number as text. When the XML attribute is empty, the XML constructor fills
        /// it with the entry number instead.
        /// </summary>
        private string _logischenummer = String.Empty;
        /// <summary>
        /// Written only by checkifDIMgeeignet and macheEintragDimGerecht. It is true when every one
        /// of the four lines has at most 16 characters.
        /// </summary>
        private bool _einträgeDIMGerecht = false;
        /// <summary>
        /// Entry number shown through EintragsnummerText. It stays -1 until a constructor or a
        /// SetEintragsnummer setter assigns it.
        /// </summary>
        private int _eintragsnummer = -1;



        /// <summary>
        /// Chooses the line the sort criterion is cut from: First uses Zeile1Vor and any other
        /// value uses Zeile2Vor.
        /// </summary>
        private RationSelect _StandardSortAuswahlZeile = RationSelect.First;
        /// <summary>
        /// Zero-based character offset, kept as a string. Every read of SortPos parses it with
        /// Convert.ToInt32, so a non-numeric value read from XML throws a FormatException there.
        /// </summary>
        private string _sortPos = "0";
        /// <summary>
        /// Suffix of the chosen "Vor" line starting at SortPos. The SortKrit setters derive it;
        /// only the XML constructor copies a stored value in verbatim.
        /// </summary>
        private string _sortKrit = "";
        /// <summary>
        /// Free sort position; -1 until a constructor or the FreieSortPos setters assign it.
        /// </summary>
        private int _FreieSortPos = -1;


        /// <summary>
        /// The four display lines. The "Vor" lines feed the sort criterion, and all four are
        /// measured against the 16-character DIM limit.
        /// </summary>
        private string _zeile1Vor = "";
        private string _zeile2Vor = "";
        private string _zeile1Nach = "";
        private string _zeile2Nach = "";
        

        /// <summary>
        /// Selected RC index as text, where an empty string means no RC is chosen.
        /// RefreshAllRCLists converts it with Convert.ToInt32, so it must hold digits whenever it
        /// is not empty.
        /// </summary>
        private string _RC = "";
        private string _klemmeAn = "";
        private string _kelmme = "";
        /// <summary>
        /// Display flags for doors 1 to 8. They map to elements 0 to 7 of the bool array in the
        /// restore constructor and to the XML attributes D1 to D8.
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
        /// Choice lists for the UI. The list setters replace them as whole collections rather than
        /// editing them in place.
        /// </summary>
        private ObservableCollection<string> _RCNummern = new ObservableCollection<string>();
        private ObservableCollection<string> _Klemmen = new ObservableCollection<string>();
        private ObservableCollection<string> _KlemmenAn = new ObservableCollection<string>();

        /// <summary>
        /// Cached door flags. Each IsDIMnConnected getter reloads the doors from the temp XML and
        /// overwrites its cache, so the value stored here by a constructor is not what the getter
        /// returns.
        /// </summary>
        private bool isDIM1Connected = false;
        private bool isDIM2Connected = false;
        private bool isDIM3Connected = false;
        private bool isDIM4Connected = false;
        private bool isDIM5Connected = false;
        private bool isDIM6Connected = false;
        private bool isDIM7Connected = false;
        private bool isDIM8Connected = false;
        
 
        #endregion

        #region Konstruktor

        //Für Neustart des Programmes
        public RD_DIM_DRM_COMEintragModel() 
        {
            // Only the display flags are set here. Every other field keeps its initializer value,
            // and this constructor loads no lists and saves nothing.
            _anzeigeDIM1 = true;
            _anzeigeDIM2 = true;
            _anzeigeDIM3 = true;
            _anzeigeDIM4 = true;
            _anzeigeDIM5 = true;
            _anzeigeDIM6 = true;
            _anzeigeDIM7 = true;
            _anzeigeDIM8 = true;
        }

        /// <summary>
        /// Konstruktion, wenn man nur einen neuen Datensatz benötigt
        /// </summary>
        public RD_DIM_DRM_COMEintragModel(string logischeNummer,int eintragnummer, int index, int freeSortPos)
        {
            // New entry with all eight DIM displays on. It loads the RC lists and computes the DIM
            // check but does not save. The isDIMnConnected caches stay false until the getters
            // run.
            this.index = index;
            _anzeigeDIM1 = true;
            _anzeigeDIM2 = true;
            _anzeigeDIM3 = true;
            _anzeigeDIM4 = true;
            _anzeigeDIM5 = true;
            _anzeigeDIM6 = true;
            _anzeigeDIM7 = true;
            _anzeigeDIM8 = true;
            _eintragsnummer = eintragnummer;
            _logischenummer = logischeNummer;
            _FreieSortPos = freeSortPos;
            RefreshAllRCLists();
            checkifDIMgeeignet();
            OnPropertyChanged("checkIFValidForRCStandardSort");
        }
        /// <summary>
        /// Konstruktion wen man das Objekt wieder erstellen möchte
        /// danach Update der Liste
        /// </summary>
        public RD_DIM_DRM_COMEintragModel(string logischeNummer, int eintragsnummer, int index, string rc, string klemmean, string klemme, string sortPos, string sortKrit,RationSelect standardSortAuswahlZeile, int freeSortPos, string zeile1Vor, string zeile2Vor, string zeile1Nach, string zeile2Nach, bool[] anzeigeAnDim)
        {            
          // anzeigeAnDim must have at least eight elements, because elements 0 to 7 are read
          // directly. The RC, KlemmeAn and Klemme values are assigned before RefreshAllRCLists so
          // that the terminal lists built there match them.
          this.index = index;            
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
            _sortPos = sortPos;
            _sortKrit = sortKrit;
            _FreieSortPos = freeSortPos;
            _StandardSortAuswahlZeile = standardSortAuswahlZeile;
            _RC = rc;
            _klemmeAn = klemmean;
            _kelmme = klemme;
            _logischenummer = logischeNummer;
            _eintragsnummer = eintragsnummer;
            RefreshAllRCLists();
            // The door array read from the temp XML must hold at least eight doors, since indexes
            // 0 to 7 are read.
            TürModel[] trm = _projectmanager.ladeTüren(XMLTypes.tempXML);
            isDIM1Connected = trm[0].IsDIMEnabled;
            isDIM2Connected = trm[1].IsDIMEnabled;
            isDIM3Connected = trm[2].IsDIMEnabled;
            isDIM4Connected = trm[3].IsDIMEnabled;
            isDIM5Connected = trm[4].IsDIMEnabled;
            isDIM6Connected = trm[5].IsDIMEnabled;
            isDIM7Connected = trm[6].IsDIMEnabled;
            isDIM8Connected = trm[7].IsDIMEnabled;
            // The DIM check runs after all four lines are assigned, and
            // checkIFValidForRCStandardSort is re-announced because it depends on the restored
            // _sortKrit.
            checkifDIMgeeignet();
            OnPropertyChanged("checkIFValidForRCStandardSort");
        }

      /// <summary>
      /// für Ladeeinträge Ja
      /// </summary>
      /// <param name="RCDIMDRMEintrag"></param>
      /// <param name="türen"></param>
      public RD_DIM_DRM_COMEintragModel(XmlNode RCDIMDRMEintrag, TürModel[] türen,int eintragsnummer)
      {

        // The stored line texts are passed through
        // GlobalHelpers.convertValidSafeStringBackToInvalidChar before use. Each child element
        // read here (D1Z1, D1Z2, D2Z1, D2Z2) and each attribute read below must exist; otherwise
        // the access throws a NullReferenceException.
        _zeile1Vor = GlobalHelpers.convertValidSafeStringBackToInvalidChar(RCDIMDRMEintrag["D1Z1"].InnerText);
        _zeile2Vor = GlobalHelpers.convertValidSafeStringBackToInvalidChar(RCDIMDRMEintrag["D1Z2"].InnerText);
        _zeile1Nach = GlobalHelpers.convertValidSafeStringBackToInvalidChar(RCDIMDRMEintrag["D2Z1"].InnerText);
        _zeile2Nach = GlobalHelpers.convertValidSafeStringBackToInvalidChar(RCDIMDRMEintrag["D2Z2"].InnerText);
        // At this point _sortPos still holds its initializer "0", so the sortPos attribute is
        // read.
        if (!String.IsNullOrEmpty(_sortPos))
        {
          _sortPos = RCDIMDRMEintrag.Attributes["sortPos"].Value;
        }
        // freeSortPos must be an integer string. standardSortAuswahl must name a RationSelect
        // member, or Enum.Parse throws.
        _FreieSortPos = Convert.ToInt32(RCDIMDRMEintrag.Attributes["freeSortPos"].Value);
        _StandardSortAuswahlZeile = (RationSelect)Enum.Parse(typeof(RationSelect),RCDIMDRMEintrag.Attributes["standardSortAuswahl"].Value);
        _RC = RCDIMDRMEintrag.Attributes["verbundenerRC"].Value;
        _klemmeAn = RCDIMDRMEintrag.Attributes["klemmeanGeraet"].Value;
        _kelmme = RCDIMDRMEintrag.Attributes["klemme"].Value;
        // Attributes D1 to D8 are turned into the eight display flags with
        // GlobalHelpers.stringtoBool.
        _anzeigeDIM1 = GlobalHelpers.stringtoBool(RCDIMDRMEintrag.Attributes["D1"].Value);
        _anzeigeDIM2 = GlobalHelpers.stringtoBool(RCDIMDRMEintrag.Attributes["D2"].Value);
        _anzeigeDIM3 = GlobalHelpers.stringtoBool(RCDIMDRMEintrag.Attributes["D3"].Value);
        _anzeigeDIM4 = GlobalHelpers.stringtoBool(RCDIMDRMEintrag.Attributes["D4"].Value);
        _anzeigeDIM5 = GlobalHelpers.stringtoBool(RCDIMDRMEintrag.Attributes["D5"].Value);
        _anzeigeDIM6 = GlobalHelpers.stringtoBool(RCDIMDRMEintrag.Attributes["D6"].Value);
        _anzeigeDIM7 = GlobalHelpers.stringtoBool(RCDIMDRMEintrag.Attributes["D7"].Value);
        _anzeigeDIM8 = GlobalHelpers.stringtoBool(RCDIMDRMEintrag.Attributes["D8"].Value);
        // türen needs at least eight entries; entry n-1 gives the cached connection flag for DIM
        // n.
        isDIM1Connected = türen[0].IsDIMEnabled;
        isDIM2Connected = türen[1].IsDIMEnabled;
        isDIM3Connected = türen[2].IsDIMEnabled;
        isDIM4Connected = türen[3].IsDIMEnabled;
        isDIM5Connected = türen[4].IsDIMEnabled;
        isDIM6Connected = türen[5].IsDIMEnabled;
        isDIM7Connected = türen[6].IsDIMEnabled;
        isDIM8Connected = türen[7].IsDIMEnabled;

        // An empty logicalNumber attribute falls back to the entry number, so entry 4 becomes "4".
        // Any other value is parsed as an integer and formatted with GetStringCallNumber.
        if (RCDIMDRMEintrag.Attributes["logischeNummer"].Value == "")
        {
          _logischenummer = eintragsnummer.ToString();
        }
        else
        {
          _logischenummer = Convert.ToInt32(RCDIMDRMEintrag.Attributes["logischeNummer"].Value).GetStringCallNumber();
        }

        // The lists are refreshed only after RC and KlemmeAn are set from XML, so the terminal
        // lists belong to the stored RC.
        RefreshAllRCLists();
        // The _OhneSave setters raise notifications without writing to XML, so the half-built
        // entry is not saved during loading.
        Index_OhneSave = Convert.ToInt32(RCDIMDRMEintrag.Attributes["index"].Value);
        SetEintragsnummer_OhneSave = eintragsnummer;
        checkifDIMgeeignet();
        // An empty sortKrit attribute is recomputed from the chosen line and SortPos without
        // saving. A non-empty one is taken verbatim into _sortKrit without any recomputation.
        if (RCDIMDRMEintrag.Attributes["sortKrit"].Value == "")
        {
          SortKrit_OhneSave = "";
        }
        else
        {
          _sortKrit = RCDIMDRMEintrag.Attributes["sortKrit"].Value;
        }
        // Single write at the end, after every field has been loaded.
        SaveItem();
      }
      #endregion

      #region Hilfsfunktion Rechne Objekt aus
      /// <summary>
      /// Hilfsfunkiton  zum Überprüfen ob der RC noch eingebunden ist, sonst lösche alle connections
      /// </summary>
      /// <returns></returns>
      private RCModel getRCHelper(string index)
      {
        // Loads the RCs from the temp XML, keeps only the active ones through
        // GlobalHelpers.getActiveRCsList, and returns the first whose Index Equals the given
        // string. It returns null when there is no match or the list is empty.
        ObservableCollection<RCModel> rcs = GlobalHelpers.getActiveRCsList(_projectmanager.ladeRCs(XMLTypes.tempXML));
        foreach (RCModel rcmdl in rcs)
        {
            if (rcmdl.Index.Equals(index))
            {
                return rcmdl;
            }
        }
        return null;
      }

      #endregion
      #region IsEmpty
      /// <summary>
      /// Checkt die vorhanden Eingabefelder auf leer Funktion
      /// </summary>
      /// <returns></returns>
      public Boolean isEintragEmpty()
      {
        // This test reads the device controller state and the system type from the temp XML on
        // every call. Without RC, or on any system other than "1+n System 711", only the text
        // lines decide. With DIM, the entry is empty when all four lines are empty. Without DIM,
        // Zeile2Nach is ignored, so an entry holding only Zeile2Nach text counts as empty.
        if (!GeräteAccessNodeController.Instance.RCConnected || !_projectmanager.ladeSystemSetup(XMLTypes.tempXML).System.Equals("1+n System 711"))
        {
          if (GeräteAccessNodeController.Instance.DIMConnected)
          {
            if (String.IsNullOrEmpty(_zeile1Vor) && String.IsNullOrEmpty(_zeile1Nach) && String.IsNullOrEmpty(_zeile2Vor) && String.IsNullOrEmpty(_zeile2Nach))
            {
              return true;
            }
            else
            {
              return false;
            }
          }
          else
          {
            if (string.IsNullOrEmpty(_zeile1Vor) && string.IsNullOrEmpty(_zeile1Nach) && string.IsNullOrEmpty(_zeile2Vor))
            {
              return true;
            }
            else
            {
              return false;
            }
          }


        }
        else
        {
          // RC with the "1+n System 711" system: the entry counts as empty as soon as any one of
          // RC, Klemme or KlemmeAn is missing, even if its text lines are filled.
          if (GeräteAccessNodeController.Instance.RCConnected)
          {
            if (String.IsNullOrEmpty(Ausgewählter_RC) || String.IsNullOrEmpty(Ausgewählte_Klemme) || String.IsNullOrEmpty(Ausgewählte_KlemmeAn))
            {
              return true;
            }
            else
            {
              return false;
            }
          }
          else
          {
            return false;
          }

        }
      }
      /// <summary>
      /// Gültigkeitscheck für Eintrag an RC
      /// </summary>
      public Boolean EintragMitRCGültig
      {
        get
        {
          // Returns true when at least one of RC, Klemme or KlemmeAn is empty. This is the same
          // test as the RC branch of isEintragEmpty.
          if (String.IsNullOrEmpty(Ausgewählter_RC) || String.IsNullOrEmpty(Ausgewählte_Klemme) || String.IsNullOrEmpty(Ausgewählte_KlemmeAn))
          {
            return true;
          }
          else
          {
            return false;
          }
        }
      }
      #endregion
      #region Properties



      #region Allgemeines
        /// <summary>
        /// erstellt ein Eintrag, wen alle Zeilen ausgefüllt sind
        /// </summary>
      public Boolean EintragDIMGerecht
        {
            // Plain accessor with no notification or save. checkifDIMgeeignet overwrites the value
            // whenever a line changes.
            set { _einträgeDIMGerecht = value; }
            get { return _einträgeDIMGerecht; }
        }

        /// <summary>
        /// XML Index - Notify Property
        /// </summary>
        public int Index
        {
            set
            {
                // Index saves the whole entry after notifying. Index_OhneSave below does the same
                // without the save and is used while loading from XML.
                index = value;

                OnPropertyChanged("Index");
                _projectmanager.saveObjectinXML(this);
            }
            get { return index; }

        }
      /// <summary>
      /// XML Index - Notify Property ohne Save
      /// </summary>
      public int Index_OhneSave
      {
        set
        {
          index = value;

          OnPropertyChanged("Index");
        }
        get { return index; }

      }
        /// <summary>
        /// Secury Methode 
        /// </summary>
        public int getEintragsnummer
        {
            get { return _eintragsnummer; }
        }

        /// <summary>
        /// Secury Methode für Zeitanzeige aktuelle Rufnummer
        /// </summary>
        public string EintragsnummerText
        {
            // Shown text is the resource string, a space and the number; with entry number 3 it is
            // RCDIMDRMCOM1 followed by " 3".
            get { return ViewUIStrings.RCDIMDRMCOM1 + " " + _eintragsnummer; }
        }

        /// <summary>
        /// Auf dem DIM/DRM wird die Einträgsnummer angezeigt z.b. Eintrag 1
        /// </summary>
        public int SetEintragsnummer
        {
            set
            {
                // Write-only. It re-announces EintragsnummerText, which is built from this number,
                // and then saves.
                _eintragsnummer = value;
                OnPropertyChanged("EintragsnummerText");
                _projectmanager.saveObjectinXML(this);
            }
        }
      /// <summary>
      /// Auf dem DIM/DRM wird die Einträgsnummer angezeigt z.b. Eintrag 1 // Ohne Save
      /// </summary>
      public int SetEintragsnummer_OhneSave
      {
        set
        {
          _eintragsnummer = value;
          OnPropertyChanged("EintragsnummerText");
        }
      }
        /// <summary>
        /// Logische Rufnummer
        /// </summary>
        public string LogischeNummer
        {
            get { return _logischenummer; }
            set

            {
                // Setting the same number does nothing. For a new number, the duplicate check runs
                // with this entry and its kind rc_dim_drm before the number is stored, saved and
                // announced.
                if (value != _logischenummer)
                {
                    Boolean isAlreadyInUse = false;
                    GlobalHelpers.prüfeOBLogischeNummerDoppeltBelegt(value, ref isAlreadyInUse, this, ZalnoZo.Data.Globals.EintragsArt.rc_dim_drm);
                    _logischenummer = value;
                    _projectmanager.saveObjectinXML(this);
                    OnPropertyChanged("LogischeNummer");

                }
            }
        }
        #endregion
      #region Zeile1&Zeile2 Vor&Nach fürs DIM
      /// <summary>
      /// BUS ASCII
      /// </summary>
      public string Zeile1Vor_asBusASCII_DRM
      {
        // The DRM variants convert the lines with a length argument of 18, and the RC variants
        // below use 16. Both read the raw fields, so they reflect the last assigned text without
        // notifications of their own.
        get { return GlobalHelpers.convertASCIIfromPCtoBUS(_zeile1Vor, 18); }
      }
      /// <summary>
      /// BUS ASCII
      /// </summary>
      public string Zeile2Vor_asBusASCII_DRM
      {
        get { return GlobalHelpers.convertASCIIfromPCtoBUS(_zeile2Vor, 18); }
      }
      /// <summary>
      /// BUS ASCII
      /// </summary>
      public string Zeile1Nach_asBusASCII_DRM
      {
        get { return GlobalHelpers.convertASCIIfromPCtoBUS(_zeile1Nach, 18); }
      }
      /// <summary>
      /// BUS ASCII
      /// </summary>
      public string Zeile2Nach_asBusASCII_DRM
      {
        get { return GlobalHelpers.convertASCIIfromPCtoBUS(_zeile2Nach, 18); }
      }
      #endregion
      #region Zeile1&2 Vor&Nach füt RC
      /// <summary>
      /// BUS ASCII
      /// </summary>
      public string Zeile1Vor_asBusASCII_RC
      {
        get { return GlobalHelpers.convertASCIIfromPCtoBUS(_zeile1Vor, 16); }
      }
      /// <summary>
      /// BUS ASCII
      /// </summary>
      public string Zeile2Vor_asBusASCII_RC
      {
        get { return GlobalHelpers.convertASCIIfromPCtoBUS(_zeile2Vor, 16); }
      }
      /// <summary>
      /// BUS ASCII
      /// </summary>
      public string Zeile1Nach_asBusASCII_RC
      {
        get { return GlobalHelpers.convertASCIIfromPCtoBUS(_zeile1Nach, 16); }
      }
      /// <summary>
      /// BUS ASCII
      /// </summary>
      public string Zeile2Nach_asBusASCII_RC
      {
        get { return GlobalHelpers.convertASCIIfromPCtoBUS(_zeile2Nach, 16); }
      }
      /// <summary>
      /// BUS ASCII
      /// </summary>
      public string SortKrit_asBusASCII_RC
      {
        // Converted sort criterion. getAlphaCharForDIMAlpha reads its first character.
        get { return GlobalHelpers.convertASCIIfromPCtoBUS(_sortKrit, 16); }
      }
      #endregion
      #region STANDARDSORT

      /// <summary>
      /// Hier wird festlegt in welcher Zeile das zu sortierende Zeichen steht.
      /// Hierzu muss aber auch die SortPos festegelegt sein!
      /// </summary>
      public RationSelect StandardSortAuswahlZeile
      {
        set {
          // Changing the row resets SortPos to 0, and the SortPos setter recomputes SortKrit from
          // the new row. The notification and save below run even when the value is unchanged.
          if (value != _StandardSortAuswahlZeile)
          {   
            _StandardSortAuswahlZeile = value;
            SortPos = 0; 
          }
          OnPropertyChanged("StandardSortAuswahlZeile");
          _projectmanager.saveObjectinXML(this);
        }
        get { return _StandardSortAuswahlZeile; }
      }

      /// <summary>
      /// Gibt an, ab welcher Position die Zeichenauswertung bei der Standardsortierung erfolgt.
      /// </summary>
      public int SortPos
      {
        // Parses _sortPos on every read.
        get { return Convert.ToInt32(_sortPos); }
        set
        {
          // The order matters: the new offset is stored first, so the SortKrit recomputation below
          // cuts at the new position before the entry is saved.
          _sortPos = value.ToString();
          OnPropertyChanged("SortPos");          
          //Damit wird die SortKrit wieder resettet.
          SortKrit = "";
          _projectmanager.saveObjectinXML(this);
        }
      }


      /// <summary>
      /// Wird nur für die Busausgabe verwendet... da sonst die Ausgabe verfälscht wird
      /// </summary>
      public int SortPos_FürBus
      {
        // Converts the zero-based position to the one-based value used for bus output, so an
        // offset of 0 goes out as 1.
        get { return Convert.ToInt32(_sortPos)+1; }
      }
      public string SortKrit
      {
        get { return _sortKrit; }
        set
        {

           // The assigned value is ignored, and the criterion is always cut from the chosen line.
           // For example, with Zeile1Vor "Meier" and SortPos 2, Remove(0, 2) gives "ier". Remove
           // throws when SortPos exceeds the line length, which is why the line setters run
           // correctSortPos first.
           if(StandardSortAuswahlZeile.Equals(RationSelect.First)){
               if (!string.IsNullOrEmpty(this.Zeile1Vor))
               {                                    
                _sortKrit=Zeile1Vor.Remove(0, SortPos);
               }
               else
               {
                 _sortKrit="";
               }
              
            }else
            {
              if (!String.IsNullOrEmpty(this.Zeile2Vor))
              {               
                 _sortKrit=Zeile2Vor.Remove(0, SortPos); 
              }
              else
              {
                _sortKrit = "";
              }
            }        
            OnPropertyChanged("SortKrit");
            OnPropertyChanged("checkIFValidForRCStandardSort");
            _projectmanager.saveObjectinXML(this);
        }

      }
      /// <summary>
      /// Same recomputation as SortKrit, without saving. The XML constructor uses it.
      /// </summary>
      public string SortKrit_OhneSave
      {
        get { return _sortKrit; }
        set
        {

          if (StandardSortAuswahlZeile.Equals(RationSelect.First))
          {
            if (!string.IsNullOrEmpty(this.Zeile1Vor))
            {
              _sortKrit = Zeile1Vor.Remove(0, SortPos);
            }
            else
            {
              _sortKrit = "";
            }

          }
          else
          {
            if (!String.IsNullOrEmpty(this.Zeile2Vor))
            {
              _sortKrit = Zeile2Vor.Remove(0, SortPos);
            }
            else
            {
              _sortKrit = "";
            }
          }
          OnPropertyChanged("SortKrit");
          OnPropertyChanged("checkIFValidForRCStandardSort");
        }

      }

      #endregion
      #region FreieSortPos

      /// <summary>
      /// Kann Nummern von 0-2 annhemen Zeile1Vor(0);Zeile2Vor(1);ZEile1Nach(2)
      /// </summary>
      public int FreieSortPos
      {
        set {
          // Stores, notifies and saves.
          _FreieSortPos = value;
          OnPropertyChanged("FreieSortPos");
          _projectmanager.saveObjectinXML(this);
        }
        get { return _FreieSortPos; }
      }
      /// <summary>
      /// The body is identical to FreieSortPos: it also notifies and saves.
      /// </summary>
      public int FreieSortPosOhneXMLundViewUpdate
      {
        set
        {
          _FreieSortPos = value;
          OnPropertyChanged("FreieSortPos");
          _projectmanager.saveObjectinXML(this);
        }
        get { return _FreieSortPos; }
      }
      public bool CheckIfValidForFreeSort
      {
        get
        {

          // True only when Zeile1Vor is not empty and its first character matches
          // Globals.regExToValidSortKrit.
          return checkTextfeld1ForWrongsigns();
        }
      }
      /// <summary>
      /// Siehe CheckIfValidForFreeSort
      /// </summary>
      /// <returns></returns>
      private bool checkTextfeld1ForWrongsigns()
      {
          if (string.IsNullOrEmpty(Zeile1Vor)) 
          {  
            return false; 
          }
        if (!GlobalHelpers.isStringValid(Zeile1Vor[0].ToString(), Globals.regExToValidSortKrit))
        {
          return false;
        }
        else { return true; }

      }
      #endregion

      #region Zeile 1/2 Vor/Nach

      public string Zeile1Vor
      {
        get { return _zeile1Vor; }
        set
        {
          // The order is: store, notify, DIM check, correct SortPos against the new length, then
          // recompute SortKrit. The recomputation would throw if it ran before the correction on a
          // line that became shorter than SortPos.
          _zeile1Vor = value;
          OnPropertyChanged("Zeile1Vor");
          checkifDIMgeeignet();

          //Correctur sollte immer nach den SettehMethoden kommen, sonst
          //importiert er es falsch
          correctSortPos();
          // SortKrit is recomputed from the new text. CheckIfValidForFreeSort is then
          // re-announced, because it reads the first character of this line.
          SortKrit = "";
       OnPropertyChanged("CheckIfValidForFreeSort");
        _projectmanager.saveObjectinXML(this);
        }

      }
      //ABER Save MUSS später passieren
      public string Zeile1Vor_Für_Autogenerierung
      {
        get { return _zeile1Vor; }
        set
        {
          // Same sequence without notifying Zeile1Vor or CheckIfValidForFreeSort and without a
          // save of its own.
          _zeile1Vor = value;          
          checkifDIMgeeignet();
          correctSortPos();
          SortKrit = "";         
        }

      }

      public string Zeile2Vor
      {
        get { return _zeile2Vor; }
        set
        {
          // Same sequence as Zeile1Vor. The free-sort check reads only Zeile1Vor, so it is not
          // re-announced here.
          _zeile2Vor = value;
          OnPropertyChanged("Zeile2Vor");
          checkifDIMgeeignet();

          //Correctur sollte immer nach den SettehMethoden kommen, sonst
          //importiert er es falsch
          correctSortPos();
          SortKrit = "";
          _projectmanager.saveObjectinXML(this);
        }

      }
      //ABER Save MUSS später passieren
      public string Zeile2Vor_Für_Autogenrierung
      {
        get { return _zeile2Vor; }
        set
        {
          _zeile2Vor = value;
          checkifDIMgeeignet();
          correctSortPos();
          SortKrit = "";         
        }

      }

      public string Zeile1Nach
      {
        get { return _zeile1Nach; }
        set
        {
          // The "Nach" lines play no part in sorting; changing one only re-runs the DIM length
          // check.
          _zeile1Nach = value;
          OnPropertyChanged("Zeile1Nach");
          checkifDIMgeeignet();
          _projectmanager.saveObjectinXML(this);
        }

      }
      //ABER Save MUSS später passieren
      public string Zeile1Nach_Für_Autogenerierung
      {
        get { return _zeile1Nach; }
        set
        {
          // Stores the text and re-checks the DIM limit, with no notification.
          _zeile1Nach = value;
          checkifDIMgeeignet();        
        }

      }

      public string Zeile2Nach
      {
        get { return _zeile2Nach; }
        set
        {
          _zeile2Nach = value;
          OnPropertyChanged("Zeile2Nach");
          checkifDIMgeeignet();
          _projectmanager.saveObjectinXML(this);
        }
      }
      //ABER Save MUSS später passieren
      public string Zeile2Nach_Für_Autogenerierung
      {
        get { return _zeile2Nach; }
        set
        {
          _zeile2Nach = value;
          checkifDIMgeeignet();
        }
      }
      #endregion

      #region Zugehörenden RC/Klemme
      public string RC
      {
        get { return _RC; }
        set
        {
          // Assigning the current value or an empty string does nothing, so this setter cannot
          // clear the RC. The duplicate check against the current KlemmeAn, Klemme and
          // LogischeNummer runs only while an RC is connected.
          if (!RC.Equals(value))
          {
            if (value != "")
            {
              if (GeräteAccessNodeController.Instance.RCConnected)
              {
                Boolean isAlreadyInUse = false;
                 GlobalHelpers.checkForDoubleRCwithServicename(value, KlemmeAn, Klemme, LogischeNummer, ref isAlreadyInUse);
              }
             
            _RC = value;
            OnPropertyChanged("RC");
            _projectmanager.saveObjectinXML(this);
            }
          }
        }
      }
      //ABER Save MUSS später passieren
      public string RC_Für_Autogenerierung
      {
        get { return _RC; }
        set
        {
          // Stores the RC without the duplicate check, notification, save or list refresh.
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
          // Runs the duplicate check with the current RC and Klemme and the new KlemmeAn when an
          // RC is connected, then stores, notifies and saves.
          if (_klemmeAn != value)
          {
            if (GeräteAccessNodeController.Instance.RCConnected)
            {
              Boolean isAlreadyInUse = false;
              GlobalHelpers.checkForDoubleRCwithServicename(RC, value, Klemme,LogischeNummer, ref isAlreadyInUse);
            }
           
            _klemmeAn = value;
            OnPropertyChanged("KlemmeAn");
            _projectmanager.saveObjectinXML(this);
          }
        }
      }
      //ABER Save MUSS später passieren
      public string KlemmeAn_Für_Autogenerierung
      {
        get { return _klemmeAn; }
        set
        {
          // Stores KlemmeAn when it differs, with no check, notification or save.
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
          // Runs the duplicate check with the current RC and KlemmeAn and the new Klemme when an
          // RC is connected, then stores, notifies and saves.
          if (!_kelmme.Equals(value))
          {
            if (GeräteAccessNodeController.Instance.RCConnected)
            {
              Boolean isAlreadyInUse = false;
              GlobalHelpers.checkForDoubleRCwithServicename(RC, KlemmeAn, value, LogischeNummer, ref isAlreadyInUse);
            }
            
            _kelmme = value;
            OnPropertyChanged("Klemme");
            _projectmanager.saveObjectinXML(this);
          }
        }

      }
      //ABER Save MUSS später passieren
      public string Klemme_Für_Autogenrierung
      {
        get { return _kelmme; }
        set
        {
          // Stores Klemme when it differs, with no check, notification or save.
          if (!_kelmme.Equals(value))
          {
            _kelmme = value;
          }
        }
      }

      #endregion

      #region Methoden RD_DIM_DRM
      /// <summary>
      /// Update der Listen in der GUI
      /// </summary>
      public void updateOberfläche()
      {
        // The lists are reloaded first, so bindings re-read the fresh collections when the
        // notifications below fire.
        RefreshAllRCLists();

        OnPropertyChanged("Zeile1Nach");
        OnPropertyChanged("Zeile2Nach");
        OnPropertyChanged("Zeile1Vor");
        OnPropertyChanged("Zeile2Vor");
        OnPropertyChanged("RCNummerListe");
        OnPropertyChanged("KlemmenAnListe");
        OnPropertyChanged("KlemmenListe");
        OnPropertyChanged("Ausgewählter_RC");
        OnPropertyChanged("Ausgewählter_KlemmeAn");
        OnPropertyChanged("Ausgewählter_Klemme");
        OnPropertyChanged("RC");
        OnPropertyChanged("KlemmeAn");
        OnPropertyChanged("Klemme");
        OnPropertyChanged("SortKrit");
        OnPropertyChanged("FreieSortPos");
      }
      #endregion
      #region Anzeige der DIMs

      public Boolean AnzeigeDIM1
      {
          set
          {
              // Each display flag setter stores, notifies and saves. The IsDIMnConnected setters
              // call these setters to switch a display off.
              _anzeigeDIM1 = value;
              OnPropertyChanged("AnzeigeDIM1");
              _projectmanager.saveObjectinXML(this);
          }
          get { return _anzeigeDIM1; }
      }
      public Boolean AnzeigeDIM2
      {
          set
          {
              _anzeigeDIM2 = value;
              OnPropertyChanged("AnzeigeDIM2");
              _projectmanager.saveObjectinXML(this);
          }
          get { return _anzeigeDIM2; }
      }
      public Boolean AnzeigeDIM3
      {
          set
          {
              _anzeigeDIM3 = value;
              OnPropertyChanged("AnzeigeDIM3");
              _projectmanager.saveObjectinXML(this);
          }
          get { return _anzeigeDIM3; }
      }
      public Boolean AnzeigeDIM4
      {
          set
          {
              _anzeigeDIM4 = value;
              OnPropertyChanged("AnzeigeDIM4");
              _projectmanager.saveObjectinXML(this);
          }
          get { return _anzeigeDIM4; }
      }
      public Boolean AnzeigeDIM5
      {
          set
          {
              _anzeigeDIM5 = value;
              OnPropertyChanged("AnzeigeDIM5");
              _projectmanager.saveObjectinXML(this);
          }
          get { return _anzeigeDIM5; }
      }
      public Boolean AnzeigeDIM6
      {
          set
          {
              _anzeigeDIM6 = value;
              OnPropertyChanged("AnzeigeDIM6");
              _projectmanager.saveObjectinXML(this);
          }
          get { return _anzeigeDIM6; }
      }
      public Boolean AnzeigeDIM7
      {
          set
          {
              _anzeigeDIM7 = value;
              OnPropertyChanged("AnzeigeDIM7");
              _projectmanager.saveObjectinXML(this);
          }
          get { return _anzeigeDIM7; }
      }
      public Boolean AnzeigeDIM8
      {
          set
          {
              _anzeigeDIM8 = value;
              OnPropertyChanged("AnzeigeDIM8");
              _projectmanager.saveObjectinXML(this);
          }
          get { return _anzeigeDIM8; }
      }
      #endregion



      #region RCUIDinge
      /// <summary>
      /// Zugehörender RC
      /// </summary>
      public string Ausgewählter_RC
            {
                get { return this.RC; }
                set
                {
                    // A null value is ignored. Both branches do the same thing: they assign
                    // through the RC setter, which checks and saves, then announce and reload the
                    // lists for the new RC.
                    if (value != null)
                    {
                        if (!this.RC.Equals(value))
                        {
                            if (!this.RC.Equals(""))
                            {
                                this.RC = value;
                                OnPropertyChanged("Ausgewählter_RC");
                                this.RefreshAllRCLists();
                            }
                            else
                            {
                                this.RC = value;
                                OnPropertyChanged("Ausgewählter_RC");
                                this.RefreshAllRCLists();
                            }
                        }
                    }
                }
            }
            public string Ausgewählte_Klemme
            {
                get { return this.Klemme; }
                set
                {
                    // A null or unchanged value is ignored. Otherwise the Klemme setter checks,
                    // stores and saves.
                    if (value != null)
                    {
                        if (!this.Klemme.Equals(value))
                        {
                            this.Klemme = value;
                            OnPropertyChanged("Ausgewählte_Klemme");

                        }
                    }
                }
            }
            public string Ausgewählte_KlemmeAn
            {
                get { return this.KlemmeAn; }
                set
                {
                    // Nothing happens while the RC list is empty. With no RC chosen yet, the first
                    // listed RC is written straight into _RC, without a check, notification or
                    // save.
                    if (this.RCNummerListe.Count() > 0)
                    {
                        if (this._RC == "")
                        {
                            _RC = this.RCNummerListe[0];
                        }

                        if (value != null)
                        {
                            // getRCHelper returns null when the selected RC is not in the active
                            // RC list; the terminal list then stays as it is.
                            RCModel selectedRC = getRCHelper(this.RC);
                            if (selectedRC != null)
                                this.KlemmenListe = selectedRC.getKlemmenListe(value);
                            // KlemmenListe is filled for the chosen KlemmeAn before KlemmeAn
                            // itself is stored through its saving setter.
                            if (!this.KlemmeAn.Equals(value))
                            {
                                this.KlemmeAn = value;
                                OnPropertyChanged("Ausgewählte_KlemmeAn");
                            }
                        }
                    }
                }
            }
            public void RefreshAllRCLists()
            {
                // With an RC set, it looks up that RC by its integer index. Only when the RC is
                // found are the RC list, the KlemmeAn list and, if KlemmeAn is set, the matching
                // Klemme list reloaded. With no RC, only the RC list is reloaded.
                if (this.RC != "")
                {
                    RCModel kom = null;
                    kom = GlobalHelpers.getRCWithIndex(_projectmanager.ladeRCs(XMLTypes.tempXML), Convert.ToInt32(RC));
                    if (kom != null)
                    {
                        this.RCNummerListe = GlobalHelpers.getIndexofActiveRCsList( _projectmanager.ladeRCs(XMLTypes.tempXML));
                        // _RCNummern already holds the new list here, because the RCNummerListe
                        // setter also assigns it right away.
                        if (_RCNummern.Count > 0)
                        {
                            this.KlemmenAnListe = kom.getKlemmenAnListe();
                            if (this._klemmeAn != "")
                            {
                                // The terminal list is taken from the RC this entry holds.
                                this.KlemmenListe =
                                    kom.getKlemmenListe(_klemmeAn);
                            }
                        }
                    }

                }
                else
                {
                    this.RCNummerListe = GlobalHelpers.getIndexofActiveRCsList(_projectmanager.ladeRCs(XMLTypes.tempXML));
                }
            }



            public ObservableCollection<string> RCNummerListe
            {
                set
                {
                    // The value is assigned and announced right away, and then once more at
                    // ContextIdle priority on the UI dispatcher. Bindings therefore receive two
                    // notifications for the same collection.
                    Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        _RCNummern = value;
                        OnPropertyChanged("RCNummerListe");
                    }),
                    System.Windows.Threading.DispatcherPriority.ContextIdle, null);

                    _RCNummern = value;
                    OnPropertyChanged("RCNummerListe");
                }
                get { return _RCNummern; }
            }
            public ObservableCollection<string> KlemmenListe
            {
                // Replaces the Klemme list and announces it; the assigned value is not checked.
                set { _Klemmen = value; OnPropertyChanged("KlemmenListe"); }
                get { return _Klemmen; }
            }
            public ObservableCollection<string> KlemmenAnListe
            {
                set
                {
                    // The assigned list is dropped while no RC is chosen.
                    if (this.RC != "")
                    {
                        _KlemmenAn = value;
                        OnPropertyChanged("KlemmenAnListe");
                    }
                }
                get { return _KlemmenAn; }
            }
            #endregion
      #region Helperforhelp_weißittrt

      public Boolean IsDIM1Connected
      {
          get
          {
                  // Each read reloads all doors from the temp XML and takes DIM n from element
                  // n-1, so at least eight doors must exist. The cached field is refreshed as a
                  // side effect.
                  TürModel[] trm =  _projectmanager.ladeTüren(XMLTypes.tempXML);
                  isDIM1Connected = trm[0].IsDIMEnabled;
                  return isDIM1Connected;
              
          }
          set
          {
             // Setting false also switches off the matching display flag through its saving
             // setter. Setting true leaves the display flag unchanged.
             isDIM1Connected = value;
              if(!value){AnzeigeDIM1 = value;}              
              OnPropertyChanged("IsDIM1Connected");
          }
      }
      public Boolean IsDIM2Connected
      {
          get
          {
                  TürModel[] trm =  _projectmanager.ladeTüren(XMLTypes.tempXML);
                  isDIM2Connected = trm[1].IsDIMEnabled;
                  return isDIM2Connected;
              
          }
          set
          {
              isDIM2Connected = value;
              if (!value) { AnzeigeDIM2 = value; }  
              OnPropertyChanged("IsDIM2Connected");
          }
      }
      public Boolean IsDIM3Connected
      {
          get
          {
                 TürModel[] trm =  _projectmanager.ladeTüren(XMLTypes.tempXML);
                  isDIM3Connected = trm[2].IsDIMEnabled;
                  return isDIM3Connected;
              
          }
          set
          {
              isDIM3Connected = value;
              if (!value) { AnzeigeDIM3 = value; }  
              OnPropertyChanged("IsDIM3Connected");
          }
      }
      public Boolean IsDIM4Connected
      {
          get
          {
                  TürModel[] trm =  _projectmanager.ladeTüren(XMLTypes.tempXML);
                  isDIM4Connected = trm[3].IsDIMEnabled;
                  return isDIM4Connected;
              
          }
          set
          {
              isDIM4Connected = value;
              if (!value) { AnzeigeDIM4 = value; }  
              OnPropertyChanged("IsDIM4Connected");
          }
      }
      public Boolean IsDIM5Connected
      {
          get
          {
                  TürModel[] trm =  _projectmanager.ladeTüren(XMLTypes.tempXML);
                  isDIM5Connected = trm[4].IsDIMEnabled;
                  return isDIM5Connected;
              
          }
          set
          {
              isDIM5Connected = value;
              if (!value) { AnzeigeDIM5 = value; }  
              OnPropertyChanged("IsDIM5Connected");
          }
      }
      public Boolean IsDIM6Connected
      {
          get
          {
                  TürModel[] trm =  _projectmanager.ladeTüren(XMLTypes.tempXML);
                  isDIM6Connected = trm[5].IsDIMEnabled;
                  return isDIM6Connected;
              
          }
          set
          {
              isDIM6Connected = value;
              if (!value) { AnzeigeDIM6 = value; }  
              OnPropertyChanged("IsDIM6Connected");
          }
      }
      public Boolean IsDIM7Connected
      {
          get
          {
                  TürModel[] trm =  _projectmanager.ladeTüren(XMLTypes.tempXML);
                  isDIM7Connected = trm[6].IsDIMEnabled;
                  return isDIM7Connected;
              
          }
          set
          {
              isDIM7Connected = value;
              if (!value) { AnzeigeDIM7 = value; }  
              OnPropertyChanged("IsDIM7Connected");
          }
      }
      public Boolean IsDIM8Connected
      {
          get
          {
                  TürModel[] trm =  _projectmanager.ladeTüren(XMLTypes.tempXML);
                  isDIM8Connected = trm[7].IsDIMEnabled;
                  return isDIM8Connected;
              
          }
          set
          {
              isDIM8Connected = value;
              if (!value) { AnzeigeDIM8 = value; }  
              OnPropertyChanged("IsDIM8Connected");
          }
      }
      #endregion
      #region AlphaCharSort




      public string getAlphaCharForDIMAlpha ()
      {
        // It returns null when the converted sort criterion is empty or no rule below applies. A
        // found table character gives its mapped value as a decimal number string. A plain letter
        // A to Z gives the letter itself, and the two-letter "CH" or "AA" cases give the character
        // with code 1.
        LänderVoreinstellungsModel länderModel = _projectmanager.getTallavelSystemLänderEinstellung();
        String sortChar = null;
        byte entfernterByte = 0; //Einmal Entfenen type byte
        
            if (!String.IsNullOrEmpty(this.SortKrit_asBusASCII_RC))
            {
                // The first character of the bus string is taken as a byte. Convert.ToByte throws
                // an OverflowException for character codes above 255.
                entfernterByte = Convert.ToByte(GlobalHelpers.Left(SortKrit_asBusASCII_RC, 1)[0]);
                if (!länderModel.Keyboard.PCASCIIZeichen.Contains(entfernterByte))
                {
                  // If the character is not in the table, it is retried in upper case.
                  entfernterByte = Convert.ToByte(GlobalHelpers.Left(SortKrit_asBusASCII_RC, 1).ToUpper()[0]);
                    
                    // 65 to 90 is the ASCII range "A" to "Z". For example, "m" becomes 77, and
                    // without a special case the result is "M".
                    if (Convert.ToByte(entfernterByte) <= 90 && Convert.ToByte(entfernterByte) >= 65)
                    {
                        //Tschechien Sonderfall: CH
                        if (länderModel.AktuelleSprache.Equals(SystemSprache.Tschechoslowakei) && entfernterByte == 67 && GlobalHelpers.Left(SortKrit_asBusASCII_RC, 2).ToUpper().Equals("CH"))
                        {
                          sortChar = ((char)1).ToString();
                        }     // Dänemark Sonderfall: AA
                        else if (länderModel.AktuelleSprache.Equals(SystemSprache.Dänemark) && entfernterByte == 65 && GlobalHelpers.Left(SortKrit_asBusASCII_RC, 2).ToUpper().Equals("AA"))
                        {
                            sortChar = ((char)1).ToString();
                        }
                        else
                        {
                            sortChar = ((Char)entfernterByte).ToString();
                        }
                    }
                    else
                    {
                      // A character that is not a letter is looked up in the table again in its
                      // upper-case form. If it is still missing, sortChar stays null.
                      if (länderModel.Keyboard.PCASCIIZeichen.Contains(entfernterByte))
                            {                               
                              int alterByte = länderModel.Keyboard.Sortierzeichen[länderModel.Keyboard.PCASCIIZeichen.IndexOf(entfernterByte)];
                               sortChar = alterByte.ToString();
                            }
                    }
                }
                else
                {   //Er hat das Zeichen gefunden
                   // PCASCIIZeichen and Sortierzeichen are parallel lists. If the byte sits at
                   // index 3 and Sortierzeichen[3] is 140, the result is the text "140".
                   int alterByte = länderModel.Keyboard.Sortierzeichen[länderModel.Keyboard.PCASCIIZeichen.IndexOf(entfernterByte)];
                    sortChar = alterByte.ToString();
                }
            }         
        
        return sortChar;
      }

      
      #endregion

      private void correctSortPos()
      {
        // It resets SortPos to 0 when the chosen line is shorter than SortPos or empty. With
        // Zeile1Vor "Abc", SortPos 5 becomes 0, while SortPos 3 is kept and yields an empty
        // SortKrit. The reset goes through the SortPos setter, which recomputes SortKrit and
        // saves.
        if (StandardSortAuswahlZeile.Equals(RationSelect.First))
        {
          if (Zeile1Vor.Length<SortPos || Zeile1Vor.Length <= 0)
          {
            SortPos = 0;
          }
        }
        else
        {
          if (Zeile2Vor.Length<SortPos || Zeile2Vor.Length <=0)
          {
            SortPos = 0;
          }
        }
      }
      /// <returns></returns>
      private Boolean checkObEintragfürStandardsortValid()
      {
        // A missing criterion is invalid; otherwise only its first character is tested against
        // Globals.regExToValidSortKrit.
        if (String.IsNullOrEmpty(_sortKrit))
        {
          return false;
        }
        else
        {
          if (!GlobalHelpers.isStringValid(_sortKrit[0].ToString(), Globals.regExToValidSortKrit))
          {
            return false;
          }
          else { return true; }
        }
      }

      public Boolean checkIFValidForRCStandardSort
      {
        get
        {
          // It is computed on every read, so the SortKrit setters re-announce it after each
          // change.
          return checkObEintragfürStandardsortValid();
        }
      }
      #endregion



      private void checkifDIMgeeignet()
      {
        // Each line is measured by its character count; for example, lines of 16, 10, 0 and 16
        // characters pass, while any line of 17 fails.
        if (Convert.ToInt32(_zeile1Vor.Count())<= 16 && Convert.ToInt32(_zeile2Vor.Count())<= 16 && Convert.ToInt32(_zeile1Nach.Count())<= 16 && Convert.ToInt32(_zeile2Nach.Count())<= 16)
        {
          _einträgeDIMGerecht = true;
        }
        else
        {
          _einträgeDIMGerecht = false;
        }
      }
      public void macheEintragDimGerecht()
      {      
          // It cuts each line to 16 characters through the public setters, so each cut also
          // notifies, corrects SortPos, recomputes SortKrit and saves.
          Zeile1Vor = GlobalHelpers.Left(Zeile1Vor, 16);
          Zeile2Vor = GlobalHelpers.Left(Zeile2Vor, 16);
          Zeile1Nach = GlobalHelpers.Left(Zeile1Nach, 16);
          Zeile2Nach = GlobalHelpers.Left(Zeile2Nach, 16);
          // An offset above 15 points past a 16-character line, so it is reset to 0. SortKrit
          // ignores the assigned text and recomputes from the chosen line at offset 0.
          if (SortPos > 15) 
          {   SortPos = 0;
              SortKrit = Zeile1Vor;
          }
          // The flag ends false here, overwriting the true that the line setters produced through
          // checkifDIMgeeignet.
          _einträgeDIMGerecht = false;
      }
      public void SaveItem()
      {
        // Writes the whole entry; the XML constructor calls this once after loading.
        _projectmanager.saveObjectinXML(this);
      }
      /// <summary>
      /// Alle Sonderzeichen werden durch Fragezeichen ersetzt,damit werden diese als Invalid char gekennzeichnet
      /// </summary>
      public void ersetztenAllerSonderzeichendurchFragezeichen()
      {
        // Each line goes through its public setter, so every replacement triggers that setter's
        // DIM check, sort update and save.
        Zeile1Vor = GlobalHelpers.setQuestionSignForEspecialCharsInString(Zeile1Vor);
        Zeile2Vor = GlobalHelpers.setQuestionSignForEspecialCharsInString(Zeile2Vor);
        Zeile1Nach = GlobalHelpers.setQuestionSignForEspecialCharsInString(Zeile1Nach);
       Zeile2Nach = GlobalHelpers.setQuestionSignForEspecialCharsInString(Zeile2Nach);
      }
      public override string ToString()
      {
        string retVal = "";
        // At Info log level the short type name is used. Otherwise the full name is used.
        if (Globals.APPLOGLEVEL >= Globals.LogLevel.Info)
        {
          retVal = this.GetType().Name + ": ";
        }
        else
        {
          retVal = this.GetType().FullName + ": ";
        }
        retVal = retVal + "{Index: "+index.ToString()+"}";
        retVal = retVal + "{Eintragsnummer: "+_eintragsnummer.ToString()+"}";
        retVal = retVal + "{Rufnummer: " + _logischenummer.ToString() + "}";
        retVal = retVal + "{Zeile1Vor: "+_zeile1Vor.ToString()+"}";
        retVal = retVal + "{Zeile2Vor: "+_zeile2Vor.ToString()+"}";
        retVal = retVal + "{Zeile1Nach: "+_zeile1Nach.ToString()+"}";
        retVal = retVal + "{Zeile2Nach: "+_zeile2Nach.ToString()+"}";
        // The RC fields are included only while an RC is connected, and the DIM flags only while a
        // DIM is connected. The text, sort and index fields are always included.
        if (GeräteAccessNodeController.Instance.RCConnected)
        {
          retVal = retVal + "{RC: "+_RC.ToString()+"}";
          retVal = retVal + "{KlemmeAn: "+_klemmeAn.ToString()+"}";
          retVal = retVal + "{Klemme: "+_kelmme.ToString()+"}";
        }
        retVal = retVal + "{SortKrit: " + _sortKrit.ToString() + "}";
        retVal = retVal + "{SortPos: " + _sortPos.ToString() + "}";
        if (GeräteAccessNodeController.Instance.DIMConnected)
        {
          retVal = retVal + "{DIM1: " + _anzeigeDIM1.ToString() + "}";
          retVal = retVal + "{DIM2: " + _anzeigeDIM2.ToString() + "}";
          retVal = retVal + "{DIM3: " + _anzeigeDIM3.ToString() + "}";
          retVal = retVal + "{DIM4: " + _anzeigeDIM4.ToString() + "}";
          retVal = retVal + "{DIM5: " + _anzeigeDIM5.ToString() + "}";
          retVal = retVal + "{DIM6: " + _anzeigeDIM6.ToString() + "}";
          retVal = retVal + "{DIM7: " + _anzeigeDIM7.ToString() + "}";
          retVal = retVal + "{DIM8: " + _anzeigeDIM8.ToString() + "}";
        }
        return retVal;
      }
      
      }
  }
