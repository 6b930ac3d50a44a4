using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Xml;
using ZalnoZo.Controller;
using ZalnoZo.Data;
using ZalnoZo.DataAccess;
using ZalnoZo.Helpers.Datatypes;
using ZalnoZo.Model.Allgemein;
using ZalnoZo.Model.EC;
using ZalnoZo.Model.Rufkontrolle.RCDIM;
using ZalnoZo.Model.Zutrittskontrolle.FMP;
using ZalnoZo.Resources;
using ZalnoZo.View.Actionwindows;
using ZalnoZo.ViewModel.Actionwindows;

namespace ZalnoZo.Helpers
{
    /// <summary>
    /// Abfragen und Prüfungen auf den Daten des geöffneten Projekts. Alle Daten kommen aus dem
    /// temporären Projektdokument über den XMLProjectdataManager und die Modelle, die er lädt.
    /// </summary>
    public static partial class GlobalHelpers
    {
        #region RC

        /// <summary>
        /// Learke Einträge rausfiltern: gibt die angeschlossenen RCs in der Reihenfolge ihres Index
        /// zurück, so dass [0] der RC 1 ist, sobald dieser angeschlossen ist.
        /// </summary>
        public static ObservableCollection<RCModel> getActiveRCsList(BindingList<RCModel> rcs)
        {
            return new ObservableCollection<RCModel>(rcs.Where(rc => rc.IsChecked).OrderBy(rc => rc.IndexAsInt));
        }

        /// <summary>
        /// Gibt die Indizes ("1".."4") der angeschlossenen RCs für die Auswahllisten zurück.
        /// </summary>
        public static ObservableCollection<string> getIndexofActiveRCsList(BindingList<RCModel> rcs)
        {
            return new ObservableCollection<string>(getActiveRCsList(rcs).Select(rc => rc.Index));
        }

        /// <summary>
        /// Gibt den RC mit dem Index zurück, angeschlossen oder nicht; null, wenn es keinen gibt.
        /// </summary>
        public static RCModel getRCWithIndex(BindingList<RCModel> rcs, int index)
        {
            return rcs.FirstOrDefault(rc => rc.IndexAsInt == index);
        }

        /// <summary>
        /// Anzahl der angeschlossenen RCs im Projekt.
        /// </summary>
        public static int getNumberOfActiveRCs()
        {
            return getActiveRCsList(XMLProjectdataManager.Instance.ladeRCs(Globals.XMLTypes.tempXML)).Count;
        }

        #endregion

        #region Logische Nummern und RC-Anschlüsse

        /// <summary>
        /// Prüft beim Wechsel auf das 1+n System, ob eine logische Nummer in den Einträgen und
        /// Servicenamen mehrfach belegt ist, und weist dann darauf hin. Der Aufrufer hat das System
        /// schon als 1+n erkannt, es ist aber noch nicht gespeichert.
        /// </summary>
        public static void prüfeOBLogischeNummerDoppeltBelegt()
        {
            RC_DIM_DRM_COMEinträgeModel einträge = XMLProjectdataManager.Instance.ladeRC_DIM_DRMCOMEinträge(Globals.XMLTypes.tempXML);
            List<string> nummern = einträge.GetListOfLogicalNumbers();
            nummern.AddRange(getLogischeNummernDerServicenamen());
            if (SimleFindDuplicatesLogicalNumbers(nummern).Count > 0)
            {
                zeigeN1HinweisDoppelbelegung(einträge.checkForDoubleLogicalNumbersAndReturnItems(),
                    XMLProjectdataManager.Instance.ladeDIMServiceNamen(Globals.XMLTypes.tempXML).checkForDoubleLogicalNumbersAndReturnItems());
            }
        }

        /// <summary>
        /// Prüft, ob die neue Nummer eines Eintrags oder Servicenamens schon ein anderer Eintrag oder
        /// Servicename trägt (isDouble). Mehrfachbelegungen sind nur im 1+n System nicht erlaubt; nur
        /// dort wird darauf hingewiesen. Der Wert wird vom Aufrufer in jedem Fall übernommen.
        /// </summary>
        public static void prüfeOBLogischeNummerDoppeltBelegt(string nummer, ref bool isDouble, object eintrag, Globals.EintragsArt art)
        {
            XMLProjectdataManager projectmanager = XMLProjectdataManager.Instance;
            // The caller still holds its old number (the setter stores the new one after this
            // check), and so does its saved node, so the caller never counts itself.
            RC_DIM_DRM_COMEinträgeModel einträge = projectmanager.ladeRC_DIM_DRMCOMEinträge(Globals.XMLTypes.tempXML);
            int anzahl = einträge.AlleEinträge.Count(e => !ReferenceEquals(e, eintrag) && e.LogischeNummer == nummer);
            anzahl += getLogischeNummernDerServicenamen().Count(n => n == nummer);
            isDouble = anzahl > 0;
            if (isDouble && projectmanager.ladeSystemSetup(Globals.XMLTypes.tempXML).SystemAsEnum == Globals.TallavelBusAnlage.N1System)
            {
                // The new number is not stored yet: the window lists those that already carry it.
                zeigeN1HinweisDoppelbelegung(einträge.GetAllEntriesForLogicalNumber(nummer),
                    projectmanager.ladeDIMServiceNamen(Globals.XMLTypes.tempXML).getalleEinträgeMitLogischerNummer(nummer));
            }
        }

