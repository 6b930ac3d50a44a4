/*
 * Builds one binary data file per required RC device from the temporary XML project data.
 * erstelleRCDatenDateiAusProjekt sorts the entries and loops over the device slots. For each
 * device it first calls erstelleDIMHeaderDateiAusProjekt, which recreates a shared temp file
 * holding a 336-byte header. It then reopens that file and appends the service names (on RC 1
 * only) and the entries in 4096-byte pages, with erstellePageHeader writing a 50-byte header
 * before each page after the first. The temp content is finally copied into the device file.
 * Because every device reuses the same temp file, the header call must come before the reopen, and
 * devices are handled one after another.
 */
#region

using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows;
using ZalnoZo.Data;
using ZalnoZo.DataAccess;
using ZalnoZo.Helpers;
using ZalnoZo.Helpers.Datatypes;
using ZalnoZo.Model;
using ZalnoZo.Model.Allgemein;
using ZalnoZo.View;
using ZalnoZo.ViewModel.Zutrittskontrolle;
using AxVABUS32Lib;
using System.Windows.Forms;
using ZalnoZo.ViewModel;
using ZalnoZo.Resources;
using ZalnoZo.Model.Rufkontrolle.RCDIM;
using ZalnoZo.Model.Rufkontrolle.DRM;
using ZalnoZo.Model.Rufkontrolle;

#endregion

