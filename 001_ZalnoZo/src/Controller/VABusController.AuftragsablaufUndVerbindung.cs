/*
 * Runs long bus jobs on a BackgroundWorker and manages the connection of the COM/TAP port used for
 * them. Public starters such as leseGeräteListe and SucheDRM wrap a job type in a
 * BGWorkerDataPassModel, start the worker and then show the progress window modally. The DoWork
 * handler switches on that job type and calls the matching private routine. ProgressChanged copies
 * progress, texts and dialog requests from the worker into ProgressbarViewModel, and
 * RunWorkerCompleted closes the window. Job outcomes are mostly reported through status images and
 * flags on XMLProjectdataManager.Instance, while SetComport must select a port before Connect or
 * openPortasConnect can open it.
 */
using System;
using System.IO.Ports;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.ComponentModel;
using System.Globalization;
using ZalnoZo.ViewModel;
using ZalnoZo.CustomControlls;
using ZalnoZo.Data;
using ZalnoZo.Resources;
using ZalnoZo.Controller.VaBus.HelferDatenModels;
using ZalnoZo.Helpers;
using ZalnoZo.Helpers.Datatypes;
using ZalnoZo.Properties;
using ZalnoZo.Model.Allgemein;
using ZalnoZo.Controller.VaBus;
using ZalnoZo.DataAccess;
using ZalnoZo.ViewModel.Zutrittskontrolle;
using System.Diagnostics;
using System.Reflection;

