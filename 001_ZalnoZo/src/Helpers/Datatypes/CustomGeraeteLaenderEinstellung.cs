/*
 * Maps a language setting between three forms: the SystemSprache enum value, a display text from
 * the ViewUIStrings resources, and the integer index a DRM or RC device stores. Reading goes
 * through the device constructor, which picks the DRM or RC decoder by device and then looks up
 * the display text; writing goes back out through getIndexfürDRM or getIndexfürRC. The
 * constructors and the SystemSprache setter keep language and text in step, while
 * ÜbersetztungsText can be overwritten on its own. An index that is not a defined enum value (for
 * DRM, one outside 0 to 11) makes the decoder throw.
 */
using System;
namespace ZalnoZo.Helpers.Datatypes
{
    public class CustomGeräteLänderEinstellung
    {
        /// <summary>
        /// Starts with the Deutschland text, so an instance from the parameterless constructor
        /// shows the text that matches the default language below.
        /// </summary>
        private string _übersetztungsText = ZalnoZo.Resources.ViewUIStrings.GLOBAL2;


        /// <summary>
        /// Default language; it also stays in place when the device constructor gets a device other
        /// than DRM or RC.
        /// </summary>
        private Data.Globals.SystemSprache systemSprache = Data.Globals.SystemSprache.Deutschland;

        public CustomGeräteLänderEinstellung()
        {

        }

        /// <summary>
        /// Erzeugt eine CustomGeräteLänderEinstellung mit gelesenem Index vom jeweiliger Gerät
        /// </summary>
        /// <param name="gelesenerIndex"></param>
        /// <param name="gerät"></param>
        public CustomGeräteLänderEinstellung(int gelesenerIndex, Data.Globals.Geräteanschlüsse gerät)
        {
            // Only DRM and RC have decoders; any other device value leaves the language at
            // Deutschland, and the text is still looked up below.
            switch (gerät)
            {
                case Data.Globals.Geräteanschlüsse.DRM:
                    systemSprache = holeRichtigeSystemSprachefürGerät_DRM_vonGelesenemIndex(gelesenerIndex);
                    break;
                case Data.Globals.Geräteanschlüsse.RC:
                    systemSprache = holeRichtigeSystemSprachefürGerät_RC_vonGelesenemIndex(gelesenerIndex);
                    break;

                default:
                    break;
            }

            // Runs after the switch so the text matches the decoded language; if a decoder throws,
            // the constructor throws too and no instance is made.
            _übersetztungsText = getforSprachen_Enum_Übersetzung(systemSprache);
        }

        /// <summary>
        /// Takes the text as given, without a resource lookup, so it can differ from the language's
        /// usual translation until SystemSprache is set again.
        /// </summary>
        public CustomGeräteLänderEinstellung(Data.Globals.SystemSprache enumm, string übersetztung)
        {
            systemSprache = enumm;
            _übersetztungsText = übersetztung;
        }

        public CustomGeräteLänderEinstellung(Data.Globals.SystemSprache enumm)
        {
            systemSprache = enumm;
            _übersetztungsText = getforSprachen_Enum_Übersetzung(systemSprache);

        }

        /// <summary>
        /// Überstzung für diese Instanz
        /// </summary>
        public string ÜbersetztungsText
        {
            get
            {
                return _übersetztungsText;
            }
            set
            {
                _übersetztungsText = value;
            }
        }

        /// <summary>
        /// Gibt die Systemesprache zurück, diese Instanz entspricht
        /// </summary>
        public Data.Globals.SystemSprache SystemSprache
        {
            get { return systemSprache; }
            // Setting the language also replaces the text with its resource translation,
            // discarding any text set earlier through ÜbersetztungsText or the two-argument
            // constructor.
            set {

                systemSprache = value;
                _übersetztungsText = getforSprachen_Enum_Übersetzung(systemSprache);
            }
        }

        /// <summary>
        /// "für Verwendung in ComboBoxesn"
        /// </summary>
        public CustomGeräteLänderEinstellung Self
        {
            get { return this; }
        }

        /// <summary>
        /// Gibt den ISO-Index zurück, den die Instanz entspricht für setzung im DRM
        /// </summary>
        public int getIndexfürDRM
        {
            get
            {
                // Example: Dänemark gives 3 here, and a DRM index of 3 read back through the
                // device constructor gives Dänemark again, provided 6 is a defined enum value.
                return holeRichtigeIntWerteDerCurrentSpracheFürDRM();
            }
        }

        /// <summary>
        /// Gibt den ISO-Index zurück, den die Instanz entspricht für setzung im RC
        /// </summary>
        public int getIndexfürRC
        {
            get
            {
                // The RC index is the enum's own integer value, the same value the RC decoder
                // casts back, so RC reads and writes use one numbering.
                return (int)SystemSprache;
            }
        }

