/*
 * Writes project data to the FPM devices listed in the background worker's pass model, and checks
 * each written device against the master entry of the project's FPM setup. schreibeEinFPMPriv and
 * SchreibeSingleFPMPriv run the same sequence: an optional EC check, loading of the temp project
 * setup and its master entry, an optional id (Kennziffer) check with user prompts, then for each
 * device an erase of the data memory, a write, a CRC compare through doCRCCeckWithOneFPM with a
 * retry prompt, an erase and rewrite of the configuration area, and an optional reset.
 * schreibeEinzelneFPMAlleEinzeln calls schreibeEinFPMPriv once per address from a list, narrowing
 * the pass model to one device each time. checkCRCofAllFPMOnBus compares the template CRC of every
 * door with FPM enabled against the master CRC and collects the addresses that differ. Results
 * reach the caller through return values, the shared FPMImage_W status on XMLProjectdataManager,
 * log entries and dialogs raised through the worker.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using ZalnoZo.Helpers;
using ZalnoZo.Helpers.Datatypes;
using ZalnoZo.Data;
using ZalnoZo.Controller.VaBus.HelferDatenModels;
using System.Windows.Forms;
using ZalnoZo.DataAccess;
using ZalnoZo.Model.Zutrittskontrolle.FMP;
using System.ComponentModel;
using ZalnoZo.Model.Allgemein;
using System.Diagnostics;
using System.Reflection;

namespace ZalnoZo.Controller
{
    public partial class VABusController
    {
        #region Components

        #region Zutrittskontrolle - Infrastruktur

        #region Kommunikations-Modul

        #region Auslesen-Eigenschaften

        #region Privat 

        /// <summary>
        ///  Kernfunktion, für Abfrage mit eineinheitlichen SChnittstellen in Funktionen 
        ///  => Diese Funktion schreibt an einen Bus angeschlosse FPM  
        ///  => Es Kann entschieden werden, ob netative Ausgabe Informationen geschrieben werden
        /// </summary>
        /// <param name="worker">BGWorker mit dem die neben dem Busprozess kommuniziert werden kann</param>
        /// <param name="e">Data des BGW Controls, welche Gelesen und Geschrieben weden kann</param>
        /// <param name="writeKonfigToo">Shreiben der Konfigurationseinstellungen des FPM¬s</param>
        /// <param name="doCRCCeck">CRC Check, ob das FPM schon programmiert ist?</param>
        /// <param name="doECCheck">---Nicht verwenden => zum testen-----</param>
        /// <param name="doKennzifferCeck">Kennziffer des FPM wird gelsen und mit der Projektkennziffer verglichen </param>
        /// <param name="isActionAfter">nachlauf für die Ergebnis ausgabe, aus welche verstanden wird, dass der Vorgang ganz beendet wurde</param>
        /// <param name="doReset">Resettet das FPM, nachdem das Schreiben beeendet wird</param>
        /// <param name="updateImage">Aktualsiert den Status der FPM Images im VIsuleen Teil der FPM¬s</param>
        /// <returns>false, wenn kein Schreiben am FPM vollzogen werden kann (nicht verbunden, CRC nicht gleich dem Master, oder eine Schreibfehler)</returns>
        public bool schreibeEinFPMPriv( BackgroundWorker worker, DoWorkEventArgs e, bool writeKonfigToo, bool doCRCCeck, bool doECCheck, bool doKennzifferCeck, bool isActionAfter, bool doReset, bool updateImage, bool doKennzifferTest)
        {
            #region Init
            //Überprüfen ob Geschrieben worden ist 
            bool isFPMSchreiben = true;
            //Merken welches FPM momentan aktualisiert wird wird, dies für den Reset notwendig
            Globals.FPMGeräte lastProgFPM = Globals.FPMGeräte.FPM1;
            // Überprüfen ob Konfigurationbereich Gleöscht werden konnte 
            bool canProcess = true;
            //Überprüfen ob, beim Writing Process ein Fehler aufgetreten ist, für dne Reset
            bool wasErrorOccoured = false;
            //Start Notification
            LoggingHandler.Instance.WriteToLog(new Log(Globals.START, MethodBase.GetCurrentMethod(), Globals.TypeMessageBox.Info, writeKonfigToo, doCRCCeck, doECCheck, doKennzifferCeck, isActionAfter));
            #endregion Init

            #region Security Precheck 

            //EASY COMPOFORT muss nicht überprüft werden
            if (BRIVOTO64LifeCircleManager.Instance.CurrentUser == Globals.UserMode.Expert)
            {
                // In Expert user mode the EC check is switched off whatever the caller passed, so
                // the doECCheck argument only takes effect in other user modes.
                doECCheck = false;
            }

            #region EC Check
            // EC check in two stages: sucheECPriv first, then leseECPage. An exception in either
            // stage ends the worker with the routine that also disconnects, requests cancellation
            // and returns false.
            if (doECCheck)
            {
                // Receives the result of leseECPage; any value of -1 or below counts as a failed
                // page read.
                int result = -1;
                try
                {
                    // The search result is not inspected; only an exception thrown from the search
                    // stops the write.
                    sucheECPriv(worker, e, true);
                }
                catch (Exception ex)
                {

                    // Exception path: the unified end routine is given the exception, and the
                    // worker is then asked to cancel before false is returned.
                    beendeBGWorkerEinheitlichundSicher(ref worker, Resources.Informessages.VABUSECUnerwarteterFehler, ref ex);

                    worker.CancelAsync();

                    return false;
                }
                try
                {
                    // Reads the EC page; its return value is the only thing that decides whether
                    // the write may go on past this stage.
                    result = leseECPage(worker, e, false);

                    // A failed page read ends the worker through the variant without disconnect,
                    // unlike the exception paths around it.
                    if (result <= -1)
                    {
                        beendeBGWorkerEinheitlichundSicherOhneDisconnect(ref worker, Resources.Informessages.VABUSECPAGEERROR);
                        //Erster vergleich
                        return false;
                    }
                }
                catch (Exception ex)
                {
                    beendeBGWorkerEinheitlichundSicher(ref worker, Resources.Informessages.VABUSECUnerwarteterFehler, ref ex);
                    worker.CancelAsync();
                    return false;
                }
            }
            #endregion EC Check

            // The pass model comes from the worker argument through a cast with as; an argument of
            // another type gives null, and the access to FPMGeräteSchreiben inside the try below
            // then throws and leads to a false result.
            BGWorkerDataPassModel passModel = e.Argument as BGWorkerDataPassModel;
            // The setup is loaded from the temp XML type, and the master entry is taken from it;
            // without either of them nothing is erased or written.
            FPMSetupModel setup = XMLProjectdataManager.Instance.ladeECFPMSetup(Globals.XMLTypes.tempXML);
            // When there is no setup, master stays null and getMasterFPMID is never called.
            FPMFingerDataEintrag master = setup != null ? setup.getMasterFPMID() : null;
            if (setup != null)
            {
                // Setup present but no master: the user is warned, an info entry is logged, the
                // worker is ended without disconnect and the write image is set to CROSS; the else
                // branch below runs the same four steps for a missing setup.
                if (master == null)
                {
                    //Fehler fehlender Master
                    showInfoMeldung(ref worker, "FPM -", Resources.Informessages.PM6 + Environment.NewLine + "- " + Resources.Informessages.VABUSWRITEFPMNoMasterFPMTitle + Environment.NewLine + Resources.Informessages.FPMWriteKeinMaster, Globals.TypeMessageBox.Warnung);
                    LoggingHandler.Instance.WriteToLog(new Log("Kein MasterFPM beim Schreiben gefunden, wenn ein leeres Projekt verwendet wurde", Globals.TypeMessageBox.Info), Globals.LogLevel.Info);

                    beendeBGWorkerEinheitlichundSicherOhneDisconnect(ref worker, Resources.Informessages.VABUSECUnerwarteterFehler);

                    // In these early exits the image is set to CROSS regardless of updateImage.
                    XMLProjectdataManager.Instance.FPMImage_W = Globals.BusactionImageAnzeige.CROSS;
                    return false;
                }
            }
            else
            {
                //Fehler fehlendes Projekt
                showInfoMeldung(ref worker, "FPM -", Resources.Informessages.PM6 + Environment.NewLine + "- " + Resources.Informessages.VABUSWRITEFPMNoMasterFPMTitle + Environment.NewLine + Resources.Informessages.FPMWriteKeinMaster, Globals.TypeMessageBox.Warnung);
                LoggingHandler.Instance.WriteToLog(new Log("Kein MasterFPM beim Schreiben gefunden, wenn ein leeres Projekt verwendet wurde", Globals.TypeMessageBox.Info), Globals.LogLevel.Info);

                beendeBGWorkerEinheitlichundSicherOhneDisconnect(ref worker, Resources.Informessages.VABUSECUnerwarteterFehler);

                XMLProjectdataManager.Instance.FPMImage_W = Globals.BusactionImageAnzeige.CROSS;
                return false;
            }

            #region Kein Schreiben 

            try
            {
                // An empty device list counts as success: image HOOK, worker ended without a
                // message, and true returned, so no device is erased or written.
                if(passModel.FPMGeräteSchreiben.Count <= 0)
                {
                    XMLProjectdataManager.Instance.FPMImage_W = Globals.BusactionImageAnzeige.HOOK;
                    beendeBGWorkerEinheitlichundSicherOhneDisconnectOhneNachricht(ref worker);
                    return true;
                }
            }
            catch (Exception ex)
            {

                // Reached mainly when passModel is null; the worker is ended with disconnect and
                // cancelled.
                beendeBGWorkerEinheitlichundSicher(ref  worker, Resources.Informessages.VABUSECUnerwarteterFehler, ref ex);

                worker.CancelAsync();

                return false;
            }

            #endregion Kein Schreiben 

            #region Kennziffer

            // Kennziffer Test => FPM, welches kennziffer hat?
            if (doKennzifferTest)
            {
                // Id check before any device is touched: every listed device is read first, so a
                // refusal aborts the whole write while all devices are still unchanged.
                try
                {
                    if (setup != null)
                    {
                        // Set when the user answers No or a device reports an unchanged id; every
                        // path that sets it also breaks, so after the loop it reflects only the
                        // device that stopped the loop.
                        bool canReturnFalsefromCheckCRC = false;
                        foreach (Globals.FPMGeräte fpm in passModel.FPMGeräteSchreiben)
                        {
                            // Cleared for each device so an earlier device cannot carry the abort
                            // over.
                            canReturnFalsefromCheckCRC = false;
                            string gotKennziffer = "";
                            // gotKennziffer is filled by reference with the id read from the
                            // device; the returned handler reports whether the id differs
                            // (ChangeKennung) and whether it was the default value.
                            KennzifferCallBackHandler callbackHandler = readAndHandleFPMKennung(worker, e, fpm, true, false, ref gotKennziffer, true);

                            // Gelesene kennzifer hat unterschiedlichen wert als in der Parametrierung angewählt
                            // Default Wert wird auch als false behandelt
                            if (callbackHandler.ChangeKennung && !callbackHandler.WasDefault)
                            {
                                #region // Abfrage ist unterschiedlich und nicht Default Wert im FPM => Überschreiben im FPM

                                // Ordinary string inequality, so any difference in case or
                                // formatting between gotKennziffer and FPMKennziffer_AlsHex also
                                // counts as a mismatch and leads to the prompt.
                                if (gotKennziffer != setup.FPMKennziffer_AlsHex)
                                {
                                    // The message shows the project id and the read id; the read
                                    // value shown is callbackHandler.GeleseneKennziffer, not
                                    // gotKennziffer.
                                    DialogResult dr = showInfoDecisionMeldung(ref worker, "FPM - ", Resources.Informessages.VABUSKennzifferUnterscheidetSich + Environment.NewLine + Resources.Informessages.VABUSAktuellKennzifferString + ": " + setup.FPMKennziffer_AlsHex + Environment.NewLine + Resources.Informessages.VABUSGelesenKennzifferString + ": " + callbackHandler.GeleseneKennziffer + Environment.NewLine + Resources.Informessages.VABUSKennzifferAnweisungenFürBenutzer1 + Environment.NewLine + Resources.Informessages.WollenSieFortFahrenString, Globals.TypeMessageBox.Info);

                                    // No aborts the entire write for all devices; Yes moves on to
                                    // the next device, and this one is still written in the main
                                    // loop.
                                    if (dr == DialogResult.No)
                                    {
                                        canReturnFalsefromCheckCRC = true;
                                        break;
                                    }
                                    // continue skips the unchanged-id test below, which could not
                                    // match here anyway because ChangeKennung is true.
                                    continue;
                                }
                                else
                                {
                                    // Read id equals the project id: nothing to ask, go to the
                                    // next device.
                                    continue;
                                }
                                #endregion
                            }

                            // Default Rückgabe, read Kennziffer == Factory Default 
                            if (!callbackHandler.ChangeKennung)
                            {
                                // ChangeKennung false: only an information message is shown, with
                                // no choice, and the write is aborted. A device whose id differs
                                // but was the default passes both tests and is written without any
                                // prompt.
                                showInfoMeldung(ref  worker, "FPM - ", Resources.Informessages.VABUSKennzifferUnterscheidetSich + Environment.NewLine + Resources.Informessages.VABUSAktuellKennzifferString + ": " + setup.FPMKennziffer_AlsHex + Environment.NewLine + Resources.Informessages.VABUSGelesenKennzifferString + ": " + callbackHandler.GeleseneKennziffer + Environment.NewLine + Resources.Informessages.VABUSKennzifferAnweisungenFürBenutzer1, Globals.TypeMessageBox.Info);
                                canReturnFalsefromCheckCRC = true;
                                break;
                            }
                        }

                        // Abort path of the id check: worker ended without disconnect, image
                        // CROSS, false returned, before any erase has happened.
                        if (canReturnFalsefromCheckCRC)
                        {
                            beendeBGWorkerEinheitlichundSicherOhneDisconnect(ref worker, Resources.Informessages.VABUSECUnerwarteterFehler);

                            XMLProjectdataManager.Instance.FPMImage_W = Globals.BusactionImageAnzeige.CROSS;
                            return false;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Exceptions while reading ids end the worker with disconnect and cancel it,
                    // as in the EC check.
                    beendeBGWorkerEinheitlichundSicher(ref worker, Resources.Informessages.VABUSECUnerwarteterFehler, ref ex);

                    worker.CancelAsync();

                    return false;
                }
            }
            #endregion Kennziffer

            #endregion Security Precheck 

            try
            {
                // Devices are processed in list order; an exception on any device leaves the loop
                // and goes to the outer catch, which can only reset lastProgFPM.
                foreach (Globals.FPMGeräte fpm in passModel.FPMGeräteSchreiben)
                {
                    // Remembered so the outer catch can send a reset to the device that was in
                    // progress when the exception occurred.
                    lastProgFPM = fpm;
                    // Per-device flags are reset here, but isFPMSchreiben is not, so a single
                    // failed device makes the result of the whole call false.
                    canProcess = true;
                    wasErrorOccoured = false;
                    // Keeps erase and write repeating for the same device while its CRC differs
                    // from the master and the user chooses to retry.
                    bool loop = true;
                    do
                    {
                        #region Data - lösche Sepicher 
                        try //Data - lösche Sepicher 
                        {
                            // Erase result other than 0 returns false at once, skipping the config
                            // section, the reset, the image update and all later devices.
                            int result = löscheFPMSpeicher(worker, e, fpm, false);
                            if (result != 0)
                            {
                                return false;
                            }
                        }
                        catch (Exception ex)
                        {
                            // Any exception is marked as a failure and rethrown to the outer
                            // catch, which handles image and reset; the same pattern follows every
                            // step below.
                            wasErrorOccoured = true;
                            isFPMSchreiben = false;
                            throw ex;
                        }
                        #endregion Data - lösche Sepicher 

                        #region Data - Write 
                        try //Data - Write 
                        {
                            int result = 0;
                            // Writing only happens against a master entry, because the CRC check
                            // that follows compares the device with that master.
                            if ((master) != null)
                            {
                                // proggFPM_Single writes the data part for this one device; a
                                // negative return is treated as an error.
                                result = proggFPM_Single(worker, e, fpm, false);
                            }
                            else
                            {
                                result = -1;
                                showInfoMeldung(ref worker, "FPM -", Resources.Informessages.VABUSWRITEFPMNoMasterFPMTitle + Environment.NewLine + Resources.Informessages.FPMWriteKeinMaster, Globals.TypeMessageBox.Warnung);
                                LoggingHandler.Instance.WriteToLog(new Log("Kein MasterFPM beim Schreiben gefunden, wenn ein leeres Projekt verwendet wurde", Globals.TypeMessageBox.Info), Globals.LogLevel.Info);
                            }

                            //Ist ein gewisser offset vom Proggen Vorgang aus Fehler passiert?
                            if (result < 0)
                            {
                                // A negative write result marks the device as failed and ends the
                                // retry loop without a CRC check; canProcess false then skips the
                                // config section.
                                isFPMSchreiben = false;
                                canProcess = false;
                                wasErrorOccoured = true;
                                loop = false;
                            }
                            else
                            {
                                //oder gibts einen Fehler beim Schreiben vom Master
                                if (doCRCCeckWithOneFPM(worker, e, master, fpm, true))
                                {
                                    // CRC equals the master: leave the retry loop and go on to the
                                    // config section.
                                    loop = false;
                                    canProcess = true;
                                }
                                else
                                {
                                    // CRC mismatch or CRC not readable: the user decides. Yes
                                    // repeats erase and write for the same device; No gives up on
                                    // it.
                                    DialogResult dr = showInfoDecisionMeldung(ref worker, "FPM -", Resources.Informessages.FPMWriteCRCNotCheckInfo, Globals.TypeMessageBox.Info);

                                    if (dr == DialogResult.No)
                                    {
                                        // On No the device is marked failed and the loop ends, so
                                        // the config section is skipped for it.
                                        isFPMSchreiben = false;
                                        canProcess = false;
                                        wasErrorOccoured = true;
                                        loop = false;
                                    }
                                    // Both answers leave canProcess false; after a Yes, the next
                                    // successful pass sets it back to true before the config
                                    // section is reached.
                                    canProcess = false;
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // Exceptions during write or CRC check are marked as failure and
                            // rethrown, so the outer catch can reset this device.
                            wasErrorOccoured = true;
                            isFPMSchreiben = false;
                            throw ex;
                        }
                        #endregion Data - Write 
                    } while (loop);

                    //Data - Config Section
                    if (canProcess)
                    {
                        #region  Config - lösche Sepicher ( Erase Security and Config Memory Area)
                        // Config section: the configuration area is erased first and only written
                        // when the erase succeeds.
                        try
                        {
                            // A false result from the erase sets canProcess false, and the else
                            // below then marks the whole write as failed.
                            bool isFPMLöschen = löscheFPMKonfigurationsbereich(worker, e, fpm, false);
                            if (!isFPMLöschen)
                            {
                                canProcess = false;
                            }
                        }
                        catch (Exception ex)
                        {
                            // canProcess is also cleared before rethrowing, though the outer catch
                            // does not read it.
                            wasErrorOccoured = true;
                            isFPMSchreiben = false;
                            canProcess = false;
                            throw ex;
                        }
                        //Überprüfen ob gelöscht werden konnte

                        #endregion  Config - lösche Sepicher ( Erase Security and Config Memory Area)

                        #region Config - Write 
                        if (canProcess)
                        {
                            #region Kennziffer 
                            // Writes the project id to the device; the writes in this section run
                            // only after data, CRC and config erase have all succeeded.
                            try //BESCHREIBEN - FPMKENNZIFFER
                            {
                                // Test auf Kennziffer nicht gleich default Kennziffer am FPM => überschreiben Default Kennziffer
                                if (writeFPMKennzifferToFPM(worker, e, fpm, false, null))
                                {
                                    // A true result sets wasErrorOccoured, which is the flag that
                                    // allows the reset step below to run for this device.
                                    wasErrorOccoured = true;
                                }
                            }
                            catch (Exception ex)
                            {
                                wasErrorOccoured = true;
                                isFPMSchreiben = false;
                                throw ex;
                            }
                            #endregion Kennziffer 

                            #region Konfigurationsbereich - Locks and Sec Area
                            try
                            {
                                // Writes the security level and related config; on a true result
                                // the reset flag is set and the setup object is updated for this
                                // device.
                                if (writeSicherheitslvlInforMindUNDBQ(worker, e, fpm, false))
                                {
                                    wasErrorOccoured = true;
                                    // The enum value plus one is passed as the device number, the
                                    // inverse of the door Number minus one used to build the enum
                                    // in checkCRCofAllFPMOnBus.
                                    setup.getFPMDataConfigForConnectedFPMSAndOverrideOfSpecialOne((int)fpm + 1, true);
                                    // Marks this device number as master in the loaded setup.
                                    setup.setFPMAsMaster((int)fpm + 1, true);
                                }
                            }
                            catch (Exception ex)
                            {
                                // Exceptions from the config write are marked as failure and
                                // rethrown like the steps above.
                                wasErrorOccoured = true;
                                isFPMSchreiben = false;
                                throw ex;
                            }
                            #endregion Konfigurationsbereich - Locks and Sec Area
                        }
                        else
                        {
                            // Config area could not be erased: the device is counted as failed,
                            // and the reset below still runs if its flags allow.
                            isFPMSchreiben = false;
                        }
                        #endregion Config - Write 
                    }
                      
                    #region reset destination
                    try
                    {
                        // A reset is sent only when doReset is set and wasErrorOccoured is true
                        // for this device; a failed reset makes the result false but does not stop
                        // the remaining devices.
                        if (doReset)
                        {
                            if (wasErrorOccoured)
                            {
                                // The device address from getFPMAdress is cast to byte, so only
                                // its low eight bits reach the bus.
                                if (!_BusConnector.sendeResetBefehlAnGerät((byte)GlobalHelpers.getFPMAdress(fpm), _BusConnector.ausConfigBenendenModusSetzen(), false, worker))
                                {
                                    // A reset that the connector reports as failed turns the
                                    // overall result false.
                                    isFPMSchreiben = false;
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // An exception while resetting is rethrown to the outer catch, which then
                        // tries the reset once more for lastProgFPM.
                        wasErrorOccoured = true;
                        isFPMSchreiben = false;
                        throw ex;
                    }
                    #endregion reset destination
                }
            }
            catch (Exception ex)
            {
                // Outer catch for the device loop: image CROSS when updateImage is set, one reset
                // attempt for lastProgFPM whose result is ignored, then the exception goes to the
                // caller. Unlike the early exits, the worker is not ended here.
                if (updateImage)
                {
                    XMLProjectdataManager.Instance.FPMImage_W = Globals.BusactionImageAnzeige.CROSS;
                }
                if (doReset)
                {
                    if (wasErrorOccoured)
                    {
                        // Uses lastProgFPM because the loop variable is out of scope in this
                        // catch.
                        _BusConnector.sendeResetBefehlAnGerät((byte)GlobalHelpers.getFPMAdress(lastProgFPM), _BusConnector.ausConfigBenendenModusSetzen(), false, worker);
                    }
                }
                // Rethrown so the caller decides how to end the worker.
                throw ex;
            }

            #region updateNachricht Destination
            //Action has ended with success = Return value isActionafter
            if (updateImage)
            {
                // The END log entry is written only when updateImage is set and the write
                // succeeded; with updateImage false nothing is logged or shown at the end.
                if (isFPMSchreiben)
                {
                    XMLProjectdataManager.Instance.FPMImage_W = Globals.BusactionImageAnzeige.HOOK;
                    LoggingHandler.Instance.WriteToLog(new Log(Globals.END, MethodBase.GetCurrentMethod(), Globals.TypeMessageBox.Info, doCRCCeck, doKennzifferCeck, isActionAfter), Globals.LogLevel.Info);
                }
                else
                {
                    // Failure with updateImage set shows CROSS but logs no END entry.
                    XMLProjectdataManager.Instance.FPMImage_W = Globals.BusactionImageAnzeige.CROSS;
                }
            }
            #endregion updateNachricht Destination
            // true only if every listed device passed erase, write, CRC, config erase and, where
            // sent, the reset.
            return isFPMSchreiben;

        }

        /// <summary>
        ///  Schreibt die FPM des Busses wie schreibeEinFPMPriv, 
        ///  => die Kennziffer wird nur abgefragt, wenn das FPM eine falsche Kennziffer meldet
        /// </summary>
        /// <param name="worker">BGWorker mit dem die neben dem Busprozess kommuniziert werden kann</param>
        /// <param name="e">Data des BGW Controls, welche Gelesen und Geschrieben weden kann</param>
        /// <param name="writeKonfigToo">Shreiben der Konfigurationseinstellungen des FPM¬s</param>
        /// <param name="doCRCCeck">CRC Check, ob das FPM schon programmiert ist?</param>
        /// <param name="doECCheck">---Nicht verwenden => zum testen-----</param>
        /// <param name="doKennzifferCeck">Kennziffer des FPM wird gelsen und mit der Projektkennziffer verglichen </param>
        /// <param name="isActionAfter">nachlauf für die Ergebnis ausgabe, aus welche verstanden wird, dass der Vorgang ganz beendet wurde</param>
        /// <param name="doReset">Resettet das FPM, nachdem das Schreiben beeendet wird</param>
        /// <param name="updateImage">Aktualsiert den Status der FPM Images im VIsuleen Teil der FPM¬s</param>
        /// <returns>false, wenn kein Schreiben am FPM vollzogen werden kann</returns>
        public bool SchreibeSingleFPMPriv(BackgroundWorker worker, DoWorkEventArgs e, bool writeKonfigToo, bool doCRCCeck, bool doECCheck, bool doKennzifferCeck, bool isActionAfter, bool doReset, bool updateImage, bool doKennzifferTest)
        {
            #region Init
            //Überprüfen ob Geschrieben worden ist 
            bool isFPMSchreiben = true;
            //Merken welches FPM momentan aktualisiert wird, für den Reset
            Globals.FPMGeräte lastProgFPM = Globals.FPMGeräte.FPM1;
            // Überprüfen ob weiter geschrieben werden kann
            bool canProcess = true;
            //Überprüfen ob ein Fehler aufgetreten ist, für den Reset
            bool wasErrorOccoured = false;
            // Start entry for the log, with the call flags as arguments, before any check runs.
            LoggingHandler.Instance.WriteToLog(new Log(Globals.START, MethodBase.GetCurrentMethod(), Globals.TypeMessageBox.Info, writeKonfigToo, doCRCCeck, doECCheck, doKennzifferCeck, isActionAfter));
            #endregion Init

            #region Security Precheck 

            // Same Expert rule as in schreibeEinFPMPriv: the EC check is switched off in Expert
            // mode.
            if (BRIVOTO64LifeCircleManager.Instance.CurrentUser == Globals.UserMode.Expert)
            {
                doECCheck = false;
            }

            #region EC Check
            // Same two-stage EC check as in schreibeEinFPMPriv, with the same exit paths.
            if (doECCheck)
            {
                int result = -1;
                try
                {
                    sucheECPriv(worker, e, true);
                }
                catch (Exception ex)
                {
                    // Exception in the EC search: worker ended with disconnect, cancelled, false
                    // returned.
                    beendeBGWorkerEinheitlichundSicher(ref worker, Resources.Informessages.VABUSECUnerwarteterFehler, ref ex);
                    worker.CancelAsync();
                    return false;
                }
                try
                {
                    result = leseECPage(worker, e, false);
                    if (result <= -1)
                    {
                        // A page result of -1 or below ends the worker without disconnect.
                        beendeBGWorkerEinheitlichundSicherOhneDisconnect(ref worker, Resources.Informessages.VABUSECPAGEERROR);
                        return false;
                    }
                }
                catch (Exception ex)
                {
                    beendeBGWorkerEinheitlichundSicher(ref worker, Resources.Informessages.VABUSECUnerwarteterFehler, ref ex);
                    worker.CancelAsync();
                    return false;
                }
            }
            #endregion EC Check

            // As above, an argument of another type leaves passModel null and the list access
            // below then throws into its catch.
            BGWorkerDataPassModel passModel = e.Argument as BGWorkerDataPassModel;
            FPMSetupModel setup = XMLProjectdataManager.Instance.ladeECFPMSetup(Globals.XMLTypes.tempXML);
            FPMFingerDataEintrag master = setup != null ? setup.getMasterFPMID() : null;
            // A missing setup and a missing master are handled in one branch with the same
            // warning, log entry, worker end and CROSS image.
            if (setup == null || master == null)
            {
                //Fehler fehlendes Projekt oder fehlender Master
                showInfoMeldung(ref worker, "FPM -", Resources.Informessages.PM6 + Environment.NewLine + "- " + Resources.Informessages.VABUSWRITEFPMNoMasterFPMTitle + Environment.NewLine + Resources.Informessages.FPMWriteKeinMaster, Globals.TypeMessageBox.Warnung);
                LoggingHandler.Instance.WriteToLog(new Log("Kein MasterFPM beim Schreiben gefunden, wenn ein leeres Projekt verwendet wurde", Globals.TypeMessageBox.Info), Globals.LogLevel.Info);

                beendeBGWorkerEinheitlichundSicherOhneDisconnect(ref worker, Resources.Informessages.VABUSECUnerwarteterFehler);

                XMLProjectdataManager.Instance.FPMImage_W = Globals.BusactionImageAnzeige.CROSS;
                return false;
            }

            #region Kein Schreiben 

            try
            {
                // An empty device list counts as success with image HOOK, and nothing is erased or
                // written.
                if (passModel.FPMGeräteSchreiben.Count <= 0)
                {
                    XMLProjectdataManager.Instance.FPMImage_W = Globals.BusactionImageAnzeige.HOOK;
                    beendeBGWorkerEinheitlichundSicherOhneDisconnectOhneNachricht(ref worker);
                    return true;
                }
            }
            catch (Exception ex)
            {
                beendeBGWorkerEinheitlichundSicher(ref worker, Resources.Informessages.VABUSECUnerwarteterFehler, ref ex);
                worker.CancelAsync();
                return false;
            }

            #endregion Kein Schreiben 

            #region Kennziffer

            if (doKennzifferTest)
            {
                try
                {
                    // setup is known to be non-null here, so the id loop needs no guard for it.
                    bool canReturnFalsefromCheck = false;
                    foreach (Globals.FPMGeräte fpm in passModel.FPMGeräteSchreiben)
                    {
                        canReturnFalsefromCheck = false;
                        string gotKennziffer = "";
                        // Reads each device's id up front so that a refusal can still stop the
                        // write before any device is erased.
                        KennzifferCallBackHandler callbackHandler = readAndHandleFPMKennung(worker, e, fpm, true, false, ref gotKennziffer, true);

                        // Nur bei falscher Kennziffer im FPM nachfragen
                        if (callbackHandler.WasFalseFPMKennziffer && (callbackHandler.GeleseneKennziffer != setup.FPMKennziffer_AlsHex || callbackHandler.WasDefault))
                        {
                            // Prompt only when the device reports a false id and that id either
                            // differs from the project id or is the default. A device with a
                            // correct id is never asked about, and unlike schreibeEinFPMPriv a
                            // default id gives the user a choice instead of aborting.
                            StringBuilder meldung = new StringBuilder(Resources.Informessages.VABUSKennzifferUnterscheidetSich);
                            meldung.Append(Environment.NewLine);
                            meldung.Append(Resources.Informessages.VABUSAktuellKennzifferString + ": ");
                            meldung.Append(setup.FPMKennziffer_AlsHex);
                            meldung.Append(Environment.NewLine);
                            meldung.Append(Resources.Informessages.VABUSGelesenKennzifferString + ": ");
                            meldung.Append(callbackHandler.GeleseneKennziffer);
                            meldung.Append(Environment.NewLine);
                            meldung.Append(Resources.Informessages.VABUSKennzifferAnweisungenFürBenutzer1);
                            meldung.Append(Environment.NewLine);
                            meldung.Append(Resources.Informessages.WollenSieFortFahrenString);

                            // No stops the loop and aborts the whole write; Yes continues with the
                            // next device.
                            if (showInfoDecisionMeldung(ref worker, "FPM - ", meldung.ToString(), Globals.TypeMessageBox.Info) == DialogResult.No)
                            {
                                canReturnFalsefromCheck = true;
                                break;
                            }
                        }
                    }

                    // Abort after a refusal: worker ended without disconnect, image CROSS, false
                    // returned.
                    if (canReturnFalsefromCheck)
                    {
                        beendeBGWorkerEinheitlichundSicherOhneDisconnect(ref worker, Resources.Informessages.VABUSECUnerwarteterFehler);
                        XMLProjectdataManager.Instance.FPMImage_W = Globals.BusactionImageAnzeige.CROSS;
                        return false;
                    }
                }
                catch (Exception ex)
                {
                    // Exceptions while reading ids end the worker with disconnect and cancel it.
                    beendeBGWorkerEinheitlichundSicher(ref worker, Resources.Informessages.VABUSECUnerwarteterFehler, ref ex);
                    worker.CancelAsync();
                    return false;
                }
            }
            #endregion Kennziffer

            #endregion Security Precheck 

            try
            {
                foreach (Globals.FPMGeräte fpm in passModel.FPMGeräteSchreiben)
                {
                    // Remembered for the reset in the outer catch.
                    lastProgFPM = fpm;
                    // Per-device flags are reset, isFPMSchreiben is not, so one failed device
                    // makes the overall result false.
                    canProcess = true;
                    wasErrorOccoured = false;
                    // repeat starts true, so erase and write always run at least once, matching
                    // the do-while in schreibeEinFPMPriv.
                    bool repeat = true;
                    while (repeat)
                    {
                        #region Data - lösche Speicher 
                        try
                        {
                            // Any erase result other than 0 returns false at once, skipping
                            // config, reset, image update and the remaining devices.
                            if (löscheFPMSpeicher(worker, e, fpm, false) != 0)
                            {
                                return false;
                            }
                        }
                        catch (Exception ex)
                        {
                            // Exceptions are marked as failure and rethrown to the outer catch.
                            wasErrorOccoured = true;
                            isFPMSchreiben = false;
                            throw ex;
                        }
                        #endregion Data - lösche Speicher 

                        #region Data - Write 
                        try
                        {
                            // Starts at -1, so the branch without a master leaves it negative and
                            // the device is counted as failed without a CRC check.
                            int progResult = -1;
                            if (master != null)
                            {
                                // Writes the data part for this device; a negative result means
                                // failure.
                                progResult = proggFPM_Single(worker, e, fpm, false);
                            }
                            else
                            {
                                showInfoMeldung(ref worker, "FPM -", Resources.Informessages.VABUSWRITEFPMNoMasterFPMTitle + Environment.NewLine + Resources.Informessages.FPMWriteKeinMaster, Globals.TypeMessageBox.Warnung);
                                LoggingHandler.Instance.WriteToLog(new Log("Kein MasterFPM beim Schreiben gefunden, wenn ein leeres Projekt verwendet wurde", Globals.TypeMessageBox.Info), Globals.LogLevel.Info);
                            }

                            // Failed write: device marked failed, retry loop ended, config section
                            // skipped through canProcess false.
                            if (progResult < 0)
                            {
                                isFPMSchreiben = false;
                                canProcess = false;
                                wasErrorOccoured = true;
                                repeat = false;
                            }
                            else if (doCRCCeckWithOneFPM(worker, e, master, fpm, true))
                            {
                                repeat = false;
                                canProcess = true;
                            }
                            else
                            {
                                // CRC mismatch: No marks the device failed and ends the loop, Yes
                                // repeats erase and write; canProcess is set false after either
                                // answer.
                                if (showInfoDecisionMeldung(ref worker, "FPM -", Resources.Informessages.FPMWriteCRCNotCheckInfo, Globals.TypeMessageBox.Info) == DialogResult.No)
                                {
                                    isFPMSchreiben = false;
                                    wasErrorOccoured = true;
                                    repeat = false;
                                }
                                canProcess = false;
                            }
                        }
                        catch (Exception ex)
                        {
                            // Exceptions from write or CRC check are rethrown after marking the
                            // failure.
                            wasErrorOccoured = true;
                            isFPMSchreiben = false;
                            throw ex;
                        }
                        #endregion Data - Write 
                    }

                    //Data - Config Section
                    if (canProcess)
                    {
                        try
                        {
                            // The configuration area must be erased before it is written; a failed
                            // erase clears canProcess.
                            if (!löscheFPMKonfigurationsbereich(worker, e, fpm, false))
                            {
                                canProcess = false;
                            }
                        }
                        catch (Exception ex)
                        {
                            // canProcess is cleared and the exception rethrown; the outer catch
                            // handles reset and image.
                            wasErrorOccoured = true;
                            isFPMSchreiben = false;
                            canProcess = false;
                            throw ex;
                        }

                        if (canProcess)
                        {
                            try
                            {
                                // Writes the project id; a true result sets the flag that allows
                                // the reset below.
                                if (writeFPMKennzifferToFPM(worker, e, fpm, false, null))
                                {
                                    wasErrorOccoured = true;
                                }
                            }
                            catch (Exception ex)
                            {
                                wasErrorOccoured = true;
                                isFPMSchreiben = false;
                                throw ex;
                            }

                            try
                            {
                                // On a true result from the security and config write, the setup
                                // is updated for device number enum value plus one and marked as
                                // master.
                                if (writeSicherheitslvlInforMindUNDBQ(worker, e, fpm, false))
                                {
                                    wasErrorOccoured = true;
                                    setup.getFPMDataConfigForConnectedFPMSAndOverrideOfSpecialOne((int)fpm + 1, true);
                                    setup.setFPMAsMaster((int)fpm + 1, true);
                                }
                            }
                            catch (Exception ex)
                            {
                                wasErrorOccoured = true;
                                isFPMSchreiben = false;
                                throw ex;
                            }
                        }
                        else
                        {
                            // Config erase failed: the device is counted as failed.
                            isFPMSchreiben = false;
                        }
                    }

                    #region reset destination
                    try
                    {
                        // The && chain sends the reset only when doReset and wasErrorOccoured both
                        // hold, and turns the result false only when the reset itself fails.
                        if (doReset && wasErrorOccoured && !_BusConnector.sendeResetBefehlAnGerät((byte)GlobalHelpers.getFPMAdress(fpm), _BusConnector.ausConfigBenendenModusSetzen(), false, worker))
                        {
                            isFPMSchreiben = false;
                        }
                    }
                    catch (Exception ex)
                    {
                        // An exception during reset is marked and rethrown to the outer catch.
                        wasErrorOccoured = true;
                        isFPMSchreiben = false;
                        throw ex;
                    }
                    #endregion reset destination
                }
            }
            catch (Exception ex)
            {
                // Outer catch: CROSS image when updateImage is set, a reset attempt for
                // lastProgFPM whose result is ignored, then the exception goes to the caller.
                if (updateImage)
                {
                    XMLProjectdataManager.Instance.FPMImage_W = Globals.BusactionImageAnzeige.CROSS;
                }
                if (doReset && wasErrorOccoured)
                {
                    _BusConnector.sendeResetBefehlAnGerät((byte)GlobalHelpers.getFPMAdress(lastProgFPM), _BusConnector.ausConfigBenendenModusSetzen(), false, worker);
                }
                throw ex;
            }

            #region updateNachricht Destination
            // As in schreibeEinFPMPriv, the final image and the END log entry depend on
            // updateImage; the return value does not.
            if (updateImage)
            {
                if (isFPMSchreiben)
                {
                    XMLProjectdataManager.Instance.FPMImage_W = Globals.BusactionImageAnzeige.HOOK;
                    LoggingHandler.Instance.WriteToLog(new Log(Globals.END, MethodBase.GetCurrentMethod(), Globals.TypeMessageBox.Info, doCRCCeck, doKennzifferCeck, isActionAfter), Globals.LogLevel.Info);
                }
                else
                {
                    XMLProjectdataManager.Instance.FPMImage_W = Globals.BusactionImageAnzeige.CROSS;
                }
            }
            #endregion updateNachricht Destination
            // true only if every listed device completed all steps without a failure.
            return isFPMSchreiben;
        }

        /// <summary>
        /// Schreib vorgang alle FPM und an den danach liegenden alle einzeln FPM. Ziel ist es mehr Controll zu haben
        /// </summary>
        private bool schreibeEinzelneFPMAlleEinzeln(BackgroundWorker worker, DoWorkEventArgs e, bool writeConfigToo, ref int[] nachträglichZuProgrammierendeFPMS, bool doCRCCeck, bool doKennzifferCeck, bool isActionAfter)
        {
            // Start entry with level Info; unlike the two methods above, the level is passed
            // explicitly.
            LoggingHandler.Instance.WriteToLog(new Log(Globals.START, MethodBase.GetCurrentMethod(), Globals.TypeMessageBox.Info, doCRCCeck, writeConfigToo, doKennzifferCeck, isActionAfter), Globals.LogLevel.Info);

            // Working copy of the addresses: each one is removed when its write succeeds, so
            // whatever is left at the end is the failure list. The ref array itself is not
            // changed.
            List<int> nachträglichZuProgrammierendeFPMSTemp = nachträglichZuProgrammierendeFPMS.ToList<int>();
            // An empty array skips the loop; the copy is then empty too, and true is returned.
            if (nachträglichZuProgrammierendeFPMS.Count() != 0)
            {
                try
                {
                    foreach (int i in nachträglichZuProgrammierendeFPMS)
                    {
                        // Per-address state passed by reference into the repeat dialog helper;
                        // ergebnis true keeps the do-while running for this address.
                        int jetzigerFPMOFfset = 0;
                        bool ergebnis = true;
                        string mehrerePorzLeer = "";
                        // i is the module's bus address; the pass model names the one module that
                        // schreibeEinFPMPriv writes.
                        (e.Argument as BGWorkerDataPassModel).FPMGeräteSchreiben = new List<Globals.FPMGeräte> { (Globals.FPMGeräte)(i - Globals.kAdrFPMasInt - 1) };
                        // Repeats until the write succeeds or ergebnis becomes false through the
                        // dialog path.
                        do
                        {

                            // Each call writes module i alone. The CRC check and the id checks are
                            // off, and no image is updated.
                            if (!schreibeEinFPMPriv(worker, e, writeConfigToo, false, false, false, true, false, false, false))
                            {
                                // After a failed write, the helper gets offset, ergebnis and text
                                // by reference and returns a decision; ergebnis may be changed by
                                // the helper itself.
                                bool dialogResult = showInfoFehlerDecisionMeldungRepeatOhneException(ref jetzigerFPMOFfset, ref ergebnis, ref worker,
                                                                                                "FPM - ", 
                                                                                                ref mehrerePorzLeer, 
                                                                                                Resources.Informessages.VABUSRCREAD6, 
                                                                                                null); 
                                // Telegrams still waiting on the bus are pulled off after a failed
                                // attempt, before the next attempt or the next address.
                                _BusConnector.pullAllTelegrammsLeft(Globals.PullTeleInTime);
                                // A false decision sets ergebnis false, ending the loop with i
                                // still in the failure list; a true decision keeps whatever value
                                // the helper left in ergebnis.
                                if (!dialogResult)
                                {
                                    ergebnis = dialogResult;
                                }
                            }
                            else
                            {
                                // Success: the loop for this address ends and i is removed from
                                // the failure list.
                                ergebnis = false;
                                nachträglichZuProgrammierendeFPMSTemp.Remove(i);
                            }
                        } while (ergebnis);
                    }
                }
                catch (Exception ex)
                {
                    // Exceptions from any write are passed on to the caller; addresses not yet
                    // processed are not reported here.
                    throw ex;
                }
            }

            // Any address still in the copy failed; each one is listed on its own line, with an 0x
            // prefix in front of the text from GlobalHelpers.DecToHex.
            if (nachträglichZuProgrammierendeFPMSTemp.Count() != 0)
            {
                string errorFPMS = Environment.NewLine;
                foreach (int errorFPM in nachträglichZuProgrammierendeFPMSTemp)
                {
                    errorFPMS = errorFPMS + "0x" + GlobalHelpers.DecToHex(errorFPM) + Environment.NewLine;
                }

                // One warning lists all failed addresses between the two resource texts.
                showInfoMeldung(ref worker, "FPM Sync - ", Resources.Informessages.GeräteNotProgError1 + errorFPMS + Resources.Informessages.GeräteNotProgError2, Globals.TypeMessageBox.Warnung);

                // false when at least one address could not be written.
                return false;
            }
            return true;
        }


        /// <summary>
        /// CRC Check eines FPM auf dem Bus
        /// </summary>
        /// <param name="masterFPM">Master FPM Object</param>
        /// <param name="fpmGerät">FPM, welches Gecheckt werden soll</param>
        /// <param name="isActionafter">Überprüfen ob Nachricht ausgegeben wird oder nicht (Meldungen weren unterdrückt)</param>
        private bool doCRCCeckWithOneFPM(BackgroundWorker worker, DoWorkEventArgs e, FPMFingerDataEintrag masterFPM, Globals.FPMGeräte fpmGerät, bool isActionafter)
        {
            // result is only set true when the device CRC could be read and equals the master CRC;
            // every other path leaves it false.
            bool result = false;
            // The bus address of the device is what the CRC read works with, not the enum value.
            int offsetaddforFPMnumber = GlobalHelpers.getFPMAdress(fpmGerät);
            try
            {
                #region CRC Process
                // A DataCRC32 of -1 is taken as having no master value: an error message is shown,
                // the worker is ended without a message and false is returned. A null masterFPM
                // throws here, and the catch rethrows it.
                if (masterFPM.DataCRC32 != -1)
                {
                    int gerätCRC = -1;
                    // gerätCRC is filled by reference; a failed read returns false without
                    // comparing. The event arguments are passed as null.
                    if (ermittleCRC32DerTemplatesOhneSaveInMaster(worker, null, offsetaddforFPMnumber, false, ref gerätCRC))
                    {
                        // Plain equality: for example a master value of 12345 and a device value
                        // of 12345 gives true, a device value of 12346 gives false.
                        if (masterFPM.DataCRC32 == gerätCRC)
                        {
                            result = true;
                        }
                        else
                        {
                            result = false;
                        }
                    }
                    else
                    {
                        result = false;
                    }
                }
                else
                {
                    showInfoMeldung(ref worker, "FPM - ", Resources.Informessages.VABUSCreateCRCMasterForSync, Globals.TypeMessageBox.Error);
                    beendeBGWorkerEinheitlichundSicherOhneDisconnectOhneNachricht(ref worker);
                    result = false;
                }
                // With isActionafter false the worker is ended without a message after the check,
                // whatever the result; both calls in this file pass true, so there the worker
                // keeps running.
                if (!isActionafter)
                {
                    beendeBGWorkerEinheitlichundSicherOhneDisconnectOhneNachricht(ref worker);
                }
                #endregion 
            }
            catch (Exception ex)
            {
                // result is cleared before rethrowing, but the value is not returned on this path.
                result = false;
                throw ex;
            }
            return result;

        }

        /// <param name="worker">BGWorker mit dem die neben dem Busprozess kommuniziert werden kann</param>
        /// <param name="fpmAdressenMitFehler">Adressen, welche FPM nicht den Masterwert aufweisen</param>
        /// <param name="isActionafter">Überprüfen ob Nachricht ausgegeben wird oder nicht (Meldungen weren unterdrückt)</param>
        private bool checkCRCofAllFPMOnBus(BackgroundWorker worker,ref int[] fpmAdressenMitFehler, bool isActionafter)
        {
            // Doors come from the temp XML; only doors with FPM enabled are checked.
            TürModel[] türen = XMLProjectdataManager.Instance.ladeTüren(Globals.XMLTypes.tempXML);
            bool result = true;
            // setup is used without a null check, so a missing setup throws before any door is
            // processed.
            FPMSetupModel setup = XMLProjectdataManager.Instance.ladeECFPMSetup(Globals.XMLTypes.tempXML);
            FPMFingerDataEintrag fpmMasterEintrag = setup.getMasterFPMID();
            foreach (TürModel tm in türen)
            {
                if (tm.IsFPMEnabled)
                {
                    // The device enum is the door Number minus one, e.g. door Number 3 gives enum
                    // value 2.
                    Globals.FPMGeräte fpmGerät = (Globals.FPMGeräte)(Convert.ToInt32(tm.Number)-1);
                    // The bus address of that device is used for the CRC read and is also what
                    // gets collected on a mismatch.
                    int offsetaddforFPMnumber = GlobalHelpers.getFPMAdress(fpmGerät);
					
                    try
                    {
                        #region CRC Process
                        // The -1 test runs again for each door, so without a master CRC the error
                        // message appears once per enabled door.
                        if (fpmMasterEintrag.DataCRC32 != -1)
                        {
                            int gerätCRC = -1;
                            // gerätCRC is filled by reference; a failed read makes the result
                            // false but does not add the address to the list.
                            if (ermittleCRC32DerTemplatesOhneSaveInMaster(worker, null, offsetaddforFPMnumber, false, ref gerätCRC))
                            {
                                // Only a successful read with a different CRC is recorded as a
                                // device that does not match the master.
                                if (fpmMasterEintrag.DataCRC32 != gerätCRC)
                                {
                                    result = false;
                                    // Concat builds a new array with the address appended and
                                    // assigns it to the ref parameter, so the caller sees the
                                    // grown list; the passed array must not be null.
                                    fpmAdressenMitFehler = fpmAdressenMitFehler.Concat(new[] { offsetaddforFPMnumber}).ToArray();
                                }
                            }
                            else
                            {
                                // An unreadable CRC counts as a failure without being listed, so
                                // the list can be shorter than the number of failing doors.
                                result = false;
                            }
                        }
                        else
                        {
                            showInfoMeldung(ref worker, "FPM - ", Resources.Informessages.VABUSCreateCRCMasterForSync, Globals.TypeMessageBox.Error);
                            beendeBGWorkerEinheitlichundSicherOhneDisconnectOhneNachricht(ref worker);
                            result = false;
                        }
                        // With isActionafter false the worker is ended after every door, still
                        // inside the loop.
                        if (!isActionafter)
                        {
                            beendeBGWorkerEinheitlichundSicherOhneDisconnectOhneNachricht(ref worker);
                        }
                        #endregion CRC Process 
                    }
                    catch (Exception ex)
                    {
                        // Exceptions from one door stop the whole check and go to the caller;
                        // addresses collected so far stay in the ref array.
                        throw ex;
                    }
                }
            }
            // true only if every enabled door was read and matched; with no enabled doors it stays
            // true.
            return result;
        }
        #endregion Privat 
        #endregion Auslesen-Eigenschaften

        #endregion Kommunikations-Modul

        #endregion Zutrittskontrolle - Infrastruktur

        #endregion Components
    }
}
