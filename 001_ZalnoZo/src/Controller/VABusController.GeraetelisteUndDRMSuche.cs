/*
 * Scans the bus in configuration mode from a BackgroundWorker. leseGeräteListePriv walks address
 * blocks of 0x10 and records which door modules, RCs, the EC and the BIM answer. sucheDRMPriv
 * probes only addresses 0x21 to 0x28 to tell DRM from DIM modules per door. Both load their models
 * from the temp XML through XMLProjectdataManager, send the three-byte read telegram {address,
 * 0x02, PC address} through _BusConnector.SendAndWaitForReceive, and take firmware and type text
 * from the received telegram string. Status goes to the shared RCSpeicherzellenAuslesen_PGB_Info
 * via ReportProgress, and a cancel request surfaces as CumstomEmptyException in the same catch as
 * bus errors.
 */
using Tallavel.Vabus.Interfaces;
using ZalnoZo.Helpers;
using ZalnoZo.ViewModel;
using System;
using System.Reflection;
using AxVABUS32Lib;
using ZalnoZo.Data;
using ZalnoZo.Controller.VaBus;
using ZalnoZo.ViewModel.Zutrittskontrolle;
using System.ComponentModel;
using ZalnoZo.Helpers.Datatypes;
using ZalnoZo.Model.Allgemein;
using Tallavel;
using ZalnoZo.DataAccess;


namespace ZalnoZo.Controller
{
	public partial class VABusController : MainModelNotificationClass
	{
		#region Publicmetods