namespace ZalnoZo.Controller
{
    public partial class VABusController : MainModelNotificationClass
    {
        #region Generell
        /// <summary>
        /// für RC Konfig Datei
        /// </summary>
        /// <returns>0= Fehlerfrei, -1 = keine Einträge in Datenbank , -2 = nicht ausreichend RCs zum Abspeichern der Daten, -3 Pflicht RC1 vorhanden</returns>
        public Int32 erstelleRCDatenDateiAusProjekt(BackgroundWorker worker)
        {
            // Returns 0 once all device files are written. It returns -1 before any old file is
            // deleted, and -2 or -3 after the old files have already been removed. Failures while
            // deleting, when the temp file is missing or while writing are thrown, not returned.
            LoggingHandler.Instance.WriteToLog(new Log(Globals.START, MethodBase.GetCurrentMethod(), Globals.TypeMessageBox.Info), Globals.LogLevel.Info);

            // fileName is reused for the paths of old files, for the device file path, and as the
            // buffer for each encoded service or entry string.
            string fileName = "";
            Int32 error = 0;
            // sKennung is built once below and passed to every device header and page header of
            // the run, so all of them carry the same identifier.
            string sKennung = "";

            //Lade Daten für Header
            DRMSetupModel ds = XMLProjectdataManager.Instance.ladeDRMSetup(Globals.XMLTypes.tempXML);
            // All setups are read from the temporary XML data, and these same objects are handed
            // to every service and entry encoder call below.
            SystemSetupModel sys = XMLProjectdataManager.Instance.ladeSystemSetup(Globals.XMLTypes.tempXML);
            RCDIMSetupModel rcdim = XMLProjectdataManager.Instance.ladeRCDIMSetup(Globals.XMLTypes.tempXML);
            LänderVoreinstellungsModel laendervoreinstellung = XMLProjectdataManager.Instance.getTallavelSystemLänderEinstellung();
            RC_DIM_DRM_COMEinträgeModel comEntrys = XMLProjectdataManager.Instance.ladeRC_DIM_DRMCOMEinträge(Globals.XMLTypes.tempXML);
            DIMServiceNamenModel mServicenames = XMLProjectdataManager.Instance.ladeDIMServiceNamen(Globals.XMLTypes.tempXML);

            //Füllzeichen definieren
            Byte fuellzeichenBus = 0;
            // The bus fill byte starts as 0xFF (255) and is passed by reference to each encoder
            // call, so any change an encoder makes carries over to the next call.
            fuellzeichenBus = Convert.ToByte(GlobalHelpers.HexToDec("FF"));

            // The entries are wrapped in a new sortable collection so the sort below orders this
            // collection; comZaehler later walks it in that order.
            SortableObservableCollection<RD_DIM_DRM_COMEintragModel> alleComeintrags = new SortableObservableCollection<RD_DIM_DRM_COMEintragModel>(comEntrys.AlleEinträge);

            // With the second sort mode entries follow FreieSortPos. Any other value is reset to
            // First on ds and entries follow SortKrit. The entry loop reads ds.Standardsortierung
            // again, so the reset matters there.
            if (ds.Standardsortierung == Globals.RationSelect.Second)
            {
                alleComeintrags.Sort(RD_DIM_DRM_COMEintragModel => RD_DIM_DRM_COMEintragModel.FreieSortPos, ListSortDirection.Ascending);
            }
            else
            {
                ds.Standardsortierung = Globals.RationSelect.First;
                alleComeintrags.Sort(RD_DIM_DRM_COMEintragModel => RD_DIM_DRM_COMEintragModel.SortKrit, ListSortDirection.Ascending);
            }


            //keine einträge vorhanden
            if (alleComeintrags.Count <= 0)
            {
                // With no entries, nothing is deleted or written.
                return -1;
            }
            //RCs aus DB laden
            BindingList<RCModel> rcs = XMLProjectdataManager.Instance.ladeRCs(Globals.XMLTypes.tempXML);

            //Temp Datei löschen für evt. Dateiprobleme
            String datenDateiPfad = Globals.RCDATAFILE_WRITE;

            // Old output files are removed for every list position i of all loaded RCs and every
            // file number 0 through MAX_ANZAHL_PER_RC inclusive. For example, 3 RCs and a maximum
            // of 8 check 3 × 9 = 27 names.
            for (int i = 0; i < rcs.Count; i++)
            {
                //0-8 = Anzahl Dateien
                for (int j = 0; j <= Globals.MAX_ANZAHL_PER_RC; j++)
                {
                    // The name combines the base path, the RC list position i and the file number
                    // j.
                    fileName = datenDateiPfad + "_" + i + "_" + j + Globals.BRIVOTO_64FILEENDING;
                    if (File.Exists(fileName))
                    {
                        try
                        {
                            File.Delete(fileName);
                            LoggingHandler.Instance.WriteToLog(new Log(datenDateiPfad + " wurde gelöscht.", Globals.TypeMessageBox.Info, false), Globals.LogLevel.Info);
                        }
                        catch (Exception ex)
                        {
                            // A delete failure aborts the whole run; the message names the base
                            // path, not the single file.
                            throw new Exception(Informessages.DRM_DATENDATEIERROR + datenDateiPfad, ex);
                        }

                    }
                }
            }

            sKennung = GlobalHelpers.erstelleSKennungsStringFüerDRMundRCGeräte();

            //Learke Einträge rausfiltern
            ObservableCollection<RCModel> rcsAktive = GlobalHelpers.getActiveRCsList(XMLProjectdataManager.Instance.ladeRCs(Globals.XMLTypes.tempXML));

            //Anzahl Benötigter RCs
            int BenötigteDeviceAnzahl = GlobalHelpers.berechneAnzahlBenötigterRCs(comEntrys.GetNumerOfEntries(), mServicenames.getNumerOfEnties());

            // -2 is returned when there are fewer active RCs than the helper computes for the
            // entry and service counts. Old files are already gone at this point.
            if (rcsAktive.Count < BenötigteDeviceAnzahl)
            {
                return -2;
            }

            // Only the first active RC is examined, because the loop breaks or returns on its
            // first pass. -3 therefore means the active list does not start with RC 1; an empty
            // list skips the check.
            foreach (RCModel rced in rcsAktive)
            {
                if (rced.IndexAsInt.Equals(1))
                {
                    break;
                }
                return -3;
            }

            // comZaehler runs across all devices, so each device continues with the entry after
            // the last one written by the device before it.
            Int32 comZaehler = 0;//zählt die Einträge aus der EinträgeDatenbanktabelle ab
            // TotalEntrys includes the service names, while rcTickBox counts only entries, because
            // services take slots only on RC 1.
            Int32 TotalEntrys = comEntrys.GetNumerOfEntries() + mServicenames.getNumerOfEnties();//Anzahl aller einträge
            // anzPages holds how many pages after the first one are still to be written; the page
            // loop decrements it and ends once it drops below zero.
            Int32 anzPages = 0;//Anzahl Pages nach rcLeeranpassung = 1 Header + Anzahl Pages
            Int32 realzeilen = 0;//Echte Zeilen die auf dem RC hinterlegt werden müssen
            // rcZaehler is raised for every device slot, written or skipped, so it equals i at the
            // comparison below.
            Int32 rcZaehler = 0;//zählt die durchlaufenen Stationen
            int rcTickBox = comEntrys.GetNumerOfEntries();//Anzahl noch verbleibenden Einträge

            //Durchlaufen benötigter Stationen
            for (Int32 i = 0; i < BenötigteDeviceAnzahl; i++)
            {
                //anzPages = komplett Anzahl Pages / realen PageNumer OHNE Header (Header aktuell fest auf 1 Page)
                //Berechnung Anzahl Pages auf Leerdevice = Anzahl Einträge + Fixe Größe (Header - Füllzeichen - Ruhetext) +
                //(Division / Modulodivision / evt. +1 wen rest übrig bleibt) Pages auf RC
                realzeilen = TotalEntrys - (BenötigteDeviceAnzahl - 1) * 545;
                // realzeilen becomes the page count of the last device. A full device takes 545
                // slots: 50 on the first page plus 9 pages of 55. Example: 200 slots on a single
                // device give (200 - 50) / 55 + 2 = 4 pages, holding 50 + 55 + 55 + 40; 40 slots
                // give 1 page. The value is computed on every pass but used only for the last
                // device.
                if (realzeilen <= 50)
                {
                    //bis 50 Einträge auf der ersten Page
                    realzeilen = 1;
                }
                else if ((realzeilen - 50) == 0)
                {
                    //50 Einträge auf der ersten Page
                    realzeilen = (realzeilen - 50) / 55 + 1;
                }
                else
                {
                    //Mehr als 50 Einträge benötigt
                    realzeilen = (realzeilen - 50) / 55 + 2;
                }


                // An RC that is not both enabled and checked gets no file, yet it still uses one
                // of the required device slots.
                if (rcsAktive[i].IsEnabled && rcsAktive[i].IsChecked)
                {
                    // The neighbour chain wraps around to the first active RC. With active RCs 1,
                    // 2 and 3 all needed, RC 1 gets before 1 and next 2, RC 2 gets before 1 and
                    // next 3, and RC 3 gets before 2 and next 1.
                    int rc = rcsAktive[0].IndexAsInt;
                    int next = 0;
                    int before = 0;
                    //vorherige adresse holen
                    if (i > 0)
                    {
                        before = rcsAktive[i - 1].IndexAsInt;
                    }
                    else
                    {
                        before = rc;
                    }
                    //folgende adresse holen
                    if (i + 1 < BenötigteDeviceAnzahl)
                    {
                        next = rcsAktive[i + 1].IndexAsInt;
                    }
                    else
                    {
                        next = rc;
                    }
                    Int64 gesamtdateiposition = 0;
                    // Every device except the last gets 9 pages after the first (10 in all); the
                    // last gets realzeilen - 1.
                    if (rcZaehler == BenötigteDeviceAnzahl - 1)
                    {
                        anzPages = realzeilen - 1;
                    }
                    else
                    {
                        anzPages = 9;
                    }


                    // Recreates the temp file with the 336-byte header from offset 0 and returns
                    // 336, where services and entries continue. anzPages + 1 is the device's total
                    // page count including the first page.
                    gesamtdateiposition = erstelleDIMHeaderDateiAusProjekt(worker, rcsAktive[i],
                        Globals.RCKONFIGFILE_WRITE_TEMP + Globals.BRIVOTO_64FILEENDING, 0, next, before, anzPages + 1, sKennung);

                    //alle Pages hinschreiben
                    if (File.Exists(Globals.RCKONFIGFILE_WRITE_TEMP + Globals.BRIVOTO_64FILEENDING))
                    {
                        //tmp.bin File mit temp headerdaten öffnen
                        using (FileStream tmpfileHeader = new FileStream(Globals.RCKONFIGFILE_WRITE_TEMP + Globals.BRIVOTO_64FILEENDING, FileMode.Open))
                        {
                            // The temp file is opened again after the header call has closed it,
                            // so each device starts from a freshly created temp file.
                            LoggingHandler.Instance.WriteToLog(new Log("{" + tmpfileHeader.Name + "},FileStream geöffnet", ZalnoZo.Data.Globals.TypeMessageBox.Info), ZalnoZo.Data.Globals.LogLevel.Info);
                            // Service names are written right after the header, only on RC 1 and
                            // only when any exist, so they take the first slots of that RC's first
                            // page.
                            try
                            {
                                // falls vorhanden erste pos in tmp deshalb hier von 0 ausgehen
                                if (mServicenames.getNumerOfEnties() != 0 && rcsAktive[i].IndexAsInt == 1)
                                {
                                    //Service Namen behandeln
                                    for (int serviceKennzahl = 0; serviceKennzahl < mServicenames.getNumerOfEnties(); serviceKennzahl++)
                                    {
                                        fileName = new string((char)255, 16);
                                        // The encoder receives gesamtdateiposition by reference;
                                        // writeStringToFile then returns the position after the
                                        // written service name.
                                        fileName = GlobalHelpers.createDIMServiceNameasString(mServicenames.AlleEinträge[serviceKennzahl], sys, rcdim, ds, laendervoreinstellung, ref fuellzeichenBus, ref gesamtdateiposition);

                                        gesamtdateiposition = GlobalHelpers.writeStringToFile(tmpfileHeader, fileName, gesamtdateiposition);
                                    }
                                }

                                // erstebyte keeps the start position of the entry currently being
                                // written.
                                Int64 erstebyte = 0;
                                int alleService = 0;

                                // alleService is the number of first-page slots taken by service
                                // names: all of them on RC 1, none on any other RC.
                                if(rcsAktive[i].IndexAsInt != 1)
                                {
                                    alleService = 0;
                                }
                                else
                                {
                                    alleService = mServicenames.getNumerOfEnties();
                                }

                                //gesamt zeilen MAX 50?
                                LoggingHandler.Instance.WriteToLog(new Log("Alle verbleibenden Einträge passen nicht auf die erste Page -> Schreiben mehrer Pages", Globals.TypeMessageBox.Info), Globals.LogLevel.Info);

                                // z is the zero-based page number within this device; realanzPages
                                // is the total page count written into each page header.
                                Int32 z = 0;
                                Int32 realanzPages = anzPages + 1; //inkl Header
                                //durchlaufen der Pages
                                do
                                {
                                    // The first page holds 50 slots minus the services on RC 1, so
                                    // 5 service names leave 45 entry slots. Every further page
                                    // holds 55 entries and begins with its own page header.
                                    int anzEntrys = 0;
                                    int klenen = 0;
                                    //durchlaufe einträge pro Rc
                                    if (z < 1)
                                    {
                                        if(rcsAktive[i].IndexAsInt == 1)
                                        {
                                            anzEntrys = 50 - alleService;
                                        }
                                        else
                                        {
                                            anzEntrys = 50;
                                        }
                                        
                                    }
                                    else
                                    {
                                        //neue page erstellen
                                        anzEntrys = 55;

                                        // The page header starts where the previous page's padding
                                        // ended and is numbered z + 1, so the second page of the
                                        // device is page 2.
                                        gesamtdateiposition = erstellePageHeader(worker, rcsAktive[i], tmpfileHeader, gesamtdateiposition, z + 1, realanzPages, sKennung);
                                    }

                                    // klenen starts at 0, so j covers anzEntrys slots; both values
                                    // rise once per entry.
                                    for (int j = klenen; j < anzEntrys; j++)
                                    {
                                        //max = ruhetext + 1 für aufnahme (ACHTUNG die letze stelle somit im ruhtext-format)
                                        fileName = new string((char)255, 16);

                                        // In free-sort mode, if the last entry's FreieSortPos
                                        // exceeds MAXFREESORPOS, each entry is renumbered to its
                                        // running position before encoding. For example, the 12th
                                        // written entry gets FreieSortPos 12.
                                        Int32 Letztervorhandener = comEntrys.GetNumerOfEntries() - 1;
                                        if (ds.Standardsortierung.Equals(Globals.RationSelect.Second) && (Letztervorhandener > -1))
                                        {
                                            if(alleComeintrags[Letztervorhandener].FreieSortPos > Globals.MAXFREESORPOS)
                                            {
                                                alleComeintrags[comZaehler].FreieSortPos = comZaehler + 1;
                                            }
                                        }

                                        // The write starts at erstebyte, the position before the
                                        // encoder ran, regardless of any change the encoder makes
                                        // to gesamtdateiposition through its ref parameter.
                                        erstebyte = gesamtdateiposition;

                                        fileName = GlobalHelpers.createDRMOrRCEintragasString(alleComeintrags[comZaehler],
                                            sys, ds, rcdim, laendervoreinstellung, ref fuellzeichenBus, Globals.Geräteanschlüsse.RC, ref gesamtdateiposition);

                                        gesamtdateiposition = GlobalHelpers.writeStringToFile(tmpfileHeader, fileName, erstebyte);

                                        comZaehler++;
                                        klenen++;
                                        // rcTickBox counts the entries left for all devices. When
                                        // it reaches zero, anzPages is set to 0, so the decrement
                                        // below makes it -1 and the page loop ends after this page
                                        // even if more pages were planned.
                                        rcTickBox--;
                                        if (rcTickBox <= 0)
                                        {
                                            anzPages = 0;
                                            break;
                                        }
                                    }
                                    // The report is logged before anzPages and z change for the
                                    // next page.
                                    string report = "Position in Tempfile: ({0})  Page: ({1}) Verbleibende Pages auf RC: ({2}) Verbleibende Einträge auf RC: ({3}) Anzahl geschriebener Einträge gesamt: ({4})";
                                    report = string.Format(report, gesamtdateiposition, z, anzPages - 1, rcTickBox, comZaehler);
                                    LoggingHandler.Instance.WriteToLog(new Log(report, Globals.TypeMessageBox.Info), Globals.LogLevel.Info);
                                    anzPages--;
                                    z++;
                                    // Each page ends at z * 4096 after z is raised: the first page
                                    // ends at 4096, the second at 8192. If the data has not
                                    // reached that end, 0xFF fill is added up to newFilled, or up
                                    // to newFilled - 1 on the final page (anzPages now below
                                    // zero). Data that already reaches the boundary gets no fill.
                                    Int32 newFilled = z * 4096;
                                    if (gesamtdateiposition <= (newFilled) - 1)
                                    {
                                        LoggingHandler.Instance.WriteToLog(new Log("Page wird mit Füllzeichen aufgefüllt: Beginn{" + gesamtdateiposition + "} Ende:{" + newFilled + "}", Globals.TypeMessageBox.Info), Globals.LogLevel.Info);

                                        if (anzPages >= 0)
                                        {
                                            GlobalHelpers.FillCharTOFile(255, tmpfileHeader, ref gesamtdateiposition, newFilled);
                                        }
                                        else
                                        {
                                            GlobalHelpers.FillCharTOFile(255, tmpfileHeader, ref gesamtdateiposition, (newFilled - 1));
                                        }

                                    }
                                    //auffüllen Byte = Page == 4096

                                } while (anzPages >= 0);

                                
                                LoggingHandler.Instance.WriteToLog(new Log("Filedaten für RC: {" + rcsAktive[i].IndexAsInt + "} wurde erstellt", Globals.TypeMessageBox.Info), Globals.LogLevel.Info);
                                // The device file name is built from the base path, the RC's Index
                                // and its Anzahl. FileMode.Create replaces any existing file of
                                // that name.
                                fileName = datenDateiPfad + "_" + rcsAktive[i].Index + "_" + rcsAktive[i].Anzahl + Globals.BRIVOTO_64FILEENDING;
                                using (FileStream tmpfile = new FileStream(fileName,
                                    FileMode.Create))
                                {
                                    LoggingHandler.Instance.WriteToLog(new Log("{" + tmpfile.Name + "},FileStream geöffnet", ZalnoZo.Data.Globals.TypeMessageBox.Info), ZalnoZo.Data.Globals.LogLevel.Info);
                                    //Übertrage den Tempfileinhalt auf eine neue.bin
                                    try
                                    {
                                        // The full temp content of header, services, entries and
                                        // padding is copied into the device file. If the copy
                                        // fails, both streams are closed and the exception is passed on.
                                        GlobalHelpers.CopyFileToAnotherFile(tmpfileHeader, tmpfile);
                                        tmpfile.Close();
                                        LoggingHandler.Instance.WriteToLog(new Log("{" + tmpfile.Name + "},FileStream geschlossen", ZalnoZo.Data.Globals.TypeMessageBox.Info), ZalnoZo.Data.Globals.LogLevel.Info);
                                    }
                                    catch (Exception)
                                    {
                                        // A failed copy closes both streams and rethrows. The
                                        // outer catch then logs the exception and closes the temp
                                        // stream again before rethrowing.
                                        if (tmpfile != null)
                                        {
                                            tmpfile.Close();
                                            LoggingHandler.Instance.WriteToLog(new Log("{" + tmpfile.Name + "},FileStream geschlossen", ZalnoZo.Data.Globals.TypeMessageBox.Info), ZalnoZo.Data.Globals.LogLevel.Info);
                                        }
                                        if (tmpfileHeader != null)
                                        {
                                            tmpfileHeader.Close();
                                            LoggingHandler.Instance.WriteToLog(new Log("{" + tmpfileHeader.Name + "},FileStream geschlossen", ZalnoZo.Data.Globals.TypeMessageBox.Info), ZalnoZo.Data.Globals.LogLevel.Info);
                                        }
                                        throw;
                                    }
                                }
                                if (tmpfileHeader != null)
                                {
                                    tmpfileHeader.Close();
                                    LoggingHandler.Instance.WriteToLog(new Log("{" + tmpfileHeader.Name + "},FileStream geschlossen", ZalnoZo.Data.Globals.TypeMessageBox.Info), ZalnoZo.Data.Globals.LogLevel.Info);
                                }
                            }
                            catch (Exception ex)
                            {
                                // A failure while writing the pages is logged and passed on to
                                // the caller.
                                LoggingHandler.Instance.WriteToLog(new Log(ex, ex.StackTrace.ToString(), "", Globals.TypeMessageBox.Error, false), Globals.LogLevel.Exception);
                                // Any failure while writing services, entries, pages or the copy
                                // ends the whole run; device files written for earlier devices
                                // remain.
                                if (tmpfileHeader != null)
                                {
                                    tmpfileHeader.Close();
                                    LoggingHandler.Instance.WriteToLog(new Log("{" + tmpfileHeader.Name + "},FileStream geschlossen", ZalnoZo.Data.Globals.TypeMessageBox.Info), ZalnoZo.Data.Globals.LogLevel.Info);
                                }
                                throw;
                            }
                        }
                    }
                    else
                    {
                        // If the header call left no temp file, the run stops with
                        // FileNotFoundException.
                        throw new System.IO.FileNotFoundException(Informessages.VABUSTEMPFILEERROR);
                    }

                    rcZaehler++;
                }
                else
                {
                    //RC abgewählt auslassen
                    rcZaehler++;
                }
            }
            // error is never changed after its initialization, so reaching this line returns 0.
            return error;
        }

