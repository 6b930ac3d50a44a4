using System;
using System.ComponentModel;
using System.Xml;
using ZalnoZo.Model.Allgemein;
using ZalnoZo.Model.EC;
using ZalnoZo.DataAccess;
using ZalnoZo.ViewModel.Zutrittskontrolle;

namespace ZalnoZo.Model.Zutrittskontrolle.EC
{
    /// <summary>
    /// Stellt den Öffnertaster dar. Es können mehrere Schaltkontakte und/oder Schleusen damit angesteuert werden
    /// </summary>
    public class ÖffnertasteModel : MainModelNotificationClass
    {
        #region private Variablen

        //deklariert die Liste der Schleusen
        private BindingList<SchleuseModel> _schleusenListe = null;

        //legt fest, ob eine Sperrzeit beachtet werden soll
        private bool _sperre = false;

        //deklariert die Eigenschaft der Öffnertastenart
        private string _öffnertastenArt;

        //Instanziierung des XMLProjectdataManagers für einen siedleweiten Zugriff
        private XMLProjectdataManager _projectManager = XMLProjectdataManager.Instance;

        //deklariert die Liste der Türen
        private TürModel[] _türenListe = new TürModel[8];

        //deklariert die Liste der Schaltkontakte
        private BindingList<SchaltkontaktModel> _schaltkontakteListe = new BindingList<SchaltkontaktModel>();

        //deklariert die zu verwendeten Schaltkontakte
        private ÖffnertasteSchaltkontaktModel[] _schaltkontakte = new ÖffnertasteSchaltkontaktModel[8];

        //deklariert die zu verwendenden Schleusen
        private ÖffnertasteSchleuseModel[] _schleusen = new ÖffnertasteSchleuseModel[4];

        #endregion

        #region Konstruktoren
        /// <summary>
        /// Konstruktor zum erstellen des Modells anhand von Daten
        /// </summary>
        /// <param name="schaltkontakte">Verwendete Schaltkontakte der Öffnertaste</param>
        /// <param name="schleusen">Verwendete Schleusen der Öffnertaste</param>
        /// <param name="sperre">Legt fest, ob eine Sperrzeit verwendet werden soll</param>
        public ÖffnertasteModel(ÖffnertasteSchaltkontaktModel[] schaltkontakte, ÖffnertasteSchleuseModel[] schleusen, bool sperre)
        {

            // The arrays are stored by reference, not copied, so later changes by the caller show
            // up here. This constructor leaves _türenListe with eight null entries and
            // _schleusenListe null, so the name lookups and the Enabled/Angeschlossen getters for
            // the airlocks need the XML constructor.
            _schaltkontakte = schaltkontakte;
            _schleusen = schleusen;
            _sperre = sperre;
        }

        /// <summary>
        /// Konstruktor zum erstellen des Modells anhand einer XML-Datei
        /// </summary>
        /// <param name="Öffnertaste">XML-Knoten</param>
        public ÖffnertasteModel(XmlNode Öffnertaste, TürModel[] Türen, BindingList<SchaltkontaktModel> Schaltkontakte, BindingList<SchleuseModel> Schleusen)
        {
            // The lookup lists are shared references held by the caller. Names resolved below
            // reflect that caller's current contents.
            _türenListe = Türen;
            _schaltkontakteListe = Schaltkontakte;
            _schleusenListe = Schleusen;
            // The element name of the node is taken as the kind of opener button. A rename of the
            // XML element changes this value.
            _öffnertastenArt = Öffnertaste.Name;

            //iteriert durch alle Einstellungen im Öffnertaste-Knoten
            XmlNodeList childNodes = Öffnertaste.ChildNodes;
            int pos;
            foreach (XmlNode node in childNodes)
            {
                // pos is reset for each child, but each branch sets it again from its own "nr"
                // attribute.
                pos = 0;
                if (node.Name.Equals("OeffnertasteSchaltkontakt"))
                {
                    // "nr" is 1-based in the XML. A value of 1 to 8 maps to slots 0 to 7; anything
                    // else throws IndexOutOfRangeException, and text that is not a number throws
                    // FormatException.
                    pos = int.Parse(node.Attributes["nr"].Value) - 1;                    
                    // Slots without a matching XML child stay null. Any later access to that
                    // slot's Angeschlossen, TüreId or SchaltkontaktId then throws.
                    _schaltkontakte[pos] = new ÖffnertasteSchaltkontaktModel();

                    _schaltkontakte[pos].Angeschlossen = bool.Parse(node.Attributes["angeschlossen"].Value);
                    _schaltkontakte[pos].TüreId = node.Attributes["tuereId"].Value;
                    _schaltkontakte[pos].SchaltkontaktId = node.Attributes["schaltkontaktId"].Value;
                    
                }

                if (node.Name.Equals("OeffnertasteSchleuse"))
                {                 
                    // "nr" here must be 1 to 4 for the four airlock slots A to D.
                    pos = int.Parse(node.Attributes["nr"].Value) - 1;
                    _schleusen[pos] = new ÖffnertasteSchleuseModel();

                    _schleusen[pos].Angeschlossen = bool.Parse(node.Attributes["angeschlossen"].Value);
                    _schleusen[pos].SchleuseId = node.Attributes["schleuseId"].Value;
                    
                }

                // If there is no Sperre child, the lockout stays false.
                if (node.Name.Equals("Sperre"))
                {
                    // bool.Parse accepts only "True" or "False", in any letter case. Other text
                    // throws.
                    _sperre = bool.Parse(node.Attributes["aktiv"].Value);
                }
            }
        }
        #endregion

