/*
 * Imports the RC readout temp files into the temporary XML project. The first file's header
 * supplies the Ruhetext lines, language, system type, sort order and the entry counts. After that,
 * fixed-size 73-byte records are decoded into either the DIM service-name model or the RC entry
 * model. insertRCInformationenAusDateiInProjekt drives the process: it calls
 * leseInfoFürRCMainHeader once per header offset, then schreibeRCDatenEintragAusDateiInProjekt
 * once per record, passing its own open FileStream so the record reader leaves it open. Main
 * records are read only from the first file, while community records continue across the files of
 * all checked and enabled RCs until the header's community count is reached.
 */
#region using

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Controls;
using System.Windows.Forms;
using ZalnoZo.Data;
using ZalnoZo.DataAccess;
using ZalnoZo.Helpers;
using ZalnoZo.Helpers.Datatypes;
using ZalnoZo.Model;
using ZalnoZo.Model.Allgemein;
using ZalnoZo.Model.Rufkontrolle;
using ZalnoZo.View;
using ZalnoZo.Resources;
using ZalnoZo.ViewModel;
using ZalnoZo.Model.Rufkontrolle.RCDIM;
using ZalnoZo.Model.Rufkontrolle.DRM;
using ZalnoZo.ViewModel.Zutrittskontrolle;
using System.Diagnostics;
using static ZalnoZo.Data.Globals;

#endregion

namespace ZalnoZo.Controller
{
    public partial class VABusController : MainModelNotificationClass
    {
        #region Public functions