        /// <summary>
        /// Prüft, ob der Relaisausgang (RC, Klemme an, Klemme) schon von einem anderen Eintrag oder
        /// Servicenamen mit einer anderen logischen Nummer belegt ist (isDouble). Nur ein vollständig
        /// angegebener Ausgang kann doppelt sein. Die RC-Anschlüsse gelten im 1+n System; nur dort
        /// wird das Hinweisfenster mit den betroffenen Einträgen und Servicenamen geöffnet.
        /// </summary>
        public static void checkForDoubleRCwithServicename(string rc, string klemmeAn, string klemme, string logischeNummer, ref bool isDouble)
        {
            isDouble = false;
            if (String.IsNullOrEmpty(rc) || String.IsNullOrEmpty(klemmeAn) || String.IsNullOrEmpty(klemme))
            {
                return;
            }
            XMLProjectdataManager projectmanager = XMLProjectdataManager.Instance;
            ObservableCollection<RD_DIM_DRM_COMEintragModel> einträge = new ObservableCollection<RD_DIM_DRM_COMEintragModel>(
                projectmanager.ladeRC_DIM_DRMCOMEinträge(Globals.XMLTypes.tempXML).CheckForDuplicateClampOnRC(rc, klemmeAn, klemme)
                .Where(e => e.LogischeNummer != logischeNummer));
            ObservableCollection<DIMServiceName> servicenamen = new ObservableCollection<DIMServiceName>(
                projectmanager.ladeDIMServiceNamen(Globals.XMLTypes.tempXML).checkForDoubleKlemmeonRC(rc, klemmeAn, klemme)
                .Where(s => s.LogischeNummer != logischeNummer));
            isDouble = einträge.Count > 0 || servicenamen.Count > 0;
            if (isDouble && projectmanager.ladeSystemSetup(Globals.XMLTypes.tempXML).SystemAsEnum == Globals.TallavelBusAnlage.N1System)
            {
                LoggingHandler.Instance.WriteToLog(new Log("RC-Ausgang doppelt belegt: RC " + rc + " " + klemmeAn + " " + klemme, Globals.TypeMessageBox.Warnung), Globals.LogLevel.Info);
                doppelteRCHinweisDIM hinweis = new doppelteRCHinweisDIM();
                hinweis.DataContext = new rcAnschlussDoppelHinweisViewModel
                {
                    MöglicheEintragsDublikate = einträge,
                    MöglichServicenamenDublikate = servicenamen
                };
                hinweis.ShowDialog();
            }
        }

        /// <summary>
        /// Gibt eine logische Nummer zurück, die weder ein Eintrag noch ein Servicename trägt.
        /// Regel (im Code nicht vorgegeben): Einträge und Servicenamen teilen sich einen
        /// Nummernraum, die neue Nummer ist die höchste vergebene plus eins; ist das über
        /// MAX_LOGICAL_NUMBER, die kleinste freie Nummer ab 1. isService ändert die Regel nicht.
        /// </summary>
        public static string getAutoGeneratedLogicalNumberForDIM(bool isService)
        {
            XMLProjectdataManager projectmanager = XMLProjectdataManager.Instance;
            int höchste = Math.Max(projectmanager.ladeRC_DIM_DRMCOMEinträge(Globals.XMLTypes.tempXML).getHighestLogicalNumer(),
                                   projectmanager.ladeDIMServiceNamen(Globals.XMLTypes.tempXML).getHighestLogicalNumer());
            if (höchste < Globals.MAX_LOGICAL_NUMBER)
            {
                return (höchste + 1).ToString();
            }
            List<string> vergeben = projectmanager.ladeRC_DIM_DRMCOMEinträge(Globals.XMLTypes.tempXML).GetListOfLogicalNumbers();
            vergeben.AddRange(getLogischeNummernDerServicenamen());
            int nummer = 1;
            while (vergeben.Contains(nummer.ToString()))
            {
                nummer++;
            }
            return nummer.ToString();
        }

