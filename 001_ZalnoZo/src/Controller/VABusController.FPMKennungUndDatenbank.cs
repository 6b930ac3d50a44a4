/*
 * Reads and maintains settings of an FPM device on the bus by sending short request telegrams
 * through _BusConnector and checking the replies. Every method first calls
 * _BusConnector.inConfigModusSetzen(false) and sends nothing on the bus if that call returns
 * false. A request is the target address byte, a command byte and the PC address byte, with one
 * extra byte for the user count. It is sent with SendAndWaitForReceive and counts as answered only
 * when both SendStatus and ReceiveStatus are 0; reply fields are then read from
 * AXBusObject.ReceivedTeleBytes. The BackgroundWorker variants take their target from the
 * BGWorkerDataPassModel in e.Argument and report progress through the shared
 * RCSpeicherzellenAuslesen_PGB_Info field. The identifier check compares the read value with the
 * one in the tempXML FPMSetupModel and, on a mismatch, informs the user or asks whether to
 * continue.
 */
using System;
using System.ComponentModel;
using Tallavel.Vabus.Interfaces;
using ZalnoZo.Model.Zutrittskontrolle.FMP;
using ZalnoZo.ViewModel.Zutrittskontrolle;



namespace ZalnoZo.Controller
{
    using ZalnoZo.Controller.VaBus;
    using ZalnoZo.Controller.VaBus.HelferDatenModels;
    using ZalnoZo.Data;
    using ZalnoZo.DataAccess;
    using ZalnoZo.Helpers;
    using ZalnoZo.Helpers.Datatypes;
    using ZalnoZo.Resources;
    using ZalnoZo.ViewModel;
    /// <summary>
    /// This Controller class is for manipulating the underlying model and updating the view.
    /// </summary>
    public partial class VABusController:MainModelNotificationClass
    {

        #region Zutrittskontrollfunktionen

