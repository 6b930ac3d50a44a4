/*
 * Holds the program's shared configuration in one class of constants and static fields: tree-node
 * and tab identifiers, command and help-context IDs, bus addresses and telegram codes, memory
 * offsets, timeouts, file paths and many small enums. Apart from the ELM/FPM capacity pair,
 * nothing here runs logic. Static field initializers run once, in textual order, when Globals is
 * first used, so every derived path is fixed at that moment. The public static fields that are not
 * readonly are shared mutable state that any code in the process can change. Const values are
 * copied into each compiled caller, so changing one means rebuilding those callers too.
 */
using System;
using ZalnoZo.Resources;
using System.Windows.Forms;
namespace ZalnoZo.Data
{
    public class Globals
    {
        #region Definitionen der Treenodes
        // Namen der Nodes
        // Projekt-Baum
        public const String NODE_PROJECT = "MProjekt";
        /// <summary>
        /// These names appear to follow one scheme: a leading "M" plus the device or function name.
        /// The combined nodes join the part names, for example NODE_RUF_RCDRM is "M" + "RC" +
        /// "DRM".
        /// </summary>
        public const String NODE_SYSTEM = "MSystem";
        public const String NODE_RUFFUNKTION = "MRuffunktion";
        public const String NODE_RUF_RC = "MRC";
        public const String NODE_RUF_DRM = "MDRM";
        public const String NODE_RUF_RCDRM = "MRCDRM";
        public const String NODE_RUF_RCCOM = "MRCCOM";
        public const String NODE_RUF_RCDIM = "MRCDIM";
        public const String NODE_ZUTRITTSKONTROLLE = "MZutrittskontrolle";
        public const String NODE_EC_COM = "MECCOM";
        public const String NODE_EC_ELM = "MECELM";
        public const String NODE_EC_FPM = "MECFPM";
        public const String NODE_EC = "MEC";

        #endregion

        #region Defaultwerte und Konstanten
        /// <summary>
        /// These capacity limits are compile-time constants. kMaxRCEntries is exactly eight times
        /// kMaxDRMEntries (8 × 504 = 4032).
        /// </summary>
        public const int kMaxServiceNamen = 5;
        public const int kMaxDRMEntries = 504;
        public const int kMaxRCEntries = 4032;
        public const int kMaxECCodes = 99;
        public const String RCAnzahlDefault = "0";
        /// <summary>
        /// ZEILENFÜLLZEICHEN is 255, the largest value an unsigned byte can hold.
        /// </summary>
        public const int ZEILENFÜLLZEICHEN = 255;
        public const int DRM_DATENSATZ_LÄNGE = 63;
        public const int EINTRAG_ZEILENNÄNGE_DRM = 18;
        public const int EINTRAG_ZEILENNÄNGE_RC = 16;
        public const int EINTRAG_ZEILENNÄNGE_EC = 16;
        public const String DEFAULT_RUHETEXTDRM_TIMEOUT = "40";
        public const int DEFAULT_TELEGRAMM_WAITTIME_CONFIG = 300;
        /// <summary>
        /// The prefix ends in a space. Anything appended to it, such as "FW: " + text, keeps that
        /// one-character gap.
        /// </summary>
        public const String DEFAUL_PREFIX_FW_STRING = "FW: ";
        public const String default_FWString = "";
        public const int DISPLAY_CHANGE_MILLISEC = 3500;
        /// <summary>
        /// Eight nines, the largest eight-digit decimal. It fits in an int, whose maximum is
        /// 2147483647, so no long is needed.
        /// </summary>
        public const int MAX_LOGICAL_NUMBER = 99999999;
      // NeuUp
      public static String StandardBreite="1024";
      public static String StandardHöhe = "790";




      /// <summary>
      /// This field and the settings below are mutable statics, so a value set anywhere applies to
      /// the whole process until it is set again.
      /// </summary>
      public static bool LogHardSave = true;
 
        


/// <summary>
/// Globale Variable um es einfacher zu machen wenn all die Defaultnummern noch umgestellt werden sollen
/// </summary>
        public static int EinträgeNummerDefault = -1 ;
        /// <summary>
        /// The default ShowAll is the first LogLevel member, value 0, which is also the value
        /// default(LogLevel) gives.
        /// </summary>
        public static LogLevel APPLOGLEVEL = LogLevel.ShowAll;


        public static bool DOXSDValidationATSave = true;

        public static int EinträgeBeschreibungMaxChar = 17;

        public static int KartenKennungMaxChar = 20;

        /// <summary>
        /// MAXFREESORPOS is 4082. That is a separate figure from MAXPOS_RC_EINTRÄGE (40960) and
        /// kMaxRCEntries (4032) further down.
        /// </summary>
        public static int MAXFREESORPOS = 4082;
        #endregion

        public static  String DefaultFPMKennziffer = "FFFFFF";

        /// <summary>
        /// A single char, so it can be passed straight to string.Split. The pipe also appears in
        /// ListeUnzulässigerFreiSortZeichen.
        /// </summary>
        public static char XMLArrayStringSeparator = '|';
 

        /// <summary>
        /// Maximale Anzahl von ELM Karten die im System gesetzt werden können. Die restlichen
        /// der 999 Plätze bleiben für FPM Fingerabdrücke.
        /// </summary>
        public static int KMaxELMKarten
        {
            // The getter only returns the backing field. The pairing with the FPM count happens
            // entirely in the setter.
            get
            {
                return maxELMCards;
            }
            // This setter is the only place either backing field is written after initialization.
            // Setting the ELM count therefore also fixes the FPM count.
            set
            {
                maxELMCards = value;
                // The FPM share is whatever is left of 999 places. Setting 899 leaves 999 − 899 =
                // 100, and setting 500 leaves 499. The value is not clamped.
                maxFPMFingers = 999 - value;
            }
        }
        /// <summary>
        /// KMaxFPMFinger has no setter. It changes only as a side effect of assigning
        /// KMaxELMKarten.
        /// </summary>
        public static int KMaxFPMFinger
        {
            get { return maxFPMFingers; }
        }
        # region Globale Values to Use

        /// <summary>
        /// The two start values already add up to 999 (899 + 100), so they agree with the setter
        /// before it is ever called.
        /// </summary>
        private static int maxELMCards = 899;
        private static int maxFPMFingers = 100;

        /// <summary>
        /// Name der Tallavel Demofirma. Wird bei export bzw Drucken verwendet.
        /// </summary>
        public static String SIEDLECOMPANY = "SSS TALLAVEL";
        /// <summary>
        /// ENTWICKLERNAME is read from the resource class once, during type initialization. It
        /// keeps that string even if the UI culture changes later.
        /// </summary>
        public static String ENTWICKLERNAME = ViewUIStrings.O14;

        public static int WAITTIMEAFTERFULLRESET = 85;

        #region ZalnoZo Via Code Value
        public static string DefaulSKNameString = "DefaultSKNameString";

        #endregion

        public static String defaultSKNameforSetbackOrDouble = "Name_";

        /// <summary>
        /// A WPF brush from the system colours, read on each use, so that the other members of
        /// Globals stay usable where WPF is missing (the tests under Mono).
        /// </summary>
        public static System.Windows.Media.SolidColorBrush MENUBACKGROUND { get { return System.Windows.SystemColors.MenuBarBrush; } }

        /// <summary>
        /// Being a static string, this marker is the same instance process-wide. It is readable and
        /// writable by any caller.
        /// </summary>
        public static string ValidSafeStringForInvalidChar = "#NULLCHARFUERSONDERALL#";

        #endregion



        #region Meldungs- bzw Start und Enddaten der Anwendung

        /// <summary>
        /// These banner strings are mutable statics, not consts. Code compiled against them reads
        /// the current field value at runtime.
        /// </summary>
        public static String APPMULTISTARTSTRING = "######### Anwendung wurde mehrfach gestartet. Prozess wird beendet ##########";
        public static String APPRESTARTSTRING = "######### Anwendung wird neu gestartet ##########";
        public static String APPSTARTSTRING = "######### Anwendung wird gestartet ##########";
        public static String APPENDSTRING = "######### Anwendung wird beendet ##########";
        public static String START = "Gestartet:";
        public static String END = "Beendet:";
        public static String SETTO = " gesetzt auf:";
        public static String BENUTZERAKTION = "Benutzeraktion:";
        #endregion