        /// <summary>
        /// Gibt für jeden Sprachenenum Typ die Zugehörige Üersetzung zurück(Ist enummerierbar)
        /// </summary>
        /// <param name="sprache"></param>
        /// <returns></returns>
        public string getforSprachen_Enum_Übersetzung(Data.Globals.SystemSprache sprache)
        {
            // A language without its own case falls back to GLOBAL2, the same text as for
            // Deutschland.
            switch (sprache)
            {
                case Data.Globals.SystemSprache.Deutschland:
                    return ZalnoZo.Resources.ViewUIStrings.GLOBAL2;
                case Data.Globals.SystemSprache.England:
                    return ZalnoZo.Resources.ViewUIStrings.GLOBAL3;
                case Data.Globals.SystemSprache.Frankreich:
                    return ZalnoZo.Resources.ViewUIStrings.GLOBAL4;
                case Data.Globals.SystemSprache.Italien:
                    return ZalnoZo.Resources.ViewUIStrings.GLOBAL5;
                case Data.Globals.SystemSprache.Spanien:
                    return ZalnoZo.Resources.ViewUIStrings.GLOBAL6;
                case Data.Globals.SystemSprache.Dänemark:
                    return ZalnoZo.Resources.ViewUIStrings.GLOBAL7;
                case Data.Globals.SystemSprache.Niederlande:
                    return ZalnoZo.Resources.ViewUIStrings.GLOBAL8;
                case Data.Globals.SystemSprache.Schweden:
                    return ZalnoZo.Resources.ViewUIStrings.GLOBAL9;
                case Data.Globals.SystemSprache.Polen:
                    return ZalnoZo.Resources.ViewUIStrings.GLOBAL11;
                case Data.Globals.SystemSprache.Tschechoslowakei:
                    return ZalnoZo.Resources.ViewUIStrings.GLOBAL12;
                case Data.Globals.SystemSprache.Ungarn:
                    return ZalnoZo.Resources.ViewUIStrings.GLOBAL13;
                case Data.Globals.SystemSprache.Finnland:
                    return ZalnoZo.Resources.ViewUIStrings.GLOBAL14;
                default:
                    return ZalnoZo.Resources.ViewUIStrings.GLOBAL2;
            }
        }

        /// <summary>
        /// Holt die richtige Enm-Systemspache Aufgrund eines gelesenen Indizes vom DRM
        /// </summary>
        /// <param name="indexSpracheVonrDRMGelesen"></param>
        /// <returns></returns>
        private Data.Globals.SystemSprache holeRichtigeSystemSprachefürGerät_DRM_vonGelesenemIndex(int indexSpracheVonrDRMGelesen)
        {

            // The DRM index order differs from the enum order, so each case names its language
            // explicitly; retVal starts at Deutschland and keeps it whenever a case's IsDefined
            // check fails.
            Data.Globals.SystemSprache retVal = Data.Globals.SystemSprache.Deutschland;
            switch (indexSpracheVonrDRMGelesen)
            {
                case 0:
                    // Each case checks that one fixed integer is a defined SystemSprache value
                    // before assigning; the check uses that integer, not the read index, so index
                    // 0 tests 1, index 3 tests 6 and index 8 tests 10.
                    if (Enum.IsDefined(typeof(Data.Globals.SystemSprache), 1))
                    {
                        retVal = Data.Globals.SystemSprache.Deutschland;
                    }
                    break;
                case 1:
                    if (Enum.IsDefined(typeof(Data.Globals.SystemSprache), 2))
                    {
                        retVal = Data.Globals.SystemSprache.England;
                    }
                    break;
                case 2:
                    if (Enum.IsDefined(typeof(Data.Globals.SystemSprache), 3))
                    {
                        retVal = Data.Globals.SystemSprache.Frankreich;
                    }
                    break;
                case 3:
                    if (Enum.IsDefined(typeof(Data.Globals.SystemSprache), 6))
                    {
                        retVal = Data.Globals.SystemSprache.Dänemark;
                    }
                    break;
                case 4:
                    if (Enum.IsDefined(typeof(Data.Globals.SystemSprache), 7))
                    {
                        retVal = Data.Globals.SystemSprache.Niederlande;
                    }
                    break;
                case 5:
                    if (Enum.IsDefined(typeof(Data.Globals.SystemSprache), 4))
                    {
                        retVal = Data.Globals.SystemSprache.Italien;
                    }
                    break;
                case 6:
                    if (Enum.IsDefined(typeof(Data.Globals.SystemSprache), 5))
                    {
                        retVal = Data.Globals.SystemSprache.Spanien;
                    }
                    break;
                case 7:
                    if (Enum.IsDefined(typeof(Data.Globals.SystemSprache), 8))
                    {
                        retVal = Data.Globals.SystemSprache.Schweden;
                    }
                    break;
                case 8:
                    if (Enum.IsDefined(typeof(Data.Globals.SystemSprache), 10))
                    {
                        retVal = Data.Globals.SystemSprache.Tschechoslowakei;
                    }
                    break;
                case 9:
                    if (Enum.IsDefined(typeof(Data.Globals.SystemSprache), 9))
                    {
                        retVal = Data.Globals.SystemSprache.Polen;
                    }
                    break;
                case 10:
                    if (Enum.IsDefined(typeof(Data.Globals.SystemSprache), 12))
                    {
                        retVal = Data.Globals.SystemSprache.Finnland;
                    }
                    break;
                case 11:
                    if (Enum.IsDefined(typeof(Data.Globals.SystemSprache), 11))
                    {
                        retVal = Data.Globals.SystemSprache.Ungarn;
                    }
                    break;
                default:
                    //Für Sprachen wo Enum-Type noch nicht zugewiesen
                    if (Enum.IsDefined(typeof(Data.Globals.SystemSprache), indexSpracheVonrDRMGelesen))
                    {
                        retVal = Data.Globals.SystemSprache.Deutschland;
                    }
                    else
                    {
                        // A plain Exception carrying the VABUSDRMHeader6 resource text; the device
                        // constructor does not catch it, so it reaches that constructor's caller.
                        throw new Exception(Resources.Informessages.VABUSDRMHeader6);
                    }
                    break;
            }
            return retVal;
        }

