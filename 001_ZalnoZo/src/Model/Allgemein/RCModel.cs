/*
 * Models one RC device slot: its RCE extension count, its firmware, and its enabled and checked
 * flags. It also builds the terminal name lists used when assigning switches and outputs. Most
 * setters raise change notifications and call SaveObject, which writes the whole object to project
 * XML through the XMLProjectdataManager singleton unless DoNotSave is set. The OhnePropertyChange
 * setters and Import write state without notifications, and Import saves only once, after all
 * fields are set. Slot "1" is always kept enabled, and changing IsChecked also updates the device
 * access and tree view controllers.
 */
using System;
using System.Collections.ObjectModel;
using System.Xml;

using ZalnoZo.Controller;
using ZalnoZo.Data;
using ZalnoZo.DataAccess;

using ZalnoZo.Helpers;
using ZalnoZo.Resources;
using ZalnoZo.ViewModel.Allgemein;

namespace ZalnoZo.Model.Allgemein
{
    public class RCModel : ViewModel.Zutrittskontrolle.MainModelNotificationClass
    {
        XMLProjectdataManager _projectmanager = XMLProjectdataManager.Instance;

        private bool _IsEnabled;
        private bool _IsChecked;
        /// <summary>
        /// When true, SaveObject writes nothing; Import sets it while it assigns fields.
        /// </summary>
        private bool doNotSave = false;

        /// <summary>
        /// Kept as a string that both constructors replace; IndexAsInt and GeräteAdresse convert it
        /// on each read.
        /// </summary>
        private string _index = "-1";
        /// <summary>
        /// Terminal choices: "RC" plus one "RCE n" entry per extension, rebuilt whenever Anzahl
        /// changes through its setter.
        /// </summary>
        private ObservableCollection<String> klemmenAnListe = new ObservableCollection<String>();
        /// <summary>
        /// Fixed lists: eight RC terminals "7.1" to "7.8" here, and sixteen RCE terminals "1" to
        /// "16" below.
        /// </summary>
        private ObservableCollection<String> klemmenListeRC = new ObservableCollection<string>();
        private ObservableCollection<String> klemmenListeREC = new ObservableCollection<string>();

        private string _Firmeware = String.Empty;
        /// <summary>
        /// RCE count as a string, the form stored in XML; "0" means none.
        /// </summary>
        private string _Anzahl = "0";
        /// <summary>
        /// Konstruktor für die Zutrittskontrolle
        /// </summary>
        /// <param name="index"></param>
        /// <param name="connected"></param>
        /// <param name="anzahl"></param>
        public RCModel(string index, bool connected, string anzahl)
        {

            // This constructor saves nothing; its state reaches XML only through a later setter or
            // SaveObject call.
            this._index = index;
            // Slot 1 always starts enabled; other slots start disabled.
            if (index == "1")
                {
                this._IsEnabled = true; 
                }

        
            this._IsChecked = connected;
            this._Anzahl = anzahl;
            genereiereKlemmenAnListe();
            genereiereKlemmenListe();
        }
        /// <summary>
        /// Konstruktor für Import
        /// </summary>
        /// <param name="RCNode"></param>
        public RCModel(XmlNode RCNode)
        {
            _index = RCNode.Attributes["id"].Value;
            if (RCNode.Attributes["id"].Value == "1")
            {
                this._IsEnabled = true;
            }
            // On import a connected slot is also enabled, whatever its index.
            _IsChecked = GlobalHelpers.stringtoBool(RCNode.Attributes["connected"].Value);
            if (_IsChecked)
            {
                _IsEnabled = _IsChecked;
            }
            // Requires the id, connected, anzahlRCEC and firmware attributes; a missing one makes
            // .Value throw.
            _Anzahl = RCNode.Attributes["anzahlRCEC"].Value;
            _Firmeware = RCNode.Attributes["firmware"].Value;
            genereiereKlemmenAnListe();
            genereiereKlemmenListe();
        }
        /// <summary>
        /// Gibt die GEräeadresse für RC, RCE 1-4 zurück
        /// </summary>
        public int GeräteAdresse
        {
            get
            {
                // Example: index "3" gives device address 83.
                return 80 + IndexAsInt;
            }
        }