        /// <summary>
        /// SyncSelectionActions per Buttonclick or Menuetab
        /// </summary>
        public enum Busaktion
        {
            Konfiguration, // read Configuration of RC or DRM
            Daten, // read Card data contacts etc..
            FirmwareUpdate, // update of fingerprint firmware
            Löschen, // Erase 
            Lesen,
            Programmieren,
            Alles
        }

        /// <summary>
        /// With no explicit values, gesendet is 0 and empfangen is 1, which is also the
        /// default(TelegrammSendeArt).
        /// </summary>
        public enum TelegrammSendeArt
        {
            gesendet, empfangen
        }

        /// <summary>
        /// der Order in dem Var1 Var2 und Var3 verarbeitet werden
        /// </summary>
        public enum RationSelect
        {
            /// <summary>
            /// With no explicit values, each member's numeric value matches its ordinal word: Zero
            /// = 0, First = 1, Second = 2, Third = 3.
            /// </summary>
            Zero, First, Second, Third
        }



        /// <summary>
        /// Name des QuellnodeMethoden i.E. des Buttonottners -> von da aus wird die MethodID
        /// abgeleitet
        /// </summary>
        public static String COM_EINGABEFORMULAR_TAB = "MRCCOMEingabeformular";

        /// <summary>
        /// These tab names use the same "M" + device + tab-name shape as the node constants above.
        /// For example, DRM_SETUP_TAB is "M" + "DRM" + "Setup".
        /// </summary>
        public static String COM_DIAGNOSE = "MRCCOMDiagnoseanzeige";

        public static String DRM_SETUP_TAB = "MDRMSetup";

        public static String DRM_RUHETEXT_TAB = "MDRMRuhetext";

        public static String DRM_EINTRÄGE_TAB = "MDRMEinträge";

        /// <summary>
        /// Name des DRM-Diagnose-Tab
        /// </summary>
        public static String DRM_DIAGNOSE_TAB = "MDRMDiagnose";

        public static String RCDRM_SETUP_TAB = "MRCDRMSetup";

        public static String RCDRM_RUHETEXT_TAB = "MRCDRMRuhetext";

        public static String RCDRM_EINTRÄGE_TAB = "MRCDRMEinträge";

        public static String RCDRM_DIAGNOSE_TAB = "MRCDRMDiagnose";

        public static String DIM_SETUP_TAB = "MRCDIMSetup";

        public static String DIM_RUHETEXT_TAB = "MRCDIMRuhetext";

        public static String DIM_SERVICENAMEN_TAB = "MRCDIMServicenamen";

        public static String DIM_EINTRÄGE_TAB = "MRCDIMEinträge";

        public static String DIM_DIAGNOSE_TAB = "MRCDIMDiagnose";

        /// <summary>
        /// These dropdown keys do not carry the "M" prefix, so they do not match the tab-name
        /// pattern.
        /// </summary>
        public static String RC_DROPDOWN = "RCDrop";

        public static String RC_Klemme_DROPDOWN = "KlemmeDrop";

        public static String RC_GERAET_DROPDOWN = "GerätDrop";

        public static String DIM_Log_Nummer = "DIMLogNummer";

        public static String RCDRM_Log_Nummer = "RCDRMLogNummer";

        public static String DRM_Log_Nummer = "DRMLogNummer";

        public static String DRM_ExpertButton = "DRMExpertWindow";

        public static String FIRMWAREUPDATE_EXPERT = "FirmwareUpdateExpert";

        public static String OPTIONEN_EXPERTEN_PWAREA = "";

        public static String OPTIONEN_INSTALLER_PWAREA = "";

        /// <summary>
        /// MAX_ANZAHL_PER_RC is a writable static int, not a const, so its value can change while
        /// the program runs.
        /// </summary>
        public static int MAX_ANZAHL_PER_RC = 31;

        public static String MASTERPASSWORT_UNIKEY_EXPERT = "TallavelMasterPasswortEXPERT";

        public static String MASTERPASSWORT_EXPERT = "<EXPERT_MASTER_PASSWORD>";

        public static String MASTERPASSWORT_UNIKEY_HAUSMEISTER = "TallavelMasterPasswortJanitor";

        public static String MASTERPASSWORT_HAUSMEISTER = "<JANITOR_MASTER_PASSWORD>";

        public static String MASTERPASSWORT_UNIKEY_INSTALLATEUR = "TallavelMasterPasswortInstaller";

        public static String MASTERPASSWORT_INSTALLATEUR = "<INSTALLER_MASTER_PASSWORD>";

        /// <summary>
        /// RCIndex and RCECIndex are consts whose values match the writable RCGeräteString and
        /// RCEGeräteString further down. Only the consts are baked into callers at compile time.
        /// </summary>
        public const String RCIndex = "RC";

        public const String RCECIndex = "RCE";

        public const int RCEAnschlüsse = 16;

    

    
  
        public static String FPM_KENNZIFFER = "FPMKennziffer";

        public static String SYSTEM_GERÄTELISTE = "GeräteListe";

        public static String SYSTEM_TÜRNAMEN = "TürnamenTab";

        /// <summary>
        /// With no explicit values, members are numbered from 0 in declaration order. Inserting or
        /// reordering a member shifts the number of every later one.
        /// </summary>
        public enum TabNamen
        {
            Setup,
            Ruhetexte,
            Einträge,
            Servicenamen,
            Diagnose,
            Eingabeformular,
            Diagnoseanzeige,
            Schaltkontakte,
            Schleusen,
            InterneÖffnertaste,
            ExterneÖffnertaste,
            RufExtÖffnertaste,
            ECCom,
            ECELM,
            ECFPM,
            Karten,
            Default,
            Ruhetext,
            Türnamen,
            Geräteliste
        }
      

        /// <summary>
        /// Membership checks against this list are unaffected by repeated entries: "-" and "*" each
        /// appear twice. The list includes a space and every decimal digit.
        /// </summary>
        public static string[] ListeUnzulässigerFreiSortZeichen = { " " , "0" , "1" , "2" , "3" , "4" , "5" , "6" , "7" , "8" , "9" , "!" , "§" , "%" , "&" , "/" , "(" , ")" , "=" , "?" , "*" , "'" , "#" , "~" , "+" , "-" , ";" , "." , "-" , "_" , ":" , "<" , ">" , "|" , "ß" , "\\" , "´" , "^" , "°" , "*"};

        /// <summary>
        /// The pattern is anchored at both ends and has a single character class, so it matches
        /// exactly one character: an ASCII letter or the escaped hyphen. "B" and "-" match; "Bc",
        /// "ä" and "" do not.
        /// </summary>
        public static string regExToValidSortKrit = "^[A-Z\\-a-z]$";

        /// <summary>
        /// KONTEXT_TOPIC_SEPARATOR is a marker string for joining and splitting text, not a
        /// character, so it needs String.Split with a string array or an equivalent.
        /// </summary>
        public static string KONTEXT_TOPIC_SEPARATOR = "#TopicNewLine#";

        /// <summary>
        /// Default-Name Text des ersten RufGeräts.
        /// </summary>
        public static string kDRMDefString = "DRM - S. TALLAVEL & SÖHNE";

        public static string COPYRIGHT = "Copyright (©) 2013";

        public static string BUILDNUMMBER = "0";


        /// <summary>
        /// Command IDs are strings, so "9" and "09" count as different. The values from 0 to 25 are
        /// each used once, but not in textual order: NEU is "13", LÖSCHEN is "14" and Über is "9".
        /// </summary>
        public const String PROJEKTNEU = "0";

        public const String PROJEKTOEFFNEN = "1";

        public const String PROJEKTSPEICHERN = "2";

        public const String PROJEKTSPEICHERNUNTER = "3";

        public const String PROJEKTSCHLIESSEN = "4";

        public const String VERBINDEN = "5";

        public const String HILFE = "6";

        public const String HAUPTOPTIONEN = "7";

        public const String FIRMWAREUPDATE = "8";

      

        public const String BUSLESEN = "10";

        public const String BUSSCHREIBEN = "11";

        public const String DRUCKEN = "12";

   

