namespace ZalnoZo.Resources {
    /// <summary>
    ///   Eine stark typisierte Ressourcenklasse zum Suchen von lokalisierten Zeichenfolgen usw.
    /// </summary>
    // Diese Klasse wurde von der StronglyTypedResourceBuilder automatisch generiert
    // -Klasse über ein Tool wie ResGen oder Visual Studio generiert.
    // Um einen Member hinzuzufügen oder zu entfernen, bearbeiten Sie die .ResX-Datei und führen dann ResGen
    // mit der /str-Option erneut aus, oder Sie erstellen Ihr VS-Projekt neu.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class KontextHilfeText {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal KontextHilfeText() {
        }
        
        /// <summary>
        ///   Gibt die zwischengespeicherte ResourceManager-Instanz zurück, die von dieser Klasse verwendet wird.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ZalnoZo.Resources.KontextHilfeText", typeof(KontextHilfeText).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Überschreibt die CurrentUICulture-Eigenschaft des aktuellen Threads für alle
        ///   Ressourcenzuordnungen, die diese stark typisierte Ressourcenklasse verwenden.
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
        
        public static string Alle_Geräte_über_Bus_programmieren {
            get {
                return ResourceManager.GetString("Alle_Geräte_über_Bus_programmieren", resourceCulture);
            }
        }
        
        public static string AllgemeineDiagnose {
            get {
                return ResourceManager.GetString("AllgemeineDiagnose", resourceCulture);
            }
        }
        
        public static string Anlagenart {
            get {
                return ResourceManager.GetString("Anlagenart", resourceCulture);
            }
        }
        
        public static string Ansprechpartnerdaten {
            get {
                return ResourceManager.GetString("Ansprechpartnerdaten", resourceCulture);
            }
        }
        
        public static string Anzeigen_an_DIM {
            get {
                return ResourceManager.GetString("Anzeigen_an_DIM", resourceCulture);
            }
        }
        
        public static string Auslesen_starten {
            get {
                return ResourceManager.GetString("Auslesen_starten", resourceCulture);
            }
        }
        
        public static string BIM650 {
            get {
                return ResourceManager.GetString("BIM650", resourceCulture);
            }
        }
        
        public static string Bus_Konfiguration_auslesen {
            get {
                return ResourceManager.GetString("Bus_Konfiguration_auslesen", resourceCulture);
            }
        }
        
        public static string DIM_Diagnose {
            get {
                return ResourceManager.GetString("DIM_Diagnose", resourceCulture);
            }
        }
        
        public static string DIM_Ruhetext {
            get {
                return ResourceManager.GetString("DIM_Ruhetext", resourceCulture);
            }
        }
        
        public static string DIM_Texte_Blättern {
            get {
                return ResourceManager.GetString("DIM_Texte_Blättern", resourceCulture);
            }
        }
        
        public static string DIM_Texte_Klingeln {
            get {
                return ResourceManager.GetString("DIM_Texte_Klingeln", resourceCulture);
            }
        }
        
        public static string DRM_Diagnose {
            get {
                return ResourceManager.GetString("DRM_Diagnose", resourceCulture);
            }
        }
        
        public static string DRM_Einträge {
            get {
                return ResourceManager.GetString("DRM_Einträge", resourceCulture);
            }
        }
        
        public static string DRM_Experten_Einstellungen {
            get {
                return ResourceManager.GetString("DRM_Experten_Einstellungen", resourceCulture);
            }
        }
        
        public static string DRM_Freie_Sortierung {
            get {
                return ResourceManager.GetString("DRM_Freie_Sortierung", resourceCulture);
            }
        }
        
        public static string DRM_Konfiguration_auslesen {
            get {
                return ResourceManager.GetString("DRM_Konfiguration_auslesen", resourceCulture);
            }
        }
        
        public static string DRM_Passwort {
            get {
                return ResourceManager.GetString("DRM_Passwort", resourceCulture);
            }
        }
        
        public static string DRM_Ruhetext {
            get {
                return ResourceManager.GetString("DRM_Ruhetext", resourceCulture);
            }
        }
        
        public static string DRM_Ruhetext_sec {
            get {
                return ResourceManager.GetString("DRM_Ruhetext_sec", resourceCulture);
            }
        }
        
        public static string DRM_Ruhetext_Timeout {
            get {
                return ResourceManager.GetString("DRM_Ruhetext_Timeout", resourceCulture);
            }
        }
        
        public static string DRM_Setup {
            get {
                return ResourceManager.GetString("DRM_Setup", resourceCulture);
            }
        }
        
        public static string DRM_Texte_Blättern {
            get {
                return ResourceManager.GetString("DRM_Texte_Blättern", resourceCulture);
            }
        }
        
        public static string DRM_Texte_nach_klingeln {
            get {
                return ResourceManager.GetString("DRM_Texte_nach_klingeln", resourceCulture);
            }
        }
        
        public static string EC_Konfiguration_auslesen {
            get {
                return ResourceManager.GetString("EC_Konfiguration_auslesen", resourceCulture);
            }
        }
        
        public static string EC_Passwort {
            get {
                return ResourceManager.GetString("EC_Passwort", resourceCulture);
            }
        }
        
        public static string EC_programmieren {
            get {
                return ResourceManager.GetString("EC_programmieren", resourceCulture);
            }
        }
        
        public static string Eingabefeld_für_neuen_Finger {
            get {
                return ResourceManager.GetString("Eingabefeld_für_neuen_Finger", resourceCulture);
            }
        }
        
        public static string Eingabefeld_Suchzeichenfolge {
            get {
                return ResourceManager.GetString("Eingabefeld_Suchzeichenfolge", resourceCulture);
            }
        }
        
        public static string Einlesen_ELM_starten {
            get {
                return ResourceManager.GetString("Einlesen_ELM_starten", resourceCulture);
            }
        }
        
        public static string Einlesen_ELM_stoppen {
            get {
                return ResourceManager.GetString("Einlesen_ELM_stoppen", resourceCulture);
            }
        }
        
        public static string Einlesen_FPM {
            get {
                return ResourceManager.GetString("Einlesen_FPM", resourceCulture);
            }
        }
        
        public static string Einlesen_FPM_starten {
            get {
                return ResourceManager.GetString("Einlesen_FPM_starten", resourceCulture);
            }
        }
        
        public static string Einlesen_FPM_stoppen {
            get {
                return ResourceManager.GetString("Einlesen_FPM_stoppen", resourceCulture);
            }
        }
        
        public static string Einstellen_der_Sortierung {
            get {
                return ResourceManager.GetString("Einstellen_der_Sortierung", resourceCulture);
            }
        }
        
        public static string Einzelnes_Gerät_auslesen {
            get {
                return ResourceManager.GetString("Einzelnes_Gerät_auslesen", resourceCulture);
            }
        }
        
        public static string Einzelnes_Gerät_Bus_programmieren {
            get {
                return ResourceManager.GetString("Einzelnes_Gerät_Bus_programmieren", resourceCulture);
            }
        }
        
        public static string Erster_Schaltkontakt_der_Schleuse {
            get {
                return ResourceManager.GetString("Erster_Schaltkontakt_der_Schleuse", resourceCulture);
            }
        }
        
        public static string Externer_Ruf {
            get {
                return ResourceManager.GetString("Externer_Ruf", resourceCulture);
            }
        }
        
        public static string Fingereingabe_beenden {
            get {
                return ResourceManager.GetString("Fingereingabe_beenden", resourceCulture);
            }
        }
        
        public static string Fingernummer {
            get {
                return ResourceManager.GetString("Fingernummer", resourceCulture);
            }
        }
        
        public static string FPM_Daten_schreiben {
            get {
                return ResourceManager.GetString("FPM_Daten_schreiben", resourceCulture);
            }
        }
        
        public static string FPM_Sicherheit {
            get {
                return ResourceManager.GetString("FPM_Sicherheit", resourceCulture);
            }
        }
        
        public static string FPM_Update {
            get {
                return ResourceManager.GetString("FPM_Update", resourceCulture);
            }
        }
        
        public static string Funktion_der_externen_Öffnertaste {
            get {
                return ResourceManager.GetString("Funktion_der_externen_Öffnertaste", resourceCulture);
            }
        }
        
        public static string Funktion_der_Finger {
            get {
                return ResourceManager.GetString("Funktion_der_Finger", resourceCulture);
            }
        }
        
        public static string Funktion_der_internen_Öffnertaste {
            get {
                return ResourceManager.GetString("Funktion_der_internen_Öffnertaste", resourceCulture);
            }
        }
        
        public static string Geräteliste_lesen {
            get {
                return ResourceManager.GetString("Geräteliste_lesen", resourceCulture);
            }
        }
        
        public static string IDKarten_über_Bus_einlesen {
            get {
                return ResourceManager.GetString("IDKarten_über_Bus_einlesen", resourceCulture);
            }
        }
        
        public static string Informationsfenster {
            get {
                return ResourceManager.GetString("Informationsfenster", resourceCulture);
            }
        }
        
        public static string Karteneingabe_beenden {
            get {
                return ResourceManager.GetString("Karteneingabe_beenden", resourceCulture);
            }
        }
        
        public static string Kartenkennung {
            get {
                return ResourceManager.GetString("Kartenkennung", resourceCulture);
            }
        }
        
        public static string Kartennummer {
            get {
                return ResourceManager.GetString("Kartennummer", resourceCulture);
            }
        }
        
        public static string Kein_Rufziel_übernehmen {
            get {
                return ResourceManager.GetString("Kein_Rufziel_übernehmen", resourceCulture);
            }
        }
        
        public static string Klemme {
            get {
                return ResourceManager.GetString("Klemme", resourceCulture);
            }
        }
        
        public static string Klemme_an {
            get {
                return ResourceManager.GetString("Klemme_an", resourceCulture);
            }
        }
        
        public static string Kontaktname {
            get {
                return ResourceManager.GetString("Kontaktname", resourceCulture);
            }
        }
        
        public static string Kundendaten {
            get {
                return ResourceManager.GetString("Kundendaten", resourceCulture);
            }
        }
        
        public static string Ländereinstellung {
            get {
                return ResourceManager.GetString("Ländereinstellung", resourceCulture);
            }
        }
        
        public static string Liste_aller_EC_Karten {
            get {
                return ResourceManager.GetString("Liste_aller_EC_Karten", resourceCulture);
            }
        }
        
        public static string Liste_aller_ECCodes {
            get {
                return ResourceManager.GetString("Liste_aller_ECCodes", resourceCulture);
            }
        }
        
        public static string Liste_aller_Finger {
            get {
                return ResourceManager.GetString("Liste_aller_Finger", resourceCulture);
            }
        }
        
        public static string Listenansicht_der_RC_Einträge {
            get {
                return ResourceManager.GetString("Listenansicht_der_RC_Einträge", resourceCulture);
            }
        }
        
        public static string Logische_Adresse_COM {
            get {
                return ResourceManager.GetString("Logische_Adresse_COM", resourceCulture);
            }
        }
        
        public static string Lokaler_globaler_Schaltkontakt {
            get {
                return ResourceManager.GetString("Lokaler_globaler_Schaltkontakt", resourceCulture);
            }
        }
        
        public static string neues_Passwort {
            get {
                return ResourceManager.GetString("neues_Passwort", resourceCulture);
            }
        }
        
        public static string PorteinstellungBus {
            get {
                return ResourceManager.GetString("PorteinstellungBus", resourceCulture);
            }
        }
        
        public static string Projektdaten {
            get {
                return ResourceManager.GetString("Projektdaten", resourceCulture);
            }
        }
        
        public static string RC_COM_Diagnose {
            get {
                return ResourceManager.GetString("RC_COM_Diagnose", resourceCulture);
            }
        }
        
        public static string RC_DIM_Einträge {
            get {
                return ResourceManager.GetString("RC_DIM_Einträge", resourceCulture);
            }
        }
        
        public static string RC_DRM_Diagnose {
            get {
                return ResourceManager.GetString("RC_DRM_Diagnose", resourceCulture);
            }
        }
        
        public static string RC_DRM_Einträge {
            get {
                return ResourceManager.GetString("RC_DRM_Einträge", resourceCulture);
            }
        }
        
        public static string RC_DRM_Ruhetext {
            get {
                return ResourceManager.GetString("RC_DRM_Ruhetext", resourceCulture);
            }
        }
        
        public static string RC_DRM_Setup {
            get {
                return ResourceManager.GetString("RC_DRM_Setup", resourceCulture);
            }
        }
        
        public static string RC_Konfiguration_auslesen {
            get {
                return ResourceManager.GetString("RC_Konfiguration_auslesen", resourceCulture);
            }
        }
        
        public static string RC_Nr {
            get {
                return ResourceManager.GetString("RC_Nr", resourceCulture);
            }
        }
        
        public static string RC_programmieren {
            get {
                return ResourceManager.GetString("RC_programmieren", resourceCulture);
            }
        }
        
        public static string Relais_zuweisen {
            get {
                return ResourceManager.GetString("Relais_zuweisen", resourceCulture);
            }
        }
        
        public static string Ruhetext_Vorschau {
            get {
                return ResourceManager.GetString("Ruhetext_Vorschau", resourceCulture);
            }
        }
        
        public static string Schaltzeiten_der_Schaltkontakte {
            get {
                return ResourceManager.GetString("Schaltzeiten_der_Schaltkontakte", resourceCulture);
            }
        }
        
        public static string Schleusenaktivierung {
            get {
                return ResourceManager.GetString("Schleusenaktivierung", resourceCulture);
            }
        }
        
        public static string Schleusenzuweisung {
            get {
                return ResourceManager.GetString("Schleusenzuweisung", resourceCulture);
            }
        }
        
        public static string Schleusenzuweisung1 {
            get {
                return ResourceManager.GetString("Schleusenzuweisung1", resourceCulture);
            }
        }
        
        public static string Sortierkriterium {
            get {
                return ResourceManager.GetString("Sortierkriterium", resourceCulture);
            }
        }
        
        public static string Sperrzeit {
            get {
                return ResourceManager.GetString("Sperrzeit", resourceCulture);
            }
        }
        
        public static string Türnamen {
            get {
                return ResourceManager.GetString("Türnamen", resourceCulture);
            }
        }
        
        public static string Übersicht_programmierten_Finger {
            get {
                return ResourceManager.GetString("Übersicht_programmierten_Finger", resourceCulture);
            }
        }
        
        public static string Verzögerungszeiten_der_Schleusen {
            get {
                return ResourceManager.GetString("Verzögerungszeiten_der_Schleusen", resourceCulture);
            }
        }
        
        public static string Zeitgesteuert {
            get {
                return ResourceManager.GetString("Zeitgesteuert", resourceCulture);
            }
        }
        
        public static string Zeitgesteuert2 {
            get {
                return ResourceManager.GetString("Zeitgesteuert2", resourceCulture);
            }
        }
        
        public static string Zweiter_Schaltkontakt_der_Schleuse {
            get {
                return ResourceManager.GetString("Zweiter_Schaltkontakt_der_Schleuse", resourceCulture);
            }
        }
    }
}