        #region Öffentliche Eigenschaften

        /// <summary>
        /// Legt fest, um welche Öffnertasten es sich handelt
        /// </summary>
        public string ÖffnertastenArt
        {
            // The setter saves but raises no PropertyChanged, so bound views are not told about
            // the change.
            get
            { return _öffnertastenArt; }
            set
            {
                _öffnertastenArt = value;

                //speichert die Einstellungen
                _projectManager.saveObjectinXML(this);
            }
        }

        #region Schaltkontakte
        
        /// <summary>
        /// liefert bzw. setzt den SchaltkontaktModel der view als Referenz in die Modelle
        /// </summary>
        public ÖffnertasteSchaltkontaktModel ÖffnertasteSchaltkontakt1
        {
            // The same pattern repeats for contacts 1 to 8 at index n-1. Each item has three views
            // of Angeschlossen, a Türe name and a contact name.
            get
            { return _schaltkontakte[0]; }
            set
            {
                _schaltkontakte[0] = value;
                OnPropertyChanged("ÖffnertasteSchaltkontakt1");
                //speichert die Einstellungen
                _projectManager.saveObjectinXML(this);
            }
        }

        /// <summary>
        /// liefert bzw. setzt den SchaltkontaktModel der view als Referenz in die Modelle
        /// </summary>
        public bool ÖffnertasteSchaltkontakt1isChecked
        {
            // Reads and writes the selected contact held in this button's own slot.
            get { return _schaltkontakte[0].Angeschlossen; }
            set
            {
                _schaltkontakte[0].Angeschlossen = value;
                OnPropertyChanged("ÖffnertasteSchaltkontakt1isChecked");
                //speichert die Einstellungen
                _projectManager.saveObjectinXML(this);
            }
        }

        /// <summary>
        /// setzt Schaltkontakt1 als angeschlossen
        /// </summary>
        public bool ÖffnertastenSchaltkontakt1Angeschlossen
        {
            // The getter reads the global contact list at the same index, but the setter writes
            // this button's own slot. A value written here can therefore differ from the value
            // read back.
            get { return _schaltkontakteListe[0].Angeschlossen; }
            set
            {
                _schaltkontakte[0].Angeschlossen = value;
                OnPropertyChanged("ÖffnertastenSchaltkontakt1Angeschlossen");
                //speichert die Einstellungen
                _projectManager.saveObjectinXML(this);
            }
        }

        /// <summary>
        /// Liest Namen der Tür von Schaltkontakt 1
        /// </summary>
        public string ÖffnertasteSchaltkontakt1TüreName
        {
            get
            {
                // This is a linear search over all doors. Every entry must be non-null, because a
                // null entry throws before a match is found.
                for (int i = 0; i < _türenListe.Length; i++)
                {     
                    // Equals is called on the door's Number, so a null TüreId gives no match
                    // rather than throwing.
                    if (_türenListe[i].Number.Equals(_schaltkontakte[0].TüreId))
                    {
                        return _türenListe[i].Name;
                    }
                }
                // An empty string means no door with that ID was found.
                return "";
            }
        }

        /// <summary>
        /// Liest Namen des Schaltkontakts 1
        /// </summary>
        public string ÖffnertasteSchaltkontakt1SchaltkontaktName
        {
            get
            {
                for (int i = 0; i < _schaltkontakteListe.Count; i++)
                {
                    // The contact is matched by ID. The first match wins, and if there is none the
                    // result is an empty string.
                    if (_schaltkontakteListe[i].ID.Equals(_schaltkontakte[0].SchaltkontaktId))
                    {
                        return _schaltkontakteListe[i].Name;
                    }
                }
                return "";
            }
        }

        /// <summary>
        /// liefert bzw. setzt den SchaltkontaktModel der view als Referenz in die Modelle
        /// </summary>
        public ÖffnertasteSchaltkontaktModel ÖffnertasteSchaltkontakt2
        {
            get
            { return _schaltkontakte[1]; }
            set
            {
                _schaltkontakte[1] = value;
                OnPropertyChanged("ÖffnertasteSchaltkontakt2");
                //speichert die Einstellungen
                _projectManager.saveObjectinXML(this);
            }
        }

        /// <summary>
        /// setzt Schaltkontakt2 als angeschlossen
        /// </summary>
        public bool ÖffnertastenSchaltkontakt2Angeschlossen
        {
            // The getter reads the global list while the setter writes the local slot. The same
            // split applies to contacts 1 to 8.
            get { return _schaltkontakteListe[1].Angeschlossen; }
            set
            {
                _schaltkontakte[1].Angeschlossen = value;
                OnPropertyChanged("ÖffnertastenSchaltkontakt2Angeschlossen");
                //speichert die Einstellungen
                _projectManager.saveObjectinXML(this);
            }
        }

        /// <summary>
        /// Liest Namen der Tür von Schaltkontakt 2
        /// </summary>
        public string ÖffnertasteSchaltkontakt2TüreName
        {
            get
            {
                for (int i = 0; i < _türenListe.Length; i++)
                {
                    if (_türenListe[i].Number.Equals(_schaltkontakte[1].TüreId))
                    {
                        return _türenListe[i].Name;
                    }
                }
                return "";
            }
        }