        /// <summary>
        /// Gibt zurück ob auf dem Gerät eine Firmeware gefunden wurde
        /// </summary>
        public string Firmeware
        {
            get { return _Firmeware; }
            set
            {
                _Firmeware = value;
                OnPropertyChanged("Firmeware");
                // FirmewareAnzeige is derived from the firmware, so it is notified together with
                // it.
                OnPropertyChanged("FirmewareAnzeige");
                SaveObject();
            }
        }
        /// <summary>
        /// Firmeware Anzeige
        /// </summary>
        public string FirmewareAnzeige
        {
            get
            {
                return GlobalHelpers.getConvertedFirmwareName(_Firmeware, Globals.Geräteanschlüsse.RC);
            }
        }
        /// <summary>
        /// Gibt den index zurück
        /// </summary>
        public string Index
        {
            get { return _index; }
        }

        public int IndexAsInt
        {
            get { return Convert.ToInt32(_index); }
        }


        /// <summary>
        /// Wert für Anzeige ob RCE verwendet wird
        /// </summary>
        public bool IsEnabled
        {
            get { return _IsEnabled; }
            set
            {
                // Slot 1 ignores the value and stays true, but still notifies and saves.
                if (Index!="1")
                { 
                _IsEnabled = value; 
                } else {
                    _IsEnabled = true;
                }
                OnPropertyChanged("IsEnabled");
                SaveObject();
            }
        }

        public bool IsEnabled_OhnePropertyChange
        {
            get { return _IsEnabled; }
            set
            {
                // Same rule as IsEnabled: it saves but raises no notification.
                if (Index != "1")
                {
                    _IsEnabled = value;
                }
                else
                {
                    _IsEnabled = true;
                }
                SaveObject();
            }
        }



        /// <summary>
        /// Ob der RC verwendet wird
        /// </summary>
        public bool IsChecked
        {
            get { return _IsChecked; }
            set
            {

                _IsChecked = value;

                // Unchecking resets the count to "0" and clears the firmware through their
                // properties. Each of them saves and notifies, and the terminal list shrinks to
                // just "RC".
                if (!value)
                {
                    Anzahl = "0";
                    Firmeware = String.Empty;
                }
                OnPropertyChanged("IsChecked");


                //Für Anzahl Module RC berechnung wichtig.
                if (IndexAsInt == 1)
                {

                    // Slot 1 also raises the change through NotifyPropertyChanged.
                    NotifyPropertyChanged("IsChecked");

                }
                SaveObject();


                // If the slot is checked while the controller's RCConnected is false, only the
                // tree is rebuilt. Otherwise the connection controller is updated first, and the
                // tree is rebuilt afterwards when the slot was unchecked and RCConnected is false.
                if (value == true && !GeräteAccessNodeController.Instance.RCConnected)
                {
                    ViewModelUpdateController.Instance.updateFullTreeViewandSetToIndexAgain(); //Treeview neu aufbauen um überspringen zu verhindern
                }
                else
                {
                    GeräteAccessNodeController.Instance.updateAnschlussController(); //anschluss controller updaten
                    if (value == false && !GeräteAccessNodeController.Instance.RCConnected)
                    {
                        ViewModelUpdateController.Instance.updateFullTreeViewandSetToIndexAgain();
                    }
                }

            }
        }
        /// <summary>
        /// Property ohne ChangeEventRaise
        /// </summary>
        public bool IsCheckedOhnePropertyChange
        {
            get { return _IsChecked; }
            set
            {

                // Writes the backing fields directly, so no notifications and no terminal list
                // rebuild happen here.
                _IsChecked = value;

                if (!value)
                {
                    _Anzahl = "0";
                    _Firmeware = String.Empty;
                }

                SaveObject();
            }
        }

        /// <summary>
        /// Anzahl als String = XML Save Property
        /// </summary>
        public string Anzahl
        {
            get { return _Anzahl; }
            set
            {

                // Only a different value is processed. An empty string is stored as "0", so
                // AnzahlAsInt and the list builder can convert it.
                if (_Anzahl != value)
                {

                    if (value == "")
                    { 
                    _Anzahl = "0";
                    } else
                    {
                        _Anzahl = value;
                    }
                    OnPropertyChanged("Anzahl");
                    SaveObject();
                    // Runs after saving. It replaces the collection object instead of editing it,
                    // so a reference obtained earlier from getKlemmenAnListe keeps the old
                    // entries.
                    genereiereKlemmenAnListe();

                }
            }
        }