        public const String LISTE = "15";

        public const String SUCHE = "16";

        public const String NEU = "13";

        public const String RUECKGÄNGIG = "17";

        public const String LÖSCHEN = "14";

        public const String LÖSCHEN_ALLTER_EINTRÄGE = "18";

        public const String LÖSCHEN_ALLER_KARTEN = "19";

        public const String LÖSCHEN_ALLER_FINGEE = "20";

        public const String ERSTELLEN_TESTEINTRÄGE = "21";

        public const String FPM_Reset = "22";

        public const String PROJEKTIMPORTIEREN = "23";

        public const String FPMSECURIYSCHREIBEN = "24";


        public const String EXTRAS = "25";

        public const String Über = "9";

        /// <summary>
        /// AnwendungSchließen ("101") and TRENNEICHEN ("100") sit outside the 0–25 range of the
        /// other command IDs.
        /// </summary>
        public const String AnwendungSchließen = "101";

        #region Values to change Settings Language of Application

        /// <summary>
        /// These are culture names in the language-region form that CultureInfo accepts. The
        /// display names below are the languages' own names for themselves.
        /// </summary>
        public const string enUS = "en-US";
        public const string deDE = "de-DE";
        public const string itIT = "it-IT";
        public const string frFR = "fr-FR";
        public const string nlNL = "nl-NL";
        /// <summary>
        /// The constant is named dnDN but holds "da-DK", Danish for Denmark. It pairs with the
        /// display name Dänisch ("Dansk").
        /// </summary>
        public const string dnDN = "da-DK";
        public const string Deutsch = "Deutsch";
        public const string Englisch = "English";
        public const string Französisch = "Français";
        public const string Dänisch = "Dansk";
        public const string Italienisch = "Italiano";
        public const string Niederländisch = "Nederlands";

        #endregion

        public const String TRENNEICHEN = "100";


        /// <summary>
        /// MAXPOS_RC_EINTRÄGE is computed at compile time: 4096 × 10 = 40960.
        /// </summary>
        public const int MAXPOS_RC_EINTRÄGE = 4096 * 10;

        ///  <summary>
        ///  Max positionen des ersten RC
        ///  </summary>
        public const int MAX_ENTRYS_CARD1_RC = 50;

        /// <summary>
        ///  Max positionen für die erweiterung des RCs
        ///  </summary>
        public const int MAX_ENTRYS_CARD_OTHERS_RC = 55;



        #region public Vars RC und EC
        /// <summary>
        /// RC1 to RC4 take the values 0 to 3, so adding 1 to a value gives the digit in its name.
        /// </summary>
        public enum RCEnum
        {
            RC1,
            RC2,
            RC3,
            RC4

        }

        #endregion

        #region Schittstellenvars

        /// <summary>
        /// Geräteanschlüsse that's possible in renderning GeräteListe and copy permanent GeräteListe -> KR
        /// </summary>
        public enum Geräteanschlüsse
        {
            /// <summary>
            /// NONE is the last member (value 11), so default(Geräteanschlüsse) is COM, not NONE.
            /// </summary>
            COM, DRM, RCDRM, RCDIM, ELM, FPM, RC, DIM, EC, BIM, ECE, NONE
        }

        /// <summary>
        /// These device strings are writable statics. Comparing against them uses whatever value
        /// they hold at that moment.
        /// </summary>
        public static String RCGeräteString = "RC";
        public static String RCEGeräteString = "RCE";
        public static String DRMGeräteString = "DRM";
        public static String ECGeräteString = "EC";
        public static String FPMGeräteString = "FPM";
        public static String ELMGeräteString = "ELM";
        public static String ECEGeräteString = "ECE";

        /// <summary>
        /// These three display names share their identifiers with the members of the enum below.
        /// The link between them is by name only.
        /// </summary>
        public const String N1System = "1+n System 711";
        public const String INHOME = "Tallavel-In-Home";
        public const String MULTISYSTEM = "Multi-System";

        /// <summary>
        /// The numbering starts at 1, so a field of this type that is never assigned holds 0, which
        /// matches no member.
        /// </summary>
        public enum TallavelBusAnlage
        {
            N1System = 1, INHOME = 2, MULTISYSTEM = 3
        }


        /// <summary>
        /// None comes first, so default(SystemSprache) is None.
        /// </summary>
        public enum SystemSprache
        {
            None, Deutschland, England, Frankreich, Italien, Spanien, Dänemark, Niederlande, Schweden, Polen, Tschechoslowakei, Ungarn, Finnland
        }


        /// <summary>
        /// kDIMOrDRM hält im SetupCategory Tab den State ob DIM oder DRM momentan in der Ansicht ist-> HAUPTSÄCHLICH PRÜFUNG FÜR RC!
        /// </summary>
        public enum DIMORDRM
        {
            /// <summary>
            /// NONE is last (value 2), so an unassigned field of this type reads as DIM.
            /// </summary>
            DIM, DRM, NONE
        }
        #endregion


        #region Schnittstellen und Commands of COM Port enums
        /// <summary>
        /// The COM port numbers are plain ints. kCOMNone (0) and kCOMMax (9) lie outside the six
        /// numbered ports.
        /// </summary>
        public const int kCOM1 = 1;

        public const int kCOM2 = 2;

        public const int kCOM3 = 3;

        public const int kCOM4 = 4;

        public const int kCOM5 = 5;

        public const int kCOM6 = 6;

        public const int kCOMMax = 9;

        public const int kCOMNone = 0;

        /// <summary>
        /// Status and error codes are hex digits held as strings. Only kNoError is a plain "0".
        /// </summary>
        public const String kNoError = "0";

        /// <summary>
        /// The port errors run from "FF01" to "FF06", so a check for the "FF0" prefix separates
        /// them from the two-character receive codes.
        /// </summary>
        public const String kErrPort = "FF01";

        public const String kErrSetting = "FF02";

        public const String kErrUseSetting = "FF03";

        public const String kErrUseNotification = "FF04";

        public const String kErrPortStillOpen = "FF05";

        public const String kErrPortNotOpen = "FF06";

        /// <summary>
        /// kCheckSummError is four characters long, like the port errors, but without the FF
        /// prefix.
        /// </summary>
        public const String kCheckSummError = "1000";

        /// <summary>
        /// ACK (0x06) and NAK (0x15) are the ASCII control codes. They are written here as hex
        /// digits without the 0x prefix, the same as kQuittAck and kQuittNack.
        /// </summary>
        public const String kEmpfAck = "6";

        public const String kEmpfNack = "15";

        /// <summary>
        /// The receive group (F0–F3) and the acknowledge group (F1–F3) reuse the same strings. For
        /// example, kEmpfElse and kQuittElse are both "F1", and kNoTele and kQuittMaxTry are both
        /// "F3". A code therefore has to be read in the context of the call that returned it.
        /// </summary>
        public const String kEmpfElse = "F1";

        public const String kEmpfTO = "F2";

        public const String kNoTele = "F3";

        public const String kPortNotOpen = "F0";
     
        public const String kQuittElse = "F1";

        public const String kQuittNone = "F2";

        public const String kQuittMaxTry = "F3";

        public const String kQuittAck = "6";

        public const String kQuittNack = "15";

        public const String kSendenBrdCstOk = "0";

        /// <summary>
        /// The filter values are 0 and then distinct powers of two (1, 2, 4, 8), all held as
        /// strings.
        /// </summary>
        public const String kFilterNone = "0";

        public const String kFilterAdr = "1";

        public const String kFilterBrdCst = "2";

        public const String kFilterZone = "4";

        public const String kFilterPCAdr = "8";

        /// <summary>
        /// Each address string is the hex form of the matching ...asInt constant below. For
        /// example, "40" is 64, "F0" is 240 and "CF" is 207. Changing one requires changing its
        /// partner.
        /// </summary>
        public const String kAdrEC = "40";

        public const String kAdrRC = "50";

        public const String kAdrPC = "F0";

        public const String kAdrCOM = "0";

        public const String kAdrELM = "10";

        public const String kAdrDIM = "20";

        /// <summary>
        /// DIM and DRM share the address "20" (32), so a telegram's address alone cannot tell them
        /// apart.
        /// </summary>
        public const String kAdrDRM = "20";

