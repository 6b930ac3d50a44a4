/*
 * Holds the EC device's connection state, its firmware string and its ECE extension state, and
 * keeps the connected flags of its switch contacts and locks in line with them. Each setter
 * changes the state and adjusts the Angeschlossen flags of contacts and locks through one of two
 * private helpers. It then writes the whole object to project XML through the shared
 * XMLProjectdataManager singleton and asks ViewModelUpdateController to rebuild the tree.
 * Disconnecting EC goes through the ECE property first, so refusing the ECE confirmation dialog
 * also cancels the EC disconnect. The ForBG properties follow the same path without the
 * confirmation dialog.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using ZalnoZo.DataAccess;
using ZalnoZo.ViewModel.Zutrittskontrolle;
using System.Xml;
using ZalnoZo.Model.Allgemein;
using ZalnoZo.Model.EC;
using ZalnoZo.Helpers;
using ZalnoZo.Data;
using ZalnoZo.Controller;
using ZalnoZo.Helpers.Datatypes;
using ZalnoZo.Resources;
using System.Windows.Forms;

namespace ZalnoZo.Model.Allgemein
{
    public class ECModel : MainModelNotificationClass
    {


        /// <summary>
        /// Backing value shared by IsConnected and IsConnectedForBG; both properties read and write
        /// this field.
        /// </summary>
        private bool _isConnected;
        /// <summary>
        /// Backing value shared by IsConnectedwithECE and IsConnectedwithECEForBG; read from the
        /// enableECE attribute on import.
        /// </summary>
        private bool _isConnectedwithECE;
        private string _Firmeware = String.Empty;



        /// <summary>
        /// Collection der Schaltkontakte
        /// </summary>
        private BindingList<SchaltkontaktModel> schaltkontakte = new BindingList<SchaltkontaktModel>();
        /// <summary>
        /// COllection der Schleusen
        /// </summary>
        private BindingList<SchleuseModel> schleusen = new BindingList<SchleuseModel>();

        /// <summary>
        /// Instanz auf den XML Projektmanager
        /// </summary>
        XMLProjectdataManager _projectmanager = XMLProjectdataManager.Instance;

        /// <summary>
        /// COnstructor ohne Import
        /// </summary>
        public ECModel()
        {

        }

        /// <summary>
        /// CONsturctor für Import
        /// </summary>
        /// <param name="ECNode"></param>
        public ECModel(XmlNode ECNode)
        {
            // Contacts and locks come from the temporary project XML, not from ECNode. The helpers
            // below index them by position, so at least two contacts and four locks must be
            // present.
            schaltkontakte = _projectmanager.ladeSchaltkontakte(Globals.XMLTypes.tempXML);
            schleusen = _projectmanager.ladeSchleusen(Globals.XMLTypes.tempXML);
            // Each attribute must exist: the attribute indexer yields null for a missing name, and
            // .Value then throws.
            _Firmeware = ECNode.Attributes["firmware"].Value;
            _isConnected = GlobalHelpers.stringtoBool(ECNode.Attributes["connected"].Value);
            _isConnectedwithECE = GlobalHelpers.stringtoBool(ECNode.Attributes["enableECE"].Value);
        }

        /// <summary>
        /// Firmeware
        /// </summary>
        public string Firmeware
        {
            get { return _Firmeware; }
            set
            {
                // Every assignment, even of an unchanged value, raises the notification and
                // rewrites the object to XML.
                _Firmeware = value;
                OnPropertyChanged("Firmeware");
                _projectmanager.saveObjectinXML(this);
            }
        }

        /// <summary>
        /// Firmeware Anzeige
        /// </summary>
        public string FirmewareAnzeige
        {
            get
            {
                // Derived on each read from the raw firmware string with the EC connector type;
                // nothing is cached.
                return GlobalHelpers.getConvertedFirmwareName(_Firmeware, Globals.Geräteanschlüsse.EC);
            }
        }
        public bool IsConnected
        {
            get
            {
                return _isConnected;
            }
            set
            {
                // Setting the current value does nothing, so no dialog, save or tree rebuild
                // happens.
                if (value != _isConnected)
                {
                    _isConnected = value;
                    if (!_isConnected)
                    {
                    
                        // Disconnecting EC first disconnects ECE through its property. If the user
                        // answers No in that property's dialog, ECE stays true and the EC
                        // disconnect is undone just below.
                        IsConnectedwithECE = value;

                        if (IsConnectedwithECE)
                        {
                            // Trace: EC and ECE are true and lock 3 is connected, and the user
                            // answers No. The helper returns true, ECE stays true, so _isConnected
                            // is set back to true, saved and notified, and the reduction below is
                            // skipped.
                            _isConnected = IsConnectedwithECE;
                         _projectmanager.saveObjectinXML(this);
                            OnPropertyChanged("IsConnected");
                            ViewModelUpdateController.Instance.updateFullTreeViewandSetToIndexAgain();
                            return; //da RECE die true setzt
                        }
                        else
                        {
                            // Goes through the property, so the cleared firmware is also notified
                            // and saved.
                            Firmeware = String.Empty;
                        }
                    }
                    // False disconnects every contact and lock; true connects only the first two
                    // of each.
                    ECSchleusenDefaktiverenDeaktivieren(value);
                    _projectmanager.saveObjectinXML(this);
                    OnPropertyChanged("IsConnected"); //Am ende gesammelt! sonst values unten falsch
                    // Rebuilt on every real change so the tree nodes match the new connection
                    // state.
                    ViewModelUpdateController.Instance.updateFullTreeViewandSetToIndexAgain();

                }


            }
        }
        public bool IsConnectedwithECE
        {
            get
            {
                return _isConnectedwithECE;
            }
            set
            {
                if (_isConnectedwithECE != value)
                {
                    // The helper returns the value that should end up stored. It returns true when
                    // connecting and false after the reduction. It returns true again when the
                    // user cancels a disconnect, which makes this comparison fail and leaves ECE
                    // set.
                    if (value == (ECEScheusendefaktivierenDeaktivieren(value, true)))
                    {
                        _isConnectedwithECE = value;
                        _projectmanager.saveObjectinXML(this);
                        OnPropertyChanged("IsConnectedwithECE");
                    }
                    // Runs even when the change was cancelled, so the tree is rebuilt either way.
                    ViewModelUpdateController.Instance.updateFullTreeViewandSetToIndexAgain();
                }
            }
        }

        /// <summary>
        /// Speziel EC Für BG
        /// </summary>
        public bool IsConnectedForBG
        {
            get
            {
                return _isConnected;
            }
            set
            {
                // Same flow as IsConnected, except that the ECE change goes through the ForBG
                // setter, which never shows the confirmation dialog.
                if (value != _isConnected)
                {
                    _isConnected = value;
                    if (!_isConnected)
                    {

                        IsConnectedwithECEForBG = value;

                        if (IsConnectedwithECEForBG)
                        {
                            _isConnected = IsConnectedwithECEForBG;
                            _projectmanager.saveObjectinXML(this);
                            OnPropertyChanged("IsConnected");
                            ViewModelUpdateController.Instance.updateFullTreeViewandSetToIndexAgain();
                            return; //da RECE die true setzt
                        }
                        else
                        {
                            Firmeware = String.Empty;
                        }
                    }
                    ECSchleusenDefaktiverenDeaktivieren(value);
                    _projectmanager.saveObjectinXML(this);
                    // Raises the IsConnected name rather than IsConnectedForBG, so bindings to
                    // IsConnected refresh.
                    OnPropertyChanged("IsConnected"); //Am ende gesammelt! sonst values unten falsch
                    ViewModelUpdateController.Instance.updateFullTreeViewandSetToIndexAgain();

                }


            }
        }
        public bool IsConnectedwithECEForBG
        {
            get
            {
                return _isConnectedwithECE;
            }
            set
            {
                if (_isConnectedwithECE != value)
                {
                    // With infoausgabe false no dialog appears, so a disconnect always performs
                    // the reduction and returns false, which is then stored.
                    if (value == (ECEScheusendefaktivierenDeaktivieren(value, false)))
                    {
                        _isConnectedwithECE = value;
                        _projectmanager.saveObjectinXML(this);
                        // Notifies under the IsConnectedwithECE name, the same as the non-BG
                        // setter.
                        OnPropertyChanged("IsConnectedwithECE");
                    }
                    ViewModelUpdateController.Instance.updateFullTreeViewandSetToIndexAgain();
                }
            }
        }



        /// <summary>
        /// Setzt ECE auf // schleusen defaktivieren
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private bool ECEPrüfeOhneSchleusenZusetzen(bool value)
        {
            if (value)
            {
                return value;
            }
            //Prüfung ob schleusen defaktiviert werden würden
            if (schleusen[2].Aktiviert || schleusen[3].Aktiviert) //nur wenn da dann defa.. sonst weiter
            {
                var d = MessageController.DecicionBoxYesNo(Informessages.GList1, String.Empty);
                if (DialogResult.No.Equals(d))
                {
                    OnPropertyChanged("IsConnectedwithECE");
                    return true; //Damit zurück gesetzt wird da nix kommen und nich alles defa/reset wird und dann ein true bekommt in der rückgabe
                }
            }
            return false;
        }




        /// <summary>
        /// Sondergerät setzt //deaktiviert
        /// </summary>
        /// <param name="value"></param>
        /// <param name="infoausgabe"></param>
        /// <returns></returns>
        private bool ECEScheusendefaktivierenDeaktivieren(bool value, bool infoausgabe)
        {

            //Nur setzen Defakt geht unten anders
            if (value)
            {
                // Connecting ECE marks every contact and lock as connected, and the method reports
                // true to match the requested value.
                foreach (SchaltkontaktModel schalt in schaltkontakte)
                {
                    schalt.Angeschlossen = value;
                }

                foreach (SchleuseModel sch in schleusen)
                {
                    sch.Angeschlossen = value;
                }
                return true;
            }

            else
            {
                // The question is asked only when infoausgabe is true and the lock at position 2
                // or 3 is connected.
                if (schleusen[2].Angeschlossen || schleusen[3].Angeschlossen)
                {
                    if (infoausgabe)
                    {
                        var d = MessageController.DecicionBoxYesNo(Informessages.GList1, String.Empty);
                        if (DialogResult.No.Equals(d))
                        {
                            // Raises the ECE notification again so a bound check box shows true
                            // after the refusal.
                            OnPropertyChanged("IsConnectedwithECE");
                            return true; //Damit zurück gesetzt wird da nix kommen und nich alles defa/reset wird und dann ein true bekommt in der rückgabe
                        }

                    }
                }



                // Reduction to the plain EC set: only contacts 0 and 1 and locks 0 and 1 stay
                // connected.
                foreach (SchaltkontaktModel schalt in schaltkontakte)
                {
                    schalt.Angeschlossen = false;
                }

                schaltkontakte[0].Angeschlossen = true;
                schaltkontakte[1].Angeschlossen = true;

                foreach (SchleuseModel sch in schleusen)
                {
                    sch.Angeschlossen = false;

                    // Locks with ID_AsNumber 1 or 2 keep switch contact assignments numbered 2 or
                    // lower, and any higher assignment is cleared. Example: assignments 2 and 5
                    // keep slot 1 and set slot 2 to unassigned.
                    if (sch.ID_AsNumber == 1 || sch.ID_AsNumber == 2)
                    {
                        try
                        {
                            if (Convert.ToInt32(sch.SchaltkontaktID1) > 2)
                            {
                                sch.SchaltkontaktID1 = Globals.SchaltkontaktIDUnbelegt;
                                sch.Schaltausgang1 = Globals.SchaltkontaktNameUnbelegt;
                            }

                            if (Convert.ToInt32(sch.SchaltkontaktID2) > 2)
                            {
                                sch.SchaltkontaktID2 = Globals.SchaltkontaktIDUnbelegt;
                                sch.Schaltausgang2 = Globals.SchaltkontaktNameUnbelegt;
                            }

                        }
                        catch (Exception e)
                        {
                            // If an assignment cannot be converted to a number, an error box is
                            // shown and both slots of that lock are cleared.
                            MessageController.ErrorBox(new CumstomEmptyException(e.Message), String.Empty, true);
                            sch.SchaltkontaktID2 = Globals.SchaltkontaktIDUnbelegt;
                            sch.Schaltausgang2 = Globals.SchaltkontaktNameUnbelegt;
                            sch.SchaltkontaktID1 = Globals.SchaltkontaktIDUnbelegt;
                            sch.Schaltausgang1 = Globals.SchaltkontaktNameUnbelegt;
                        }

                        // Skips the unconditional clearing below, which applies to all other
                        // locks.
                        continue;
                    }



                    sch.SchaltkontaktID1 = Globals.SchaltkontaktIDUnbelegt;
                    sch.SchaltkontaktID2 = Globals.SchaltkontaktIDUnbelegt;
                    sch.Schaltausgang1 = Globals.SchaltkontaktNameUnbelegt;
                    sch.Schaltausgang2 = Globals.SchaltkontaktNameUnbelegt;

                }
                // Set after the loop, because the loop first disconnected every lock.
                schleusen[0].Angeschlossen = true;
                schleusen[1].Angeschlossen = true;
                // False signals the finished reduction and so matches a requested false.
                return false;
            }
        }








        /// <summary>
        /// De-Aktiviert oder Aktiviert EC Schleusen je nach Wert
        /// </summary>
        /// <param name="value"></param>
        private void ECSchleusenDefaktiverenDeaktivieren(bool value)
        {
            // Used by the EC connection setters. Unlike the ECE helper, it never asks the user and
            // never changes switch contact assignments.
            if (!value)
            {
                foreach (SchaltkontaktModel schalt in schaltkontakte)
                {
                    schalt.Angeschlossen = value;
                }

                foreach (SchleuseModel sch in schleusen)
                {
                    sch.Angeschlossen = value;
                }


            }
            else // auf true Standard schleusen
            {
                foreach (SchaltkontaktModel schalt in schaltkontakte)
                {
                    schalt.Angeschlossen = false;
                }

                // Connecting EC without ECE connects only the first two contacts and locks, so at
                // least two of each must exist.
                schaltkontakte[0].Angeschlossen = true;
                schaltkontakte[1].Angeschlossen = true;

                foreach (SchleuseModel sch in schleusen)
                {
                    sch.Angeschlossen = false;
                }
                schleusen[0].Angeschlossen = true;
                schleusen[1].Angeschlossen = true;
            }
        }




    }
}
