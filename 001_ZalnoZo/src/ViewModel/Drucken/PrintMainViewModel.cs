/*
 * Drives the print selection dialog: Druckauswahl picks the print mode, and only in
 * RationSelect.Second can the section checkboxes hold true. The Enable getters are computed on
 * each read from Druckauswahl and the connection flags of GeräteAccessNodeController, so they keep
 * no state of their own. The _AllPrint variants apply the same connection rules without the mode
 * check. Checkbox setters keep a parent/child rule: checking any RC or EC sub-box also checks its
 * parent, and a parent that ends unchecked clears all its sub-boxes. Setting Druckauswahl raises
 * notifications for every Enable and IsChecked name through PropertyChangeAll, so bound controls
 * re-read the new state.
 */
using System;
using System.Linq;
using RationSelect = ZalnoZo.Data.Globals.RationSelect;
using ZalnoZo.DataAccess;
using ZalnoZo.Controller;
using ZalnoZo.Data;
using ZalnoZo.Helpers;

namespace ZalnoZo.ViewModel.Drucken
{
    public class PrintMainViewModel : WorkspaceViewModel
    {
        
        private bool _enableSystemProjekt;
        private bool _enableRCDRM;
        /// <summary>
        /// Backing fields of the checkbox properties, written only in their own setters, which
        /// store false whenever the mode is not Second or the matching Enable getter is false.
        /// </summary>
        private bool _ProjectSystemIsChecked;
        private bool _RCIsChecked;
        private bool _RCIsallgmeinInfosChecked;
        private bool _RCIsEinträgeIsChecked;
        private bool _RCIsServiceChecked;
        private bool _ECIsChecked;
        private bool _ECSetupAllgmeinIsChecked;
        private bool _ECIntExtOeffnertastenRufTastenIsChecked;
        private bool _ECCodeIsChecked;
        private bool _ECKartenIsChecked;
        private bool _ECFingerIsChecked;

        private ConfigProvider _myConfigProvider = ConfigProvider.Instance;
        private XMLProjectdataManager _projectManager = XMLProjectdataManager.Instance;
        private ViewModelUpdateController _updatecontroller = ViewModelUpdateController.Instance;

        /// <summary>
        /// Starts in RationSelect.First, so after construction every mode-dependent Enable getter
        /// returns false and no checkbox setter accepts true until Druckauswahl is set to Second.
        /// </summary>
        private RationSelect _druckauswahl = RationSelect.First;

        /// <summary>
        /// Konstrukter
        /// </summary>
        public PrintMainViewModel()
        {
            
        }



        /// <summary>
        /// Wählt aus, was überhaupt gedruckt werden soll
        /// </summary>
        public RationSelect Druckauswahl
        {
            get
            {
                return _druckauswahl;
            }
            set
            {
                // The field is stored before the resets below because the RC and EC setters read
                // Druckauswahl; with First already in place they take their else branch and store
                // false.
                _druckauswahl = value;
                // Switching to First clears the RC and EC trees; each parent setter, on ending
                // unchecked, cascades false to its sub-boxes.
                if (value.Equals(RationSelect.First))
                {                   
                    ECIsChecked = false;
                    RCIsChecked = false;
                }
                OnPropertyChanged("Druckauswahl");

                // Needed because the Enable getters are computed and raise no notifications of
                // their own; without this call bound controls would keep showing the enabled and
                // checked state of the previous mode.
                PropertyChangeAll();
            }
        }

