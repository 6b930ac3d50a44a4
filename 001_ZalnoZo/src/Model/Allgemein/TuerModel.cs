/*
 * Models one door with five device ports (COM, DIM, DRM, ELM, FPM), together with its number,
 * name, connection flag and per-port firmware strings. The notifying setters write the whole
 * object back to project XML through XMLProjectdataManager.saveObjectinXML unless DoNotSave is
 * set. Port setters clear that port's firmware when it is disabled, raise change notifications,
 * and let GeräteAccessNodeController recompute port state; depending on its COMConnected,
 * ELMConnected, FPMConnected or DIMoRDRM values, they then ask ViewModelUpdateController to
 * rebuild the tree view. DIM and DRM exclude each other: the DRMDIMNone setter and
 * refreshDRMDIMStatus switch off whichever port the current mode rules out.
 */
using System;
using static ZalnoZo.Data.Globals;
using ZalnoZo.Helpers;
using System.Xml;
using ZalnoZo.Controller;
using ZalnoZo.ViewModel.Zutrittskontrolle;
using ZalnoZo.DataAccess;
using ZalnoZo.Resources;

namespace ZalnoZo.Model.Allgemein
{
    public class TürModel : MainModelNotificationClass
    {
        /// <summary>
        /// When true, SaveObject writes nothing, so several properties can be assigned without one
        /// XML write per setter.
        /// </summary>
        private bool doNotSave = false;
        
        /// <summary>
        /// Shared singleton, used both for saving this object and for reading the FPM setup in
        /// IsMasterFPM.
        /// </summary>
        private XMLProjectdataManager _projectmanager = XMLProjectdataManager.Instance;
        private string _name = "";
        /// <summary>
        /// Connection state is held as the strings "True"/"False"; the first constructor compares
        /// exactly against "True", and the Name setter writes these two strings.
        /// </summary>
        private string _isConnected = "False";
        /// <summary>
        /// Stays "-1" until a number is given; IsMasterFPM parses it with Convert.ToInt32, and the
        /// port labels append it, e.g. "COM -1".
        /// </summary>
        private string _number = "-1";
        public string defaultFWStringPrefix = "FW: ";
        private bool _isCOMEnabled;
        private bool _isDIMEnabled;
        private bool _isDRMEnabled;

        private bool _isELMEnabled;
        private bool _isFPMEnabled;

        /// <summary>
        /// The DIM/DRM choice for this door, NONE by default; setting it through the property
        /// disables the excluded port.
        /// </summary>
        private DIMORDRM _DRMDIMNone = DIMORDRM.NONE;

        private string _ComFirmeware = "";
        private string _DimFirmeware = "";
        private string _DrmFirmeware = "";
        private string _ElmFirmeware = "";
        private string _FpmFirmeware = "";

        /// <summary>
        /// Name and port flags are taken only when isConnected is exactly "True" (case-sensitive);
        /// otherwise the name is blank and every port flag stays false. Number, mode and connection
        /// string are stored in both cases, and because fields are written directly, no setter runs
        /// and nothing is notified or saved.
        /// </summary>
        public TürModel(string name, string nummer, bool isCOMEnabled, bool isDIMEnabled, bool isDRMEnabled, bool isELMEnabled, bool isFPMEnabled, string isConnected, DIMORDRM DRMDIMNone)
        {
            if (isConnected == "True")
            {
                _name = name;
                _isCOMEnabled = isCOMEnabled;
                _isDIMEnabled = isDIMEnabled;
                _isDRMEnabled = isDRMEnabled;
                _isELMEnabled = isELMEnabled;
                _isFPMEnabled = isFPMEnabled;
            }
            else
            {
                _name = "";
            }
            _isConnected = isConnected;
            _DRMDIMNone = DRMDIMNone;
            _number = nummer;
        }

        /// <summary>
        /// Name and the five port flags are read only when the Name child has text; id and the
        /// firmware attributes are read in every case. A missing child or attribute throws
        /// NullReferenceException. Because fields are set directly, loading neither notifies nor
        /// saves.
        /// </summary>
        public TürModel(XmlNode node, DIMORDRM DRMDIMNone)
        {
            
            if (!String.IsNullOrEmpty(node["Name"].InnerText))
            {
                _isConnected = node.Attributes["isConnected"].Value = "true";
                _name = node["Name"].InnerText;
                _isCOMEnabled = GlobalHelpers.stringtoBool(node["COM"].Attributes["connected"].Value);
                _isDIMEnabled = GlobalHelpers.stringtoBool(node["DIM"].Attributes["connected"].Value);
                // The ELM flag is read from the child named "EM", not "ELM".
                _isELMEnabled = GlobalHelpers.stringtoBool(node["EM"].Attributes["connected"].Value);
                _isFPMEnabled = GlobalHelpers.stringtoBool(node["FPM"].Attributes["connected"].Value);
                _isDRMEnabled = GlobalHelpers.stringtoBool(node["DRM"].Attributes["connected"].Value);
            }
            _number = node.Attributes["id"].Value;
            _DRMDIMNone = DRMDIMNone;
            // setFirmeware expects COM, DRM, ELM, FPM, DIM in that order, so the arguments follow
            // that order rather than the field order.
            setFirmeware(node["COM"].Attributes["firmware"].Value, node["DRM"].Attributes["firmware"].Value, node["EM"].Attributes["firmware"].Value, node["FPM"].Attributes["firmware"].Value, node["DIM"].Attributes["firmware"].Value);
        }

