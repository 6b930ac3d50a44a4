/*
 * Starts bus operations for the DRM, RC, EC, ELM and FPM devices and handles the results of the
 * read operations. Each public method builds a BGWorkerDataPassModel tagged with a GBMethodType,
 * fills in the devices or values to transfer, and passes it to
 * InitializeProgressbarAndBGWorkerKapsleCode. The read methods then check the shared DoWorkAfterBB
 * flag. When it is set, they import the results into the temp project data under a wait cursor,
 * set a HOOK or CROSS status image on XMLProjectdataManager.Instance, and clear the flag again. EC
 * and FPM reads share the WasECRead and WasFPMRead flags, so the read that runs second compares
 * the finger entry count against the master FPM. SchreibeEC_FPM removes fingers marked as deleted
 * from the master FPM and re-reads it before starting the synchronisation worker.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.IO;
using ZalnoZo.Resources;
using ZalnoZo.Helpers;
using static ZalnoZo.Data.Globals;
using ZalnoZo.DataAccess;
using ZalnoZo.Model.Zutrittskontrolle.EC;
using ZalnoZo.Controller.VaBus.HelferDatenModels;
using ZalnoZo.ViewModel.Zutrittskontrolle;
using ZalnoZo.Model.Zutrittskontrolle.FMP;
using System.Windows.Controls;
using ZalnoZo.View.BusController;
using ZalnoZo.CustomControlls;
using ZalnoZo.ViewModel.BusController;

namespace ZalnoZo.Controller
{
    /// <summary>
    /// VABusController-Klasse zur Kapselung aller Funktionalitäten eines aktiven Bus Einguff
    /// </summary>
    public partial class VABusController : MainModelNotificationClass
    {
        #region Methods
        /// <summary>
        /// Interfacemethode zum lesen eines Digital-Relais-Moduld
        /// </summary>
        /// <param name="ausgewähltesDRM">Das auszulesende Digital-Relais-Modul</param>
        public void LeseDRM(DRMGeräte ausgewähltesDRM)
        {
            // The R_DRM tag selects the worker routine, and the module to read travels in
            // DRMGerätLesen of the same model.
            BGWorkerDataPassModel tempModel = new BGWorkerDataPassModel(GBMethodType.R_DRM);
            tempModel.DRMGerätLesen = ausgewähltesDRM;
            InitializeProgressbarAndBGWorkerKapsleCode(tempModel);
            // DoWorkAfterBB is read as soon as the worker call returns. When it is false, nothing
            // is imported and the DRM status image becomes CROSS.
            if (DoWorkAfterBB)
                try
                {
                    // The wait cursor covers only the file import. The finally block releases it
                    // whether the import returns or throws.
                    GlobalHelpers.setMouseCursorForDifferentThread();
                    // The boolean result of the import alone decides between HOOK and CROSS for
                    // the DRM read image.
                    if (InsertDataForDRMFromeFile())
                    { XMLProjectdataManager.Instance.DRMImage_R = BusactionImageAnzeige.HOOK; }
                    else
                    { XMLProjectdataManager.Instance.DRMImage_R = BusactionImageAnzeige.CROSS; }
                }
                finally
                {
                    GlobalHelpers.releaseMouseCursorForDifferentThread();
                }
            else
            { XMLProjectdataManager.Instance.DRMImage_R = BusactionImageAnzeige.CROSS; }
        }

        /// <summary>
        /// Soll nur im BGWorker aufgerufen werden !
        /// </summary>
        /// <returns></returns>
        private bool InsertDataForDRMFromeFile()
        {
            // The import only runs when both the header file and the data file exist. If either is
            // missing, nothing is written, yet the method still reaches the final return true.
            try
            {
                if (File.Exists(DRMHeaderFile_READ) && File.Exists(DRMDATAFILE_READ))
                {
                    // The header is written before the data. The data call also receives the
                    // header file path, start value 0 and SystemSprache.Deutschland.
                    schreibeDRMHeaderInformationAusDateiInProjekt(DRMHeaderFile_READ);
                    schreibeDRMDataInformationAusDateiInProjekt(DRMDATAFILE_READ, 0, SystemSprache.Deutschland, DRMHeaderFile_READ);
                    // ladeDRMSetup is called twice on the temp XML. If the default sorting loaded
                    // there is RationSelect.Third, it is set to RationSelect.First.
                    if (XMLProjectdataManager.Instance.ladeDRMSetup(XMLTypes.tempXML).Standardsortierung.Equals(RationSelect.Third))
                        XMLProjectdataManager.Instance.ladeDRMSetup(XMLTypes.tempXML).Standardsortierung = RationSelect.First;
                }
            }
            catch (Exception ex)
            {
                // Any exception from the import is shown in an error box, clears the flag and
                // returns false, so LeseDRM shows CROSS.
                MessageController.ErrorBox(ex, "", false);
                DoWorkAfterBB = false;
                return false;
            }
            // The flag is cleared on the success path too, so a later operation cannot reuse this
            // read's result.
            DoWorkAfterBB = false;
            return true;
        }

        /// <summary>
        /// Interfacemethode zum schreiben der angeschlossenen Digital-Relais-Module
        /// </summary>
        /// <param name="DRMGeräte">Liste aller anzuwählendernden Digital-Relais-Module</param>
        public void SchreibeDRM(List<DRMGeräte> DRMGeräte)
        {
            // The whole list of modules to write is handed to the worker in DRMGeräteSchreiben. No
            // result is evaluated here.
            BGWorkerDataPassModel tempModel = new BGWorkerDataPassModel(GBMethodType.W_DRM);
            tempModel.DRMGeräteSchreiben = DRMGeräte;
            InitializeProgressbarAndBGWorkerKapsleCode(tempModel);
        }

        /// <summary>
        /// Kapselt die Schaltprozedur zum lesen der Informationen eines angeschlossenen RC's
        /// </summary>
        public void LeseRC()
        {
            // The RC read needs no extra data in the model, only the R_RC tag.
            BGWorkerDataPassModel tempModel = new BGWorkerDataPassModel(GBMethodType.R_RC);
            InitializeProgressbarAndBGWorkerKapsleCode(tempModel);
            // Unlike LeseDRM and LeseEC, there is no else branch here, so RCImage_R keeps its old
            // value when DoWorkAfterBB is false.
            if (DoWorkAfterBB)
                try
                {
                    GlobalHelpers.setMouseCursorForDifferentThread();
                    try
                    {
                        // The RC list loaded from the temp XML is passed to the import, and its
                        // boolean result selects HOOK or CROSS.
                        if (insertRCInformationenAusDateiInProjekt(XMLProjectdataManager.Instance.ladeRCs(XMLTypes.tempXML)))
                        { XMLProjectdataManager.Instance.RCImage_R = BusactionImageAnzeige.HOOK; }
                        else
                        { XMLProjectdataManager.Instance.RCImage_R = BusactionImageAnzeige.CROSS; }
                        DoWorkAfterBB = false;
                    }
                    catch (Exception ex1)
                    {
                        // An exception during the import marks the RC read as CROSS and clears the
                        // flag. The early return still runs the outer finally, which releases the
                        // cursor.
                        XMLProjectdataManager.Instance.RCImage_R = BusactionImageAnzeige.CROSS;
                        DoWorkAfterBB = false;
                        return;
                    }
                }
                finally
                {
                    GlobalHelpers.releaseMouseCursorForDifferentThread();
                }
        }

        /// <summary>
        /// Interfacemethode zum programmieren der angeschlossenen RC's
        /// </summary>
        public void ProgrammiereRC()
        {
            // Starts the RC programming worker; no result is evaluated in this method.
            BGWorkerDataPassModel tempModel = new BGWorkerDataPassModel(GBMethodType.W_RC);
            InitializeProgressbarAndBGWorkerKapsleCode(tempModel);
        }

        
        /// <summary>
        /// Interfacemethode zum suchen einer bestehenden EC
        /// </summary>
        public void SucheEC()
        {
            // Starts the EC search worker with only the Suche_EC tag; nothing is read back here.
            BGWorkerDataPassModel tempModel = new BGWorkerDataPassModel(GBMethodType.Suche_EC);
            InitializeProgressbarAndBGWorkerKapsleCode(tempModel);
        }

        /// <summary>
        /// Kapselung zum lesen der Informationen einer angeschlossen EC
        /// </summary>
        public void LeseEC()
        {
            BGWorkerDataPassModel tempModel = new BGWorkerDataPassModel(GBMethodType.R_EC);
            // The synchro warning flag is cleared before the EC read starts, independent of the
            // read's outcome.
            DisplayEcFpmSynchroWarning = false;
            InitializeProgressbarAndBGWorkerKapsleCode(tempModel);
            if (DoWorkAfterBB)
                try
                {
                    GlobalHelpers.setMouseCursorForDifferentThread();
                    // Only a successful EC import sets the read flags and the HOOK image; a failed
                    // import only sets CROSS.
                    if (insertDataFromFileForEC())
                    {
                        // WasECRead is set before the check so that a later leseFPM sees the EC as
                        // read.
                        XMLProjectdataManager.Instance.WasECRead = true;
                        if (XMLProjectdataManager.Instance.WasFPMRead)
                        {
                            // The master FPM entry comes from the EC's FPM setup, and its
                            // TemplateIDs count is compared with the number of finger entries. For
                            // example, 12 entries against 10 template IDs logs an Info message and
                            // shows the dialog, leaving both flags true. With 12 and 12, both
                            // flags are cleared so the next pair of reads starts fresh.
                            FPMFingerDataEintrag tempFPMEntry = XMLProjectdataManager.Instance.ladeECFPMSetup(XMLTypes.tempXML).getMasterFPMID();
                            FPMEinträgeModel tempFPMEntryModel = XMLProjectdataManager.Instance.ladeFPMFingerEinträge(XMLTypes.tempXML);
                            if (tempFPMEntryModel.getNumerOfEnties() != tempFPMEntry.TemplateIDs.Count())
                            {
                                LoggingHandler.Instance.WriteToLog(new Log("Die Anzahl der vom EC gelesenen Fingereinträge stimmt nicht dem des gelesenen FPM überein.",
                                                                           ZalnoZo.Data.Globals.TypeMessageBox.Info), ZalnoZo.Data.Globals.LogLevel.Info);
                                MessageController.InfoBoxasDialogWithContinue(GlobalHelpers.buildSpecialFPMInfo());
                            }
                            else
                            {
                                XMLProjectdataManager.Instance.WasFPMRead = false;
                                XMLProjectdataManager.Instance.WasECRead = false;
                            }
                        }
                        else
                        {
                            FPMEinträgeModel tempFPMEntryModel = XMLProjectdataManager.Instance.ladeFPMFingerEinträge(XMLTypes.tempXML);
                            int anzahlEinträge = tempFPMEntryModel.getNumerOfEnties();                            
                            // Without a prior FPM read, only WasECRead stays set, and the
                            // comparison is left to the next leseFPM.
                            XMLProjectdataManager.Instance.WasECRead = true;

                        }                        
                        XMLProjectdataManager.Instance.ECImage_R = BusactionImageAnzeige.HOOK;
                    }
                    else
                    { XMLProjectdataManager.Instance.ECImage_R = BusactionImageAnzeige.CROSS; }
                }
                finally
                {
                    GlobalHelpers.releaseMouseCursorForDifferentThread();
                }
            else
            { XMLProjectdataManager.Instance.ECImage_R = BusactionImageAnzeige.CROSS; }
            // The flag is cleared on every path, including the one where the worker reported no
            // result.
            DoWorkAfterBB = false;
        }

        /// <summary>
        /// Kapselung zum starten der SchreibeEC Routine, es muss erst die Besonderheit der allgemeinen Daten in der EC überprüft werden, bevor die ELMs program–miert
        /// werden, deshalb diese Beschreibung mit ProcessSwitch.
        /// </summary>
        public void SchreibeEC()
        {
            // ProcessWithNextBusOperation is cleared before the setup write is started. The ELM
            // write is a separate call through SchreibeEC_ELM.
            ProcessWithNextBusOperation = false;
            SchreibeEC_Setup();
        }

        /// <summary>
        /// Interfacemethode zum schreiben der allgemeinen Daten in der EC
        /// </summary>
        public void SchreibeEC_Setup()
        {
            BGWorkerDataPassModel tempModel = new BGWorkerDataPassModel(GBMethodType.W_ECSetup);
            // Starts only the W_ECSetup worker; no status image is set here.
            InitializeProgressbarAndBGWorkerKapsleCode(tempModel);
        }

        /// <summary>
        /// Interfacemethode zum schreiben der ELMs in der EC
        /// </summary>
        public void SchreibeEC_ELM()
        {
            // Starts the worker that writes the ELMs into the EC.
            BGWorkerDataPassModel tempModel = new BGWorkerDataPassModel(GBMethodType.W_ECELM);           
            InitializeProgressbarAndBGWorkerKapsleCode(tempModel); 
        }


        /// <summary>
        /// Kapselung zum suchen der bestehenden ELMS an der EC 
        /// </summary>
        public void sucheELM()
        {
            // Starts the ELM search worker at the EC with only the Suche_ELM tag.
            BGWorkerDataPassModel tempModel = new BGWorkerDataPassModel(GBMethodType.Suche_ELM);
            InitializeProgressbarAndBGWorkerKapsleCode(tempModel);
        }
  

        /// <summary>
        /// Interfacemethode zum auslesen der vorhandenen FPM-Türenzahl
        /// </summary>
        public int[] sucheFPM()
        {
            // No array is given to the model here, so the returned value is whatever the worker
            // stores in IntArrayToTransFer of this same instance.
            BGWorkerDataPassModel tempModel = new BGWorkerDataPassModel(GBMethodType.Suche_FPM);
            InitializeProgressbarAndBGWorkerKapsleCode(tempModel);
            return tempModel.IntArrayToTransFer;
        }

        /// <summary>
        /// Interfacemethode zum auslesen eines FPM's
        /// 
        /// ACHTUNG diese Methode dient auch zur Synchronisation nach einer Zt-Software Schreibaktion FPM, hierbei werden allerdings bereits alle FPM's durchgegangen
        /// und die ECDBFingerMitFPMKartenIDSynchro() Methode auch direkt mit aufgerufen
        /// </summary>
        /// <param name="selectedFPM">Das auszulesende FPM</param>
        public void leseFPM(FPMGeräte selectedFPM)
        {
            // The FPM to read travels in FPMGerätLesenOrderSchreiben, the same field the reset and
            // write paths use.
            BGWorkerDataPassModel tempModel = new BGWorkerDataPassModel(GBMethodType.R_ECFPM);
            tempModel.FPMGerätLesenOrderSchreiben = selectedFPM;
            InitializeProgressbarAndBGWorkerKapsleCode(tempModel);
            if (DoWorkAfterBB)
                try
                {
                    GlobalHelpers.setMouseCursorForDifferentThread();
                    // Success of the FPM read is decided by the EC-DB-finger to FPM-card-ID
                    // synchronisation after the worker run, not by the worker flag alone.
                    if (GlobalHelpers.ECDBFingerMitFPMKartenIDSynchro())
                    {
                        // This mirrors LeseEC: WasFPMRead is set first, and if the EC was already
                        // read, the entry count is compared with the master's TemplateIDs. A
                        // mismatch shows the dialog and keeps both flags, while a match clears
                        // both.
                        XMLProjectdataManager.Instance.WasFPMRead = true;
                        if (XMLProjectdataManager.Instance.WasECRead)
                        {
                            FPMFingerDataEintrag tempFPMEntry = XMLProjectdataManager.Instance.ladeECFPMSetup(XMLTypes.tempXML).getMasterFPMID();
                            FPMEinträgeModel tempFPMEntryModel = XMLProjectdataManager.Instance.ladeFPMFingerEinträge(XMLTypes.tempXML);
                            if (tempFPMEntryModel.getNumerOfEnties() != tempFPMEntry.TemplateIDs.Count())
                            {
                                LoggingHandler.Instance.WriteToLog(new Log("Die Anzahl der vom EC gelesenen Fingereinträge stimmt nicht dem des gelesenen FPM überein.",
                                                                           ZalnoZo.Data.Globals.TypeMessageBox.Info), ZalnoZo.Data.Globals.LogLevel.Info);
                                MessageController.InfoBoxasDialogWithContinue(GlobalHelpers.buildSpecialFPMInfo());
                            }
                            else
                            {
                                XMLProjectdataManager.Instance.WasFPMRead = false;
                                XMLProjectdataManager.Instance.WasECRead = false;
                            }
                        }
                        else
                        {
                            XMLProjectdataManager.Instance.WasFPMRead = true;
                        }
                        
                        // The HOOK image is set after the flag handling, whichever branch was
                        // taken.
                        XMLProjectdataManager.Instance.FPMImage_R = BusactionImageAnzeige.HOOK;
                    }
                    else
                    { XMLProjectdataManager.Instance.FPMImage_R = BusactionImageAnzeige.CROSS; }
                }
                finally
                {
                    GlobalHelpers.releaseMouseCursorForDifferentThread();
                }
            else
            { XMLProjectdataManager.Instance.FPMImage_R = BusactionImageAnzeige.CROSS; }
            // The flag is cleared on every path, so this also holds when leseFPM is called from
            // inside SchreibeEC_FPM.
            DoWorkAfterBB = false;
        }

        /// <summary>
        /// Interfacemethode zum updaten der FPM-Firmware
        /// </summary>
        /// <param name="firmwaredatei">Zu verwendende Firmware</param>
        /// <param name="initialwerte"></param>
        /// <param name="initialwerteString"></param>
        public void updateFPMFirmware(string firmwaredatei, int[] initialwerte, string[] initialwerteString)
        {
            // The initial values go in the int and string arrays of the model, and the firmware
            // file path goes in FileName.
            BGWorkerDataPassModel tempModel = new BGWorkerDataPassModel(GBMethodType.Update_FPM);
            tempModel.IntArrayToTransFer = initialwerte;
            tempModel.StringArrayToTransFer = initialwerteString;
            tempModel.FileName = firmwaredatei;
            InitializeProgressbarAndBGWorkerKapsleCode(tempModel);
        }

        /// <summary>
        /// Interfacemethode zum starten der Synchronisation von EC-FPM, dabei werden allgemeine Daten der EC zur Synchro herangezogen.
        /// </summary>
        public void SchreibeEC_FPM()
        {
            // The sync model is created up front, but its worker only starts after the master FPM
            // checks below have passed.
            BGWorkerDataPassModel tempModel = new BGWorkerDataPassModel(GBMethodType.W_FPMSync);
            FPMSetupModel tempFPMModelEC = XMLProjectdataManager.Instance.ladeECFPMSetup(XMLTypes.tempXML);
            FPMFingerDataEintrag tempMasterFPM = tempFPMModelEC.getMasterFPMID();
            // Without a master FPM in the EC setup, the method shows an info dialog, logs an
            // error, sets the sync image to CROSS and returns without starting any worker.
            if (tempMasterFPM != null)
            {
                CustomMessageBox ResultMsgBox = new CustomMessageBox();
                try
                {
                    FPMEinträgeModel tempFPMEntryModel = XMLProjectdataManager.Instance.ladeFPMFingerEinträge(XMLTypes.tempXML);
                    // Collects the finger numbers of entries marked as deleted, which decide
                    // whether the master FPM needs cleaning before the sync.
                    int[] tempMarkedFPMDeleted = tempFPMEntryModel.getMarkedAsDeletedFinger_FingerNumbers();

                    List<int> tempMarkedFPM = tempMarkedFPMDeleted.ToList<int>();
                    // Only when at least one finger is marked deleted are the templates removed
                    // from the master and the master re-read. With none marked, the code goes
                    // straight to the sync worker.
                    if (tempMarkedFPM.Count > 0)
                    {
                        // MasterFPM zum löschen holen.  Nicht nötig, bereits MasterFPM bekannt
                        string NewMasterFPM = "FPM" + tempFPMModelEC.getMasterFPMID().FPMTürNr;
                        // The enum name is built from "FPM" plus the master's door number, so door
                        // number 2 gives "FPM2". Enum.Parse throws ArgumentException if FPMGeräte
                        // has no member of that name.
                        FPMGeräte tempMasterFPMAsEnum = (FPMGeräte)Enum.Parse(typeof(FPMGeräte), NewMasterFPM);
                        // return ist irrelevant, davor folgt bereits der zu löschenden Eintrag ausgewertet
                        löscheFingerTemplatesFromFPMundSynMitList_OhneBG(tempMasterFPMAsEnum); 
                        ResultMsgBox = null;
                        // The master's bus address comes from getFPMAdress and is cast to a byte
                        // for the connection check.
                        if (_BusConnector.checkIfDeviceIsConnected((byte)GlobalHelpers.getFPMAdress(tempMasterFPMAsEnum)))//Sicherheitshalber Überprüfung ob MasterFPM überhaupt zugeschaltet ist.                                                                                                                                    
                        {
                            // leseFPM runs its own worker and clears DoWorkAfterBB before the sync
                            // worker below is started.
                            leseFPM(tempMasterFPMAsEnum); //wurde im Thread selbst die Synchro vorgenommen
                        }
                        else
                        {
                            // A master that is not connected ends the method before the sync
                            // worker starts, with an info dialog, an error log entry and a CROSS
                            // sync image.
                            MessageController.InfoBoxasDialog(Informessages.VABUSWRITEFPMNoMasterFPMTitle + Informessages.VA2 + Environment.NewLine + Informessages.FPMSyncKeinMaster);
                            LoggingHandler.Instance.WriteToLog(new Log("Fehler bei FPMWrite: Kein MasterFPM", TypeMessageBox.Error, false), LogLevel.Exception);
                            XMLProjectdataManager.Instance.FPMSyncImage_W = BusactionImageAnzeige.CROSS;
                            return;

                        }
                    }
                }
                finally
                {
                    
                }
            }
            else
            {
                MessageController.InfoBoxasDialog(ZalnoZo.Resources.Informessages.FPMSyncKeinMaster);
                LoggingHandler.Instance.WriteToLog(new Log("Fehler bei FPMWrite: Kein MasterFPM", TypeMessageBox.Error, false), LogLevel.Exception);
                XMLProjectdataManager.Instance.FPMSyncImage_W = BusactionImageAnzeige.CROSS;
                return;
            }
            // From here on, the master is known and, when needed, has been cleaned, so the
            // W_FPMSync worker is started.
            InitializeProgressbarAndBGWorkerKapsleCode(tempModel);
            if (DoWorkAfterBB)
                try
                {
                    GlobalHelpers.setMouseCursorForDifferentThread();
                    // Die Finger sind bereits alle nun auf bestätigt
                    XMLProjectdataManager.Instance.ladeFPMFingerEinträge(XMLTypes.tempXML).setAllEntryToBestätigt();

                    // jetzt mit dem resetten des FPMDataConfig mit der MasterFPM daten
                    FPMSetupModel tempSetupModel = XMLProjectdataManager.Instance.ladeECFPMSetup(XMLTypes.tempXML);
                    // After a successful sync, all finger entries are set to confirmed, and the
                    // FPM data config of the connected FPMs is overwritten with the master's data,
                    // with false as the argument.
                    tempSetupModel.getFPMDataConfigForConnectedFPMSAndOverrideThemWithMaster(false);

                    // Only this success path clears the flag. When the worker reports no result,
                    // the whole block is skipped and FPMSyncImage_W is not set in this method.
                    DoWorkAfterBB = false;
                }
                finally
                {
                    // The synchro warning flag is only cleared when the sync worker reported a
                    // result, because this finally belongs to the try inside the if.
                    DisplayEcFpmSynchroWarning = false;
                    GlobalHelpers.releaseMouseCursorForDifferentThread();
                }
        }
	
        /// <summary>
        /// Interfacemethode zum schreiben eines neuen FPM's
        /// </summary>
        /// <param name="selectedFPMs">Die zu verwendenden FPMs</param>
        public void Schreibe_FPM(List<FPMGeräte> selectedFPMs)
        {
            BGWorkerDataPassModel tempModel = new BGWorkerDataPassModel(GBMethodType.W_FPM);
            FPMSetupModel tempFPMModelEC = XMLProjectdataManager.Instance.ladeECFPMSetup(XMLTypes.tempXML);
            // The list of FPMs to write is handed to the worker in FPMGeräteSchreiben.
            tempModel.FPMGeräteSchreiben = selectedFPMs;
            InitializeProgressbarAndBGWorkerKapsleCode(tempModel);
        }
        #endregion

        /// <summary>
        /// Shows the ResetFPMGeräteAuswahl window modally; ShowDialog returns only once that window
        /// is closed.
        /// </summary>
        public void ResetToDefault_FPM_PreSelectDialog()
        {
            ResetFPMGeräteAuswahl tempFactoryReset = new ResetFPMGeräteAuswahl();
            tempFactoryReset.ShowDialog();
        }
        public void ResetToDefault_FPM(FPMGeräte selectedFPM)
        {
            // Starts the Reset_FPMs worker for one FPM, passed in FPMGerätLesenOrderSchreiben; no
            // result is evaluated here.
            BGWorkerDataPassModel tempModel = new BGWorkerDataPassModel(GBMethodType.Reset_FPMs);
            tempModel.FPMGerätLesenOrderSchreiben = selectedFPM;
            InitializeProgressbarAndBGWorkerKapsleCode(tempModel);
        }
    }
}