        /// <summary>
        /// Alle Proeprties ändern
        /// </summary>
        private void PropertyChangeAll()
        {
            // The strings must match the public property names exactly, because listeners identify
            // the changed property only by this name.
            OnPropertyChanged("EnableSystemProjekt");
            OnPropertyChanged("EnableRCDRM");
            OnPropertyChanged("EnableAllgmeineInfos");
            OnPropertyChanged("EnableEinträge");
            OnPropertyChanged("EnableServicenamen");
            OnPropertyChanged("EnableEC");
            OnPropertyChanged("EnableECSetupAllgmein");
            OnPropertyChanged("EnableECIntExtOeffnertastenRufTasten");
            OnPropertyChanged("EnableECCode");            
            OnPropertyChanged("EnableECKarten");
            OnPropertyChanged("EnableECFinger");

            OnPropertyChanged("ProjectSystemIsChecked");
            OnPropertyChanged("RCIsChecked");
            OnPropertyChanged("RCIsallgmeinInfosChecked");
            OnPropertyChanged("RCIsEinträgeIsChecked");
            OnPropertyChanged("RCIsServiceChecked");
            OnPropertyChanged("ECIsChecked");
            OnPropertyChanged("ECSetupAllgmeinIsChecked");
            OnPropertyChanged("ECIntExtOeffnertastenRufTastenIsChecked");
            OnPropertyChanged("ECCodeIsChecked");
            OnPropertyChanged("ECKartenIsChecked");
            OnPropertyChanged("ECExtOeIsChecked");
            OnPropertyChanged("ECFingerIsChecked");
        }
        /// <summary>
        /// Wenn alle Schalter enabled
        /// </summary>
        public bool EnableSystemProjekt
        {
            get
            {
                // Computed on every read, so it follows Druckauswahl directly; true only in mode
                // Second.
                return Druckauswahl.Equals(RationSelect.Second);
            }
            set
            {
                _enableSystemProjekt = value;
            }
        }

        /// <summary>
        /// Wenn alle Schalter enabled
        /// </summary>
        public bool EnableRCDRM
        {
            get
            {
                // EnableRCDRM is the base of EnableAllgmeineInfos, EnableEinträge and
                // EnableServicenamen, so every RC sub-option needs mode Second.
                return Druckauswahl.Equals(RationSelect.Second);
            }
            set
            {
                _enableRCDRM = value;
            }
        }

        /// <summary>
        /// Wenn alle Schalter enabled
        /// </summary>
        public bool EnableAllgmeineInfos
        {
            get
            {
                // Shares EnableRCDRM's value, so general RC info needs only mode Second and no
                // connected device.
                return EnableRCDRM;
            }
        }

        /// <summary>
        /// Wenn alle Schalter enabled
        /// </summary>
        public bool EnableEinträge
        {
            get
            {
                // True when the RC base is enabled and either a DRM is connected, or a DIM and an
                // RC are both connected. Example: DRMConnected false, DIMConnected true,
                // RCConnected false gives false; with RCConnected also true it gives true.
                bool erg = false;
                if (GeräteAccessNodeController.Instance.DRMConnected && EnableRCDRM)
                {
                    erg = true;
                }
                else if (GeräteAccessNodeController.Instance.DIMConnected && GeräteAccessNodeController.Instance.RCConnected && EnableRCDRM)
                {
                    erg = true;
                }
                return erg;
            }
        }

        /// <summary>
        /// Wenn alle Schalter enabled
        /// </summary>
        public bool EnableServicenamen
        {
            get
            {
                // Stricter than EnableEinträge: a connected DRM alone is not enough, both DIM and
                // RC must be connected.
                return (GeräteAccessNodeController.Instance.DIMConnected && GeräteAccessNodeController.Instance.RCConnected && EnableRCDRM);
            }
        }

        /// <summary>
        /// Wenn alle Schalter enabled
        /// </summary>
        public bool EnableEC
        {
            get
            {
                // The EC group checks the mode itself and additionally needs ECConnected; the five
                // EC sub-option getters below return this value unchanged.
                return (GeräteAccessNodeController.Instance.ECConnected && Druckauswahl.Equals(RationSelect.Second));
            }
        }

        /// <summary>
        /// Wenn alle Schalter enabled
        /// </summary>
        public bool EnableECSetupAllgmein
        {
            get
            {
                return EnableEC;
            }
        }

        /// <summary>
        /// Wenn alle Schalter enabled
        /// </summary>
        public bool EnableECIntExtOeffnertastenRufTasten
        {
            get
            {
                return EnableEC;
            }
        }