        /// <summary>
        /// Die ausgelesenen Temp-Dateien der RC für die Ruhetexte DIM/DRM, RC_DIM/DRM-Codes, RC/RCE und DIM/DRM Servicenamen in das XML-Projekt austragen
        /// </summary>
        /// <param name="RCs">Die RC aus der Geräteliste</param>
        /// <param name="dateiNamen">Dateinamen der ausgelesenen RC</param>
        /// <returns>true wenn erfolgreich</returns>
        public bool insertRCInformationenAusDateiInProjekt(BindingList<RCModel> RCs, List<string> dateiNamen = null)
        {
            // Reads the whole import in one call: header, main service names, community records,
            // then deletion of every temp file. It returns false for a missing first file or any
            // exception inside the main try block.
            LoggingHandler.Instance.WriteToLog(new Log(Globals.START, MethodBase.GetCurrentMethod(), Globals.TypeMessageBox.Info), Globals.LogLevel.Info);

            #region Einlesevariablen

            // Set when the header description equals the DRM marker string. That stops main
            // service names from being read and sends the header to the DRM writer instead of the
            // Ruhetext models.
            bool ausgelesenIstDRM = false;

            string tempFileToRead = Globals.RCDATAFILE_READ;//Tempfile zu dem RC

            bool eingelesen = false;
            // Holds the six 16-byte Ruhetext lines read from header offsets 91, 107, 123, 139, 155
            // and 171, which are 16 bytes apart.
            string[] ruhetextZeilen = new string[6];
            string bliebeEmpty = "";
            // Number of main (service-name) records at offset 301, and number of community records
            // at offset 302; the second one caps the record loop over all files.
            int anzahlRCMain = 0;
            int anzahlRCCommunity = 0;
            CustomGeräteLänderEinstellung ausgelesenesLand = new CustomGeräteLänderEinstellung();

            string anlage = "";
            bool DIMFunktionsweise = false;
            // Defaults only; both are overwritten from header offset 323 before they are used.
            Globals.TallavelBusAnlage tallavelBusAnlage = Globals.TallavelBusAnlage.INHOME;
            Globals.RationSelect zuletztAnzeigen = Globals.RationSelect.First;
            #endregion

            int dateiAnzahl = 0;
            // Temp file names follow RCDATAFILE_READ + "_" + list index + "_" + Anzahl of that RC
            // + ending; list index 0 with Anzahl 2 gives RCDATAFILE_READ_0_2 plus the ending.
            // RCs[0] is indexed outside the try block, so an empty list throws to the caller
            // instead of returning false.
            tempFileToRead = Globals.RCDATAFILE_READ + "_" + dateiAnzahl.ToString() + "_" + RCs[dateiAnzahl].Anzahl + Globals.BRIVOTO_64FILEENDING;

            //Wenn die Datei die zu lesen ist nicht da, ist die Einlesephase leider fehlgeschlagen
            if (!File.Exists(tempFileToRead))
            {
                // Without the first file there is no header at all, so the import stops here with
                // an error box, and no temp files are deleted.
                MessageController.ErrorBox(Informessages.VABUS_READRC_TEMPFILE_51_ERROR);
                return false;
            }

            // Any exception inside this block is logged and turned into a false result, and the
            // temp-file deletion after it is then skipped. This includes the header exceptions for
            // an undefined language or system type.
            try
            {
                // The header always comes from the file of the first RC in the list, whatever its
                // IsChecked or IsEnabled flags are.
                using (FileStream fs = new FileStream(tempFileToRead, FileMode.Open))
                {
                    LoggingHandler.Instance.WriteToLog(new Log("{" + fs.Name + "},FileStream geöffnet", Globals.TypeMessageBox.Info), Globals.LogLevel.Info);

                    //vorhandene File  auslesen und die Services-Namen,Ruhetext,Geräteeinstellungen auslesen                                                     
                    ruhetextZeilen[0] = Convert.ToString(leseInfoFürRCMainHeader(fs, 91));
                    // Each helper call seeks to its own absolute offset before reading, so these
                    // header reads do not depend on the stream position or on each other's order.
                    ruhetextZeilen[1] = Convert.ToString(leseInfoFürRCMainHeader(fs, 107));
                    ruhetextZeilen[2] = Convert.ToString(leseInfoFürRCMainHeader(fs, 123));
                    ruhetextZeilen[3] = Convert.ToString(leseInfoFürRCMainHeader(fs, 139));
                    ruhetextZeilen[4] = Convert.ToString(leseInfoFürRCMainHeader(fs, 155));
                    ruhetextZeilen[5] = Convert.ToString(leseInfoFürRCMainHeader(fs, 171));
                    _ = (int)leseInfoFürRCMainHeader(fs, 2);
                    bliebeEmpty = (string)leseInfoFürRCMainHeader(fs, 4);
                    Convert.ToByte(leseInfoFürRCMainHeader(fs, 305));

                    // Offset 301 is a single byte, so there can be at most 255 main records.
                    // Offset 302 is a two-byte big-endian value.
                    anzahlRCMain = Convert.ToInt32(leseInfoFürRCMainHeader(fs, 301));
                    anzahlRCCommunity = Convert.ToInt32(leseInfoFürRCMainHeader(fs, 302));
                    // The helper throws for an undefined language byte, and the outer catch then
                    // makes the import return false.
                    ausgelesenesLand.SystemSprache = (SystemSprache)leseInfoFürRCMainHeader(fs, 322);

                    // A DRM file has no main service names, so the main count is forced to zero
                    // and the service-name loop below reads nothing.
                    if (bliebeEmpty == "DRM HD - SSS TALLAVEL - VARIOBUS")
                    {
                        ausgelesenIstDRM = true;
                        anzahlRCMain = 0;
                        if (Enum.IsDefined(typeof(SystemSprache), (int)ausgelesenesLand.SystemSprache))
                        {
                            // Rebuilds the country setting from the raw language value, using the
                            // RC connection type.
                            ausgelesenesLand = new Helpers.Datatypes.CustomGeräteLänderEinstellung((int)ausgelesenesLand.SystemSprache, Globals.Geräteanschlüsse.RC);
                        }
                    }

                    // The 50 bytes at offset 251 are returned as a string whose first two
                    // characters decide the DIM mode.
                    anlage = Convert.ToString(leseInfoFürRCMainHeader(fs, 251));

                    // DIM mode is on only when the string starts with '1' followed by a space, or
                    // with a space followed by 'ÿ'; any other start switches it off.
                    if (GlobalHelpers.Left(anlage, 2) == '1'.ToString() + ' '.ToString() || GlobalHelpers.Left(anlage, 2) == ' '.ToString() + 'ÿ'.ToString())
                    {
                        DIMFunktionsweise = true;
                    }
                    else
                    {
                        DIMFunktionsweise = false;
                    }

                    // Offset 323: the helper masks the byte, adds one and checks the value against
                    // TallavelBusAnlage; an undefined result throws.
                    tallavelBusAnlage = (Globals.TallavelBusAnlage)leseInfoFürRCMainHeader(fs, 323);

                    // Inside the helper, 61763 is masked with 0x0FFF, which gives offset 323
                    // again, and the upper nibble of that byte is used. So system type and sort
                    // order share one byte: 0x12 gives system value 3 and sort value 2.
                    zuletztAnzeigen = (RationSelect)leseInfoFürRCMainHeader(fs, 61763);

                    // The three setup models are taken from the temp XML and their properties are
                    // set directly below.
                    var drmModel = XMLProjectdataManager.Instance.ladeDRMSetup(XMLTypes.tempXML);
                    var systemModel = XMLProjectdataManager.Instance.ladeSystemSetup(XMLTypes.tempXML);
                    var rcDimModel = XMLProjectdataManager.Instance.ladeRCDIMSetup(XMLTypes.tempXML);

                    // Zusatzanzeige and DRMPasswort get fixed values on every import, whatever the
                    // file contains.
                    drmModel.Zusatzanzeige = Globals.RationSelect.First;
                    drmModel.DRMPasswort = "2222";

                    drmModel.Standardsortierung = zuletztAnzeigen;

                    systemModel.Ländereinstellung = ausgelesenesLand;
                    systemModel.SystemAsEnum = tallavelBusAnlage;

                    rcDimModel.DIMFunktionsweise = DIMFunktionsweise;

                    // For DRM files the rest of the header goes to
                    // schreibeDRMHeaderInformationAusDateiInProjekt, with an empty file name and
                    // the stream that is still open.
                    if (ausgelesenIstDRM)
                    {
                        schreibeDRMHeaderInformationAusDateiInProjekt("", fs);
                    }
                    else
                    {
                        var dimModel = XMLProjectdataManager.Instance.ladeDIMRuhetext(XMLTypes.tempXML);
                        // Each line is converted from the bus character set using the language
                        // just read; all six lines go into the DIM Ruhetext.
                        dimModel.Zeile1 = GlobalHelpers.convertASCIIfromBUStoPC(ruhetextZeilen[0], ausgelesenesLand.SystemSprache);
                        dimModel.Zeile2 = GlobalHelpers.convertASCIIfromBUStoPC(ruhetextZeilen[1], ausgelesenesLand.SystemSprache);
                        dimModel.Zeile3 = GlobalHelpers.convertASCIIfromBUStoPC(ruhetextZeilen[2], ausgelesenesLand.SystemSprache);
                        dimModel.Zeile4 = GlobalHelpers.convertASCIIfromBUStoPC(ruhetextZeilen[3], ausgelesenesLand.SystemSprache);
                        dimModel.Zeile5 = GlobalHelpers.convertASCIIfromBUStoPC(ruhetextZeilen[4], ausgelesenesLand.SystemSprache);
                        dimModel.Zeile6 = GlobalHelpers.convertASCIIfromBUStoPC(ruhetextZeilen[5], ausgelesenesLand.SystemSprache);

                        //DRM wird immer mit eingelesen
                        var drmRuhetextModel = XMLProjectdataManager.Instance.ladeDRMRuhetext(XMLTypes.tempXML);

                        // The DRM Ruhetext receives only the first three of the same six lines.
                        drmRuhetextModel.Zeile1 = GlobalHelpers.convertASCIIfromBUStoPC(ruhetextZeilen[0], ausgelesenesLand.SystemSprache);
                        drmRuhetextModel.Zeile2 = GlobalHelpers.convertASCIIfromBUStoPC(ruhetextZeilen[1], ausgelesenesLand.SystemSprache);
                        drmRuhetextModel.Zeile3 = GlobalHelpers.convertASCIIfromBUStoPC(ruhetextZeilen[2], ausgelesenesLand.SystemSprache);
                    }

                    //ausgelesene Servicename lösche in der XML-Datei und schreibe die neu ausgelesene Servicenamen in die XML
                    var eintraegeDienstnamenModel = XMLProjectdataManager.Instance.ladeDIMServiceNamen(XMLTypes.tempXML);
                    // Existing service names are cleared first, so a repeated import replaces them
                    // instead of appending to them.
                    eintraegeDienstnamenModel.löscheAlleEinträge();

                    for (int zaehlerServiceName = 1; zaehlerServiceName <= anzahlRCMain; zaehlerServiceName++)
                    {
                        // Main records are 73 bytes each, starting at offset 336: record 1 is at
                        // 336, record 2 at 409, record 3 at 482. The open stream is passed in, so
                        // the reader does not close it.
                        schreibeRCDatenEintragAusDateiInProjekt("", fs, (336 + (zaehlerServiceName - 1) * 73), eintraegeDienstnamenModel, ausgelesenesLand);
                    }

                    // The explicit close lets the log line report it; the using block's later
                    // dispose does nothing more on a closed stream.
                    fs.Close();
                    LoggingHandler.Instance.WriteToLog(new Log("{" + fs.Name + "},FileStream geschlossen", Globals.TypeMessageBox.Info), Globals.LogLevel.Info);
                }//using der FileStram

                // With no community records the import ends here. This return also skips the
                // temp-file deletion at the end of the method.
                if (anzahlRCCommunity == 0)
                {
                    eingelesen = true;
                    return eingelesen;
                }

                // Community records in the first file follow right after the main records: with 3
                // main records the first one is at 336 + 3 * 73 = 555.
                int zuLesenderEintrag = 336 + (anzahlRCMain * 73);
                int nochZuLesenderEinträgeAufSeite = 336;
                int einträgeAufDieserSeite = 0;
                dateiAnzahl = 0;

                var eintraegeRCModel = XMLProjectdataManager.Instance.ladeRC_DIM_DRMCOMEinträge(XMLTypes.tempXML);
                // Cleared so that a repeated import replaces the RC entries instead of adding to
                // them.
                eintraegeRCModel.löscheAlleEinträge();

                // Counts community records over all files and is never reset. The total read
                // therefore stops at the first header's anzahlRCCommunity, however the records are
                // spread over the files.
                int testForBreak = 0;

                //Schleife um durch alle Dateien zu gehen
                for (; dateiAnzahl < RCs.Count(); ++dateiAnzahl)
                {
                    // Rebuilds the file name for the current list index with the naming rule used
                    // for the header file.
                    tempFileToRead = Globals.RCDATAFILE_READ + "_" + dateiAnzahl.ToString() + "_" + RCs[dateiAnzahl].Anzahl + Globals.BRIVOTO_64FILEENDING;
                    // Unchecked or disabled RCs are skipped without a message; their temp files
                    // are still deleted at the end.
                    if (RCs[dateiAnzahl].IsChecked && RCs[dateiAnzahl].IsEnabled)
                    {
                        //auslesen der Temp-File
                        if (!File.Exists(tempFileToRead))
                        {
                            // A missing file for a selected RC is only logged as a warning and
                            // skipped, so the import can still return true with fewer records.
                            var fehlerNachricht = "Datei zum Einlesen für den RC: {" + (dateiAnzahl+1) + "} mit Anzahl ECE: {" + RCs[dateiAnzahl].Anzahl + "} wurde nicht wie erwartet gefunden" 
                                + "Dateiname:{" + tempFileToRead + "}";
                            fehlerNachricht += Environment.NewLine + "Wenn von den RC gelesen wird, werden diese Datein mit RC und Anzahlnummerierung generiert. Zur Zuordnung dieser Datein werden die" +
                                " Einstellungen in der Geräteliste verwendet Es ist möglich, dass Sie vom RC gelesen haben und zwischenzeitlich in der Geräteliste zusätzlich RC oder" +
                                " EC spezifiziert haben von denen auch nicht gelesen wurde.";
                            LoggingHandler.Instance.WriteToLog(new Log(fehlerNachricht, Globals.TypeMessageBox.Info), Globals.LogLevel.Warining);
                            continue;
                        }

                        using (FileStream fs = new FileStream(tempFileToRead, FileMode.Open))
                        {
                            LoggingHandler.Instance.WriteToLog(new Log("{" + fs.Name + "},FileStream geöffnet", Globals.TypeMessageBox.Info), Globals.LogLevel.Info);                            
                            // Errors while reading this file are logged with its name, and the
                            // stream is closed before they are rethrown to the outer catch, which
                            // returns false.
                            try
                            {
                                //Jede Datei wird am Anfang durchsucht welche Einträge in ihr enthalten sind
                                if (dateiAnzahl == 0)
                                {
                                    //In der ersten Datei folgen die Einträge auf die bereits gelesenen Servicenamen
                                    fs.Seek(zuLesenderEintrag, SeekOrigin.Begin);
                                    // The position is kept in this variable and handed to the
                                    // record reader, which seeks on its own; the Seek above does
                                    // not decide where records are read.
                                    nochZuLesenderEinträgeAufSeite = zuLesenderEintrag;

                                    // In the first file the main records already sit on the first
                                    // page, so the page count starts at anzahlRCMain and the first
                                    // block's 50-record limit covers both kinds of record.
                                    einträgeAufDieserSeite = anzahlRCMain;
                                }
                                else
                                {
                                    // Files after the first hold only community records, starting
                                    // at offset 336 with an empty page count.
                                    fs.Seek(336, SeekOrigin.Begin);
                                    nochZuLesenderEinträgeAufSeite = 336;
                                    einträgeAufDieserSeite = 0;
                                }

                                string dateiAnzahlNummer = Globals.RCDATAFILE_READ + "_" + dateiAnzahl.ToString() + "_" + RCs[dateiAnzahl].Anzahl + Globals.BRIVOTO_64FILEENDING;

                                // Besides the selection and the file check, this skips the file
                                // once the community total has already been reached in earlier
                                // files.
                                if (RCs[dateiAnzahl].IsChecked && File.Exists(dateiAnzahlNummer) && testForBreak < anzahlRCCommunity)
                                {
                                    // The loop also ends when the position reaches
                                    // Globals.MAXPOS_RC_EINTRÄGE. Records still missing at that
                                    // point are taken from the next selected file, because
                                    // testForBreak carries over.
                                    do
                                    {                                        
                                        // Reads one 73-byte record at the current position and
                                        // appends it to the RC entry model.
                                        schreibeRCDatenEintragAusDateiInProjekt("", fs, nochZuLesenderEinträgeAufSeite, eintraegeRCModel, ausgelesenesLand);

                                        nochZuLesenderEinträgeAufSeite = nochZuLesenderEinträgeAufSeite + 73;
                                        testForBreak++;
                                        einträgeAufDieserSeite++;

                                        // Leaves the loop before the page checks once the total is
                                        // reached; position and page count are set again for the
                                        // next file anyway.
                                        if (testForBreak >= anzahlRCCommunity)
                                        {
                                            break;
                                        }

                                        //Im ersten Block (bis 4k) passen 50 Einträge, danach 55 Einträge pro Seite
                                        if (nochZuLesenderEinträgeAufSeite <= 4096)
                                        {
                                            // With no main records, the 50th record is read at 336
                                            // + 49 * 73 = 3913. The position then becomes 3986,
                                            // still at or below 4096, so this branch applies and
                                            // the next record is read at 4096 + 50 = 4146.
                                            if (einträgeAufDieserSeite >= 50)
                                            {
                                                einträgeAufDieserSeite = 0;
                                                nochZuLesenderEinträgeAufSeite = 4096 + 50;
                                            }
                                        }
                                        else if (einträgeAufDieserSeite >= 55)
                                        {
                                            einträgeAufDieserSeite = 0;
                                            // Later pages hold 55 records after a 50-byte page
                                            // start. The position is rounded down to its 4096-byte
                                            // page, moved on one page and offset by 50. Example:
                                            // 4146 + 55 * 73 = 8161 (0x1FE1), which masks to 4096,
                                            // giving 4096 + 4096 + 50 = 8242; the next page gives
                                            // 12257, which masks to 8192, giving 12338.
                                            nochZuLesenderEinträgeAufSeite = ((nochZuLesenderEinträgeAufSeite & 0xF000) + 4096) + 50;
                                            LoggingHandler.Instance.WriteToLog(new Log("RC-> Einträge einlesen: Unterbrechung durch PageHeader (HeaderX) -> Sprung zum nächsten Eintragssatz",
                                                Globals.TypeMessageBox.Info), Globals.LogLevel.Info);
                                        }
                                    } while (nochZuLesenderEinträgeAufSeite < Globals.MAXPOS_RC_EINTRÄGE);

                                    // Reset after each file; the next file's branch above sets the
                                    // start position again anyway.
                                    nochZuLesenderEinträgeAufSeite = 336;
                                }
                                fs.Close();
                                LoggingHandler.Instance.WriteToLog(new Log("{" + fs.Name + "},FileStream geschlossen", Globals.TypeMessageBox.Info), Globals.LogLevel.Info);
                            }
                            catch (Exception ex)
                            {
                                LoggingHandler.Instance.WriteToLog(new Log("Fehler beim Einlesen der RC Einträge von der Datei: {" + tempFileToRead + "}"
                                    , Globals.TypeMessageBox.Info), Globals.LogLevel.Exception);
                                // Closes the stream before rethrowing so the log shows it closed;
                                // the using block then finds it already closed.
                                fs.Close();
                                LoggingHandler.Instance.WriteToLog(new Log("{" + fs.Name + "},FileStream geschlossen", Globals.TypeMessageBox.Info), Globals.LogLevel.Info);
                                throw ex;
                            }
                        }//using schließ ich File_Stram             
                    }
                }//durchgehen der Datein                           
            }
            catch (Exception ex)
            {
                // Every failure in the header or record phase ends here: it is logged with its
                // stack trace and the import returns false without deleting temp files.
                LoggingHandler.Instance.WriteToLog(new Log(ex, ex.StackTrace.ToString(), "Fehler beim Einlesen der RC Einträge von der Datei"
                   , Globals.TypeMessageBox.Error, false), Globals.LogLevel.Exception);
                return false;
            }

            LoggingHandler.Instance.WriteToLog(new Log("Verbleibende Temp-Datein für die RC werden gelöscht", Globals.TypeMessageBox.Info, false), Globals.LogLevel.Info);

            for (int i = 0; i < RCs.Count; i++)
            {
                // Tries every Anzahl from 0 up to and including MAX_ANZAHL_PER_RC for each list
                // index, not only the Anzahl currently set. Files written under an earlier
                // device-list setting are therefore removed too.
                for (int anzahl = 0; anzahl <= MAX_ANZAHL_PER_RC; anzahl++)
                {
                    tempFileToRead = Globals.RCDATAFILE_READ + "_" + i + "_" + anzahl + Globals.BRIVOTO_64FILEENDING;
                    if (File.Exists(tempFileToRead))
                    {
                        try
                        {
                            File.Delete(tempFileToRead);
                            LoggingHandler.Instance.WriteToLog(new Log(Globals.RCDATAFILE_READ + " wurde gelöscht.", Globals.TypeMessageBox.Info, false), Globals.LogLevel.Info);
                        }
                        catch (Exception ex)
                        {
                            // A failed delete is wrapped and thrown to the caller; it lies outside
                            // the try block, so it does not become a false result.
                            throw new Exception(Informessages.DRM_DATENDATEIERROR + Globals.RCDATAFILE_READ, ex);
                        }
                    }
                }
            }
            LoggingHandler.Instance.WriteToLog(new Log(Globals.END, MethodBase.GetCurrentMethod(), Globals.TypeMessageBox.Info), Globals.LogLevel.Info);
            return true;
        }