        /// <summary>
        /// Goes through the Name setter, so construction already saves the object and sets
        /// IsConnected from whether the resource text is empty.
        /// </summary>
        public TürModel()
        {
            this.Name = ViewUIStrings.A7;
        }

        public DIMORDRM DRMDIMNone
        {
            get { return _DRMDIMNone; }
            // NONE disables both DRM and DIM, DIM disables DRM, and DRM disables DIM. Those port
            // setters save and refresh the controllers themselves, before this setter raises its
            // own notification and saves.
            set
            {
                _DRMDIMNone = value;


                if (_DRMDIMNone == DIMORDRM.NONE)
                {
                    IsDRMEnabled = false;
                    IsDIMEnabled = false;
                }
                else if (_DRMDIMNone == DIMORDRM.DIM)
                {
                    IsDRMEnabled = false;
                }
                else if (_DRMDIMNone == DIMORDRM.DRM)
                {
                    IsDIMEnabled = false;
                }

                OnPropertyChanged("DRMDIMNone");
                SaveObject();
            }
        }

        public Boolean IsMasterFPM
        {
            get
            {
                // Loads the FPM setup from the temporary XML, finds the entry for this door number
                // and returns its MasterDB flag; a non-numeric number makes Convert.ToInt32 throw
                // FormatException.
                return _projectmanager.ladeECFPMSetup(XMLTypes.tempXML).getFPMIDWithTürNummer(Convert.ToInt32(_number.ToString())).MasterDB;
            }
        }
        public bool EnableDIM
        {
            // DIM is allowed unless the controller's global mode is DRM; NONE, DIM and any other
            // value all yield true.
            get
            {
                if (GeräteAccessNodeController.Instance.DIMoRDRM.Equals(DIMORDRM.NONE))
                {
                    return true;
                }
                else if (GeräteAccessNodeController.Instance.DIMoRDRM.Equals(DIMORDRM.DIM))
                {
                    return true;
                }
                else if (GeräteAccessNodeController.Instance.DIMoRDRM.Equals(DIMORDRM.DRM))
                {
                    return false;
                }               
                else 
                {
                    return true;
                }        
            }
        }

        public bool EnableDRM
        {
            // Mirror of EnableDIM: false only when the global mode is DIM.
            get
            {
                if (GeräteAccessNodeController.Instance.DIMoRDRM.Equals(DIMORDRM.NONE))
                {
                    return true;
                } else if (GeräteAccessNodeController.Instance.DIMoRDRM.Equals(DIMORDRM.DIM)) {                
                    return false;
                }
                else if (GeräteAccessNodeController.Instance.DIMoRDRM.Equals(DIMORDRM.DRM))
                {
                    return true;
                }
                else
                {
                    return true;
                }
            }
        }
       
        public string ComFirmeware
        {
            get { return _ComFirmeware; }
            // Each firmware setter also notifies the matching ...Anzeige property, because that
            // display text is derived from the same field and has no setter of its own.
            set
            {
                _ComFirmeware = value;
                OnPropertyChanged("ComFirmeware");
                OnPropertyChanged("ComFirmewareAnzeige");
                SaveObject();
            }
        }

        public string DimFirmeware
        {
            get { return _DimFirmeware; }
            set
            {
                _DimFirmeware = value;
                OnPropertyChanged("DimFirmeware");
                OnPropertyChanged("DimFirmewareAnzeige");
                SaveObject();
            }
        }

        public string DrmFirmeware
        {
            get { return _DrmFirmeware; }
            set
            {
                _DrmFirmeware = value;               
                OnPropertyChanged("DrmFirmeware");
                OnPropertyChanged("DrmFirmewareAnzeige");
                SaveObject();
            }
        }

        public string ElmFirmeware
        {
            get { return _ElmFirmeware; }
            set
            {
                _ElmFirmeware = value;
                OnPropertyChanged("ElmFirmeware");
                OnPropertyChanged("ElmFirmewareAnzeige");
                SaveObject();
            }
        }

