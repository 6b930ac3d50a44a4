/*
 * Gives the rest of the program one shared set of four XML configuration documents and reads or
 * writes single settings in them by XPath. The first access to Instance builds the object. Its
 * constructor loads three documents from embedded resources (project defaults, menu configuration,
 * init configuration) and one custom configuration from a file on disk; later accesses return that
 * same object. Lookup methods build an XPath from a user mode, device or language and usually take
 * the first match. The two writing methods change the custom document in memory and then save all
 * of it back to the file it was read from.
 */
using ZalnoZo.Controller;
using ZalnoZo.Data;
using ZalnoZo.Helpers;
using ZalnoZo.Helpers.Datatypes;
using ZalnoZo.Resources;
using System;
using System.Xml;

namespace ZalnoZo.DataAccess
{
    public sealed class ConfigProvider
    {
        #region Initialisierung
        /// <summary>
        /// Created lazily by Instance and then kept for the life of the process; every read and
        /// write of it happens under padlock.
        /// </summary>
        private static ConfigProvider instance = null;
        private static readonly object padlock = new object();
        private XMLAccessor _projektaccessor;
        private XMLAccessor _menueaccessor;
        private XMLAccessor _initConf;
        private XMLAccessor _CustomConf;

        /// <summary>
        /// Private, so only Instance can create it. Each accessor loads its document here, so a
        /// load problem first shows up on the first Instance access. An XMLAccessor reports an
        /// IOException with an error box, while other exceptions pass up to whoever read Instance.
        /// </summary>
        private ConfigProvider()
        {
            _projektaccessor = new XMLAccessor("DefaultProjekt", true);
            _menueaccessor = new XMLAccessor("DefaultKonfig", true);
            _initConf = new XMLAccessor("InitConf", true);
            _CustomConf = new XMLAccessor("CustomConf", true);
        }
        #endregion
        public static ConfigProvider Instance
        {
            get
            {
                // The lock is taken on every read, not only the first, so two threads can never
                // both see null and build two instances.
                lock (padlock)
                {
                    if (instance == null)
                    {
                        // erzeuge einmalig Konfig Dokument
                        instance = new ConfigProvider();
                    }
                    return instance;
                }
            }
        }
        /// <summary>
        /// These getters return the live documents held by the accessors, so a change made through
        /// one is seen by every other caller of Instance.
        /// </summary>
        public XmlDocument defaultProjektData
        {
            get { return this._projektaccessor.MyXMLDocument; }
        }
        public XmlDocument defaultMenuekonfig
        {
            get { return this._menueaccessor.MyXMLDocument; }
        }

        public XmlDocument initConf
        {
            get { return this._initConf.MyXMLDocument; }
        }

        /// <summary>
        /// Erzeugt aus XML-Config ein Baumelement für das WPF-Menue
        /// </summary>
        /// <param name="modus"></param>
        /// <returns></returns>
        public XmlNode getMenueConfigRoot(Globals.UserMode modus)
        {

            // The mode's enum name becomes the attribute value: a mode whose ToString is X selects
            // Menue[@modus='X']. The path is absolute and starts at the menu document's root.
            string xpath = "/Menueeinstellungen/Menuebaueme/Menue[@modus='" + modus.ToString() + "']";
            XmlNodeList nodelist = this._menueaccessor.MyXMLDocument.SelectNodes(xpath);
            // When nothing matches, the node list indexer returns null rather than throwing, so a
            // mode without a menu entry gives the caller null.
            return nodelist[0];
        }

        /// <summary>
        /// Gibt Controlberechtigungskonfigurationsknoten zurück
        /// </summary>
        /// <param name="modus"></param>
        /// <returns></returns>
        public XmlNode getControlberechigungen(Globals.UserMode modus)
        {
            // The path has no leading slash, but since it is evaluated from the document node it
            // still starts at the AustauschKonfig root element of the custom configuration.
            string xpath = "AustauschKonfig/EinzelControlberechtigungen/Controlberechtigung[@modus='" + modus.ToString() + "']";
            XmlNodeList nodelist = this._CustomConf.MyXMLDocument.SelectNodes(xpath);
            return nodelist[0];
        }