        /// <summary>
        /// Füllt die Eintragsliste mit Testeinträgen bis zur Höchstzahl des angeschlossenen Geräts
        /// (RC: kMaxRCEntries, sonst DRM: kMaxDRMEntries). Jeder Testeintrag bekommt die nächste
        /// freie logische Nummer, die auch als erste Zeile steht.
        /// </summary>
        public static void createFullSetofEntries()
        {
            setMouseCursorForDifferentThread();
            try
            {
                RC_DIM_DRM_COMEinträgeModel einträge = XMLProjectdataManager.Instance.ladeRC_DIM_DRMCOMEinträge(Globals.XMLTypes.tempXML);
                int maximum = GeräteAccessNodeController.Instance.RCConnected ? Globals.kMaxRCEntries : Globals.kMaxDRMEntries;
                int nummer = Convert.ToInt32(getAutoGeneratedLogicalNumberForDIM(false));
                int anzahl = einträge.GetNumerOfEntries();
                while (anzahl < maximum)
                {
                    string rufnummer = nummer.ToString();
                    einträge.addNewEintragTestListe(rufnummer);
                    // A single entry without text counts as the blank placeholder and would be
                    // replaced by the next one, so every test entry gets its number as first line.
                    einträge.AusgewählterEintrag.Zeile1Vor = rufnummer;
                    nummer++;
                    int neueAnzahl = einträge.GetNumerOfEntries();
                    // The model keeps replacing a single entry it still counts as blank (1+n system
                    // with an RC connected and no RC output set), so the list cannot grow there.
                    if (neueAnzahl <= anzahl)
                    {
                        break;
                    }
                    anzahl = neueAnzahl;
                }
                LoggingHandler.Instance.WriteToLog(new Log("Testeinträge angelegt: " + anzahl, Globals.TypeMessageBox.Info), Globals.LogLevel.Info);
            }
            catch (Exception ex)
            {
                MessageController.ErrorBox(ex, Informessages.AnlegenTestTabellenFehler, true);
            }
            finally
            {
                releaseMouseCursorForDifferentThread();
            }
        }

        /// <summary>
        /// Liest die logischen Nummern der Servicenamen direkt aus dem temporären Dokument.
        /// Servicename-Modelle werden hier bewusst nicht gebaut: ein Servicename ohne gespeicherte
        /// Nummer prüft beim Laden seine neue Nummer über prüfeOBLogischeNummerDoppeltBelegt, das
        /// Laden aus dieser Prüfung heraus finge also immer wieder von vorn an.
        /// </summary>
        private static List<string> getLogischeNummernDerServicenamen()
        {
            List<string> nummern = new List<string>();
            foreach (XmlNode servicename in XMLProjectdataManager.Instance.TempXML.GetElementsByTagName("ServiceName"))
            {
                // Stored like the models store it (GetIntCallNumber) and read back like
                // DIMServiceName does; an empty value is no number yet.
                string wert = servicename.Attributes["logischeNummer"].Value;
                if (wert != "")
                {
                    nummern.Add(Convert.ToInt32(wert).GetStringCallNumber());
                }
            }
            return nummern;
        }

        /// <summary>
        /// Öffnet das Hinweisfenster mit den Einträgen und Servicenamen, die eine logische Nummer
        /// teilen: mit angeschlossenem DIM beide Listen, sonst das DRM-Fenster nur mit den Einträgen.
        /// </summary>
        private static void zeigeN1HinweisDoppelbelegung(ObservableCollection<RD_DIM_DRM_COMEintragModel> einträge, ObservableCollection<DIMServiceName> servicenamen)
        {
            logischeNummerDoppelHinweisViewModel hinweisModel = new logischeNummerDoppelHinweisViewModel();
            hinweisModel.MöglicheEintragsDublikate = einträge ?? hinweisModel.MöglicheEintragsDublikate;
            System.Windows.Window hinweis;
            if (GeräteAccessNodeController.Instance.DIMConnected)
            {
                hinweisModel.MöglichServicenamenDublikate = servicenamen ?? hinweisModel.MöglichServicenamenDublikate;
                hinweis = new doppelteLogNumerHinweisDIM();
            }
            else
            {
                hinweis = new doppelteLogNumerHinweisDRM();
            }
            hinweis.DataContext = hinweisModel;
            hinweis.ShowDialog();
        }

        #endregion

        #region Schaltkontakte und Schleusen