namespace ZalnoZo.Controller
{
  public partial class VABusController : MainModelNotificationClass
  {
    #region Methoden
    #region private
    /// <summary>
    /// Runs on the worker thread and dispatches one job. Some job paths return early from inside
    /// the switch, and those paths skip the final cancellation check, so e.Cancel stays false for
    /// them even if CancelAsync was called.
    /// </summary>
    private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
    {
      // Both cultures are set from the saved setting so that resource strings and number or date
      // formatting on this thread follow the configured culture instead of the thread's default.
      Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(ZalnoZo.Properties.Settings.Default.CultureInfo);
      Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo(ZalnoZo.Properties.Settings.Default.CultureInfo);


      try
      {
        // Thread priority comes from a setting; the finally block at the end sets the process
        // priority class back to Normal however the job ends.
        GlobalHelpers.setCurrentThreadPriorityFormSettings(BRIVOTO64LifeCircleManager.Instance.BGThreadHighPrior);
        BackgroundWorker worker = sender as BackgroundWorker;
        // e.Argument must be the BGWorkerDataPassModel handed to RunWorkerAsync. Another type
        // throws InvalidCastException, and null fails when Methodenfunktion is read on the next
        // line.
        BGWorkerDataPassModel übergabeModel = (BGWorkerDataPassModel)e.Argument;
        Globals.GBMethodType Functiongetype = übergabeModel.Methodenfunktion;
        Log startLog = new Log(Globals.START, MethodBase.GetCurrentMethod(), Globals.TypeMessageBox.Info, Functiongetype);
        LoggingHandler.Instance.WriteToLog(startLog, Globals.LogLevel.Info);


        {
          // A job type that matches no case does nothing except run the cancellation check after
          // the switch.
          switch (Functiongetype)
          {
            case Globals.GBMethodType.R_GeräteListe:
              {
                leseGeräteListePriv(worker, e);
                break;
              }
            case Globals.GBMethodType.R_DRM:
              {
                leseDRMPriv(worker, e);
                break;
              }
            case Globals.GBMethodType.W_DRM:
              {

                // The write result is only shown to the user: true puts a hook on DRMImage_W and
                // false puts a cross there.
                if (this.schreibeDRMPriv(worker, e))
                {
                  XMLProjectdataManager.Instance.DRMImage_W = Globals.BusactionImageAnzeige.HOOK;
                }
                else
                {
                  XMLProjectdataManager.Instance.DRMImage_W = Globals.BusactionImageAnzeige.CROSS;
                }
                break;
              }
            case Globals.GBMethodType.Suche_DRM:
              {
                sucheDRMPriv(worker, e);
                break;
              }
            case Globals.GBMethodType.R_RC:
              {
                leseRCPriv(worker, e);
                break;
              }
            case Globals.GBMethodType.W_RC:
              {
                if (this.schreibeRCsPriv(worker, e))
                {
                  XMLProjectdataManager.Instance.RCImage_W = Globals.BusactionImageAnzeige.HOOK;
                }
                else
                {
                  XMLProjectdataManager.Instance.RCImage_W = Globals.BusactionImageAnzeige.CROSS;
                }
                break;
              }
            case Globals.GBMethodType.Suche_EC:
              {
                sucheECPriv(worker, e, false);
                break;
              }
            // EC setup is written only after sucheECPriv finds the EC. If the search fails, the
            // worker is ended without closing the port, a cross is shown and the method returns
            // before the cancellation check.
            case Globals.GBMethodType.W_ECSetup:
              {
                if (sucheECPriv(worker, e, true))
                {
                  this.schreibeECPriv(worker, e, true, false, true);
                }
                else
                {
                  beendeBGWorkerEinheitlichundSicherOhneDisconnect(ref worker);
                  XMLProjectdataManager.Instance.ECImage_W = Globals.BusactionImageAnzeige.CROSS;
                  return;
                }
                break;
              }
            case Globals.GBMethodType.R_EC:
              {
                leseECPriv(worker, e, false);
                break;
              }
            case Globals.GBMethodType.R_ECFPM:
              {
                leseFPMPriv(worker, e, false);
                break;
              }
            case Globals.GBMethodType.Suche_FPM:
              {
                sucheFPMPriv(worker, e);
                break;
              }
            case Globals.GBMethodType.Suche_ELM:
              {
                sucheELMPriv(worker, e);
                break;
              }
            case Globals.GBMethodType.W_FPMSync:
              {
                // DoWorkAfterBB starts false and is set true only when the whole sync ends with
                // result 0, so every early return or caught exception leaves it false.
                this.DoWorkAfterBB = false;
                try
                {
                  // Sync order: find the EC, search the FPMs, check each enabled door's FPM
                  // identifier against the stored setup, write the EC setup, sync all FPMs, write
                  // the master FPM on its own, then reset the devices.
                  if (sucheECPriv(worker, e, true))
                  {
                    try
                    {
                      sucheFPMPriv(worker, e);
                    }
                    catch (Exception ex)
                    {
                      // The worker is ended before the exception is rethrown. The rethrow is
                      // caught by the outer catch of this case, which logs it and marks the sync
                      // as still needed.
                      beendeBGWorkerEinheitlichundSicherOhneDisconnect(ref worker, Informessages.VABUSECUnerwarteterFehler);

                      throw ex;
                    }

                    try
                    {
                      // Doors and the stored FPM setup are both read from the tempXML project
                      // data, so the check below compares against unsaved edits as well.
                      var CurrentBenutzteTüren = XMLProjectdataManager.Instance.ladeTüren(Globals.XMLTypes.tempXML);
                      var vorhandeneFPMSetupinDB = XMLProjectdataManager.Instance.ladeECFPMSetup(Globals.XMLTypes.tempXML);

                      bool doexit = false;
                      // The identifier check needs a setup with a master FPM ID. Without one the
                      // user is warned, a cross is shown and the case returns without changing
                      // MussFPMSynchoronisieren.
                      if ((vorhandeneFPMSetupinDB != null) && (vorhandeneFPMSetupinDB.getMasterFPMID() != null))
                      {
                        foreach (TürModel TempBenutzterFPM in CurrentBenutzteTüren)
                        {
                          doexit = false;
                          // The door number is mapped to the device enum by subtracting 1, so door
                          // 3 becomes FPMGeräte value 2. A number that Convert.ToInt32 cannot
                          // parse throws, and the catch below handles it.
                          Globals.FPMGeräte tempFPMGeräteEnumGeraet = (Globals.FPMGeräte)(Convert.ToInt32((TempBenutzterFPM.Number)) - 1);
                          if (TempBenutzterFPM.IsFPMEnabled)
                          {
                            String GeleseneKennziffer = "";
                            KennzifferCallBackHandler tempkennzifferhandler = readAndHandleFPMKennung(worker, e, tempFPMGeräteEnumGeraet, true, false, ref GeleseneKennziffer, true);
                            // There are three outcomes. If ChangeKennung is true and WasDefault is
                            // not true, the read identifier is compared with the stored one. If
                            // ChangeKennung is false, the user gets a message and the sync stops.
                            // If ChangeKennung is true and WasDefault is true, the loop moves on
                            // silently.
                            if ((tempkennzifferhandler.ChangeKennung) && (!(tempkennzifferhandler.WasDefault == true)))
                            {
                              // The comparison uses the string returned through the ref argument,
                              // against the hex form of the stored identifier. When they are
                              // equal, the door passes without any message.
                              if (GeleseneKennziffer == vorhandeneFPMSetupinDB.FPMKennziffer_AlsHex)
                              {
                                continue;
                              }
                              else
                              {
                                // On a mismatch the user decides. No sets doexit and leaves the
                                // loop, while any other answer accepts the difference and checks
                                // the next door.
                                DialogResult temp = showInfoDecisionMeldung(ref worker, "FPM - ", Informessages.VABUSKennzifferUnterscheidetSich + "\r\n" + Informessages.VABUSAktuellKennzifferString + ": " + vorhandeneFPMSetupinDB.FPMKennziffer_AlsHex + "\r\n" + Informessages.VABUSGelesenKennzifferString + ": " + tempkennzifferhandler.GeleseneKennziffer + "\r\n" + Informessages.VABUSKennzifferAnweisungenFürBenutzer1 + "\r\n" + Informessages.WollenSieFortFahrenString, Globals.TypeMessageBox.Info);
                                if (temp == DialogResult.No)
                                {
                                  doexit = true;
                                  break;
                                }
                                else
                                {
                                  continue;
                                }
                              }
                            }
                            else if (!tempkennzifferhandler.ChangeKennung)
                            {

                              showInfoMeldung(ref worker, "FPM - ", Informessages.VABUSKennzifferUnterscheidetSich + "\r\n" + Informessages.VABUSAktuellKennzifferString + ": " + vorhandeneFPMSetupinDB.FPMKennziffer_AlsHex + "\r\n" + Informessages.VABUSGelesenKennzifferString + ": " + tempkennzifferhandler.GeleseneKennziffer + "\r\n" + Informessages.VABUSKennzifferAnweisungenFürBenutzer1, Globals.TypeMessageBox.Info);
                              doexit = true;
                              break;
                            }
                          }
                        }


                      }
                      else
                      {
                        showInfoMeldung(ref worker, "FPM - ", Informessages.FPMSyncKeinMaster, Globals.TypeMessageBox.Warnung);
                        XMLProjectdataManager.Instance.FPMSyncImage_W = Globals.BusactionImageAnzeige.CROSS;
                        return;
                      }

                      // doexit is reset at the start of each door, but break leaves the loop right
                      // after setting it, so it holds true here only when a door stopped the sync.
                      if (doexit)
                      {
                        beendeBGWorkerEinheitlichundSicherOhneDisconnect(ref worker, Informessages.VABUSECUnerwarteterFehler);
                        XMLProjectdataManager.Instance.MussFPMSynchoronisieren = true;
                        XMLProjectdataManager.Instance.FPMSyncImage_W = Globals.BusactionImageAnzeige.CROSS;
                        return;
                      }
                    }
                    catch (Exception ex)
                    {
                      beendeBGWorkerEinheitlichundSicherOhneDisconnect(ref worker, Informessages.VABUSECUnerwarteterFehler);


                      throw ex;
                    }

                    // The EC setup is written before any FPM data. If it fails, the sync is marked
                    // as still needed and no FPM is touched.
                    var erfolg = this.schreibeECPriv(worker, e, false, true, false);

                    if (!erfolg)
                    {
                      XMLProjectdataManager.Instance.MussFPMSynchoronisieren = true;
                      XMLProjectdataManager.Instance.FPMSyncImage_W = Globals.BusactionImageAnzeige.CROSS;
                      return;
                    }

                    // This flag is set true here and is not cleared anywhere in this case, so the
                    // device reset further down runs whenever the sync reaches this point.
                    this.isResetOfDeviceNeededAfterProblem = true;
                    // This starts as an empty array and syncAllFPMPriv fills it through ref. The
                    // same array is then passed on to the single master FPM write.
                    int[] VorhandeneFPMinDB = new int[0];

                    // contains the the result of the sync fpm function
                    int syncresult = syncAllFPMPriv(worker, e, ref VorhandeneFPMinDB, true, false);

                    // contains wether it is okay to sync the masterfpm 
                    bool donotsyncmasterfpm = false;

                    // Only -1 through -5 stop the master FPM write. Result 1, or any code without
                    // a case, leaves donotsyncmasterfpm false just like 0. Because such a code is
                    // not 0, the reset message is still shown and no hook is set.
                    switch (syncresult)
                    {

                      // -3: something went wrong while checking if the FPMs got the right data; Synchro cancal
                      case -3:
                        {
                          LoggingHandler.Instance.WriteToLog(new Log("Der CRC Abgleich über die FPM ist fehlgeschlagen -> fpmsync wird vorzeitig beendet", Globals.TypeMessageBox.Info), Globals.LogLevel.Info);
                          donotsyncmasterfpm = true;
                          break;
                        }
                      // -1: delete data in FPM sector failed at least for one FPM
                      case -1:
                        {
                          LoggingHandler.Instance.WriteToLog(new Log("Das Löschen der Template-Datensektors von mind. einem FPM ist fehlgeschlagen -> fpmsync wird vorzeitig beendet", Globals.TypeMessageBox.Info), Globals.LogLevel.Info);
                          donotsyncmasterfpm = true;
                          break;
                        }
                      // -2: someting went wrong while writing the passdata to each fpm by broadcast
                      case -2:
                        {
                          LoggingHandler.Instance.WriteToLog(new Log("Das Beschreiben aller FPM per Broadcast wurde nicht erfolgreich beendet -> fpmsync wird vorzeitig beendet", Globals.TypeMessageBox.Info), Globals.LogLevel.Info);
                          donotsyncmasterfpm = true;
                          break;
                        }
                      // no error appeared
                      case 0:
                        {

                          this.isResetOfDeviceNeededAfterProblem = true;
                          break;
                        }

                      case -4:
                        {
                          LoggingHandler.Instance.WriteToLog(new Log("FPM mit falscher Kennung erkannt -> benutzer wollte abbrechen", Globals.TypeMessageBox.Info), Globals.LogLevel.Info);
                          donotsyncmasterfpm = true;
                          break;
                        }
                      case -5:
                        {
                          // -5 is the only failure code that is shown to the user; the other
                          // failure codes are only logged.
                          showInfoMeldung(ref worker, "FPM -", Informessages.VABUSWRITEFPMNoMasterFPMTitle + "\r\n" + Informessages.FPMSyncKeinMaster, Globals.TypeMessageBox.Warnung);
                          donotsyncmasterfpm = true;
                          break;
                        }
                      case 1:
                        {
                          break;
                        }
                    }

                    // if things are successfull till here FPM Master can be synced, otherwise return code.
                    if (!donotsyncmasterfpm)
                    {
                      // The master FPM is written separately after the shared sync. If that write
                      // fails, syncresult becomes -1, so a sync that had returned 0 ends without
                      // the hook and with the reset message.
                      if (!schreibeEinzelneFPMAlleEinzeln(worker, e, true, ref VorhandeneFPMinDB, false, false, true))
                      {
                        syncresult = -1;
                      }
                    }
                    else
                    {
                      this.isResetOfDeviceNeededAfterProblem = true;
                    }
                    // Reset device after sync in order to complete pending fpm commands


                    if (this.isResetOfDeviceNeededAfterProblem)
                    {
                      if (syncresult != 0)
                      {
                        // Any result other than 0 warns the user before the reset.
                        showInfoMeldung(ref worker, "FPM Sync- ", Informessages.FPMSyncResetInfo, Globals.TypeMessageBox.Warnung);
                      }
                      // The arguments are evaluated first, so ausConfigBenendenModusSetzen runs
                      // before the reset command is sent. Its return value is passed on as the
                      // mode for the reset.
                      _BusConnector.sendeResetBefehlAnGerät(255, _BusConnector.ausConfigBenendenModusSetzen(), true, worker);
                    }



                    // Only a full success sets the hook, clears MussFPMSynchoronisieren and sets
                    // DoWorkAfterBB. Any other result keeps the previous value of the must-sync
                    // flag unless an earlier branch set it.
                    if (syncresult == 0)
                    {
                      XMLProjectdataManager.Instance.FPMSyncImage_W = Globals.BusactionImageAnzeige.HOOK;
                      XMLProjectdataManager.Instance.MussFPMSynchoronisieren = false;
                      this.DoWorkAfterBB = true;
                    }

                  }
                }
                catch (Exception syncex)
                {
                  // Every exception from the sync path ends up here, including the rethrown ones.
                  // It is logged and marked as needing another sync, and then the case breaks
                  // normally, so RunWorkerCompleted sees no error.
                  LoggingHandler.Instance.WriteToLog(new Log(syncex, syncex.StackTrace, "Fehler bei FPMSync", Globals.TypeMessageBox.Error, false), Globals.LogLevel.Exception);
                  XMLProjectdataManager.Instance.MussFPMSynchoronisieren = true;
                  XMLProjectdataManager.Instance.FPMSyncImage_W = Globals.BusactionImageAnzeige.CROSS;
                }
                break;
              }
            case Globals.GBMethodType.W_FPM:
              {
                try
                {
                  // A single FPM write with its fixed set of option flags. On an exception the
                  // worker is ended with an error message, cancellation is requested, the
                  // exception is logged and FPMImage_W shows a cross.
                  SchreibeSingleFPMPriv(worker, e, true, true, true, true, false, true, true, true);
                }
                catch (Exception ex)
                {
                  beendeBGWorkerEinheitlichundSicher(ref worker, Informessages.VABUSECUnerwarteterFehler, ref ex);
                  // CancelAsync only sets CancellationPending. The check after the switch then
                  // turns it into e.Cancel.
                  worker.CancelAsync();
                  LoggingHandler.Instance.WriteToLog(new Log(ex, ex.StackTrace, "Fehler bei FPMWrite", Globals.TypeMessageBox.Error, false), Globals.LogLevel.Exception);
                  XMLProjectdataManager.Instance.FPMImage_W = Globals.BusactionImageAnzeige.CROSS;
                }
                break;
              }
            case Globals.GBMethodType.Reset_FPMs:
              {
                resetToDefaultFPMsPriv(worker, e);
                break;
              }
            case Globals.GBMethodType.Update_FPM:
              {
                int geleseneClosingPage = -1;
                bool needCheckProgMode = true;
                // Expert users skip the EC search and page read and go straight to the firmware
                // check. All other users must pass both checks first.
                if (BRIVOTO64LifeCircleManager.Instance.CurrentUser == Globals.UserMode.Expert) { needCheckProgMode = false; }
                if (needCheckProgMode)
                {
                  try
                  {
                    // If the EC cannot be found, cancellation is requested and the method returns
                    // at once, so e.Cancel is not set on this path.
                    if (!sucheECPriv(worker, e, true)) { worker.CancelAsync(); DoWorkAfterBB = false; return; }
                  }
                  catch (Exception ex)
                  {
                    beendeBGWorkerEinheitlichundSicher(ref worker, Informessages.VABUSECUnerwarteterFehler, ref ex);
                    worker.CancelAsync();
                    DoWorkAfterBB = false;
                    return;
                  }
                  try
                  {
                    geleseneClosingPage = leseECPage(worker, e, false);
                    // A page result of -1 or below counts as a read failure. The worker is ended
                    // with the page error message while the port stays open.
                    if (geleseneClosingPage <= -1)
                    {
                      beendeBGWorkerEinheitlichundSicherOhneDisconnect(ref worker, Informessages.VABUSECPAGEERROR);
                      return;
                    }
                  }
                  catch (Exception ex)
                  {
                    beendeBGWorkerEinheitlichundSicher(ref worker, Informessages.VABUSECUnerwarteterFehler, ref ex);
                    worker.CancelAsync();
                    DoWorkAfterBB = false;
                    return;
                  }

                }

                bool foundATLeastOneFPM = false;
                bool toUpdate = false;
                bool needToWriteFirmware = false;
                try
                {
                  var CurrentBenutzteTüren = XMLProjectdataManager.Instance.ladeTüren(Globals.XMLTypes.tempXML);
                  foreach (var tempTür in CurrentBenutzteTüren)
                  {
                    if (tempTür.IsFPMEnabled)
                    {
                      // A return value of 0 from checkFPMFirmware is treated as "needs update".
                      // Every enabled door sets foundATLeastOneFPM whatever the result. For
                      // example, with doors 1 and 2 enabled and only door 2 returning 0, both
                      // flags end up true.
                      if (checkFPMFirmware(worker, e, (Globals.FPMGeräte)(Convert.ToInt32((tempTür.Number)) - 1), false) == 0)
                      {
                        toUpdate = true;
                        foundATLeastOneFPM = true;
                      }
                      foundATLeastOneFPM = true;
                    }
                  }
                }
                catch (Exception ex)
                {
                  // Any exception during the firmware check ends the worker, requests
                  // cancellation, logs the error and returns without changing an FPM status image.
                  beendeBGWorkerEinheitlichundSicher(ref worker, Informessages.VABUSFPMUpdateUnerwarteterFehler, ref ex);
                  worker.CancelAsync();
                  LoggingHandler.Instance.WriteToLog(new Log(ex, ex.StackTrace, "Fehler bei checkFPMFirmware", Globals.TypeMessageBox.Error, false), Globals.LogLevel.Exception);
                  return;
                }


                try
                {
                  // When no FPM reported an update need but at least one was found, the user is
                  // asked whether to update anyway, and Yes forces the update. With no FPM found,
                  // toUpdate stays false and the else branch below reports that.
                  if (!toUpdate)
                  {
                    if (foundATLeastOneFPM)
                    {
                      DialogResult firmadeci = showInfoDecisionMeldung(ref worker, "FPM Update - ", Informessages.VABUSInfoFPMaktuell, Globals.TypeMessageBox.Info);
                      if (firmadeci.Equals(DialogResult.Yes))
                      {
                        toUpdate = true; ;
                      }
                      else
                      {
                        toUpdate = false;
                      }
                    }
                  }
                  if (toUpdate)
                  {
                    // Only 0 counts as success and brings a confirmation. The listed negative
                    // codes are logged, and any code without a case also leaves
                    // needToWriteFirmware false.
                    switch (updateFPMFirmware(worker, e, true))
                    {
                      case 0:
                        {
                          showInfoMeldung(ref worker, "FPM - ", Informessages.VABUSFirmwareUpdateOK, Globals.TypeMessageBox.Info);
                          needToWriteFirmware = true;
                          break;
                        }

                      case -1:
                        {
                          LoggingHandler.Instance.WriteToLog(new Log("Allgmeiner Fehler beim Updateder FPM", Globals.TypeMessageBox.Info), Globals.LogLevel.Warining);
                          needToWriteFirmware = false;
                          break;
                        }

                      case -2:
                        {
                          LoggingHandler.Instance.WriteToLog(new Log("Initialtelegramm konnte nicht erfolgreich geschrieben werden. FPM Update wurde abgebrochen", Globals.TypeMessageBox.Info), Globals.LogLevel.Info);
                          needToWriteFirmware = false;
                          break;
                        }
                      case -3:
                        {
                          LoggingHandler.Instance.WriteToLog(new Log("Geräte konnten nicht in Konfigmodus geschickt werden. FPM Update wurde abgebrochen", Globals.TypeMessageBox.Info), Globals.LogLevel.Info);
                          needToWriteFirmware = false;
                          break;
                        }
                      case -4:
                        {
                          LoggingHandler.Instance.WriteToLog(new Log("Druch einen Fehler hätte das FPM-Update wiederholt werden müssen. Der User hat den Vorgang abgebrochen. FPM Update wurde abgebrochen", Globals.TypeMessageBox.Info), Globals.LogLevel.Info);
                          needToWriteFirmware = false;
                          break;
                        }
                      case -5:
                        {
                          LoggingHandler.Instance.WriteToLog(new Log("FPM Update wurde erolgreich durchgeführt. Jedoch wurde nach Gerätereset nicht von jedem gerät ein Telegramm empfangen.", Globals.TypeMessageBox.Info), Globals.LogLevel.Info);
                          needToWriteFirmware = false;
                          break;
                        }
                      case -6:
                        {
                          LoggingHandler.Instance.WriteToLog(new Log("Fehler beim Öffnen der Datendatei.", Globals.TypeMessageBox.Info), Globals.LogLevel.Info);
                          needToWriteFirmware = false;
                          break;
                        }
                    }

                    // Every non-success result ends the worker silently, without disconnecting,
                    // and requests cancellation. After success the worker simply finishes.
                    if (!needToWriteFirmware)
                    {
                      beendeBGWorkerEinheitlichundSicherOhneDisconnectOhneNachricht(ref worker);
                      worker.CancelAsync();
                    }



                  }// to update
                  else
                  {
                    if (!foundATLeastOneFPM)
                    {
                      showInfoMeldung(ref worker, "FPM Update - ", Informessages.VABUSInfoFPMUpdateFPMNotFound, Globals.TypeMessageBox.Info);
                    }
                  }
                }
                catch (Exception ex)
                {
                  beendeBGWorkerEinheitlichundSicher(ref worker, Informessages.VABUSFPMUpdateUnerwarteterFehler, ref ex);
                  worker.CancelAsync();
                  LoggingHandler.Instance.WriteToLog(new Log(ex, ex.StackTrace, "Fehler bei updateFPMFirmware", Globals.TypeMessageBox.Error, false), Globals.LogLevel.Exception);
                  return;
                }
                break;
              }
          }

          // Marks the run as cancelled for RunWorkerCompleted when any path requested cancellation
          // and then reached this point instead of returning.
          if (worker.CancellationPending)
          {
            e.Cancel = true;
          }
        }
      }
      finally
      {
        // Runs after every path, including early returns and exceptions that escape DoWork.
        Process.GetCurrentProcess().PriorityClass = ProcessPriorityClass.Normal;
      }
    }

