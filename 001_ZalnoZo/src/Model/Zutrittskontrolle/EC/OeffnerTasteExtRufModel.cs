/*
 * Holds eight text values, one for each extension slot 1 to 8. They come from attributes ske1 to
 * ske8 of an XML node, from eight integers passed to ImportData, or start as empty strings. Each
 * property setter stores its value, raises a change notification under its own property name and
 * then hands the whole model to the shared project manager for saving. ImportData fills all eight
 * slots at once and saves a single time.
 */
using System.Xml;
using ZalnoZo.DataAccess;
using ZalnoZo.ViewModel.Zutrittskontrolle;

namespace ZalnoZo.Model.Zutrittskontrolle.EC
{
    public class ÖffnerTasteExtRufModel : MainModelNotificationClass
    {
        /// <summary>
        /// Shared project manager, taken from its Instance property when the model is created.
        /// Every setter and ImportData pass this whole model to it, so all eight values are saved
        /// together rather than one at a time.
        /// </summary>
        private XMLProjectdataManager _projectManager = XMLProjectdataManager.Instance;

        #region private-Variablen
        /// <summary>
        /// Backing fields for slots 1 to 8. They stay empty strings until the XML constructor, a
        /// setter or ImportData fills them, and the parameterless constructor leaves all eight
        /// empty.
        /// </summary>
        private string skExt1RufLogNumber = "";
        private string skExt2RufLogNumber = "";
        private string skExt3RufLogNumber = "";
        private string skExt4RufLogNumber = "";
        private string skExt5RufLogNumber = "";
        private string skExt6RufLogNumber = "";
        private string skExt7RufLogNumber = "";
        private string skExt8RufLogNumber = "";
        #endregion

        #region Konstruktoren
        public ÖffnerTasteExtRufModel()
        {

        }
        /// <summary>
        /// Konstruktor zum erstellen des Modells anhand einer XML-Datei
        /// </summary>
        /// <param name="OeExtNode">XML-Knoten</param>
        public ÖffnerTasteExtRufModel(XmlNode OeExtNode)
        {
            // Reads attributes ske1 to ske8 in order. The attribute collection indexer returns
            // null for a missing name, so a node lacking any of them throws NullReferenceException
            // here and the remaining attributes are not read. Values are taken as raw text with no
            // check that they are numbers, and unlike the setters nothing is notified or saved
            // here.
            skExt1RufLogNumber = OeExtNode.Attributes["ske1"].Value;
            skExt2RufLogNumber = OeExtNode.Attributes["ske2"].Value;
            skExt3RufLogNumber = OeExtNode.Attributes["ske3"].Value;
            skExt4RufLogNumber = OeExtNode.Attributes["ske4"].Value;
            skExt5RufLogNumber = OeExtNode.Attributes["ske5"].Value;
            skExt6RufLogNumber = OeExtNode.Attributes["ske6"].Value;
            skExt7RufLogNumber = OeExtNode.Attributes["ske7"].Value;
            skExt8RufLogNumber = OeExtNode.Attributes["ske8"].Value;
         }
           
        #endregion

        #region Öffentliche Eigenschaften

        public string SkExt1RufLogNumber
        {
            get
            { return skExt1RufLogNumber; }
            // The field is updated before the notification so listeners read the new value, and
            // the save comes last so the stored model matches it. Assigning the same value again
            // still notifies and saves.
            set
            {
                skExt1RufLogNumber = value;
                OnPropertyChanged("SkExt1RufLogNumber");

                //speichert die Einstellungen
                _projectManager.saveObjectinXML(this);
            }
        }

        public string SkExt2RufLogNumber
        {
            get
            { return skExt2RufLogNumber; }
            set
            {
                skExt2RufLogNumber = value;
                OnPropertyChanged("SkExt2RufLogNumber");

                //speichert die Einstellungen
                _projectManager.saveObjectinXML(this);
            }
        }

        public string SkExt3RufLogNumber
        {
            get
            { return skExt3RufLogNumber; }
            set
            {
                skExt3RufLogNumber = value;
                OnPropertyChanged("SkExt3RufLogNumber");

                //speichert die Einstellungen
                _projectManager.saveObjectinXML(this);
            }
        }

        public string SkExt4RufLogNumber
        {
            get
            { return skExt4RufLogNumber; }
            set
            {
                skExt4RufLogNumber = value;
                OnPropertyChanged("SkExt4RufLogNumber");

                //speichert die Einstellungen
                _projectManager.saveObjectinXML(this);
            }
        }

        public string SkExt5RufLogNumber
        {
            get
            { return skExt5RufLogNumber; }
            set
            {
                skExt5RufLogNumber = value;
                OnPropertyChanged("SkExt5RufLogNumber");

                //speichert die Einstellungen
                _projectManager.saveObjectinXML(this);
            }
        }

        public string SkExt6RufLogNumber
        {
            get
            { return skExt6RufLogNumber; }
            set
            {
                skExt6RufLogNumber = value;
                OnPropertyChanged("SkExt6RufLogNumber");

                //speichert die Einstellungen
                _projectManager.saveObjectinXML(this);
            }
        }

        public string SkExt7RufLogNumber
        {
            get
            { return skExt7RufLogNumber; }
            set
            {
                skExt7RufLogNumber = value;
                OnPropertyChanged("SkExt7RufLogNumber");

                //speichert die Einstellungen
                _projectManager.saveObjectinXML(this);
            }
        }

        public string SkExt8RufLogNumber
        {
            get
            { return skExt8RufLogNumber; }
            set
            {
                skExt8RufLogNumber = value;
                OnPropertyChanged("SkExt8RufLogNumber");

                //speichert die Einstellungen
                _projectManager.saveObjectinXML(this);
            }
        }
        #endregion

        #region Import Methods
        /// <summary>
        /// Importiert XML-Daten in die ExtenstionSK-Variablen
        /// </summary>
        /// <param name="numberOne">ExtSkŽ1 Logische Rufnummer</param>
        /// <param name="numberTwo">ExtSkŽ2 Logische Rufnummer</param>
        public void ImportData(int numberOne, int numberTwo, int numberThree, int numberFour, int numberFive, int numberSix, int numberSeven, int numberEight)
        {
            // Only positive numbers are kept, as their decimal text, while zero or a negative
            // number becomes an empty string. For example, numberOne = 12 gives "12" and numberTwo
            // = 0 gives "". The fields are written directly, so no property change notifications
            // are raised.
            skExt1RufLogNumber = numberOne > 0 ? numberOne.ToString() : string.Empty;
            skExt2RufLogNumber = numberTwo > 0 ? numberTwo.ToString() : string.Empty;
            skExt3RufLogNumber = numberThree > 0 ? numberThree.ToString() : string.Empty;
            skExt4RufLogNumber = numberFour > 0 ? numberFour.ToString() : string.Empty;
            skExt5RufLogNumber = numberFive > 0 ? numberFive.ToString() : string.Empty;
            skExt6RufLogNumber = numberSix > 0 ? numberSix.ToString() : string.Empty;
            skExt7RufLogNumber = numberSeven > 0 ? numberSeven.ToString() : string.Empty;
            skExt8RufLogNumber = numberEight > 0 ? numberEight.ToString() : string.Empty;

            // A single save after all eight fields are set, instead of the eight saves that
            // assigning through the setters would cause.
            _projectManager.saveObjectinXML(this);
        }
        #endregion
    }
    
  }
