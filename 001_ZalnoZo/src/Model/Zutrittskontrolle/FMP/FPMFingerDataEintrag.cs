using System;
using ZalnoZo.DataAccess;
using ZalnoZo.Data;
using System.Xml;
using ZalnoZo.Helpers;
using ZalnoZo.Controller;

namespace ZalnoZo.Model.Zutrittskontrolle.FMP
{
    /// <summary>
    /// Fingerprint-module data for one door; most setters save the whole entry to the project XML
    /// at once.
    /// </summary>
    public class FPMFingerDataEintrag
    {
        #region Felder
        private XMLProjectdataManager _projectManager = XMLProjectdataManager.Instance;
        int _FPMKennZiffer;
        /// <summary>
        /// Door number defaults to 1 when the parameterless constructor is used.
        /// </summary>
        int _FPMTürNr = 1;
        string templateData = "";
        int dataCRC32;
        int minBQEnroll;
        int minMinEnroll;
        int minBQIdent;
        int minMinIdent;
        /// <summary>
        /// Stored as double, though the XML value is parsed as an integer.
        /// </summary>
        double secLvl = 1;
        int anzahlUser;
        bool masterDB;
        int[] templateIDs = new int[] { };

        #endregion

        #region Construktoren
        public FPMFingerDataEintrag()
        {
                // es gibt keinen leeren Füllkonstrktoren
                // dieser Konstruktor wird im moment dazu benutzt, die 
                // anlernfunktion zu überschreiben
                FPMSetupModel setup = XMLProjectdataManager.Instance.ladeECFPMSetup(Globals.XMLTypes.tempXML);
                this._FPMKennZiffer = Convert.ToInt32(setup.FPMKennziffer);
        }

        public FPMFingerDataEintrag(XmlNode FPMDataEintrag)
        {
            _FPMTürNr = Convert.ToInt32(FPMDataEintrag.Attributes["FPMNr"].Value);
            // Goes through the property setter so the separator-joined text is turned into the
            // internal string form.
            TemplateData_ForSave = FPMDataEintrag.Attributes["templateData"].Value;
            dataCRC32 = Convert.ToInt32(FPMDataEintrag.Attributes["dataCRC32"].Value);
            minBQEnroll = Convert.ToInt32(FPMDataEintrag.Attributes["minBQEnroll"].Value);
            minMinEnroll = Convert.ToInt32(FPMDataEintrag.Attributes["minMinEnroll"].Value);
            minBQIdent = Convert.ToInt32(FPMDataEintrag.Attributes["minBQIdent"].Value);
            minMinIdent = Convert.ToInt32(FPMDataEintrag.Attributes["minMinIdent"].Value);
            secLvl = Convert.ToInt32(FPMDataEintrag.Attributes["secLvl"].Value);
            masterDB = Boolean.Parse(FPMDataEintrag.Attributes["masterDB"].Value);
            anzahlUser = Convert.ToInt32(FPMDataEintrag.Attributes["anzahlUser"].Value);
            // Uses the property setter, which also saves the object while it is still being
            // loaded.
            TemplateIDs_AsString = FPMDataEintrag.Attributes["templateIDs"].Value;
        }


        #endregion

        #region Properties
        public int FPMTürNr
        {
            get
            {
                return _FPMTürNr;
            }
            set
            {
                _FPMTürNr = value;
                _projectManager.saveObjectinXML(this);
            }
        }

        public int FPMKennziffer
        {
            get
            {
                return _FPMKennZiffer;
            }
        }

        public String TemplateData
        {
            get
            {
                return this.templateData;
            }
            set
            {
                this.templateData = value;
                _projectManager.saveObjectinXML(this);
            }
        }

        public int[] TemplateDataAsIntArray
        {
            get
            {

                int[] converted = GlobalHelpers.StringToIntArray(templateData);
                return converted;
            }
            set
            {

                // set anlernfunktion entscheidet, wie die daten gespeichert wird
                // erzeuge dafür den XMl-String aus dem Ausgangsarray
                string converted = GlobalHelpers.convertIntArrayToCharArrayToFullString(value);
                // Does not save; callers decide when the data is written.
                this.templateData = converted;

            }
        }