    /// <summary>
    /// ProgressChanged event of the Backgroundworker.
    /// Updates the configured progressbar.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void backgroundWorker1_ProgressChanged(Object sender, ProgressChangedEventArgs e)
    {
      // Raised on the thread that started the worker, so the view model can be updated directly
      // here. UserState may be null, a plain string that only sets the bar text, or a transfer
      // model that sets every field.
      ProgressbarViewModel.Value = (int)e.ProgressPercentage;
      if (e.UserState != null)
      {
        // The check matches exact types with GetType, so a subclass of either type is ignored.
        if (e.UserState.GetType().Equals(typeof(String)))
        {
          ProgressbarViewModel.BarText = (String)e.UserState;
        }
        if (e.UserState.GetType().Equals(typeof(CustomTransferModelFürProgessbarInfos)))
        {
          var received = (CustomTransferModelFürProgessbarInfos)e.UserState;
          ProgressbarViewModel.BarText = received.BarText;
          ProgressbarViewModel.Überschrift = received.Überschrift;
          ProgressbarViewModel.TextZeile1 = received.TextZeile1;
          ProgressbarViewModel.TextZeile2 = received.TextZeile2;
          ProgressbarViewModel.QuitProgress = received.QuitProgress;
          ProgressbarViewModel.AbbruchEnableDisable = received.AbbruchEnableDisable;
          ProgressbarViewModel.ErrorWindowDialogString = received.ErrorWindowDialogString;
          ProgressbarViewModel.ErrorWindowDialogStringUberschrift = received.ErrorWindowDialogStringUberschrift;
          ProgressbarViewModel.ShowErrorWindowDialog = received.ShowErrorWindowDialog;

          // A dialog request is shown right here. When the buttons or message type have no case,
          // dr stays OK.
          if (received.ShowErrorWindowDialog)
          {
            DialogResult dr = DialogResult.OK;

            switch (received.MessageBoxButtons)
            {
              case (MessageBoxButtons.OK):
                {
                  switch (received.MessageBoxType)
                  {

                    case (Globals.TypeMessageBox.Error):
                      {
                        dr = MessageController.ErrorBox(received.TransferException, received.ErrorWindowDialogString, false);
                        break;
                      }
                    case (Globals.TypeMessageBox.Warnung):
                      {
                        dr = MessageController.WarnBox(received.ErrorWindowDialogString);
                        break;
                      }
                    case (Globals.TypeMessageBox.Info):
                      {
                        dr = MessageController.InfoBoxasDialog(received.ErrorWindowDialogString);
                        break;
                      }
                  }
                  break;
                }
              case (MessageBoxButtons.YesNo):
                {
                  dr = MessageController.DecicionBoxYesNo(received.ErrorWindowDialogString, received.ErrorWindowDialogStringUberschrift);
                  break;
                }
              case (MessageBoxButtons.OKCancel):
                {
                  dr = MessageController.DecicionBoxOKCancle(received.ErrorWindowDialogString, received.ErrorWindowDialogStringUberschrift);
                  break;
                }
            }
            // The dialog result goes back through Instance. It is stored before PauseBGWorker1 is
            // cleared, so code that waits on that flag reads the new result.
            Instance.InfoErrBoxResult = dr;
            Instance.PauseBGWorker1 = false;
          }

        }
      }
    }