        /// <summary>
        /// Liest Namen des Schaltkontakts 2
        /// </summary>
        public string ÖffnertasteSchaltkontakt2SchaltkontaktName
        {
            get
            {
                for (int i = 0; i < _schaltkontakteListe.Count; i++)
                {
                    if (_schaltkontakteListe[i].ID.Equals(_schaltkontakte[1].SchaltkontaktId))
                    {
                        return _schaltkontakteListe[i].Name;
                    }
                }
                return "";
            }
        }

        /// <summary>
        /// liefert bzw. setzt den SchaltkontaktModel der view als Referenz in die Modelle
        /// </summary>
        public ÖffnertasteSchaltkontaktModel ÖffnertasteSchaltkontakt3
        {
            get
            { return _schaltkontakte[2]; }
            set
            {
                _schaltkontakte[2] = value;
                OnPropertyChanged("ÖffnertasteSchaltkontakt3");
                //speichert die Einstellungen
                _projectManager.saveObjectinXML(this);
            }
        }

        /// <summary>
        /// liefert bzw. setzt den SchaltkontaktModel der view als Referenz in die Modelle
        /// </summary>
        public bool ÖffnertasteSchaltkontakt2isChecked
        {
            get { return _schaltkontakte[1].Angeschlossen; }
            set
            {
                _schaltkontakte[1].Angeschlossen = value;
                OnPropertyChanged("ÖffnertasteSchaltkontakt2isChecked");
                //speichert die Einstellungen
                _projectManager.saveObjectinXML(this);
            }
        }

        /// <summary>
        /// liefert bzw. setzt den SchaltkontaktModel der view als Referenz in die Modelle
        /// </summary>
        public bool ÖffnertasteSchaltkontakt3isChecked
        {
            get { return _schaltkontakte[2].Angeschlossen; }
            set
            {
                _schaltkontakte[2].Angeschlossen = value;
                OnPropertyChanged("ÖffnertasteSchaltkontakt3isChecked");
                //speichert die Einstellungen
                _projectManager.saveObjectinXML(this);
            }
        }

        /// <summary>
        /// setzt Schaltkontakt3 als angeschlossen
        /// </summary>
        public bool ÖffnertastenSchaltkontakt3Angeschlossen
        {
            get { return _schaltkontakteListe[2].Angeschlossen; }
            set
            {
                _schaltkontakte[2].Angeschlossen = value;
                OnPropertyChanged("ÖffnertastenSchaltkontakt3Angeschlossen");
                //speichert die Einstellungen
                _projectManager.saveObjectinXML(this);
            }
        }

        /// <summary>
        /// Liest Namen der Tür von Schaltkontakt 3
        /// </summary>
        public string ÖffnertasteSchaltkontakt3TüreName
        {
            get
            {
                for (int i = 0; i < _türenListe.Length; i++)
                {
                    if (_türenListe[i].Number.Equals(_schaltkontakte[2].TüreId))
                    {
                        return _türenListe[i].Name;
                    }
                }
                return "";
            }
        }

        /// <summary>
        /// Liest Namen des Schaltkontakts 3
        /// </summary>
        public string ÖffnertasteSchaltkontakt3SchaltkontaktName
        {
            get
            {
                for (int i = 0; i < _schaltkontakteListe.Count; i++)
                {
                    if (_schaltkontakteListe[i].ID.Equals(_schaltkontakte[2].SchaltkontaktId))
                    {
                        return _schaltkontakteListe[i].Name;
                    }
                }
                return "";
            }
        }

       /// <summary>
        /// liefert bzw. setzt den SchaltkontaktModel der view als Referenz in die Modelle
        /// </summary>
        public ÖffnertasteSchaltkontaktModel ÖffnertasteSchaltkontakt4
        {
            get
            { return _schaltkontakte[3]; }
            set
            {
                _schaltkontakte[3] = value;
                OnPropertyChanged("ÖffnertasteSchaltkontakt4");
                //speichert die Einstellungen
                _projectManager.saveObjectinXML(this);
            }
        }

        /// <summary>
        /// liefert bzw. setzt den SchaltkontaktModel der view als Referenz in die Modelle
        /// </summary>
        public bool ÖffnertasteSchaltkontakt4isChecked
        {
            get { return _schaltkontakte[3].Angeschlossen; }
            set
            {
                _schaltkontakte[3].Angeschlossen = value;
                OnPropertyChanged("ÖffnertasteSchaltkontakt4isChecked");
                //speichert die Einstellungen
                _projectManager.saveObjectinXML(this);
            }
        }

        /// <summary>
        /// setzt Schaltkontakt4 als angeschlossen
        /// </summary>
        public bool ÖffnertastenSchaltkontakt4Angeschlossen
        {
            get { return _schaltkontakteListe[3].Angeschlossen; }
            set
            {
                _schaltkontakte[3].Angeschlossen = value;
                OnPropertyChanged("ÖffnertastenSchaltkontakt4Angeschlossen");
                //speichert die Einstellungen
                _projectManager.saveObjectinXML(this);
            }
        }

        /// <summary>
        /// Liest Namen der Tür von Schaltkontakt 4
        /// </summary>
        public string ÖffnertasteSchaltkontakt4TüreName
        {
            get
            {
                for (int i = 0; i < _türenListe.Length; i++)
                {
                    if (_türenListe[i].Number.Equals(_schaltkontakte[3].TüreId))
                    {
                        return _türenListe[i].Name;
                    }
                }
                return "";
            }
        }