        /// <summary>
        /// Reads the identifier of one FPM and returns whether the caller may go on. The result is
        /// true when the project setup has not been read yet or when its stored hex identifier
        /// equals the read one. On a mismatch the result depends on kennzifferLeseArt, the user
        /// mode and the user's answer. The result is false when config mode cannot be set.
        /// </summary>
        public bool readFPMKennungAndCheckIfItIsMasterFPM_OHNEBG(Globals.FPMGeräte fpmZumAuslesen,Globals.FPMKennzifferLeseArt kennzifferLeseArt,bool isFPMReadYet)
        {       
            // getFPMAdress maps the device enum to its bus address, which becomes the first
            // telegram byte after the cast to byte.
            var adress = GlobalHelpers.getFPMAdress(fpmZumAuslesen);
            var RückGabewert = false;
            // Stays 0 if no valid reply arrives before the retry limit, and the comparison below
            // then works with DecToHex(0).
            int kennzifferNummer = 0;
          
            if (_BusConnector.inConfigModusSetzen(false))
            {


                try
                {
                    // Passed by ref only to doWhileRepeterStopDecistionMeldung, so the retry limit
                    // check below depends on what that helper does with it.
                    int iterator = 0;

                    bool weiter = true;
                    string resultMsgBox = "";
                    do
                    {
                        
                        resultMsgBox = "";

                        SendTelegramReturn telereturn = new SendTelegramReturn();


                        int finalAdresse = adress;
                        // Request layout: target address, command 0x02 (read identifier), then the
                        // PC address from the connector.
                        byte[] tele = { (byte)finalAdresse, 0x02, (byte)_BusConnector.PCAddress};
                        SendAndReceiveReturn returnAR = _BusConnector.SendAndWaitForReceive(tele, Globals.FPMReadKennung);

                        // Both statuses must be 0; any other value sends the loop into the retry
                        // branch, with no partial parsing of the reply.
                        if (returnAR.SendStatus == 0 && returnAR.ReceiveStatus == 0)
                        {
                            // The identifier sits in reply bytes 12, 13 and 14;
                            // extractFPMKennungVon3Bytes combines them into kennzifferNummer by
                            // ref.
                            GlobalHelpers.extractFPMKennungVon3Bytes(ref kennzifferNummer, (byte)_BusConnector.AXBusObject.ReceivedTeleBytes[12], (byte)_BusConnector.AXBusObject.ReceivedTeleBytes[13], (byte)_BusConnector.AXBusObject.ReceivedTeleBytes[14]);
                            weiter = false;
                        }
                        else
                        {
                            // Once iterator exceeds initMaxRetry the loop ends without any
                            // message, and kennzifferNummer keeps its last value.
                            if (iterator > this.initMaxRetry)
                            {

                                weiter = false;


                            }
                            else
                            {
                                // The message text goes by ref to the helper together with
                                // VABUSRCREAD6; the helper sets weiter by ref and so decides
                                // whether another attempt is made.
                                resultMsgBox = Informessages.VABUSREADFPMKEnnzifferFehler;
                                doWhileRepeterStopDecistionMeldung(ref iterator, ref weiter, ref resultMsgBox,Informessages.VABUSRCREAD6);
                                // Pulls telegrams still pending on the bus, within
                                // Globals.PullTeleInTime, before the request is sent again.
                                Instance.BusConnector.pullAllTelegrammsLeft(Globals.PullTeleInTime);

                            }
                        }

                    } while (weiter);

                    // The reference identifier and the FPMForProjectReadYet flag both come from
                    // the setup loaded from the tempXML project data.
                    FPMSetupModel fpmsetup = XMLProjectdataManager.Instance.ladeECFPMSetup(Globals.XMLTypes.tempXML);

                    isFPMReadYet = fpmsetup.FPMForProjectReadYet;

                    // Without a previously read identifier there is nothing to compare against, so
                    // the else branch below returns true.
                    if (fpmsetup.FPMForProjectReadYet)
                    {                
                        // Both sides are compared as hex strings, the read number being converted
                        // with DecToHex.
                        if (fpmsetup.FPMKennziffer_AlsHex != GlobalHelpers.DecToHex(kennzifferNummer))
                        {
                            // Only the three listed read modes are handled; any other value leaves
                            // RückGabewert false.
                            switch (kennzifferLeseArt)
                            {
                                case Globals.FPMKennzifferLeseArt.fingerEinlesen:

                                    // Only expert users can be offered a Yes/No choice here; all
                                    // other users only see an info box, and the result is false.
                                    if (BRIVOTO64LifeCircleManager.Instance.CurrentUser == Globals.UserMode.Expert)
                                    {

                                        var gelsenesKennziffer1 = GlobalHelpers.DecToHex(kennzifferNummer);
                                        
                                        // If the read value equals Globals.DefaultFPMKennziffer,
                                        // even an expert gets no choice, only an info box, and the
                                        // result is false.
                                        if (gelsenesKennziffer1 != Globals.DefaultFPMKennziffer)
                                        {
                                            // The dialog lists the stored and the read identifier;
                                            // only Yes makes the method return true.
                                            var result= MessageController.DecicionBoxYesNo(Informessages.VABUSKennzifferLesenFürFingerEinlesen + Environment.NewLine + Environment.NewLine 
                                                + Informessages.VABUSKennzifferAnweisungenFürBenutzer1 + Environment.NewLine + Environment.NewLine + Informessages.VABUSAktuellKennzifferString + ": " + fpmsetup.FPMKennziffer_AlsHex + Environment.NewLine + Informessages.VABUSGelesenKennzifferString + ": "
                                                + GlobalHelpers.DecToHex(kennzifferNummer) + Environment.NewLine + Informessages.WollenSieFortFahrenString, "FPM");

                                            if (result.Equals(System.Windows.Forms.DialogResult.Yes))
                                            {
                                                RückGabewert = true;
                                            }
                                            else
                                            {
                                                RückGabewert = false;
                                            }

                                        }
                                        else
                                        {
                                            var outputMSGBox1 = new System.Text.StringBuilder(Informessages.VABUSGelesenKennzifferString);
                                            outputMSGBox1.Append(":");
                                            outputMSGBox1.Append(GlobalHelpers.DecToHex(kennzifferNummer));
                                            outputMSGBox1.Append(Environment.NewLine);
                                            outputMSGBox1.Append(Informessages.VABUSOutPutTextFPMNoSynch);
                                            // DisplayEcFpmSynchroWarning only adds the
                                            // default-index line to the message and does not
                                            // change the result.
                                            if (DisplayEcFpmSynchroWarning)
                                            {
                                                outputMSGBox1.Append(Environment.NewLine);
                                                outputMSGBox1.Append(Informessages.VABUSDefaultIndexNumer);
                                            }
                                            MessageController.InfoBoxasDialog(outputMSGBox1.ToString());

                                            RückGabewert = false;
                                        }

                                    }

                                    else
                                    {


                                        // Both branches for non-expert users return false; they
                                        // differ only in whether the default-index line can be
                                        // appended.
                                        if (GlobalHelpers.DecToHex(kennzifferNummer) != Globals.DefaultFPMKennziffer)
                                        {
                                            MessageController.InfoBoxasDialog(Informessages.FingereinlesenUnterschied + Environment.NewLine + Informessages.VABUSOutPutTextFPMNoSynch);

                                            RückGabewert = false;
                                        }
                                        else
                                        {
                                            var outputMSGBox = new System.Text.StringBuilder(Informessages.FingereinlesenUnterschied);
                                            outputMSGBox.Append(Environment.NewLine);
                                            outputMSGBox.Append(Informessages.VABUSOutPutTextFPMNoSynch);
                                            if (DisplayEcFpmSynchroWarning)
                                            {
                                                outputMSGBox.Append(Environment.NewLine);
                                                outputMSGBox.Append(Informessages.VABUSDefaultIndexNumer);
                                            }
                                            MessageController.InfoBoxasDialog(outputMSGBox.ToString());

                                            RückGabewert = false;
                                        }

                                    }
                                    break;
                                // Single write: the user sees the stored and read identifiers; Yes
                                // gives true, any other answer leaves false.
                                case Globals.FPMKennzifferLeseArt.einzelschreiben:

                                   var result1=MessageController.DecicionBoxYesNo(Informessages.VABUSKennzifferLesenFürFPMSchreiben + Environment.NewLine + Environment.NewLine + Informessages.VABUSKennzifferAnweisungenFürBenutzer1 + Environment.NewLine + Environment.NewLine + Informessages.VABUSAktuellKennzifferString + ": " + fpmsetup.FPMKennziffer_AlsHex + Environment.NewLine + Informessages.VABUSGelesenKennzifferString + ": "
                                                     + GlobalHelpers.DecToHex(kennzifferNummer) + Environment.NewLine + Informessages.WollenSieFortFahrenString, "FPM");

                                    if (result1.Equals(System.Windows.Forms.DialogResult.Yes))
                                    {
                                        RückGabewert = true;
                                    }
                                    break;

                                // Full synchronisation: same dialog pattern with the sync text;
                                // only Yes gives true.
                                case Globals.FPMKennzifferLeseArt.allSync:

                                    var result2= MessageController.DecicionBoxYesNo(Informessages.VABUSKennzifferLesenFürFPMSync + Environment.NewLine + Environment.NewLine + Informessages.VABUSKennzifferAnweisungenFürBenutzer1 + Environment.NewLine + Environment.NewLine + Informessages.VABUSAktuellKennzifferString + ": " + fpmsetup.FPMKennziffer_AlsHex + Environment.NewLine + Informessages.VABUSGelesenKennzifferString + ": "
                                                    + GlobalHelpers.DecToHex(kennzifferNummer) + Environment.NewLine + Informessages.WollenSieFortFahrenString, "FPM");

                                    if (result2.Equals(System.Windows.Forms.DialogResult.Yes))
                                    {
                                        RückGabewert = true;
                                    }

                                    break;
                            }
                        }
                        else
                        {
                            // Identifiers match, so the method returns true without any dialog.
                            RückGabewert = true;
                        }
                    }
                    else
                    {
                        RückGabewert = true;
                    }

                               }
                catch (Exception ex)
                {
                    // Exceptions from sending, loading the XML setup or the dialogs are passed on
                    // to the caller.
                    throw ex;
                }
                return RückGabewert;
            }
            // Config mode could not be set: no telegram is sent and false is returned.
            return RückGabewert;
        }