        /// <summary>
        /// Holt den richtigen Int-Wert für Sprache(oder Sprachen) für das DRM
        /// </summary>
        /// <returns></returns>
        private int holeRichtigeIntWerteDerCurrentSpracheFürDRM()
        {
            // Inverse of the DRM decoder: each language gets the index that the decoder turns back
            // into it, for example Niederlande 4 and Ungarn 11.
            int retVal = 1;
            switch (SystemSprache)
            {
                case Data.Globals.SystemSprache.Deutschland:
                    retVal = 0;
                    break;
                case Data.Globals.SystemSprache.England:
                    // England yields 1 whether or not this check passes, since retVal already
                    // starts at 1.
                    if (Enum.IsDefined(typeof(Data.Globals.SystemSprache), 2))
                    {
                        retVal = 1;
                    }
                    break;
                case Data.Globals.SystemSprache.Frankreich:
                    retVal = 2;
                    break;

                case Data.Globals.SystemSprache.Dänemark:
                    retVal = 3;
                    break;
                case Data.Globals.SystemSprache.Niederlande:
                    retVal = 4;
                    break;
                case Data.Globals.SystemSprache.Italien:
                    retVal = 5;
                    break;
                case Data.Globals.SystemSprache.Spanien:
                    retVal = 6;
                    break;
                case Data.Globals.SystemSprache.Schweden:
                    retVal = 7;
                    break;
                case Data.Globals.SystemSprache.Tschechoslowakei:
                    retVal = 8;
                    break;
                case Data.Globals.SystemSprache.Polen:
                    retVal = 9;
                    break;
                case Data.Globals.SystemSprache.Finnland:
                    retVal = 10;
                    break;
                case Data.Globals.SystemSprache.Ungarn:
                    retVal = 11;
                    break;
                default:
                    // A language without a case is written as 1, which the DRM decoder reads back
                    // as England when 2 is a defined enum value.
                    retVal = 1;
                    break;
            }
            return retVal;
        }

        /// <summary>
        /// Holt die richtige Enm-Systemspache Aufgrund eines gelesenen Indizes vom RC
        /// </summary>
        /// <param name="indexSpracheVonRCGerät"></param>
        /// <returns></returns>
        private Data.Globals.SystemSprache holeRichtigeSystemSprachefürGerät_RC_vonGelesenemIndex(int indexSpracheVonRCGerät)
        {

            // Any defined enum value is accepted as is, so the RC index equals the enum's integer
            // value. Example: reading 5 gives the member whose value is 5, while a number not in
            // the enum throws the same resource message as the DRM decoder.
            Data.Globals.SystemSprache retVal = Data.Globals.SystemSprache.Deutschland;

            //Für Sprachen wo Enum-Type noch nicht zugewiesen
            if (Enum.IsDefined(typeof(Data.Globals.SystemSprache), indexSpracheVonRCGerät))
            {
                retVal = (Data.Globals.SystemSprache)indexSpracheVonRCGerät;
            }
            else
            {
                throw new Exception(Resources.Informessages.VABUSDRMHeader6);
            }
         

            return retVal;
        }


    }
}