        /// <summary>
        /// Liest Namen des Schaltkontakts 4
        /// </summary>
        public string ÖffnertasteSchaltkontakt4SchaltkontaktName
        {
            get
            {
                for (int i = 0; i < _schaltkontakteListe.Count; i++)
                {
                    if (_schaltkontakteListe[i].ID.Equals(_schaltkontakte[3].SchaltkontaktId))
                    {
                        return _schaltkontakteListe[i].Name;
                    }
                }
                return "";
            }
        }

        /// <summary>
        /// liefert bzw. setzt den SchaltkontaktModel der view als Referenz in die Modelle
        /// </summary>
        public ÖffnertasteSchaltkontaktModel ÖffnertasteSchaltkontakt5
        {
            get
            { return _schaltkontakte[4]; }
            set
            {
                _schaltkontakte[4] = value;
                OnPropertyChanged("ÖffnertasteSchaltkontakt5");
                //speichert die Einstellungen
                _projectManager.saveObjectinXML(this);
            }
        }

        /// <summary>
        /// liefert bzw. setzt den SchaltkontaktModel der view als Referenz in die Modelle
        /// </summary>
        public bool ÖffnertasteSchaltkontakt5isChecked
        {
            get { return _schaltkontakte[4].Angeschlossen; }
            set
            {
                _schaltkontakte[4].Angeschlossen = value;
                OnPropertyChanged("ÖffnertasteSchaltkontakt5isChecked");
                //speichert die Einstellungen
                _projectManager.saveObjectinXML(this);
            }
        }

        /// <summary>
        /// setzt Schaltkontakt5 als angeschlossen
        /// </summary>
        public bool ÖffnertastenSchaltkontakt5Angeschlossen
        {
            get { return _schaltkontakteListe[4].Angeschlossen; }
            set
            {
                _schaltkontakte[4].Angeschlossen = value;
                OnPropertyChanged("ÖffnertastenSchaltkontakt5Angeschlossen");
                //speichert die Einstellungen
                _projectManager.saveObjectinXML(this);
            }
        }

        /// <summary>
        /// Liest Namen der Tür von Schaltkontakt 5
        /// </summary>
        public string ÖffnertasteSchaltkontakt5TüreName
        {
            get
            {
                for (int i = 0; i < _türenListe.Length; i++)
                {
                    if (_türenListe[i].Number.Equals(_schaltkontakte[4].TüreId))
                    {
                        return _türenListe[i].Name;
                    }
                }
                return "";
            }
        }

        /// <summary>
        /// Liest Namen des Schaltkontakts 5
        /// </summary>
        public string ÖffnertasteSchaltkontakt5SchaltkontaktName
        {
            get
            {
                for (int i = 0; i < _schaltkontakteListe.Count; i++)
                {
                    if (_schaltkontakteListe[i].ID.Equals(_schaltkontakte[4].SchaltkontaktId))
                    {
                        return _schaltkontakteListe[i].Name;
                    }
                }
                return "";
            }
        }

        /// <summary>
        /// liefert bzw. setzt den SchaltkontaktModel der view als Referenz in die Modelle
        /// </summary>
        public ÖffnertasteSchaltkontaktModel ÖffnertasteSchaltkontakt6
        {
            get
            { return _schaltkontakte[5]; }
            set
            {
                _schaltkontakte[5] = value;
                OnPropertyChanged("ÖffnertasteSchaltkontakt6");
                //speichert die Einstellungen
                _projectManager.saveObjectinXML(this);
            }
        }

        /// <summary>
        /// liefert bzw. setzt den SchaltkontaktModel der view als Referenz in die Modelle
        /// </summary>
        public bool ÖffnertasteSchaltkontakt6isChecked
        {
            get { return _schaltkontakte[5].Angeschlossen; }
            set
            {
                _schaltkontakte[5].Angeschlossen = value;
                OnPropertyChanged("ÖffnertasteSchaltkontakt6isChecked");
                //speichert die Einstellungen
                _projectManager.saveObjectinXML(this);
            }
        }

        /// <summary>
        /// setzt Schaltkontakt6 als angeschlossen
        /// </summary>
        public bool ÖffnertastenSchaltkontakt6Angeschlossen
        {
            get { return _schaltkontakteListe[5].Angeschlossen; }
            set
            {
                _schaltkontakte[5].Angeschlossen = value;
                OnPropertyChanged("ÖffnertastenSchaltkontakt6Angeschlossen");
                //speichert die Einstellungen
                _projectManager.saveObjectinXML(this);
            }
        }

        /// <summary>
        /// Liest Namen der Tür von Schaltkontakt 6
        /// </summary>
        public string ÖffnertasteSchaltkontakt6TüreName
        {
            get
            {
                for (int i = 0; i < _türenListe.Length; i++)
                {
                    if (_türenListe[i].Number.Equals(_schaltkontakte[5].TüreId))
                    {
                        return _türenListe[i].Name;
                    }
                }
                return "";
            }
        }

        /// <summary>
        /// Liest Namen des Schaltkontakts 6
        /// </summary>
        public string ÖffnertasteSchaltkontakt6SchaltkontaktName
        {
            get
            {
                for (int i = 0; i < _schaltkontakteListe.Count; i++)
                {
                    if (_schaltkontakteListe[i].ID.Equals(_schaltkontakte[5].SchaltkontaktId))
                    {
                        return _schaltkontakteListe[i].Name;
                    }
                }
                return "";
            }
        }

        /// <summary>
        /// liefert bzw. setzt den SchaltkontaktModel der view als Referenz in die Modelle
        /// </summary>
        public ÖffnertasteSchaltkontaktModel ÖffnertasteSchaltkontakt7
        {
            get
            { return _schaltkontakte[6]; }
            set
            {
                _schaltkontakte[6] = value;
                OnPropertyChanged("ÖffnertasteSchaltkontakt7");
                //speichert die Einstellungen
                _projectManager.saveObjectinXML(this);
            }
        }

