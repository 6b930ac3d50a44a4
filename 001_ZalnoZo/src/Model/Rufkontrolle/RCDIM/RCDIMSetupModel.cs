using System;
using System.Windows;
using System.Windows.Controls;
using System.Xml;
using ZalnoZo.Helpers;
using ZalnoZo.DataAccess;
using static ZalnoZo.Data.Globals;
using ZalnoZo.Controller;

namespace ZalnoZo.Model.Rufkontrolle.RCDIM
{
    /// <summary>
    /// Holds the display module option and saves it to the project XML on every change.
    /// </summary>
    public class RCDIMSetupModel : ViewModel.Zutrittskontrolle.MainModelNotificationClass
    {
        /// <summary>
        /// Reference to the Project Datamanager
        /// </summary>
        private XMLProjectdataManager _projectmanager = XMLProjectdataManager.Instance;

        private Boolean _DIMFunktionsweise; // operating mode of the DIM

        /// <summary>
        /// operating mode of the DIM
        /// </summary>
        public Boolean DIMFunktionsweise
        {
            get
            {
                return _DIMFunktionsweise;
            }
            set
            {
                _DIMFunktionsweise = value;
                OnPropertyChanged("DIMFunktionsweise");
                this._projectmanager.saveObjectinXML(this);
                // With a DIM connected, switching the option off resets the DRM standard sort
                // order to RationSelect.First.
                if (GeräteAccessNodeController.Instance.DIMConnected) // wenn DIM angeschlossen, wird bei deaktivierter Funktionsweise die Standardsortierung zurückgesetzt
                {
                    if (value == false)
                    {
                        this._projectmanager.ladeDRMSetup(ZalnoZo.Data.Globals.XMLTypes.tempXML).Standardsortierung = RationSelect.First;
                    }
                }
            }
        } // end DIMFunktionsweise

        /// <summary>
        /// Default Constructor
        /// </summary>
        public RCDIMSetupModel() { }

        public RCDIMSetupModel(System.Xml.XmlNode DIMSetup)
        {
            // The value is read from the "alphabet" attribute; a missing attribute throws
            // NullReferenceException.
            this._DIMFunktionsweise = GlobalHelpers.stringtoBool(DIMSetup.Attributes["alphabet"].Value);
        } // end constructor

        /// <summary>
        ///  saves the options to xml
        /// </summary>
        public void saveObjectToXML()
        {
            _projectmanager.saveObjectinXML(this);
        }
    } // end class
} // end namespace
