using System;

using ZalnoZo.ViewModel.Zutrittskontrolle;
using ZalnoZo.DataAccess;
using System.Xml;
using ZalnoZo.Model.Allgemein;
using ZalnoZo.Helpers;
using ZalnoZo.Data;
using ZalnoZo.Controller;

namespace ZalnoZo.Model.Allgemein
{
    /// <summary>
    /// Model für das BIM650
    /// </summary>
    public class BIM650Model : MainModelNotificationClass
    {
      
        //Repräsentiert die verbunden Information 
        private bool _isConnected;

        //Instanz auf den XML Manager
        XMLProjectdataManager _projectmanager = XMLProjectdataManager.Instance;

        //Info zur Firmeware
        private string _Firmeware = String.Empty;

        /// <summary>
        /// Konstruktor ohne Import
        /// </summary>
        public BIM650Model()
        {

        }

        /// <summary>
        /// Kontruktorf mit XML Node
        /// </summary>
        /// <param name="BIMNode"></param>
        public BIM650Model(XmlNode BIMNode)
        {
            // Both the "connected" and "firmware" attributes must exist; a missing one makes
            // Attributes[...] return null and .Value throw. Loading sets fields directly, so
            // nothing is saved or notified.
            _isConnected = GlobalHelpers.stringtoBool(BIMNode.Attributes["connected"].Value);
            _Firmeware = BIMNode.Attributes["firmware"].Value;
        }

        /// <summary>
        /// Setzt die Firmeware Informationen 
        /// </summary>
        public string Firmeware
        {
            get { return _Firmeware; }
            set
            {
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
                return GlobalHelpers.getConvertedFirmwareName(_Firmeware, Globals.Geräteanschlüsse.BIM);
            }
        }
        /// <summary>
        /// Gibt zurück ob BIM angeschlossen ist
        /// </summary>
        public bool IsConnected
        {
            get
            {
                return _isConnected;
            }
            set
            {
                _isConnected = value;
                // Disconnecting clears the firmware through its property, which saves once itself.
                // The save below then stores the cleared firmware together with the new flag.
                if (!value)
                {
                    Firmeware = String.Empty;
                }
                OnPropertyChanged("IsConnected");
                _projectmanager.saveObjectinXML(this);
                // Runs on every assignment, even when the value is unchanged.
                ViewModelUpdateController.Instance.updateFullTreeViewandSetToIndexAgain();
            }
        }

    }
}