        /// <summary>
        /// erstellt den Header für die für die Abspeicherung in den BRIVOTO602-Routerkonfig.bin-File
        /// </summary>
        /// <returns>Die Länge des  geschriebenen Headers</returns>
        public Int32 erstelleDIMHeaderDateiAusProjekt(BackgroundWorker worker,
            RCModel aktuellerRC, string fileName, Int32 startposition, Int32 rcFollow,
            Int32 rcbefore, Int32 anzPages, string sKennung)
        {
            // Builds the device header as a string of byte-sized chars, pads it with 0xFF to
            // exactly 336 chars, and writes it into a newly created fileName starting at
            // startposition; the result is startposition + 336. Any existing file is deleted
            // first, so each call leaves a file holding only this header. Neighbour RC addresses
            // are stored with an offset of 80, so RC 1 becomes byte 81.
            LoggingHandler.Instance.WriteToLog(new Log(Globals.START, MethodBase.GetCurrentMethod(), Globals.TypeMessageBox.Info, fileName, startposition, rcFollow, rcbefore, anzPages, sKennung), Globals.LogLevel.Info);

            Int32 len = 0;
            Int32 endposition = 0;
            if (File.Exists(fileName))
            {
                try
                {
                    File.Delete(fileName);
                }
                catch (Exception ex)
                {
                    // A temp file that cannot be deleted aborts the header and with it the
                    // caller's run.
                    throw new Exception(Informessages.DRM_KONFIGDATEIERROR, ex);
                }

            }

            string datentmp = "";
            int iFuellzeichen = 18;
            Byte Fuellzeichen = 255;
            string sFuellzeichen = new string((char)Fuellzeichen, iFuellzeichen);
            int OptionenByte = 0;
            string[] rclines = new string[6];
            string Datum = "";
            string rufnummer_text = "";
            string alphabet = "";
            string tmp = "";
            int Seriennr;
            string anzahlEinträge = "";
            string asciilangAlphaText = "";


            DRMSetupModel drmsetup = XMLProjectdataManager.Instance.ladeDRMSetup(Globals.XMLTypes.tempXML); ;
            RCDIMSetupModel rcdim = XMLProjectdataManager.Instance.ladeRCDIMSetup(Globals.XMLTypes.tempXML);
            SystemSetupModel sys = XMLProjectdataManager.Instance.ladeSystemSetup(Globals.XMLTypes.tempXML);
            DIMRuheTextModel dimruhetext = XMLProjectdataManager.Instance.ladeDIMRuhetext(Globals.XMLTypes.tempXML);
            ExpertenEinstellungenModel experten = XMLProjectdataManager.Instance.ladeDRMExpertenEinstellungen(Globals.XMLTypes.tempXML);
            LänderVoreinstellungsModel laendervoreinstellung = XMLProjectdataManager.Instance.getTallavelSystemLänderEinstellung();
            RC_DIM_DRM_COMEinträgeModel comEntrys = XMLProjectdataManager.Instance.ladeRC_DIM_DRMCOMEinträge(Globals.XMLTypes.tempXML);
            DIMServiceNamenModel mServicenames = XMLProjectdataManager.Instance.ladeDIMServiceNamen(Globals.XMLTypes.tempXML);

            // Seriennr holds the country index from the system setup and is written as one byte
            // near the end of the header.
            Seriennr = sys.Ländereinstellung.getIndexfürRC;

            //Von DEF Rufnummer, Kontaktadresse holen (DRM)
            string drmRuf = string.Concat(Globals.kDRMDefString, new string(' ', 30 - Globals.kDRMDefString.Length));
            string drmpw = drmsetup.DRMPasswort + new string('*', 4 - drmsetup.DRMPasswort.Length);

            //Für RC Daten (Datum) Ruhetext
            //Datum holen
            Datum = System.DateTime.Now.ToString("ddMMyy");
            rclines[0] = dimruhetext.Zeile1Vor_asBusASCII_RC;
            rclines[1] = dimruhetext.Zeile2_asBusASCII_RC;

            rclines[2] = dimruhetext.Zeile3_asBusASCII_RC;
            rclines[3] = dimruhetext.Zeile4_asBusASCII_RC;
            rclines[4] = dimruhetext.Zeile5_asBusASCII_RC;
            rclines[5] = dimruhetext.Zeile6_asBusASCII_RC;

            //Wenn Zeile 2-5 leer überschreiben
            if (rclines[2].Equals(new string((char)GlobalHelpers.HexToDec("20"), 16)) &&
                    rclines[3].Equals(new string((char)GlobalHelpers.HexToDec("20"), 16)) &&
                    rclines[4].Equals(new string((char)GlobalHelpers.HexToDec("20"), 16)) &&
                    rclines[5].Equals(new string((char)GlobalHelpers.HexToDec("20"), 16)))
            {
                rclines[2] = new string((char)GlobalHelpers.HexToDec("FF"), 16);
                rclines[3] = new string((char)GlobalHelpers.HexToDec("FF"), 16);
                rclines[4] = new string((char)GlobalHelpers.HexToDec("FF"), 16);
                rclines[5] = new string((char)GlobalHelpers.HexToDec("FF"), 16);
            }
            else if (rclines[4].Equals(new string((char)GlobalHelpers.HexToDec("20"), 16)) &&
                    rclines[5].Equals(new string((char)GlobalHelpers.HexToDec("20"), 16)))
            {
                //wenn man nur Zeile1+2 ausfüllen will, dann 3, 4 und 5 auf FF
                if (rclines[2].Equals(new string((char)GlobalHelpers.HexToDec("20"), 16)))
                {
                    rclines[2] = new string((char)GlobalHelpers.HexToDec("FF"), 16);
                }

                if (rclines[3].Equals(new string((char)GlobalHelpers.HexToDec("20"), 16)))
                {
                    rclines[3] = new string((char)GlobalHelpers.HexToDec("FF"), 16);
                }

                rclines[4] = new string((char)GlobalHelpers.HexToDec("FF"), 16);
                rclines[5] = new string((char)GlobalHelpers.HexToDec("FF"), 16);
            }
            else
            {
                //AISC  20  in FF  wandeln wenn nicht alle 6 Zeilen ausgefüllt sind
                for (int i = 2; i <= 5; i++)
                {
                    //Keine an text, einfach FF
                    if (rclines[i].Equals(new string((char)GlobalHelpers.HexToDec("20"), 16)))
                    {
                        rclines[i] = new string((char)GlobalHelpers.HexToDec("FF"), 16);
                    }
                }
            }

            //Alphabeth für Device erstellen aus USB
            foreach (KeyboardSonderzeichenModel sonderzeichen in
                laendervoreinstellung.Keyboard.SonderZeichenDerSprache)
            {
                // Each keyboard special character whose DIMASCIIZeichen is 0 to 7 adds its eight
                // bytes B0 to B7. The table is then padded with 0 bytes to 64, so it holds at most
                // eight such characters; more would make the pad count negative and throw.
                if ((sonderzeichen.DIMASCIIZeichen >= 0) && (sonderzeichen.DIMASCIIZeichen <= 7))
                {
                    tmp = tmp + (char)sonderzeichen.B0 +
                        (char)sonderzeichen.B1 +
                        (char)sonderzeichen.B2 +
                        (char)sonderzeichen.B3 +
                        (char)sonderzeichen.B4 +
                        (char)sonderzeichen.B5 +
                        (char)sonderzeichen.B6 +
                        (char)sonderzeichen.B7;
                }

            }

            //Auffüllen AlphabetUSB
            tmp = tmp + new string((char)0, 64 - tmp.Length); ;

            // In the fixed branches alphabet is 50 chars: a space followed by 49 0xFF. If
            // DIMFunktionsweise is off and the sort mode is the second one, an info message is
            // shown through the worker and DIMFunktionsweise is set on the loaded rcdim. Otherwise
            // the alphabet comes from the helper, converted to bus ASCII.
            if (rcdim.DIMFunktionsweise == false)
            {
                if (drmsetup.Standardsortierung.Equals(Globals.RationSelect.Second))
                {
                    showInfoMeldung(ref worker, "RC - ", Informessages.DIMFUNKHinweis, Globals.TypeMessageBox.Info);
                    rcdim.DIMFunktionsweise = true;
                    //First entry is DRMRC Select
                    alphabet = " " + (new string((char)255, 49));
                }
                else
                {
                    rufnummer_text = GlobalHelpers.erstelleAlphabetFuerRCKonfig();
                    alphabet = GlobalHelpers.convertASCIIfromPCtoBUS(rufnummer_text, rufnummer_text.Length);
                }
            }
            else
            {
                alphabet = " " + (new string((char)255, 49));
            }

            //keine Services vorhanden
            if (alphabet.Equals(new string((char)255, 50)))
            {
                //letzte  DRM im RC wird mit 1 String für die DRMRC....
                if (mServicenames.IsEmpty())
                {
                    // Only a converted alphabet of exactly 50 0xFF chars reaches this replacement.
                    // Without service names it becomes '1', a space and 48 0xFF; with services, a
                    // space and 49 0xFF.
                    alphabet = "1" + ' ' + (new string((char)255, 48));
                }
                else
                {
                    alphabet = " " + (new string((char)255, 49));
                }
            }

            //Rufruhetext
            asciilangAlphaText = laendervoreinstellung.RCHilfeText;
            //Optionen in Byte umwandeln und übergeben
            OptionenByte = (Byte)sys.getSystemAsInt();

            //Zum Systemoption byte wird dann noch +16 gerechnet für die anderen Eigenschaften
            OptionenByte |= (((Int32)(drmsetup.Standardsortierung)) - 1) * 16;//drm Standardsortierung zum BRIVOTO übertragen

            // Any sort mode other than First switches DIMFunktionsweise on for the loaded rcdim
            // object.
            if ((Int32)(drmsetup.Standardsortierung) != (Int32)Globals.RationSelect.First)
            {
                rcdim.DIMFunktionsweise = true;//nächste autoerstellung neue Kennung
            }

            //Anzahl Einträge ( = max RC Anlagen * 4032) schreiben
            Int32 anzahlEinträge2 = 0;
            // The entry count stored in the header is capped at kMaxRCEntries.
            if (comEntrys.GetNumerOfEntries() >= Globals.kMaxRCEntries)
            {
                anzahlEinträge2 = Globals.kMaxRCEntries;
            }
            else
            {
                anzahlEinträge2 = comEntrys.GetNumerOfEntries();
            }

            // On a little-endian system BitConverter returns the low byte first, so taking
            // tmpbyte[1] then tmpbyte[0] writes the count high byte first: 300 (0x012C) becomes
            // 0x01, 0x2C. Only the lower 16 bits are kept.
            Byte[] tmpbyte = BitConverter.GetBytes((int)anzahlEinträge2);
            anzahlEinträge = ((Char)(tmpbyte[1])).ToString() + ((Char)(tmpbyte[0]));

            datentmp = string.Empty;

            // The first byte has 1 in the high nibble for page 1 and the total page count in the
            // low nibble. Ten pages give 16 + 10 = 26 (0x1A), the same layout erstellePageHeader
            // uses for later pages.
            datentmp = datentmp + (char)(16 + anzPages);//Page

            // Fixed-width fields follow: RC ID as one byte, sKennung, the installation name padded
            // to 30, developer and company cut or padded to 25 each, the date as six ddMMyy
            // digits, one timeout byte and the six Ruhetext lines.
            datentmp = datentmp + (char)(aktuellerRC.IndexAsInt);//RC ID
            //Kennung
            datentmp = datentmp + sKennung;

            //Gesamtanlagenbezeichner
            datentmp = datentmp + "NORTHWIND EXAMPLETOWN VARIOBUS" + new string(' ', 30 - "NORTHWIND EXAMPLETOWN VARIOBUS".Length);

            //SW Autor?
            datentmp = datentmp + (GlobalHelpers.Left(Globals.ENTWICKLERNAME, 25)) + new string(' ', 25 - GlobalHelpers.Left(Globals.ENTWICKLERNAME, 25).Length);

            //Firma?
            datentmp = datentmp + (GlobalHelpers.Left(Globals.SIEDLECOMPANY, 25)) + new string(' ', 25 - GlobalHelpers.Left(Globals.SIEDLECOMPANY, 25).Length);

            //Datum
            datentmp = datentmp + Datum;

            //ReadTimeOut
            datentmp = datentmp + (char)ConfigProvider.Instance.getDIMRuheTextTimeOut();

            //Ruhetext
            datentmp = datentmp + rclines[0];
            datentmp = datentmp + rclines[1];

            datentmp = datentmp + rclines[2];
            datentmp = datentmp + rclines[3];

            datentmp = datentmp + rclines[4];
            datentmp = datentmp + rclines[5];

            //AlphabetUsb
            datentmp = datentmp + tmp;

            //Alphabet
            datentmp = datentmp + alphabet;

            //Anzahl Service Datensätze
            datentmp = datentmp + (char)(mServicenames.getNumerOfEnties());

            //Anzahl COM Datensätze High + Low
            datentmp = datentmp + anzahlEinträge;

            //vorheriger RC
            datentmp = datentmp + (char)(rcbefore + 80);

            //nächster RC
            datentmp = datentmp + (char)(rcFollow + 80);

            //Hilfetext
            datentmp = datentmp + GlobalHelpers.Left(asciilangAlphaText, 16) + new string(' ', 16 - GlobalHelpers.Left(asciilangAlphaText, 16).Length);

            //Ländereinstellung
            datentmp = datentmp + (char)Seriennr;

            //Optionen Byte
            datentmp = datentmp + (char)(OptionenByte);

            //Rest als FF rausschreiben auf 336 Zeichen auffüllen
            datentmp = datentmp + new string((char)255, 336 - datentmp.Length);

            // Any part already longer than 336 chars would make the pad count negative and throw
            // before this point.
            using (FileStream DestinationBRIVOTOFile = new FileStream(fileName, FileMode.Create, FileAccess.ReadWrite))
            {
                LoggingHandler.Instance.WriteToLog(new Log("{" + DestinationBRIVOTOFile.Name + "},FileStream geöffnet", ZalnoZo.Data.Globals.TypeMessageBox.Info), ZalnoZo.Data.Globals.LogLevel.Info);
                try
                {
                    // With startposition 0, the header fills bytes 0 to 335 of the new file.
                    DestinationBRIVOTOFile.Seek(startposition, SeekOrigin.Begin);//Schreibe ab Bit .. rein

                    foreach (char ch in datentmp)
                    {
                        // Convert.ToByte(char) throws OverflowException for any char above 255, so
                        // every header field must consist of byte-sized chars.
                        DestinationBRIVOTOFile.WriteByte(Convert.ToByte(ch));
                        len++;
                    }

                    // len counts the bytes written, so endposition is the offset right after the
                    // header.
                    endposition = startposition + len;

                    DestinationBRIVOTOFile.Close();
                    LoggingHandler.Instance.WriteToLog(new Log("{" + DestinationBRIVOTOFile.Name + "},FileStream geschlossen", ZalnoZo.Data.Globals.TypeMessageBox.Info), ZalnoZo.Data.Globals.LogLevel.Info);

                    return endposition;
                }
                catch (Exception)
                {
                    if (DestinationBRIVOTOFile != null)
                    {
                        DestinationBRIVOTOFile.Close();
                        LoggingHandler.Instance.WriteToLog(new Log("{" + DestinationBRIVOTOFile.Name + "},FileStream geschlossen", ZalnoZo.Data.Globals.TypeMessageBox.Info), ZalnoZo.Data.Globals.LogLevel.Info);
                    }
                    // A write failure is passed on to the caller.
                    throw;
                }
            }
        }