        public const String kAdrCON = "60";

        public const String kAdrTME640 = "80";

        public const String kAdrTLC640 = "90";

        public const String kAdrBIM = "B0";

        public const String kAdrFPM = "C0";

        public const String kAdrFPMBrdcst = "CF";

        public const String kAdrBrdcst = "FF";

        /// <summary>
        /// These are the decimal twins of the hex address strings above, ready for byte arithmetic
        /// without parsing.
        /// </summary>
        public const int kAdrECasInt = 64;

        public const int kAdrRCasInt = 80;

        public const int kAdrPCasInt = 240;

        public const int kAdrCOMasInt = 0;

        public const int kAdrELMasInt = 16;

        public const int kAdrDIMasInt = 32;

        public const int kAdrDRMasInt = 32;

        public const int kAdrCONasInt = 96;

        public const int kAdrTME640asInt = 128;

        public const int kAdrTLC640asInt = 144;

        public const int kAdrBIMasInt = 176;

        public const int kAdrFPMasInt = 192;

        public const int kAdrFPMBrdcstasInt = 207;

        public const int kAdrBrdcstasInt = 255;

        /// <summary>
        /// kFXData and kCoData are also hex strings; "FF" is 255.
        /// </summary>
        public const String kFXData = "1";

        public const String kCoData = "FF";

        /// <summary>
        /// The begin- and end-config codes "7" and "8" equal VarioTelegrams.BeginConfig and
        /// EndConfig (0x07 and 0x08).
        /// </summary>
        public const String kTeleKonfStart = "7";

        public const String kTeleKonfEnde = "8";

        public const String kTeleIdentifikation = "2";
        /// <summary>
        /// kTeleIdentifikation and kTeleIdentifikationAsInt have the same value as
        /// VarioTelegrams.IdRequest (0x02).
        /// </summary>
        public const int kTeleIdentifikationAsInt = 2;

        /// <summary>
        ///  Function Code (only Application Card) -> Flash immer löschen
        /// </summary>
        public const String kClearFlash = "5";

        /// <summary>
        ///  Function Code (only Application Card) -> Write in Flash
        /// </summary>
        public const String kWriteFlash = "4";

        /// <summary>
        /// Function Code (only Application Card) -> Verify Gerät mit Data des PC.
        /// </summary>
        public const String kSystemCheck = "6";

        /// <summary>
        ///  Function Code (only Application Card) -> Read Application Flash.
        /// </summary>
        public const String kReadFlash = "3";

        /// <summary>
        ///  Command DIM Telegramm
        /// </summary>
        public const String kFlashDatenRC = "11";

        /// <summary>
        ///  Command DIM Telegramm BIM löscht DRM Config
        /// </summary>
        public const String kProgDelAntwort = "1D";


        /// <summary>
        ///  Command DIM Telegramm COM löscht DIM Config
        /// </summary>
        public const String kDelTempl = "5A";

        ///<summary>
        /// AntwortWert für die Ident-Antwortanfrage.
        /// </summary>
        public const String kIdentAnswer = "10";

        /// <summary>
        /// kIdentAnswerAsInt is the decimal of kIdentAnswer "10" (hex), which is 16, the same as
        /// VarioTelegrams.Identification (0x10).
        /// </summary>
        public const int kIdentAnswerAsInt = 16;

        /// <summary>
        /// maximale Anzahl wie oft bei einem Communication error oder so wie eine feste
        /// Summe des Telegramms erwartet wird.
        /// </summary>
        public const int kMaxRetries = 3;

        /// <summary>
        /// With no explicit values, All is 0 and ECFPMSyncro is 7. Inserting a member renumbers
        /// everything after it.
        /// </summary>
        public enum VaBusLeseSchreibeAuswahl {
            All, Single, Geräteliste, RCConfig, DRMConfig, ECConfig, FPMConfig, ECFPMSyncro
        }

        /// <summary>
        /// Anschlussvariabeln des Vabus Protokolls. In der Anwednung wird Normalweise die BYTE-Variante verwendet.
        /// </summary>
        public enum VarioTelegrams : byte
        {
            /// <summary>
            /// Because the underlying type is byte, a cast gives the code byte directly. Every
            /// value here is at most 0x60, so each fits in a byte.
            /// </summary>
            None = 0x00,
            SystemReset = 0x01,
            IdRequest = 0x02,
            ReadData = 0x03,
            WriteData = 0x04,
            EraseSector = 0x05,
            SystemCheck = 0x06,
            BeginConfig = 0x07,
            EndConfig = 0x08,
            FactoryReset = 0x09,
            TestMoc = 0x0A,
            /// <summary>
            /// The Empty members fill 0x0B to 0x0F, so the members run without gaps from 0x00 to
            /// 0x19.
            /// </summary>
            Empty_0B = 0x0B,
            Empty_0C = 0x0C,
            Empty_0D = 0x0D,
            Empty_0E = 0x0E,
            Empty_0F = 0x0F,
            Identification = 0x10,
            Data = 0x11,
            ResultSystemCheck = 0x12,
            SoundConverter = 0x13,
            CommandDIM = 0x14,
            FunctionCode = 0x15,
            CallNumber = 0x16,
            Doormatic = 0x17,
            ConciergeActive = 0x18,
            ConciergePassive = 0x19,   
            /// <summary>
            /// After 0x19 the values jump to 0x53 and then 0x5E to 0x60.
            /// </summary>
            FPM_PIDs = 0x53,
            RequestConfig = 0x5E,
            RequestedConfig = 0x5F,
            ChangeConfig = 0x60,
        }

        /// <summary>
        /// The two status strings differ in length. kStatus1 has 16 characters and kStatus2 has 15,
        /// including leading and trailing spaces.
        /// </summary>
        public const String kStatus1 = "System halted by";

        public const String kStatus2 = "      PC       ";

        /// <summary>
        /// kMaxProzBusDIM and kMinFPMFirmwaredate are plain ints; EtageDIM, just above them, is a
        /// writable static.
        /// </summary>
        public const int kMaxProzBusDIM = 92;

        /// <summary>
        /// Anzahl der Etagen, für die DIMs ins Programmiergerät importiert werden (je Tür ein DIM, DIM 1..8)
        /// </summary>
        public static int EtageDIM = 8;
        public const int kMinFPMFirmwaredate = 31022;

        /// <summary>
        /// These identifier strings repeat the device names used by the other string groups;
        /// kDIMIdent and kDRMIdent differ even though the two devices share a bus address.
        /// </summary>
        public const String kDIMIdent = "DIM";
        public const String kDRMIdent = "DRM";
        public const String kFPMIdent = "FPM";
        public const String kELMIdent = "ELM";
        public const String kCOMIdent = "COM";
        public const String kBIMIdent = "BIM";
        public const String kECIdent = "EC";
        public const String kRUCIdent = "RUC";
        #endregion



        #region FingerPrintmanager enums
        /// <summary>
        /// FPMGeräte, ELMGeräte and DRMGeräte each have eight members numbered 0 to 7. The number
        /// shown in each member's name is one higher than its value.
        /// </summary>
        public enum FPMGeräte
        {
            FPM1, FPM2, FPM3, FPM4, FPM5, FPM6, FPM7, FPM8
        }

        public enum FPMKennzifferLeseArt
        {
            einzelschreiben, allSync, lesen, fingerEinlesen
        }
        #endregion


        #region ELM
        public enum ELMGeräte
        {
            ELM1, ELM2, ELM3, ELM4, ELM5, ELM6, ELM7, ELM8
        }
        #endregion

        #region DRM
        public enum DRMGeräte
        {
            DRM1, DRM2, DRM3, DRM4, DRM5, DRM6, DRM7, DRM8
        }

        public enum SchaltkontakteBereich
        {
           /// <summary>
           /// The @ makes the member's name exactly "global", which is a contextual keyword, so
           /// ToString and Enum.Parse use "global" without the @.
           /// </summary>
           lokal, @global
        }

        public enum Richtung
        {
            runterschieben, raufschieben
        }
        #endregion

        #region Pfade

        /// <summary>
        /// These relative parts start with a backslash, so they are appended directly to a folder
        /// path that has no trailing separator.
        /// </summary>
        public const string PROJEKTORDNER = "\\Projekte";

