using System;
using ZalnoZo.ViewModel.Zutrittskontrolle;
using System.Xml;
using ZalnoZo.DataAccess;
using ZalnoZo.Helpers;

namespace ZalnoZo.Model.Rufkontrolle.DRM
{
    /// <summary>
    /// Modelklasse für Ruhetext des DRM
    /// </summary>
    public class DRMRuhetextModel : MainModelNotificationClass
    {
        /// <summary>
        /// There is no doNotSave flag here, so every setter and ImportData write to the XML file at
        /// once.
        /// </summary>
        private XMLProjectdataManager _projectmanager = XMLProjectdataManager.Instance;

        #region MemberVariablen

        /// <summary>
        /// Wert des Timeoutes für den Ruhetext bis zur Anzeige
        /// </summary>
        private int _timeOut = -1;
        /// <summary>
        /// Inhalt der Ruhetextzeile 1
        /// </summary>
        private string _zeile1 = "";
        /// <summary>
        /// Inhalt der Ruhetextzeile 2
        /// </summary>
        private string _zeile2 = "";
        /// <summary>
        /// Inhalt der Ruhetextzeile 3
        /// </summary>
        private string _zeile3 = "";

        #endregion
        #region Constructoren

        /// <summary>
        /// Constructor
        /// </summary>
        public DRMRuhetextModel()
        {
            
        }
        /// <summary>
        /// Constructor 
        /// </summary>
        /// <param name="RCRuhetext">Ruhetext über XMLNode wird die Modelklasse befüllt</param>
        public DRMRuhetextModel(XmlNode RCRuhetext)
        {
            // Stored text was made safe for XML and is turned back into the original characters
            // here; the setters store values unchanged.
            _zeile1 = RCRuhetext["Zeile1"].InnerText.convertValidSafeStringBackToInvalidChar();
            _zeile2 = RCRuhetext["Zeile2"].InnerText.convertValidSafeStringBackToInvalidChar();
            _zeile3 = RCRuhetext["Zeile3"].InnerText.convertValidSafeStringBackToInvalidChar();
            // Convert.ToInt32 throws FormatException on a non-numeric timeout and
            // OverflowException on values outside the int range; a missing element throws before
            // parsing.
            _timeOut = Convert.ToInt32(RCRuhetext["timeOut"].InnerText);
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="zeile1">Inhalt der ersten Ruhetextzeile</param>
        /// <param name="zeile2">Inhalt der zweiten Ruhetextzeile</param>
        /// <param name="zeile3">Inhalt der dritten Ruhetextzeile</param>
        /// <param name="timeOut">Timeout des Ruhetextes bis zur Anzeige</param>
        public DRMRuhetextModel(string zeile1, string zeile2, string zeile3, int timeOut)
        {
            _zeile1 = zeile1;
            _zeile2 = zeile2;
            _zeile3 = zeile3;
            _timeOut = timeOut;
        }

        #endregion
        #region Properties (Binding enabling)

        /// <summary>
        /// Timeout for Ruhetexts TimeoutProperty
        /// </summary>
        public string TimeOut
        {
            get
            {
                return _timeOut.ToString();
            }
            set
            {
                // An empty input stores 0 instead of throwing. Any other non-numeric text still
                // throws FormatException from Convert.ToInt32.
                if (value != "")
                {
                    _timeOut = Convert.ToInt32(value);
                }
                else
                {
                    _timeOut = 0;
                }
                OnPropertyChanged("TimeOut");
                _projectmanager.saveObjectinXML(this);
            }
        }

        /// <summary>
        /// Zeile 1 Vor wandeln IN BUS-asciicode
        /// </summary>
        public string Zeile1Vor_asBusASCII
        {
            // Each line is converted to bus encoding with 18 as the length argument to match the
            // 18-character display lines; the stored text stays in PC form.
            get { return _zeile1.convertASCIIfromPCtoBUS(18); }
        }
        /// <summary>
        /// Zeile 2 Vor wandeln IN BUS-asciicode
        /// </summary>
        public string Zeile2_asBusASCII
        {
            get { return _zeile2.convertASCIIfromPCtoBUS(18); }
        }
        /// <summary>
        /// Zeile 3 Vor wandeln IN BUS-asciicode
        /// </summary>
        public string Zeile3_asBusASCII
        {
            get { return _zeile3.convertASCIIfromPCtoBUS(18); }
        }



        /// <summary>
        /// Zeile 1 Vor (18 Zeichen)
        /// 
        /// </summary>
        public string Zeile1
        {
            get
            {
                return _zeile1;
            }
            set
            {
                _zeile1 = value;
                OnPropertyChanged("Zeile1");
                _projectmanager.saveObjectinXML(this);
            }
        }
        /// <summary>
        /// Zeile 2 Vor (18 Zeichen)
        /// </summary>
        public string Zeile2
        {
            get
            {
                return _zeile2;
            }
            set
            {
                _zeile2 = value;
                OnPropertyChanged("Zeile2");
                _projectmanager.saveObjectinXML(this);
            }
        }
        /// <summary>
        /// Zeile 3 Vor (18 Zeichen)
        /// </summary>
        public string Zeile3
        {
            get
            {
                return _zeile3;
            }
            set
            {
                _zeile3 = value;
                OnPropertyChanged("Zeile3");
                _projectmanager.saveObjectinXML(this);
            }
        }

        #endregion
        #region Methoden

        /// <summary>
        /// The assignments go through the setters, so each of the three lines raises a notification
        /// and saves the object separately.
        /// </summary>
        public void ersetztenAllerSonderzeichendurchFragezeichen()
        {
            Zeile1 = Zeile1.setQuestionSignForEspecialCharsInString();
            Zeile2 = Zeile2.setQuestionSignForEspecialCharsInString();
            Zeile3 = Zeile3.setQuestionSignForEspecialCharsInString();
        }

        /// <summary>
        /// Fields are set directly, so no change notification is raised and bound views keep
        /// showing the old text until they re-read.
        /// </summary>
        public void ImportData(string lineOne, string lineTwo, string lineThree)
        {
            _zeile1 = lineOne;
            _zeile2 = lineTwo;
            _zeile3 = lineThree;
            _projectmanager.saveObjectinXML(this);
        }

        #endregion
    }


}