        /// <summary>
        /// erstellt den Header einer Page für Pageausgaben > 55
        /// </summary>
        /// <param name="startposition"></param>
        /// <param name="fileName"></param>
        /// <param name="Page"></param>
        /// <param name="anzahlPagesZuBeschreiben"></param>
        /// <returns></returns>
        public Int64 erstellePageHeader(BackgroundWorker worker, RCModel aktuellerRC, FileStream tream, Int64 startposition, Int32 Page, Int32 anzahlPagesZuBeschreiben, string sKennung)
        {
            // Builds the 50-byte header that starts each page after the first and writes it into
            // the open stream tream at startposition, returning the position after it. The first
            // byte packs the page number into the high nibble and the total page count into the
            // low nibble, each masked to 4 bits: page 2 of 10 gives (2 << 4) + 10 = 42 (0x2A). The
            // RC ID, sKennung and the installation name padded to 30 follow, then 0xFF fill up to
            // 50 chars.
            LoggingHandler.Instance.WriteToLog(new Log(Globals.START, MethodBase.GetCurrentMethod(), Globals.TypeMessageBox.Info, startposition, sKennung), Globals.LogLevel.Info);

            string datentmp = "";


            // unterscheidung Pagenumer und ZeilenTotal zOff = 0a = 11 1010
            //                                                      YXXXXYYY Y / Pagenumer /Zeilen

            datentmp = "";

            //Datenfeld muss anders aufgebaut sein
            // Bit 3 Hex  HighNibleByte
            //Pagenumer
            //mache Hex-> Dec- > HArdware wert umrechnung


            int Temp = ((Page & 0xf) << 4) + ((anzahlPagesZuBeschreiben & 0xf));

            //darf nicht größer als FF sein
            string val = GlobalHelpers.DecToHex(Temp);

            // Both nibbles are masked, so the packed value stays at most 255. It passes through
            // DecToHex and HexToDec before being written as one char.
            datentmp = datentmp + (char)GlobalHelpers.HexToDec(val) + (char)(aktuellerRC.IndexAsInt);//RC ID

            //Kennung
            datentmp = datentmp + sKennung;

            //Gesamtanlagenbezeichner
            datentmp = datentmp + "NORTHWIND EXAMPLETOWN VARIOBUS" + new string(' ', 30 - "NORTHWIND EXAMPLETOWN VARIOBUS".Length);

            //füllende FFz
            datentmp = datentmp + new string((char)255, 50 - datentmp.Length);

            LoggingHandler.Instance.WriteToLog(new Log("PageHeader erstellt. Größe: {" + datentmp.Length + "}", Globals.TypeMessageBox.Info), Globals.LogLevel.Info);
            // The caller continues writing entries from the returned position.
            return GlobalHelpers.writeStringToFile(tream, datentmp, startposition);
        }
        #endregion

    }
}
