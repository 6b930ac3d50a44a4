/*
 * Moves DRM and EC device data between binary files and the project's models loaded through
 * XMLProjectdataManager. createECSetupDataFile joins byte blocks built by GlobalHelpers into one
 * EC file. It passes the value returned by each writeBytesToFile call into the next call, and on
 * failure it shows an error box and returns false. schreibeDRMHeaderInformationAusDateiInProjekt
 * reads fixed offsets of a DRM header file into the rest text, DRM setup, expert and system setup
 * models. schreibeDRMDataInformationAusDateiInProjekt clears the DRM entry list and rebuilds it
 * from fixed-length records, and how it sorts each record depends on the Standardsortierung held
 * in the temp XML DRM setup.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using ZalnoZo.Data;
using ZalnoZo.DataAccess;
using ZalnoZo.Helpers;
using ZalnoZo.Helpers.Datatypes;
using ZalnoZo.Model.Rufkontrolle;
using ZalnoZo.Model.Rufkontrolle.DRM;
using ZalnoZo.Model.Rufkontrolle.RCDIM;
using ZalnoZo.Resources;
using ZalnoZo.Model;
using ZalnoZo.View.Zutrittskontrolle;
using ZalnoZo.ViewModel.Zutrittskontrolle;
using System.Windows.Forms.Design;

namespace ZalnoZo.Controller
{
	public partial class VABusController : MainModelNotificationClass
	{
		/// <summary>
		/// Builds the EC file and returns true on success. Any exception while deleting, opening or
		/// writing is shown through MessageController.ErrorBox and turned into false, so callers
		/// only see the boolean.
		/// </summary>
		public bool createECSetupDataFile()
		{
            #region logging

            LoggingHandler.Instance.WriteToLog(
                new Log(Globals.START, MethodBase.GetCurrentMethod(), Globals.TypeMessageBox.Info),
                Globals.LogLevel.Info);
			
            #endregion logging

			try
			{
                // Any earlier file is removed first, so the file is always rebuilt from empty.
                if (File.Exists(Globals.ECDATAFILE_WRITE))//check write file exists
				{
                    File.Delete(Globals.ECDATAFILE_WRITE);
				}
                
                //create FileStream:
                using (FileStream fileStream = new FileStream(Globals.ECDATAFILE_WRITE, FileMode.Create))
                {
                    
                    #region loggin

                    LoggingHandler.Instance.WriteToLog(
                        new Log("{" + fileStream.Name + "},FileStream geöffnet", Globals.TypeMessageBox.Info),
                        Globals.LogLevel.Info);
                    
                    #endregion loggin

                    try
                    {
                        byte[] bytesToWrite;
                        // Running address in the file. Each writeBytesToFile call receives it and
                        // its return value replaces it, so the next block is written from there.
                        // Starting at 0 puts the setup block at the start.
                        long newabsoluteAddress = 0;
                        
                        #region SetupBytes

                        bytesToWrite = GlobalHelpers.erstelleECSetupBytes();
                        // A builder that returns null adds nothing and leaves the address
                        // unchanged, so the next block starts where this one would have.
                        if (bytesToWrite != null)
                        {
                            newabsoluteAddress = GlobalHelpers.writeBytesToFile(fileStream, bytesToWrite, newabsoluteAddress);
                        }

                        #endregion SetupBytes

                        #region Schalkontaktbytes

                        // The block order is fixed by the order of these calls; moving a block
                        // changes where every later block lands in the file.
                        bytesToWrite = GlobalHelpers.erstelleECSchalkontaktBytes();
                        if (bytesToWrite != null)
                        {
                            newabsoluteAddress = GlobalHelpers.writeBytesToFile(fileStream, bytesToWrite, newabsoluteAddress);
                        }
                        
                        #endregion Schalkontaktbytes

                        #region Schleusenbytes

                        bytesToWrite = GlobalHelpers.erstelleECSchleusenBytes();
                        if (bytesToWrite != null)
                        {
                            newabsoluteAddress = GlobalHelpers.writeBytesToFile(fileStream, bytesToWrite, newabsoluteAddress);
                        }
                        
                        #endregion Schleusenbytes

                        #region Codebytes

                        bytesToWrite = GlobalHelpers.erstelleECCodeBytes();
                        if (bytesToWrite != null)
                        {
                            newabsoluteAddress = GlobalHelpers.writeBytesToFile(fileStream, bytesToWrite, newabsoluteAddress);
                        }
                        
                        #endregion Codebytes

                        #region Kartenbytes

                        bytesToWrite = GlobalHelpers.erstelleECKartenBytes();
                        if (bytesToWrite != null)
                        {
                            newabsoluteAddress = GlobalHelpers.writeBytesToFile(fileStream, bytesToWrite, newabsoluteAddress);
                        }

                        #endregion Kartenbytes

                        #region Fingerbytes

                        bytesToWrite = GlobalHelpers.erstelleECFingerBytes();
                        if (bytesToWrite != null)
                        {
                            newabsoluteAddress = GlobalHelpers.writeBytesToFile(fileStream, bytesToWrite, newabsoluteAddress);
                        }
                        
                        #endregion Fingerbytes

                        #region Öffnertastenbytes     

                        // The same builder is called twice, first with true and then with false,
                        // which gives two separate blocks in that order.
                        bytesToWrite = GlobalHelpers.erstelleECInterneOrExterneOeffnertastenBytes(true);
                        if (bytesToWrite != null)
                        {
                            newabsoluteAddress = GlobalHelpers.writeBytesToFile(fileStream, bytesToWrite, newabsoluteAddress);
                        }

                        bytesToWrite = GlobalHelpers.erstelleECInterneOrExterneOeffnertastenBytes(false);
                        if (bytesToWrite != null)
                        {
                            newabsoluteAddress = GlobalHelpers.writeBytesToFile(fileStream, bytesToWrite, newabsoluteAddress);
                        }
                        
                        #endregion Öffnertastenbytes

                        #region Waittimebytes

                        bytesToWrite = GlobalHelpers.erstelleECWaittimeBytes();
                        if (bytesToWrite != null)
                        {
                            newabsoluteAddress = GlobalHelpers.writeBytesToFile(fileStream, bytesToWrite, newabsoluteAddress);
                        }
                        
                        #endregion Waittimebytes

                        #region ExtRufbytes

                        bytesToWrite = GlobalHelpers.erstelleECExtRufBytes();
                        if (bytesToWrite != null)
                        {
                            newabsoluteAddress = GlobalHelpers.writeBytesToFile(fileStream, bytesToWrite, newabsoluteAddress);
                        }

                        #endregion ExtRufbytes

                        // Closed explicitly so the close can be logged with the file name before
                        // the using block disposes the stream.
                        fileStream.Close();

                        #region loggin
                        
                        LoggingHandler.Instance.WriteToLog(
                            new Log("{"+ fileStream.Name + "},FileStream geschlossen", Globals.TypeMessageBox.Info),
                            Globals.LogLevel.Info);
                        
                        #endregion loggin

                    }
                    catch (Exception e)
                    {
                        // On any failure while building or writing, the stream is closed and the
                        // close is logged. The exception then goes on to the outer catch, which
                        // shows the error box and returns false.
                        if (fileStream != null)
                        {
                            fileStream.Close();
                            #region loggin
                            LoggingHandler.Instance.WriteToLog(
                                new Log("{" + fileStream.Name + "},FileStream geschlossen", Globals.TypeMessageBox.Info),
                                Globals.LogLevel.Info);
                            #endregion loggin
                        }
                        throw e;
                    }
                }
                
            }
			catch(Exception e)
			{
                MessageController.ErrorBox(e,Informessages.ECCreateTempFileError, true);
                return false;
			}

            #region logging

            // The end entry is logged only on the success path.
            LoggingHandler.Instance.WriteToLog(
                new Log(Globals.END, MethodBase.GetCurrentMethod(), Globals.TypeMessageBox.Info),
                Globals.LogLevel.Info);
            
            #endregion logging

			return true;
		}
        
        /// <summary>
        /// Reads the DRM header fields either from the named file or from fileStream when a caller
        /// passes one in, and puts them into models loaded from XMLProjectdataManager. All reads
        /// use absolute seeks from the start of the stream. A passed-in stream is left open at the
        /// end, but it is closed when the display byte is out of range or the end of the stream is
        /// hit. Only EndOfStreamException is caught, and it is rethrown as a general Exception
        /// carrying the file name; any other exception propagates unchanged.
        /// </summary>
        public void schreibeDRMHeaderInformationAusDateiInProjekt(string headerTempFileName, FileStream fileStream = null)
        {
            #region logging

            LoggingHandler.Instance.WriteToLog(
                new Log(Globals.START, MethodBase.GetCurrentMethod(), Globals.TypeMessageBox.Info),
                Globals.LogLevel.Info);
            
            #endregion logging

            // True when the caller owns the stream; on the normal path this decides whether the
            // stream is closed here.
            bool isFileStreamFremd = false;
            FileStream fsHeader = null;

            try
            {
                #region Initialisierung

                if (fileStream != null)
                {
                    fsHeader = fileStream;
                    isFileStreamFremd = true;
                }
                else
                {
                    // Opened with FileMode.Open, so a missing header file throws
                    // FileNotFoundException. That is not the caught type, so it propagates to the
                    // caller.
                    fsHeader = new FileStream(headerTempFileName, FileMode.Open);
                    #region logging
                     LoggingHandler.Instance.WriteToLog(
                        new Log("{" + fsHeader.Name + "},FileStream geöffnet", Globals.TypeMessageBox.Info),
                        Globals.LogLevel.Info);
                    #endregion logging
                }
                

                int iDRMHeaderAnzahlEinträge=0;
                // Each rest text line in the header is 18 bytes long. A line made entirely of the
                // filler character counts as empty.
                const int _iDRM_HEADER_ZEILENLAENGE= 18;
                const char _chDRM_HEADER_LEERZEICHEN = (char)Globals.ZEILENFÜLLZEICHEN;
                string nichtsteheZeile = new string(_chDRM_HEADER_LEERZEICHEN, _iDRM_HEADER_ZEILENLAENGE);
                // Four bytes, read from offset 0x22 (34) and later stored as the DRM password.
                Byte[] arrByte3 = new byte[4];
                Byte[] arrByte18 = new byte[_iDRM_HEADER_ZEILENLAENGE];
                
                int ausgelesenesLand;
                int Byte0;
                DRMRuhetextModel neuertext = XMLProjectdataManager.Instance.ladeDRMRuhetext(Globals.XMLTypes.defaultXML);
                //Ruhetext wird nur in standardXML gespeichert, da er für den Demomodus nicht benötigt wird
                
                Globals.SystemSprache myLang = Globals.SystemSprache.None;
                #endregion Initialisierung

                #region ZkuTablette

                fsHeader.Seek(GlobalHelpers.HexToDec("22"), SeekOrigin.Begin);
                fsHeader.Read(arrByte3, 0, 4);

                #endregion ZkuTablette
                
                #region Sprache

                // The language is read before the rest text because convertASCIIfromBUStoPC needs
                // myLang. The byte at 0x142 (322) is mapped through CustomGeräteLänderEinstellung
                // with the DRM connection type.
                fsHeader.Seek(GlobalHelpers.HexToDec("142"), SeekOrigin.Begin);
                ausgelesenesLand = fsHeader.ReadByte();
                CustomGeräteLänderEinstellung ld_DRM = new CustomGeräteLänderEinstellung(ausgelesenesLand, Globals.Geräteanschlüsse.DRM);
                myLang = ld_DRM.SystemSprache;

                #endregion Sprache
                
                #region Ruhetext
                // The three lines start at 0x5B, 0x6D and 0x7F (91, 109 and 127), each 18 bytes
                // after the previous one. All three reuse the same arrByte18 buffer.
                fsHeader.Seek(GlobalHelpers.HexToDec("5B"), SeekOrigin.Begin);
                fsHeader.Read(arrByte18, 0, _iDRM_HEADER_ZEILENLAENGE);
                
                // The bytes are compared as a string against the filler line. A match gives an
                // empty line; otherwise the bytes are decoded as ASCII and converted for the
                // language read above.
                if (GlobalHelpers.ByteArrayToString(arrByte18) == nichtsteheZeile)
                {
                    neuertext.Zeile1 = string.Empty;
                }
                else
                {
                    neuertext.Zeile1 = GlobalHelpers.convertASCIIfromBUStoPC(System.Text.Encoding.ASCII.GetString(arrByte18),myLang);
                
                }
                fsHeader.Seek(GlobalHelpers.HexToDec("6D"), SeekOrigin.Begin);
                fsHeader.Read(arrByte18, 0, _iDRM_HEADER_ZEILENLAENGE);
                
                if (GlobalHelpers.ByteArrayToString(arrByte18) == nichtsteheZeile)
                {
                    neuertext.Zeile2 = string.Empty;
                }
                else
                {
                    neuertext.Zeile2 = GlobalHelpers.convertASCIIfromBUStoPC(System.Text.Encoding.ASCII.GetString(arrByte18), myLang);
                }
                fsHeader.Seek(GlobalHelpers.HexToDec("7F"), SeekOrigin.Begin);
                fsHeader.Read(arrByte18, 0, _iDRM_HEADER_ZEILENLAENGE);
                if (GlobalHelpers.ByteArrayToString(arrByte18) == nichtsteheZeile)
                {
                    neuertext.Zeile3 = string.Empty;
                }
                else
                {
                    neuertext.Zeile3 = GlobalHelpers.convertASCIIfromBUStoPC(System.Text.Encoding.ASCII.GetString(arrByte18), myLang);
                }
                
                #endregion Ruhetext
                
                #region AnzDatenEintraege

                // The entry count spans two bytes, big-endian: the high byte at 0x12E times 256,
                // plus the low byte at 0x12F. For example, 0x01 and 0x2C give 256 + 44 = 300.
                fsHeader.Seek(GlobalHelpers.HexToDec("12E"), SeekOrigin.Begin);
                Byte0 = fsHeader.ReadByte();
                iDRMHeaderAnzahlEinträge = iDRMHeaderAnzahlEinträge + (Byte0*GlobalHelpers.HexToDec("100"));
                fsHeader.Seek(GlobalHelpers.HexToDec("12F"), SeekOrigin.Begin);
                Byte0 = fsHeader.ReadByte();
                iDRMHeaderAnzahlEinträge = iDRMHeaderAnzahlEinträge + Byte0;

                #endregion AnzDatenEintraege
               
                #region Sortierung
                
                fsHeader.Seek(GlobalHelpers.HexToDec("143"), SeekOrigin.Begin);
                int ausgewähltesRaKo = fsHeader.ReadByte();

                // The high nibble of the byte at 0x143 selects the default sorting. For example,
                // 0x21 gives (0x21 & 0xF0) / 0x10 = 2. The switch maps 2 to 1, 1 to 2 and 0 to 3;
                // any other value falls back to 1 after an info dialog.
                ausgewähltesRaKo = (ausgewähltesRaKo & GlobalHelpers.HexToDec("F0")) / GlobalHelpers.HexToDec("10");
                switch (ausgewähltesRaKo)
                {
                    case 2: 
                        ausgewähltesRaKo = 1; break;
                    case 1: 
                        ausgewähltesRaKo = 2; break;
                    case 0: 
                        ausgewähltesRaKo = 3;
                        break;
                    default: 
                        ausgewähltesRaKo = 1;
                        MessageController.InfoBoxasDialog(Informessages.VABUSDRMUNDRCHeader5); break;
                    
                }

                #endregion Sortierung
                #region Anlagentyp
                
                // The same byte at 0x143 is read again, and its low nibble plus one is the system
                // type. For example, 0x21 gives 1 + 1 = 2. A value not defined in
                // TallavelBusAnlage keeps INHOME and shows a dialog.
                fsHeader.Seek(GlobalHelpers.HexToDec("143"), SeekOrigin.Begin);
                int wert = fsHeader.ReadByte();
                wert = wert & GlobalHelpers.HexToDec("F");
                Globals.TallavelBusAnlage ny_Anlagentyp = Globals.TallavelBusAnlage.INHOME;

                wert = wert + 1;
                if (Enum.IsDefined(typeof(Globals.TallavelBusAnlage),wert))
                {
                    ny_Anlagentyp = (Globals.TallavelBusAnlage)wert;
                }
                else
                {
                    MessageController.InfoBoxasDialog(Informessages.VABUSDRMHeader7 + " Tallavel-In-Home");
                }

                #endregion Anlagentyp
                #region Header

                // Each of the following settings is one byte at its own offset (0x5A, 0x133 to
                // 0x135, 0x144, 0x145 and 0x147 to 0x14C). Past the end of the stream,
                // FileStream.ReadByte returns -1 rather than throwing.
                fsHeader.Seek(GlobalHelpers.HexToDec("5A"), SeekOrigin.Begin);
                Int32 timeout = fsHeader.ReadByte();
                    fsHeader.Seek(GlobalHelpers.HexToDec("133"), SeekOrigin.Begin);
                int myAlph_Rep_Verz = fsHeader.ReadByte();
                    fsHeader.Seek(GlobalHelpers.HexToDec("134"), SeekOrigin.Begin);
                int myWenigEnt = fsHeader.ReadByte();
                    fsHeader.Seek(GlobalHelpers.HexToDec("135"), SeekOrigin.Begin);
                int mySchnell = fsHeader.ReadByte();
                    fsHeader.Seek(GlobalHelpers.HexToDec("144"), SeekOrigin.Begin);
                int myRepeatMode = fsHeader.ReadByte();
                    fsHeader.Seek(GlobalHelpers.HexToDec("145"), SeekOrigin.Begin);
                int myAnzAnzeige = fsHeader.ReadByte();
                 
                    fsHeader.Seek(GlobalHelpers.HexToDec("147"), SeekOrigin.Begin);
                int mySchnellLangsamZeich = fsHeader.ReadByte();
                    fsHeader.Seek(GlobalHelpers.HexToDec("148"), SeekOrigin.Begin);
                int myAlph_InterpretiereAlph = fsHeader.ReadByte();
                    fsHeader.Seek(GlobalHelpers.HexToDec("149"), SeekOrigin.Begin);
                int myLangsam = fsHeader.ReadByte();
                    fsHeader.Seek(GlobalHelpers.HexToDec("14A"), SeekOrigin.Begin);
                int myBILangsamZeich = fsHeader.ReadByte();
                    fsHeader.Seek(GlobalHelpers.HexToDec("14B"), SeekOrigin.Begin);
                int mySchnellZeich = fsHeader.ReadByte();
                    fsHeader.Seek(GlobalHelpers.HexToDec("14C"), SeekOrigin.Begin);
                int myAlph_Repeatierinterpretiere = fsHeader.ReadByte();
                
                // These three models come from the temp XML; the values below are assigned to
                // these loaded objects.
                DRMSetupModel myDRMHMod = XMLProjectdataManager.Instance.ladeDRMSetup(Globals.XMLTypes.tempXML);
                SystemSetupModel mySystemSetupModel = XMLProjectdataManager.Instance.ladeSystemSetup(Globals.XMLTypes.tempXML);
                ExpertenEinstellungenModel myDRMExpertenEinstellungen = XMLProjectdataManager.Instance.ladeDRMExpertenEinstellungen(Globals.XMLTypes.tempXML);

                #endregion Header
                
                #region Speichern des Headers
                
                // The password string is ByteArrayToString over the four bytes read at 0x22.
                myDRMHMod.DRMPasswort = GlobalHelpers.ByteArrayToString(arrByte3);
                myDRMHMod.Standardsortierung = (Globals.RationSelect)(ausgewähltesRaKo);

                // The stored byte is zero-based, so 0 or 1 becomes 1 or 2 and is cast to
                // RationSelect. Any other byte, including -1 at the end of the stream, closes the
                // stream (even one passed in) and throws with the file name. That exception is not
                // an EndOfStreamException, so the catch below does not handle it.
                myAnzAnzeige = myAnzAnzeige + 1;
                if (myAnzAnzeige > 2 || myAnzAnzeige < 1)
                {
                    fsHeader.Close();
                    #region logging
                     LoggingHandler.Instance.WriteToLog(
                        new Log("{" + fsHeader.Name + "},FileStream geschlossen", Globals.TypeMessageBox.Info),
                        Globals.LogLevel.Info);
                    #endregion logging
                    throw new Exception(Informessages.VABUSDRMHeader1 + ": " + headerTempFileName);
                }
                else
                {
                    myDRMHMod.Zusatzanzeige = (Globals.RationSelect)myAnzAnzeige;
                }
                // Each raw byte is stored as its decimal string; for example, byte 0x0A becomes
                // "10".
                neuertext.TimeOut = timeout.ToString();
                myDRMExpertenEinstellungen.Alph_Rep_Verz = myAlph_Rep_Verz.ToString();
                myDRMExpertenEinstellungen.BI_Alphabet = myAlph_InterpretiereAlph.ToString();
                myDRMExpertenEinstellungen.BI_Beschl_Zeich = mySchnell.ToString();
                myDRMExpertenEinstellungen.BI_Langsam = mySchnellLangsamZeich.ToString();
                myDRMExpertenEinstellungen.BI_Schnell = myLangsam.ToString();
                myDRMExpertenEinstellungen.BI_Schnell_Zeich = mySchnellZeich.ToString();
                myDRMExpertenEinstellungen.BI_Viele_Einträge = myWenigEnt.ToString();
                myDRMExpertenEinstellungen.BI_WenigEint = myAlph_Repeatierinterpretiere.ToString();
                myDRMExpertenEinstellungen.BILangsamZeich = myBILangsamZeich.ToString();
                myDRMExpertenEinstellungen.Repeat_Mode = myRepeatMode.ToString();
                XMLProjectdataManager.Instance.getTallavelSystemLänderEinstellung(myLang);
                // Ländereinstellung is rebuilt from the language read at 0x142, and SystemAsEnum
                // is set from the low nibble of the byte at 0x143.
                mySystemSetupModel.Ländereinstellung = new CustomGeräteLänderEinstellung(myLang);
                mySystemSetupModel.SystemAsEnum = ny_Anlagentyp;

                #endregion Speichern des Headers
                
                // Only a stream opened here is closed, so a caller's stream stays open for further
                // use.
                if (!isFileStreamFremd)
                {
                    fsHeader.Close();
                #region logging
                    LoggingHandler.Instance.WriteToLog(
                        new Log("{" + fsHeader.Name + "},FileStream geschlossen", Globals.TypeMessageBox.Info),
                        Globals.LogLevel.Info);
                #endregion logging
                }
                

                #region logging

                LoggingHandler.Instance.WriteToLog(
                    new Log(Globals.END, MethodBase.GetCurrentMethod(), Globals.TypeMessageBox.Info),
                    Globals.LogLevel.Info);
                
                #endregion logging
                
            }
            catch (EndOfStreamException)
            {
                //schließe Stream wenn Fehler auftritt
                if (fsHeader != null)
                {
                    // Closes the stream whether it was opened here or passed in. The
                    // EndOfStreamException is then replaced by a general Exception carrying
                    // VABUSDRMHeader2 and the file name.
                    fsHeader.Close();
                    #region logging
                     LoggingHandler.Instance.WriteToLog(
                        new Log("{" + fsHeader.Name + "},FileStream geschlossen", Globals.TypeMessageBox.Info),
                        Globals.LogLevel.Info);
                    #endregion logging
                }
                
                throw new Exception(Informessages.VABUSDRMHeader2+": "+ headerTempFileName);
            }
        }
        
        /// <summary>
        /// Clears the DRM entries in the temp XML model and adds one entry per fixed-length record
        /// of the data file. With a non-empty headerTempFileName, the record count and language are
        /// read from that header at the same offsets the header method uses. Otherwise
        /// anzahlEinträgeinDRMUebergabeParam and ausgelesenesLandParam are used. Any exception is
        /// rethrown as a new Exception carrying VABUSDRMHeader2, the data file name and the inner
        /// message.
        /// </summary>
        public void schreibeDRMDataInformationAusDateiInProjekt(string dataTempFileName, int anzahlEinträgeinDRMUebergabeParam, ZalnoZo.Data.Globals.SystemSprache ausgelesenesLandParam, string headerTempFileName)
        {
            #region logging

            LoggingHandler.Instance.WriteToLog(
                new Log(Globals.START, MethodBase.GetCurrentMethod(), Globals.TypeMessageBox.Info),
                Globals.LogLevel.Info);
            
            #endregion logging

            try
            {
                 #region Variablen deklaration
                
                const int iDRM_DATA_GROESSE = Globals.DRM_DATENSATZ_LÄNGE;
                char chDRM_DATA_LEERZEICHEN = (char)255;
                string strNichtsTekst;
                strNichtsTekst = new string(chDRM_DATA_LEERZEICHEN, iDRM_DATA_GROESSE);
                
                #endregion Variablen deklaration

                #region setting values for Header or for Demo depending on the given parameters

                // Deutschland holds only until one of the two branches below replaces it.
                Globals.SystemSprache myLang = Globals.SystemSprache.Deutschland;
                int iNoRecords = 0;
                if (!string.IsNullOrEmpty(headerTempFileName))
                {
                    // The header file is opened here and closed right after the reads. A missing
                    // file throws, and the outer catch wraps that exception.
                    FileStream fsHeader = new FileStream(headerTempFileName, FileMode.Open);

                    #region logging

                    LoggingHandler.Instance.WriteToLog(
                        new Log("{" + fsHeader.Name + "},FileStream geöffnet", Globals.TypeMessageBox.Info),
                        Globals.LogLevel.Info);
                    
                    #endregion logging

                    // The count is the high byte times 256 plus the low byte, as in the header
                    // method. A count of 0 or less means the loop below runs no times.
                    fsHeader.Seek(GlobalHelpers.HexToDec("12E"), SeekOrigin.Begin);
                    int Byte0 = fsHeader.ReadByte();
                    iNoRecords = iNoRecords + (Byte0 * GlobalHelpers.HexToDec("100"));
                    fsHeader.Seek(GlobalHelpers.HexToDec("12F"), SeekOrigin.Begin);
                    Byte0 = fsHeader.ReadByte();
                    iNoRecords = iNoRecords + Byte0;
                    fsHeader.Seek(GlobalHelpers.HexToDec("142"), SeekOrigin.Begin);
                    int ausgelesenesLand = fsHeader.ReadByte();
                    CustomGeräteLänderEinstellung ld_DRM = new CustomGeräteLänderEinstellung(ausgelesenesLand,Globals.Geräteanschlüsse.DRM);
                     myLang = ld_DRM.SystemSprache;
                    fsHeader.Close();

                    #region logging

                    LoggingHandler.Instance.WriteToLog(
                        new Log("{" + fsHeader.Name + "},FileStream geschlossen", Globals.TypeMessageBox.Info),
                        Globals.LogLevel.Info);

                    #endregion logging
                }
                else
                {
                    // Without a header file, both the record count and the language come from the
                    // parameters.
                    iNoRecords = anzahlEinträgeinDRMUebergabeParam;
                     myLang = ausgelesenesLandParam;
                }

                #endregion setting values for Header or for Demo depending on the given parameters


                // The using block disposes the data stream, even though it is also closed
                // explicitly on both paths.
                using(FileStream fp = new FileStream(dataTempFileName, FileMode.Open))
                {
                    try
                    {
                        #region logging

                        LoggingHandler.Instance.WriteToLog(
                            new Log("{" + fp.Name + "},FileStream geöffnet", Globals.TypeMessageBox.Info),
                            Globals.LogLevel.Info);

                        #endregion logging

                        #region Variablen deklaraiton

                        
                        RC_DIM_DRM_COMEinträgeModel myDRMDatenEint = XMLProjectdataManager.Instance.ladeRC_DIM_DRMCOMEinträge(Globals.XMLTypes.tempXML);
                        // All existing entries are removed before reading, so the model ends up
                        // holding only records from this file.
                        myDRMDatenEint.löscheAlleEinträge();
                        
                        string purposeZone = "", dispNoID = "", dispNoNummer = "", strIndiv = "";
                        string[] myDRMText = new string[3];
                        string strTemp;
                        string sortText = "";
                        int phoneSortNo;
                        string combo2 = "";
                        string test1;
                        bool[] arrmyBulkBits = new bool[8];
                        byte[] arrBytes = new byte[iDRM_DATA_GROESSE];
                        
                        Globals.RationSelect sortArt;

                        #endregion Variablen deklaraiton

                        // Each record is read by an absolute seek to recordNo *
                        // DRM_DATENSATZ_LÄNGE, so record 2 starts at twice that length no matter
                        // where the previous read stopped.
                        for(int recordNo=0;recordNo<iNoRecords;recordNo++)
                        {
                            #region variablen für Schleife
                            // The per-record values are reset so nothing carries over from the
                            // previous record.
                            purposeZone = "";
                            dispNoID = "";
                            dispNoNummer = "";
                            strIndiv = "";
                            myDRMText = new string[3];
                            sortText = "";
                            combo2 = "";
                            test1 = string.Empty;
                            arrmyBulkBits = new bool[8];
                            arrBytes = new byte[iDRM_DATA_GROESSE];
                            #endregion variablen für Schleife
                            
                            #region Schreiben:
                            
                            // A BinaryReader over fp is created for each record. Near the end of
                            // the file, ReadBytes returns fewer bytes than requested, so a short
                            // final record gives a shorter array.
                            BinaryReader rd = new BinaryReader(fp);
                            fp.Seek(recordNo * iDRM_DATA_GROESSE, SeekOrigin.Begin);
                            arrBytes = rd.ReadBytes(iDRM_DATA_GROESSE);
                            // strTemp is used up from the front: each Remove below drops the
                            // characters just handled, so that Left reads the next field.
                            strTemp = GlobalHelpers.ByteArrayToString(arrBytes);
                            
                            test1 = GlobalHelpers.ByteArrayToStringAscII(arrBytes);
                            
                            Int32 opCode = arrBytes[0];
                        
                            // Drops the first character; that value was taken directly from
                            // arrBytes[0].
                            strTemp = strTemp.Remove(0, 1);
                            #region Purpose Zone
                        
                            purposeZone = GlobalHelpers.Left( strTemp,2);

                            // combo2 is the high nibble of the second purpose-zone character code.
                            // For example, 0x35 gives (0x35 & 0xF0) / 16 = 3, stored as "3".
                            combo2 = ((Convert.ToInt32(purposeZone[1]) & GlobalHelpers.HexToDec("F0")) / 16).ToString();
                        
                            // Only a nonzero high nibble sets a display ID. If the low five bits
                            // of the first character are zero, the ID is "RC" and the number is
                            // "7." followed by the low nibble plus 1, so 0x35 gives "7.6".
                            // Otherwise the ID is "RCE " followed by the first character's code,
                            // and the number is the low nibble plus 1. A zero high nibble leaves
                            // both empty.
                            if ((Convert.ToInt32(purposeZone[1]) & GlobalHelpers.HexToDec("F0")) != 0)
                            {
                                if ((Convert.ToInt32(purposeZone[0] )& GlobalHelpers.HexToDec("1F")) == 0)
                                {
                                    dispNoID = "RC";
                                    dispNoNummer = "7." + ((Convert.ToInt32(purposeZone[1]) & GlobalHelpers.HexToDec("F")) + 1);
                                }
                                else
                                {
                                    dispNoID = "RCE " + Convert.ToInt32(purposeZone[0]);
                                    dispNoNummer = ((Convert.ToInt32(purposeZone[1]) & GlobalHelpers.HexToDec("F")) + 1).ToString();
                                }
                            }
                        
                            #endregion Purpose Zone
                            #region individual code

                            strTemp = strTemp.Remove(0, 2);
                            strIndiv = "";
                            // The individual code is built from the byte ranges given as (3,4) and
                            // (5,6) of the raw record, not from strTemp.
                            strIndiv = GlobalHelpers.extractLogNumerFrom2Bytes(GlobalHelpers.getPartofByteArray(arrBytes,3,4),GlobalHelpers.getPartofByteArray(arrBytes,5,6));

                            #endregion individual code
                            #region DRM Text

                            // These two removes skip the four characters of the individual code,
                            // and the remove after them skips the bulk-bit byte at arrBytes[7].
                            strTemp = strTemp.Remove(0, 2);
                            strTemp = strTemp.Remove(0, 2);
                            string tempStrASCII = "";
                            Int32 lngTemp = arrBytes[7];
                        
                            strTemp = strTemp.Remove(0, 1);
                            
                            
                            // Unpacks byte 7 so that arrmyBulkBits[i] holds bit i. Each pass tests
                            // bit 7, then keeps the low seven bits and doubles the value, which
                            // moves the next bit up. For example, 0x81 sets indices 7 and 0. After
                            // eight passes lngTemp is 0.
                            for (int i = 7; i >= 0; i--)
                            {
                                if (lngTemp > 127)
                                {
                                    arrmyBulkBits[i] = true;
                                }
                                lngTemp = (lngTemp & GlobalHelpers.HexToDec("7F")) * 2;
                            }

                            // Three text lines of 18 characters each follow. Each is converted for
                            // the language and trimmed, so surrounding whitespace is dropped and
                            // an all-whitespace line becomes empty.
                            for (int i = 1; i <= 3; i++)
                            {
                                tempStrASCII = string.Empty;
                                tempStrASCII = GlobalHelpers.Left(strTemp, 18);
                                strTemp = strTemp.Remove(0, 18);
                                myDRMText[i - 1] = GlobalHelpers.convertASCIIfromBUStoPC(tempStrASCII,myLang).Trim();
                            }
                        
                        
                            #endregion DRM Textführung
                            #region Phone Sort

                            // The character after the three lines is the sort position. Its code
                            // decides which line is sorted on and how many leading characters are
                            // skipped.
                            phoneSortNo = GlobalHelpers.Left(strTemp,1)[0];
                            sortText = "";

                            // Starts at 0 because the bit loop has emptied lngTemp.
                            int intTemp2 = lngTemp;

                            if ( XMLProjectdataManager.Instance.ladeDRMSetup(Globals.XMLTypes.tempXML).Standardsortierung.Equals(Globals.RationSelect.Third) )
                            {
                                sortArt = Globals.RationSelect.First;
                                
                                 if ( string.IsNullOrEmpty(myDRMText[0]) )
                                {
                                        
                                    phoneSortNo = 0;
                                    sortText = "";
                                }
                                else 
                                {
                                    phoneSortNo = 0;
                                    sortText = myDRMText[0];
                                }

                            }
                            else
                            {
                                #region phonesort für tallavel standard

                                if (phoneSortNo >= GlobalHelpers.HexToDec("80"))
                                {
                                    if (string.IsNullOrEmpty(myDRMText[1]))
                                    {
                                        phoneSortNo = 0;
                                        sortArt = Globals.RationSelect.Second;
                                    }
                                    else
                                    {
                                        if (phoneSortNo > GlobalHelpers.HexToDec("80"))
                                        {
                                            phoneSortNo--;
                                        }
                            
                                        intTemp2 = phoneSortNo -GlobalHelpers.HexToDec("80");
                                        phoneSortNo = intTemp2;
                                        
                                        // Positions above 17 exceed an 18-character line and
                                        // throw. A position past the trimmed line's length makes
                                        // Remove throw instead, and both cases end up in the outer
                                        // wrapper.
                                        if (phoneSortNo > 17)
                                        {
                                            throw new Exception(Informessages.VABUSDRMData+": "+ dataTempFileName);
                                        }
                                        
                                        sortText = myDRMText[1].Remove(0, intTemp2);
                                        sortArt = Globals.RationSelect.Second;
                                    }
                                }
                                else
                                {
                                    if (string.IsNullOrEmpty(myDRMText[0]))
                                    {
                                        phoneSortNo = 0;
                                        sortArt = Globals.RationSelect.First;            
                                    }
                                    else 
                                    {
                                        if (phoneSortNo > 0)
                                        {
                                                phoneSortNo--;
                                        }
                                        
                                        sortArt = Globals.RationSelect.First;
                                        if (phoneSortNo > 17)
                                        {
                                            throw new Exception(Informessages.VABUSDRMData+": "+ dataTempFileName);
                                        }
                                        sortText = myDRMText[0].Remove(0, phoneSortNo);
                                        
                                    }
                                }
                                #endregion phonesort für tallavel standard
                            }
                            
                        
                            #endregion Phone Sort
                            #region Save

                            // boolSet carries the zero-based record index into addNewEintrag.
                            int boolSet = 0;
                            boolSet = recordNo;
                            // phoneSortNo is stored as its decimal string, and the three text
                            // lines and the bulk-bit array are passed in along with the sort data.
                            myDRMDatenEint.addNewEintrag(strIndiv, combo2, dispNoID, dispNoNummer, phoneSortNo.ToString(), sortText,
                                                         sortArt, boolSet, myDRMText[0], myDRMText[1],
                                                         myDRMText[2], "", arrmyBulkBits);
                        
                            #endregion Save
                            
                            #endregion Schreiben:
                        }
                        fp.Close();
                    #region logging

                        LoggingHandler.Instance.WriteToLog(
                            new Log("{" + fp.Name + "},FileStream geschlossen", Globals.TypeMessageBox.Info),
                            Globals.LogLevel.Info);
                    #endregion logging
                    }
                    catch (Exception e)
                    {
                        // Closes the data file before rethrowing; the outer catch then wraps the
                        // exception.
                        fp.Close();
                        throw e;
                    }
                }
            }
            catch (Exception e)
            {
                // Every failure, including the range checks above, surfaces with VABUSDRMHeader2.
                // The message it was raised with is kept only as text after the file name.
                throw new Exception(Informessages.VABUSDRMHeader2+": "+ dataTempFileName+" "+e.Message);
            }
        }
	}
}