        public string FpmFirmeware
        {
            get { return _FpmFirmeware; }
            set
            {
                _FpmFirmeware = value;
                OnPropertyChanged("FpmFirmeware");
                OnPropertyChanged("FpmFirmewareAnzeige");
                SaveObject();
            }
        }

        public string ComFirmewareAnzeige
        {
            // Display text is produced by GlobalHelpers.getConvertedFirmwareName from the raw
            // firmware string and the port type; it changes only through the matching firmware
            // setter's notification.
            get { return GlobalHelpers.getConvertedFirmwareName(_ComFirmeware , Geräteanschlüsse.COM); }
        }

        public string DimFirmewareAnzeige
        {
            get { return GlobalHelpers.getConvertedFirmwareName(_DimFirmeware, Geräteanschlüsse.DIM); }
        }

        public string DrmFirmewareAnzeige
        {
            get { return GlobalHelpers.getConvertedFirmwareName(_DrmFirmeware, Geräteanschlüsse.DRM); }
        }

        public string ElmFirmewareAnzeige
        {
            get { return GlobalHelpers.getConvertedFirmwareName(_ElmFirmeware, Geräteanschlüsse.ELM); }
        }

        public string FpmFirmewareAnzeige
        {
            get { return GlobalHelpers.getConvertedFirmwareName(_FpmFirmeware, Geräteanschlüsse.FPM); }
        }

        public String IsConnected
        {
            get { return _isConnected; }
            set
            {
                _isConnected = value;
                OnPropertyChanged("IsConnected");
                SaveObject();
            }
        }

        public string Name
        {
            get { return _name; }
            // Saves before notifying, then derives IsConnected: "" gives "False", and any other
            // value, including null, gives "True". That IsConnected assignment saves a second
            // time.
            set
            {
                _name = value;
                SaveObject();
                OnPropertyChanged("Name");

                if (_name == "")
                {
                    IsConnected = "False";
                }
                else
                {
                    IsConnected = "True";
                }

                

            }
        }

        public string Number
        {
            get { return _number; }
            set
            {
                _number = value;
                OnPropertyChanged("Number");
                SaveObject();

            }
        }

        public bool IsCOMEnabled
        {
            get { return _isCOMEnabled; }
            // Disabling also clears ComFirmeware, which saves on its own. When COM is enabled
            // while the controller reports it not connected, the tree is rebuilt without
            // refreshing the controller. Otherwise the controller is refreshed first, and the tree
            // is rebuilt only when COM was disabled and the controller now reports it
            // disconnected.
            set
            {
                _isCOMEnabled = value;

                if (!value)
                {
                    ComFirmeware = "";
                }

                OnPropertyChanged("IsCOMEnabled");
                SaveObject();



                if (value == true && GeräteAccessNodeController.Instance.COMConnected == false)
                {
                    ViewModelUpdateController.Instance.updateFullTreeViewandSetToIndexAgain();
                }
                else
                {
                    GeräteAccessNodeController.Instance.updateAnschlussController();

                    if (value == false && GeräteAccessNodeController.Instance.COMConnected == false)
                    {
                        ViewModelUpdateController.Instance.updateFullTreeViewandSetToIndexAgain();
                    }
                }
            }
        }

        public bool IsDIMEnabled
        {
            get { return _isDIMEnabled; }
            // Records the controller's DIM/DRM mode, refreshes the controller and saves, then lets
            // refreshDRMDIMStatus compare the old and new modes; a changed mode may switch off the
            // DRM port.
            set
            {
                _isDIMEnabled = value;

                if (!value)
                {
                    DimFirmeware = "";
                }

                OnPropertyChanged("IsDIMEnabled");
                // Must be read before updateAnschlussController, otherwise refreshDRMDIMStatus
                // could not tell whether this change switched the global mode.
                DIMORDRM oldStatus = GeräteAccessNodeController.Instance.DIMoRDRM;
                GeräteAccessNodeController.Instance.updateAnschlussController();
                SaveObject();
                refreshDRMDIMStatus(oldStatus);
            }
        }

        public bool IsDRMEnabled
        {
            get { return _isDRMEnabled; }
            // Same sequence as IsDIMEnabled; a resulting mode change may switch off the DIM port.
            set
            {
                _isDRMEnabled = value;
                
                if (!value)
                {
                    DrmFirmeware = "";
                }

                OnPropertyChanged("IsDRMEnabled");
                DIMORDRM oldStatus = GeräteAccessNodeController.Instance.DIMoRDRM;
                GeräteAccessNodeController.Instance.updateAnschlussController();
                SaveObject();
                refreshDRMDIMStatus(oldStatus);
            }
        }