        /// <summary>
        /// Ließt aus dem FileStream Datenpackets je nach abhängig von der Konstanten und wandelt diese in einen String/Enum/Int um und gibt diesen zurück
        /// </summary>
        /// <param name="headerFileStream">FileStream mit den Daten der RC-Datei</param>
        /// <param name="konstante">Adresse des Wertes in der Datei</param>
        /// <returns>den je nach Konstante string, Enum oder int  Wert</returns>

        private object leseInfoFürRCMainHeader(FileStream headerFileStream, int konstante)
        {
            // parameter is the byte length of one Ruhetext line. The two strings built from it are
            // the all-0xFF and all-'?' patterns that count as an empty line.
            int parameter = 16;
            char vorZeichen_Y = '\xFF';
            char vorzeichen_F = '?';
            string vorZeichen_Y_s = new string(vorZeichen_Y, parameter);
            string vorzeichen_F_s = new string(vorzeichen_F, parameter);
            string info = "";

            // Each case seeks to its own absolute offset before reading. A constant with no case
            // falls through to default and returns an empty string.
            switch (konstante)
            {
                case 0:
                    int returnInt_RC_Anzahl = 0;
                    headerFileStream.Seek(konstante, SeekOrigin.Begin);
                    // Only the low nibble of byte 0 is kept: 0x35 gives 5.
                    returnInt_RC_Anzahl = headerFileStream.ReadByte() & 0xF;
                    return returnInt_RC_Anzahl;

                case 1:
                    int returnInt_DRM_CommunityCodes_Anzahl = 0;
                    headerFileStream.Seek(konstante, SeekOrigin.Begin);
                    returnInt_DRM_CommunityCodes_Anzahl = headerFileStream.ReadByte();
                    return returnInt_DRM_CommunityCodes_Anzahl;

                case 2:
                    byte[] intBuffer_MeldeStellenAnzahl = new byte[2];
                    headerFileStream.Seek(konstante, SeekOrigin.Begin);
                    headerFileStream.Read(intBuffer_MeldeStellenAnzahl, 0, 2);
                    // Reversing the two bytes before BitConverter reads them as big-endian on a
                    // little-endian machine: the bytes 0x01 0x2C give 300.
                    Array.Reverse(intBuffer_MeldeStellenAnzahl);
                    int returnInt_MeldeStellenAnzahl = BitConverter.ToUInt16(intBuffer_MeldeStellenAnzahl, 0);
                    return returnInt_MeldeStellenAnzahl;

                case 4:
                    byte[] byteArayyBuffer_DescriptionMasterCode = new byte[30];
                    headerFileStream.Seek(konstante, SeekOrigin.Begin);
                    headerFileStream.Read(byteArayyBuffer_DescriptionMasterCode, 0, 30);
                    // The 30 bytes are decoded as ASCII with no trimming, so padding characters
                    // stay part of the description string.
                    info = Encoding.ASCII.GetString(byteArayyBuffer_DescriptionMasterCode);
                    break;

                case 91:
                    byte[] byteArrayBuffer_RCDE_Ruhetext_Calibration = new byte[parameter];
                    headerFileStream.Seek(konstante, SeekOrigin.Begin);
                    headerFileStream.Read(byteArrayBuffer_RCDE_Ruhetext_Calibration, 0, parameter);
                    info = Encoding.ASCII.GetString(byteArrayBuffer_RCDE_Ruhetext_Calibration);
                    // Encoding.ASCII decodes every byte above 0x7F as '?'. A line stored as
                    // sixteen 0xFF bytes therefore arrives as sixteen '?' and is caught by the
                    // second comparison.
                    if ((info == vorZeichen_Y_s) || (info == vorzeichen_F_s))
                    {
                        info = string.Empty;
                    }

                    break;

                // Same 16-byte handling as offset 91, applied to the next Ruhetext line; the
                // following cases repeat it 16 bytes further on each time.
                case 107:
                    byte[] byteArrayBuffer_RCDE_Ruhetext_First = new byte[parameter];
                    headerFileStream.Seek(konstante, SeekOrigin.Begin);
                    headerFileStream.Read(byteArrayBuffer_RCDE_Ruhetext_First, 0, parameter);
                    info = Encoding.ASCII.GetString(byteArrayBuffer_RCDE_Ruhetext_First);
                    if ((info == vorZeichen_Y_s) || (info == vorzeichen_F_s))
                    {
                        info = string.Empty;
                    }

                    break;

                case 123:
                    byte[] byteArrayBuffer_RCDE_Ruhetext_Second = new byte[parameter];
                    headerFileStream.Seek(konstante, SeekOrigin.Begin);
                    headerFileStream.Read(byteArrayBuffer_RCDE_Ruhetext_Second, 0, parameter);
                    info = Encoding.ASCII.GetString(byteArrayBuffer_RCDE_Ruhetext_Second);
                    if ((info == vorZeichen_Y_s) || (info == vorzeichen_F_s))
                    {
                        info = string.Empty;
                    }
                    break;

                case 139:
                    byte[] byteArrayBuffer_RCDE_Ruhetext_Third = new byte[parameter];
                    headerFileStream.Seek(konstante, SeekOrigin.Begin);
                    headerFileStream.Read(byteArrayBuffer_RCDE_Ruhetext_Third, 0, parameter);
                    info = Encoding.ASCII.GetString(byteArrayBuffer_RCDE_Ruhetext_Third);
                    if ((info == vorZeichen_Y_s) || (info == vorzeichen_F_s))
                    {
                        info = string.Empty;
                    }
                    break;

                case 155:
                    byte[] byteArrayBuffer_RCDE_Ruhetext_Fourth = new byte[parameter];
                    headerFileStream.Seek(konstante, SeekOrigin.Begin);
                    headerFileStream.Read(byteArrayBuffer_RCDE_Ruhetext_Fourth, 0, parameter);
                    info = Encoding.ASCII.GetString(byteArrayBuffer_RCDE_Ruhetext_Fourth);
                    if ((info == vorZeichen_Y_s) || (info == vorzeichen_F_s))
                    {
                        info = string.Empty;
                    }
                    break;

                case 171:
                    byte[] byteArrayBuffer_RCDE_Ruhetext_Fifth = new byte[parameter];
                    headerFileStream.Seek(konstante, SeekOrigin.Begin);
                    headerFileStream.Read(byteArrayBuffer_RCDE_Ruhetext_Fifth, 0, parameter);
                    info = Encoding.ASCII.GetString(byteArrayBuffer_RCDE_Ruhetext_Fifth);
                    if ((info == vorZeichen_Y_s) || (info == vorzeichen_F_s))
                    {
                        info = string.Empty;
                    }
                    break;

                case 251:
                    byte[] byteArrayBuffer_RCDE_DIMFunktionsweise_Betriebsart = new byte[50];
                    headerFileStream.Seek(konstante, SeekOrigin.Begin);
                    headerFileStream.Read(byteArrayBuffer_RCDE_DIMFunktionsweise_Betriebsart, 0, 50);
                    // These 50 bytes go through GlobalHelpers.ByteArrayToString instead of
                    // Encoding.ASCII, unlike the Ruhetext lines.
                    info = GlobalHelpers.ByteArrayToString(byteArrayBuffer_RCDE_DIMFunktionsweise_Betriebsart);
                    break;

                case 301:
                    int returnInt_RCMain_Anzahl = 0;
                    headerFileStream.Seek(konstante, SeekOrigin.Begin);
                    // A single byte; ReadByte returns -1 if the stream ends before offset 301.
                    returnInt_RCMain_Anzahl = headerFileStream.ReadByte();
                    return returnInt_RCMain_Anzahl;

                case 302:
                    byte[] byteArrayBuffer_RCCommunity_Anzahl = new byte[2];
                    headerFileStream.Seek(konstante, SeekOrigin.Begin);
                    headerFileStream.Read(byteArrayBuffer_RCCommunity_Anzahl, 0, 2);
                    // Same big-endian two-byte read as offset 2: the bytes 0x00 0x64 give 100
                    // community records.
                    Array.Reverse(byteArrayBuffer_RCCommunity_Anzahl);
                    int returnInt_RCCommunity_Anzahl = BitConverter.ToUInt16(byteArrayBuffer_RCCommunity_Anzahl, 0);
                    return returnInt_RCCommunity_Anzahl;

                case 305:
                    int returnInt_Byte305 = 0;
                    headerFileStream.Seek(konstante, SeekOrigin.Begin);
                    // Returned as the raw byte value without any check.
                    returnInt_Byte305 = headerFileStream.ReadByte();
                    return returnInt_Byte305;

                case 4096:
                    int returnInt_OberesNibble = 0;
                    // 4096 & 0xFF is 0, so this case reads byte 0 and returns its upper nibble:
                    // 0x35 gives 3.
                    headerFileStream.Seek(konstante & 0xFF, SeekOrigin.Begin);
                    returnInt_OberesNibble = (headerFileStream.ReadByte() & 0xF0) / 16;
                    return returnInt_OberesNibble;

                case 322:
                    int ausgelesenesLand_BUS_SprachenEinstellung = 0;
                    headerFileStream.Seek(konstante, SeekOrigin.Begin);
                    ausgelesenesLand_BUS_SprachenEinstellung = headerFileStream.ReadByte();
                    SystemSprache returnAsEnum = SystemSprache.Deutschland;

                    // An undefined language byte, including the -1 returned at end of stream, is
                    // not defaulted: it throws with Informessages.VABUSRCHeader1.
                    if (Enum.IsDefined(typeof(SystemSprache), ausgelesenesLand_BUS_SprachenEinstellung))
                    {
                        returnAsEnum = (SystemSprache)ausgelesenesLand_BUS_SprachenEinstellung;
                    }
                    else
                    {
                        throw new Exception(Informessages.VABUSRCHeader1);
                    }

                    return returnAsEnum;

                case 323:
                    int intBuffer_BUS_AnlagenEinstellung = 0;

                    headerFileStream.Seek(konstante, SeekOrigin.Begin);
                    intBuffer_BUS_AnlagenEinstellung = (headerFileStream.ReadByte() & GlobalHelpers.HexToDec("F"));

                    TallavelBusAnlage returnasEnum = TallavelBusAnlage.INHOME;

                    // The masked value is raised by one before the enum check, so a stored value n
                    // maps to enum value n + 1. A result with no enum member throws with
                    // Informessages.VABUSDRMHeader4.
                    intBuffer_BUS_AnlagenEinstellung = intBuffer_BUS_AnlagenEinstellung + 1;

                    if (Enum.IsDefined(typeof(TallavelBusAnlage), intBuffer_BUS_AnlagenEinstellung))
                    {
                        returnasEnum = (TallavelBusAnlage)intBuffer_BUS_AnlagenEinstellung;
                    }
                    else
                    {
                        throw new Exception(Informessages.VABUSDRMHeader4);
                    }

                    return returnasEnum;

                case 61763:
                    int intBuffer_DRM_Standardsortierung = 0;

                    // 61763 is 0xF143; masking with 0x0FFF gives 0x143 = 323, the same byte as the
                    // system type.
                    headerFileStream.Seek(konstante & 0x0FFF, SeekOrigin.Begin);
                    intBuffer_DRM_Standardsortierung = headerFileStream.ReadByte();
                    // Upper nibble plus one: 0x0? gives 1, 0x1? gives 2, 0x2? gives 3.
                    intBuffer_DRM_Standardsortierung = (intBuffer_DRM_Standardsortierung & 0xF0) / 16;
                    intBuffer_DRM_Standardsortierung += 1;

                    // Any result above 2 is replaced by 1, and an info dialog is shown instead of
                    // throwing, so the import continues.
                    if (intBuffer_DRM_Standardsortierung > 0x02)//Schutz gegen > als 2 bei default 1
                    {
                        intBuffer_DRM_Standardsortierung = 1;
                        MessageController.InfoBoxasDialog(Informessages.VABUSDRMUNDRCHeader5);
                    }
                    else if (intBuffer_DRM_Standardsortierung <= 0x00)
                    {
                        intBuffer_DRM_Standardsortierung = 1;
                        MessageController.InfoBoxasDialog(Informessages.VABUSDRMUNDRCHeader5);
                    }

                    RationSelect returnAsEnum_DRM_Standardsortierung = RationSelect.First;

                    // If RationSelect has no member for the value, First is returned.
                    if (Enum.IsDefined(typeof(RationSelect), intBuffer_DRM_Standardsortierung))
                    {
                        returnAsEnum_DRM_Standardsortierung = (RationSelect)intBuffer_DRM_Standardsortierung;
                    }

                    return returnAsEnum_DRM_Standardsortierung;

                default:
                    break;
            }