        public int[] AddTemplateDataAsIntArrayToSource
        {
            set
            {
                // dies ist die zusätzliche anlernfunktion.. 

                // erzeuge dafür den XMl-String aus dem Ausgangsarray
                string converted = GlobalHelpers.convertIntArrayToCharArrayToFullString(value);
                // Appends to existing data rather than replacing it, so calling this twice stores
                // the template twice.
                this.templateData += converted;
                _projectManager.saveObjectinXML(this);

            }
        }

        /// <summary>
        /// gibt den String als Array von int zurück
        /// bzw. konvertiert. prüfung ob Länge 2 byte ist, war früher nötig, nun aber nicht mehr.. in der 
        /// Annahme, dass doppelt sichergestellt ist, weil in der Liste nur solche einträge abgelegt 
        /// werden, die diese Spezifikation bereits erfüllen.
        /// 
        /// aus dem gleichen grund wird auch die check für >255 nicht mehr gemacht...vierfach sichergestellt
        /// </summary>
        public string TemplateData_ForSave
        {
            get
            {
                // eigenes int array zeichenweise abfüllen mit komma dazwischen
                // string formatieren
                int[] intArray = GlobalHelpers.StringToIntArray(templateData);
                // The saved form is a separator-joined list of numbers, while templateData holds
                // the internal string form; getter and setter convert between them.
                string resultString = GlobalHelpers.convertIntArrayToString(intArray, Globals.XMLArrayStringSeparator);

                return resultString;

            }
            set
            {
                // Every part must be numeric for the conversion; an empty value splits into one
                // empty part.
                string[] stringArray = value.Split(Globals.XMLArrayStringSeparator);
                int[] converterdInts = GlobalHelpers.convertStringArrayToInt(stringArray, stringArray.Length);

                // erzeuge dafür den XMl-String aus dem Ausgangsarray
                string converted = GlobalHelpers.convertIntArrayToCharArrayToFullString(converterdInts);
                this.templateData = converted;
            }


        }

        public int DataCRC32
        {
            get
            {
                return dataCRC32;
            }
            set
            {
                dataCRC32 = value;
                _projectManager.saveObjectinXML(this);
            }
        }


        public String DataCRC32_ForCompare
        {
            get
            {
                // The checksum is formatted as eight hex digits for comparing with device values.
                return GlobalHelpers.CreateHexCompareString(GlobalHelpers.DecToHexFormat8(dataCRC32));
            }
        }


        public int MinBQEnroll
        {
            get
            {
                return minBQEnroll;
            }
            set
            {
                minBQEnroll = value;
                _projectManager.saveObjectinXML(this);
            }
        }

        public int MinMinEnroll
        {
            get
            {
                return minMinEnroll;
            }
            set
            {
                minMinEnroll = value;
                _projectManager.saveObjectinXML(this);
            }
        }


        public int MinBQIdent
        {
            get
            {
                return minBQIdent;
            }
            set
            {
                minBQIdent = value;
                _projectManager.saveObjectinXML(this);
            }
        }

        public int MinMinIdent
        {
            get
            {
                return minMinIdent;
            }
            set
            {
                minMinIdent = value;
                _projectManager.saveObjectinXML(this);
            }
        }

        public int AnzahlUser
        {
            get
            {
                return anzahlUser;
            }
            set
            {
                anzahlUser = value;
                _projectManager.saveObjectinXML(this);
            }
        }

        public int[] TemplateIDs
        {
            get
            {
                return templateIDs;
            }
            set
            {
                templateIDs = value;
                _projectManager.saveObjectinXML(this);
            }
        }

