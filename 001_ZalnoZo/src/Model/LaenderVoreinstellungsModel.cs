/*
 * Country presets for one system language, loaded from an XML node: a virtual keyboard layout,
 * four default bell-text lines, a list of help text entries, a font name and an RC help text.
 * After construction, all properties are plain get/set wrappers without notification or saving.
 */
using System.Collections.Generic;
using System.Xml;
using static ZalnoZo.Data.Globals;
using ZalnoZo.Model.HilfeTexte;

namespace ZalnoZo.Model
{
    public class LänderVoreinstellungsModel
    {
        /// <summary>
        /// Starts as a default layout and is replaced only when a node is passed in.
        /// </summary>
        private VirtualKeyBoardBelegung keyboard = new VirtualKeyBoardBelegung();

        // Liste an Hilfetext einträgen
        private List<HilfeTextEintragModel> hilfeTexteEintragListe = new List<HilfeTextEintragModel>();

        private string _RCHilfeText = "";
        private SystemSprache aktuelleSprache = SystemSprache.Deutschland;
        private string _Schriftart = "";

        // Texte des Klingeltextes
        private string _DRMDefaulzeile1 = "";
        private string _DRMDefaulzeile2 = "";
        private string _DRMDefaulzeile3 = "";
        private string _DRMDefaulzeile4 = "";

        /// <summary>
        /// Reads the KeyBoard, KlingelText (Zeile1 to Zeile4), HilfeTexte and RCHilfetext children
        /// plus the font attribute. Every one except KeyBoard is dereferenced directly, so a
        /// missing element or attribute throws NullReferenceException.
        /// </summary>
        public LänderVoreinstellungsModel(XmlNode Landvoreinstellung, SystemSprache sprache)
        {
            aktuelleSprache = sprache;

            if (Landvoreinstellung != null)
            {
                keyboard = new VirtualKeyBoardBelegung(Landvoreinstellung["KeyBoard"]);
            }

            // Lesen der Texte des Klingeltextes
            XmlNode klingeltextNode = Landvoreinstellung["KlingelText"];
            DRMDefaulzeile1 = klingeltextNode["Zeile1"].InnerText;
            DRMDefaulzeile2 = klingeltextNode["Zeile2"].InnerText;
            DRMDefaulzeile3 = klingeltextNode["Zeile3"].InnerText;
            DRMDefaulzeile4 = klingeltextNode["Zeile4"].InnerText;

            // Lesen der Hilfetexte
            XmlNode hilfeTexteNode = Landvoreinstellung["HilfeTexte"];

            // Einträge übertragen in Liste
            foreach (XmlNode eintrag in hilfeTexteNode)
            {
                // Every child node of HilfeTexte becomes an entry. A read error inside one entry
                // is reported by HilfeTextEintragModel itself and does not stop the loop.
                hilfeTexteEintragListe.Add(new HilfeTextEintragModel(eintrag));
            }

          

            _Schriftart = Landvoreinstellung.Attributes["font"].Value;

            XmlNode rcHilfeTextNode = Landvoreinstellung["RCHilfetext"];
            // The RC help text is the inner text of the Text child of RCHilfetext.
            _RCHilfeText = rcHilfeTextNode["Text"].InnerText;
        }

        public List<HilfeTextEintragModel> HilfeTexteEintragListe
        {

            get { return hilfeTexteEintragListe; }
            set { hilfeTexteEintragListe = value; }
        }

        public string RCHilfeText
        {
            get { return _RCHilfeText; }
            set { _RCHilfeText = value; }
        }

        public SystemSprache AktuelleSprache
        {
            get { return aktuelleSprache; }
            set { aktuelleSprache = value; }
        }

        public VirtualKeyBoardBelegung Keyboard
        {
            get { return keyboard; }
            set { keyboard = value; }
        }

        public string Schriftart
        {
            get { return _Schriftart; }
            set { _Schriftart = value; }
        }

        public string DRMDefaulzeile1
        {
            get { return _DRMDefaulzeile1; }
            set { _DRMDefaulzeile1 = value; }
        }

        public string DRMDefaulzeile2
        {
            get { return _DRMDefaulzeile2; }
            set { _DRMDefaulzeile2 = value; }
        }

        public string DRMDefaulzeile3
        {
            get { return _DRMDefaulzeile3; }
            set { _DRMDefaulzeile3 = value; }
        }

        public string DRMDefaulzeile4
        {
            get { return _DRMDefaulzeile4; }
            set { _DRMDefaulzeile4 = value; }
        }
    }
}
