/*
 * Builds the two binary images a DRM device is loaded with, from the project's temporary XML data.
 * The header method starts from an 8192-byte block of 0xFF bytes. It writes one configuration
 * record with a CRC-16 at offset 0, then writes the country help texts at the offsets stored in
 * each help entry. The data method sorts the COM entries, serializes them, pads the result to
 * 32766 characters and appends a CRC-16, giving 32768 bytes. In both methods every character
 * becomes exactly one byte, so any character above 0xFF makes Convert.ToByte throw, and the error
 * is rethrown after the stream is closed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ZalnoZo.ViewModel;
using ZalnoZo.Resources;
using System.Windows;
using ZalnoZo.Data;
using System.Windows.Controls;
using ZalnoZo.Helpers;
using System.ComponentModel;
using ZalnoZo.View;
using ZalnoZo.Model;
using System.Reflection;
using System.IO;
using ZalnoZo.DataAccess;
using ZalnoZo.Model.Rufkontrolle;
using ZalnoZo.Model.Rufkontrolle.DRM;
using ZalnoZo.Helpers.Datatypes;
using ZalnoZo.ViewModel.Zutrittskontrolle;
using System.ComponentModel.Design;
using CRCBerechnung = ZalnoZo.Helpers.CRCBerechnung;

namespace ZalnoZo.Controller
{
    /// <summary>
    /// Zentrale Klasse für die Auswertung der Daten die über das VA-Bus empfangen werden
    /// </summary>
    public partial class VABusController : MainModelNotificationClass
    {
        //#################################################
        //################   DRM   ########################
        //#################################################
        #region DRM Dateien erstellen

        /// <summary>
        /// Erstellt die DRM Header Datei so das sie in das DRM Passt
        /// </summary>
        /// <param name="drmAdresse">Die DRM Adresse an der das Gerät lauscht</param>
        /// <returns>Anzahl der geschriebenen Zeichen in die Datei</returns>
        public int erstelleDRMHeaderDateiAusProjekt(int drmAdresse,String fileName)
        {
            // Logs the method start together with both arguments before anything touches the file
            // system.
            LoggingHandler.Instance.WriteToLog(new Log(Globals.START, MethodBase.GetCurrentMethod(), Globals.TypeMessageBox.Info, new object[] { drmAdresse, fileName }), Globals.LogLevel.Info); 
            
            // Counts the 0xFF fill bytes; this is the value returned on success, 8192.
            int countWriteLBLAT = 0;
            // Counts the record and help-text bytes; it is never returned.
            int countWriteTallavelBus = 0;

            //Wenn die DRM Konfigdatei schon einmal erstellt wurde soll sie Gelöscht werden bevor eine neue angelegt wird
            if (File.Exists(fileName))
            {
                // If the old file cannot be deleted, the method throws an Exception with the
                // DRM_KONFIGDATEIERROR message and the original error as inner exception, and no
                // new file is written.
                try
                {
                    File.Delete(fileName);
                }
                catch (Exception ex)
                {
                    throw new Exception(Informessages.DRM_KONFIGDATEIERROR, ex);
                }
            }
            //Die Datei wird mit FF Zeichen gefüllt um auch wirklich immer die gleiche Anzahl an Zeichen zu haben
            char c = (char)0xFF;
            // Byte 0 is the DRM device type; it is written after the password.
            byte gerätetyp = 0; //DRM
            Int32 länderkennungErweitert = 0;
            string passwort = "";
            string[] ruhetexteList = new string[3];
                        
            // All models are read from the temporary XML, so the header reflects the unsaved
            // working state of the project.
            ZalnoZo.Model.Rufkontrolle.DRM.DRMSetupModel drmSetup = DataAccess.XMLProjectdataManager.Instance.ladeDRMSetup(Globals.XMLTypes.tempXML);
            ZalnoZo.Model.Rufkontrolle.RCDIM.RCDIMSetupModel rcdimSetup = DataAccess.XMLProjectdataManager.Instance.ladeRCDIMSetup(Globals.XMLTypes.tempXML);
            ZalnoZo.Model.Rufkontrolle.SystemSetupModel systemSetup = DataAccess.XMLProjectdataManager.Instance.ladeSystemSetup(Globals.XMLTypes.tempXML);
            ZalnoZo.Model.Rufkontrolle.DRM.DRMRuhetextModel drmRuhetext = DataAccess.XMLProjectdataManager.Instance.ladeDRMRuhetext(Globals.XMLTypes.tempXML);
            ZalnoZo.Model.Rufkontrolle.DRM.ExpertenEinstellungenModel expertenEinstellungen = DataAccess.XMLProjectdataManager.Instance.ladeDRMExpertenEinstellungen(Globals.XMLTypes.tempXML);
            ZalnoZo.Model.LänderVoreinstellungsModel länderEinstellung = DataAccess.XMLProjectdataManager.Instance.getTallavelSystemLänderEinstellung();
            ZalnoZo.Model.Rufkontrolle.RCDIM.RC_DIM_DRM_COMEinträgeModel comEinträge = DataAccess.XMLProjectdataManager.Instance.ladeRC_DIM_DRMCOMEinträge(Globals.XMLTypes.tempXML);

            // The country index is written later as one character, so it must lie in 0..255 for
            // the byte conversion to succeed.
            länderkennungErweitert = systemSetup.Ländereinstellung.getIndexfürDRM;


            //---------------------------------------------------------
            //Gerätetyp
            //---------------------------------------------------------
            gerätetyp = 0;


            //---------------------------------------------------------
            //Säckelkennungen
            //---------------------------------------------------------
            //Die Säckelkennung definiert wie sich die Geräte am Bus anmelden dürfen
            //Hierfür gibt es 4 Steckverbindungen
            //DRM 1 kann ist über Gerätesäckelcode PF0 auswählbar.
            //Der Code legt fest, welche Gerätetypen für den Anschluß an die DRM 1 freigeschaltet sind


            Int32 läutezeitAnschlagen = Int32.Parse(drmRuhetext.TimeOut); //Läutezeit in sekunden pi * daumen max 253, 254 = Gerät hängt an
            // Fixed values written into the record, 208 before the entry count and 170 after it.
            byte zeile1Länge = 208;
            byte zeile2und3Länge = 170;
            string sKennung = GlobalHelpers.erstelleSKennungsStringFüerDRMundRCGeräte();//Repeater Module
            // The identifier is padded with spaces to exactly 30 characters; a default string
            // longer than 30 makes the count negative and the String constructor throws.
            string seriennummerDRM = Globals.kDRMDefString + new String(' ', 30 - Globals.kDRMDefString.Length); //Hat mit der DRM gerätekennung 30 Ziehen
            // The password is padded with '*' to four characters, for example "12" becomes "12**";
            // more than four characters makes the count negative and the String constructor
            // throws.
            passwort = drmSetup.DRMPasswort + new String('*',4 - drmSetup.DRMPasswort.Length);
            // The programming date is six digits, day, month and two-digit year.
            string programmierdatum = DateTime.Now.ToString("ddMMyy");

            // Each idle-text line is expected to be 18 characters, because the all-blank test
            // below compares against 18 spaces.
            ruhetexteList[0] = drmRuhetext.Zeile1Vor_asBusASCII;
            ruhetexteList[1] = drmRuhetext.Zeile2_asBusASCII;
            ruhetexteList[2] = drmRuhetext.Zeile3_asBusASCII;

            //DRM Ruhetexte müssen mindestens ein zeichen enthalten
            //Falls es keine vorhandne Zeichen gibt werden dummy Zeichen eingefügt. (FF)
            if (ruhetexteList[0].Equals(new String((char)GlobalHelpers.HexToDec("20"), 18))
                && ruhetexteList[1].Equals(new String((char)GlobalHelpers.HexToDec("20"), 18))
                && ruhetexteList[2].Equals(new String((char)GlobalHelpers.HexToDec("20"), 18)))
            {
                // When all three lines are 18 spaces, each one is replaced by 18 0xFF bytes, so
                // the record keeps the same length.
                ruhetexteList[0] = new String((char)GlobalHelpers.HexToDec("FF"), 18);
                ruhetexteList[1] = ruhetexteList[0];
                ruhetexteList[2] = ruhetexteList[0];
            }

            //DIM Sortierung in Konfigurationsdatei schreiben

            byte dimspeicher = (byte)systemSetup.getSystemAsInt();

            // The system value gets bit 0x20 for zero or First, and bit 0x10 for Second or any
            // unlisted value; Third leaves it unchanged. For example, a system value of 3 with
            // Second gives 0x13.
            if (drmSetup.Standardsortierung == 0)
            {
                dimspeicher = (byte)(dimspeicher | 32);
            }
            else if (drmSetup.Standardsortierung.Equals(Globals.RationSelect.First))
            {
                dimspeicher = (byte)(dimspeicher | 32);
            }
            else if (drmSetup.Standardsortierung.Equals(Globals.RationSelect.Second))
            {
                dimspeicher = (byte)(dimspeicher | 16);
            }
            else if (drmSetup.Standardsortierung.Equals(Globals.RationSelect.Third))
            {
                //Sortierbits bleiben unverändert
            }
            else //Default auf Kennzahlsortierung
            {
                dimspeicher = (byte)(dimspeicher | 16);
            }
            
            //Prüfen ob die Sortierung auf Kennzahl oder Alphabetisch ist.
            if (!drmSetup.Standardsortierung.Equals(Globals.RationSelect.First))
            {
                // Every sorting other than First sets DIMFunktionsweise to true on the loaded
                // RCDIM model.
                rcdimSetup.DIMFunktionsweise = true;
            }
            else
            {
                rcdimSetup.DIMFunktionsweise = false;
            }
            
            //Anzhal der COM Einträge wird geprüft
            int zahl = 0;
            // The entry count is capped at kMaxDRMEntries, and only its low 16 bits reach the
            // record.
            if (comEinträge.GetNumerOfEntries() >= Globals.kMaxDRMEntries)
            {
                zahl = Globals.kMaxDRMEntries;
            }
            else
            {
                zahl = comEinträge.GetNumerOfEntries();
            }
            
            Byte[] strArray = BitConverter.GetBytes(zahl);//liefert 32bit array
            // Takes byte 1, then byte 0, which is big-endian on a little-endian machine; 300
            // (0x012C) becomes the characters 0x01, 0x2C.
            String search = ((char)strArray[1]).ToString() + (char)strArray[0];

            // Fields are concatenated in a fixed order and the 0xFF runs pad them to their
            // positions, so changing any field length shifts every later field. The display option
            // is stored minus one, so enum value 1 becomes byte 0. Each expert setting is
            // converted to a single byte.
            string linieConfigFile = c.ToString() + (char)drmAdresse + sKennung + seriennummerDRM + passwort + (char)gerätetyp + new String(c, 45) + programmierdatum + (char)läutezeitAnschlagen
                + ruhetexteList[0] + ruhetexteList[1] + ruhetexteList[2] + new String(c, 156) + (char)zeile1Länge + search + new String(c, 2) + (char)zeile2und3Länge
                + (char)Convert.ToByte(expertenEinstellungen.Alph_Rep_Verz) + (char)Convert.ToByte(expertenEinstellungen.BI_Viele_Einträge) + (char)Convert.ToByte(expertenEinstellungen.BI_Beschl_Zeich) + new String(c, 12)
                + (char)länderkennungErweitert + (char)dimspeicher + (char)Convert.ToByte(expertenEinstellungen.Repeat_Mode) + (char)((int)drmSetup.Zusatzanzeige - 1) + c
                + (char)Convert.ToByte(expertenEinstellungen.BI_Langsam) + (char)Convert.ToByte(expertenEinstellungen.BI_Alphabet) + (char)Convert.ToByte(expertenEinstellungen.BI_Schnell)
                + (char)Convert.ToByte(expertenEinstellungen.BILangsamZeich) + (char)Convert.ToByte(expertenEinstellungen.BI_Schnell_Zeich) + (char)Convert.ToByte(expertenEinstellungen.BI_WenigEint) + c;

            //Jetzt wird der CRC Wert auf den String aufaddiert
            CRCBerechnung.CRCHelper draw = new CRCBerechnung.CRCHelper();
            // The CRC-16 covers every character of the record built so far, including the leading
            // 0xFF.
            int CRCwert = draw.berechneCRC16ViaTable(linieConfigFile);

            byte[] strArrayb = BitConverter.GetBytes(CRCwert);//liefert 32bit array
            // Only the low two CRC bytes are kept, high byte first, the same order used for the
            // entry count.
            String crcString = ((char)strArrayb[1]).ToString() + (char)strArrayb[0];

            // The CRC is appended last, so it is not part of its own calculation.
            linieConfigFile += crcString; 

            //************************************************
            //       DRM Header Datei schreiben
            //************************************************

            String myStr1 = new String(c, 8192);

            // FileMode.Create truncates any file that reappeared after the delete; ReadWrite is
            // opened because the stream seeks back over bytes it already wrote.
            using (FileStream fs = new FileStream(fileName, FileMode.Create, FileAccess.ReadWrite))
            {
                LoggingHandler.Instance.WriteToLog(new Log("{" + fs.Name + "},FileStream geöffnet", Globals.TypeMessageBox.Info), Globals.LogLevel.Info); 
                try
                {
                    // Fills the first 8192 bytes with 0xFF, so every byte not written later reads
                    // as 0xFF.
                    foreach (char myByte in myStr1)
                    {
                        fs.WriteByte(Convert.ToByte(myByte));
                        ++countWriteLBLAT;                        
                    }
                    // Rewinds so that the configuration record overwrites the start of the fill.
                    fs.Seek(0, SeekOrigin.Begin);
                    foreach (char myByte in linieConfigFile)
                    {
                        fs.WriteByte(Convert.ToByte(myByte));
                        ++countWriteTallavelBus;                                                
                    }

                    // The German presets supply the help texts for every entry except the idle
                    // text at 0x1D52.
                    ZalnoZo.Model.LänderVoreinstellungsModel voreinstellungsModel = XMLProjectdataManager.Instance.getTallavelSystemLänderEinstellung(Globals.SystemSprache.Deutschland);

                    // Entries are matched to the German list by position through IndexOf, so both
                    // lists must have the same order and the German list must be at least as long.
                    foreach (ZalnoZo.Model.HilfeTexte.HilfeTextEintragModel eintrag in länderEinstellung.HilfeTexteEintragListe)
                    {
                        Int32 lease = 0;
                        string text = "";
                        string text2 = "";

                        // Adding 16384 turns the stored address into a file offset; for example,
                        // -8878 gives 7506, which is 0x1D52.
                        lease = Convert.ToInt32(eintrag.AdrFirst) - (-16384);

                        //DRM Ruhetext - nur für das DRMReset
                        if (lease == 0x1D52)
                        {
                            // Only the idle text used by the DRM reset comes from the project's
                            // own country setting.
                            text = (GlobalHelpers.createHelpStringforDevice(eintrag.Text, eintrag.Laenge));
                        }
                        else
                        {
                            // Every other help text is taken from the German preset entry at the
                            // same index, shaped to that entry's length.
                            text = (GlobalHelpers.createHelpStringforDevice(voreinstellungsModel.HilfeTexteEintragListe[länderEinstellung.HilfeTexteEintragListe.IndexOf(eintrag)].Text, voreinstellungsModel.HilfeTexteEintragListe[länderEinstellung.HilfeTexteEintragListe.IndexOf(eintrag)].Laenge));
                        }


                        // Writes overwrite the 0xFF fill at the entry's offset; an offset beyond
                        // 8192 moves the stream past the filled block.
                        fs.Seek(lease, SeekOrigin.Begin);
                        foreach (char myByte in text)
                        {
                            fs.WriteByte(Convert.ToByte(myByte));
                            ++countWriteTallavelBus;
                            
                        }

                        // A second address of 0 means there is no second copy; text2 then stays
                        // empty and nothing is written.
                        lease = Convert.ToInt32(eintrag.AdrSecond);
                        if (lease != 0)
                        {
                            lease = lease - (-16384);
                            // The second copy always uses the current country's text, not the
                            // German preset.
                            text2 = GlobalHelpers.createHelpStringforDevice(eintrag.Text, eintrag.Laenge);
                        }
                       
                        // When there is no second address this seeks to 0, which is harmless
                        // because the empty text2 writes no bytes.
                        fs.Seek(lease, SeekOrigin.Begin);
                        foreach (char myByte in text2)
                        {
                            fs.WriteByte(Convert.ToByte(myByte));
                            ++countWriteTallavelBus;

                        }

                    }

                    // Closes the stream explicitly so that the close is logged before the method
                    // returns.
                    fs.Close();
                    LoggingHandler.Instance.WriteToLog(new Log("{" + fs.Name + "},FileStream geschlossen", Globals.TypeMessageBox.Info), Globals.LogLevel.Info);
                    // Returns the fill count, 8192, not the number of record and help-text bytes.
                    return countWriteLBLAT;
                    
                    
                }
                catch (Exception)
                {
                    // Any write error, including an OverflowException from a character above 0xFF,
                    // is logged, the stream is closed and the error is rethrown with its stack
                    // trace.
                    if (fs != null)
                    {
                        LoggingHandler.Instance.WriteToLog(new Log("{" + fs.Name + "},FileStream geschlossen", Globals.TypeMessageBox.Info), Globals.LogLevel.Info);                                                
                        fs.Close();
                    }
                    throw;
                }
               
                
            }
        }

        /// <summary>
        /// Metode zur Erstellung der DRM Konfigdatei aus den Projektein
        /// </summary>
        /// <param name="drmAdresse"></param>
        /// <returns>Anzahl der Geschriebenen Zeichen</returns>
        public int erstelleDRMDatenDateiAusProjekt(int drmAdresse,String fileName)
        {
            // Logs the method start with the address and file name, in the same way as the header
            // method.
            LoggingHandler.Instance.WriteToLog(new Log(Globals.START, MethodBase.GetCurrentMethod(), Globals.TypeMessageBox.Info, new object[] { drmAdresse, fileName }), Globals.LogLevel.Info); 
            int countWriteTallavelBus = 0;

            //Wenn die DRM Konfigdatei schon einmal erstellt wurde soll sie Gelöscht werden bevor eine neue angelegt wird
            if (File.Exists(fileName))
            {
                try
                {
                    File.Delete(fileName);
                }
                catch (Exception ex)
                {

                    // A failed delete is reported with the DRM_DATENDATEIERROR message and the
                    // original error as inner exception.
                    throw new Exception(Informessages.DRM_DATENDATEIERROR, ex);
                }
            }

            //Großer String der im altnen SoftBus als char array global zur verfügung stand.
            string output="";

            ZalnoZo.Model.Rufkontrolle.DRM.DRMSetupModel drmSetup = DataAccess.XMLProjectdataManager.Instance.ladeDRMSetup(Globals.XMLTypes.tempXML);
            ZalnoZo.Model.Rufkontrolle.RCDIM.RC_DIM_DRM_COMEinträgeModel comEinträge = DataAccess.XMLProjectdataManager.Instance.ladeRC_DIM_DRMCOMEinträge(Globals.XMLTypes.tempXML);

            //Anzahl der COM Einträge wird geprüft
            int count = 0;
            // Only a count strictly above the maximum is capped, and the user sees the VA22 info
            // dialog before the file is built.
            if (comEinträge.GetNumerOfEntries() > Globals.kMaxDRMEntries)
            {
                count = Globals.kMaxDRMEntries;
                MessageController.InfoBoxasDialog(Informessages.VA22);
            }
            else
            {
                count = comEinträge.GetNumerOfEntries();
            }

            // The collection is sorted here and its entries may be renumbered below.
            SortableObservableCollection<ZalnoZo.Model.Rufkontrolle.RCDIM.RD_DIM_DRM_COMEintragModel> collection = new SortableObservableCollection<ZalnoZo.Model.Rufkontrolle.RCDIM.RD_DIM_DRM_COMEintragModel>(comEinträge.AlleEinträge);

            //Hier die Comparer einbeziehen je nachdem nach was Sortiert wird.
            //Es wird je nachdem die Kennzahl oder der Alphabetische Suchbereich mit verwendet.

            if (drmSetup.Standardsortierung == Globals.RationSelect.Second)
            {
                // With Second sorting, entries are ordered by their free sort position.
                collection.Sort(RD_DIM_DRM_COMEintragModel => RD_DIM_DRM_COMEintragModel.FreieSortPos, ListSortDirection.Ascending);
            }
            else
            {
                // Any other sorting is treated as First on the loaded model and ordered by
                // SortKrit.
                drmSetup.Standardsortierung = Globals.RationSelect.First;
                collection.Sort(RD_DIM_DRM_COMEintragModel => RD_DIM_DRM_COMEintragModel.SortKrit, ListSortDirection.Ascending);
            }

            int index = 0;
            // The byte and gtmt are passed by reference to the entry serializer; c persists across
            // entries, while gtmt is reset to 0 for each entry.
            byte c = (byte)GlobalHelpers.HexToDec("FF");
            int freieKennung = 0;

            // This guard also keeps the last-element index GetNumerOfEntries() - 1 from becoming
            // -1 on an empty collection.
            if (count > 0)
            {
                foreach (ZalnoZo.Model.Rufkontrolle.RCDIM.RD_DIM_DRM_COMEintragModel eintrag in collection)
                {
                    // When the largest free sort position, held by the last entry after sorting,
                    // exceeds MAXFREESORPOS, entries are renumbered 1, 2, 3 in sorted order; for
                    // example, positions 5, 9 and 900 become 1, 2 and 3.
                    if ((drmSetup.Standardsortierung == Globals.RationSelect.Second) && (collection[comEinträge.GetNumerOfEntries() - 1].FreieSortPos > Globals.MAXFREESORPOS))
                    {
                        eintrag.FreieSortPos = freieKennung + 1;
                        freieKennung++;
                    }


                    // The break check comes after renumbering, so at most count entries are
                    // serialized while one extra entry may still be renumbered.
                    if (index >= count)
                    {
                        break;
                    }

                    long gtmt = 0;

                    // The system, DRM, RCDIM and country settings are reloaded from the temporary
                    // XML for each entry.
                    string myStr = GlobalHelpers.createDRMOrRCEintragasString(eintrag, DataAccess.XMLProjectdataManager.Instance.ladeSystemSetup(Globals.XMLTypes.tempXML), DataAccess.XMLProjectdataManager.Instance.ladeDRMSetup(Globals.XMLTypes.tempXML), DataAccess.XMLProjectdataManager.Instance.ladeRCDIMSetup(Globals.XMLTypes.tempXML), DataAccess.XMLProjectdataManager.Instance.getTallavelSystemLänderEinstellung(), ref c, Globals.Geräteanschlüsse.DRM, ref gtmt);
                    output += myStr;
                    ++index;
                }
            }

            //Bis zum Ende der Datei mit FF Zeichen auffüllen. (fummel)
            output += new string((char)GlobalHelpers.HexToDec("FF"),GlobalHelpers.HexToDec("7FFE") - output.Length);
            // The padding line above fills the output with 0xFF up to 0x7FFE (32766) characters;
            // output longer than that makes the count negative and the String constructor throws.
            CRCBerechnung.CRCHelper draw = new CRCBerechnung.CRCHelper();
            int cRCwert = draw.berechneCRC16ViaTable(output);

            byte[] crcstrArrayb = BitConverter.GetBytes(cRCwert);
            // The CRC bytes are ordered high byte first, as in the header.
            String crcString99 = ((char)crcstrArrayb[1]).ToString() + (char)crcstrArrayb[0];

            // Adding the two CRC bytes gives a total length of 32768.
            output += crcString99;


            // The image is written to Globals.DRMDATAFILE_WRITE; fileName is used only for the
            // delete above.
            using (FileStream fs9 = new FileStream(Globals.DRMDATAFILE_WRITE, FileMode.Create))
            {
                LoggingHandler.Instance.WriteToLog(new Log("{" + fs9.Name + "},FileStream geöffnet", Globals.TypeMessageBox.Info),Globals.LogLevel.Info); 
                try
                {
                    // Each character must fit in one byte; entry text containing a character above
                    // 0xFF throws an OverflowException, which is rethrown below.
                    foreach (char myByte in output)
                    {
                        fs9.WriteByte(Convert.ToByte(myByte));
                        ++countWriteTallavelBus;
                    }
                    fs9.Close();
                    LoggingHandler.Instance.WriteToLog(new Log("{" + fs9.Name + "},FileStream geschlossen", Globals.TypeMessageBox.Info), Globals.LogLevel.Info); 
                }
                catch (Exception)
                {
                    if (fs9 != null)
                    {
                        fs9.Close();
                        LoggingHandler.Instance.WriteToLog(new Log("{" + fs9.Name + "},FileStream geschlossen", Globals.TypeMessageBox.Info), Globals.LogLevel.Info); 
                    }
                    // A write error is passed on to the caller; otherwise the number of bytes
                    // written is returned, 32768 when the padding succeeded.
                    throw;
                }

                return countWriteTallavelBus;
            }
        }

        #endregion
    }
}