        /// <summary>
        /// liefert bzw. setzt den SchaltkontaktModel der view als Referenz in die Modelle
        /// </summary>
        public bool ÖffnertasteSchaltkontakt7isChecked
        {
            get { return _schaltkontakte[6].Angeschlossen; }
            set
            {
                _schaltkontakte[6].Angeschlossen = value;
                OnPropertyChanged("ÖffnertasteSchaltkontakt7isChecked");
                //speichert die Einstellungen
                _projectManager.saveObjectinXML(this);
            }
        }

        /// <summary>
        /// setzt Schaltkontakt7 als angeschlossen
        /// </summary>
        public bool ÖffnertastenSchaltkontakt7Angeschlossen
        {
            get { return _schaltkontakteListe[6].Angeschlossen; }
            set
            {
                _schaltkontakte[6].Angeschlossen = value;
                OnPropertyChanged("ÖffnertastenSchaltkontakt7Angeschlossen");
                //speichert die Einstellungen
                _projectManager.saveObjectinXML(this);
            }
        }

        /// <summary>
        /// Liest Namen der Tür von Schaltkontakt 7
        /// </summary>
        public string ÖffnertasteSchaltkontakt7TüreName
        {
            get
            {
                for (int i = 0; i < _türenListe.Length; i++)
                {
                    if (_türenListe[i].Number.Equals(_schaltkontakte[6].TüreId))
                    {
                        return _türenListe[i].Name;
                    }
                }
                return "";
            }
        }

        /// <summary>
        /// Liest Namen des Schaltkontakts 7
        /// </summary>
        public string ÖffnertasteSchaltkontakt7SchaltkontaktName
        {
            get
            {
                for (int i = 0; i < _schaltkontakteListe.Count; i++)
                {
                    if (_schaltkontakteListe[i].ID.Equals(_schaltkontakte[6].SchaltkontaktId))
                    {
                        return _schaltkontakteListe[i].Name;
                    }
                }
                return "";
            }
        }

        /// <summary>
        /// liefert bzw. setzt den SchaltkontaktModel der view als Referenz in die Modelle
        /// </summary>
        public ÖffnertasteSchaltkontaktModel ÖffnertasteSchaltkontakt8
        {
            get
            { return _schaltkontakte[7]; }
            set
            {
                _schaltkontakte[7] = value;
                OnPropertyChanged("ÖffnertasteSchaltkontakt8");
                //speichert die Einstellungen
                _projectManager.saveObjectinXML(this);
            }
        }

        /// <summary>
        /// liefert bzw. setzt den SchaltkontaktModel der view als Referenz in die Modelle
        /// </summary>
        public bool ÖffnertasteSchaltkontakt8isChecked
        {
            get { return _schaltkontakte[7].Angeschlossen; }
            set
            {
                _schaltkontakte[7].Angeschlossen = value;
                OnPropertyChanged("ÖffnertasteSchaltkontakt8isChecked");
                //speichert die Einstellungen
                _projectManager.saveObjectinXML(this);
            }
        }

        /// <summary>
        /// setzt Schaltkontakt8 als angeschlossen
        /// </summary>
        public bool ÖffnertastenSchaltkontakt8Angeschlossen
        {
            get { return _schaltkontakteListe[7].Angeschlossen; }
            set
            {
                _schaltkontakte[7].Angeschlossen = value;
                OnPropertyChanged("ÖffnertastenSchaltkontakt8Angeschlossen");
                //speichert die Einstellungen
                _projectManager.saveObjectinXML(this);
            }
        }

        /// <summary>
        /// Liest Namen der Tür von Schaltkontakt 8
        /// </summary>
        public string ÖffnertasteSchaltkontakt8TüreName
        {
            get
            {
                for (int i = 0; i < _türenListe.Length; i++)
                {
                    if (_türenListe[i].Number.Equals(_schaltkontakte[7].TüreId))
                    {
                        return _türenListe[i].Name;
                    }
                }
                return "";
            }
        }

        /// <summary>
        /// Liest Namen des Schaltkontakts 8
        /// </summary>
        public string ÖffnertasteSchaltkontakt8SchaltkontaktName
        {
            get
            {
                for (int i = 0; i < _schaltkontakteListe.Count; i++)
                {
                    if (_schaltkontakteListe[i].ID.Equals(_schaltkontakte[7].SchaltkontaktId))
                    {
                        return _schaltkontakteListe[i].Name;
                    }
                }
                return "";
            }
        }




        #endregion

        #region Schleusen

        /// <summary>
        /// liefert bzw. setzt den SchleuseModel der view als Referenz in die Modelle
        /// </summary>
        public ÖffnertasteSchleuseModel ÖffnertasteSchleuseA
        {
            // The same pattern repeats for airlocks A to D at indices 0 to 3.
            get
            { return _schleusen[0]; }
            set
            {
                _schleusen[0] = value;
                OnPropertyChanged("ÖffnertasteSchleuseA");
                //speichert die Einstellungen
                _projectManager.saveObjectinXML(this);
            }
        }