        /// <summary>
        /// Reads the FPM's threshold values on a BackgroundWorker and hands them back through the
        /// ref parameters. On a valid reply it marks this module's setup entry as master database
        /// and returns true. It returns false when config mode fails, the send fails, or the user
        /// declines a retry. The ref parameters are only written on a valid 0x5F reply.
        /// </summary>
        private bool readFPMSecurtyBQAndMinutien(BackgroundWorker worker, DoWorkEventArgs e, bool endAfterFinisch,ref bool MasterDB,ref int MinBQEnroll,ref int MinBQIdent,ref int MinMinEnroll,ref int MinMinIdent, ref double SliderIndex)
        {
           LoggingHandler.Instance.WriteToLog(new Log(Globals.START, System.Reflection.MethodBase.GetCurrentMethod(), Globals.TypeMessageBox.Info, endAfterFinisch), Globals.LogLevel.Info);
            var rückgabe = false;

            // The as cast yields null when e.Argument is not a BGWorkerDataPassModel, and the next
            // line would then throw a NullReferenceException.
            var parameter = e.Argument as BGWorkerDataPassModel;

            var adress = GlobalHelpers.getFPMAdress(parameter.FPMGerätLesenOrderSchreiben);


            

            // A fresh progress object replaces the shared field on every call; it is the object
            // passed to ReportProgress below.
            RCSpeicherzellenAuslesen_PGB_Info = new CustomTransferModelFürProgessbarInfos {BarText=""};

            RCSpeicherzellenAuslesen_PGB_Info.Überschrift = Informessages.VABUSFPMREAD2;
            RCSpeicherzellenAuslesen_PGB_Info.TextZeile1 =Informessages.VABUSREADFPMBQSecMin + ""; ;
            RCSpeicherzellenAuslesen_PGB_Info.TextZeile2 = Informessages.FPMString + " " + GlobalHelpers.DecToHex(adress); ;




            // The "Ende" command calls cancelBGWorker with this worker, its event args and the
            // connector.
            RCSpeicherzellenAuslesen_PGB_Info.QuitProgress= new CommandViewModel("Ende",
                    new RelayCommand(param =>
                    {
                        cancelBGWorker(worker, e, this._BusConnector);
                    }));

            
            if (_BusConnector.inConfigModusSetzen(false))
                {


                try
                {
                    int iterator = 0;

                    bool weiter = true;
                    string resultMsgBox = "";

                    do
                    {
                      

                        resultMsgBox = "";
                        SendTelegramReturn telereturn = new SendTelegramReturn();
                        

                        int finalAdresse = adress ;

                      
                        // The progress value is computed from the single address and address + 1,
                        // so it is identical on every retry.
                        RCSpeicherzellenAuslesen_PGB_Info.Progress = GlobalHelpers.ProgressbarPercentageRechner(finalAdresse, finalAdresse + 1, 0);


                        RCSpeicherzellenAuslesen_PGB_Info.BarText = Informessages.ADRESSE + ": " + GlobalHelpers.DecToHex(finalAdresse);
                        worker.ReportProgress(Convert.ToInt32(RCSpeicherzellenAuslesen_PGB_Info.Progress), RCSpeicherzellenAuslesen_PGB_Info);

                        int adresse = adress ;
                        // Command 0x5E requests the threshold values; a valid answer carries 0x5F
                        // as its command byte.
                        byte[] tele = { (byte)adresse, 0x5E, (byte)_BusConnector.PCAddress};

                        SendAndReceiveReturn returnAR = _BusConnector.SendAndWaitForReceive(tele, Globals.FPMLeseBGUndMin);
                        
                        if (returnAR.SendStatus == 0 && returnAR.ReceiveStatus == 0)
                        {
                            // Byte 1 of the received telegram is the reply command and decides
                            // between parsing and the retry message.
                            byte result = returnAR.ReceiveTelebytes[1];

                            
                            if (result == 0x5F)
                            {
                                FPMSetupModel fpmsetup = XMLProjectdataManager.Instance.ladeECFPMSetup(Globals.XMLTypes.tempXML);
                                
                                // Clears the master-database marks in the loaded setup before this
                                // module's entry is marked below.
                                fpmsetup.removeAllMasterDBSets();

                                // Setup IDs are one-based: the device enum value plus 1, so enum
                                // value 0 maps to ID 1.
                                FPMFingerDataEintrag fpmEintrag = fpmsetup.getFPMConfigFromID((Int32)parameter.FPMGerätLesenOrderSchreiben+ 1);

                                fpmEintrag.MasterDB = true;
                                MasterDB = true;




                                 // Reply byte mapping: 3 is enroll BQ, 4 is enroll minutiae, 5 is
                                 // ident BQ, 6 is ident minutiae; & 0xFF keeps each value in 0 to
                                 // 255.
                                 MinBQEnroll = _BusConnector.AXBusObject.ReceivedTeleBytes[3] & 0xFF;
                                 MinBQIdent = _BusConnector.AXBusObject.ReceivedTeleBytes[5] & 0xFF;
                                 MinMinEnroll = _BusConnector.AXBusObject.ReceivedTeleBytes[4] & 0xFF;
                                 MinMinIdent = _BusConnector.AXBusObject.ReceivedTeleBytes[6] & 0xFF;

                                 // Byte 7 is turned into a slider step: subtract 63,
                                 // integer-divide by 3, add 1. For example 63 gives 1, 66 gives 2,
                                 // 68 gives (5 / 3) + 1 = 2, and 93 gives 11.
                                 SliderIndex = (byte)(((_BusConnector.AXBusObject.ReceivedTeleBytes[7] & 0xFF)-63)/ 3)+ 1;

                                weiter = false;
                                rückgabe = true;

                                
                            }
                            else
                            {
                                
                                    // A wrong reply command builds a message with the expected
                                    // 0x5F and the received byte, which leads to the retry dialog
                                    // below.
                                    resultMsgBox = String.Format(System.Globalization.CultureInfo.InvariantCulture,
                                        Informessages.VABUSIncorrectAnswerTelegramm,0x5F, result);

                            }
                          
                        }
                        else
                        {
                            // The send error message includes a readable dump of the telegram that
                            // was sent.
                            resultMsgBox = Informessages.VABUS_SEND_ERROR_QUIT+ Environment.NewLine + GlobalHelpers.erstelleLesbareAusgabeEinesTelegramArraysFürFehlermeldung(tele,Globals.TelegrammSendeArt.gesendet);
                            rückgabe = false;
                        }

                        // The retry dialog is shown only while there is a message and iterator has
                        // not passed initMaxRetry.
                        if ((!string.IsNullOrEmpty(resultMsgBox)) && iterator <= this.initMaxRetry)
                        {

                            // This variant returns the user's decision instead of throwing; false
                            // stops the loop and makes the method return false.
                            bool decisionReturn = showInfoFehlerDecisionMeldungRepeatOhneException(ref iterator, ref weiter,
                                ref worker, "FPM - ", ref resultMsgBox,Informessages.VABUSRCREAD6);
                            _BusConnector.pullAllTelegrammsLeft(Globals.PullTeleInTime);


                            if (!decisionReturn)
                            {
                                weiter = decisionReturn;
                                rückgabe = decisionReturn;

                            }




                        }

                    } while (weiter);



                    // When true, the worker is ended here; when false it stays running for the
                    // caller's next step.
                    if (endAfterFinisch)
                    {
                       
                        beendeBGWorkerEinheitlichundSicherOhneDisconnect(ref worker);

                    }
                }
                catch (Exception ex)
                {


                    throw ex;
                }



            }
            else
            {
                rückgabe = false;
            }

           // The end log entry carries the result, including the false result after a failed
           // config mode switch.
           LoggingHandler.Instance.WriteToLog(new Log(Globals.END, System.Reflection.MethodBase.GetCurrentMethod(), Globals.TypeMessageBox.Info, rückgabe), Globals.LogLevel.Info);
            return rückgabe;   
        }