        /// <summary>
        /// Erzeugt aus XML-Config ein Knoten zur Konfiguration der CommandBar
        /// </summary>
        /// <param name="modus"></param>
        /// <returns></returns>
        public XmlNode getCommandBarConfig(Globals.UserMode modus)
        {
            // Picks the SiteCommands child of the mode's MenüFunktionen entry;
            // getCommandBarConfigGlobal uses the same entry but its GlobalCommands child.
            string xpath = "/Menueeinstellungen/Commanddaten/MenüFunktionen[@modus='" + modus.ToString() + "']/SiteCommands";
            XmlNodeList nodelist = this._menueaccessor.MyXMLDocument.SelectNodes(xpath);
            return nodelist[0];
        }
        /// <summary>
        /// Erzeugt aus XML-Config ein Knoten zur Konfiguration der globalen Commands
        /// </summary>
        /// <param name="modus"></param>
        /// <returns></returns>
        public XmlNode getCommandBarConfigGlobal(Globals.UserMode modus)
        {
            string xpath = "/Menueeinstellungen/Commanddaten/MenüFunktionen[@modus='" + modus.ToString() + "']/GlobalCommands";
            XmlNodeList nodelist = this._menueaccessor.MyXMLDocument.SelectNodes(xpath);
            return nodelist[0];
        }
        public string getUserPasswort(Globals.UserMode modus)
        {
            // Returns the text as stored in the file, which is the form setUserPasswort writes. If
            // the mode has no entry, nodelist[0] is null and reading InnerText throws a
            // NullReferenceException.
            string xpath = "AustauschKonfig/Benutzerpasswörter/Passwort[@modus='" + modus.ToString() + "']";
            XmlNodeList nodelist = this._CustomConf.MyXMLDocument.SelectNodes(xpath);
            return nodelist[0].InnerText;

        }
        public bool setUserPasswort(Globals.UserMode modus, string encryptedPassword)
        {
            // The log entry is written before the lookup and save, so it appears even when the
            // save then fails.
            LoggingHandler.Instance.WriteToLog(new Log("Benutzerpasswort geändert für: " + modus.ToString(), Globals.TypeMessageBox.Info), Globals.LogLevel.Info);
            string xpath = "AustauschKonfig/Benutzerpasswörter/Passwort[@modus='" + modus.ToString() + "']";
            XmlNodeList nodelist = this._CustomConf.MyXMLDocument.SelectNodes(xpath);
            // This only changes the in-memory document; the save on the next line makes it
            // lasting.
            nodelist[0].InnerText = encryptedPassword;
            // Writes the whole custom document back to the folder and name recorded when it was
            // loaded, and returns false when that save hits an IOException.
            return this._CustomConf.SaveXMLfile();
        }

        /// <summary>
        /// Liest DIM Boot-Text-Wartezeiteinstellung aus
        /// </summary>
        /// <returns></returns>
        public int getDIMRuheTextTimeOut()
        {
            string xpath = "AustauschKonfig/GeräteSetup/DIM";
            XmlNodeList nodelist = this._CustomConf.MyXMLDocument.SelectNodes(xpath);
            // Reads the timeout attribute of the DIM element as an integer. A missing element or
            // attribute, or text that is not a number, throws to the caller.
            return Convert.ToInt32(nodelist[0].Attributes["timeout"].Value);
        }

        /// <summary>
        /// Gibt ELM-Maximum-Karten-Wert aus
        /// </summary>
        /// <returns></returns>
        public int GetMaxELMCards()
        {
            string xpath = "AustauschKonfig/GeräteSetup/ELM";
            // 899 is the fallback in three places: before the read, when the read throws, and when
            // the value read is out of range.
            int maxELMCards = 899;

            try
            {
                XmlNodeList nodelist = this._CustomConf.MyXMLDocument.SelectNodes(xpath);
                // Any failure here lands in the catch below: no ELM element, no maxfingers
                // attribute, or non-numeric text.
                maxELMCards = Convert.ToInt32(nodelist[0].Attributes["maxfingers"].Value);
            }
            catch (Exception)
            {
                maxELMCards = 899;
            }

            // If value smaller than zero or greater than 999 set as default = 899
            if (maxELMCards > 999 || maxELMCards < 0) { return 899; }
            // Examples: "500" returns 500, while "1200" and "-5" return 899, and an absent
            // attribute also returns 899 through the catch.
            return maxELMCards;
        }

