/*
 * Holds the EC lock time in minutes and the EC password. Each property write saves the whole
 * object through the shared project manager before notifying. Constructors assign the fields
 * directly, so creating or loading an instance never saves.
 */
using ZalnoZo.DataAccess;
using ZalnoZo.Resources;
using ZalnoZo.ViewModel.Zutrittskontrolle;
using ZalnoZo.Helpers;
using ZalnoZo.Helpers.Datatypes;
using ZalnoZo.Controller;
using static ZalnoZo.Data.Globals;
using System;
using System.Xml;

namespace ZalnoZo.Model.Zutrittskontrolle.EC
{
    public class ECSetupModel : MainModelNotificationClass
    {
        private ZalnoZo.DataAccess.XMLProjectdataManager _projectManager = XMLProjectdataManager.Instance;

        private int _ecSperrZeitinMin;

        private string _ecPasswort = "";

        public int EcSperrZeitinMin
        {
            get { return _ecSperrZeitinMin; }
            set
            {
                _ecSperrZeitinMin = value;
                _projectManager.saveObjectinXML(this);
                OnPropertyChanged("EcSperrZeitinMin");
            }
        }
        public string EcPasswort
        {
            get
            {
                return _ecPasswort;
            }
            set
            {
                _ecPasswort = value;
                _projectManager.saveObjectinXML(this);
                OnPropertyChanged("EcPasswort");
            }
        }
        public ECSetupModel()
        {

        }
        public ECSetupModel(int sperrzeit, string passwort)
        {
            _ecSperrZeitinMin = sperrzeit;
            _ecPasswort = passwort;
        }
        public ECSetupModel(XmlNode defintionNode)
        {
            // Convert.ToInt32 throws FormatException for non-numeric text. A missing attribute
            // throws NullReferenceException.
            _ecSperrZeitinMin = Convert.ToInt32(defintionNode.Attributes["sperrzeit"].Value);
            _ecPasswort = defintionNode.Attributes["passwort"].Value;
        }
    }
}