        /// <summary>
        /// Liest ob der Öffnertaste im definierten TürModel der benötigte Schaltkontakt zugewiesen ist
        /// </summary>
        public bool ÖffnertasteSchleuseAEnabled
        {
            // Reading this getter has a side effect. If the airlock at the same index in the
            // global list is not activated, the local connection is cleared and saved.
            get
            {
                //wenn Schleuse A in den Einstellungen nicht aktiviert ist
                if (!_schleusenListe[0].Aktiviert)
                {
                    //setzt die Eigenschaft Angeschlossen auf false
                    ÖffnertasteSchleuseAAngeschlossen = false;
                }
                // Index 0 of the global airlock list is taken to be airlock A. The list must hold
                // at least four entries, or the B to D getters throw.
                return _schleusenListe[0].Aktiviert;

            }
        }

        /// <summary>
        /// Liest ob an Schleuse A Öffnertaster angeschlossen ist
        /// </summary>
        public bool ÖffnertasteSchleuseAAngeschlossen
        {
            get
            {
                // The stored flag is only reported while the airlock is activated in the global
                // settings.
                if (_schleusenListe[0].Aktiviert)
                {
                    return _schleusen[0].Angeschlossen;
                }
                else
                {
                    // The setter is only called when the flag is true, so repeated reads of a
                    // deactivated airlock do not save again each time.
                    if (_schleusen[0].Angeschlossen)
                    {
                        //setzt die Eigenschaft Angeschlossen auf false
                        ÖffnertasteSchleuseAAngeschlossen = false;
                    }
                    return false;
                }                
            }
            set
            {
                // The setter applies no activation check. Writing true to a deactivated airlock is
                // kept until the next getter call resets it.
                _schleusen[0].Angeschlossen = value;
                OnPropertyChanged("ÖffnertasteSchleuseAAngeschlossen");
                //speichert die Einstellungen
                _projectManager.saveObjectinXML(this);
            }
        }

        /// <summary>
        /// liefert den Namen des Schaltkontaktes 1 der Schleuse A
        /// </summary>
        public string ÖffnertasteSchleuseASchaltkontakt1Name
        {
            get
            {
                for (int i = 0; i < _schleusenListe.Count; i++)
                {
                    // This is a reference comparison on the string IDs. It matches equal string
                    // contents, because == on strings compares values.
                    if (_schleusenListe[i].ID == _schleusen[0].SchleuseId)
                    {
                        // Returns the name of the airlock's first switching output. If no airlock
                        // has the stored ID, the result is an empty string.
                        return _schleusenListe[i].Schaltausgang1;
                    }
                }
                return "";
            }
        }

        /// <summary>
        /// liefert den Namen des Schaltkontaktes 2 der Schleuse A
        /// </summary>
        public string ÖffnertasteSchleuseASchaltkontakt2Name
        {
            get
            {
                for (int i = 0; i < _schleusenListe.Count; i++)
                {
                    if (_schleusenListe[i].ID == _schleusen[0].SchleuseId)
                    {
                        return _schleusenListe[i].Schaltausgang2;
                    }
                }
                return "";
            }
        }



        /// <summary>
        /// liefert bzw. setzt den SchleuseModel der view als Referenz in die Modelle
        /// </summary>
        public ÖffnertasteSchleuseModel ÖffnertasteSchleuseB
        {
            get
            { return _schleusen[1]; }
            set
            {
                _schleusen[1] = value;
                OnPropertyChanged("ÖffnertasteSchleuseB");
                //speichert die Einstellungen
                _projectManager.saveObjectinXML(this);
            }
        }

        /// <summary>
        /// Liest ob der Öffnertaste im definierten TürModel der benötigte Schaltkontakt zugewiesen ist
        /// </summary>
        public bool ÖffnertasteSchleuseBEnabled
        {
            // This getter also writes, as with airlock A. Binding it in a view can trigger a save.
            get
            {
                //wenn Schleuse B in den Einstellungen nicht aktiviert ist
                if (!_schleusenListe[1].Aktiviert)
                {
                    //setzt die Eigenschaft Angeschlossen auf false
                    ÖffnertasteSchleuseBAngeschlossen = false;
                }
                return _schleusenListe[1].Aktiviert;

            }
        }

        /// <summary>
        /// Liest ob an Schleuse B Öffnertaster angeschlossen ist
        /// </summary>
        public bool ÖffnertasteSchleuseBAngeschlossen
        {
            get
            {
                // The global activation state has precedence over the stored flag. When the
                // airlock is deactivated the value read is always false.
                if (_schleusenListe[1].Aktiviert)
                {
                    return _schleusen[1].Angeschlossen;
                }
                else
                {
                    if (_schleusen[1].Angeschlossen)
                    {
                        //setzt die Eigenschaft Angeschlossen auf false
                        ÖffnertasteSchleuseBAngeschlossen = false;
                    }
                    return false;
                }
                
            }
            set
            {
                _schleusen[1].Angeschlossen = value;
                OnPropertyChanged("ÖffnertasteSchleuseBAngeschlossen");
                //speichert die Einstellungen
                _projectManager.saveObjectinXML(this);
            }
        }

        /// <summary>
        /// liefert den Namen des Schaltkontaktes 1 der Schleuse B
        /// </summary>
        public string ÖffnertasteSchleuseBSchaltkontakt1Name
        {
            get
            {
                for (int i = 0; i < _schleusenListe.Count; i++)
                {
                    if (_schleusenListe[i].ID == _schleusen[1].SchleuseId)
                    {
                        return _schleusenListe[i].Schaltausgang1;
                    }
                }
                return "";
            }
        }