        /// <summary>
        /// Der Schaltkontakt mit der ID ("0".."8") oder null.
        /// </summary>
        public static SchaltkontaktModel getSchaltKontaktofID(BindingList<SchaltkontaktModel> schaltkontakte, string id)
        {
            return schaltkontakte.FirstOrDefault(sk => sk.ID == id);
        }

        /// <summary>
        /// Die Schleuse mit der Nummer (A = 1 .. D = 4) oder null.
        /// </summary>
        public static SchleuseModel getSchleuseOfID(BindingList<SchleuseModel> schleusen, int nummer)
        {
            return schleusen.FirstOrDefault(s => s.ID_AsNumber == nummer);
        }

        /// <summary>
        /// Die Bereiche eines Schaltkontakts für die Auswahlliste.
        /// </summary>
        public static ObservableCollection<string> getSchaltkontaktBereiche()
        {
            return new ObservableCollection<string> { ViewUIStrings.ECAreaLocal, ViewUIStrings.ECAreaGlobal };
        }

        /// <summary>
        /// true, wenn schon ein Schaltkontakt des Projekts diesen Namen trägt.
        /// </summary>
        public static bool checkIfSchaltkontatkNameisDoppelt(string name)
        {
            return XMLProjectdataManager.Instance.ladeSchaltkontakte(Globals.XMLTypes.tempXML).Any(sk => sk.Name == name);
        }