            // Only the string cases reach this return; the numeric and enum cases return directly.
            return info;
        }

        /// <summary>
        /// Ließt aus dem FileStream des zu lesenden RC_EintragsIndex die Daten eines Eintrages aus und speichert diese in den XML-Dateien
        /// </summary>
        /// <param name="dataTempFileName">Absoluter Pfad der zu lesenden DRM-RC-Datei</param>
        /// <param name="fileStream">wenn diese nicht null ist wird der nicht bestehende dataTempFileName zum Enduserlisting eingelesen - optional ist der bereits geöffnete FileStream wenn geöffnet</param>
        /// <param name="zuLesenderEintragIndex">Datensatzpointer des zu lesenden RC_DRW_COM-Eintrages</param>
        /// <param name="EinträgeOrderServicenamen">entweder eine Referenz auf die DIM-Servicenamen-Ansicht oder auf die RC-Ansicht</param>
        /// <param name="ausgelesenesLand">Die CustomGeräteeinstellungen für die ausgelesende Datei</param>
        public void schreibeRCDatenEintragAusDateiInProjekt(string dataTempFileName, FileStream fileStream, int zuLesenderEintragIndex, object EinträgeOrderServicenamen,
            CustomGeräteLänderEinstellung ausgelesenesLand)
        {
            // Decodes one 73-byte record at zuLesenderEintragIndex and appends it to whichever
            // model was passed in.
            LoggingHandler.Instance.WriteToLog(new Log(Globals.START, MethodBase.GetCurrentMethod(), Globals.TypeMessageBox.Info, dataTempFileName,
                zuLesenderEintragIndex, ausgelesenesLand), Globals.LogLevel.Info);

            bool istServiceNamen = false;

            RC_DIM_DRM_COMEinträgeModel eintraegeRCModel = null;
            DIMServiceNamenModel eintraegeDienstnamenModel = null;

            // The target model is chosen by exact runtime type. A DIMServiceNamenModel switches to
            // the service-name form, which skips the offset byte, the sort value and the record
            // position.
            if (EinträgeOrderServicenamen.GetType().Equals(typeof(RC_DIM_DRM_COMEinträgeModel)))
            {
                eintraegeRCModel = EinträgeOrderServicenamen as RC_DIM_DRM_COMEinträgeModel;
            }
            else if (EinträgeOrderServicenamen.GetType().Equals(typeof(DIMServiceNamenModel)))
            {
                eintraegeDienstnamenModel = EinträgeOrderServicenamen as DIMServiceNamenModel;
                istServiceNamen = true;
            }

            bool keepFileOpen = false;
            FileStream tempVABusFileStream = null;
            try
            {
                // A stream passed in belongs to the caller and is left open on success. Otherwise
                // dataTempFileName is opened here and closed at the end.
                if (fileStream != null)
                {
                    tempVABusFileStream = fileStream;
                    keepFileOpen = true;
                }
                else
                {
                    tempVABusFileStream = new FileStream(dataTempFileName, FileMode.Open);

                    LoggingHandler.Instance.WriteToLog(new Log("{" + tempVABusFileStream.Name + "},FileStream geöffnet", Globals.TypeMessageBox.Info), Globals.LogLevel.Info);
                }

                string logNummer = "";
                byte[] einTraggsBloc = new byte[73];

                RationSelect zuletztAnzeigenEnum = RationSelect.First;

                tempVABusFileStream.Seek(zuLesenderEintragIndex, SeekOrigin.Begin);
                tempVABusFileStream.Read(einTraggsBloc, 0, 73);

                string anlage = "";//Nebenstelle
                string ecOderRC = "";//Gerät RC oder RCE
                string runde = "";//Runde
                int tempIndex = 0;

                string[] ganzerEintrag = new string[4];
                bool[] zuleseneBytes = new bool[8] { false, false, false, false, false, false, false, false, };

                // The reader is not disposed, because disposing a BinaryReader closes the
                // underlying stream, which the caller may still be using.
                BinaryReader reader = new BinaryReader(tempVABusFileStream);

                tempVABusFileStream.Seek(zuLesenderEintragIndex, SeekOrigin.Begin);
                // Re-seeks and reads the same 73 bytes through the reader; the bytes read here are
                // the ones decoded below.
                einTraggsBloc = reader.ReadBytes(73);

                string eintraggsBlocString = GlobalHelpers.ByteArrayToString(einTraggsBloc);
                string eintraggsBlocAsciiString = GlobalHelpers.ByteArrayToStringAscII(einTraggsBloc);

                byte einTragblockGültigkeitsIndex = einTraggsBloc[0];

                // The block string is consumed from the front as fields are decoded: 1 character
                // here, then 2, 2, 2 and 1, then four times 16. That leaves character 72 for the
                // offset byte.
                eintraggsBlocString = eintraggsBlocString.Remove(0, 1);

                //first 2 character
                string eintraggsBlocErsteHeaderASCII_Text_DRM_COM_Empfang_RC = GlobalHelpers.Left(eintraggsBlocString, 2);

                // The device-number field is the upper nibble of the second header character: 0x35
                // gives 3.
                int eintraggsBlocZweiHeaderASCII_Text_DRM_COM_Empfang_RC = (Convert.ToInt32(eintraggsBlocErsteHeaderASCII_Text_DRM_COM_Empfang_RC[1]) & GlobalHelpers.HexToDec("F0")) / 16;

                anlage = eintraggsBlocZweiHeaderASCII_Text_DRM_COM_Empfang_RC.ToString();

                // If that upper nibble is zero, ecOderRC and runde stay empty, while anlage is
                // still "0".
                if ((Convert.ToInt32(eintraggsBlocErsteHeaderASCII_Text_DRM_COM_Empfang_RC[1]) & GlobalHelpers.HexToDec("F0")) != 0)
                {
                    // Zero low five bits in the first header character means a plain RC. The round
                    // is then "7." plus the second character's low nibble plus one: 0x32 gives
                    // "7.3".
                    if (((Convert.ToInt32(eintraggsBlocErsteHeaderASCII_Text_DRM_COM_Empfang_RC[0]) & GlobalHelpers.HexToDec("1F")) == 0))
                    {
                        ecOderRC = "RC";
                        runde = "7." + ((Convert.ToInt32(eintraggsBlocErsteHeaderASCII_Text_DRM_COM_Empfang_RC[1]) &
                             GlobalHelpers.HexToDec("F")) + 1);
                    }
                    else
                    {
                        // Otherwise the device text is "RCE " plus the first character's full
                        // decimal value, and the round is the low nibble plus one without a
                        // prefix: 0x05 and 0x32 give "RCE 5" and "3".
                        ecOderRC = "RCE " + Convert.ToInt32(eintraggsBlocErsteHeaderASCII_Text_DRM_COM_Empfang_RC[0]).ToString();
                        runde = (Convert.ToInt32(eintraggsBlocErsteHeaderASCII_Text_DRM_COM_Empfang_RC[1] & GlobalHelpers.HexToDec("F")) + 1).ToString();
                    }
                }

                eintraggsBlocString = eintraggsBlocString.Remove(0, 2);

                // The log number is built by the helper from two slices of the raw byte block,
                // taken from bytes 3 to 6.
                logNummer = GlobalHelpers.extractLogNumerFrom2Bytes(GlobalHelpers.getPartofByteArray(einTraggsBloc, 3, 4), GlobalHelpers.getPartofByteArray(einTraggsBloc, 5, 6));

                eintraggsBlocString = eintraggsBlocString.Remove(0, 2);

                eintraggsBlocString = eintraggsBlocString.Remove(0, 2);

                // Byte 7 holds eight flags, which the loop below spreads into zuleseneBytes.
                int helfer = einTraggsBloc[7];

                eintraggsBlocString = eintraggsBlocString.Remove(0, 1);

                // Bit i of byte 7 ends up in zuleseneBytes[i]: each pass tests the top bit, then
                // shifts the lower seven bits up. 0xA0 sets indices 7 and 5 only.
                for (int zaehlhelfer = 7; zaehlhelfer >= 0; zaehlhelfer--)
                {
                    if (helfer > 127)
                    {
                        zuleseneBytes[zaehlhelfer] = true;
                    }
                    helfer = (int)((helfer & GlobalHelpers.HexToDec("7F")) * 2);
                }

                // Bytes 8 to 71 form four 16-byte texts; each is converted with the read language
                // and trimmed.
                for (int länge = 1; länge <= 4; länge++)
                {
                    string zuÜbersetzendeBlock = string.Empty;

                    //16 Bytes des Datenblocks werden jeweils entsprechend ausgelesen
                    zuÜbersetzendeBlock = GlobalHelpers.Left(eintraggsBlocString, 16);
                    //nun das ausgelesene von dem Blockstring-Code löschen
                    eintraggsBlocString = eintraggsBlocString.Remove(0, 16);
                    ganzerEintrag[länge - 1] = GlobalHelpers.convertASCIIfromBUStoPC(zuÜbersetzendeBlock, ausgelesenesLand.SystemSprache).Trim();
                }

                int übersetzteStelle = 0;
                string Eintrag = "";
                if (!istServiceNamen)
                {

                    // The last character of the block selects the text and the start offset used
                    // for Eintrag.
                    übersetzteStelle = GlobalHelpers.Left(eintraggsBlocString, 1)[0];

                    Eintrag = "";
                    int helpvar = helfer;
                    // Values from 0x80 upward refer to the second text. An empty second text gives
                    // offset 0 and an empty Eintrag.
                    if (übersetzteStelle >= GlobalHelpers.HexToDec("80"))
                    {
                        if (string.IsNullOrEmpty(ganzerEintrag[1]))
                        {
                            übersetzteStelle = 0;
                            zuletztAnzeigenEnum = RationSelect.Second;
                        }
                        else
                        {
                            if (übersetzteStelle > GlobalHelpers.HexToDec("80"))
                            {
                                übersetzteStelle--;
                            }

                            helpvar = übersetzteStelle - GlobalHelpers.HexToDec("80");
                            // Example: 0x83 is reduced to 0x82, and subtracting 0x80 gives 2, so
                            // Eintrag is the second text without its first two characters; 0x80
                            // itself gives offset 0.
                            übersetzteStelle = helpvar;

                            // Offsets above 15 cannot lie within a 16-byte text, so the record is
                            // rejected with the file name in the message.
                            if (übersetzteStelle > 15)
                            {
                                throw new Exception(Informessages.VABUSDRMData + ": " + dataTempFileName);
                            }

                            // Remove throws ArgumentOutOfRangeException if the offset is longer
                            // than the trimmed text. That is not the EndOfStreamException caught
                            // below, so it goes straight to the caller.
                            Eintrag = ganzerEintrag[1].Remove(0, helpvar);
                            zuletztAnzeigenEnum = RationSelect.Second;
                        }
                    }
                    else
                    {
                        if (string.IsNullOrEmpty(ganzerEintrag[0]))
                        {
                            übersetzteStelle = 0;
                            zuletztAnzeigenEnum = RationSelect.First;
                        }
                        else
                        {
                            // For the first text, 0x03 becomes offset 2 and 0x00 stays 0; an empty
                            // first text gives offset 0 and an empty Eintrag.
                            if (übersetzteStelle > 0)
                            {
                                übersetzteStelle--;
                            }

                            zuletztAnzeigenEnum = RationSelect.First;

                            if (übersetzteStelle > 15)
                            {
                                throw new Exception(Informessages.VABUSDRMData + ": " + dataTempFileName);
                            }

                            Eintrag = ganzerEintrag[0].Remove(0, übersetzteStelle);
                        }
                    }
                }

                // The record's file position is stored with each RC entry.
                tempIndex = zuLesenderEintragIndex;

                if (istServiceNamen)
                {
                    // Service names get offset "0" and an empty Eintrag, because the offset byte
                    // is not evaluated for them.
                    eintraegeDienstnamenModel.addNewEintrag(logNummer, anlage,
                    ecOderRC, runde, übersetzteStelle.ToString(), Eintrag,
                    ganzerEintrag[0], ganzerEintrag[1], ganzerEintrag[2],
                    ganzerEintrag[3], zuleseneBytes);
                }
                else
                {
                    eintraegeRCModel.addNewEintrag(logNummer, anlage,
                    ecOderRC, runde, übersetzteStelle.ToString(), Eintrag,
                    zuletztAnzeigenEnum, tempIndex,
                    ganzerEintrag[0], ganzerEintrag[1], ganzerEintrag[2],
                    ganzerEintrag[3], zuleseneBytes);
                }                

                // Only a stream opened by this method is closed here; a stream from the caller
                // stays open for the next record.
                if (!keepFileOpen)
                {
                    tempVABusFileStream.Close();
                    LoggingHandler.Instance.WriteToLog(new Log("{" + tempVABusFileStream.Name + "},FileStream geschlossen", Globals.TypeMessageBox.Info), Globals.LogLevel.Info);
                }
            }
            catch (EndOfStreamException)
            {
                // On end of stream the stream is closed whether it was passed in or opened here. A
                // new exception is then thrown with dataTempFileName, which is empty when called
                // from insertRCInformationenAusDateiInProjekt.
                if (tempVABusFileStream != null)
                {
                    tempVABusFileStream.Close();
                    LoggingHandler.Instance.WriteToLog(new Log("{" + tempVABusFileStream.Name + "},FileStream geschlossen", Globals.TypeMessageBox.Info), Globals.LogLevel.Info);
                }

                throw new Exception(Informessages.VABUSDRMHeader2 + ": " + dataTempFileName);
            }
        }

        #endregion
    }
}