        /// <summary>
        /// liefert den Namen des Schaltkontaktes 2 der Schleuse B
        /// </summary>
        public string ÖffnertasteSchleuseBSchaltkontakt2Name
        {
            get
            {
                for (int i = 0; i < _schleusenListe.Count; i++)
                {
                    if (_schleusenListe[i].ID == _schleusen[1].SchleuseId)
                    {
                        return _schleusenListe[i].Schaltausgang2;
                    }
                }
                return "";
            }
        }


        /// <summary>
        /// liefert bzw. setzt den SchleuseModel der view als Referenz in die Modelle
        /// </summary>
        public ÖffnertasteSchleuseModel ÖffnertasteSchleuseC
        {
            get
            { return _schleusen[2]; }
            set
            {
                _schleusen[2] = value;
                OnPropertyChanged("ÖffnertasteSchleuseC");
                //speichert die Einstellungen
                _projectManager.saveObjectinXML(this);
            }
        }

        /// <summary>
        /// Liest ob der Öffnertaste im definierten TürModel der benötigte Schaltkontakt zugewiesen ist
        /// </summary>
        public bool ÖffnertasteSchleuseCEnabled
        {
            get
            {
                //wenn Schleuse C in den Einstellungen nicht aktiviert ist
                if (!_schleusenListe[2].Aktiviert)
                {
                    //setzt die Eigenschaft Angeschlossen auf false
                    ÖffnertasteSchleuseCAngeschlossen = false;
                }
                return _schleusenListe[2].Aktiviert;

            }
        }

        /// <summary>
        /// Liest ob an Schleuse C Öffnertaster angeschlossen ist
        /// </summary>
        public bool ÖffnertasteSchleuseCAngeschlossen
        {
            get
            {
                // wenn Schleuse aktiviert ist
                if (_schleusenListe[2].Aktiviert)
                {
                    return _schleusen[2].Angeschlossen;
                }
                else
                {
                    if (_schleusen[2].Angeschlossen)
                    {
                        //setzt die Eigenschaft Angeschlossen auf false
                        ÖffnertasteSchleuseCAngeschlossen = false;
                    }
                    return false;
                }
                
            }
            set
            {
                _schleusen[2].Angeschlossen = value;
                OnPropertyChanged("ÖffnertasteSchleuseCAngeschlossen");
                //speichert die Einstellungen
                _projectManager.saveObjectinXML(this);
            }
        }

        /// <summary>
        /// liefert den Namen des Schaltkontaktes 1 der Schleuse C
        /// </summary>
        public string ÖffnertasteSchleuseCSchaltkontakt1Name
        {
            get
            {
                for (int i = 0; i < _schleusenListe.Count; i++)
                {
                    if (_schleusenListe[i].ID == _schleusen[2].SchleuseId)
                    {
                        return _schleusenListe[i].Schaltausgang1;
                    }
                }
                return "";
            }
        }

        /// <summary>
        /// liefert den Namen des Schaltkontaktes 2 der Schleuse C
        /// </summary>
        public string ÖffnertasteSchleuseCSchaltkontakt2Name
        {
            get
            {
                for (int i = 0; i < _schleusenListe.Count; i++)
                {
                    if (_schleusenListe[i].ID == _schleusen[2].SchleuseId)
                    {
                        return _schleusenListe[i].Schaltausgang2;
                    }
                }
                return "";
            }
        }


        /// <summary>
        /// liefert bzw. setzt den SchleuseModel der view als Referenz in die Modelle
        /// </summary>
        public ÖffnertasteSchleuseModel ÖffnertasteSchleuseD
        {
            get
            { return _schleusen[3]; }
            set
            {
                _schleusen[3] = value;
                OnPropertyChanged("ÖffnertasteSchleuseD");
                //speichert die Einstellungen
                _projectManager.saveObjectinXML(this);
            }
        }

        /// <summary>
        /// Liest ob der Öffnertaste im definierten TürModel der benötigte Schaltkontakt zugewiesen ist
        /// </summary>
        public bool ÖffnertasteSchleuseDEnabled
        {
            get
            {
                //wenn Schleuse D in den Einstellungen nicht aktiviert ist
                if (!_schleusenListe[3].Aktiviert) 
                {
                    //setzt die Eigenschaft Angeschlossen auf false
                    ÖffnertasteSchleuseDAngeschlossen = false;
                }
                return _schleusenListe[3].Aktiviert;

            }
        }

        /// <summary>
        /// Liest ob an Schleuse D Öffnertaster angeschlossen ist
        /// </summary>
        public bool ÖffnertasteSchleuseDAngeschlossen
        {
            get
            {
                if (_schleusenListe[3].Aktiviert)
                {
                    return _schleusen[3].Angeschlossen;
                }
                else
                {
                    if (_schleusen[3].Angeschlossen)
                    {
                        //setzt die Eigenschaft Angeschlossen auf false
                        ÖffnertasteSchleuseDAngeschlossen = false;
                    }
                    return false;
                }
                
            }
            set
            {
                _schleusen[3].Angeschlossen = value;
                OnPropertyChanged("ÖffnertasteSchleuseDAngeschlossen");
                //speichert die Einstellungen
                _projectManager.saveObjectinXML(this);
            }
        }



        /// <summary>
        /// liefert den Namen des Schaltkontaktes 1 der Schleuse D
        /// </summary>
        public string ÖffnertasteSchleuseDSchaltkontakt1Name
        {
            get
            {
                for (int i = 0; i < _schleusenListe.Count; i++)
                {
                    if (_schleusenListe[i].ID == _schleusen[3].SchleuseId)
                    {
                        return _schleusenListe[i].Schaltausgang1;
                    }
                }
                return "";
            }
        }