        /// <summary>
        /// true, wenn beide Schaltkontakte einer Schleuse derselbe sind, oder wenn einer der beiden
        /// schon in einer anderen Schleuse steckt. "0" (und eine leere, nicht gefundene ID) ist
        /// kein Schaltkontakt und damit nie belegt.
        /// </summary>
        public static bool checkIfSchleuseSKisAlreadyInUse(string schaltkontaktID1, string schaltkontaktID2, int schleusenNummer)
        {
            List<string> ids = new List<string> { schaltkontaktID1, schaltkontaktID2 }
                .Where(id => !String.IsNullOrEmpty(id) && id != Globals.SchaltkontaktIDUnbelegt).ToList();
            if (ids.Count == 2 && ids[0] == ids[1])
            {
                return true;
            }
            foreach (SchleuseModel andere in XMLProjectdataManager.Instance.ladeSchleusen(Globals.XMLTypes.tempXML))
            {
                if (andere.ID_AsNumber != schleusenNummer
                    && ids.Any(id => id == andere.SchaltkontaktID1 || id == andere.SchaltkontaktID2))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Ob der Schaltkontakt in der Liste des Geräts (COM, ELM, FPM) gewählt werden kann.
        /// Regel (im Code nicht vorgegeben): der Kontakt muss angeschlossen sein; ein Kontakt im
        /// lokalen Bereich gehört zur Tür mit seiner Nummer, diese Tür muss das Gerät haben; ein
        /// Kontakt im globalen Bereich gilt für alle Türen.
        /// </summary>
        public static bool checkifSKCanbeAktivForDevice(SchaltkontaktModel schaltkontakt, Globals.Geräteanschlüsse gerät)
        {
            if (!schaltkontakt.Angeschlossen)
            {
                return false;
            }
            if (schaltkontakt.BereichAsEnum == Globals.SchaltkontakteBereich.@global)
            {
                return true;
            }
            TürModel tür = getTürDesSchaltkontakts(schaltkontakt, XMLProjectdataManager.Instance.ladeTüren(Globals.XMLTypes.tempXML));
            return tür != null && hatTürGerät(tür, gerät);
        }

        /// <summary>
        /// Ob die Schleuse in der Liste des Geräts gewählt werden kann: sie ist aktiviert und beide
        /// Schaltkontakte können für das Gerät gewählt werden.
        /// </summary>
        public static bool checkifSchleuseCanbeAktivForDevice(SchleuseModel schleuse, Globals.Geräteanschlüsse gerät)
        {
            if (!schleuse.Aktiviert)
            {
                return false;
            }
            BindingList<SchaltkontaktModel> schaltkontakte = XMLProjectdataManager.Instance.ladeSchaltkontakte(Globals.XMLTypes.tempXML);
            SchaltkontaktModel sk1 = getSchaltKontaktofID(schaltkontakte, schleuse.SchaltkontaktID1);
            SchaltkontaktModel sk2 = getSchaltKontaktofID(schaltkontakte, schleuse.SchaltkontaktID2);
            return sk1 != null && sk2 != null
                && checkifSKCanbeAktivForDevice(sk1, gerät) && checkifSKCanbeAktivForDevice(sk2, gerät);
        }

        /// <summary>
        /// Spaltenbeschriftung eines Schaltkontakts in drei Teilen: Name, Bereich und, im lokalen
        /// Bereich, das Gerät der zugehörigen Tür ("ELM 3") oder "---", wenn die Tür es nicht hat.
        /// </summary>
        public static string[] SetBeschriftungSK(SchaltkontaktModel schaltkontakt, Globals.Geräteanschlüsse gerät, TürModel[] türen)
        {
            string tür = "";
            if (schaltkontakt.BereichAsEnum == Globals.SchaltkontakteBereich.lokal)
            {
                TürModel türModel = getTürDesSchaltkontakts(schaltkontakt, türen);
                tür = türModel != null && hatTürGerät(türModel, gerät) ? getGerätenameDerTür(türModel, gerät) : Globals.SchaltkontaktNameUnbelegt;
            }
            return new string[] { schaltkontakt.Name, schaltkontakt.Bereich, tür };
        }

        /// <summary>
        /// Spaltenbeschriftung einer Schleuse in drei Teilen: ihr Name und die Namen ihrer beiden
        /// Schaltkontakte ("---", wo keiner gesetzt ist).
        /// </summary>
        public static string[] SetBeschriftungSchleuse(SchleuseModel schleuse, Globals.Geräteanschlüsse gerät, BindingList<SchaltkontaktModel> schaltkontakte, TürModel[] türen)
        {
            SchaltkontaktModel sk1 = getSchaltKontaktofID(schaltkontakte, schleuse.SchaltkontaktID1);
            SchaltkontaktModel sk2 = getSchaltKontaktofID(schaltkontakte, schleuse.SchaltkontaktID2);
            return new string[]
            {
                schleuse.Name,
                sk1 != null ? sk1.Name : Globals.SchaltkontaktNameUnbelegt,
                sk2 != null ? sk2.Name : Globals.SchaltkontaktNameUnbelegt
            };
        }

        private static TürModel getTürDesSchaltkontakts(SchaltkontaktModel schaltkontakt, TürModel[] türen)
        {
            return türen.FirstOrDefault(t => t != null && t.Number == schaltkontakt.ID);
        }

        private static bool hatTürGerät(TürModel tür, Globals.Geräteanschlüsse gerät)
        {
            switch (gerät)
            {
                case Globals.Geräteanschlüsse.COM:
                    return tür.IsCOMEnabled;
                case Globals.Geräteanschlüsse.ELM:
                    return tür.IsELMEnabled;
                case Globals.Geräteanschlüsse.FPM:
                    return tür.IsFPMEnabled;
                default:
                    return false;
            }
        }

        private static string getGerätenameDerTür(TürModel tür, Globals.Geräteanschlüsse gerät)
        {
            switch (gerät)
            {
                case Globals.Geräteanschlüsse.COM:
                    return tür.COMName;
                case Globals.Geräteanschlüsse.ELM:
                    return tür.ELMName;
                default:
                    return tür.FPMName;
            }
        }

        #endregion

        #region Fingerabdrücke

        /// <summary>
        /// Gleicht nach dem Lesen eines FPM die Fingerliste der EC mit den Template-IDs (den
        /// Fingernummern) des Master-FPM ab. Regel (im Code nicht vorgegeben): ein Finger, den der
        /// FPM hat, bleibt mit seinen Daten stehen oder wird neu angelegt (ohne Rechte, mit der
        /// Kennziffer des Master-FPM); ein Finger, den der FPM nicht hat, wird gelöscht. false, wenn
        /// es keinen Master-FPM gibt.
        /// </summary>
        public static bool ECDBFingerMitFPMKartenIDSynchro()
        {
            XMLProjectdataManager projectmanager = XMLProjectdataManager.Instance;
            try
            {
                FPMFingerDataEintrag master = projectmanager.ladeECFPMSetup(Globals.XMLTypes.tempXML).getMasterFPMID();
                if (master == null)
                {
                    return false;
                }
                FPMEinträgeModel finger = projectmanager.ladeFPMFingerEinträge(Globals.XMLTypes.tempXML);
                finger.setAllEntryToOldDataSet();
                foreach (int fingerNummer in master.TemplateIDs)
                {
                    List<FPMEintragModel> vorhandene = finger.AlleEinträge.Where(e => e.FingerNummer == fingerNummer).ToList();
                    if (vorhandene.Count > 0)
                    {
                        vorhandene.ForEach(e => e.IsNewRecordAfterECRead = true);
                    }
                    else
                    {
                        finger.addNewEintrag(fingerNummer, master.FPMKennziffer,
                            false, false, false, false, false, false, false, false,
                            false, false, false, false, false, false);
                        FPMEintragModel neu = finger.AlleEinträge.Last();
                        if (neu.FingerNummer == fingerNummer)
                        {
                            neu.IsNewRecordAfterECRead = true;
                        }
                    }
                }
                finger.löscheAlleEinträgeMitOldFlag();
                LoggingHandler.Instance.WriteToLog(new Log(Informessages.FPMECDataSync + " " + finger.getNumerOfEnties(), Globals.TypeMessageBox.Info), Globals.LogLevel.Info);
                return true;
            }
            catch (Exception ex)
            {
                MessageController.ErrorBox(ex, Informessages.FPMSyncFolgeFehlerInfo, true);
                return false;
            }
        }

        /// <summary>
        /// Hinweis, wenn die Zahl der Finger in der EC nicht zu der im Master-FPM passt.
        /// </summary>
        public static string buildSpecialFPMInfo()
        {
            XMLProjectdataManager projectmanager = XMLProjectdataManager.Instance;
            FPMFingerDataEintrag master = projectmanager.ladeECFPMSetup(Globals.XMLTypes.tempXML).getMasterFPMID();
            int anzahlEC = projectmanager.ladeFPMFingerEinträge(Globals.XMLTypes.tempXML).getNumerOfEnties();
            int anzahlFPM = master != null ? master.TemplateIDs.Length : 0;
            StringBuilder info = new StringBuilder();
            info.AppendLine(Informessages.FPMECNotSincDataZeile1);
            info.AppendLine(Globals.ECGeräteString + ": " + anzahlEC + "   " + Globals.FPMGeräteString + ": " + anzahlFPM);
            info.AppendLine(Informessages.FPMECNotSincDataZeile2);
            info.AppendLine("- " + Informessages.FPMECNotSincDataPunkt1);
            info.AppendLine("- " + Informessages.FPMECNotSincDataPunkt2);
            info.AppendLine("- " + Informessages.FPMECNotSincDataPunkt3);
            info.Append("- " + Informessages.FPMECNotSincDataPunkt4);
            return info.ToString();
        }

        /// <summary>
        /// Qualitätsstufe 1 (schlecht) bis 5 (sehr gut) eines Fingerabdrucks aus der Zahl der
        /// Minutien und der Bildqualität, wie sie der FPM meldet. Regel (im Code nicht vorgegeben):
        /// Bildqualität (0..100) in Stufen zu 20, Minutien in Stufen zu 10; die schwächere der beiden
        /// Stufen zählt.
        /// </summary>
        public static int berechneQualitätEinesFingerAbdrucks(int anzMinutien, int bildQualität)
        {
            int stufeBild = Math.Min(5, Math.Max(1, bildQualität / 20 + 1));
            int stufeMinutien = Math.Min(5, Math.Max(1, anzMinutien / 10 + 1));
            return Math.Min(stufeBild, stufeMinutien);
        }

        #endregion

        #region Suchkriterien

        public static ObservableCollection<CustomSearchType> getECCodeSuchkritList()
        {
            return new ObservableCollection<CustomSearchType>
            {
                new CustomSearchType(Globals.OverallSearchKritENUM.Codenummer, ViewUIStrings.ActionWindowSearchCode),
                new CustomSearchType(Globals.OverallSearchKritENUM.Beschreibung, ViewUIStrings.ActionWindowSearchBeschreibung),
                new CustomSearchType(Globals.OverallSearchKritENUM.Alle, ViewUIStrings.ActionWindowSearchAlle)
            };
        }

        public static ObservableCollection<CustomSearchType> getECELMSuchkritList()
        {
            return new ObservableCollection<CustomSearchType>
            {
                new CustomSearchType(Globals.OverallSearchKritENUM.Kartenkennung, ViewUIStrings.ActionWindowSearchELMKartenKennung),
                new CustomSearchType(Globals.OverallSearchKritENUM.Beschreibung, ViewUIStrings.ActionWindowSearchBeschreibung),
                new CustomSearchType(Globals.OverallSearchKritENUM.Alle, ViewUIStrings.ActionWindowSearchAlle)
            };
        }

        public static ObservableCollection<CustomSearchType> getECFPMSuchkritList()
        {
            return new ObservableCollection<CustomSearchType>
            {
                new CustomSearchType(Globals.OverallSearchKritENUM.FingerCode, ViewUIStrings.ActionWindowSearchFPMFingerNummer),
                new CustomSearchType(Globals.OverallSearchKritENUM.Beschreibung, ViewUIStrings.ActionWindowSearchBeschreibung),
                new CustomSearchType(Globals.OverallSearchKritENUM.Alle, ViewUIStrings.ActionWindowSearchAlle)
            };
        }

        /// <summary>
        /// Suchkriterien der Einträge mit DIM: logische Nummer und die vier Zeilen.
        /// </summary>
        public static ObservableCollection<CustomSearchType> getRC_DRM_DIMSuchkritList_DIM()
        {
            ObservableCollection<CustomSearchType> liste = getRC_DRM_DIMSuchkritList_DRM();
            liste.Insert(4, new CustomSearchType(Globals.OverallSearchKritENUM.Zeile2Nach, ViewUIStrings.ActionWindowSearchRDDRMDIMZeile4));
            return liste;
        }

        /// <summary>
        /// Suchkriterien der Einträge ohne DIM: die zweite Zeile nach gibt es dort nicht.
        /// </summary>
        public static ObservableCollection<CustomSearchType> getRC_DRM_DIMSuchkritList_DRM()
        {
            return new ObservableCollection<CustomSearchType>
            {
                new CustomSearchType(Globals.OverallSearchKritENUM.logische_Nummer, ViewUIStrings.ActionWindowSearchLogischeNummer),
                new CustomSearchType(Globals.OverallSearchKritENUM.Zeile1Vor, ViewUIStrings.ActionWindowSearchRDDRMDIMZeile1),
                new CustomSearchType(Globals.OverallSearchKritENUM.Zeile2Vor, ViewUIStrings.ActionWindowSearchRDDRMDIMZeile2),
                new CustomSearchType(Globals.OverallSearchKritENUM.Zeile1Nach, ViewUIStrings.ActionWindowSearchRDDRMDIMZeile3),
                new CustomSearchType(Globals.OverallSearchKritENUM.Alle, ViewUIStrings.ActionWindowSearchAlle)
            };
        }

        #endregion

        #region System, Länder, Sprachen, Benutzer

        /// <summary>
        /// Die Länder, die ein Gerät kennt: jede Systemsprache außer None.
        /// </summary>
        public static ObservableCollection<CustomGeräteLänderEinstellung> getTallavelSystemCountryList()
        {
            return new ObservableCollection<CustomGeräteLänderEinstellung>(
                Enum.GetValues(typeof(Globals.SystemSprache)).Cast<Globals.SystemSprache>()
                    .Where(sprache => sprache != Globals.SystemSprache.None)
                    .Select(sprache => new CustomGeräteLänderEinstellung(sprache)));
        }

        /// <summary>
        /// Die Anlagenarten, wie SystemSetupModel.SystemAsEnum sie liest.
        /// </summary>
        public static ObservableCollection<string> getTallavelSystemList()
        {
            return new ObservableCollection<string> { Globals.N1System, Globals.INHOME, Globals.MULTISYSTEM };
        }

        /// <summary>
        /// Die Sprachen der Oberfläche.
        /// </summary>
        public static ObservableCollection<string> getLanguageCollection()
        {
            return new ObservableCollection<string>
            {
                Globals.Deutsch, Globals.Englisch, Globals.Französisch, Globals.Dänisch, Globals.Italienisch, Globals.Niederländisch
            };
        }

        /// <summary>
        /// Kulturname ("de-DE") zur Sprache der Oberfläche; keine Sprache (""), wenn er keine nennt,
        /// etwa beim ersten Start, an dem noch keine Sprache gespeichert ist.
        /// </summary>
        public static string uiCulturstringIntoLanguage(string kultur)
        {
            switch (kultur)
            {
                case Globals.enUS:
                    return Globals.Englisch;
                case Globals.frFR:
                    return Globals.Französisch;
                case Globals.dnDN:
                    return Globals.Dänisch;
                case Globals.itIT:
                    return Globals.Italienisch;
                case Globals.nlNL:
                    return Globals.Niederländisch;
                case Globals.deDE:
                    return Globals.Deutsch;
                default:
                    return "";
            }
        }

        /// <summary>
        /// Sprache der Oberfläche zum Kulturnamen; de-DE, wenn sie unbekannt ist.
        /// </summary>
        public static string uiLanguageIntoCulturstring(string sprache)
        {
            switch (sprache)
            {
                case Globals.Englisch:
                    return Globals.enUS;
                case Globals.Französisch:
                    return Globals.frFR;
                case Globals.Dänisch:
                    return Globals.dnDN;
                case Globals.Italienisch:
                    return Globals.itIT;
                case Globals.Niederländisch:
                    return Globals.nlNL;
                default:
                    return Globals.deDE;
            }
        }

        /// <summary>
        /// Name der Benutzerrolle für Meldungen. Die Texte haben keine eigenen Ressourcen, daher
        /// steht der Name der Rolle.
        /// </summary>
        public static string getUserNameInLanguge(Globals.UserMode modus)
        {
            return modus.ToString();
        }

        /// <summary>
        /// TabItem-Name zur Toolbar-Auswahl, wie es die Views selbst zuordnen; sonst Default.
        /// </summary>
        public static Globals.TabNamen getTabnamesasEnum(string tabItemName)
        {
            switch (tabItemName)
            {
                case "Setup":
                    return Globals.TabNamen.Setup;
                case "Schaltkontakte":
                    return Globals.TabNamen.Schaltkontakte;
                case "Schleusen":
                    return Globals.TabNamen.Schleusen;
                case "InterneÖffner":
                    return Globals.TabNamen.InterneÖffnertaste;
                case "ExterneÖffner":
                    return Globals.TabNamen.ExterneÖffnertaste;
                case "ExterneÖffnerRuf":
                    return Globals.TabNamen.RufExtÖffnertaste;
                case "Codes":
                    return Globals.TabNamen.ECCom;
                case "ECELM":
                    return Globals.TabNamen.ECELM;
                case "ECFPM":
                    return Globals.TabNamen.ECFPM;
                case "Einträge":
                    return Globals.TabNamen.Einträge;
                case "Servicenamen":
                    return Globals.TabNamen.Servicenamen;
                case "Ruhetext":
                    return Globals.TabNamen.Ruhetexte;
                case "Diagnose":
                    return Globals.TabNamen.Diagnose;
                case "Eingabeformular":
                    return Globals.TabNamen.Eingabeformular;
                case "Diagnoseanzeige":
                    return Globals.TabNamen.Diagnoseanzeige;
                case "Türnamen":
                    return Globals.TabNamen.Türnamen;
                case "Geräteliste":
                    return Globals.TabNamen.Geräteliste;
                default:
                    return Globals.TabNamen.Default;
            }
        }

        #endregion

        #region Firmware und Schnittstellen

        /// <summary>
        /// Anzeige der gespeicherten Firmware-Kennung (6 Zeichen Datum und 3 Zeichen Gerät, wie
        /// sie das Gerät meldet). Steht die Kennung in der Firmwaretabelle der CustomConfig
        /// (AustauschKonfig/Firmwarestrings/&lt;Gerät&gt;Firmware mit @id = Kennung), gilt deren
        /// Text; sonst "FW: " und die Kennung.
        /// </summary>
        public static string getConvertedFirmwareName(string firmware, Globals.Geräteanschlüsse gerät)
        {
            if (String.IsNullOrEmpty(firmware))
            {
                return Globals.default_FWString;
            }
            XmlNodeList tabelle = ConfigProvider.Instance.getFirmwareTabelle(gerät);
            if (tabelle != null)
            {
                foreach (XmlElement eintrag in tabelle)
                {
                    if (eintrag.GetAttribute("id") == firmware)
                    {
                        return eintrag.InnerText;
                    }
                }
            }
            return Globals.DEFAUL_PREFIX_FW_STRING + firmware;
        }

        /// <summary>
        /// Firmware-Datum aus der alten Datenbank in die gespeicherte Form (Datum und Gerätekennung,
        /// wie bei einer Geräteantwort). Das Datum wird so übernommen, wie es in der Datenbank steht.
        /// </summary>
        public static string ConvertDBFirmware(string datenbankDatum, Globals.Geräteanschlüsse gerät)
        {
            if (String.IsNullOrEmpty(datenbankDatum))
            {
                return Globals.default_FWString;
            }
            switch (gerät)
            {
                case Globals.Geräteanschlüsse.COM:
                    return datenbankDatum.Trim() + Globals.kCOMIdent;
                case Globals.Geräteanschlüsse.DIM:
                    return datenbankDatum.Trim() + Globals.kDIMIdent;
                case Globals.Geräteanschlüsse.DRM:
                    return datenbankDatum.Trim() + Globals.kDRMIdent;
                case Globals.Geräteanschlüsse.FPM:
                    return datenbankDatum.Trim() + Globals.kFPMIdent;
                case Globals.Geräteanschlüsse.ELM:
                    return datenbankDatum.Trim() + Globals.kELMIdent;
                case Globals.Geräteanschlüsse.BIM:
                    return datenbankDatum.Trim() + Globals.kBIMIdent;
                case Globals.Geräteanschlüsse.EC:
                    return datenbankDatum.Trim() + Globals.kECIdent;
                case Globals.Geräteanschlüsse.RC:
                    return datenbankDatum.Trim() + Globals.kRUCIdent;
                default:
                    return datenbankDatum.Trim();
            }
        }

        #endregion
    }
}