        public bool IsELMEnabled
        {
            get { return _isELMEnabled; }
            // Same pattern as IsCOMEnabled, keyed on the controller's ELMConnected flag.
            set
            {
                _isELMEnabled = value;

                if (!value)
                {
                    ElmFirmeware = "";
                }

                OnPropertyChanged("IsELMEnabled");
                SaveObject();



                if (value == true && GeräteAccessNodeController.Instance.ELMConnected == false)
                {
                    ViewModelUpdateController.Instance.updateFullTreeViewandSetToIndexAgain();
                }
                else
                {
                    GeräteAccessNodeController.Instance.updateAnschlussController();

                    if (value == false && GeräteAccessNodeController.Instance.ELMConnected == false)
                    {
                        ViewModelUpdateController.Instance.updateFullTreeViewandSetToIndexAgain();
                    }
                }
            }
        }

        public bool IsFPMEnabled
        {
            get { return _isFPMEnabled; }
            // Same pattern as IsCOMEnabled, keyed on the controller's FPMConnected flag.
            set
            {
                _isFPMEnabled = value;

                if (!value)
                {
                    FpmFirmeware = "";
                }

                OnPropertyChanged("IsFPMEnabled");
                SaveObject();

                if (value == true && GeräteAccessNodeController.Instance.FPMConnected == false)
                {
                    ViewModelUpdateController.Instance.updateFullTreeViewandSetToIndexAgain();
                }
                else
                {
                    GeräteAccessNodeController.Instance.updateAnschlussController();

                    if (value == false && GeräteAccessNodeController.Instance.FPMConnected == false)
                    {
                        ViewModelUpdateController.Instance.updateFullTreeViewandSetToIndexAgain();
                    }
                }

            }
        }


        /// <summary>
        /// Plain auto-property; changing it neither notifies nor saves.
        /// </summary>
        public int FPMKennung { get; set; }

        public String COMName
        {
            // Port labels join a prefix and the door number, e.g. number "3" gives "COM 3"; the
            // other four labels work the same way.
            get { return ("COM " + _number); ; }
        }

        public String DRMName
        {
            get { return ("DRM " + _number); ; }
        }

        public String DIMName
        {
            get { return ("DIM " + _number); ; }
        }

        public String ELMName
        {
            get { return ("ELM " + _number); ; }
        }

        public String FPMName
        {
            get { return ("FPM " + _number); ; }
        }

        public bool DoNotSave
        {
            get { return doNotSave; }
            set { doNotSave = value; }
        }
        
        /// <summary>
        /// Writes the five firmware fields directly, bypassing the setters, so no notification and
        /// no save occur.
        /// </summary>
        public void setFirmeware(string comFirmware, string drmFirmware, string elmFirmware, string fpmFirmeware, string dimFirmware)
        {
            _ComFirmeware = comFirmware;
            _DimFirmeware = dimFirmware;
            _DrmFirmeware = drmFirmware;
            _ElmFirmeware = elmFirmware;
            _FpmFirmeware = fpmFirmeware;
        }

        /// <summary>
        /// Refreshes the controller and does more only if its global mode now differs from
        /// oldStatus: it then disables the port the new mode excludes and rebuilds the tree.
        /// Disabling a port re-enters that port's setter, which runs its own refresh.
        /// </summary>
        public void refreshDRMDIMStatus(DIMORDRM oldStatus) {
            GeräteAccessNodeController.Instance.updateAnschlussController();

            if (GeräteAccessNodeController.Instance.DIMoRDRM.Equals(oldStatus) == false)
            {
                if (GeräteAccessNodeController.Instance.DIMoRDRM.Equals(DIMORDRM.NONE))
                {
                    IsDIMEnabled = false;
                    IsDIMEnabled = false;
                    ViewModelUpdateController.Instance.updateFullTreeViewandSetToIndexAgain();
                }
                else if (GeräteAccessNodeController.Instance.DIMoRDRM.Equals(DIMORDRM.DIM))
                {
                    IsDRMEnabled = false;
                    ViewModelUpdateController.Instance.updateFullTreeViewandSetToIndexAgain();
                }
                else if (GeräteAccessNodeController.Instance.DIMoRDRM.Equals(DIMORDRM.DRM))
                {
                    IsDIMEnabled = false;
                    ViewModelUpdateController.Instance.updateFullTreeViewandSetToIndexAgain();
                }
            }
        }

        /// <summary>
        /// Persists the whole object in one call, and is skipped while DoNotSave is true.
        /// </summary>
        public void SaveObject()
        {
            if (!doNotSave)
            {
                _projectmanager.saveObjectinXML(this);
            }
        }
    }
}