        /// <summary>
        /// liefert den Namen des Schaltkontaktes 2 der Schleuse D
        /// </summary>
        public string ÖffnertasteSchleuseDSchaltkontakt2Name
        {
            get
            {
                for (int i = 0; i < _schleusenListe.Count; i++)
                {
                    if (_schleusenListe[i].ID == _schleusen[3].SchleuseId)
                    {
                        return _schleusenListe[i].Schaltausgang2;
                    }
                }
                return "";
            }
        }
        #endregion

        /// <summary>
        /// Legt fest, ob eine Sperrzeit bei der Öffnertaste benutzt werden soll
        /// </summary>
        public bool Sperre
        {
            // Only true or false is held here. The lockout duration itself is not part of this
            // model.
            get { return _sperre; }
            set
            {
                _sperre = value;
                OnPropertyChanged("Sperre");

                //speichert die Einstellungen
                _projectManager.saveObjectinXML(this);
            }
        }
        #endregion

        #region Import

        /// <summary>
        /// Importiert Daten in das Öffnertastenmodel
        /// </summary>
        /// <param name="to1">Schaltkontakt 1 Einstellung</param>
        /// <param name="to2">Schaltkontakt 2 Einstellung</param>
        /// <param name="to3">Schaltkontakt 3 Einstellung</param>
        /// <param name="to4">Schaltkontakt 4 Einstellung</param>
        /// <param name="to5">Schaltkontakt 5 Einstellung</param>
        /// <param name="to6">Schaltkontakt 6 Einstellung</param>
        /// <param name="to7">Schaltkontakt 7 Einstellung</param>
        /// <param name="to8">Schaltkontakt 8 Einstellung</param>
        /// <param name="so1">Schleuse A Einstellung</param>
        /// <param name="so2">Schleuse B Einstellung</param>
        /// <param name="so3">Schleuse C Einstellung</param>
        /// <param name="so4">Schleuse D Einstellung</param>
        /// <param name="time">Sperrzeit Einstellung</param>
        public void ImportData(bool to1, bool to2, bool to3, bool to4, bool to5, bool to6, bool to7, bool to8, 
            bool so1, bool so2, bool so3, bool so4, bool time)
        {
            // All twelve slots must be non-null, so this only works after the XML constructor has
            // filled every slot, or after the data constructor has received full arrays.
            _schaltkontakte[0].Angeschlossen = to1;
            _schaltkontakte[1].Angeschlossen = to2;
            _schaltkontakte[2].Angeschlossen = to3;
            _schaltkontakte[3].Angeschlossen = to4;
            _schaltkontakte[4].Angeschlossen = to5;
            _schaltkontakte[5].Angeschlossen = to6;
            _schaltkontakte[6].Angeschlossen = to7;
            _schaltkontakte[7].Angeschlossen = to8;
            _schleusen[0].Angeschlossen = so1;
            _schleusen[1].Angeschlossen = so2;
            _schleusen[2].Angeschlossen = so3;
            _schleusen[3].Angeschlossen = so4;
            // Field writes raise no PropertyChanged. A single save persists the whole import.
            _sperre = time;


            //speichert die Einstellungen
            _projectManager.saveObjectinXML(this);
                
        }

        #endregion

    }

    /// <summary>
    /// Stellt ein Öffnertaster-Schaltkontakt dar
    /// </summary>
    public class ÖffnertasteSchaltkontaktModel
    {
        /// <summary>
        /// This is a plain data holder with no change notification. Edits made through it directly
        /// are neither announced nor saved, and only the owning ÖffnertasteModel saves them.
        /// </summary>
        private bool _angeschlossen;

        /// <summary>
        /// This must equal a door's Number for the door name lookup to find it.
        /// </summary>
        private string _türeId;

        /// <summary>
        /// This is compared with the ID of an entry in the global contact list to resolve its name.
        /// </summary>
        private string _schaltkontaktId;

        /// <summary>
        /// liefert bzw. setzt ob ein Schaltkontakt angeschlossen ist
        /// </summary>
        public bool Angeschlossen
        {
            get
            { return _angeschlossen; }
            set
            { _angeschlossen = value; }
        }

        /// <summary>
        /// liefert bzw. setzt die Türe
        /// </summary>
        public string TüreId
        {
            get
            { return _türeId; }
            set
            { _türeId = value; }
        }

        /// <summary>
        /// liefert bzw. setzt den Schaltkontakt
        /// </summary>
        public string SchaltkontaktId
        {
            get
            {
                return _schaltkontaktId;
            }
            set
            {
                _schaltkontaktId = value;
            }
        }
    }

    /// <summary>
    /// This is a plain data holder for one airlock slot. It does not notify or save changes by
    /// itself.
    /// </summary>
    public class ÖffnertasteSchleuseModel
    {
        private bool _angeschlossen;

        /// <summary>
        /// This is matched with == against the airlock IDs in the global list.
        /// </summary>
        private string _schleuseId;

        /// <summary>
        /// liefert bzw. setzt ob eine Schleuse angeschlossen ist
        /// </summary>
        public bool Angeschlossen
        {
            get { return _angeschlossen; }
            set { _angeschlossen = value; }
        }

        /// <summary>
        /// Liefert bzw. setzt die zugewiesene Schleuse
        /// </summary>
        public string SchleuseId
        {
            get
            { return _schleuseId; }
            set
            { _schleuseId = value; }
        }
    }
    
}
