using ZalnoZo.Data;
using ZalnoZo.DataAccess;
using ZalnoZo.Model.Allgemein;
using System.Windows;
using System.Xml;
using ZalnoZo.Resources;
using ZalnoZo.Helpers;
using ZalnoZo.ViewModel.Zutrittskontrolle;
using System;
using ZalnoZo.ViewModel.Allgemein;

namespace ZalnoZo.Model.Rufkontrolle.RCDIM
{
    /// <summary>
    /// Model for the six-line idle text of a door display module; every public setter and
    /// ImportData write the whole object back to the project file.
    /// </summary>
    public class DIMRuheTextModel : MainModelNotificationClass
    {
        //Alle Attribute des RC-DIM Ruhetext
        private XMLProjectdataManager   _projectmanager         = XMLProjectdataManager.Instance;

        // RC-DIM Ruhetext
        private string  _zeile1                                 = "";
        private string  _zeile2                                 = "";
        private string  _zeile3                                 = "";
        private string  _zeile4                                 = "";
        private string  _zeile5                                 = "";
        private string  _zeile6                                 = "";

        //Konstruktoren            
        public DIMRuheTextModel()
        {
        }

        //Konstruktor wird für das laden der Daten benutzt, wird benutzt, wenn Projektdaten aus dem File geöffnet werden
        public DIMRuheTextModel(XmlNode RuheTextEintrag)
        {
            //Zeile 1
            _zeile1                       = GlobalHelpers.convertValidSafeStringBackToInvalidChar(RuheTextEintrag["Zeile1"].InnerText);                                        
            //Zeile 2                    
            _zeile2                          = GlobalHelpers.convertValidSafeStringBackToInvalidChar(RuheTextEintrag["Zeile2"].InnerText);                                       
            //Zeile 3                    
            _zeile3                          = GlobalHelpers.convertValidSafeStringBackToInvalidChar(RuheTextEintrag["Zeile3"].InnerText);                                       
            //Zeile 4
            _zeile4                         = GlobalHelpers.convertValidSafeStringBackToInvalidChar( RuheTextEintrag["Zeile4"].InnerText);
            //Zeile 5
            _zeile5                          = GlobalHelpers.convertValidSafeStringBackToInvalidChar(RuheTextEintrag["Zeile5"].InnerText);
            //Zeile 6
            _zeile6                          = GlobalHelpers.convertValidSafeStringBackToInvalidChar(RuheTextEintrag["Zeile6"].InnerText);
        }

        //Übergabe für den Service-Name - DIM-Textversand Befehl, muss 16 Zeichen lang sein
        public string Zeile1Vor_asBusASCII_RC
        {
            // The property name says "Vor" but it reads _zeile1, the first idle-text line; each
            // line is passed to the bus conversion with a fixed length of 16.
            get { return GlobalHelpers.convertASCIIfromPCtoBUS(_zeile1, 16); }
        }
        //Übergabe für den Service-Name - DIM-Textversand Befehl, muss 16 Zeichen lang sein
        public string Zeile2_asBusASCII_RC
        {
            get { return GlobalHelpers.convertASCIIfromPCtoBUS(_zeile2, 16); }
        }
        //Übergabe für den Service-Name - DIM-Textversand Befehl, muss 16 Zeichen lang sein
        public string Zeile3_asBusASCII_RC
        {
            get { return GlobalHelpers.convertASCIIfromPCtoBUS(_zeile3, 16); }
        }
        //Übergabe für den Service-Name - DIM-Textversand Befehl, muss 16 Zeichen lang sein
        public string Zeile4_asBusASCII_RC
        {
            get { return GlobalHelpers.convertASCIIfromPCtoBUS(_zeile4, 16); }
        }
        //Übergabe für den Service-Name - DIM-Textversand Befehl, muss 16 Zeichen lang sein
        public string Zeile5_asBusASCII_RC
        {
            get { return GlobalHelpers.convertASCIIfromPCtoBUS(_zeile5, 16); }
        }
        //Übergabe für den Service-Name - DIM-Textversand Befehl, muss 16 Zeichen lang sein
        public string Zeile6_asBusASCII_RC
        {
            get { return GlobalHelpers.convertASCIIfromPCtoBUS(_zeile6, 16); }
        }

        //Getter und Setter für die RC-DIM Zeilen
        public string Zeile1
        {
            get { return _zeile1; }
            // Each assignment saves the whole object, so setting all six lines one after another
            // writes the project file six times.
            set { _zeile1 = value; OnPropertyChanged("Zeile1"); this._projectmanager.saveObjectinXML(this); }
        }

        public string Zeile2
        {
            get { return _zeile2; }
            set { _zeile2 = value; OnPropertyChanged("Zeile2"); this._projectmanager.saveObjectinXML(this); }
        }
        public string Zeile3
        {
            get { return _zeile3; }
            set { _zeile3 = value; OnPropertyChanged("Zeile3"); this._projectmanager.saveObjectinXML(this); }
        }

        public string Zeile4
        {
            get { return _zeile4; }
            set { _zeile4 = value; OnPropertyChanged("Zeile4"); this._projectmanager.saveObjectinXML(this); }
        }

        public string Zeile5
        {
            get { return _zeile5; }
            set { _zeile5 = value; OnPropertyChanged("Zeile5"); this._projectmanager.saveObjectinXML(this); }
        }

        public string Zeile6
        {
            get { return _zeile6; }
            set { _zeile6 = value; OnPropertyChanged("Zeile6"); this._projectmanager.saveObjectinXML(this); }
        }

        //Im Zeichensatz des IPS vorhandene Zeichen werden beibehalten Umlaute bleiben im Text erhalten ."#$%&'()+,-./<=>:;_^°123456789AaBbCcDdEeFfGgHhIiJjKkLlMmNnOoPpQqRrSsTtUuVvWwXxYyZz \\[]
        //Ersetzte alle Sonderzeichen, welches nicht im Zeichensatz des IPS hinterlegt sind, durch Fragezeichen, da diese als Space erkannt werden
        public void ersetztenAllerSonderzeichendurchFragezeichen()
        {
            // Assigning through the public setters rather than the fields means each of the six
            // replacements raises its change event and saves once.
            Zeile1 = GlobalHelpers.setQuestionSignForEspecialCharsInString(this.Zeile1);
            Zeile2 = GlobalHelpers.setQuestionSignForEspecialCharsInString(this.Zeile2);
            Zeile3 = GlobalHelpers.setQuestionSignForEspecialCharsInString(this.Zeile3);
            Zeile4 = GlobalHelpers.setQuestionSignForEspecialCharsInString(this.Zeile4);
            Zeile5 = GlobalHelpers.setQuestionSignForEspecialCharsInString(this.Zeile5);
            Zeile6 = GlobalHelpers.setQuestionSignForEspecialCharsInString(this.Zeile6);
        }

        /// <summary>
        /// Writes the fields directly, so no change events are raised; bound views keep showing the
        /// old text until they re-read. The file is saved once at the end.
        /// </summary>
        public void ImportData(string lineOne, string lineTwo, string lineThree, string lineFour, string lineFive, string lineSix)
        {
            _zeile1 = lineOne;
            _zeile2 = lineTwo;
            _zeile3 = lineThree;
            _zeile4 = lineFour;
            _zeile5 = lineFive;
            _zeile6 = lineSix;

            this._projectmanager.saveObjectinXML(this);
        }
    }
}