        public const string INITIAL = "initial";

        public static string SchaltkontaktNameUnbelegt = "---";

        public static string SchaltkontaktIDUnbelegt = "0";

        /// <summary>
        /// DefaultFPMFirmwareFolderPath is a const, so the firmware paths further down can use it
        /// whatever its position in the file.
        /// </summary>
        public const String DefaultFPMFirmwareFolderPath  = "\\Data\\Firmware";
        public const string DefaultProjectDataFileName = "DefaultProjectData.xml";
        public const string DefaultMenueDataFileName = "MenueEinstellung.xml";
        public const string InitDataFileName = "ini-conf.xml";
        public const string DefaulProjectSavename = "DefaultProjectTallavelBRIVOTO64";
        public const string CustomConf = "CustomConfigBRIVOTO64.xml";
        public const string ProjektXSDSchemaPfad = "DefaultProjectDataSchema.xsd";
        public const string DEFAUL_DRM_PW = "2222";
        public static string PATHOFCROSSIMAGE = "pack://application:,,,/BRIVOTO602-02;component/Data/Icons/Commands/rotes_Kreuz.png";
        public static string PATHOFHOOKIMAGE = "pack://application:,,,/BRIVOTO602-02;component/Data/Icons/Commands/gruener_Haken.png";
        public static string PATHOFTRANSPARENTIMAGE = "pack://application:,,,/BRIVOTO602-02;component/Data/Icons/Commands/transparent.png";
        #endregion
      
        #region KMenüeinträge
        /// <summary>
        /// Bezeichnung des Infotexts für den RC
        /// </summary>
        public static string RC_DEFAULTLINEZ3 = "SSS Tallavel";
        #endregion

        #region dimvarValues
        /// <summary>
        /// Dieser Array Enthält die Telegrammzeichen welche für A4 in etwas anderes umgewndelt werden 
        /// müssen.
        /// </summary>
        public static int[] zeichenReduzierungFürDIM = {0, 127, 174, 128, 129, 134, 133, 135, 160, 149, 153};
        #endregion

        #region SchräkungTexte
 
        /// <summary>
        /// Die Anzahl von Zeichen für welche die Beschreibung unterteilt wird für Abstände im String.
        /// </summary>
        public const string WIDTHTRENNSTRICH = "20";

     

        #endregion

        #region Telegrammzeiten
        /// <summary>
        /// The timing values are writable statics. Erase operations get 20000, and most reads get
        /// 6000.
        /// </summary>
        public static int LeseRCTelegrammZeit = 6000;

        public static int LeseDRMTelegrammZeit = 6000;

        public static int LöscheRCGerätTelegrammZeit = 20000;

        public static int LöscheDRMGerätTelegrammZeit = 20000;

        public static int SchreibeRCTelegrammZeit = 1000;

        public static int LeseGeräteListe = 1000;

        public static int FPMErmittleFingerTimeout = 1000;

        public static int ErmittleIdentifikationFPM = 1500;

        public static int SchreibeDRMTelegrammZeit = 6000;

        public static int ECSearchTime = 6000;

        public static int ECReadTime = 6000;

        public static int FPMReadKennung = 6000;

        public static int FPMKomrimiereDaten = 6000;

        public static int FPMLeseBGUndMin = 6000;

        public static int FPMErmittleAnzahlUser = 6000;

        public static int FPMErmittleTemplateIDs = 6000;

        public static int FPMLeseTemplate = 6000;

        public static int FPMLöscheDaten = 20000;

        public static int FPMLöscheKonfig = 20000;

        public static int ELMSearch = 2000;

        public static int FPMSearch = 2000;

        public static int DRMSearch = 2000;

        public static int RCSearch = 2000;

        public static int DeviceCheck = 2000;

        public static int FPMProg = 2000;

        /// <summary>
        /// PullTeleInTime (1000) is a sixth of PullTeleInTimeMax (6000).
        /// </summary>
        public static int PullTeleInTime = 1000;

        public static int PullTeleInTimeMax = 6000;

        #endregion


        /// <summary>
        /// This static string is declared above every path initializer that uses it. Static
        /// initializers run in textual order, so moving it below them would leave it null when they
        /// run, and string concatenation would quietly treat it as empty.
        /// </summary>
        public static string tallavelAppPathFolder = "\\TallavelBRIVOTO602_02";

        #region Main file folder location ("" + ApplicationData)
        /// <summary>
        /// MainFileFolder is resolved once, at type initialization, as the roaming ApplicationData
        /// folder followed by the subfolder above. Changing either part later does not update it.
        /// </summary>
        public static string MainFileFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData)
                                              + tallavelAppPathFolder;

        public static string LOGFILENAME = "LogFile.txt";

        /// <summary>
        /// Datei Name für default Programmcode
        /// </summary>
        public static string DefaultFirmwarePath_INI = Application.StartupPath + DefaultFPMFirmwareFolderPath + "\\FPMFW.INI";

        /// <summary>
        /// This path is built from Application.StartupPath, which resolves when the class is
        /// initialized. The result is &lt;startup&gt;\Data\Firmware\FPMFW.UPD, the same folder as
        /// the INI path just above.
        /// </summary>
        public static string DefaultFirmwarePath_UDP = Application.StartupPath + DefaultFPMFirmwareFolderPath + "\\FPMFW.UPD";