        /// <summary>
        /// Gibt Startup-Informationen zurück
        /// </summary>
        /// <returns></returns>
        public XmlNode getStartupInfo()
        {
            // Returns the InitStartup node itself, so saveStartupInfo can write into it directly.
            string xpath = "AustauschKonfig/InitStartup";
            XmlNodeList nodelist = this._CustomConf.MyXMLDocument.SelectNodes(xpath);
            return nodelist[0];
        }
        /// <summary>
        /// Gibt Firmware-Tabelle her
        /// </summary>
        /// <param name="gerät"></param>
        /// <returns></returns>
        public XmlNodeList getFirmwareTabelle(Globals.Geräteanschlüsse gerät)
        {
            try
            {

                // Each device maps to its own element under Firmwarestrings. The whole match list
                // is returned, and it is empty rather than null when the file lacks that element.
                switch (gerät)
                {
                    case Globals.Geräteanschlüsse.COM:
                        string xpathCom = "AustauschKonfig/Firmwarestrings/COMFirmware";
                        XmlNodeList nodelistCOM = this._CustomConf.MyXMLDocument.SelectNodes(xpathCom);
                        return nodelistCOM;
                    case Globals.Geräteanschlüsse.DRM:
                        string xpathDRM = "AustauschKonfig/Firmwarestrings/DRMFirmware";
                        XmlNodeList nodelistDRM = this._CustomConf.MyXMLDocument.SelectNodes(xpathDRM);
                        return nodelistDRM;
                    case Globals.Geräteanschlüsse.DIM:
                        string xpathDIM = "AustauschKonfig/Firmwarestrings/DIMFirmware";
                        XmlNodeList nodelistDIM = this._CustomConf.MyXMLDocument.SelectNodes(xpathDIM);
                        return nodelistDIM;
                    case Globals.Geräteanschlüsse.FPM:
                        string xpathFPM = "AustauschKonfig/Firmwarestrings/FPMFirmware";
                        XmlNodeList nodelistFPM = this._CustomConf.MyXMLDocument.SelectNodes(xpathFPM);
                        return nodelistFPM;
                    case Globals.Geräteanschlüsse.ELM:
                        string xpathELM = "AustauschKonfig/Firmwarestrings/ELMFirmware";
                        XmlNodeList nodelistELM = this._CustomConf.MyXMLDocument.SelectNodes(xpathELM);
                        return nodelistELM;
                    case Globals.Geräteanschlüsse.BIM:
                        string xpathBIM = "AustauschKonfig/Firmwarestrings/BIMFirmware";
                        XmlNodeList nodelistBIM = this._CustomConf.MyXMLDocument.SelectNodes(xpathBIM);
                        return nodelistBIM;
                    case Globals.Geräteanschlüsse.RC:
                        string xpathRC = "AustauschKonfig/Firmwarestrings/RCFirmware";
                        XmlNodeList nodelistRC = this._CustomConf.MyXMLDocument.SelectNodes(xpathRC);
                        return nodelistRC;
                    case Globals.Geräteanschlüsse.EC:
                        string xpathEC = "AustauschKonfig/Firmwarestrings/ECFirmware";
                        XmlNodeList nodelistEC = this._CustomConf.MyXMLDocument.SelectNodes(xpathEC);
                        return nodelistEC;
                    // A device with no case here shows the XA3 message and returns null.
                    default:
                        MessageController.ErrorBox(Informessages.XA3);
                        return null;
                }
            }
            catch (Exception e)
            {
                // Any exception during the lookup is shown twice, first with its own message and
                // then as XA4 with the device name; the caller gets null.
                MessageController.ErrorBox(new CumstomEmptyException(e.Message), "", false);
                MessageController.ErrorBox(Informessages.XA4 + " " + gerät.ToString());
                return null;
            }
        }