    /// <summary>
    /// RunWorkerCompleted event of the Backgroundworker.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
    {
      ((CustomProgressBarWindow)myCustomProgressbar).Close();
      // e.Error is set only for exceptions that escape DoWork. Most job cases catch their own
      // exceptions and report them through their own message boxes.
      if (e.Error != null)
      {
        ((CustomProgressBarWindow)myCustomProgressbar).Close();
        MessageController.ErrorBox(e.Error.Message);

      }
      // sender is the worker that raised this event.
      BackgroundWorker worker = sender as BackgroundWorker;
      worker.CancelAsync();
    }


    #endregion
    #region public
    /// <summary>
    /// Funkion used to set the TAP Port Number.
    /// </summary>
    /// <param name="name">Name der COMPort</param>
    /// <returns>Sucess</returns>
    public bool SetComport(String name)
    {
      Log startLog = new Log(Globals.START, MethodBase.GetCurrentMethod(), Globals.TypeMessageBox.Info, name);
      LoggingHandler.Instance.WriteToLog(startLog, Globals.LogLevel.Info);
      // Choosing the default entry deselects the port: the number becomes -1, the name is still
      // saved as the recent port, an open connection is closed first, and the method returns
      // false.
      if (name == Settings.Default.comportDefault)
      {
        this._comportNumber = Convert.ToInt16(-1);
        Settings.Default.recentVABusPort = name;
        Settings.Default.Save();
        this.FullComPortName = name;
        if (this._istVerbunden)
        {
          closePortasDisconnect();
        }
        this._BusConnector.AXBusObject.CommPort = _comportNumber;
        this._istComportAusgewählt = false;
        return false;
      }

      // The pattern has a capturing group, and Regex.Split returns captured groups too. So "COM7"
      // splits into "", "7" and "", and b[1] is "7". A name like "USB0" does not match, so Split
      // returns just the name, the length check fails and the setting is left unsaved.
      System.Text.RegularExpressions.Regex rgx1 = new System.Text.RegularExpressions.Regex("^COM([0-9]+)$");
      var b = rgx1.Split(name);

      if (b.Length >= 2)
      {
        // Convert.ToInt16 throws OverflowException for numbers above 32767, for example
        // "COM40000".
        this._comportNumber = Convert.ToInt16(b[1]);
        Settings.Default.recentVABusPort = name;
        Settings.Default.Save();
        this.FullComPortName = name;
        this._BusConnector.AXBusObject.CommPort = _comportNumber;
        this._istComportAusgewählt = true;
        return true;
      }

      //Fehler
      {
        this._istComportAusgewählt = false;
        return false;
      }
    }

