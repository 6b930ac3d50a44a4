namespace ZalnoZo.Resources {
    /// <summary>
    ///   Eine stark typisierte Ressourcenklasse, um lokalisierte Zeichenfolgen usw. zu suchen.
    /// </summary>
    // Diese Klasse wurde von der StronglyTypedResourceBuilder automatisch generiert
    // -Klasse über ein Tool wie ResGen oder Visual Studio generiert.
    // Um einen Member hinzuzufügen oder zu entfernen, bearbeiten Sie die .ResX-Datei und führen dann ResGen
    // mit der /str-Option erneut aus, oder Sie erstellen Ihr VS-Projekt neu.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Informessages {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Informessages() {
        }
        
        /// <summary>
        ///   Gibt die zwischengespeicherte ResourceManager-Instanz zurück, die von dieser Klasse verwendet wird.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ZalnoZo.Resources.Informessages", typeof(Informessages).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Überschreibt die CurrentUICulture-Eigenschaft des aktuellen Threads für alle
        ///   Ressourcenzuordnungen mit dieser stark typisierten Ressourcenklasse.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string ADRESSE {
            get {
                return ResourceManager.GetString("ADRESSE", resourceCulture);
            }
        }
        
        public static string AnlegenTestTabellenFehler {
            get {
                return ResourceManager.GetString("AnlegenTestTabellenFehler", resourceCulture);
            }
        }
        
        public static string castStringToHexError {
            get {
                return ResourceManager.GetString("castStringToHexError", resourceCulture);
            }
        }
        
        public static string ChangeLangugeInfo {
            get {
                return ResourceManager.GetString("ChangeLangugeInfo", resourceCulture);
            }
        }
        
        public static string CommandControllerInitializeError {
            get {
                return ResourceManager.GetString("CommandControllerInitializeError", resourceCulture);
            }
        }
        
        public static string CRCTemplastesUnterschiedError {
            get {
                return ResourceManager.GetString("CRCTemplastesUnterschiedError", resourceCulture);
            }
        }
        
        public static string CRCTemplastesUnterschiedErrorLänge {
            get {
                return ResourceManager.GetString("CRCTemplastesUnterschiedErrorLänge", resourceCulture);
            }
        }
        
        public static string d {
            get {
                return ResourceManager.GetString("d", resourceCulture);
            }
        }
        
        public static string DIMFUNKHinweis {
            get {
                return ResourceManager.GetString("DIMFUNKHinweis", resourceCulture);
            }
        }
        
        public static string DrippleB1 {
            get {
                return ResourceManager.GetString("DrippleB1", resourceCulture);
            }
        }
        
        public static string DrippleB2 {
            get {
                return ResourceManager.GetString("DrippleB2", resourceCulture);
            }
        }
        
        public static string DrippleB3 {
            get {
                return ResourceManager.GetString("DrippleB3", resourceCulture);
            }
        }
        
        public static string DRM_DATENDATEIERROR {
            get {
                return ResourceManager.GetString("DRM_DATENDATEIERROR", resourceCulture);
            }
        }
        
        public static string DRM_KONFIGDATEIERROR {
            get {
                return ResourceManager.GetString("DRM_KONFIGDATEIERROR", resourceCulture);
            }
        }
        
        public static string DRMDIM1 {
            get {
                return ResourceManager.GetString("DRMDIM1", resourceCulture);
            }
        }
        
        public static string DRMDIM3 {
            get {
                return ResourceManager.GetString("DRMDIM3", resourceCulture);
            }
        }
        
        public static string DRMDIMELMFPMMAXINCODE {
            get {
                return ResourceManager.GetString("DRMDIMELMFPMMAXINCODE", resourceCulture);
            }
        }
        
        public static string DRMDIMELMFPMMAXINEinträge {
            get {
                return ResourceManager.GetString("DRMDIMELMFPMMAXINEinträge", resourceCulture);
            }
        }
        
        public static string DRMDIMELMFPMMAXINELM {
            get {
                return ResourceManager.GetString("DRMDIMELMFPMMAXINELM", resourceCulture);
            }
        }
        
        public static string DRMDIMELMFPMMAXINFO1 {
            get {
                return ResourceManager.GetString("DRMDIMELMFPMMAXINFO1", resourceCulture);
            }
        }
        
        public static string DRMDIMELMFPMMAXINFPM {
            get {
                return ResourceManager.GetString("DRMDIMELMFPMMAXINFPM", resourceCulture);
            }
        }
        
        public static string DRMDIMELMFPMMAXINService {
            get {
                return ResourceManager.GetString("DRMDIMELMFPMMAXINService", resourceCulture);
            }
        }
        
        public static string DRMLöschen {
            get {
                return ResourceManager.GetString("DRMLöschen", resourceCulture);
            }
        }
        
        public static string DRMLöschen1 {
            get {
                return ResourceManager.GetString("DRMLöschen1", resourceCulture);
            }
        }
        
        public static string DRMSpeicherzelle {
            get {
                return ResourceManager.GetString("DRMSpeicherzelle", resourceCulture);
            }
        }
        
        public static string DRMString {
            get {
                return ResourceManager.GetString("DRMString", resourceCulture);
            }
        }
        
        public static string DRMSuchen {
            get {
                return ResourceManager.GetString("DRMSuchen", resourceCulture);
            }
        }
        
        public static string E1 {
            get {
                return ResourceManager.GetString("E1", resourceCulture);
            }
        }
        
        public static string E2 {
            get {
                return ResourceManager.GetString("E2", resourceCulture);
            }
        }
        
        public static string E3 {
            get {
                return ResourceManager.GetString("E3", resourceCulture);
            }
        }
        
        public static string E4 {
            get {
                return ResourceManager.GetString("E4", resourceCulture);
            }
        }
        
        public static string E5 {
            get {
                return ResourceManager.GetString("E5", resourceCulture);
            }
        }
        
        public static string E6 {
            get {
                return ResourceManager.GetString("E6", resourceCulture);
            }
        }
        
        public static string E7 {
            get {
                return ResourceManager.GetString("E7", resourceCulture);
            }
        }
        
        public static string E8 {
            get {
                return ResourceManager.GetString("E8", resourceCulture);
            }
        }
        
        public static string E9 {
            get {
                return ResourceManager.GetString("E9", resourceCulture);
            }
        }
        
        public static string ECCreateTempFileError {
            get {
                return ResourceManager.GetString("ECCreateTempFileError", resourceCulture);
            }
        }
        
        public static string ECInfo1 {
            get {
                return ResourceManager.GetString("ECInfo1", resourceCulture);
            }
        }
        
        public static string ECKartenKennungKonvError {
            get {
                return ResourceManager.GetString("ECKartenKennungKonvError", resourceCulture);
            }
        }
        
        public static string ECKartenKennungKonvError1 {
            get {
                return ResourceManager.GetString("ECKartenKennungKonvError1", resourceCulture);
            }
        }
        
        public static string EINTRÄGESTRING {
            get {
                return ResourceManager.GetString("EINTRÄGESTRING", resourceCulture);
            }
        }
        
        public static string ErstelleCRCCompareString {
            get {
                return ResourceManager.GetString("ErstelleCRCCompareString", resourceCulture);
            }
        }
        
        public static string ExtractFPMKennungError {
            get {
                return ResourceManager.GetString("ExtractFPMKennungError", resourceCulture);
            }
        }
        
        public static string ExtractFPMUserError {
            get {
                return ResourceManager.GetString("ExtractFPMUserError", resourceCulture);
            }
        }
        
        public static string ExtractKartenKennungError {
            get {
                return ResourceManager.GetString("ExtractKartenKennungError", resourceCulture);
            }
        }
        
        public static string extractLogNumerError {
            get {
                return ResourceManager.GetString("extractLogNumerError", resourceCulture);
            }
        }
        
        public static string FATALERRORMESSASGE {
            get {
                return ResourceManager.GetString("FATALERRORMESSASGE", resourceCulture);
            }
        }
        
        public static string FingereinlesenUnterschied {
            get {
                return ResourceManager.GetString("FingereinlesenUnterschied", resourceCulture);
            }
        }
        
        public static string FirmwareFileNotFoundError {
            get {
                return ResourceManager.GetString("FirmwareFileNotFoundError", resourceCulture);
            }
        }
        
        public static string FirmwareFileNotFoundErrorIni {
            get {
                return ResourceManager.GetString("FirmwareFileNotFoundErrorIni", resourceCulture);
            }
        }
        
        public static string FirmwareprüfungString {
            get {
                return ResourceManager.GetString("FirmwareprüfungString", resourceCulture);
            }
        }
        
        public static string FlaschesPW {
            get {
                return ResourceManager.GetString("FlaschesPW", resourceCulture);
            }
        }
        
        public static string FPMBBSendFailError {
            get {
                return ResourceManager.GetString("FPMBBSendFailError", resourceCulture);
            }
        }
        
        public static string FPMDataNotRead {
            get {
                return ResourceManager.GetString("FPMDataNotRead", resourceCulture);
            }
        }
        
        public static string FPMECDataSync {
            get {
                return ResourceManager.GetString("FPMECDataSync", resourceCulture);
            }
        }
        
        public static string FPMECNotSincDataPunkt1 {
            get {
                return ResourceManager.GetString("FPMECNotSincDataPunkt1", resourceCulture);
            }
        }
        
        public static string FPMECNotSincDataPunkt2 {
            get {
                return ResourceManager.GetString("FPMECNotSincDataPunkt2", resourceCulture);
            }
        }
        
        public static string FPMECNotSincDataPunkt3 {
            get {
                return ResourceManager.GetString("FPMECNotSincDataPunkt3", resourceCulture);
            }
        }
        
        public static string FPMECNotSincDataPunkt4 {
            get {
                return ResourceManager.GetString("FPMECNotSincDataPunkt4", resourceCulture);
            }
        }
        
        public static string FPMECNotSincDataZeile1 {
            get {
                return ResourceManager.GetString("FPMECNotSincDataZeile1", resourceCulture);
            }
        }
        
        public static string FPMECNotSincDataZeile2 {
            get {
                return ResourceManager.GetString("FPMECNotSincDataZeile2", resourceCulture);
            }
        }
        
        public static string FPMKennzifferDATENLESEN {
            get {
                return ResourceManager.GetString("FPMKennzifferDATENLESEN", resourceCulture);
            }
        }
        
        public static string FPMReadUnbekannt {
            get {
                return ResourceManager.GetString("FPMReadUnbekannt", resourceCulture);
            }
        }
        
        public static string FPMString {
            get {
                return ResourceManager.GetString("FPMString", resourceCulture);
            }
        }
        
        public static string FPMSyncFolgeFehlerInfo {
            get {
                return ResourceManager.GetString("FPMSyncFolgeFehlerInfo", resourceCulture);
            }
        }
        
        public static string FPMSynchroInfoNachricht {
            get {
                return ResourceManager.GetString("FPMSynchroInfoNachricht", resourceCulture);
            }
        }
        
        public static string FPMSynchroInfoNachrichtOhneFrage {
            get {
                return ResourceManager.GetString("FPMSynchroInfoNachrichtOhneFrage", resourceCulture);
            }
        }
        
        public static string FPMSyncKeinMaster {
            get {
                return ResourceManager.GetString("FPMSyncKeinMaster", resourceCulture);
            }
        }
        
        public static string FPMSyncResetInfo {
            get {
                return ResourceManager.GetString("FPMSyncResetInfo", resourceCulture);
            }
        }
        
        public static string FPMWriteCRCNotCheckInfo {
            get {
                return ResourceManager.GetString("FPMWriteCRCNotCheckInfo", resourceCulture);
            }
        }
        
        public static string FPMWriteKeinMaster {
            get {
                return ResourceManager.GetString("FPMWriteKeinMaster", resourceCulture);
            }
        }
        
        public static string GeräteNotProgError1 {
            get {
                return ResourceManager.GetString("GeräteNotProgError1", resourceCulture);
            }
        }
        
        public static string GeräteNotProgError2 {
            get {
                return ResourceManager.GetString("GeräteNotProgError2", resourceCulture);
            }
        }
        
        public static string GList1 {
            get {
                return ResourceManager.GetString("GList1", resourceCulture);
            }
        }
        
        public static string HELPERS1 {
            get {
                return ResourceManager.GetString("HELPERS1", resourceCulture);
            }
        }
        
        public static string HELPERS2 {
            get {
                return ResourceManager.GetString("HELPERS2", resourceCulture);
            }
        }
        
        public static string HilfeTexteLesenFehlerMeldung {
            get {
                return ResourceManager.GetString("HilfeTexteLesenFehlerMeldung", resourceCulture);
            }
        }
        
        public static string HLError {
            get {
                return ResourceManager.GetString("HLError", resourceCulture);
            }
        }
        
        public static string HLInfo {
            get {
                return ResourceManager.GetString("HLInfo", resourceCulture);
            }
        }
        
        public static string HLQuestion {
            get {
                return ResourceManager.GetString("HLQuestion", resourceCulture);
            }
        }
        
        public static string HLWarning {
            get {
                return ResourceManager.GetString("HLWarning", resourceCulture);
            }
        }
        
        public static string HP1 {
            get {
                return ResourceManager.GetString("HP1", resourceCulture);
            }
        }
        
        public static string ImportArchiveError {
            get {
                return ResourceManager.GetString("ImportArchiveError", resourceCulture);
            }
        }
        
        public static string ImportErrorArchiveContent {
            get {
                return ResourceManager.GetString("ImportErrorArchiveContent", resourceCulture);
            }
        }
        
        public static string ImportErrorCustomer {
            get {
                return ResourceManager.GetString("ImportErrorCustomer", resourceCulture);
            }
        }
        
        public static string ImportErrorGeneral {
            get {
                return ResourceManager.GetString("ImportErrorGeneral", resourceCulture);
            }
        }
        
        public static string ImportErrorOpen {
            get {
                return ResourceManager.GetString("ImportErrorOpen", resourceCulture);
            }
        }
        
        public static string ImportErrorProject {
            get {
                return ResourceManager.GetString("ImportErrorProject", resourceCulture);
            }
        }
        
        public static string ImportErrorSpecialist {
            get {
                return ResourceManager.GetString("ImportErrorSpecialist", resourceCulture);
            }
        }
        
        public static string ImportFinishedWithErrors {
            get {
                return ResourceManager.GetString("ImportFinishedWithErrors", resourceCulture);
            }
        }
        
        public static string ImportMaxElmCards {
            get {
                return ResourceManager.GetString("ImportMaxElmCards", resourceCulture);
            }
        }
        
        public static string ImportMaxFpmFingers {
            get {
                return ResourceManager.GetString("ImportMaxFpmFingers", resourceCulture);
            }
        }
        
        public static string ImportNote {
            get {
                return ResourceManager.GetString("ImportNote", resourceCulture);
            }
        }
        
        public static string ImportUnzipError {
            get {
                return ResourceManager.GetString("ImportUnzipError", resourceCulture);
            }
        }
        
        public static string InforFingerEinlesenFPMNotMaster {
            get {
                return ResourceManager.GetString("InforFingerEinlesenFPMNotMaster", resourceCulture);
            }
        }
        
        public static string LeseConfigErr {
            get {
                return ResourceManager.GetString("LeseConfigErr", resourceCulture);
            }
        }
        
        public static string MaxiAnzahlEinträge {
            get {
                return ResourceManager.GetString("MaxiAnzahlEinträge", resourceCulture);
            }
        }
        
        public static string N1KeineDoppelbelegungHinweis {
            get {
                return ResourceManager.GetString("N1KeineDoppelbelegungHinweis", resourceCulture);
            }
        }
        
        public static string O1 {
            get {
                return ResourceManager.GetString("O1", resourceCulture);
            }
        }
        
        public static string OutPutTextFPMResetInfo {
            get {
                return ResourceManager.GetString("OutPutTextFPMResetInfo", resourceCulture);
            }
        }
        
        public static string PM1 {
            get {
                return ResourceManager.GetString("PM1", resourceCulture);
            }
        }
        
        public static string PM10 {
            get {
                return ResourceManager.GetString("PM10", resourceCulture);
            }
        }
        
        public static string PM2 {
            get {
                return ResourceManager.GetString("PM2", resourceCulture);
            }
        }
        
        public static string PM3 {
            get {
                return ResourceManager.GetString("PM3", resourceCulture);
            }
        }
        
        public static string PM4 {
            get {
                return ResourceManager.GetString("PM4", resourceCulture);
            }
        }
        
        public static string PM5 {
            get {
                return ResourceManager.GetString("PM5", resourceCulture);
            }
        }
        
        public static string PM6 {
            get {
                return ResourceManager.GetString("PM6", resourceCulture);
            }
        }
        
        public static string PM7 {
            get {
                return ResourceManager.GetString("PM7", resourceCulture);
            }
        }
        
        public static string PM8 {
            get {
                return ResourceManager.GetString("PM8", resourceCulture);
            }
        }
        
        public static string PM9 {
            get {
                return ResourceManager.GetString("PM9", resourceCulture);
            }
        }
        
        public static string PWÄnderungInfoNuralsAdmin {
            get {
                return ResourceManager.GetString("PWÄnderungInfoNuralsAdmin", resourceCulture);
            }
        }
        
        public static string RCNichtBelegtHinweisEintrag {
            get {
                return ResourceManager.GetString("RCNichtBelegtHinweisEintrag", resourceCulture);
            }
        }
        
        public static string RCNichtBelegtHinweisServicename {
            get {
                return ResourceManager.GetString("RCNichtBelegtHinweisServicename", resourceCulture);
            }
        }
        
        public static string RCSuchen {
            get {
                return ResourceManager.GetString("RCSuchen", resourceCulture);
            }
        }
        
        public static string ReadFromBusObjectArrayposE3 {
            get {
                return ResourceManager.GetString("ReadFromBusObjectArrayposE3", resourceCulture);
            }
        }
        
        public static string ReadFromBusObjectArraySizeE4 {
            get {
                return ResourceManager.GetString("ReadFromBusObjectArraySizeE4", resourceCulture);
            }
        }
        
        public static string ReadFromBusObjectE1 {
            get {
                return ResourceManager.GetString("ReadFromBusObjectE1", resourceCulture);
            }
        }
        
        public static string ReadFromBusObjectOffsettE6 {
            get {
                return ResourceManager.GetString("ReadFromBusObjectOffsettE6", resourceCulture);
            }
        }
        
        public static string ReadFromBusObjectReadCharsE5 {
            get {
                return ResourceManager.GetString("ReadFromBusObjectReadCharsE5", resourceCulture);
            }
        }
        
        public static string ReadFromBusObjectTelelängeE2 {
            get {
                return ResourceManager.GetString("ReadFromBusObjectTelelängeE2", resourceCulture);
            }
        }
        
        public static string SchleusenAuswahlFehlerDoppel {
            get {
                return ResourceManager.GetString("SchleusenAuswahlFehlerDoppel", resourceCulture);
            }
        }
        
        public static string SecLevelChange {
            get {
                return ResourceManager.GetString("SecLevelChange", resourceCulture);
            }
        }
        
        public static string SecLevelChangeNewLevel {
            get {
                return ResourceManager.GetString("SecLevelChangeNewLevel", resourceCulture);
            }
        }
        
        public static string SecurErr1 {
            get {
                return ResourceManager.GetString("SecurErr1", resourceCulture);
            }
        }
        
        public static string SecurErr2 {
            get {
                return ResourceManager.GetString("SecurErr2", resourceCulture);
            }
        }
        
        public static string SecurErrExpert {
            get {
                return ResourceManager.GetString("SecurErrExpert", resourceCulture);
            }
        }
        
        public static string SecurInfoExpert {
            get {
                return ResourceManager.GetString("SecurInfoExpert", resourceCulture);
            }
        }
        
        public static string SetFPMtoDefaultInfo {
            get {
                return ResourceManager.GetString("SetFPMtoDefaultInfo", resourceCulture);
            }
        }
        
        public static string String1 {
            get {
                return ResourceManager.GetString("String1", resourceCulture);
            }
        }
        
        public static string UnerwartetFehlerBeiFunktionString {
            get {
                return ResourceManager.GetString("UnerwartetFehlerBeiFunktionString", resourceCulture);
            }
        }
        
        public static string VA1 {
            get {
                return ResourceManager.GetString("VA1", resourceCulture);
            }
        }
        
        public static string VA10 {
            get {
                return ResourceManager.GetString("VA10", resourceCulture);
            }
        }
        
        public static string VA11 {
            get {
                return ResourceManager.GetString("VA11", resourceCulture);
            }
        }
        
        public static string VA12 {
            get {
                return ResourceManager.GetString("VA12", resourceCulture);
            }
        }
        
        public static string VA13 {
            get {
                return ResourceManager.GetString("VA13", resourceCulture);
            }
        }
        
        public static string VA14 {
            get {
                return ResourceManager.GetString("VA14", resourceCulture);
            }
        }
        
        public static string VA15 {
            get {
                return ResourceManager.GetString("VA15", resourceCulture);
            }
        }
        
        public static string VA16 {
            get {
                return ResourceManager.GetString("VA16", resourceCulture);
            }
        }
        
        public static string VA17 {
            get {
                return ResourceManager.GetString("VA17", resourceCulture);
            }
        }
        
        public static string VA18 {
            get {
                return ResourceManager.GetString("VA18", resourceCulture);
            }
        }
        
        public static string VA19 {
            get {
                return ResourceManager.GetString("VA19", resourceCulture);
            }
        }
        
        public static string VA2 {
            get {
                return ResourceManager.GetString("VA2", resourceCulture);
            }
        }
        
        public static string VA20 {
            get {
                return ResourceManager.GetString("VA20", resourceCulture);
            }
        }
        
        public static string VA21 {
            get {
                return ResourceManager.GetString("VA21", resourceCulture);
            }
        }
        
        public static string VA22 {
            get {
                return ResourceManager.GetString("VA22", resourceCulture);
            }
        }
        
        public static string VA23 {
            get {
                return ResourceManager.GetString("VA23", resourceCulture);
            }
        }
        
        public static string VA24 {
            get {
                return ResourceManager.GetString("VA24", resourceCulture);
            }
        }
        
        public static string VA25 {
            get {
                return ResourceManager.GetString("VA25", resourceCulture);
            }
        }
        
        public static string VA26 {
            get {
                return ResourceManager.GetString("VA26", resourceCulture);
            }
        }
        
        public static string VA3 {
            get {
                return ResourceManager.GetString("VA3", resourceCulture);
            }
        }
        
        public static string VA4 {
            get {
                return ResourceManager.GetString("VA4", resourceCulture);
            }
        }
        
        public static string VA5 {
            get {
                return ResourceManager.GetString("VA5", resourceCulture);
            }
        }
        
        public static string VA6 {
            get {
                return ResourceManager.GetString("VA6", resourceCulture);
            }
        }
        
        public static string VA7 {
            get {
                return ResourceManager.GetString("VA7", resourceCulture);
            }
        }
        
        public static string VA8 {
            get {
                return ResourceManager.GetString("VA8", resourceCulture);
            }
        }
        
        public static string VA9 {
            get {
                return ResourceManager.GetString("VA9", resourceCulture);
            }
        }
        
        public static string VABUS_CANT_RESET {
            get {
                return ResourceManager.GetString("VABUS_CANT_RESET", resourceCulture);
            }
        }
        
        public static string VABUS_DELETEDEVICE_INFO {
            get {
                return ResourceManager.GetString("VABUS_DELETEDEVICE_INFO", resourceCulture);
            }
        }
        
        public static string VABUS_DELETEDEVICE_INFO_Daten {
            get {
                return ResourceManager.GetString("VABUS_DELETEDEVICE_INFO_Daten", resourceCulture);
            }
        }
        
        public static string VABUS_DELETEDEVICE_INFO_ERROR_DATA {
            get {
                return ResourceManager.GetString("VABUS_DELETEDEVICE_INFO_ERROR_DATA", resourceCulture);
            }
        }
        
        public static string VABUS_DELETEDEVICE_INFO_ERROR_KON {
            get {
                return ResourceManager.GetString("VABUS_DELETEDEVICE_INFO_ERROR_KON", resourceCulture);
            }
        }
        
        public static string VABUS_DELETEDEVICE_INFO_ERROR_Konf {
            get {
                return ResourceManager.GetString("VABUS_DELETEDEVICE_INFO_ERROR_Konf", resourceCulture);
            }
        }
        
        public static string VABUS_DELETEDEVICE_INFO1 {
            get {
                return ResourceManager.GetString("VABUS_DELETEDEVICE_INFO1", resourceCulture);
            }
        }
        
        public static string VABUS_DEVICE_DISCONNECTED {
            get {
                return ResourceManager.GetString("VABUS_DEVICE_DISCONNECTED", resourceCulture);
            }
        }
        
        public static string VABUS_ECPW_INFO {
            get {
                return ResourceManager.GetString("VABUS_ECPW_INFO", resourceCulture);
            }
        }
        
        public static string VABUS_ECSPEICHERZELLE {
            get {
                return ResourceManager.GetString("VABUS_ECSPEICHERZELLE", resourceCulture);
            }
        }
        
        public static string VABUS_OUTCONFIG_ERROR {
            get {
                return ResourceManager.GetString("VABUS_OUTCONFIG_ERROR", resourceCulture);
            }
        }
        
        public static string VABUS_PROG_DATA {
            get {
                return ResourceManager.GetString("VABUS_PROG_DATA", resourceCulture);
            }
        }
        
        public static string VABUS_PROG_DRM {
            get {
                return ResourceManager.GetString("VABUS_PROG_DRM", resourceCulture);
            }
        }
        
        public static string VABUS_PROG_DRMProgrammieren1 {
            get {
                return ResourceManager.GetString("VABUS_PROG_DRMProgrammieren1", resourceCulture);
            }
        }
        
        public static string VABUS_PROG_INFO_TELEGRAMMString {
            get {
                return ResourceManager.GetString("VABUS_PROG_INFO_TELEGRAMMString", resourceCulture);
            }
        }
        
        public static string VABUS_PROG_KONFIG {
            get {
                return ResourceManager.GetString("VABUS_PROG_KONFIG", resourceCulture);
            }
        }
        
        public static string VABUS_PROGDEVICE_DATA {
            get {
                return ResourceManager.GetString("VABUS_PROGDEVICE_DATA", resourceCulture);
            }
        }
        
        public static string VABUS_PROGDEVICE_DEVICE {
            get {
                return ResourceManager.GetString("VABUS_PROGDEVICE_DEVICE", resourceCulture);
            }
        }
        
        public static string VABUS_PROGDEVICE_DEVICE_ERROR {
            get {
                return ResourceManager.GetString("VABUS_PROGDEVICE_DEVICE_ERROR", resourceCulture);
            }
        }
        
        public static string VABUS_PROGDEVICE_KONF {
            get {
                return ResourceManager.GetString("VABUS_PROGDEVICE_KONF", resourceCulture);
            }
        }
        
        public static string VABUS_PROGDEVICE_KONFDATA {
            get {
                return ResourceManager.GetString("VABUS_PROGDEVICE_KONFDATA", resourceCulture);
            }
        }
        
        public static string VABUS_PROGDEVICE1 {
            get {
                return ResourceManager.GetString("VABUS_PROGDEVICE1", resourceCulture);
            }
        }
        
        public static string VABUS_RCINDEX_WRONG {
            get {
                return ResourceManager.GetString("VABUS_RCINDEX_WRONG", resourceCulture);
            }
        }
        
        public static string VABUS_RCINDEX_WRONG1 {
            get {
                return ResourceManager.GetString("VABUS_RCINDEX_WRONG1", resourceCulture);
            }
        }
        
        public static string VABUS_RCINDEX_WRONG2 {
            get {
                return ResourceManager.GetString("VABUS_RCINDEX_WRONG2", resourceCulture);
            }
        }
        
        public static string VABUS_RCINDEX_WRONG3 {
            get {
                return ResourceManager.GetString("VABUS_RCINDEX_WRONG3", resourceCulture);
            }
        }
        
        public static string VABUS_READRC_TEMPFILE_51_ERROR {
            get {
                return ResourceManager.GetString("VABUS_READRC_TEMPFILE_51_ERROR", resourceCulture);
            }
        }
        
        public static string VABUS_SEND_ERROR_ANSWER {
            get {
                return ResourceManager.GetString("VABUS_SEND_ERROR_ANSWER", resourceCulture);
            }
        }
        
        public static string VABUS_SEND_ERROR_ANSWERWRONG {
            get {
                return ResourceManager.GetString("VABUS_SEND_ERROR_ANSWERWRONG", resourceCulture);
            }
        }
        
        public static string VABUS_SEND_ERROR_QUIT {
            get {
                return ResourceManager.GetString("VABUS_SEND_ERROR_QUIT", resourceCulture);
            }
        }
        
        public static string VABUS_SUCHEGERAETE {
            get {
                return ResourceManager.GetString("VABUS_SUCHEGERAETE", resourceCulture);
            }
        }
        
        public static string VABUS_SUCHEGERÄTE__START {
            get {
                return ResourceManager.GetString("VABUS_SUCHEGERÄTE__START", resourceCulture);
            }
        }
        
        public static string VABUS_SUCHEGERÄTE_END {
            get {
                return ResourceManager.GetString("VABUS_SUCHEGERÄTE_END", resourceCulture);
            }
        }
        
        public static string VABUS_SUCHEGERÄTE_RUN {
            get {
                return ResourceManager.GetString("VABUS_SUCHEGERÄTE_RUN", resourceCulture);
            }
        }
        
        public static string VABUS_SUCHEGERÄTE1 {
            get {
                return ResourceManager.GetString("VABUS_SUCHEGERÄTE1", resourceCulture);
            }
        }
        
        public static string VABUS_SUCHEGERÄTE2 {
            get {
                return ResourceManager.GetString("VABUS_SUCHEGERÄTE2", resourceCulture);
            }
        }
        
        public static string VABUS_TELEGRAMMINFO_RECEIVE {
            get {
                return ResourceManager.GetString("VABUS_TELEGRAMMINFO_RECEIVE", resourceCulture);
            }
        }
        
        public static string VABUS_TELEGRAMMINFO_RECEIVE1 {
            get {
                return ResourceManager.GetString("VABUS_TELEGRAMMINFO_RECEIVE1", resourceCulture);
            }
        }
        
        public static string VABUS_TELEGRAMMINFO_SEND {
            get {
                return ResourceManager.GetString("VABUS_TELEGRAMMINFO_SEND", resourceCulture);
            }
        }
        
        public static string VABUS_TELEGRAMMINFO_SEND1 {
            get {
                return ResourceManager.GetString("VABUS_TELEGRAMMINFO_SEND1", resourceCulture);
            }
        }
        
        public static string VABUSAktuellKennzifferString {
            get {
                return ResourceManager.GetString("VABUSAktuellKennzifferString", resourceCulture);
            }
        }
        
        public static string VABUSCRCCheck {
            get {
                return ResourceManager.GetString("VABUSCRCCheck", resourceCulture);
            }
        }
        
        public static string VABUSCRCCheckFehler {
            get {
                return ResourceManager.GetString("VABUSCRCCheckFehler", resourceCulture);
            }
        }
        
        public static string VABUSCRCMitMasterVergleichFehler {
            get {
                return ResourceManager.GetString("VABUSCRCMitMasterVergleichFehler", resourceCulture);
            }
        }
        
        public static string VABUSCreateCRCMasterForSync {
            get {
                return ResourceManager.GetString("VABUSCreateCRCMasterForSync", resourceCulture);
            }
        }
        
        public static string VABUSDefaultIndexNumer {
            get {
                return ResourceManager.GetString("VABUSDefaultIndexNumer", resourceCulture);
            }
        }
        
        public static string VABUSDeleteAllFPMDataError {
            get {
                return ResourceManager.GetString("VABUSDeleteAllFPMDataError", resourceCulture);
            }
        }
        
        public static string VABUSDELETEDRM1 {
            get {
                return ResourceManager.GetString("VABUSDELETEDRM1", resourceCulture);
            }
        }
        
        public static string VABUSDELETEDRM2 {
            get {
                return ResourceManager.GetString("VABUSDELETEDRM2", resourceCulture);
            }
        }
        
        public static string VABUSDELETEDRM3 {
            get {
                return ResourceManager.GetString("VABUSDELETEDRM3", resourceCulture);
            }
        }
        
        public static string VABUSDELETEDRM4 {
            get {
                return ResourceManager.GetString("VABUSDELETEDRM4", resourceCulture);
            }
        }
        
        public static string VABUSDELETEDRM5 {
            get {
                return ResourceManager.GetString("VABUSDELETEDRM5", resourceCulture);
            }
        }
        
        public static string VABUSDELETEDRM6 {
            get {
                return ResourceManager.GetString("VABUSDELETEDRM6", resourceCulture);
            }
        }
        
        public static string VABUSDELETEDRM7 {
            get {
                return ResourceManager.GetString("VABUSDELETEDRM7", resourceCulture);
            }
        }
        
        public static string VABUSDELETEDRM8 {
            get {
                return ResourceManager.GetString("VABUSDELETEDRM8", resourceCulture);
            }
        }
        
        public static string VABUSDRMData {
            get {
                return ResourceManager.GetString("VABUSDRMData", resourceCulture);
            }
        }
        
        public static string VABUSDRMHeader1 {
            get {
                return ResourceManager.GetString("VABUSDRMHeader1", resourceCulture);
            }
        }
        
        public static string VABUSDRMHeader2 {
            get {
                return ResourceManager.GetString("VABUSDRMHeader2", resourceCulture);
            }
        }
        
        public static string VABUSDRMHeader3 {
            get {
                return ResourceManager.GetString("VABUSDRMHeader3", resourceCulture);
            }
        }
        
        public static string VABUSDRMHeader4 {
            get {
                return ResourceManager.GetString("VABUSDRMHeader4", resourceCulture);
            }
        }
        
        public static string VABUSDRMHeader6 {
            get {
                return ResourceManager.GetString("VABUSDRMHeader6", resourceCulture);
            }
        }
        
        public static string VABUSDRMHeader7 {
            get {
                return ResourceManager.GetString("VABUSDRMHeader7", resourceCulture);
            }
        }
        
        public static string VABUSDRMREAD1 {
            get {
                return ResourceManager.GetString("VABUSDRMREAD1", resourceCulture);
            }
        }
        
        public static string VABUSDRMREAD2 {
            get {
                return ResourceManager.GetString("VABUSDRMREAD2", resourceCulture);
            }
        }
        
        public static string VABUSDRMREADDATA1 {
            get {
                return ResourceManager.GetString("VABUSDRMREADDATA1", resourceCulture);
            }
        }
        
        public static string VABUSDRMSEARCH1 {
            get {
                return ResourceManager.GetString("VABUSDRMSEARCH1", resourceCulture);
            }
        }
        
        public static string VABUSDRMUNDRCHeader5 {
            get {
                return ResourceManager.GetString("VABUSDRMUNDRCHeader5", resourceCulture);
            }
        }
        
        public static string VABUSEC_ECEFoundInfor {
            get {
                return ResourceManager.GetString("VABUSEC_ECEFoundInfor", resourceCulture);
            }
        }
        
        public static string VABUSEC_ECEFoundTitel {
            get {
                return ResourceManager.GetString("VABUSEC_ECEFoundTitel", resourceCulture);
            }
        }
        
        public static string VABUSECLesenPasswort1 {
            get {
                return ResourceManager.GetString("VABUSECLesenPasswort1", resourceCulture);
            }
        }
        
        public static string VABUSECLesenPasswort2 {
            get {
                return ResourceManager.GetString("VABUSECLesenPasswort2", resourceCulture);
            }
        }
        
        public static string VABUSECPage {
            get {
                return ResourceManager.GetString("VABUSECPage", resourceCulture);
            }
        }
        
        public static string VABUSECPAGEERROR {
            get {
                return ResourceManager.GetString("VABUSECPAGEERROR", resourceCulture);
            }
        }
        
        public static string VABUSECREAD {
            get {
                return ResourceManager.GetString("VABUSECREAD", resourceCulture);
            }
        }
        
        public static string VABUSECREAD_Flash {
            get {
                return ResourceManager.GetString("VABUSECREAD_Flash", resourceCulture);
            }
        }
        
        public static string VABUSECREAD1 {
            get {
                return ResourceManager.GetString("VABUSECREAD1", resourceCulture);
            }
        }
        
        public static string VABUSECSuchen {
            get {
                return ResourceManager.GetString("VABUSECSuchen", resourceCulture);
            }
        }
        
        public static string VABUSECSuchenERROR {
            get {
                return ResourceManager.GetString("VABUSECSuchenERROR", resourceCulture);
            }
        }
        
        public static string VABUSECSuchenERROR_ECE {
            get {
                return ResourceManager.GetString("VABUSECSuchenERROR_ECE", resourceCulture);
            }
        }
        
        public static string VABUSECUnerwarteterFehler {
            get {
                return ResourceManager.GetString("VABUSECUnerwarteterFehler", resourceCulture);
            }
        }
        
        public static string VABUSELMSUCHEN {
            get {
                return ResourceManager.GetString("VABUSELMSUCHEN", resourceCulture);
            }
        }
        
        public static string VABUSERRORReconnect {
            get {
                return ResourceManager.GetString("VABUSERRORReconnect", resourceCulture);
            }
        }
        
        public static string VABUSFEHLERKONFIG1 {
            get {
                return ResourceManager.GetString("VABUSFEHLERKONFIG1", resourceCulture);
            }
        }
        
        public static string VABUSFEHLERKONFIG2 {
            get {
                return ResourceManager.GetString("VABUSFEHLERKONFIG2", resourceCulture);
            }
        }
        
        public static string VABUSFEHLERKONFIG3 {
            get {
                return ResourceManager.GetString("VABUSFEHLERKONFIG3", resourceCulture);
            }
        }
        
        public static string VABUSFEHLERTEXT_KONFIG_ECXEPTION {
            get {
                return ResourceManager.GetString("VABUSFEHLERTEXT_KONFIG_ECXEPTION", resourceCulture);
            }
        }
        
        public static string VABUSFileNotFound {
            get {
                return ResourceManager.GetString("VABUSFileNotFound", resourceCulture);
            }
        }
        
        public static string VABUSFileNotFoundTitle {
            get {
                return ResourceManager.GetString("VABUSFileNotFoundTitle", resourceCulture);
            }
        }
        
        public static string VABUSFirmwareUpdateOK {
            get {
                return ResourceManager.GetString("VABUSFirmwareUpdateOK", resourceCulture);
            }
        }
        
        public static string VABUSFPMKomprimiereFehler {
            get {
                return ResourceManager.GetString("VABUSFPMKomprimiereFehler", resourceCulture);
            }
        }
        
        public static string VABUSFPMREAD_ReadFlashError {
            get {
                return ResourceManager.GetString("VABUSFPMREAD_ReadFlashError", resourceCulture);
            }
        }
        
        public static string VABUSFPMREAD2 {
            get {
                return ResourceManager.GetString("VABUSFPMREAD2", resourceCulture);
            }
        }
        
        public static string VABUSFPMREADCheckSumError {
            get {
                return ResourceManager.GetString("VABUSFPMREADCheckSumError", resourceCulture);
            }
        }
        
        public static string VABUSFPMREADCRCTemplateBrockenError {
            get {
                return ResourceManager.GetString("VABUSFPMREADCRCTemplateBrockenError", resourceCulture);
            }
        }
        
        public static string VABUSFPMREADDatabaseCompressError {
            get {
                return ResourceManager.GetString("VABUSFPMREADDatabaseCompressError", resourceCulture);
            }
        }
        
        public static string VABUSFPMReadFlashInhaltCheck {
            get {
                return ResourceManager.GetString("VABUSFPMReadFlashInhaltCheck", resourceCulture);
            }
        }
        
        public static string VABUSFPMREADSpeicherZelle {
            get {
                return ResourceManager.GetString("VABUSFPMREADSpeicherZelle", resourceCulture);
            }
        }
        
        public static string VABUSFPMReset {
            get {
                return ResourceManager.GetString("VABUSFPMReset", resourceCulture);
            }
        }
        
        public static string VABUSFPMResetUnerwarteterFehler {
            get {
                return ResourceManager.GetString("VABUSFPMResetUnerwarteterFehler", resourceCulture);
            }
        }
        
        public static string VABUSFPMSEARCH1ERROR {
            get {
                return ResourceManager.GetString("VABUSFPMSEARCH1ERROR", resourceCulture);
            }
        }
        
        public static string VABUSFPMSucheFehler {
            get {
                return ResourceManager.GetString("VABUSFPMSucheFehler", resourceCulture);
            }
        }
        
        public static string VABUSFPMSUCHEN {
            get {
                return ResourceManager.GetString("VABUSFPMSUCHEN", resourceCulture);
            }
        }
        
        public static string VABUSFPMUC12 {
            get {
                return ResourceManager.GetString("VABUSFPMUC12", resourceCulture);
            }
        }
        
        public static string VABUSFPMUnerwarteterFehler {
            get {
                return ResourceManager.GetString("VABUSFPMUnerwarteterFehler", resourceCulture);
            }
        }
        
        public static string VABUSFPMUPDATEFPMResetRückmeldungNachUpdate {
            get {
                return ResourceManager.GetString("VABUSFPMUPDATEFPMResetRückmeldungNachUpdate", resourceCulture);
            }
        }
        
        public static string VABUSFPMUPDATEFPMRückmeldungNachUpdate {
            get {
                return ResourceManager.GetString("VABUSFPMUPDATEFPMRückmeldungNachUpdate", resourceCulture);
            }
        }
        
        public static string VABUSFPMUPDATEKeineFPMAnmledung {
            get {
                return ResourceManager.GetString("VABUSFPMUPDATEKeineFPMAnmledung", resourceCulture);
            }
        }
        
        public static string VABUSFPMUpdateUnerwarteterFehler {
            get {
                return ResourceManager.GetString("VABUSFPMUpdateUnerwarteterFehler", resourceCulture);
            }
        }
        
        public static string VABUSGelesenKennzifferString {
            get {
                return ResourceManager.GetString("VABUSGelesenKennzifferString", resourceCulture);
            }
        }
        
        public static string VABUSIncorrectAnswerTelegramm {
            get {
                return ResourceManager.GetString("VABUSIncorrectAnswerTelegramm", resourceCulture);
            }
        }
        
        public static string VABUSInfoFPMaktuell {
            get {
                return ResourceManager.GetString("VABUSInfoFPMaktuell", resourceCulture);
            }
        }
        
        public static string VABUSInfoFPMUpdateFPMNotFound {
            get {
                return ResourceManager.GetString("VABUSInfoFPMUpdateFPMNotFound", resourceCulture);
            }
        }
        
        public static string VABUSInfoTeilstringVon {
            get {
                return ResourceManager.GetString("VABUSInfoTeilstringVon", resourceCulture);
            }
        }
        
        public static string VABUSKennzifferAnweisungenFürBenutzer1 {
            get {
                return ResourceManager.GetString("VABUSKennzifferAnweisungenFürBenutzer1", resourceCulture);
            }
        }
        
        public static string VABUSKennzifferInforMessage {
            get {
                return ResourceManager.GetString("VABUSKennzifferInforMessage", resourceCulture);
            }
        }
        
        public static string VABUSKennzifferInfoTitel {
            get {
                return ResourceManager.GetString("VABUSKennzifferInfoTitel", resourceCulture);
            }
        }
        
        public static string VABUSKennzifferLesenFürFingerEinlesen {
            get {
                return ResourceManager.GetString("VABUSKennzifferLesenFürFingerEinlesen", resourceCulture);
            }
        }
        
        public static string VABUSKennzifferLesenFürFPMSchreiben {
            get {
                return ResourceManager.GetString("VABUSKennzifferLesenFürFPMSchreiben", resourceCulture);
            }
        }
        
        public static string VABUSKennzifferLesenFürFPMSync {
            get {
                return ResourceManager.GetString("VABUSKennzifferLesenFürFPMSync", resourceCulture);
            }
        }
        
        public static string VABUSKennzifferUnterscheidetSich {
            get {
                return ResourceManager.GetString("VABUSKennzifferUnterscheidetSich", resourceCulture);
            }
        }
        
        public static string VABUSLeseFirmwareDatei {
            get {
                return ResourceManager.GetString("VABUSLeseFirmwareDatei", resourceCulture);
            }
        }
        
        public static string VABUSLeseFirmwareDateiBarText {
            get {
                return ResourceManager.GetString("VABUSLeseFirmwareDateiBarText", resourceCulture);
            }
        }
        
        public static string VABUSLeseFirmwareDateiSendeDaten {
            get {
                return ResourceManager.GetString("VABUSLeseFirmwareDateiSendeDaten", resourceCulture);
            }
        }
        
        public static string VABUSLeseFirmwareDateiSendeDatenZeile2 {
            get {
                return ResourceManager.GetString("VABUSLeseFirmwareDateiSendeDatenZeile2", resourceCulture);
            }
        }
        
        public static string VABUSLeseFirmwareDateiSendeInitTele {
            get {
                return ResourceManager.GetString("VABUSLeseFirmwareDateiSendeInitTele", resourceCulture);
            }
        }
        
        public static string VABUSLeseFPMSicherheitsAbrage {
            get {
                return ResourceManager.GetString("VABUSLeseFPMSicherheitsAbrage", resourceCulture);
            }
        }
        
        public static string VABUSLeseGeräteFehler {
            get {
                return ResourceManager.GetString("VABUSLeseGeräteFehler", resourceCulture);
            }
        }
        
        public static string VABUSOutFPMKennzifferProjectDeviceDifferent {
            get {
                return ResourceManager.GetString("VABUSOutFPMKennzifferProjectDeviceDifferent", resourceCulture);
            }
        }
        
        public static string VABUSOutPutTextAllDeviceKonf {
            get {
                return ResourceManager.GetString("VABUSOutPutTextAllDeviceKonf", resourceCulture);
            }
        }
        
        public static string VABUSOutPutTextCRCNotRead {
            get {
                return ResourceManager.GetString("VABUSOutPutTextCRCNotRead", resourceCulture);
            }
        }
        
        public static string VABUSOutPutTextDevicePrepare {
            get {
                return ResourceManager.GetString("VABUSOutPutTextDevicePrepare", resourceCulture);
            }
        }
        
        public static string VABUSOutPutTextDeviceReady {
            get {
                return ResourceManager.GetString("VABUSOutPutTextDeviceReady", resourceCulture);
            }
        }
        
        public static string VABUSOutPutTextEinlesenEnd {
            get {
                return ResourceManager.GetString("VABUSOutPutTextEinlesenEnd", resourceCulture);
            }
        }
        
        public static string VABUSOutPutTextEinlesenEndInit {
            get {
                return ResourceManager.GetString("VABUSOutPutTextEinlesenEndInit", resourceCulture);
            }
        }
        
        public static string VABUSOutPutTextEinlesenEndInitStop {
            get {
                return ResourceManager.GetString("VABUSOutPutTextEinlesenEndInitStop", resourceCulture);
            }
        }
        
        public static string VABUSOutPutTextEinlesenFalscheFunk {
            get {
                return ResourceManager.GetString("VABUSOutPutTextEinlesenFalscheFunk", resourceCulture);
            }
        }
        
        public static string VABUSOutPutTextEinlesenFalschesTele {
            get {
                return ResourceManager.GetString("VABUSOutPutTextEinlesenFalschesTele", resourceCulture);
            }
        }
        
        public static string VABUSOutPutTextEinlesenFingerExists2 {
            get {
                return ResourceManager.GetString("VABUSOutPutTextEinlesenFingerExists2", resourceCulture);
            }
        }
        
        public static string VABUSOutPutTextEinlesenFingerFoundExists1 {
            get {
                return ResourceManager.GetString("VABUSOutPutTextEinlesenFingerFoundExists1", resourceCulture);
            }
        }
        
        public static string VABUSOutPutTextEinlesenFingerOverride {
            get {
                return ResourceManager.GetString("VABUSOutPutTextEinlesenFingerOverride", resourceCulture);
            }
        }
        
        public static string VABUSOutPutTextEinlesenKarteExists1 {
            get {
                return ResourceManager.GetString("VABUSOutPutTextEinlesenKarteExists1", resourceCulture);
            }
        }
        
        public static string VABUSOutPutTextEinlesenKarteExists2 {
            get {
                return ResourceManager.GetString("VABUSOutPutTextEinlesenKarteExists2", resourceCulture);
            }
        }
        
        public static string VABUSOutPutTextEinlesenKarteFound2 {
            get {
                return ResourceManager.GetString("VABUSOutPutTextEinlesenKarteFound2", resourceCulture);
            }
        }
        
        public static string VABUSOutPutTextEinlesenKarteFoundExists1 {
            get {
                return ResourceManager.GetString("VABUSOutPutTextEinlesenKarteFoundExists1", resourceCulture);
            }
        }
        
        public static string VABUSOutPutTextEinlesenKompprimierenFPMDB {
            get {
                return ResourceManager.GetString("VABUSOutPutTextEinlesenKompprimierenFPMDB", resourceCulture);
            }
        }
        
        public static string VABUSOutPutTextEinlesenStart {
            get {
                return ResourceManager.GetString("VABUSOutPutTextEinlesenStart", resourceCulture);
            }
        }
        
        public static string VABUSOutPutTextEinlesenStart_Stop {
            get {
                return ResourceManager.GetString("VABUSOutPutTextEinlesenStart_Stop", resourceCulture);
            }
        }
        
        public static string VABUSOutPutTextEventModeAkiv {
            get {
                return ResourceManager.GetString("VABUSOutPutTextEventModeAkiv", resourceCulture);
            }
        }
        
        public static string VABUSOutPutTextEventModeDeak {
            get {
                return ResourceManager.GetString("VABUSOutPutTextEventModeDeak", resourceCulture);
            }
        }
        
        public static string VABUSOutPutTextFPMCRC32Abgleich {
            get {
                return ResourceManager.GetString("VABUSOutPutTextFPMCRC32Abgleich", resourceCulture);
            }
        }
        
        public static string VABUSOutPutTextFPMEnroll {
            get {
                return ResourceManager.GetString("VABUSOutPutTextFPMEnroll", resourceCulture);
            }
        }
        
        public static string VABUSOutPutTextFPMFehler {
            get {
                return ResourceManager.GetString("VABUSOutPutTextFPMFehler", resourceCulture);
            }
        }
        
        public static string VABUSOutPutTextFPMFingerLöschenFehler {
            get {
                return ResourceManager.GetString("VABUSOutPutTextFPMFingerLöschenFehler", resourceCulture);
            }
        }
        
        public static string VABUSOutPutTextFPMLesen {
            get {
                return ResourceManager.GetString("VABUSOutPutTextFPMLesen", resourceCulture);
            }
        }
        
        public static string VABUSOutPutTextFPMNeuEinlesen {
            get {
                return ResourceManager.GetString("VABUSOutPutTextFPMNeuEinlesen", resourceCulture);
            }
        }
        
        public static string VABUSOutPutTextFPMNoSynch {
            get {
                return ResourceManager.GetString("VABUSOutPutTextFPMNoSynch", resourceCulture);
            }
        }
        
        public static string VABUSOutPutTextGeräteAusKonfig {
            get {
                return ResourceManager.GetString("VABUSOutPutTextGeräteAusKonfig", resourceCulture);
            }
        }
        
        public static string VABUSOutPutTextGETCRC {
            get {
                return ResourceManager.GetString("VABUSOutPutTextGETCRC", resourceCulture);
            }
        }
        
        public static string VABUSOutPutTextNächsteFingernummerString {
            get {
                return ResourceManager.GetString("VABUSOutPutTextNächsteFingernummerString", resourceCulture);
            }
        }
        
        public static string VABUSOutPutTextNichtBereit {
            get {
                return ResourceManager.GetString("VABUSOutPutTextNichtBereit", resourceCulture);
            }
        }
        
        public static string VABUSOutPutTextREDOFF_Flase {
            get {
                return ResourceManager.GetString("VABUSOutPutTextREDOFF_Flase", resourceCulture);
            }
        }
        
        public static string VABUSOutPutTextREDON_True {
            get {
                return ResourceManager.GetString("VABUSOutPutTextREDON_True", resourceCulture);
            }
        }
        
        public static string VABUSProgressbarÜberschriftFPMUpdate {
            get {
                return ResourceManager.GetString("VABUSProgressbarÜberschriftFPMUpdate", resourceCulture);
            }
        }
        
        public static string VABUSRC1 {
            get {
                return ResourceManager.GetString("VABUSRC1", resourceCulture);
            }
        }
        
        public static string VABUSRC2 {
            get {
                return ResourceManager.GetString("VABUSRC2", resourceCulture);
            }
        }
        
        public static string VABUSRC3 {
            get {
                return ResourceManager.GetString("VABUSRC3", resourceCulture);
            }
        }
        
        public static string VABUSRCHeader1 {
            get {
                return ResourceManager.GetString("VABUSRCHeader1", resourceCulture);
            }
        }
        
        public static string VABUSRCREAD_Flash2 {
            get {
                return ResourceManager.GetString("VABUSRCREAD_Flash2", resourceCulture);
            }
        }
        
        public static string VABUSRCREAD1 {
            get {
                return ResourceManager.GetString("VABUSRCREAD1", resourceCulture);
            }
        }
        
        public static string VABUSRCREAD2 {
            get {
                return ResourceManager.GetString("VABUSRCREAD2", resourceCulture);
            }
        }
        
        public static string VABUSRCREAD3 {
            get {
                return ResourceManager.GetString("VABUSRCREAD3", resourceCulture);
            }
        }
        
        public static string VABUSRCREAD4 {
            get {
                return ResourceManager.GetString("VABUSRCREAD4", resourceCulture);
            }
        }
        
        public static string VABUSRCREAD5 {
            get {
                return ResourceManager.GetString("VABUSRCREAD5", resourceCulture);
            }
        }
        
        public static string VABUSRCREAD6 {
            get {
                return ResourceManager.GetString("VABUSRCREAD6", resourceCulture);
            }
        }
        
        public static string VABUSRCREAD7 {
            get {
                return ResourceManager.GetString("VABUSRCREAD7", resourceCulture);
            }
        }
        
        public static string VABUSRCREAD8 {
            get {
                return ResourceManager.GetString("VABUSRCREAD8", resourceCulture);
            }
        }
        
        public static string VABUSREAD1 {
            get {
                return ResourceManager.GetString("VABUSREAD1", resourceCulture);
            }
        }
        
        public static string VABUSREAD2 {
            get {
                return ResourceManager.GetString("VABUSREAD2", resourceCulture);
            }
        }
        
        public static string VABUSREAD3 {
            get {
                return ResourceManager.GetString("VABUSREAD3", resourceCulture);
            }
        }
        
        public static string VABUSREAD4 {
            get {
                return ResourceManager.GetString("VABUSREAD4", resourceCulture);
            }
        }
        
        public static string VABUSREAD5 {
            get {
                return ResourceManager.GetString("VABUSREAD5", resourceCulture);
            }
        }
        
        public static string VABUSREAD6 {
            get {
                return ResourceManager.GetString("VABUSREAD6", resourceCulture);
            }
        }
        
        public static string VABUSREADCheckFirmwareDefaultFileNotExistError {
            get {
                return ResourceManager.GetString("VABUSREADCheckFirmwareDefaultFileNotExistError", resourceCulture);
            }
        }
        
        public static string VABUSREADCheckFirmwareError {
            get {
                return ResourceManager.GetString("VABUSREADCheckFirmwareError", resourceCulture);
            }
        }
        
        public static string VABUSREADCRC32Fehler {
            get {
                return ResourceManager.GetString("VABUSREADCRC32Fehler", resourceCulture);
            }
        }
        
        public static string VABUSREADFPMAntwortIdentifikation {
            get {
                return ResourceManager.GetString("VABUSREADFPMAntwortIdentifikation", resourceCulture);
            }
        }
        
        public static string VABUSREADFPMBQSecMin {
            get {
                return ResourceManager.GetString("VABUSREADFPMBQSecMin", resourceCulture);
            }
        }
        
        public static string VABUSREADFPMCeckDeleteData {
            get {
                return ResourceManager.GetString("VABUSREADFPMCeckDeleteData", resourceCulture);
            }
        }
        
        public static string VABUSREADFPMCeckDeleteDataError {
            get {
                return ResourceManager.GetString("VABUSREADFPMCeckDeleteDataError", resourceCulture);
            }
        }
        
        public static string VABUSREADFPMDeleteAlleFingerFehler {
            get {
                return ResourceManager.GetString("VABUSREADFPMDeleteAlleFingerFehler", resourceCulture);
            }
        }
        
        public static string VABUSREADFPMDeleteAllFingerNegativ {
            get {
                return ResourceManager.GetString("VABUSREADFPMDeleteAllFingerNegativ", resourceCulture);
            }
        }
        
        public static string VABUSREADFPMDeleteData {
            get {
                return ResourceManager.GetString("VABUSREADFPMDeleteData", resourceCulture);
            }
        }
        
        public static string VABUSREADFPMDeleteDataFehler {
            get {
                return ResourceManager.GetString("VABUSREADFPMDeleteDataFehler", resourceCulture);
            }
        }
        
        public static string VABUSREADFPMDeleteEinzelFinger {
            get {
                return ResourceManager.GetString("VABUSREADFPMDeleteEinzelFinger", resourceCulture);
            }
        }
        
        public static string VABUSREADFPMDeleteEinzelFingerFehler {
            get {
                return ResourceManager.GetString("VABUSREADFPMDeleteEinzelFingerFehler", resourceCulture);
            }
        }
        
        public static string VABUSREADFPMDeleteKonf {
            get {
                return ResourceManager.GetString("VABUSREADFPMDeleteKonf", resourceCulture);
            }
        }
        
        public static string VABUSREADFPMDeleteKonfigFehler {
            get {
                return ResourceManager.GetString("VABUSREADFPMDeleteKonfigFehler", resourceCulture);
            }
        }
        
        public static string VABUSREADFPMErmittleCRC {
            get {
                return ResourceManager.GetString("VABUSREADFPMErmittleCRC", resourceCulture);
            }
        }
        
        public static string VABUSREADFPMErmittleTemplateID {
            get {
                return ResourceManager.GetString("VABUSREADFPMErmittleTemplateID", resourceCulture);
            }
        }
        
        public static string VABUSREADFPMErmittleTemplateIDFehler {
            get {
                return ResourceManager.GetString("VABUSREADFPMErmittleTemplateIDFehler", resourceCulture);
            }
        }
        
        public static string VABUSREADFPMErmittleUserAnzahl {
            get {
                return ResourceManager.GetString("VABUSREADFPMErmittleUserAnzahl", resourceCulture);
            }
        }
        
        public static string VABUSREADFPMErmittleUserAnzahlFehler {
            get {
                return ResourceManager.GetString("VABUSREADFPMErmittleUserAnzahlFehler", resourceCulture);
            }
        }
        
        public static string VABUSREADFPMFirmwareCheck {
            get {
                return ResourceManager.GetString("VABUSREADFPMFirmwareCheck", resourceCulture);
            }
        }
        
        public static string VABUSREADFPMKennungCheck {
            get {
                return ResourceManager.GetString("VABUSREADFPMKennungCheck", resourceCulture);
            }
        }
        
        public static string VABUSREADFPMKEnnzifferFehler {
            get {
                return ResourceManager.GetString("VABUSREADFPMKEnnzifferFehler", resourceCulture);
            }
        }
        
        public static string VABUSREADFPMKomprimiere {
            get {
                return ResourceManager.GetString("VABUSREADFPMKomprimiere", resourceCulture);
            }
        }
        
        public static string VABUSREADFPMResetDataFehler {
            get {
                return ResourceManager.GetString("VABUSREADFPMResetDataFehler", resourceCulture);
            }
        }
        
        public static string VABUSREADRC {
            get {
                return ResourceManager.GetString("VABUSREADRC", resourceCulture);
            }
        }
        
        public static string VABUSREADRC1 {
            get {
                return ResourceManager.GetString("VABUSREADRC1", resourceCulture);
            }
        }
        
        public static string VABUSRESETDEVICE1 {
            get {
                return ResourceManager.GetString("VABUSRESETDEVICE1", resourceCulture);
            }
        }
        
        public static string VABUSRESETDEVICE2 {
            get {
                return ResourceManager.GetString("VABUSRESETDEVICE2", resourceCulture);
            }
        }
        
        public static string VABUSRESETDEVICE3 {
            get {
                return ResourceManager.GetString("VABUSRESETDEVICE3", resourceCulture);
            }
        }
        
        public static string VABUSSchreibeFPMInformation {
            get {
                return ResourceManager.GetString("VABUSSchreibeFPMInformation", resourceCulture);
            }
        }
        
        public static string VABUSTELESENDENNOTOK {
            get {
                return ResourceManager.GetString("VABUSTELESENDENNOTOK", resourceCulture);
            }
        }
        
        public static string VABUSTEMPFILEERROR {
            get {
                return ResourceManager.GetString("VABUSTEMPFILEERROR", resourceCulture);
            }
        }
        
        public static string VABUSUpdateRetryInfo {
            get {
                return ResourceManager.GetString("VABUSUpdateRetryInfo", resourceCulture);
            }
        }
        
        public static string VABUSUserAbbruch {
            get {
                return ResourceManager.GetString("VABUSUserAbbruch", resourceCulture);
            }
        }
        
        public static string VABUSWRITEFPM {
            get {
                return ResourceManager.GetString("VABUSWRITEFPM", resourceCulture);
            }
        }
        
        public static string VABUSWRITEFPM_Broadcast {
            get {
                return ResourceManager.GetString("VABUSWRITEFPM_Broadcast", resourceCulture);
            }
        }
        
        public static string VABUSWRITEFPM_Tele_Fehler {
            get {
                return ResourceManager.GetString("VABUSWRITEFPM_Tele_Fehler", resourceCulture);
            }
        }
        
        public static string VABUSWRITEFPMKennziffer {
            get {
                return ResourceManager.GetString("VABUSWRITEFPMKennziffer", resourceCulture);
            }
        }
        
        public static string VABUSWRITEFPMLEVLEBQMIN {
            get {
                return ResourceManager.GetString("VABUSWRITEFPMLEVLEBQMIN", resourceCulture);
            }
        }
        
        public static string VABUSWRITEFPMLEVLEBQMINFehler {
            get {
                return ResourceManager.GetString("VABUSWRITEFPMLEVLEBQMINFehler", resourceCulture);
            }
        }
        
        public static string VABUSWRITEFPMNoMasterFPM {
            get {
                return ResourceManager.GetString("VABUSWRITEFPMNoMasterFPM", resourceCulture);
            }
        }
        
        public static string VABUSWRITEFPMNoMasterFPMTitle {
            get {
                return ResourceManager.GetString("VABUSWRITEFPMNoMasterFPMTitle", resourceCulture);
            }
        }
        
        public static string VONString {
            get {
                return ResourceManager.GetString("VONString", resourceCulture);
            }
        }
        
        public static string WollenSieFortFahrenString {
            get {
                return ResourceManager.GetString("WollenSieFortFahrenString", resourceCulture);
            }
        }
        
        public static string WriteRCErrorsLessRC {
            get {
                return ResourceManager.GetString("WriteRCErrorsLessRC", resourceCulture);
            }
        }
        
        public static string WriteRCErrorsNoMaster {
            get {
                return ResourceManager.GetString("WriteRCErrorsNoMaster", resourceCulture);
            }
        }
        
        public static string WriteRCErrorsZeroEinträge {
            get {
                return ResourceManager.GetString("WriteRCErrorsZeroEinträge", resourceCulture);
            }
        }
        
        public static string XA1 {
            get {
                return ResourceManager.GetString("XA1", resourceCulture);
            }
        }
        
        public static string XA2 {
            get {
                return ResourceManager.GetString("XA2", resourceCulture);
            }
        }
        
        public static string XA3 {
            get {
                return ResourceManager.GetString("XA3", resourceCulture);
            }
        }
        
        public static string XA4 {
            get {
                return ResourceManager.GetString("XA4", resourceCulture);
            }
        }
        
        public static string XA5 {
            get {
                return ResourceManager.GetString("XA5", resourceCulture);
            }
        }
    }
}
