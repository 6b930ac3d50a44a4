/*
 * Project contact person that persists itself: each property setter stores the value, raises a
 * change notification, and calls SaveObject, which writes the whole object through
 * XMLProjectdataManager unless saving is suppressed. Instances start empty, come from an XML node
 * or explicit values, or are filled by Import from an imported SpecialistModel. Import suppresses
 * the per-setter saves and writes once at the end.
 */
using System.Xml;
using static ZalnoZo.Data.Globals;
using ZalnoZo.Controller;
using ZalnoZo.ViewModel.Zutrittskontrolle;
using ZalnoZo.DataAccess;
using ZalnoZo.Model.Import;

namespace ZalnoZo.Model.Projektdaten
{
    public class AnsprechpartnerModel : MainModelNotificationClass
    {
        /// <summary>
        /// Set to true only within Import, so that the eight setters there do not each write to
        /// XML.
        /// </summary>
        private bool doNotSave = false;
        private XMLProjectdataManager _projectmanager = XMLProjectdataManager.Instance;
        private string _anrede = "";
        private string _Vorname = "";
        private string _Nachname = "";
        private string _titel = "";
        private string _funktion = "";
        private string _abteilung = "";
        private string _telefon = "";
        private string _telefax = "";

        public AnsprechpartnerModel()
        { 
        }

        /// <summary>
        /// The salutation comes from the anrede attribute and the other fields from child elements
        /// of the same names; a missing one throws NullReferenceException. Fields are set directly,
        /// so loading neither notifies nor saves.
        /// </summary>
        public AnsprechpartnerModel(XmlNode Ansprechpartner)
        {
            _anrede = Ansprechpartner.Attributes["anrede"].Value;
            _titel = Ansprechpartner["Titel"].InnerText;
            _abteilung = Ansprechpartner["Abteilung"].InnerText;
            _Vorname = Ansprechpartner["Vorname"].InnerText;
            _Nachname = Ansprechpartner["Nachname"].InnerText;
            _funktion = Ansprechpartner["Funktion"].InnerText;
            _telefon = Ansprechpartner["Telefon"].InnerText;
            _telefax = Ansprechpartner["Telefax"].InnerText;
        }

        public AnsprechpartnerModel(string Anrede, string Vorname, string Nachname, string Titel, string Funktion, string Abteilung, string Telefon, string Telefax)
        {
            // Fields are assigned directly, so this constructor neither notifies nor saves.
            _anrede = Anrede;
            _abteilung = Abteilung;
            _Vorname = Vorname;
            _Nachname = Nachname;
            _titel = Titel;
            _funktion = Funktion;
            _telefon = Telefon;
            _telefax = Telefax;
        }

        public string Anrede
        {
            get { return _anrede; }
            // Notification comes before the save, so bound views update even while saving is
            // suppressed; every setter below follows the same order.
            set
            {
                _anrede = value;
                OnPropertyChanged("Anrede");
                SaveObject();
            }
        }

        public string Vorname
        {
            get { return _Vorname; }
            set
            {
                _Vorname = value;
                OnPropertyChanged("Vorname");
                SaveObject();
            }
        }

        public string Nachname
        {
            get { return _Nachname; }
            set
            {
                _Nachname = value;
                OnPropertyChanged("Nachname");
                SaveObject();
            }
        }

        public string Titel
        {
            get { return _titel; }
            set
            {
                _titel = value;
                OnPropertyChanged("Titel");
                SaveObject();
            }
        }

        public string Funktion
        {
            get { return _funktion; }
            set
            {
                _funktion = value;
                OnPropertyChanged("Funktion");
                SaveObject();
            }
        }

        public string Abteilung
        {
            get { return _abteilung; }
            set
            {
                _abteilung = value;
                OnPropertyChanged("Abteilung");
                SaveObject();
            }
        }

        public string Telefon
        {
            get { return _telefon; }
            set
            {
                _telefon = value;
                OnPropertyChanged("Telefon");
                SaveObject();
            }
        }

        public string Telefax
        {
            get { return _telefax; }
            set
            {
                _telefax = value;
                OnPropertyChanged("Telefax");
                SaveObject();
            }
        }

        /// <summary>
        /// Writes the whole object rather than the single changed field, and is skipped while
        /// doNotSave is true.
        /// </summary>
        public void SaveObject()
        {
            if (!doNotSave)
            {
                _projectmanager.saveObjectinXML(this);
            }
        }

        /// <summary>
        /// A null specialist is ignored. Salutation maps to Anrede, GivenName to Vorname,
        /// FamilyName to Nachname, Degree to Titel, Job to Funktion, Devision to Abteilung,
        /// Telephone to Telefon and Telefax to Telefax.
        /// </summary>
        internal void Import(SpecialistModel specialist)
        {
            if (specialist != null)
            {
                // While this flag is set, each setter only notifies; without it, the object would
                // be written to XML eight times.
                doNotSave = true;
                Anrede = specialist.Salutation;
                Vorname = specialist.GivenName;
                Nachname = specialist.FamilyName;
                Titel = specialist.Degree;
                Funktion = specialist.Job;
                Abteilung = specialist.Devision;
                Telefon = specialist.Telephone;
                Telefax = specialist.Telefax;
                doNotSave = false;
                // One save, after the flag is cleared, persists all imported values together.
                SaveObject();
            }
        }
    }
}