        public String TemplateIDs_AsString
        {
            get
            {
                return GlobalHelpers.convertIntArrayToString(templateIDs, Globals.XMLArrayStringSeparator);

            }
            set
            {
                string[] stringArray = value.Split(Globals.XMLArrayStringSeparator);
                // Same format as the template data: separator-joined integers.
                templateIDs = GlobalHelpers.convertStringArrayToInt(stringArray, stringArray.Length);
                _projectManager.saveObjectinXML(this);

            }
        }

        public double SecLvl
        {
            get { return secLvl; }
            set
            {
                secLvl = value;
                _projectManager.saveObjectinXML(this);
            }
        }

        public bool MasterDB
        {
            get
            {
                return masterDB;
            }
            set
            {
                masterDB = value;
                _projectManager.saveObjectinXML(this);
            }
        }

        #endregion

        #region Methoden
        /// <summary>
        /// Copies all fields except the door number and MasterDB from another entry; null input is
        /// ignored and nothing is logged or saved.
        /// </summary>
        public void overrideWithData(FPMFingerDataEintrag overrideData, bool ignoreSecLvl)
        {
            if (overrideData != null)
            {
                LoggingHandler.Instance.WriteToLog(
                 new Log(String.Format("Starte Override für FPMdaten von FPM" + this._FPMTürNr), Globals.TypeMessageBox.Info, false));

                // ignore secLvl nur bei globalem overwrite
                // secLvk bleibt sonst immer gleich, wird beim Finger lernen nicht überschrieben
                // da dieser dann für alle türen gilt
                this.dataCRC32 = overrideData.dataCRC32;
                this.anzahlUser = overrideData.anzahlUser;
                // secLvl is kept when ignoreSecLvl is true because it applies to all doors alike.
                if (!ignoreSecLvl)
                {
                    this.secLvl = overrideData.secLvl;
                }

                // bleibt gleich
                this.minBQEnroll = overrideData.MinBQEnroll;
                this.minBQIdent = overrideData.MinBQIdent;
                this._FPMKennZiffer = overrideData._FPMKennZiffer;
                // bleibt gleich
                this.minMinEnroll = overrideData.MinMinEnroll;
                this.minMinIdent = overrideData.MinMinIdent;
                // das bleibt auch gleich
                // aber ich schreib es trotzdem, um in fremden projektdateien keine doppelten dbIDs riskieren
                this.templateIDs = overrideData.TemplateIDs;

                // hier wird struktur der templateDaten & templateIDs grundlegend geändert. ist soweit auch ok
                // zumindest argumentiert.. die templatedaten waren doppelt vorhanden, das wurde absichtlich geändert
                this.templateData = overrideData.templateData;



                // die statische overridefuntion wird meistens bei der überschreibfunktion verwendet
                // das heißt, einmal für alle fingel drauf legen. hier muss dann am ende das speichern aufgerufen werden
                _projectManager.saveObjectinXML(this);


              


            }
        }
        /// <summary>
        /// überschreiben mit rohdaten
        /// </summary>
        /// <param name="projectId"></param>
        /// <param name="template"></param>
        /// <param name="crc"></param>
        /// <param name="bqEnroll"></param>
        /// <param name="minEnroll"></param>
        /// <param name="bqIdent"></param>
        /// <param name="minIdent"></param>
        /// <param name="secLevel"></param>
        /// <param name="masterFpm"></param>
        public void overrideWithData(int projectId, byte[] template, int crc, short bqEnroll, short minEnroll, short bqIdent, short minIdent, short secLevel, short masterFpm)
        {
            LoggingHandler.Instance.WriteToLog(
                new Log(String.Format("Starte Override für FPMdaten von FPM" + this._FPMTürNr), Globals.TypeMessageBox.Info, false));
            // immer gleich lassen..diese methode wird nur in der lern-funktion für eine FPM benutzt
            // sonst immer das anlernen für globale daten

            // ignore secLvl nur bei globalem overwrite
            // secLvk bleibt sonst immer gleich, wird beim Finger lernen nicht überschrieben
            // da dieser dann für alle türen gilt
            this.dataCRC32 = crc;
            // Stored one higher than the device value, e.g. device level 2 is kept as 3.
            this.secLvl = secLevel + 1;   // Set Actual + 1 because BRIVOTO602 difference between UI 

            // bleibt gleich
            this.minBQEnroll = bqEnroll;
            this.minBQIdent = bqIdent;
            this._FPMKennZiffer = projectId;
            // bleibt gleich
            this.minMinEnroll = minEnroll;
            this.minMinIdent = minIdent;

            // Only the value 1 means master; any other value is false. This setter already saves
            // once before the rest is filled in.
            this.MasterDB = (masterFpm == 1 ? true : false);


            // Einspeichern echte Datenstruktur direkt als Int-Array
            this.TemplateDataAsIntArray = this.GenerateTemplateArray(template);
            // Plus Anzahl Templates
            // Anzahl Templates kann einfach pro Template 640 Byte mit Gesamtdatenlänge / 640 ausgerechnet werden
            // TemplateIds (1:n)

            int anzahl = template.Length / 640;
            this.anzahlUser = anzahl;
            int[] TeIDs = new int[anzahl];
            for (int x = 0; x < anzahl; x++)
            {
                // Template ids are numbered from 1, e.g. 3 templates give ids 1, 2, 3.
                TeIDs[x] = x + 1;
            }
            this.templateIDs = TeIDs;

            // die statische overridefuntion wird meistens bei der überschreibfunktion verwendet
            // das heißt, einmal für alle fingel drauf legen. hier muss dann am ende das speichern aufgerufen werden
            _projectManager.saveObjectinXML(this);




        }

