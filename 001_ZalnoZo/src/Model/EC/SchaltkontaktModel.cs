/*
 * Models one switching contact with an id, a name, a connected flag, a local-or-global area and
 * min/sec switching times. It is loaded either from an XML element or built from values. Most
 * property setters raise PropertyChanged and immediately call saveObjectinXML(this) on the shared
 * XMLProjectdataManager, so each edit is persisted at once. The area is stored as an enum, shown
 * through Bereich as localized UI text and persisted through BereichToSave as the enum name. A
 * name of the form default string + "_" + id is swapped for the localized name on load and on
 * every read.
 */
using System;
using ZalnoZo.Properties;
using ZalnoZo.Data;
using System.Windows;
using ZalnoZo.Resources;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Xml;
using ZalnoZo.Controller;
using ZalnoZo.ViewModel.Zutrittskontrolle;
using ZalnoZo.DataAccess;
using ZalnoZo.Helpers;
namespace ZalnoZo.Model.EC
{
    public class SchaltkontaktModel : MainModelNotificationClass
    {
        #region Felder
        private String _id;
        private bool _angeschlossen;
        private String _name;
        // Redesign mit Enums
        private Globals.SchaltkontakteBereich _bereich;

        private String _schaltzeitenMin;
        private String _schaltzeitenSec;

        private ConfigProvider provider;
        private XMLProjectdataManager _projektdatenManager = XMLProjectdataManager.Instance;
        #endregion

        #region Construktoren
        //Konstruktor zum Laden der Daten
        public SchaltkontaktModel(XmlNode Schaltkontakt)
        {
            // Each XML lookup here returns null when the attribute or element is missing, so a
            // missing "id", "Name", "angeschlossen", "Area" or "Schaltzeiten" ends in a
            // NullReferenceException.
            _id = Schaltkontakt.Attributes["id"].Value;
            _name = Schaltkontakt["Name"].InnerText;
            // This must run after _id is assigned, because the default-name pattern it compares
            // against is built from ID; with id "3" a stored name equal to the default string +
            // "_3" becomes the localized name + "_3".
            changeDefaultNameStringToLangugeName();
            // bool.Parse accepts "True" or "False" in any letter case and throws FormatException
            // for anything else.
            _angeschlossen = bool.Parse(Schaltkontakt.Attributes["angeschlossen"].Value);
            // ENUM VERSION
            _bereich = (Globals.SchaltkontakteBereich)Enum.Parse(typeof(Globals.SchaltkontakteBereich), Schaltkontakt["Area"].InnerText);
            // Both switching times are kept as the raw attribute strings and are not parsed or
            // range-checked.
            _schaltzeitenMin = Schaltkontakt["Schaltzeiten"].Attributes["min"].Value;
            _schaltzeitenSec = Schaltkontakt["Schaltzeiten"].Attributes["sec"].Value;
        }

        /// <summary>
        /// This constructor leaves the switching times null until their setters are used, and it
        /// does not run the default-name replacement; the Name getter does that on first read.
        /// </summary>
        public SchaltkontaktModel(String id, String name, Globals.SchaltkontakteBereich bereich, bool angeschlossen)
        {
            _id = id;
            _name = name;
            // ENUM VERSION
            _bereich = bereich;
            _angeschlossen = angeschlossen;
            // Only this constructor sets provider; after the XML constructor it stays null.
            provider = ConfigProvider.Instance;
            _projektdatenManager = XMLProjectdataManager.Instance;
        }
        #endregion

        #region Properties
        public String ID
        {
            get
            {
                return _id;
            }
            set
            {
                _id = value;
                // The new id is persisted but no PropertyChanged is raised, so bound views are not
                // told about the change.
                _projektdatenManager.saveObjectinXML(this);
            }
        }

        public int ID_AsInt
        {
            get
            {
                // Convert.ToInt32 on a string returns 0 for null and throws FormatException for
                // non-numeric text.
                return Convert.ToInt32(_id);
            }
        }

        public bool Angeschlossen
        {
            get
            {
                return _angeschlossen;
            }
            set
            {
                _angeschlossen = value;
                OnPropertyChanged("Angeschlossen");
                _projektdatenManager.saveObjectinXML(this);
            }
        }

        public String Name
        {
            get
            {
                // Reading the name can change _name, and after one replacement the pattern no
                // longer matches, so later reads leave it as it is.
                changeDefaultNameStringToLangugeName();
                return _name;
            }
            set
            {
                // Added Check ob schon vorhanden
                String storedName = _name;

                // A name reported as a duplicate is rejected and the old name is kept.
                if (!GlobalHelpers.checkIfSchaltkontatkNameisDoppelt(value))
                {
                    _name = value;
                    _projektdatenManager.saveObjectinXML(this);
                    OnPropertyChanged("Name");
                    return;
                }
                else
                {
                    _name = storedName;

                }
                // Raising PropertyChanged on rejection makes bindings read the name again, so the
                // UI shows the kept name instead of the rejected input.
                OnPropertyChanged("Name");
                _projektdatenManager.saveObjectinXML(this);
            }
        }