		/// <summary>
		/// Backgroundworker for read devices
		/// </summary>
		private void leseGeräteListePriv(BackgroundWorker worker, DoWorkEventArgs e)
		{
            LoggingHandler.Instance.WriteToLog(new Log(Globals.START, MethodBase.GetCurrentMethod(), Globals.TypeMessageBox.Info), Globals.LogLevel.Info);

			// A fresh progress object is created here; sucheDRMPriv reuses whatever this field
			// holds afterwards.
			RCSpeicherzellenAuslesen_PGB_Info = new CustomTransferModelFürProgessbarInfos();
			RCSpeicherzellenAuslesen_PGB_Info.BarText = "";
			RCSpeicherzellenAuslesen_PGB_Info.Überschrift = Resources.Informessages.VABUS_SUCHEGERAETE;
			RCSpeicherzellenAuslesen_PGB_Info.TextZeile1  = Resources.Informessages.VABUS_SUCHEGERÄTE__START;
			// The "Ende" button only asks for cancellation; the loops notice it at their next
			// CancellationPending check.
			RCSpeicherzellenAuslesen_PGB_Info.QuitProgress = new CommandViewModel("Ende", new RelayCommand(param => cancelBGWorker(worker, e, _BusConnector)));  
			RCSpeicherzellenAuslesen_PGB_Info.AbbruchEnableDisable = true;

			worker.ReportProgress(0, Resources.ViewUIStrings.ProgressBar1 + ": " + 0);

			TürModel[] Türen;
			// Without stored doors, eight blank doors numbered 1 to 8 are built, matching the door
			// indexes 0 to 7 that the scan derives from offsets 1 to 8.
			Türen = XMLProjectdataManager.Instance.ladeTüren(Globals.XMLTypes.tempXML);
			if (Türen == null)
			{
				Türen = new TürModel[8];
				for (int i = 0; i < Türen.Length; i++)
				{
					Türen[i] = new TürModel();
					Türen[i].Number = (i + 1).ToString();
					Türen[i].Name = "";
				}
			}
			else
			{
				// Existing doors keep name and number, but every module flag and firmware string
				// is cleared, so only modules that answer in this scan show up as present.
				foreach (TürModel tür in Türen)
				{
					tür.IsCOMEnabled = false;
					tür.IsDIMEnabled = false;
					tür.IsDRMEnabled = false;
					tür.IsELMEnabled = false;
					tür.IsFPMEnabled = false;
					tür.setFirmeware("", "", "", "", "");
				}
			}

			BindingList<RCModel> RCs;
			RCs = XMLProjectdataManager.Instance.ladeRCs(Globals.XMLTypes.tempXML);

			// RCs are reset the same way; Anzahl and firmware are filled in again only for RCs
			// that answer.
			foreach (RCModel rc in RCs)
			{
				rc.Anzahl = "0";
				rc.IsChecked = false;
				rc.IsEnabled = false;
				rc.Firmeware = "";
			}

			ECModel eC;
			eC = XMLProjectdataManager.Instance.ladeEC(Globals.XMLTypes.tempXML);
			eC.Firmeware = "";
			eC.IsConnectedForBG = false;
			eC.IsConnectedwithECEForBG = false;

			BIM650Model bIM;
			bIM = XMLProjectdataManager.Instance.ladeBIM(Globals.XMLTypes.tempXML);
			bIM.Firmeware = "";
			bIM.IsConnected = false;
		
			// Returning here happens before the try, so neither the end log nor the progress reset
			// nor leaving config mode in the finally runs.
			if (IstVerbunden == false)
			{
				if (openPortasConnect() == false)
					return;
			}
			try
			{
				// If config mode cannot be entered, the else branch throws, and the catch marks
				// the device image with a cross.
				if (_BusConnector.inConfigModusSetzen(false))
				{
					if (worker.CancellationPending) throw new CumstomEmptyException();
					RCSpeicherzellenAuslesen_PGB_Info.Progress = 0;
					RCSpeicherzellenAuslesen_PGB_Info.TextZeile1 = Resources.Informessages.VABUS_SUCHEGERÄTE_RUN;
					RCSpeicherzellenAuslesen_PGB_Info.TextZeile2 = "";
					worker.ReportProgress(Convert.ToInt32(RCSpeicherzellenAuslesen_PGB_Info.Progress), RCSpeicherzellenAuslesen_PGB_Info);

					SendTelegramReturn returnStatus = new SendTelegramReturn();

					int device = 0;

					// ByteFeld is the base of a 0x10 block, counting from 0x00 up to 0xC0; the
					// block base decides which device type a reply belongs to in the switches
					// below.
					for (int ByteFeld = 0; ByteFeld <= GlobalHelpers.HexToDec("C0"); ByteFeld = ByteFeld + GlobalHelpers.HexToDec("10"))
					{
						if (worker.CancellationPending) throw new CumstomEmptyException();

						// Progress is computed from the block base within the range 0 to "C8",
						// where 0xC8 is the highest address the loops can reach (0xC0 + 8).
						RCSpeicherzellenAuslesen_PGB_Info.Progress = GlobalHelpers.ProgressbarPercentageRechner(0, "C8", ByteFeld);
						RCSpeicherzellenAuslesen_PGB_Info.BarText = Resources.ViewUIStrings.ProgressBar1 + ": " + GlobalHelpers.DecToHex(ByteFeld);
						worker.ReportProgress(Convert.ToInt32(RCSpeicherzellenAuslesen_PGB_Info.Progress), RCSpeicherzellenAuslesen_PGB_Info);

						// Each block probes nine addresses, base+0 to base+8; offset 0 is the
						// block's own device, offsets 1 to 8 map to doors or RCs 1 to 8.
						for (int i = 0; i <= 8; i++)
						{
							if(worker.CancellationPending) throw new CumstomEmptyException();
							int adresseIndex = ByteFeld + i;

							//um auf die entsprechende DRM,ELM,RC-Nr zu kommen
							if (device > 2)
								device = 0;

							// The read telegram carries the target address, the byte 0x02 and the
							// PC's own bus address.
							byte[] readCommand = { (byte)adresseIndex, 0x02, (byte)_BusConnector.PCAddress };

							SendAndReceiveReturn returnValue = _BusConnector.SendAndWaitForReceive(readCommand, Globals.LeseGeräteListe);
							// Any non-zero send or receive status leaves the models as reset
							// above, so a silent address counts as absent.
							if (returnValue.SendStatus == 0 && returnValue.ReceiveStatus == 0)
							{
								if (i > 0)
								{
									// Offset i maps to array index i - 1, for example address 0x13
									// gives i = 3 and updates Türen[2].
									int tempIndex = (i - 1);
									// Name and number are only touched for doors not flagged as
									// connected; IsConnected is compared as text in either "True"
									// or "true" spelling.
									if (Türen[tempIndex].IsConnected != "True" && Türen[tempIndex].IsConnected != "true")
									{
										if (string.IsNullOrEmpty(Türen[tempIndex].Name))
											Türen[tempIndex].Name = Resources.ViewUIStrings.A7 + " " + i;
										Türen[tempIndex].Number = i.ToString();
									}

									switch (ByteFeld)
									{
										case 0x00:
											Türen[tempIndex].IsCOMEnabled = true;
											// Firmware is the nine characters starting at position
											// 3 of the received telegram string; every module case
											// uses the same slice.
											Türen[tempIndex].ComFirmeware = _BusConnector.AXBusObject.ReceivedTeleString.Substring(3, 9);
											RCSpeicherzellenAuslesen_PGB_Info.TextZeile2 = Resources.Informessages.VABUS_SUCHEGERÄTE1 + " " +
												GlobalHelpers.DecToHex(adresseIndex) + " " + Resources.Informessages.VABUS_SUCHEGERÄTE2 + " COM";
											worker.ReportProgress(Convert.ToInt32(RCSpeicherzellenAuslesen_PGB_Info.Progress), RCSpeicherzellenAuslesen_PGB_Info);

											break;
										case 0x10:
											Türen[tempIndex].IsELMEnabled = true;
											Türen[tempIndex].ElmFirmeware = _BusConnector.AXBusObject.ReceivedTeleString.Substring(3, 9);
											RCSpeicherzellenAuslesen_PGB_Info.TextZeile2 = Resources.Informessages.VABUS_SUCHEGERÄTE1 + " " +
												GlobalHelpers.DecToHex(adresseIndex) + " " + Resources.Informessages.VABUS_SUCHEGERÄTE2 + " ELM";
											worker.ReportProgress(Convert.ToInt32(RCSpeicherzellenAuslesen_PGB_Info.Progress), RCSpeicherzellenAuslesen_PGB_Info);
											break;
										case 0xC0:
											Türen[tempIndex].IsFPMEnabled = true;
											Türen[tempIndex].FpmFirmeware = _BusConnector.AXBusObject.ReceivedTeleString.Substring(3, 9);
											RCSpeicherzellenAuslesen_PGB_Info.TextZeile2 = Resources.Informessages.VABUS_SUCHEGERÄTE1 + " " +
												GlobalHelpers.DecToHex(adresseIndex) + " " + Resources.Informessages.VABUS_SUCHEGERÄTE2 + " FPM";
											worker.ReportProgress(Convert.ToInt32(RCSpeicherzellenAuslesen_PGB_Info.Progress), RCSpeicherzellenAuslesen_PGB_Info);
											break;
										case 0x20:
											// In the 0x20 block the three characters at position 9
											// carry the module type, so one address range can hold
											// either a DIM or a DRM.
											if (_BusConnector.AXBusObject.ReceivedTeleString.Substring(9, 3) == "DIM")
											{
												Türen[tempIndex].IsDIMEnabled = true;
												Türen[tempIndex].DimFirmeware = _BusConnector.AXBusObject.ReceivedTeleString.Substring(3, 9);
												RCSpeicherzellenAuslesen_PGB_Info.TextZeile2 = Resources.Informessages.VABUS_SUCHEGERÄTE1 + " " +
													GlobalHelpers.DecToHex(adresseIndex) + " " + Resources.Informessages.VABUS_SUCHEGERÄTE2 + " DIM";
												worker.ReportProgress(Convert.ToInt32(RCSpeicherzellenAuslesen_PGB_Info.Progress), RCSpeicherzellenAuslesen_PGB_Info);
											}
											else if (_BusConnector.AXBusObject.ReceivedTeleString.Substring(9, 3) == "DRM")
											{
												Türen[tempIndex].IsDRMEnabled = true;
												Türen[tempIndex].DrmFirmeware = _BusConnector.AXBusObject.ReceivedTeleString.Substring(3, 9);
												RCSpeicherzellenAuslesen_PGB_Info.TextZeile2 = Resources.Informessages.VABUS_SUCHEGERÄTE1 + " " +
													GlobalHelpers.DecToHex(adresseIndex) + " " + Resources.Informessages.VABUS_SUCHEGERÄTE2 + " DRM";
												worker.ReportProgress(Convert.ToInt32(RCSpeicherzellenAuslesen_PGB_Info.Progress), RCSpeicherzellenAuslesen_PGB_Info);
											}
											break;

										case 0x50:
											// In the 0x50 block a reply is a DRM when its type
											// text says so; any other reply is treated as an RC
											// for the same index.
											if (_BusConnector.AXBusObject.ReceivedTeleString.Substring(9, 3) == "DRM")
											{
												Türen[tempIndex].IsDRMEnabled = true;
												Türen[tempIndex].DrmFirmeware = _BusConnector.AXBusObject.ReceivedTeleString.Substring(3, 9);
												RCSpeicherzellenAuslesen_PGB_Info.TextZeile2 = Resources.Informessages.VABUS_SUCHEGERÄTE1 + " " +
													GlobalHelpers.DecToHex(adresseIndex) + " " + Resources.Informessages.VABUS_SUCHEGERÄTE2 + " DRM";
												worker.ReportProgress(Convert.ToInt32(RCSpeicherzellenAuslesen_PGB_Info.Progress), RCSpeicherzellenAuslesen_PGB_Info);
											}
											else
											{
												int index = tempIndex;
												RCs[index].IsEnabled = true;
												RCs[index].IsChecked = true;

												// Telegram byte 14 is taken as the RC's Anzahl only
												// up to 31; a value of 5 gives "5", a value of 40
												// gives "0".
												if (returnValue.ReceiveTelebytes[14] > 31)
												{
													RCs[index].Anzahl = "0";
												}
												else
												{
													RCs[index].Anzahl = returnValue.ReceiveTelebytes[14].ToString();
												}
												RCs[index].Firmeware = _BusConnector.AXBusObject.ReceivedTeleString.Substring(3, 9);
												RCSpeicherzellenAuslesen_PGB_Info.TextZeile2 = Resources.Informessages.VABUS_SUCHEGERÄTE1 + " " +
													GlobalHelpers.DecToHex(adresseIndex) + " " + Resources.Informessages.VABUS_SUCHEGERÄTE2 + " RC";
												worker.ReportProgress(Convert.ToInt32(RCSpeicherzellenAuslesen_PGB_Info.Progress), RCSpeicherzellenAuslesen_PGB_Info);
											}
											break;
										case 0x80:
											RCSpeicherzellenAuslesen_PGB_Info.TextZeile2 = Resources.Informessages.VABUS_SUCHEGERÄTE1 + " " +
												GlobalHelpers.DecToHex(adresseIndex) + " " + Resources.Informessages.VABUS_SUCHEGERÄTE2 + " TME640";
											worker.ReportProgress(Convert.ToInt32(RCSpeicherzellenAuslesen_PGB_Info.Progress), RCSpeicherzellenAuslesen_PGB_Info);
											break;
									}
								}
								else
								{


									// Offset 0 of a block is the block's own device: EC at 0x40,
									// CON at 0x60, TLC640 at 0x90, BIM at 0xB0; CON and TLC640
									// only produce a status line.
									switch (ByteFeld)
									{
										case 0x40:
											eC.IsConnected = true;
											eC.Firmeware = _BusConnector.AXBusObject.ReceivedTeleString.Substring(3, 9);
											// Telegram byte 14 equal to 1 marks the EC as
											// connected together with an ECE.
											if (_BusConnector.AXBusObject.get_ReceivedTeleBytes(14) == 1)
											{
												eC.IsConnectedwithECE = true;
											}
											RCSpeicherzellenAuslesen_PGB_Info.TextZeile2 = Resources.Informessages.VABUS_SUCHEGERÄTE1 + " " +
												GlobalHelpers.DecToHex(adresseIndex) + " " + Resources.Informessages.VABUS_SUCHEGERÄTE2 + " EC";
											worker.ReportProgress(Convert.ToInt32(RCSpeicherzellenAuslesen_PGB_Info.Progress), RCSpeicherzellenAuslesen_PGB_Info);
											break;
										case 0x60:
											RCSpeicherzellenAuslesen_PGB_Info.TextZeile2 = Resources.Informessages.VABUS_SUCHEGERÄTE1 + " " +
												GlobalHelpers.DecToHex(adresseIndex) + " " + Resources.Informessages.VABUS_SUCHEGERÄTE2 + " CON";
											worker.ReportProgress(Convert.ToInt32(RCSpeicherzellenAuslesen_PGB_Info.Progress), RCSpeicherzellenAuslesen_PGB_Info);
											break;
										case 0x90:
											RCSpeicherzellenAuslesen_PGB_Info.TextZeile2 = Resources.Informessages.VABUS_SUCHEGERÄTE1 + " " +
												GlobalHelpers.DecToHex(adresseIndex) + " " + Resources.Informessages.VABUS_SUCHEGERÄTE2 + " TLC640";
											worker.ReportProgress(Convert.ToInt32(RCSpeicherzellenAuslesen_PGB_Info.Progress), RCSpeicherzellenAuslesen_PGB_Info);
											break;
										case 0xB0:
											bIM.IsConnected = true;
											bIM.Firmeware = _BusConnector.AXBusObject.ReceivedTeleString.Substring(3, 9);
											RCSpeicherzellenAuslesen_PGB_Info.TextZeile2 = Resources.Informessages.VABUS_SUCHEGERÄTE1 + " " +
												GlobalHelpers.DecToHex(adresseIndex) + " " + Resources.Informessages.VABUS_SUCHEGERÄTE2 + " BIM";
											worker.ReportProgress(Convert.ToInt32(RCSpeicherzellenAuslesen_PGB_Info.Progress), RCSpeicherzellenAuslesen_PGB_Info);
											break;

										default:
											break;
									}

								}
							}
							// For the blocks 0x60, 0x90 and 0xB0 only the base address is probed:
							// setting i to 8 ends the inner loop, and ByteFeld is set one step
							// below the next block so the outer increment lands on 0x90, 0xB0 or
							// 0xC0.
							if (ByteFeld == GlobalHelpers.HexToDec("60"))
							{
								i = 8;
								ByteFeld = GlobalHelpers.HexToDec("90") - GlobalHelpers.HexToDec("10");
							}
							else if (ByteFeld == GlobalHelpers.HexToDec("90"))
							{
								i = 8;
								ByteFeld = GlobalHelpers.HexToDec("B0") - GlobalHelpers.HexToDec("10");
							}
							else if (ByteFeld == GlobalHelpers.HexToDec("B0"))
							{
								i = 8;
								ByteFeld = GlobalHelpers.HexToDec("C0") - GlobalHelpers.HexToDec("10");
							}

							// This second report tracks the exact address just probed rather than
							// the block base, so the bar moves within a block too.
							Double progressbarAnteil = GlobalHelpers.ProgressbarPercentageRechner(0, "C8", adresseIndex);
							RCSpeicherzellenAuslesen_PGB_Info.BarText = Resources.ViewUIStrings.ProgressBar1 + ": " + GlobalHelpers.DecToHex(adresseIndex);
							worker.ReportProgress(Convert.ToInt32(progressbarAnteil), RCSpeicherzellenAuslesen_PGB_Info);

						}
					}

					RCSpeicherzellenAuslesen_PGB_Info.TextZeile1 = Resources.Informessages.VABUS_SUCHEGERÄTE_END;
					RCSpeicherzellenAuslesen_PGB_Info.TextZeile2 = "";
					worker.ReportProgress(100, RCSpeicherzellenAuslesen_PGB_Info);

					
					// CancelAsync after a normal pass sets CancellationPending and does not throw
					// here; the try still continues to the HOOK image below.
					worker.CancelAsync();
				}
				else
					{
						// Failing to enter config mode is turned into an exception so that it
						// takes the same catch path as bus errors.
						throw new CumstomEmptyException(Resources.Informessages.VABUSFEHLERTEXT_KONFIG_ECXEPTION);
					}

					// Reached only when the scan finished without exception; the tick image marks
					// a successful device read.
					XMLProjectdataManager.Instance.GeräteImage_R = Globals.BusactionImageAnzeige.HOOK;
			}
			catch (Exception ex)
			{
				// A user cancel also arrives here as CumstomEmptyException, so a cancelled scan is
				// shown with a cross like a failed one.
				XMLProjectdataManager.Instance.GeräteImage_R = Globals.BusactionImageAnzeige.CROSS;
				beendeBGWorkerEinheitlichundSicher(ref worker, Resources.Informessages.VABUSLeseGeräteFehler, ref ex);  
			}
			finally
			{
                LoggingHandler.Instance.WriteToLog(new Log(Globals.END, MethodBase.GetCurrentMethod(), Globals.TypeMessageBox.Info), Globals.LogLevel.Info);
                // The finally always sends an empty progress object, leaves config mode and
                // requests cancellation, whether the scan ended normally, was cancelled or failed.
                worker.ReportProgress(0, new CustomTransferModelFürProgessbarInfos());
                _BusConnector.ausConfigBenendenModusSetzen();
                worker.CancelAsync();
			}
		}