        public void SaveItem()
        {
            _projectManager.saveObjectinXML(this);
        }

        /// <summary>
        /// alle felder als string schreiben
        /// verhalten ist abhängig von loglevel
        /// </summary>
        /// <returns></returns>
        public override String ToString()
        {
            String returnString = "";
            // At DEBUG level and above the template data is left out; below that the full template
            // is included.
            if (Globals.APPLOGLEVEL >= Globals.LogLevel.Info)
            {
                returnString = this.GetType().Name + ": ";
                returnString += "{MasterDB: " + masterDB.ToString() + "}";
                returnString += "{CRC32: " + dataCRC32.ToString() + "}";
                returnString += "{Tür: " + FPMTürNr.ToString() + "}";
                returnString += "{minBQEnroll: " + minBQEnroll.ToString() + "}";
                returnString += "{minMinEnroll: " + minMinEnroll.ToString() + "}";
                returnString += "{minBQIdent: " + minBQIdent.ToString() + "}";
                returnString += "{secLvl: " + secLvl.ToString() + "}";
                returnString += "{anzahlUser: " + anzahlUser.ToString() + "}";
            }
            else
            {
                returnString = this.GetType().FullName + ": ";
                returnString += "{MasterDB: " + masterDB.ToString() + "}";
                returnString += "{CRC32: " + dataCRC32.ToString() + "}";
                returnString += "{Tür: " + FPMTürNr.ToString() + "}";
                returnString += "{minBQEnroll: " + minBQEnroll.ToString() + "}";
                returnString += "{minMinEnroll: " + minMinEnroll.ToString() + "}";
                returnString += "{minBQIdent: " + minBQIdent.ToString() + "}";
                returnString += "{secLvl: " + secLvl.ToString() + "}";
                returnString += "{anzahlUser: " + anzahlUser.ToString() + "}";
                returnString += "{TemplateDaten: " + TemplateData_ForSave + "}";
            }
            
            return returnString;

        }

        #endregion

public static int IntegerToByte(byte value) {
            return Convert.ToInt32(value);
        }
        private int[] GenerateTemplateArray(byte[] rawTemplate)
        {

            // Widens each byte to an int with no change in value, so each number is in 0 to 255.
            int[] intArray = Array.ConvertAll(rawTemplate, IntegerToByte);
            return intArray;

        }
    }
}