        public String Bereich
        {
            get
            {
                // Only lokal maps to the local text; every other enum value is shown as global.
                if (_bereich == Globals.SchaltkontakteBereich.lokal)
                {
                    return ViewUIStrings.ECAreaLocal;
                }
                else
                {
                    return ViewUIStrings.ECAreaGlobal;
                }
            }
            set
            {
                // ENUM VERSION
                if (value == ViewUIStrings.ECAreaGlobal)
                {
                    // The input is compared with the localized global text, so any other string,
                    // including unexpected text, falls back to lokal; the @ prefix lets the enum
                    // member be named global.
                    _bereich = Globals.SchaltkontakteBereich.@global;
                }
                else
                {
                    _bereich = Globals.SchaltkontakteBereich.lokal;
                }


                OnPropertyChanged("Bereich");
                _projektdatenManager.saveObjectinXML(this);
            }
        }

        // Hilfsproperty
        // Property wird beim Speichern benutzt
        // Speichert die Globals Resource Strings
        public String BereichToSave
        {
            get
            {
                // The enum name does not depend on the UI language, unlike the Bereich getter, so
                // it is used for storage.
                return _bereich.ToString();
            }
            set
            {
                // Enum.Parse is case-sensitive here and throws ArgumentException on unknown names;
                // this setter notifies "Bereich" because the displayed text changes, but it does
                // not save.
                _bereich = (Globals.SchaltkontakteBereich)Enum.Parse(typeof(Globals.SchaltkontakteBereich), value);
                OnPropertyChanged("Bereich");
            }
        }

        public Globals.SchaltkontakteBereich BereichAsEnum
        {
            get
            {
                return _bereich;
            }
        }

            public String SchaltzeitenMin
            {
                get
                {
                    return _schaltzeitenMin;
                }
                set
                {
                    // The value is stored and persisted without any check of format or range.
                    _schaltzeitenMin = value;
                    OnPropertyChanged("SchaltzeitenMin");
                    _projektdatenManager.saveObjectinXML(this);
                }
            }

            public String SchaltzeitenSec
            {
                get
                {
                    return _schaltzeitenSec;
                }
                set
                {
                    _schaltzeitenSec = value;
                    OnPropertyChanged("SchaltzeitenSec");
                    _projektdatenManager.saveObjectinXML(this);
                }
            }
        #endregion

        #region Methoden
            public bool saveItem()
            {
                return true;
            }

            /// <summary>
            /// Prüft für das Schaltkontakte, ob es für das Gerät "Eingangmelder" zur 
            /// Verfugungstehen kann
            /// </summary>
            /// <returns></returns>
            public bool isAktivForELM()
            {
               // Each of these three checks passes this contact and one device kind to
               // GlobalHelpers, which decides whether the contact can be active for that device.
               return GlobalHelpers.checkifSKCanbeAktivForDevice(this, Globals.Geräteanschlüsse.ELM);
                   
            }


            /// <summary>
            /// Prüft für das Schaltkontakte, ob es für das Gerät "Info & Komfort Modul" zur 
            /// Verfugungstehen kann
            /// </summary>
            /// <returns></returns>
            public bool isAktivForFPM()
            {
                return GlobalHelpers.checkifSKCanbeAktivForDevice(this, Globals.Geräteanschlüsse.FPM);

            }


            /// <summary>
            /// Prüft für das Schaltkontakte, ob es für das Gerät "Zugangsterminal" zur 
            /// Verfugungstehen kann
            /// </summary>
            /// <returns></returns>
            public bool isAktivForCOM()
            {
                return GlobalHelpers.checkifSKCanbeAktivForDevice(this, Globals.Geräteanschlüsse.COM);

            }

           
            /// <summary>
            /// stellt die namen des standardstring SKnameString gegen den entsprechenden ui string aus
            /// arbeitet immer, aber es ist ausreichend es ein mal zum start des programms auszuführen
            /// die prüfroutine sorgt allerdings dafür, dass die routine nach dem ersten ausführen keine
            /// neusetzung mehr vornehmen wird. 
            /// alle namen die vorher vom user gesetzt wurden bleiben inmmer erhalten
            /// </summary>
            private void changeDefaultNameStringToLangugeName()
            {
                // ID is read through the property, so the comparison uses the current id at the
                // time of each call.
                if (this._name == Globals.DefaulSKNameString + "_" + this.ID)
                {
                    this._name = ViewUIStrings.SchaltkontaktNameString + "_" + this.ID;
                }


            }
        #endregion

            #region NogUsedMethods



            #region Fake-Methoden

            private Dictionary<int, bool> getAllActiveContacts()
            {

                return new Dictionary<int, bool>{
                {12541,true}  
                };
            }

            private Dictionary<int, bool> getAllActiveSchleusen()
            {

                return new Dictionary<int, bool>{
                {12541,true}  
                };

            }
            private ObservableCollection<Code> getCodes(System.Windows.Documents.List codeIDs)
            {

                Code Adam = new Code(12541, "Adam", true);

                ObservableCollection<Code> CodeListe = new ObservableCollection<Code> { Adam };

                return CodeListe;

            }
            #endregion

        #endregion
    }
}