        /// <summary>
        /// Wenn alle Schalter enabled
        /// </summary>
        public bool EnableECCode
        {
            get
            {
                return EnableEC;
            }
        }

        /// <summary>
        /// Wenn alle Schalter enabled
        /// </summary>
        public bool EnableECKarten
        {
            get
            {
                return EnableEC;
            }
        }

        /// <summary>
        /// Wenn alle Schalter enabled
        /// </summary>
        public bool EnableECFinger
        {
            get
            {
                return EnableEC;
            }
        }

        /// <summary>
        /// Wenn alle Schalter enabled
        /// </summary>
        public bool EnableSystemProjekt_AllPrint
        {
            get
            {
                // The _AllPrint getters carry no Druckauswahl check; the project and RC bases are
                // constantly true, so only connection flags limit the options built on them.
                return true;
            }
        }

        /// <summary>
        /// Wenn alle Schalter enabled
        /// </summary>
        public bool EnableRCDRM_AllPrint
        {
            get
            {
                return true;
            }
        }


        /// <summary>
        /// Wenn alle Schalter enabled
        /// </summary>
        public bool EnableAllgmeineInfos_AllPrint
        {
            get
            {
                return EnableRCDRM;
            }
        }

        /// <summary>
        /// Wenn alle Schalter enabled
        /// </summary>
        public bool EnableEinträge_AllPrint
        {
            get
            {
                bool erg = false;
                // Same DRM-or-DIM-plus-RC rule as EnableEinträge, but EnableRCDRM_AllPrint is
                // constantly true, so only the connection flags decide.
                if (GeräteAccessNodeController.Instance.DRMConnected && EnableRCDRM_AllPrint)
                {
                    erg = true;
                }
                else if (GeräteAccessNodeController.Instance.DIMConnected && GeräteAccessNodeController.Instance.RCConnected && EnableRCDRM_AllPrint)
                {
                    erg = true;
                }
                return erg;
            }
        }

        /// <summary>
        /// Wenn alle Schalter enabled
        /// </summary>
        public bool EnableServicenamen_AllPrint
        {
            get
            {
                return (GeräteAccessNodeController.Instance.DIMConnected && GeräteAccessNodeController.Instance.RCConnected && EnableRCDRM_AllPrint);
            }
        }

        /// <summary>
        /// Wenn alle Schalter enabled
        /// </summary>
        public bool EnableEC_AllPrint
        {
            get
            {
                // Only ECConnected decides here, and every EC _AllPrint sub-option getter returns
                // this value.
                return (GeräteAccessNodeController.Instance.ECConnected);
            }
        }

        /// <summary>
        /// Wenn alle Schalter enabled
        /// </summary>
        public bool EnableECSetupAllgmein_AllPrint
        {
            get
            {
                return EnableEC_AllPrint;
            }
        }

        /// <summary>
        /// Wenn alle Schalter enabled
        /// </summary>
        public bool EnableECIntExtOeffnertastenRufTasten_AllPrint
        {
            get
            {
                return EnableEC_AllPrint;
            }
        }

        /// <summary>
        /// Wenn alle Schalter enabled
        /// </summary>
        public bool EnableECCode_AllPrint
        {
            get
            {
                return EnableEC_AllPrint;
            }
        }

        /// <summary>
        /// Wenn alle Schalter enabled
        /// </summary>
        public bool EnableECKarten_AllPrint
        {
            get
            {
                return EnableEC_AllPrint;
            }
        }

        /// <summary>
        /// Wenn alle Schalter enabled
        /// </summary>
        public bool EnableECFinger_AllPrint
        {
            get
            {
                return EnableEC_AllPrint;
            }
        }

        /// <summary>
        /// Wenn alle Schalter enabled
        /// </summary>
        public bool ProjectSystemIsChecked
        {
            get
            {
                return _ProjectSystemIsChecked;
            }
            set
            {
                // A value is accepted only in mode Second with the section enabled; otherwise
                // false is stored.
                if (Druckauswahl.Equals(RationSelect.Second) && EnableSystemProjekt)
                {
                    _ProjectSystemIsChecked = value;
                    OnPropertyChanged("ProjectSystemIsChecked");
                }
                else
                {
                    _ProjectSystemIsChecked= false;
                }

            }
        }


