/*
 * Reads one fingerprint module's setup and templates on a background worker and stores them in the
 * temporary project data. leseFPMPriv runs a retry loop whose steps run in a fixed order: the EC
 * search and page read (skipped for expert users), then the module identifier via
 * readAndHandleFPMKennung, security thresholds, database compression, user count, template IDs,
 * templates and a CRC check, and finally a comparison with a locally computed CRC. Most failing
 * steps end the worker, clear DoWorkAfterBB and the entry's MasterDB flag, and return.
 * readAndHandleFPMKennung reads the identifier from the bus in config mode and compares it with
 * the project's stored hex identifier. Based on the project state, the default identifier, the
 * user mode and handleWrite, it decides which identifier to report and which callback flags to
 * set.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Tallavel.Vabus.Interfaces;
using ZalnoZo.Controller.VaBus;
using ZalnoZo.Controller.VaBus.HelferDatenModels;
using ZalnoZo.DataAccess;
using ZalnoZo.Helpers;
using ZalnoZo.Helpers.Datatypes;
using ZalnoZo.Model.Zutrittskontrolle.FMP;
using ZalnoZo.Resources;
using ZalnoZo.ViewModel;
using ZalnoZo.ViewModel.Zutrittskontrolle;

namespace ZalnoZo.Controller
{
    public partial class VABusController:MainModelNotificationClass
    {

        /// <summary>
        /// Performs one full read of the module chosen in the worker argument, repeating the whole
        /// sequence while repeat stays true. Only the successful end of the last block sets repeat
        /// to false. Every other exit is a return. Results go to the master entry and the setup
        /// loaded from the temporary XML project data.
        /// </summary>
        private void leseFPMPriv(BackgroundWorker worker, DoWorkEventArgs e, bool disconnect)
        {
            LoggingHandler.Instance.WriteToLog(new Log(Data.Globals.START,
                MethodInfo.GetCurrentMethod(), Data.Globals.TypeMessageBox.Info), Data.Globals.LogLevel.Info);

            // Cleared at the start so that a run which returns early leaves it false; only the
            // successful branch near the end sets it through FpmWasReadForNextStep.
            fpmWasReadForNextStep = false;
      
            // temps receives the templates read in the current pass.
            int[] temps = null;
            // tempsLast keeps the templates of the previous pass. It starts empty, so the first
            // pass skips the comparison between passes.
            int[] tempsLast = new int[] { };

            // errorCounter, repeat and lastErrorMessage are passed by ref to the repeat decision
            // dialog, which can change them.
            int errorCounter = 0;
            bool repeat = true;
            string lastErrorMessage = "";
            

            // The worker argument carries the module selection (FPMGerätLesenOrderSchreiben) that
            // picks the project entry below.
            BGWorkerDataPassModel workerDatas = e.Argument as BGWorkerDataPassModel;

            // The user count and template IDs are saved once, before the loop. Later failure paths
            // write these values back, so a failed pass restores the values from before this run,
            // not from the previous pass.
            FPMSetupModel fpmSetup = XMLProjectdataManager.Instance.ladeECFPMSetup(Data.Globals.XMLTypes.tempXML);
            int fpmMasterDBUsersBakcup = fpmSetup.FPMMasterDBUsers;
            int[] templateIDsBakcup = fpmSetup.FPMMasterTemplateIDs;

            // Filled by readAndHandleFPMKennung through ref. It is stored in the project only if
            // it is non-empty on the success path.
            string fpmKennung = "";

            



            do
            {
                // The project entry ID is the selection's enum value plus one, so a value of 0
                // picks entry 1. The entry is marked as master for this pass, and most failure
                // paths below unmark it.
                FPMFingerDataEintrag fpmMaster = fpmSetup.getFPMConfigFromID(((int)workerDatas.FPMGerätLesenOrderSchreiben + 1));
                fpmMaster.MasterDB = true;

                // Defaults that readFPMSecurtyBQAndMinutien overwrites through ref. If that read
                // succeeds, these values are copied to the master entry; securtyLevel starts at 4.
                bool fpmMasterDB = true;
                int minBQEnroll = 0;
                int minBQIdent = 0;
                int minMinEnroll = 0;
                int minMinIdent = 0;
                double securtyLevel = 4;


                // Reset on every pass so that a repeated read does not carry over the previous
                // identifier, templates or error text.
                fpmKennung = "";

                temps = new int[] { };
                lastErrorMessage = "";

                // Stays -1 unless the EC page is read. Any result of -1 or less counts as a failed
                // page read.
                int answerPCAdress = -1;

                // Expert users skip the EC search and page read, so the sequence starts directly
                // with the module identifier.
                bool connectECFirst = true;
                if (BRIVOTO64LifeCircleManager.Instance.CurrentUser == Data.Globals.UserMode.Expert)
                {
                    connectECFirst = false;
                }

                if (connectECFirst)
                {

                    // If the EC search reports failure, the worker is cancelled without a message
                    // here and DoWorkAfterBB is cleared so no follow-up step runs.
                    try
                    {
                        //ECMondo lesen
                        if (!sucheECPriv(worker, e, true))
                        {
                            worker.CancelAsync();
                            this.DoWorkAfterBB = false;
                            fpmMaster.MasterDB = false;
                            return;
                        }

                    }
                    catch (Exception ex)
                    {
                        beendeBGWorkerEinheitlichundSicher(ref worker, Informessages.VABUSECUnerwarteterFehler, ref ex);

                        worker.CancelAsync();
                        this.DoWorkAfterBB = false;
                        fpmMaster.MasterDB = false;
                        return;
                    }

                    try
                    {

                        // A page failure ends the worker without disconnecting. Unlike the
                        // exception path, it does not call CancelAsync here.
                        answerPCAdress = leseECPage(worker, e, false);

                        if (answerPCAdress <= -1)
                        {
                            beendeBGWorkerEinheitlichundSicherOhneDisconnect(ref worker, Informessages.VABUSECPAGEERROR);
                            fpmMaster.MasterDB = false;
                            return;
                        }

                    }
                    catch (Exception ex)
                    {
                        beendeBGWorkerEinheitlichundSicher(ref worker, Informessages.VABUSECUnerwarteterFehler, ref ex);

                        worker.CancelAsync();
                        this.DoWorkAfterBB = false;
                        fpmMaster.MasterDB = false;
                        return;
                    }
                }




                // Passes FPM1 with useCustom false, so the address comes from the worker's
                // selection and the FPM1 value is not used. No dialogs are suppressed, and the
                // worker keeps running afterwards.
                try
                {

                    KennzifferCallBackHandler fpmKennungLesenCallback = readAndHandleFPMKennung(worker, e, Data.Globals.FPMGeräte.FPM1, false, false, ref fpmKennung, false);

                    // The read stops silently only when the identifier differs from the project's
                    // or is the default, and the project has already been read. A project that has
                    // not been read yet continues with the read.
                    if (fpmKennungLesenCallback.WasFalseFPMKennziffer || fpmKennungLesenCallback.WasDefault)
                    {
                        if (fpmKennungLesenCallback.FPMForProjectReadYet)
                        {
                            fpmMaster.MasterDB = false;

                            beendeBGWorkerEinheitlichundSicherOhneDisconnectOhneNachricht(ref worker);
                            return;
                        }
                    }
                }
                catch (Exception ex)
                {
                    beendeBGWorkerEinheitlichundSicher(ref worker, Informessages.VABUSFPMUnerwarteterFehler, ref ex);

                    worker.CancelAsync();
                    this.DoWorkAfterBB = false;
                    fpmMaster.MasterDB = false;
                    return;
                }



                // If the security read returns false, the worker ends without a message. On this
                // path the MasterDB flag set above stays set.
                try
                {

                    //Daten zu Security lesen
                    if (!readFPMSecurtyBQAndMinutien(worker, e, false, ref fpmMasterDB, ref minBQEnroll, ref minBQIdent,
                        ref minMinEnroll, ref minMinIdent, ref securtyLevel))
                    {
                        beendeBGWorkerEinheitlichundSicherOhneDisconnectOhneNachricht(ref worker);
                        return;

                    }

                }
                catch (Exception ex)
                {
                    beendeBGWorkerEinheitlichundSicher(ref worker, Informessages.VABUSFPMUnerwarteterFehler, ref ex);

                    worker.CancelAsync();
                    this.DoWorkAfterBB = false;
                    fpmMaster.MasterDB = false;
                    return;
                }

                // Any exception from compression or from the steps below ends the worker with the
                // generic module error message.
                try
                {
                    //Datenbank Komprimieren
                    komprimiereFPMDatenBank(worker, e, false);
                }
                catch (Exception ex)
                {
                    beendeBGWorkerEinheitlichundSicher(ref worker, Informessages.VABUSFPMUnerwarteterFehler, ref ex);

                    worker.CancelAsync();
                    this.DoWorkAfterBB = false;
                    fpmMaster.MasterDB = false;
                    return;
                }




                // From here on, failures write the backed-up user count back, because the count
                // step may have changed it in the setup.
                try
                {
                    //Anzahl User ermitteln
                    ermittleFPMAnzahlDerUser(worker, e, false);
                }
                catch (Exception ex)
                {

                    beendeBGWorkerEinheitlichundSicher(ref worker, Informessages.VABUSFPMUnerwarteterFehler, ref ex);
                    worker.CancelAsync();
                    DoWorkAfterBB = false;
                    fpmMaster.MasterDB = false;
                    // The setup is loaded again from the temporary XML before the backup is
                    // written back.
                    fpmSetup = XMLProjectdataManager.Instance.ladeECFPMSetup(Data.Globals.XMLTypes.tempXML);
                    fpmSetup.FPMMasterDBUsers = fpmMasterDBUsersBakcup;
                    return;
                }


                try
                {
                    //Templates IDs ermitteln
                    ermittleTemplateIDs(worker, e, false);
                }
                catch (Exception ex)
                {

                    beendeBGWorkerEinheitlichundSicher(ref worker, Informessages.VABUSFPMUnerwarteterFehler, ref ex);
                    worker.CancelAsync();
                    DoWorkAfterBB = false;
                    fpmMaster.MasterDB = false;
                    fpmSetup = XMLProjectdataManager.Instance.ladeECFPMSetup(Data.Globals.XMLTypes.tempXML);
                    fpmSetup.FPMMasterDBUsers = fpmMasterDBUsersBakcup;
                    // The setup is loaded again before the template IDs are restored, because the
                    // ID step may also have replaced them.
                    fpmSetup = XMLProjectdataManager.Instance.ladeECFPMSetup(Data.Globals.XMLTypes.tempXML);
                    fpmSetup.FPMMasterTemplateIDs = templateIDsBakcup;
                    return;
                }



                // A false result from the template read is turned into an exception so that the
                // shared catch below handles it together with real exceptions.
                try
                {
                    //Templates auslesen
                    if (!leseFPMData(worker, e, false, ref temps))
                    {
                        throw new Exception(Informessages.FPMReadUnbekannt);
                    }



                }
                catch (Exception ex)
                {
                    beendeBGWorkerEinheitlichundSicher(ref worker, Informessages.VABUSFPMUnerwarteterFehler, ref ex);

                    worker.CancelAsync();
                    DoWorkAfterBB = false;
                    fpmMaster.MasterDB = false;
                    // Each property is written on a separate ladeECFPMSetup call, the same pattern
                    // used by the remaining restore paths.
                    XMLProjectdataManager.Instance.ladeECFPMSetup(Data.Globals.XMLTypes.tempXML).FPMMasterDBUsers = fpmMasterDBUsersBakcup;
                    XMLProjectdataManager.Instance.ladeECFPMSetup(Data.Globals.XMLTypes.tempXML).FPMMasterTemplateIDs = templateIDsBakcup;
                    return;
                }




                // A failed CRC check ends the worker without a message and restores both backups.
                // Unlike the exception path, DoWorkAfterBB is not changed here.
                try
                {
                    //CRC32 über alle templates

                    if (!ermittleCRC32DerTemplates(worker, e, false))
                    {
                        beendeBGWorkerEinheitlichundSicherOhneDisconnectOhneNachricht(ref worker);
                        worker.CancelAsync();
                        fpmMaster.MasterDB = false;
                        XMLProjectdataManager.Instance.ladeECFPMSetup(Data.Globals.XMLTypes.tempXML).FPMMasterDBUsers = fpmMasterDBUsersBakcup;
                        XMLProjectdataManager.Instance.ladeECFPMSetup(Data.Globals.XMLTypes.tempXML).FPMMasterTemplateIDs = templateIDsBakcup;
                        return;
                    }
                }
                catch (Exception ex)
                {
                    beendeBGWorkerEinheitlichundSicher(ref worker, Informessages.VABUSFPMUnerwarteterFehler, ref ex);
                    worker.CancelAsync();
                    DoWorkAfterBB = false;
                    fpmMaster.MasterDB = false;
                    XMLProjectdataManager.Instance.ladeECFPMSetup(Data.Globals.XMLTypes.tempXML).FPMMasterDBUsers = fpmMasterDBUsersBakcup;
                    XMLProjectdataManager.Instance.ladeECFPMSetup(Data.Globals.XMLTypes.tempXML).FPMMasterTemplateIDs = templateIDsBakcup;
                    return;
                }




                //CRC32 der templates gegen eigenen erzeugten templates prüfen
                //Fehleranzeigen abfangen und nochmal aus Fpm lesen.


                try
                {

                    // The template CRC has passed its own check here; this block compares the
                    // templates with those of the previous pass and with a CRC computed locally.
                    // The project's master entry is fetched again from the temporary project data;
                    // if none is marked, the selected module's entry fpmMaster is used.
                    BGWorkerDataPassModel workerDataParse = e.Argument as BGWorkerDataPassModel;
                    // Builds the label shown in the dialogs: "FPM #" followed by the module's bus
                    // address in hex.
                    int adress = GlobalHelpers.getFPMAdress(workerDataParse.FPMGerätLesenOrderSchreiben);
                    string fpmName = "FPM #" + GlobalHelpers.DecToHex(adress);

                    FPMFingerDataEintrag fpmMasterx = XMLProjectdataManager.Instance.ladeECFPMSetup(Data.Globals.XMLTypes.tempXML).getMasterFPMID();
                    if (fpmMasterx == null)
                    {
                        fpmMasterx = fpmMaster;
                    }

                    if (fpmMasterx != null)
                    {
                        // tempsLast is non-empty only after an earlier pass reached this block. If
                        // the lengths match, the differing elements are listed; otherwise only a
                        // length error is shown. Either message is informational and does not stop
                        // the pass.
                        if (tempsLast.Count() != 0)
                        {
                            if (tempsLast.Length == temps.Length)
                            {

                                string infoString = "";
                                GlobalHelpers.compareIntArraysAndReturnDifferecesAsMessage(tempsLast, temps, ref infoString);
                                this.showInfoMeldung(ref worker, "FPM - ", Informessages.CRCTemplastesUnterschiedError + Environment.NewLine + infoString, Data.Globals.TypeMessageBox.Error);
                            }
                            else
                            {
                                this.showInfoMeldung(ref worker, "FPM - ", Informessages.CRCTemplastesUnterschiedErrorLänge, Data.Globals.TypeMessageBox.Error);
                            }           
                            
                        }
                        // The current templates become the reference for the next pass.
                        tempsLast = temps;


                        bool didCompareCRC32Worked = true;

                        // Compares the module's templates against a CRC32 computed locally over
                        // temps for the chosen entry.
                        didCompareCRC32Worked = this.macheCRCGegenPrüfungMitEigenemCRC32(worker, e, false, fpmMasterx, temps, fpmName);

                        if (!didCompareCRC32Worked)
                        {
                            lastErrorMessage = Informessages.VABUSCRCCheckFehler;

                            // The decision dialog is offered only while errorCounter has not
                            // passed initMaxRetry. The dialog updates errorCounter and repeat
                            // through ref, which decides whether the loop runs again.
                            if (!string.IsNullOrEmpty(lastErrorMessage) && errorCounter <= initMaxRetry)
                            {

                                showInfoFehlerDecisionMeldungRepeat(ref errorCounter, ref repeat, ref worker,
                                    "FPM ", ref lastErrorMessage, Informessages.VABUSRCREAD6);
                                this.DoWorkAfterBB = false;

                            }
                            // After a failed comparison the master flag is cleared and both
                            // backups are restored before the loop condition is checked.
                            fpmMasterx.MasterDB = false;
                            XMLProjectdataManager.Instance.ladeECFPMSetup(Data.Globals.XMLTypes.tempXML).FPMMasterDBUsers = fpmMasterDBUsersBakcup;
                            XMLProjectdataManager.Instance.ladeECFPMSetup(Data.Globals.XMLTypes.tempXML).FPMMasterTemplateIDs = templateIDsBakcup;

                        }
                        else
                        {
                            // Success path: the verified templates are attached to the master
                            // entry.
                            fpmMasterx.AddTemplateDataAsIntArrayToSource = temps;
                            // An empty identifier leaves the project's current hex identifier
                            // unchanged.
                            if (!string.IsNullOrEmpty(fpmKennung))
                            {
                                //Das ist der Save case weil die fpmKennung daimr als hex immer gesetzt werden muss
                                XMLProjectdataManager.Instance.ladeECFPMSetup(Data.Globals.XMLTypes.tempXML).FPMKennziffer_AlsHex = fpmKennung;
                                LoggingHandler.Instance.WriteToLog(
                                    new Log("FPM Kennung wurde im Projekt gesetzt:" + fpmKennung, Data.Globals.TypeMessageBox.Info),
                                    Data.Globals.LogLevel.Info);

                            }
                            else
                            {
                                LoggingHandler.Instance.WriteToLog(
                                    new Log("Es wurde die bereits verwendete FPM-Kennung verwendete da keine gelesene übergeben wurde", Data.Globals.TypeMessageBox.Info),
                                    Data.Globals.LogLevel.Info);

                            }

                            // The security values collected earlier through ref are copied to the
                            // entry, including the MasterDB flag as read from the module.
                            fpmMasterx.MasterDB = fpmMasterDB;
                            fpmMasterx.MinBQEnroll = minBQEnroll;
                            fpmMasterx.MinBQIdent = minBQIdent;
                            fpmMasterx.MinMinEnroll = minMinEnroll;
                            fpmMasterx.MinMinIdent = minMinIdent;
                            fpmMasterx.SecLvl = securtyLevel;

                            // The slider index is set to the same value as the security level.
                            XMLProjectdataManager.Instance.ladeECFPMSetup(Data.Globals.XMLTypes.tempXML).SliderIndex =
                                    securtyLevel;

                            // Ends the worker without disconnecting and sets repeat to false to
                            // leave the loop. It sets the flags that allow the next step. It also
                            // marks the project as read, so later identifier mismatches stop the
                            // read at the identifier check.
                            beendeBGWorkerEinheitlichundSicherOhneDisconnect(ref worker);
                            repeat = false;
                            worker.CancelAsync();
                            FpmWasReadForNextStep = true;
                            this.DoWorkAfterBB = true;
                            XMLProjectdataManager.Instance.ladeECFPMSetup(Data.Globals.XMLTypes.tempXML).FPMForProjectReadYet = true;


                        }


                    }


                }
                catch (Exception ex)
                {
                    // This catch ends the run without restoring the user count or template ID
                    // backups.
                    beendeBGWorkerEinheitlichundSicher(ref worker, Informessages.VABUSFPMUnerwarteterFehler, ref ex);
                    worker.CancelAsync();
                    DoWorkAfterBB = false;
                    return;
                }
                          
            } while (repeat);


            // Reached only when the loop ends with repeat false. All other exits return before
            // this log entry.
            LoggingHandler.Instance.WriteToLog(new Log(Data.Globals.END,
                MethodInfo.GetCurrentMethod(), Data.Globals.TypeMessageBox.Info), Data.Globals.LogLevel.Info);
        }
        
        
        /// <summary>
        /// Reads the identifier of one module and returns a callback handler describing the result.
        /// GeleseneKennziffer holds the value read; ChangeKennung, WasFalseFPMKennziffer,
        /// WasDefault and FPMForProjectReadYet hold the decisions made. fpmKennungAlsHex returns
        /// the identifier the caller should use. useCustom switches from the worker's selection to
        /// customFPMGerät. handleWrite suppresses the dialogs and changes some choices, and
        /// endAfterFinish ends the worker after a successful read.
        /// </summary>
        private KennzifferCallBackHandler readAndHandleFPMKennung(BackgroundWorker worker, DoWorkEventArgs e, Data.Globals.FPMGeräte customFPMGerät, bool useCustom, bool endAfterFinish, ref string fpmKennungAlsHex, bool handleWrite)
        {
            
            KennzifferCallBackHandler callBackHandler = new KennzifferCallBackHandler();
            LoggingHandler.Instance.WriteToLog(new Log(Data.Globals.START, MethodInfo.GetCurrentMethod(), Data.Globals.TypeMessageBox.Info, new object[] { endAfterFinish }),
                Data.Globals.LogLevel.Info);


            BGWorkerDataPassModel workerDatas = e.Argument as BGWorkerDataPassModel;

            int adress = -1;
            if (!useCustom)
            {
                adress = GlobalHelpers.getFPMAdress(workerDatas.FPMGerätLesenOrderSchreiben);
            }
            else
            {
                adress = GlobalHelpers.getFPMAdress(customFPMGerät);
            }

            FPMSetupModel fpmSetup = XMLProjectdataManager.Instance.ladeECFPMSetup(Data.Globals.XMLTypes.tempXML);

            // An address of -1 means no bus access. The project's stored identifier is returned,
            // and all flags stay at their defaults.
            if (adress == -1)
            {
                fpmKennungAlsHex = fpmSetup.FPMKennziffer_AlsHex;
                callBackHandler.GeleseneKennziffer = fpmKennungAlsHex;
                return callBackHandler;
            }


            // The progress info is recreated on each call. Its "Ende" command cancels the worker
            // through cancelBGWorker.
            RCSpeicherzellenAuslesen_PGB_Info = new CustomTransferModelFürProgessbarInfos();
            RCSpeicherzellenAuslesen_PGB_Info.BarText = "";
            RCSpeicherzellenAuslesen_PGB_Info.Überschrift = Informessages.VABUSFPMREAD2;
            RCSpeicherzellenAuslesen_PGB_Info.TextZeile1 = Informessages.VABUSREADFPMKennungCheck;
            RCSpeicherzellenAuslesen_PGB_Info.TextZeile2 = Informessages.FPMString + " " + GlobalHelpers.DecToHex(adress);
            RCSpeicherzellenAuslesen_PGB_Info.QuitProgress = new CommandViewModel("Ende", new RelayCommand(param =>
            {
                cancelBGWorker(worker, e, _BusConnector);
            }));


            // Stays 0 unless a valid answer is decoded into it.
            int fpmKennziffer = 0;


            // If config mode cannot be set, no bus read takes place. The handler is returned with
            // default values, and fpmKennungAlsHex is left unchanged.
            if (_BusConnector.inConfigModusSetzen(false))
            {


                try
                {

                    bool repeat = true;
                    // The loop runs at most once: a valid answer sets repeat to false, and any
                    // other answer throws.
                    do
                    {
                        SendTelegramReturn sendTele_02 = new SendTelegramReturn();
                        int i = adress;
                        // Progress is computed from a range of exactly one address, i to i+1.
                        RCSpeicherzellenAuslesen_PGB_Info.Progress = GlobalHelpers.ProgressbarPercentageRechner(i, (i + 1), 0);
                        RCSpeicherzellenAuslesen_PGB_Info.BarText = Informessages.ADRESSE + ": " + GlobalHelpers.DecToHex(i);
                        worker.ReportProgress(Convert.ToInt32(RCSpeicherzellenAuslesen_PGB_Info.Progress),
                            RCSpeicherzellenAuslesen_PGB_Info);

                        // The telegram is built from the module address, the value 2 and the PC's
                        // bus address, each cast to byte, which keeps only the low 8 bits.
                        byte[] sendTeleFPM_02_STRING_01_INT = new byte[] { (byte)i, 2, (byte)_BusConnector.PCAddress };
                        SendAndReceiveReturn possanswer_fpm_02 = _BusConnector.SendAndWaitForReceive(sendTeleFPM_02_STRING_01_INT, Data.Globals.FPMReadKennung);
                        // Both the send status and the receive status must be 0. Otherwise the
                        // exception is passed on to the caller.
                        if (possanswer_fpm_02.SendStatus == 0 && possanswer_fpm_02.ReceiveStatus == 0)
                        {
                            // The identifier is assembled from received telegram bytes 12, 13 and
                            // 14.
                            GlobalHelpers.extractFPMKennungVon3Bytes(ref fpmKennziffer, (byte)_BusConnector.AXBusObject.get_ReceivedTeleBytes(12), (byte)_BusConnector.AXBusObject.get_ReceivedTeleBytes(13), (byte)_BusConnector.AXBusObject.get_ReceivedTeleBytes(14));
                            repeat = false;
                        }
                        else
                        {
                            throw new Exception(Informessages.VABUSFPMSucheFehler);
                        }
                    } while (repeat);

                    // The reported identifier is always the value just read, whatever branch
                    // follows.
                    callBackHandler.GeleseneKennziffer = GlobalHelpers.DecToHex(fpmKennziffer);
                                        
                    // If the stored string equals the read value in ToHexString form, the branch
                    // at the end reports a plain match.
                    if (fpmSetup.FPMKennziffer_AlsHex != fpmKennziffer.ToHexString())
                    {
                        // The caller uses this copy to decide whether a mismatch stops the read.
                        callBackHandler.FPMForProjectReadYet = fpmSetup.FPMForProjectReadYet;
                        
                        // The project has already been read, so a different identifier means this
                        // module may not belong to the project's data.
                        if (fpmSetup.FPMForProjectReadYet)
                        {
                            if (GlobalHelpers.DecToHex(fpmKennziffer) != Data.Globals.DefaultFPMKennziffer)
                            {
                                // Only expert users are offered the choice to adopt a different,
                                // non-default identifier. Other users only get a warning.
                                if (BRIVOTO64LifeCircleManager.Instance.CurrentUser == Data.Globals.UserMode.Expert)
                                {
                                    if (!handleWrite)
                                    {
                                        // Yes adopts the identifier read from the module.
                                        DialogResult eingelesenSetzen = showInfoDecisionMeldung(ref worker, Informessages.VABUSKennzifferInfoTitel, Informessages.VABUSKennzifferInforMessage + Environment.NewLine +
                                        Informessages.VABUSAktuellKennzifferString + ": " + fpmSetup.FPMKennziffer_AlsHex + Environment.NewLine +
                                        Informessages.VABUSGelesenKennzifferString + ": " + GlobalHelpers.DecToHex(fpmKennziffer), Data.Globals.TypeMessageBox.Info);

                                        if (eingelesenSetzen.Equals(DialogResult.Yes))
                                        {
                                            fpmKennungAlsHex = GlobalHelpers.DecToHex(fpmKennziffer);
                                            callBackHandler.ChangeKennung = true;
                                            callBackHandler.WasFalseFPMKennziffer = true;
                                        }
                                        else
                                        {
                                            if (!handleWrite)
                                            {
                                                // Both answers keep the project's identifier and set
                                                // WasFalseFPMKennziffer. Only ChangeKennung differs:
                                                // true for Yes, false for No.
                                                DialogResult gelesenLassenStattKennung =
                                                    showInfoDecisionMeldung(ref worker, Informessages.VABUSKennzifferInfoTitel,
                                                        Informessages.FPMKennzifferDATENLESEN,
                                                        Data.Globals.TypeMessageBox.Info);

                                                if (gelesenLassenStattKennung.Equals(DialogResult.Yes))
                                                {
                                                    fpmKennungAlsHex = fpmSetup.FPMKennziffer_AlsHex;
                                                    callBackHandler.ChangeKennung = true;
                                                    callBackHandler.WasFalseFPMKennziffer = true;
                                                }
                                                else
                                                {
                                                    fpmKennungAlsHex = fpmSetup.FPMKennziffer_AlsHex;
                                                    callBackHandler.ChangeKennung = false;
                                                    callBackHandler.WasFalseFPMKennziffer = true;
                                                }
                                            }
                                            else
                                            {
                                                fpmKennungAlsHex = GlobalHelpers.DecToHex(fpmKennziffer);
                                                callBackHandler.ChangeKennung = true;
                                                callBackHandler.WasFalseFPMKennziffer = true;

                                            }
                                        }
                                    }
                                    else
                                    {
                                        // With handleWrite, the read identifier is adopted without
                                        // asking.
                                        fpmKennungAlsHex = GlobalHelpers.DecToHex(fpmKennziffer);
                                        callBackHandler.ChangeKennung = true;
                                        callBackHandler.WasFalseFPMKennziffer = true;
                                    }
                                }
                                else
                                {
                                    // Non-expert users: the project's identifier is always kept,
                                    // with ChangeKennung false. The warning is shown only without
                                    // handleWrite.
                                    if (!handleWrite)
                                    {
                                        this.showInfoMeldung(ref worker, Informessages.VABUSKennzifferInfoTitel, Informessages.VABUSKennzifferUnterscheidetSich + Environment.NewLine +
                                        Informessages.VABUSKennzifferAnweisungenFürBenutzer1, Data.Globals.TypeMessageBox.Warnung);
                                    }                                    
                                    fpmKennungAlsHex = fpmSetup.FPMKennziffer_AlsHex;
                                    callBackHandler.ChangeKennung = false;
                                    callBackHandler.WasFalseFPMKennziffer = true;

                                }
                            }
                            else
                            {
                                // The module reports the default identifier although the project
                                // has been read. In every case the project's identifier is kept,
                                // and WasDefault is set.
                                if (!handleWrite)
                                {

                                    fpmKennungAlsHex = fpmSetup.FPMKennziffer_AlsHex;
                                    if (fpmSetup.FPMForProjectReadYet == false)
                                    {
                                        callBackHandler.ChangeKennung = false;
                                        callBackHandler.WasFalseFPMKennziffer = true;
                                        callBackHandler.WasDefault = true;

                                    }
                                    else
                                    {
                                        // Shows the read value and warns that the data was not
                                        // read.
                                        this.showInfoMeldung(ref worker, Informessages.VABUSKennzifferInfoTitel,
                                        Informessages.VABUSGelesenKennzifferString + ": " + GlobalHelpers.DecToHex(fpmKennziffer) + Environment.NewLine +
                                        Informessages.FPMDataNotRead, Data.Globals.TypeMessageBox.Warnung);
                                        callBackHandler.ChangeKennung = false;
                                        callBackHandler.WasFalseFPMKennziffer = true;
                                        callBackHandler.WasDefault = true;
                                    }
                                }
                                else
                                {
                                    // With handleWrite, the project's identifier is kept but
                                    // ChangeKennung is set to true.
                                    fpmKennungAlsHex = fpmKennungAlsHex = fpmSetup.FPMKennziffer_AlsHex;
                                    callBackHandler.ChangeKennung = true;
                                    callBackHandler.WasFalseFPMKennziffer = true;
                                    callBackHandler.WasDefault = true;
                                }

                            }
                            
                        }
                        else
                        {
                            // The project has not been read and the module has a non-default
                            // identifier. Both branches adopt the read identifier with the same
                            // flags; only the branch without handleWrite logs it.
                            if (GlobalHelpers.DecToHex(fpmKennziffer) != Data.Globals.DefaultFPMKennziffer)
                            {
                                if (!handleWrite)
                                {
                                    LoggingHandler.Instance.WriteToLog(
                                        new Log("Gelesene Kennziffer wird für Projekt übernommen.",
                                            Data.Globals.TypeMessageBox.Info),
                                        Data.Globals.LogLevel.Info);
                                    fpmKennungAlsHex = GlobalHelpers.DecToHex(fpmKennziffer);
                                    callBackHandler.ChangeKennung = true;
                                    callBackHandler.WasFalseFPMKennziffer = true;
                                    callBackHandler.WasDefault = true;
                                 }
                                else
                                {
                                    fpmKennungAlsHex = GlobalHelpers.DecToHex(fpmKennziffer);
                                    callBackHandler.ChangeKennung = true;
                                    callBackHandler.WasFalseFPMKennziffer = true;
                                    callBackHandler.WasDefault = true;
                                }
                            }
                            else
                            {
                                // Default identifier on a project that has not been read: if the
                                // project has no finger entries, writeFPMKennzifferToFPM is called
                                // for the same module that was addressed for the read.
                                FPMEinträgeModel eintraegeInFPM =
                                    XMLProjectdataManager.Instance.ladeFPMFingerEinträge(Data.Globals.XMLTypes.tempXML);
                                int anzEinträge = eintraegeInFPM.getNumerOfEnties();

                                if (anzEinträge == 0)
                                {
                                    if (!useCustom)
                                    {
                                        this.writeFPMKennzifferToFPM(worker, e, workerDatas.FPMGerätLesenOrderSchreiben, false,
                                                null);
                                    }
                                    else
                                    {
                                        this.writeFPMKennzifferToFPM(worker, e, customFPMGerät, false, null);
                                    }

                                }

                                // The project's identifier is reported in both cases.
                                // ChangeKennung is true without handleWrite and false with it.
                                if (!handleWrite)
                                {
                                    fpmKennungAlsHex = fpmSetup.FPMKennziffer_AlsHex;
                                    LoggingHandler.Instance.WriteToLog(
                                        new Log("Gelesene Kenziffer ensprach dem Default. Wir für ein neues Projekt nicht übernommen",
                                            Data.Globals.TypeMessageBox.Info),
                                        Data.Globals.LogLevel.Info);
                                    callBackHandler.ChangeKennung = true;
                                    callBackHandler.WasFalseFPMKennziffer = true;
                                    callBackHandler.WasDefault = true;
                                }
                                else
                                {
                                    fpmKennungAlsHex = fpmSetup.FPMKennziffer_AlsHex;
                                    callBackHandler.ChangeKennung = false;
                                    callBackHandler.WasFalseFPMKennziffer = true;
                                    callBackHandler.WasDefault = true;


                                }

                            }

                        }


                        
                    }
                    else
                    {
                        // The identifiers match, so neither mismatch flag is set and the caller's
                        // abort check does not apply.
                        fpmKennungAlsHex = fpmKennziffer.ToHexString();
                        callBackHandler.ChangeKennung = true;
                        callBackHandler.WasFalseFPMKennziffer = false;
                        callBackHandler.WasDefault = false;
                    }



                    // With endAfterFinish, the worker is ended without disconnecting, but only
                    // after a successful read.
                    if (endAfterFinish)
                    {
                        beendeBGWorkerEinheitlichundSicherOhneDisconnect(ref worker);
                    }


                }
                catch (Exception ex)
                {

                    // Exceptions from the telegram exchange are passed to the caller. In
                    // leseFPMPriv they end the worker with the generic module error.
                    throw ex;
                }
            }

            // The end log entry includes the handler. The handler is returned whether or not
            // config mode was set.
            LoggingHandler.Instance.WriteToLog(new Log(Data.Globals.END, MethodInfo.GetCurrentMethod(), Data.Globals.TypeMessageBox.Info, new object[] { callBackHandler }),
                Data.Globals.LogLevel.Info);

            return callBackHandler;
        }
    }
}