        /// <summary>
        /// Gibt die Anzahl als Integer zurück
        /// </summary>
        public int AnzahlAsInt
        {
            // Converted on each read; a non-numeric string throws FormatException.
            get { return Convert.ToInt32(_Anzahl); }
        }

        public bool DoNotSave
        {
            get { return doNotSave; }
            set { doNotSave = value; }

        }




        /// <summary>
        /// Liste mit der KLemmenanzahl der RCs als Rückgabe
        /// </summary>
        /// <returns></returns>
        public ObservableCollection<String> getKlemmenListe(string RC)
        {

            // Any argument other than "RC", including null, returns the RCE list.
            if (RC == "RC")
            {
                return klemmenListeRC;
            }
            else
            {
                return klemmenListeREC;
            }

        }
        /// <summary>
        /// Rückgabe:: Speichert Liste aller dazugehörenden Klemmen für Switches, Löschen RC Von...
        /// </summary>
        /// <returns></returns>
        public ObservableCollection<String> getKlemmenListeRC()
        {

            return klemmenListeRC;
        }
        /// <summary>
        /// RÜckgabe:: Speichert Liste aller dazugehörenden Klemmen für Switches, Löschen RC Von...
        /// </summary>
        /// <returns></returns>
        public ObservableCollection<String> getKlemmenListeREC()
        {
            return klemmenListeREC;
        }
        /// <summary>
        /// RÜckgabe:: Speichert Liste aller dazugehörenden Klemmen für TO, Löschen TO Von...
        /// </summary>
        /// <returns></returns>
        public ObservableCollection<String> getKlemmenAnListe()
        {
            return klemmenAnListe;
        }

        private void genereiereKlemmenAnListe()
        {
            ObservableCollection<String> klemmenListe = new ObservableCollection<string>();

            // Runs Anzahl+1 times: i = 0 adds "RC" and each further i adds "RCE i". Example:
            // Anzahl "2" gives RC, RCE 1, RCE 2.
            for (int i = 0; i <= Convert.ToInt32(this.Anzahl); i++)
            {

                if (i == 0)
                    {
                    klemmenListe.Add("RC");
                    continue;
                    }

                if (i > 0)
                    {
                    klemmenListe.Add("RCE " + i.ToString());
                    }

                
                
            }
                   this.klemmenAnListe = klemmenListe;
        }


        /// <summary>
        /// erzeuge klemmen nummer
        /// </summary>
        private void genereiereKlemmenListe()
        {

            ObservableCollection<String> klemmenListe = new ObservableCollection<string>();

            for (int i = 1; i <= 8; i++)
            {
                klemmenListe.Add("7." + i.ToString());
            }

            this.klemmenListeRC = klemmenListe;
            klemmenListe = new ObservableCollection<string>();

            for (int i = 1; i <= 16; i++)
            {
                klemmenListe.Add(i.ToString());
            }

            // Both lists are new objects on each call, and their contents never depend on the
            // model's state.
            this.klemmenListeREC = klemmenListe;


        }

        public bool isRCEConnected()
        {
            // Only "0" and the empty string count as no RCE; any other count returns true.
            if(Anzahl.Equals("0") || Anzahl.Equals(""))
            {
                return false;
            }
            return true;
        }


        public void Import(string index, bool isConnected, string rceCount , string firmware)
        {
            // Suppresses saving while fields are assigned, and is cleared before the single
            // SaveObject call below.
            doNotSave = true;
            _index = index;
            // As in the constructors, index "1" forces enabled; other indexes keep their current
            // enabled flag.
            if (index == "1")
            {
                _IsEnabled = true;
            }


            // Fields are set without notifications, so bound views do not refresh from this call.
            _IsChecked = isConnected;
            _Anzahl = rceCount;
            _Firmeware = firmware;
            genereiereKlemmenAnListe();
            genereiereKlemmenListe();
            doNotSave = false;
            SaveObject();

        }



        public void SaveObject()
        {
            // The whole model is handed to the project manager for writing.
            if(!doNotSave)
            _projectmanager.saveObjectinXML(this);
        }
        
    }
}