        /// <summary>
        /// Wenn alle Schalter enabled
        /// </summary>
        public bool RCIsChecked
        {
            get
            {
                return _RCIsChecked;
            }
            set
            {
                // A request to check RC outside mode Second or without EnableRCDRM ends with the
                // parent unchecked, which then triggers the cascade below.
                if (Druckauswahl.Equals(RationSelect.Second) && EnableRCDRM)
                {
                    _RCIsChecked = value;
                    OnPropertyChanged("RCIsChecked");
                }
                else
                {
                    _RCIsChecked = false;
                } 
 
                //Wenn die RC nicht angezeigt wird, dass alle Boxen dieser unsichtbaren RC auch deaktiviert werden sollen
                if (_RCIsChecked == false)
                {
                    // These setters, given false, never call back into RCIsChecked, so the cascade
                    // does not recurse.
                    RCIsallgmeinInfosChecked = false;
                    RCIsEinträgeIsChecked = false;
                    RCIsServiceChecked = false;
                }
            }
        }



        /// <summary>
        /// Wenn alle Schalter enabled
        /// </summary>
        public bool RCIsallgmeinInfosChecked
        {
            get
            {
                return _RCIsallgmeinInfosChecked;
            }
            set
            {
                if (Druckauswahl.Equals(RationSelect.Second) && EnableAllgmeineInfos)
                {
                    _RCIsallgmeinInfosChecked = value;
                    // Checking a sub-box checks the parent as well; RCIsChecked set to true leaves
                    // the sub-boxes untouched, so the pair settles after one call.
                    if (value==true)
                    {
                        RCIsChecked = true;
                    }
                }
                else
                {
                    _RCIsallgmeinInfosChecked =false;
                }
                // Raised in both branches, so a rejected true is reported as unchecked to the
                // bound control.
                OnPropertyChanged("RCIsallgmeinInfosChecked");
            }
        }

        /// <summary>
        /// Wenn alle Schalter enabled
        /// </summary>
        public bool RCIsEinträgeIsChecked
        {
            get
            {
                return _RCIsEinträgeIsChecked;
            }
            set
            {
                // EnableEinträge already implies EnableRCDRM, so the RCIsChecked = true below is
                // always accepted when this branch runs.
                if (Druckauswahl.Equals(RationSelect.Second) && EnableEinträge)
                {
                    _RCIsEinträgeIsChecked = value;
                    if (value)
                    {
                        RCIsChecked = true;
                    }
                }
                else
                {
                    _RCIsEinträgeIsChecked = false;
                }
                OnPropertyChanged("RCIsEinträgeIsChecked");
            }
        }


        /// <summary>
        /// Wenn alle Schalter enabled
        /// </summary>
        public bool RCIsServiceChecked
        {
            get
            {
                return _RCIsServiceChecked;
            }
            set
            {
                // Service names need both DIM and RC connected; since EnableServicenamen implies
                // EnableRCDRM, the parent update below is accepted whenever this branch runs.
                if (Druckauswahl.Equals(RationSelect.Second) && EnableServicenamen)
                {
                    _RCIsServiceChecked = value;
                    if (value)
                    {
                        RCIsChecked = true;
                    }
                }
                else
                {
                    _RCIsServiceChecked = false;
                }
                OnPropertyChanged("RCIsServiceChecked");
            }
        }