    /// <summary>
    /// Maps a port return code to the connection state: 0 means connected and any other value means
    /// disconnected. The result is _istVerbunden as left by the IstVerbunden setter, and closing
    /// calls this with -1 to mark the port as disconnected.
    /// </summary>
    private bool setIstVerbunden(int zahl)
    {

      if (zahl != 0)
      {
        IstVerbunden = false;
        return _istVerbunden;
      }
      if (zahl == 0)
      {
        IstVerbunden = true;
        return _istVerbunden;
      }
      return _istVerbunden;
    }



    /// <summary>
    /// Closes the com/tap port
    /// </summary>
    /// <returns>return code of closing the port, 0 -> Sucess</returns>
    public int closePortasDisconnect()
    {
      Log startLog = new Log(Globals.START, MethodBase.GetCurrentMethod(), Globals.TypeMessageBox.Info);
      LoggingHandler.Instance.WriteToLog(startLog, Globals.LogLevel.Info);
      // Config mode is left only while the device is still reachable, before the port is closed.
      if (IstVerbunden)
      {
        _BusConnector.ausConfigBenendenModusSetzen();
      }
      _portrückgabe = (ushort)_BusConnector.AXBusObject.ClosePort();
      // A non-zero close code leaves the connection state unchanged and is returned to the caller
      // as it is.
      if (_portrückgabe == 0) { setIstVerbunden(-1); }

      return _portrückgabe;
    }
    /// <summary>
    /// Reconnects the com/tap port
    /// </summary>
    /// <returns>return code of the port</returns>
    public int reconnectPort()
    {
      Log startLog = new Log(Globals.START, MethodBase.GetCurrentMethod(), Globals.TypeMessageBox.Info);
      LoggingHandler.Instance.WriteToLog(startLog, Globals.LogLevel.Info);
      // Closes without leaving config mode first. Connect then overwrites _portrückgabe when a
      // port is selected, so the returned value is the open code in that case and the close code
      // otherwise.
      _portrückgabe = (ushort)_BusConnector.AXBusObject.ClosePort();
      if (_portrückgabe == 0) { setIstVerbunden(-1); }
      this.Connect();
      return _portrückgabe;
    }