        /// <summary>
        /// Asks the FPM to compress its database on a BackgroundWorker, with command 0x71. Progress
        /// is reported through the shared progress object. Any send or receive failure throws at
        /// once instead of retrying.
        /// </summary>
        private void komprimiereFPMDatenBank(BackgroundWorker worker, DoWorkEventArgs e, bool endAfterFinisch)
        {
            LoggingHandler.Instance.WriteToLog(new Log(Globals.START, System.Reflection.MethodBase.GetCurrentMethod(), Globals.TypeMessageBox.Info, endAfterFinisch), Globals.LogLevel.Info);
            var parameter = e.Argument as BGWorkerDataPassModel;

            var adress = GlobalHelpers.getFPMAdress(parameter.FPMGerätLesenOrderSchreiben);



            // Replaces the shared progress object, as in the other worker methods, with the
            // compression text in the first line.
            RCSpeicherzellenAuslesen_PGB_Info = new CustomTransferModelFürProgessbarInfos {BarText=""};

            RCSpeicherzellenAuslesen_PGB_Info.Überschrift = Informessages.VABUSFPMREAD2;
            RCSpeicherzellenAuslesen_PGB_Info.TextZeile1 = Informessages.VABUSREADFPMKomprimiere + ""; ;
            RCSpeicherzellenAuslesen_PGB_Info.TextZeile2 = Informessages.FPMString + " " + GlobalHelpers.DecToHex(adress); ;




            RCSpeicherzellenAuslesen_PGB_Info.QuitProgress = new CommandViewModel("Ende",
                    new RelayCommand(param =>
                    {
                        cancelBGWorker(worker, e, this._BusConnector);
                    }));


            if (_BusConnector.inConfigModusSetzen(false))
            {


                try
                {
                    int iterator = 0;

                    bool weiter = true;
                    string resultMsgBox = "";

                    do
                    {
                        resultMsgBox = "";
                        SendTelegramReturn telereturn = new SendTelegramReturn();

                        int finalAdresse = adress;

                        RCSpeicherzellenAuslesen_PGB_Info.Progress = GlobalHelpers.ProgressbarPercentageRechner(finalAdresse, finalAdresse + 1, 0);

                        RCSpeicherzellenAuslesen_PGB_Info.BarText = Informessages.ADRESSE + ": " + GlobalHelpers.DecToHex(finalAdresse);
                        worker.ReportProgress(Convert.ToInt32(RCSpeicherzellenAuslesen_PGB_Info.Progress), RCSpeicherzellenAuslesen_PGB_Info);

                        int adresse = adress;
                        // Command 0x71 requests compression; only the send and receive statuses
                        // are checked, not the reply content.
                        byte[] tele = { (byte)adresse, 0x71, (byte)_BusConnector.PCAddress};

                        SendAndReceiveReturn returnAR = _BusConnector.SendAndWaitForReceive(tele, Globals.FPMKomrimiereDaten);

                        // Success ends the loop after the first answered request.
                        if (returnAR.SendStatus == 0 && returnAR.ReceiveStatus == 0)
                        {
                            weiter = false;

                        }
                        else
                        {
                            // A failed exchange throws with a readable dump of the sent telegram,
                            // so the loop makes no further attempt on this path.
                            throw new Exception(Informessages.VABUSFPMKomprimiereFehler + Environment.NewLine+GlobalHelpers.erstelleLesbareAusgabeEinesTelegramArraysFürFehlermeldung(tele,Globals.TelegrammSendeArt.gesendet));
                        }

                        if ((!string.IsNullOrEmpty(resultMsgBox)) && iterator <= this.initMaxRetry)
                        {
                            showInfoFehlerDecisionMeldungRepeat(ref iterator, ref weiter, ref worker, "FPM ", ref resultMsgBox,Informessages.VABUSRCREAD6);
                            _BusConnector.pullAllTelegrammsLeft(Globals.PullTeleInTime);
                        }

                    } while (weiter);
                    // The worker is ended here only when endAfterFinisch is true.
                    if (endAfterFinisch)
                    {
                        
                        beendeBGWorkerEinheitlichundSicherOhneDisconnect(ref worker);

                    }
                }
                catch (Exception ex)
                {


                    // Exceptions, including the one thrown for a failed exchange, go to the caller
                    // of this worker method.
                    throw ex;
                }



            
           }
            // The end is logged even when config mode could not be set; the method reports no
            // result to its caller.
            LoggingHandler.Instance.WriteToLog(new Log(Globals.END, System.Reflection.MethodBase.GetCurrentMethod(), Globals.TypeMessageBox.Info), Globals.LogLevel.Info);
        }
        /// <summary>
        /// Sends the compression command once, without a worker, progress or retry. ausgewähltesFPM
        /// is used directly as the bus address, without going through getFPMAdress. Returns true
        /// only when both send and receive statuses are 0.
        /// </summary>
        public bool komprimiereFPMDatenBank_OhneBG(int ausgewähltesFPM)
        {
            LoggingHandler.Instance.WriteToLog(new Log(Globals.START, System.Reflection.MethodBase.GetCurrentMethod(), Globals.TypeMessageBox.Info, ausgewähltesFPM), Globals.LogLevel.Info);

            var rückgabe = false;
            if (_BusConnector.inConfigModusSetzen(false))
            {
                try
                {

                  
                    SendTelegramReturn telereturn = new SendTelegramReturn();

                    int adresse = ausgewähltesFPM;
                    // Same three-byte 0x71 request as the worker variant, built from the given
                    // address.
                    byte[] tele = { (byte)adresse, 0x71, (byte)_BusConnector.PCAddress};

                    SendAndReceiveReturn returnAR = _BusConnector.SendAndWaitForReceive(tele, Globals.FPMKomrimiereDaten);

                    if (returnAR.SendStatus == 0 && returnAR.ReceiveStatus == 0)
                    {
                        rückgabe = true;


                    }
                    else
                    {
                        rückgabe = false;
                    }


                }
                catch (Exception ex)
                {
                    // Exceptions are shown in an error box and not rethrown; rückgabe keeps its
                    // value, so the method then returns false.
                    MessageController.ErrorBox(ex,Informessages.VABUSFPMREADDatabaseCompressError , true); 
                }

               



            }
            else
            {
                // Config mode could not be set, so nothing is sent.
                rückgabe = false;
            }
            LoggingHandler.Instance.WriteToLog(new Log(Globals.END, System.Reflection.MethodBase.GetCurrentMethod(), Globals.TypeMessageBox.Info, rückgabe), Globals.LogLevel.Info);
            return rückgabe;
            

        }
        /// <summary>
        /// Reads the number of users stored in the FPM on a BackgroundWorker and writes it to
        /// FPMMasterDBUsers of the tempXML setup. A wrong reply command leads to a retry dialog,
        /// while a failed exchange throws.
        /// </summary>
        private void ermittleFPMAnzahlDerUser(BackgroundWorker worker, DoWorkEventArgs e, bool endAfterFinisch)
        {
            LoggingHandler.Instance.WriteToLog(new Log(Globals.START, System.Reflection.MethodBase.GetCurrentMethod(), Globals.TypeMessageBox.Info, endAfterFinisch), Globals.LogLevel.Info);
            var parameter = e.Argument as BGWorkerDataPassModel;

            var adress = GlobalHelpers.getFPMAdress(parameter.FPMGerätLesenOrderSchreiben);

          
          // Filled by extractFPMUserVon3Bytes only on a valid 0x12 reply; otherwise nothing is
          // written to the setup.
          int anzahlUser= 0;


           

            // Replaces the shared progress object with the user-count text.
            RCSpeicherzellenAuslesen_PGB_Info = new CustomTransferModelFürProgessbarInfos { BarText = "" };

            RCSpeicherzellenAuslesen_PGB_Info.Überschrift =Informessages.VABUSFPMREAD2;
            RCSpeicherzellenAuslesen_PGB_Info.TextZeile1 = Informessages.VABUSREADFPMErmittleUserAnzahl + "";
            RCSpeicherzellenAuslesen_PGB_Info.TextZeile2 = Informessages.FPMString + " " + GlobalHelpers.DecToHex(adress); ;




            RCSpeicherzellenAuslesen_PGB_Info.QuitProgress = new CommandViewModel("Ende",
                    new RelayCommand(param =>
                    {
                        cancelBGWorker(worker, e, this._BusConnector);
                    }));


            if (_BusConnector.inConfigModusSetzen(false))
            {


                try
                {
                    int iterator = 0;

                    bool weiter = true;
                    string resultMsgBox = "";

                    do
                    {
                        resultMsgBox = "";
                        SendTelegramReturn telereturn = new SendTelegramReturn();
                        int finalAdresse = adress;

                        RCSpeicherzellenAuslesen_PGB_Info.Progress = GlobalHelpers.ProgressbarPercentageRechner(finalAdresse, finalAdresse + 1, 0);

                        RCSpeicherzellenAuslesen_PGB_Info.BarText = Informessages.ADRESSE + ": " + GlobalHelpers.DecToHex(finalAdresse);
                        worker.ReportProgress(Convert.ToInt32(RCSpeicherzellenAuslesen_PGB_Info.Progress), RCSpeicherzellenAuslesen_PGB_Info);

                        int adresse = adress;
                        // Four-byte request: address, command HexToDec("6") which is 6, PC
                        // address, then a fixed 0x03.
                        byte[] tele = { (byte)adresse, (byte) GlobalHelpers.HexToDec("6"), (byte)_BusConnector.PCAddress, 0x03};

                        SendAndReceiveReturn returnAR = _BusConnector.SendAndWaitForReceive(tele, Globals.FPMErmittleAnzahlUser);

                        if (returnAR.SendStatus == 0 && returnAR.ReceiveStatus == 0)
                        {

                            byte result = returnAR.ReceiveTelebytes[1];

                            // A valid answer carries 0x12 as its command byte.
                            if (result == 0x12)
                            {
                                // Reply bytes 6 and 5, in that order, are combined into anzahlUser
                                // by ref.
                                GlobalHelpers.extractFPMUserVon3Bytes(ref anzahlUser, (byte)_BusConnector.AXBusObject.ReceivedTeleBytes[6], (byte)_BusConnector.AXBusObject.ReceivedTeleBytes[5]);
                                FPMSetupModel fpmsetup = XMLProjectdataManager.Instance.ladeECFPMSetup(Globals.XMLTypes.tempXML);
                                // The count is stored on the setup object loaded from the tempXML
                                // data.
                                fpmsetup.FPMMasterDBUsers = anzahlUser;
                                weiter = false;
                            }

                            else
                            {
                                // A wrong reply command is retried through the dialog below,
                                // unlike a failed exchange.
                                resultMsgBox = String.Format(System.Globalization.CultureInfo.InvariantCulture, Informessages.VABUSIncorrectAnswerTelegramm, 0x12, result);

                            }
                        }
                        else
                        {
                            // A failed exchange throws at once with a dump of the sent telegram.
                            throw new Exception(Informessages.VABUSREADFPMErmittleUserAnzahlFehler + Environment.NewLine + GlobalHelpers.erstelleLesbareAusgabeEinesTelegramArraysFürFehlermeldung(tele, Globals.TelegrammSendeArt.gesendet));

                        }

                        if ((!string.IsNullOrEmpty(resultMsgBox)) && iterator <= this.initMaxRetry)
                        {
                            // The dialog helper gets iterator and weiter by ref and decides
                            // whether the loop repeats; pending telegrams are then pulled.
                            showInfoFehlerDecisionMeldungRepeat(ref iterator, ref weiter, ref worker, "FPM ", ref resultMsgBox,Informessages.VABUSRCREAD6);
                            _BusConnector.pullAllTelegrammsLeft(Globals.PullTeleInTime);
                        }

                    } while (weiter);
                    if (endAfterFinisch)
                    {
                       
                        // The worker is ended here only when endAfterFinisch is true.
                        beendeBGWorkerEinheitlichundSicherOhneDisconnect(ref worker);

                    }
                }
                catch (Exception ex)
                {

                    throw ex;

                }



            }
            // The end is logged without a result, also when config mode could not be set.
            LoggingHandler.Instance.WriteToLog(new Log(Globals.END, System.Reflection.MethodBase.GetCurrentMethod(), Globals.TypeMessageBox.Info), Globals.LogLevel.Info);
        }
        #endregion

    }
}