        /// <summary>
        /// Wenn alle Schalter enabled
        /// </summary>
        public bool ECIsChecked
        {
            get
            {
                return _ECIsChecked;
            }
            set
            {
                // Unlike RCIsChecked, the notification is raised before the cascade, so listeners
                // see the parent change before the five sub-box changes.
                if (Druckauswahl.Equals(RationSelect.Second) && EnableEC)
                {
                    _ECIsChecked = value;
                }
                else
                {
                    _ECIsChecked = false;
                }                
                 OnPropertyChanged("ECIsChecked");

                 // Clears all five EC sub-boxes whenever the parent ends unchecked; each of them
                 // accepts false without calling back into ECIsChecked.
                 if (_ECIsChecked == false)
                 {
                     ECSetupAllgmeinIsChecked =false;
                     ECIntExtOeffnertastenRufTastenIsChecked =false;
                     ECCodeIsChecked =false;
                     ECKartenIsChecked = false;
                     ECFingerIsChecked = false;
                 }
            }
        }


        /// <summary>
        /// Wenn alle Schalter enabled
        /// </summary>
        public bool ECSetupAllgmeinIsChecked
        {
            get
            {
                return _ECSetupAllgmeinIsChecked;
            }
            set
            {
                if (Druckauswahl.Equals(RationSelect.Second) && EnableECSetupAllgmein)
                {
                    _ECSetupAllgmeinIsChecked = value;
                    if (value)
                    {
                        // EnableECSetupAllgmein equals EnableEC, so this parent update is accepted
                        // whenever this branch runs; the same holds for the other four EC
                        // sub-boxes.
                        ECIsChecked = true;
                    }
                }
                else
                {
                    _ECSetupAllgmeinIsChecked = false;
                }
                OnPropertyChanged("ECSetupAllgmeinIsChecked");
            }
        }



        /// <summary>
        /// Wenn alle Schalter enabled
        /// </summary>
        public bool ECIntExtOeffnertastenRufTastenIsChecked
        {
            get
            {
                return _ECIntExtOeffnertastenRufTastenIsChecked;
            }
            set
            {
                if (Druckauswahl.Equals(RationSelect.Second) && EnableECIntExtOeffnertastenRufTasten)
                {
                    _ECIntExtOeffnertastenRufTastenIsChecked = value;
                    if (value)
                    {
                        ECIsChecked = true;
                    }
                }
                else
                {
                    _ECIntExtOeffnertastenRufTastenIsChecked = false;
                }
                OnPropertyChanged("ECIntExtOeffnertastenRufTastenIsChecked");
            }
        }



        /// <summary>
        /// Wenn alle Schalter enabled
        /// </summary>
        public bool ECCodeIsChecked
        {
            get
            {
                return _ECCodeIsChecked;
            }
            set
            {
                if (Druckauswahl.Equals(RationSelect.Second) && EnableECCode)
                {
                    _ECCodeIsChecked = value;
                    if (value)
                    {
                        ECIsChecked = true;
                    }
                }
                else
                {
                    _ECCodeIsChecked = false;
                }
                OnPropertyChanged("ECCodeIsChecked");
            }
        }

        /// <summary>
        /// Wenn alle Schalter enabled
        /// </summary>
        public bool ECKartenIsChecked
        {
            get
            {
                return _ECKartenIsChecked;
            }
            set
            {
                if (Druckauswahl.Equals(RationSelect.Second) && EnableECKarten)
                {
                    _ECKartenIsChecked = value;
                    if (value)
                    {
                        ECIsChecked = true;
                    }
                }
                else
                {
                    _ECKartenIsChecked = false;
                }
                OnPropertyChanged("ECKartenIsChecked");
            }
        }


        /// <summary>
        /// Wenn alle Schalter enabled
        /// </summary>
        public bool ECFingerIsChecked
        {
            get
            {
                return _ECFingerIsChecked;
            }
            set
            {
                // A true value outside mode Second or without ECConnected is stored as false and
                // reported through the notification below, leaving the parent unchanged.
                if (Druckauswahl.Equals(RationSelect.Second) && EnableECFinger)
                {
                    _ECFingerIsChecked = value;
                    if (value)
                    {
                        ECIsChecked = true;
                    }
                }
                else
                {
                    _ECFingerIsChecked = false;
                }
                OnPropertyChanged("ECFingerIsChecked");
            }
        }
    }
}