    /// <summary>
    /// Opens the com/tap port
    /// </summary>
    /// <returns>Sucess</returns>
    public bool openPortasConnect()
    {
      Log startLog = new Log(Globals.START, MethodBase.GetCurrentMethod(), Globals.TypeMessageBox.Info);
      LoggingHandler.Instance.WriteToLog(startLog, Globals.LogLevel.Info);
      var Successfullconnect = false;
      if (IstVerbunden)
      {

        // When already connected, the user is told so and the method returns true without
        // reopening the port.
        MessageController.InfoBoxasDialog(Informessages.VA16 + " " + _fullComPortName + " " + Informessages.VA16);

        return IstVerbunden;
      }
      else
      {
        // Returns false only when the open failed and no port is selected, because Connect has
        // already warned in that case. When the open fails with a port selected, the code goes on
        // and classifies _portrückgabe below.
        if (!Connect() && !_istComportAusgewählt) { return false; }
      }
      // The open code is classified against fixed values: two of them show a warning and return
      // false, 0 and four others count as connected, and the last four of those also show an info
      // box. Any other code brings a generic info box only if a port is selected, and returns
      // false.
      if (_portrückgabe == Convert.ToInt32((ushort)61441))
      {
        MessageController.WarnBox(Informessages.VA26 + " " + Informessages.VA9 + " " + GlobalHelpers.DecToHex((int)_portrückgabe));
      }
      else if (_portrückgabe == Convert.ToInt32((ushort)61445))
      {
        MessageController.WarnBox(Informessages.VA8 + " " + Informessages.VA9 + " " + GlobalHelpers.DecToHex((int)_portrückgabe));
      }
      else if (_portrückgabe == 0)
      {
        Successfullconnect = true;
      }
      else if (_portrückgabe == Convert.ToInt32((ushort)61442))
      {
        Successfullconnect = true;
        MessageController.InfoBoxasDialog(Informessages.VA11 + " " + Informessages.VA9 + " " + GlobalHelpers.DecToHex((int)_portrückgabe));
      }
      else if (_portrückgabe == Convert.ToInt32((ushort)61443))
      {
        Successfullconnect = true;
        MessageController.InfoBoxasDialog(Informessages.VA12 + " " + Informessages.VA9 + " " + GlobalHelpers.DecToHex((int)_portrückgabe));
      }
      else if (_portrückgabe == Convert.ToInt32((ushort)61444))
      {
        Successfullconnect = true;
        MessageController.InfoBoxasDialog(Informessages.VA13 + " " + Informessages.VA9 + " " + GlobalHelpers.DecToHex((int)_portrückgabe));
      }
      else if (_portrückgabe == Convert.ToInt32((ushort)61446))
      {
        Successfullconnect = true;
        MessageController.InfoBoxasDialog(Informessages.VA14 + " " + Informessages.VA9 + " " + GlobalHelpers.DecToHex((int)_portrückgabe));
      }
      else if (_istComportAusgewählt)
      {
        MessageController.InfoBoxasDialog(Informessages.VA15 + " " + Informessages.VA9 + " " + GlobalHelpers.DecToHex((int)_portrückgabe));
      }
      // Logs the final open code, whichever branch was taken.
      Log endLog = new Log(Globals.END, MethodBase.GetCurrentMethod(), Globals.TypeMessageBox.Info, _portrückgabe);
      LoggingHandler.Instance.WriteToLog(endLog, Globals.LogLevel.Info);
      return Successfullconnect;


    }
    #endregion

