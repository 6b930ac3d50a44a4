/*
 * Builds a keyboard character table from an XML node and answers lookups against it. The
 * constructor walks the node's children once. It appends each child's values to four parallel
 * lists (name, PC code, DIM code, sort code) and to an observable collection of
 * KeyboardSonderzeichenModel records. The sort lookups rely on those lists staying index-aligned:
 * a code is found by its position in one list, and its sort value is read at the same position in
 * another.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml;

namespace ZalnoZo.Model
{
    public class VirtualKeyBoardBelegung
    {
        /// <summary>
        /// Position i in this list and in the PC, DIM and sort lists comes from the same XML child;
        /// replacing one list through its setter without the others breaks that alignment.
        /// </summary>
        private List<string> name = new List<string>();
        public List<string> Name
        {
            get { return name; }
            set { name = value; }
        }

        private ObservableCollection<KeyboardSonderzeichenModel> _SonderZeichenDerSprache = new ObservableCollection<KeyboardSonderzeichenModel>();
        public ObservableCollection<KeyboardSonderzeichenModel> SonderZeichenDerSprache
        {
            get { return _SonderZeichenDerSprache; }
            set { _SonderZeichenDerSprache = value; }
        }
                
        

        private List<int> _PCASCIIZeichen = new List<int>();
        public List<int> PCASCIIZeichen
        {
            get { return _PCASCIIZeichen; }
            set { _PCASCIIZeichen = value; }
        }

        private List<int> _DIMASCIIZeichen = new List<int>();
        public  List<int> DIMASCIIZeichen
        {
            get { return _DIMASCIIZeichen; }
            set { _DIMASCIIZeichen = value; }
        }
        

        byte[] bytebelegung = new byte[8];

        private List<int> sortierzeichen = new List<int>();
        public List<int> Sortierzeichen
        {
            get { return sortierzeichen; }
            set { sortierzeichen = value; }
        }	
 

        /// <summary>
        /// Leaves every list empty, so both isIn methods return -1 and both getSortAsci methods
        /// throw until lists are assigned.
        /// </summary>
        public VirtualKeyBoardBelegung() 
        
        { 
            
        }


        public VirtualKeyBoardBelegung(XmlNode KeyboardNode)
        {
            // Every child node must carry ASCPC, ASCIDIM, name, SortASC, showImage and B0 to B7; a
            // missing attribute makes .Value throw a NullReferenceException, and a non-numeric
            // value makes Convert.ToInt32 throw a FormatException.
            foreach (XmlNode KeyboardItem in KeyboardNode)
            {
                // The four Add calls run together for each child, which is what keeps the lists
                // aligned.
                _PCASCIIZeichen.Add(Convert.ToInt32(KeyboardItem.Attributes["ASCPC"].Value));
                _DIMASCIIZeichen.Add(Convert.ToInt32(KeyboardItem.Attributes["ASCIDIM"].Value));
                name.Add(KeyboardItem.Attributes["name"].Value);
                sortierzeichen.Add(Convert.ToInt32(KeyboardItem.Attributes["SortASC"].Value));

                SonderZeichenDerSprache.Add(new KeyboardSonderzeichenModel(
                    KeyboardItem.Attributes["name"].Value,
                    Helpers.GlobalHelpers.stringtoBool(KeyboardItem.Attributes["showImage"].Value),
                    Convert.ToInt32(KeyboardItem.Attributes["ASCPC"].Value),
                    Convert.ToInt32(KeyboardItem.Attributes["ASCIDIM"].Value),
                    Convert.ToInt32(KeyboardItem.Attributes["SortASC"].Value),
                    Convert.ToInt32(KeyboardItem.Attributes["B0"].Value),
                    Convert.ToInt32(KeyboardItem.Attributes["B1"].Value),
                    Convert.ToInt32(KeyboardItem.Attributes["B2"].Value),
                    Convert.ToInt32(KeyboardItem.Attributes["B3"].Value),
                    Convert.ToInt32(KeyboardItem.Attributes["B4"].Value),
                    Convert.ToInt32(KeyboardItem.Attributes["B5"].Value),
                    Convert.ToInt32(KeyboardItem.Attributes["B6"].Value),
                    Convert.ToInt32(KeyboardItem.Attributes["B7"].Value)));
            }
             
        }

        /// <summary>
        /// Überprüft ob ein Zeichen in der Zeichenliste (PC Zeichensatz) vorhanden ist.
        /// </summary>
        /// <param name="zeichen">Zeichen welches überprüft werden soll</param>
        /// <returns>Gibt das Zeichen zurück wenn im Zeichensatz, sonst -1</returns>
        public int isInPCASCII(int zeichen)
        {
            // Returns the code itself rather than a bool, so callers test the result against -1.
            if (PCASCIIZeichen.Contains(zeichen))
            {
                return zeichen;
            }
            return -1;

        }

        /// <summary>
        /// Überprüft ob ein Zeichen in der Zeichenliste (BUS Zeichensatz) vorhanden ist.
        /// </summary>
        /// <param name="zeichen">Zeichen welches überprüft werden soll</param>
        /// <returns>Gibt das Zeichen zurück wenn im Zeichensatz, sonst -1</returns>
        public int isInBusASCII(int zeichen)
        {
            if (_DIMASCIIZeichen.Contains(zeichen))
            {
                return zeichen;

            }
            return -1;
        }

        public int getSortAsciVonPCZeichen(int zeichen)
        {
            // IndexOf gives the first match, so with PC codes [65, 196] and sort codes [10, 20] a
            // lookup of 196 reads index 1 and returns 20; an unknown code gives -1 and the indexer
            // throws ArgumentOutOfRangeException.
            int indexOfZeichen = PCASCIIZeichen.IndexOf(zeichen);
            return sortierzeichen[indexOfZeichen];
        }

        public int getSortAsciVonDIMZeichen(int zeichen)
        {
            // Same lookup keyed on the DIM list; duplicate DIM codes resolve to the first one's
            // sort value.
            int indexOfZeichen = _DIMASCIIZeichen.IndexOf(zeichen);
            return sortierzeichen[indexOfZeichen];
        }
    }
}