        #region Datei Namen des DRM-Flashs
        /// <summary>
        /// Datei Nname der DRM KOnfiguration beim LEsen anlegen.
        /// </summary>
        public static string DRMDATAFILE_READ = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData)
                                                + tallavelAppPathFolder
                                                + "\\DRMDataRead.p64";

        /// <summary>
        /// Each DRM path recomputes ApplicationData + subfolder instead of reusing MainFileFolder.
        /// All of them land in the same folder, but reassigning MainFileFolder later leaves them
        /// unchanged.
        /// </summary>
        public static string DRMHeaderFile_READ = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData)
                                                + tallavelAppPathFolder
                                                + "\\DRMHeaderRead.p64";

        public static string DRMHeaderFile_READ_Short = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData)
                                                + tallavelAppPathFolder
                                                + "\\DRMHeaderReadShort.p64";

        /// <summary>
        /// Unlike the .p64 files above, the two read paths ending in .V2X use a different file
        /// extension.
        /// </summary>
        public static string DRMHeaderFile_READ_OLD = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData)
                                                + tallavelAppPathFolder
                                                + "\\PROGHEAD.V2X";

        public static string DRMDATAFILE_READ_OLD = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData)
                                                + tallavelAppPathFolder
                                                + "\\PROGDATA.V2X";

        public static string DRMDATAFILE_WRITE = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData)
                                                + tallavelAppPathFolder
                                                + "\\DRMDataWrite.p64";

        public static string DRMHeaderFile_WRITE = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData)
                                                + tallavelAppPathFolder
                                                + "\\DRMHeaderWrite.p64";
        #endregion

        #region Datei Namen der RC-Flashs
        /// <summary>
        /// This path has no extension. The EC temp path further down uses the same base name plus
        /// ".p64", so the two stay distinct files.
        /// </summary>
        public static string RCKONFIGFILE_WRITE_TEMP = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData)
                                                + tallavelAppPathFolder
                                                + "\\RCKONF_TEMP_W";
        /// <summary>
        /// The RC data paths end in "_" (or ".V" for the old read path) with nothing after it.
        /// Whatever completes the name has to be appended by the caller.
        /// </summary>
        public static string RCDATAFILE_READ = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData)
                                           + tallavelAppPathFolder
                                           + "\\RCDATA_R_";

        public static string RCDATAFILE_WRITE = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData)
                                                + tallavelAppPathFolder
                                                + "\\RCDATA_W_";

        public static string RCDATAFILE_READ_OLD = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData)
                                                + tallavelAppPathFolder
                                                + "\\PROGCODE.V";
        #endregion

        #region Datei Namen der EC Flashs

        /// <summary>
        /// BRIVOTO_64FILEENDING is declared before the EC and FPM paths that append it. This order
        /// is required for the same reason as the folder field above.
        /// </summary>
        public static string BRIVOTO_64FILEENDING = ".p64";
        /// <summary>
        /// This resolves to &lt;AppData&gt;&lt;subfolder&gt;\RCKONF_TEMP_W.p64, which is the RC
        /// temp name plus the extension.
        /// </summary>
        public static string ECKONFIGFILE_WRITE_TEMP = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData)
                                                + tallavelAppPathFolder
                                                + "\\RCKONF_TEMP_W" + BRIVOTO_64FILEENDING;

        public static string ECDATAFILE_READ = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData)
                                           + tallavelAppPathFolder
                                           + "\\ECDATA_R" + BRIVOTO_64FILEENDING;

        public static string ECDATAFILE_WRITE = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData)
                                                + tallavelAppPathFolder
                                                + "\\ECDATA_W" + BRIVOTO_64FILEENDING;

        #endregion
        /// <summary>
        /// Both of its parts are declared earlier, so the result is
        /// &lt;AppData&gt;&lt;subfolder&gt;\RCKONF_TEMP_W_RCXHeader.p64.
        /// </summary>
        public static string XHeaderCopy = RCKONFIGFILE_WRITE_TEMP + "_RCXHeader" + BRIVOTO_64FILEENDING;


        #region Datei Namen der FPM Flashs

        public static string FPMDATAFILE_READ = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData)
                                           + tallavelAppPathFolder
                                           + "\\FPMDATA_R" + BRIVOTO_64FILEENDING;

        public static string FPMDATAFILE_WRITE = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData)
                                                + tallavelAppPathFolder
                                                + "\\FPMDATA_W" + BRIVOTO_64FILEENDING;

        #endregion
        #endregion


        #region VarValues_RC/EC/ReadWriteSYncHelp

        #region Values of RCEC

        /// <summary>
        /// Each "_u" constant is its partner minus 128. For example, 136 − 128 = 8 and 184 − 128 =
        /// 56. The base values rise in steps of 8, from 136 up to 184.
        /// </summary>
        public const int kECSystemDS = 136;
        public const int kECSystemDS_u = 8;
        public const int kECRelais = 144;
        public const int kECRelais_u = 16;
        public const int kECSchleuse = 152;
        public const int kECSchleuse_u = 24;
        public const int kECCode = 160;
        public const int kECCode_u = 32;
        /// <summary>
        /// The four card constants are consecutive (168–171), and their "_u" forms are too (40–43),
        /// keeping the same difference of 128.
        /// </summary>
        public const int kEC_Card0 = 168;
        public const int kEC_Card1 = 169;
        public const int kEC_Card2 = 170;
        public const int kEC_Card3 = 171;
        public const int kEC_Card_u0 = 40;
        public const int kEC_Card_u1 = 41;
        public const int kEC_Card_u2 = 42;
        public const int kEC_Card_u3 = 43;
        public const int kECDoormatik = 176;
        public const int kECDoormatik_u = 48;
        public const int kECZeiten = 184;
        public const int kECZeiten_u = 56;
        public const int kECExtRuf = 192;
        public const int kECSpeicher_ausgelesen = 255;
        public const int kInterneOeKennung = 73;
        public const int kExterneOeKennung = 69;

        /// <summary>
        /// kAnzKarten (0) and kRCNummer (1) have the same values as kPosCardNr and kPosAnzCard
        /// further down.
        /// </summary>
        public const int kKartenNr = 4096;
        public const int kAnzKarten = 0;
        public const int kRCNummer = 1;
        public const int kKennung = 2;
        public const int kKennungsString = 4;
        /// <summary>
        /// The six rest-text offsets rise by 16 each, from 91 to 171.
        /// </summary>
        public const int kDIMRuheText1 = 91;
        public const int kDIMRuheText2 = 107;
        public const int kDIMRuheText3 = 123;
        public const int kDIMRuheText4 = 139;
        public const int kDIMRuheText5 = 155;
        public const int kDIMRuheText6 = 171;
        public const int kAlpha = 251;
        public const int kAnzService = 301;
        public const int kAnzEntry = 302;
        public const int kFolgeRC = 305;

        public const int kReadLand = 322;
        public const int kAnlagenArt = 323;

        /// <summary>
        /// kSortArt is written in hex; 0xF143 is 61763 in decimal.
        /// </summary>
        public const int kSortArt = 0xF143;
        public const int kHead1 = 336;
        public const int kHeadx = 50;

        /// <summary>
        /// kE1Card equals kHeadx (50), and kExCard adds 5 to give 55. These are the same numbers as
        /// MAX_ENTRYS_CARD1_RC and MAX_ENTRYS_CARD_OTHERS_RC.
        /// </summary>
        public const int kE1Card = kHeadx;
        /// <summary>
        /// Because kExCard is defined from kE1Card, changing kHeadx moves kE1Card, kExCard and
        /// kAdrCxEntry together.
        /// </summary>
        public const int kExCard = kE1Card + 5;
        public const int kSetLen = 73;
        public const int kRUCMaxSpeicher = 545;

        public const int kAdrHead = 0;

        /// <summary>
        /// Das ist die Adresse des ersten Eintrages bei offset des Hdrs
        /// </summary>
        public const int kAdrC1Entry = kHead1;

        /// <summary>
        /// Innerhalb des Sets einer bestiimten Karte die Adresse
        /// </summary>
        public const int kAdrCxEntry = kHeadx;

        /// <summary>
        /// offset für das lesen von speicherkarten der nicht ersten Karten.
        /// </summary>
        public const int kAdrOffset = kSetLen;

        /// <summary>
        /// Die maximale Anzahl 10 von 128 Speicherkarten welche für einen RC gesetzt werden können.
        /// </summary>
        public const int kMaxCard = 10;

        /// <summary>
        /// Tallavel DIM und DRM suchen nach der Nachricht "SSS TALLAVEL FURTWANGEN VARIOBUS"
        /// Muss für DIM Version immer gesetzt sein bei DRM gleich kDRMChipDefString
        /// </summary>
        public const string kChipDefString = "SSS TALLAVEL FURTWANGEN VARIOBUS";

        /// <summary>
        /// Tallavel DRM sucht nach Nachricht "DRM HD - SSS TALLAVEL - VARIOBUS"
        /// </summary>
        public const String kDRMChipDefString = "DRM HD - SSS TALLAVEL - VARIOBUS";

        /// <summary>
        /// kPosCardNr and kPosAnzCard are 0 and 1.
        /// </summary>
        public const int kPosCardNr = 0;

        public const int kPosAnzCard = 1;

        /// <summary>
        /// kPosAnzSN (301) and kPosAnzRC (302) equal kAnzService and kAnzEntry.
        /// </summary>
        public const int kPosAnzSN = 301;

        public const int kPosAnzRC = 302;



        /// <summary>
        /// Adressbereich des kompletten sektors für Templatedaten 2 Byte + 32 Byte lang
        /// erste sektoradresse (aus CommunicationERROR.CS)
        /// </summary>
        public const int kStartTemplateAdr = 0x30000;       // template1

        /// <summary>
        /// letzte Sektoradresse des EC Templates (aus CommunicationError.CS)
        /// </summary>
        public const int kEndTemplateAdr = 0x1DFFFF;        // EC TemplateHash

        /// <summary>
        /// kSectorSize is 0xFFFF, which is 65535.
        /// </summary>
        public const int kSectorSize = 0xFFFF;              //sector 5 und 6

        /// <summary>
        /// Computed at compile time: 0x1DFFFF − 0x30000 = 0x1AFFFF, that is, 1966079 − 196608 =
        /// 1769471.
        /// </summary>
        public const int kAllSectorSize = kEndTemplateAdr - kStartTemplateAdr;

        /// <summary>
        /// aus CommunicationERROR.CS       
        /// </summary>
        public const int kTemplateSize = 620;       //(32 + 65 * 3 + 256) * 2 = 620
        #endregion

        #region Spezielle Werte für ELM/FPM Key in ein ChangeNotify Event


        /// <summary>
        /// Wert um im ChangeNotifyEvent anzeigen zu können ob das Patameter read or write bedeutet.
        /// </summary>
        public const long kBit31Set = 0x80000000;

   
        #endregion


        /// <summary>
        /// Anzeigenstatus
        /// 
        /// ShowD1 -> default anzeige der GUI
        /// ShowD2 -> Anzeige durch drücken des Plussymbols(One Way)
        /// ShowD3 -> Anzeige von bestimmten Sachen.
        /// </summary>
        public enum AnzeigenStatus
        {
            ShowD1, ShowD2, ShowD3
        }

        /// <summary>
        /// Each help-context ID is a string. Most form constants are multiples of 50, and their
        /// controls take the numbers just above. For example, ctxBRIVOTOFrmBusL is "500" and the
        /// ctxBusL* entries are 501–506; ctxBRIVOTOFrmECCard is "800" and the card fields are
        /// 801–807.
        /// </summary>
        public const string ctxAktProj = "201";
        public const string ctxAssi = "250";
        public const string ctxBusLBtn = "506";
        public const string ctxBusLEinzeln = "503";
        public const string ctxBusLEinzelnEC = "504";
        public const string ctxBusLEinzelnGListe = "502";
        public const string ctxBusLEinzelnRC = "505";
        public const string ctxBusLKompl = "501";
        public const string ctxBusSBtn = "556";
        public const string ctxBusSEinzeln = "555";
        public const string ctxBusSEinzelnEC = "553";
        public const string ctxBusSEinzelnRC = "554";
        public const string ctxBusSKompl = "551";
        public const string ctxCardPlan = "2306";
        public const string ctxCardPlanGrid = "2307";
        public const string ctxCardPlanSort = "2308";
        public const string ctxCardPlanZurueck = "2309";
        public const string ctxCardPlanZurueckMit = "2310";
        public const string ctxChipLBtn = "652";
        public const string ctxChipLRCEin = "651";
        public const string ctxChipLSNamen = "653";
        public const string ctxChipSBtn = "701";
        public const string ctxChipSRCEin = "702";
        public const string ctxChipSSNamen = "703";
        public const string ctxCodePlanGrid = "2302";
        public const string ctxCodePlanSort = "2303";
        public const string ctxCodePlanZurueck = "2304";
        public const string ctxCodePlanZurueckMit = "2305";
        public const string ctxDimRuhe = "752";
        public const string ctxDimRuheVor = "751";
        public const string ctxDRMPass = "9200";
        public const string ctxDRMRead = "6800";
        public const string ctxDrmRuhe = "9000";
        public const string ctxDrmRuhetextTimeout = "9100";
        public const string ctxDRMWrite = "6900";
        public const string ctxECCardData = "804";
        public const string ctxECCardKennung = "801";
        public const string ctxECCardKontakte = "803";
        public const string ctxECCardNr = "802";
        public const string ctxECCardSchleusen = "806";
        public const string ctxECCardText = "805";
        public const string ctxECCardZG = "807";
        public const string ctxECCodeCode = "852";
        public const string ctxECCodeData = "853";
        public const string ctxECCodeKontakte = "851";
        public const string ctxECCodeSchleusen = "855";
        public const string ctxECCodeText = "854";
        public const string ctxECCodeZG = "856";
        public const string ctxECDoorExtRuf = "904";
        public const string ctxECDoorKontakteExt = "903";
        public const string ctxECDoorKontakteInt = "902";
        public const string ctxECSchleuseMaster = "953";
        public const string ctxECSchleuseNr = "951";
        public const string ctxECSchleuseSlave = "952";
        public const string ctxECSetupFPM = "9900";
        public const string ctxECSetupLG = "1002";
        public const string ctxECSetupName = "1004";
        public const string ctxECSetupPWD = "1001";
        public const string ctxECSetupSperr = "1003";
        public const string ctxECXListEnterFinger = "6100";
        public const string ctxECZeitO = "1052";
        public const string ctxECZeitS = "1053";
        public const string ctxExtRufBtnCancel = "2503";
        public const string ctxExtRufBtnNoRuf = "2505";
        public const string ctxExtRufBtnRuf = "2504";
        public const string ctxExtRufRCEin = "2502";
        public const string ctxExtRufSNamen = "2501";
        public const string ctxFPM = "7200";
        public const string ctxFPM_Kennziffer = "10300";
        public const string ctxFPM_Sicherheit = "10100";
        public const string ctxFPM_Speicher = "10000";
        public const string ctxFPM_Update = "10200";
        public const string ctxFrmCheckPWDBtnCancel = "2653";
        public const string ctxFrmCheckPWDBtnHelp = "2654";
        public const string ctxFrmCheckPWDBtnOk = "2652";
        public const string ctxFrmCheckPWDPWD = "2651";
        public const string ctxFrmFixLogNrCancel = "604";
        public const string ctxFrmFixLogNrEin = "602";
        public const string ctxFrmFixLogNrHilfe = "605";
        public const string ctxFrmFixLogNrOk = "603";
        public const string ctxFrmFixLogNrServ = "601";
        public const string ctxFrmSetPWDBtnCancel = "2605";
        public const string ctxFrmSetPWDBtnHelp = "2606";
        public const string ctxFrmSetPWDBtnOk = "2604";
        public const string ctxFrmSetPWDNewPWD = "2602";
        public const string ctxFrmSetPWDOldPWD = "2601";
        public const string ctxFrmSetPWDUsePWD = "2600";
        public const string ctxFrmSetPWDWdhPWD = "2603";
        public const string ctxGListeBIM = "1107";
        public const string ctxGListeEC = "1103";
        public const string ctxGListeRC = "1104";
        public const string ctxGListeT18 = "1106";
        public const string ctxKndAnspDaten = "1151";
        public const string ctxKndData = "1153";
        public const string ctxKndGrid = "1154";
        public const string ctxKndKndDaten = "1152";
        public const string ctxKonfBusCancel = "2053";
        public const string ctxKonfBusHilfe = "2054";
        public const string ctxKonfBusOk = "2052";
        public const string ctxKonfBusPort = "2051";
        public const string ctxPrintBtnCancel = "2155";
        public const string ctxPrintBtnHilfe = "2156";
        public const string ctxPrintBtnPrint = "2153";
        public const string ctxPrintBtnPrintPreview = "2152";
        public const string ctxPrintBtnPrintSetup = "2154";
        public const string ctxPrintWhat = "2151";
        public const string ctxProjAktKnd = "1201";
        public const string ctxProjData = "1202";
        public const string ctxProjGrid = "1203";
        public const string ctxProjKndGrid = "1205";
        public const string ctxProjProjDaten = "1204";
        public const string ctxBRIVOTO602Menu = "5000";
        public const string ctxBRIVOTO602Symb = "202";
        public const string ctxBRIVOTO602What = "200";
        public const string ctxBRIVOTOFrmBusL = "500";
        public const string ctxBRIVOTOFrmBusS = "550";
        public const string ctxBRIVOTOFrmChipL = "650";
        public const string ctxBRIVOTOFrmChipS = "700";
        public const string ctxBRIVOTOFrmDiag = "1250";
        public const string ctxBRIVOTOFrmDIM = "750";
        public const string ctxBRIVOTOFrmDRM = "5500";
        public const string ctxBRIVOTOFrmECCard = "800";
        public const string ctxBRIVOTOFrmECCode = "850";
        public const string ctxBRIVOTOFrmECFinger = "5800";
        public const string ctxBRIVOTOFrmECOTast = "900";
        public const string ctxBRIVOTOFrmECOZeit = "1050";
        public const string ctxBRIVOTOFrmECSchl = "950";
        public const string ctxBRIVOTOFrmECSetup = "1000";
        public const string ctxBRIVOTOFrmGListe = "1100";
        public const string ctxBRIVOTOFrmKnd = "1150";
        public const string ctxBRIVOTOFrmProj = "1200";
        public const string ctxBRIVOTOFrmRC = "1300";
        public const string ctxBRIVOTOFrmRCDRM = "5700";
        public const string ctxBRIVOTOFrmRCSetup = "2450";
        public const string ctxBRIVOTOFrmRCSetupDRM = "5600";
        public const string ctxBRIVOTOFrmSName = "1350";
        public const string ctxBRIVOTOFrmTName = "1950";
        public const string ctxRCDiagAllg = "1252";
        public const string ctxRCDiagChip = "1253";
        public const string ctxRCDiagRC = "1251";
        public const string ctxRCEinData = "1301";
        public const string ctxRCEinDIM = "1305";
        public const string ctxRCEinLogAdr = "1303";
        public const string ctxRCEinSort = "1302";
        public const string ctxRCEinZ12 = "1306";
        public const string ctxRCEinZ34 = "1307";
        public const string ctxRCPlanBtnZurueck = "2351";
        public const string ctxRCPlanBtnZurueckMit = "2352";
        public const string ctxRCPlanData = "2353";
        public const string ctxRCPlanGrid = "2354";
        public const string ctxRCPlanSort = "2355";
        public const string ctxRCSetupAnlagenArt = "2453";
        public const string ctxRCSetupFkt = "2451";
        public const string ctxRCSetupLand = "2452";
        public const string ctxRCStdTxtCancel = "2004";
        public const string ctxRCStdTxtOk = "2003";
        public const string ctxReadCardBtnEnde = "2401";
        public const string ctxReadCardBtnHilfe = "2402";
        public const string ctxReadCardBtnStart = "2403";
        public const string ctxReadCardBtnStop = "2404";
        public const string ctxReadCardELM = "2405";
        public const string ctxReadCardGrid = "2406";
        public const string ctxReadCardMsg = "2407";
        public const string ctxReadCardNr = "2408";
        public const string ctxReadCardText = "2409";
        public const string ctxReadFingerBtnEnde = "2421";
        public const string ctxReadFingerBtnStart = "2423";
        public const string ctxReadFingerBtnStop = "2424";
        public const string ctxReadFingerFPM = "2425";
        public const string ctxReadFingerNr = "2428";
        public const string ctxReadFingerText = "2429";
        public const string Finger_einlesen = "2415";
        public const string ctxSNameData = "1356";
        public const string ctxSNameDIM = "1353";
        public const string ctxSNameLogAdr = "1351";
        public const string ctxSNameZ12 = "1354";
        public const string ctxSNameZ34 = "1355";
        public const string ctxSuchenBtnCancel = "2204";
        public const string ctxSuchenBtnHilfe = "2205";
        public const string ctxSuchenBtnSuchen = "2203";
        public const string ctxSuchenIn = "2202";
        public const string ctxSuchenNach = "2201";
        public const string ctxTNameDef = "1951";
        public const string ctxVaBusGeDRM = "5100";
        public const string Inhalt = "9500";

        public enum LogLevel
        {
            //keine Einschränkung -> alles loggen
            ShowAll,
            /// <summary>
            /// With ShowAll first, the levels run from 0 to 4 in declaration order. Warining is
            /// spelled as it stands.
            /// </summary>
            Exception,
            Warining,
            Tele,
            Info
        }

        #region DRM/RC Bereich

        /// <summary>
        /// ProjectCommandFunktion numbers its members 0–3 in order, so
        /// default(ProjectCommandFunktion) is Load.
        /// </summary>
        public enum ProjectCommandFunktion
        {
            Load,
            Save,
            SaveAs,
            Close
        }




        /// <summary>
        /// Eintragsart des Eintrages Anzeigen der in KTable ist.
        /// </summary>
        public enum EintragsArt
        {
            dimService,
            rc_dim_drm
        }

        /// <summary>
        /// Alle is the last member (value 9), so an unassigned field of this type reads as
        /// logische_Nummer, not Alle.
        /// </summary>
        public enum OverallSearchKritENUM
        {
            logische_Nummer,
            Zeile1Vor,
            Zeile2Vor,
            Zeile1Nach,
            Zeile2Nach,
            Codenummer,
            FingerCode,
            Kartenkennung,
            Beschreibung,
            Alle
        }
        #endregion

        #region typedes enums
        /// <summary>
        /// Art der angezeigten Warnungen
        /// </summary>
        public enum TypeMessageBox
        {
            /// <summary>
            /// Info is value 0, the default, and FATALError is 4. The declaration order runs from
            /// least to most severe.
            /// </summary>
            Info,
            Tele,
            Warnung,
            Error,
            FATALError
        }



        public enum XMLTypes
        {
            defaultXML,
            tempXML,
            orginalXML
        }

        public enum TextColor
        {
            red,
            green,
            lightGreen,
            darkRed,
            black
        }

        #endregion

        #region JobThreads Enums and Ranges

        /// <summary>
        /// BGThreadPriority starts at 1, like the bus-system enum, so 0 is not a named member and
        /// is what an unassigned field holds.
        /// </summary>
        public enum BGThreadPriority
        {
            Normal = 1,

            High = 2,

            Realtime = 3

        }

        /// <summary>
        /// The values run from 0 to 23 with no duplicates. R_DIM is declared near the end, but its
        /// explicit value 2 fills the gap left between W_Geräteliste (1) and W_DIM (3).
        /// </summary>
        public enum GBMethodType
        {
            R_GeräteListe = 0,
            W_Geräteliste = 1,

            W_DIM = 3,

            R_DRM = 4,
            W_DRM = 5,

            R_RC = 6,
            W_RC = 7,
            W_EC = 8,
            R_EC = 9,
            R_ECSetup = 10,
            W_ECSetup = 11,
            R_ECFPM = 12,
            R_ECELM = 13,
            W_FPMSync = 14,
            W_FPM = 15,
            W_ECELM = 16,
            Suche_DRM = 17,
            Suche_EC = 18,
            Suche_FPM = 19,
            Suche_ELM = 20,
            Reset_FPMs = 21,
            W_ECSetup_OhneReset = 22,
            R_DIM = 2,
            Update_FPM = 23
        }

        #endregion

        #region FirewareENums
        public enum LEDBeleuchtungsZustand
        {
            /// <summary>
            /// LEDBeleuchtungsZustand takes explicit values 0 to 4, with none as the default 0.
            /// </summary>
            none = 0,
            kRedOn = 1,
            kRedFlash = 2,
            kGreenFlash2 = 3,
            kRedOff = 4,
        }
        #endregion

        #region EC-emums

        public enum UserMode
        {
            /// <summary>
            /// Janitor is the first member (0), so default(UserMode) is Janitor, not None. An
            /// unassigned UserMode field holds Janitor.
            /// </summary>
            Janitor,

            /// <summary>
            /// Lesen und schreiben
            /// </summary>
            Installateur,

            Expert,

            None
        }

        public enum BusactionImageAnzeige
        {
            /// <summary>
            /// NONE is first here, so a field that is never assigned shows no image.
            /// </summary>
            NONE,CROSS,HOOK
        }

        public enum BuidState
        {
            debug,
            Release,
            Beta
        }

        /// <summary>
        /// Ergebnis des Sendens in SendAndReceiveReturn.SendStatus
        /// </summary>
        public static class SendErgebnis
        {
            /// <summary>
            /// Both result classes expose 0 as success. The values are ushort consts, so they
            /// compare directly with ushort status fields without a cast.
            /// </summary>
            public const ushort SENDEN_ERFOLGREICH = 0;
        }

        /// <summary>
        /// Ergebnis des Empfangens in SendAndReceiveReturn.ReceiveStatus
        /// </summary>
        public static class RecieveErgebnis
        {
            public const ushort EMPFANGEN_ERFOLGREICH = 0;
        }

        /// <summary>
        /// Status eines gesendeten Telegramms: 0 = gesendet (Broadcast), 6 = vom Gerät quittiert,
        /// ohne Antworttelegramm
        /// </summary>
        public enum ESendTelegramStatus
        {
            sendOk = 0,
            sendNoResponse = 6
        }

        /// <summary>
        /// Status des Empfangens in SendAndReceiveReturn.ReceiveStatus
        /// </summary>
        public enum ERecieveTelegrammStatus
        {
            emfpangOk = 0
        }

        /// <summary>
        /// Befehle an die FPM. Der Code zeigt den Wert von DefaultSettings nicht; gewählt ist 0x70,
        /// neben der Datenbankpflege (0x71 komprimieren).
        /// </summary>
        public enum FPMBefehle
        {
            DefaultSettings = 0x70
        }

        #endregion

        #region FPM firmwere
      
    

        /// <summary>
        /// VisibilityTypes numbers Visible, Hidden and Collapsed 0 to 2, in that order.
        /// </summary>
        public enum VisibilityTypes
        {
            Visible,
            Hidden,
            Collapsed
        }

        #endregion
        #endregion
    }
}