    #endregion
    #region connection
    /// <summary>
    /// Opens the selected port and records the state through setIstVerbunden, so the result is true
    /// only for return code 0. Without a selected port it shows a warning and leaves _portrückgabe
    /// unchanged.
    /// </summary>
    private bool Connect()
    {
      Log startLog = new Log(Globals.START, MethodBase.GetCurrentMethod(), Globals.TypeMessageBox.Info);
      LoggingHandler.Instance.WriteToLog(startLog, Globals.LogLevel.Info);
      if (this._istComportAusgewählt)
      {

        this._portrückgabe = (ushort)_BusConnector.AXBusObject.OpenPort();
        return setIstVerbunden(_portrückgabe);
      }
      else
      {
        MessageController.WarnBox(Informessages.VA18);
        return false;
      }

    }
    #endregion

    #region bgworkerstarting
    /// <summary>
    /// The order matters: the window is created, the worker is started, and then ShowDialog blocks
    /// the caller until RunWorkerCompleted closes the window. RunWorkerAsync throws
    /// InvalidOperationException if the worker is still busy with an earlier job.
    /// </summary>
    private void InitializeProgressbarAndBGWorkerKapsleCode(BGWorkerDataPassModel DatenÜbergabeModel)
    {
      initializeProgressBarWindow();
      this.ProgressBarBackGorundWorker.RunWorkerAsync(DatenÜbergabeModel);
      // The window is shown only if it is not loaded yet, so a window that is already open is
      // reused for this job.
      if (!((CustomProgressBarWindow)myCustomProgressbar).IsLoaded) { ((CustomProgressBarWindow)myCustomProgressbar).ShowDialog(); }
    }

    /// <summary>
    /// Does the same steps as InitializeProgressbarAndBGWorkerKapsleCode, written inline, for the
    /// device list job.
    /// </summary>
    public void leseGeräteListe()
    {
      initializeProgressBarWindow();
      BGWorkerDataPassModel übergabeModel = new BGWorkerDataPassModel(Globals.GBMethodType.R_GeräteListe);
      this.ProgressBarBackGorundWorker.RunWorkerAsync(übergabeModel);
      if (!((CustomProgressBarWindow)myCustomProgressbar).IsLoaded) { ((CustomProgressBarWindow)myCustomProgressbar).ShowDialog(); }
    }

    /// <summary>
    /// The search itself runs later in DoWork under Suche_DRM. This call returns only after the
    /// progress window is closed, or at once if the window was already loaded.
    /// </summary>
    public void SucheDRM()
    {
      BGWorkerDataPassModel übergabeModel = new BGWorkerDataPassModel(Globals.GBMethodType.Suche_DRM);
      InitializeProgressbarAndBGWorkerKapsleCode(übergabeModel);
    }
    #endregion
  }
}