        /// <summary>
        /// Laden der Sprachendaten vom ini-config gemäß eingestellter Systemsprache
        /// </summary>
        /// <param name="eingestellteSprache"></param>
        /// <returns></returns>
        public XmlNode getSprachenVoreinstellung(Globals.SystemSprache eingestellteSprache)
        {
            try
            {
                // Each language has its own element under SprachenVoreinstellungen in the init
                // configuration. The first match is returned, or null when that element is
                // missing.
                switch (eingestellteSprache)
                {
                    case Globals.SystemSprache.Deutschland:
                        string xpathDe = "mainconf/SprachenVoreinstellungen/Deutschland";
                        XmlNodeList nodelistDe = this._initConf.MyXMLDocument.SelectNodes(xpathDe);
                        return nodelistDe[0];
                    case Globals.SystemSprache.Frankreich:
                        string xpathFr = "mainconf/SprachenVoreinstellungen/Frankreich";
                        XmlNodeList nodelistFr = this._initConf.MyXMLDocument.SelectNodes(xpathFr);
                        return nodelistFr[0];
                    case Globals.SystemSprache.Italien:
                        string xpathIt = "mainconf/SprachenVoreinstellungen/Italien";
                        XmlNodeList nodelistIt = this._initConf.MyXMLDocument.SelectNodes(xpathIt);
                        return nodelistIt[0];
                    case Globals.SystemSprache.Spanien:
                        string xpathSpain = "mainconf/SprachenVoreinstellungen/Spanien";
                        XmlNodeList nodelistSpain = this._initConf.MyXMLDocument.SelectNodes(xpathSpain);
                        return nodelistSpain[0];
                    case Globals.SystemSprache.Dänemark:
                        string xpathDänemark = "mainconf/SprachenVoreinstellungen/Dänemark";
                        XmlNodeList nodelistDenmark = this._initConf.MyXMLDocument.SelectNodes(xpathDänemark);
                        return nodelistDenmark[0];
                    case Globals.SystemSprache.Finnland:
                        string xpathFinnland = "mainconf/SprachenVoreinstellungen/Finnland";
                        XmlNodeList nodelistFinland = this._initConf.MyXMLDocument.SelectNodes(xpathFinnland);
                        return nodelistFinland[0];
                    case Globals.SystemSprache.England:
                        string xpathEngland = "mainconf/SprachenVoreinstellungen/England";
                        XmlNodeList nodelistEngland = this._initConf.MyXMLDocument.SelectNodes(xpathEngland);
                        return nodelistEngland[0];
                    case Globals.SystemSprache.Niederlande:
                        string xpathNederland = "mainconf/SprachenVoreinstellungen/Niederlande";
                        XmlNodeList nodelistNederland = this._initConf.MyXMLDocument.SelectNodes(xpathNederland);
                        return nodelistNederland[0];
                    case Globals.SystemSprache.Polen:
                        string xpathPoland = "mainconf/SprachenVoreinstellungen/Polen";
                        XmlNodeList nodelistPoland = this._initConf.MyXMLDocument.SelectNodes(xpathPoland);
                        return nodelistPoland[0];
                    case Globals.SystemSprache.Tschechoslowakei:
                        string xpathTschechei = "mainconf/SprachenVoreinstellungen/Tschechoslowakei";
                        XmlNodeList nodelistTschechei = this._initConf.MyXMLDocument.SelectNodes(xpathTschechei);
                        return nodelistTschechei[0];
                    case Globals.SystemSprache.Schweden:
                        string xpathSweden = "mainconf/SprachenVoreinstellungen/Schweden";
                        XmlNodeList nodelistSweden = this._initConf.MyXMLDocument.SelectNodes(xpathSweden);
                        return nodelistSweden[0];
                    case Globals.SystemSprache.Ungarn:
                        string xpathHungary = "mainconf/SprachenVoreinstellungen/Ungarn";
                        XmlNodeList nodelistHungary = this._initConf.MyXMLDocument.SelectNodes(xpathHungary);
                        return nodelistHungary[0];
                    // A language with no case here shows XA4 and returns null.
                    default:
                        MessageController.ErrorBox(Informessages.XA4);
                        return null;
                }
            }
            catch (Exception e)
            {
                // Reported the same way as in getFirmwareTabelle, with the language name appended.
                MessageController.ErrorBox(new CumstomEmptyException(e.Message), "", false);
                MessageController.ErrorBox(Informessages.XA4 + " " + eingestellteSprache.ToString());
                return null;
            }

        }
        /// <summary>
        /// Speichern der Managementkonsolen-Startparameter
        /// </summary>
        /// <param name="wert"></param>
        public void saveStartupInfo(string wert)
        {
            // Writes through the node that getStartupInfo returns, so the text lands in the custom
            // document that the next line saves. This method returns nothing, so a failed save is
            // reported only by SaveXMLfile's error box.
            XmlNode node = this.getStartupInfo();
            node.InnerText = wert;
            this._CustomConf.SaveXMLfile();
        }
    }
}