        /// <summary>
        /// Probes the eight addresses 0x21 to 0x28 and updates the DRM and DIM fields of the doors
        /// loaded from the temp XML. The first reply that is not a DRM stops the search with a
        /// warning.
        /// </summary>
        private void sucheDRMPriv(BackgroundWorker worker, DoWorkEventArgs e)
        {
            LoggingHandler.Instance.WriteToLog(new Log(Globals.START, MethodBase.GetCurrentMethod(), Globals.TypeMessageBox.Info), Globals.LogLevel.Info);

            #region ProgressBarTexte
            // Unlike the device scan, no new progress object is created, so this relies on
            // RCSpeicherzellenAuslesen_PGB_Info already holding one.
            RCSpeicherzellenAuslesen_PGB_Info.Progress = 0;
            RCSpeicherzellenAuslesen_PGB_Info.BarText = "";
            RCSpeicherzellenAuslesen_PGB_Info.Überschrift = Resources.Informessages.DRMSuchen;
            RCSpeicherzellenAuslesen_PGB_Info.TextZeile1 = Resources.Informessages.VABUSREAD1;
            RCSpeicherzellenAuslesen_PGB_Info.TextZeile2 = "";
            RCSpeicherzellenAuslesen_PGB_Info.QuitProgress = new CommandViewModel("Ende", new RelayCommand(param => cancelBGWorker(worker, e, _BusConnector)));
            RCSpeicherzellenAuslesen_PGB_Info.AbbruchEnableDisable = true;
            #endregion

            try
            {
                TürModel[] gelaodeneTüren = XMLProjectdataManager.Instance.ladeTüren(Globals.XMLTypes.tempXML);

                // If config mode cannot be entered, no telegram is sent and the method goes
                // straight to ending the worker without disconnect.
                if (_BusConnector.inConfigModusSetzen(false))
                {
                        SendTelegramReturn returnState = new SendTelegramReturn();

                        int adresseIndex = GlobalHelpers.HexToDec("20");

                        // Progress is computed over the range 0x20 to 0x27 with the loop counter
                        // as position.
                        RCSpeicherzellenAuslesen_PGB_Info.Progress = GlobalHelpers.ProgressbarPercentageRechner(adresseIndex, adresseIndex + 7, 0);
                        RCSpeicherzellenAuslesen_PGB_Info.BarText = Resources.ViewUIStrings.ProgressBar1 + ": " + GlobalHelpers.DecToHex(adresseIndex);
                        RCSpeicherzellenAuslesen_PGB_Info.TextZeile1 = Resources.ViewUIStrings.VAReadGeräte;
                        RCSpeicherzellenAuslesen_PGB_Info.TextZeile2 = "";
                        worker.ReportProgress(Convert.ToInt32(RCSpeicherzellenAuslesen_PGB_Info.Progress), RCSpeicherzellenAuslesen_PGB_Info);
                
                        for (int i = 0; i < 8; i++)
                        {
                            if (worker.CancellationPending) throw new CumstomEmptyException();
                       
                            // Door i is probed at 0x20 + i + 1, so door index 0 is address 0x21
                            // and index 7 is address 0x28.
                            int adresseIndexUpdate = adresseIndex + i + 1;
                            RCSpeicherzellenAuslesen_PGB_Info.Progress = GlobalHelpers.ProgressbarPercentageRechner(adresseIndex, adresseIndex + 7, i);
                            RCSpeicherzellenAuslesen_PGB_Info.BarText = Resources.ViewUIStrings.ProgressBar1 + ": " + GlobalHelpers.DecToHex(adresseIndexUpdate);
                            worker.ReportProgress(Convert.ToInt32(RCSpeicherzellenAuslesen_PGB_Info.Progress), RCSpeicherzellenAuslesen_PGB_Info);

                            #region Try Get Turkonfiguration 
                            // The cancel check above sits outside this inner try, so a cancel
                            // reaches the outer catch directly instead of being rewrapped.
                            try
                            {


                                byte[] readCommand = { (byte)adresseIndexUpdate, 0x02, (byte)_BusConnector.PCAddress };

                                SendAndReceiveReturn returnValue = _BusConnector.SendAndWaitForReceive(readCommand, Globals.DRMSearch);

                                //Wenn entweder ein Fehlercode zurückkommt oder keine Antwort, wird dieser Eintrag als Leerdaten überschrieben
                                if (returnValue.SendStatus == 0 && returnValue.ReceiveStatus == 0)
                                {

                                    if (i >= 0)
                                    {
                                        // The DRM fields of this door are cleared before the type
                                        // check, so a reply that is not a DRM leaves the door
                                        // without DRM data.
                                        gelaodeneTüren[i].DrmFirmeware = "";
                                        gelaodeneTüren[i].IsDRMEnabled = false;

                                    }

                                    // The same type text slice as in the device scan decides
                                    // between a DRM reply and any other reply.
                                    if (_BusConnector.AXBusObject.ReceivedTeleString.Substring(9, 3) == "DRM")
                                    {

                                        if (i >= 0)
                                        {
                                            gelaodeneTüren[i].IsDRMEnabled = true;
                                            if (gelaodeneTüren[i].Name == "")
                                                gelaodeneTüren[i].Name = Resources.ViewUIStrings.A7 + " " + (i + 1);

                                            gelaodeneTüren[i].IsDRMEnabled = true;
                                            gelaodeneTüren[i].DrmFirmeware = _BusConnector.AXBusObject.ReceivedTeleString.Substring(3, 9);
                                            RCSpeicherzellenAuslesen_PGB_Info.TextZeile2 = Resources.Informessages.VABUS_SUCHEGERÄTE1 + " " +
                                               GlobalHelpers.DecToHex(adresseIndexUpdate) + " " + Resources.Informessages.VABUS_SUCHEGERÄTE2 + " DRM";
                                            worker.ReportProgress(Convert.ToInt32(RCSpeicherzellenAuslesen_PGB_Info.Progress), RCSpeicherzellenAuslesen_PGB_Info);
                                        }

                                    }
                                    else
                                    {
                                        // Any reply that is not a DRM clears the DRM flag on all
                                        // doors, including those marked as DRM earlier in this
                                        // loop, and marks only the current door as DIM.
                                        foreach (TürModel item in gelaodeneTüren)
                                        {
                                            item.IsDRMEnabled = false;
                                        }
                                        if (i >= 0)
                                        {
                                            gelaodeneTüren[i].IsDIMEnabled = true;
                                            if (gelaodeneTüren[i].Name == "")
                                                gelaodeneTüren[i].Name = Resources.ViewUIStrings.A7 + " " + (i + 1);

                                            gelaodeneTüren[i].IsDIMEnabled = true;
                                            gelaodeneTüren[i].DimFirmeware = _BusConnector.AXBusObject.ReceivedTeleString.Substring(3, 9);
                                        }
                                        
                                        // The warning is shown from the worker thread; setting i
                                        // to 8 then ends the loop after this address, and progress
                                        // jumps to 100.
                                        MessageController.WarnBox(Resources.Informessages.VA19);
                                        i = 8;
                                        worker.ReportProgress(100);
                                    }
                                }
                                else
                                {
                                    // No answer or an error status clears both DRM and DIM data
                                    // for this door, so doors that do not answer end up without
                                    // either module.
                                    if (i >= 0)
                                    {
                                     
                                        gelaodeneTüren[i].DrmFirmeware = "";
                                        gelaodeneTüren[i].IsDRMEnabled = false;
                                        gelaodeneTüren[i].DimFirmeware = "";
                                        gelaodeneTüren[i].IsDIMEnabled = false;
                                    }
                                }
                            }
                            catch (Exception)
                            {
                                // Any failure inside the probe, for example reading past the end
                                // of a short telegram string, becomes an exception carrying the
                                // DRM search message for the outer catch.
                                throw new Exception(Resources.Informessages.VABUSDRMSEARCH1);
                            }

                            #endregion

                        }
                }

                #region BGWorkerEnde

                // Ending the worker without disconnect keeps the bus connection open after the
                // search.
                beendeBGWorkerEinheitlichundSicherOhneDisconnect(ref worker);

                #endregion
            }
            catch (Exception ex)
            {
                // Errors, including cancellation, are passed on with an empty message text; the
                // return still runs the finally below.
                beendeBGWorkerEinheitlichundSicher(ref worker, "", ref ex);
                return;
            }
            finally
            {
                LoggingHandler.Instance.WriteToLog(new Log(Globals.END, MethodBase.GetCurrentMethod(), Globals.TypeMessageBox.Info), Globals.LogLevel.Info);
                // The finally runs on every exit path, so the worker is also ended without
                // disconnect after an error or after the normal call above.
                beendeBGWorkerEinheitlichundSicherOhneDisconnect(ref worker);
            }
        }

		#endregion


    }
}
