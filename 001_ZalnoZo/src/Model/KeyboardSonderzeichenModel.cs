/*
 * Holds one special-character entry for a keyboard: a display name, a flag for showing its image,
 * a PC and a DIM character code, a sort value and eight integer slots B0 to B7. Every integer
 * field starts at -1, and the single constructor overwrites each field with its argument. The
 * properties only store and return values, with no checks and no change notification.
 */
using System;

namespace ZalnoZo.Model
{
    public class KeyboardSonderzeichenModel
    {
        private string name = "";

        public String Name
        {
            get { return name; }
            set { name = value; }
        }

        private bool _ImageVisibility;

        public bool ImageVisibility
        {
            get { return _ImageVisibility; }
            set { _ImageVisibility = value; }
        }


        private int _sortierZeichen = -1;

        private int _PCASCIIZeichen = -1;

        public int PCASCIIZeichen
        {
            get { return _PCASCIIZeichen; }
            set { _PCASCIIZeichen = value; }
        }

        private int _DIMASCIIZeichen = -1;

        public int DIMASCIIZeichen
        {
            get { return _DIMASCIIZeichen; }
            set { _DIMASCIIZeichen = value; }
        }

        private int _B0 = -1;

        public int B0
        {
            get { return _B0; }
            set { _B0 = value; }
        }

        private int _B1 = -1;

        public int B1
        {
            get { return _B1; }
            set { _B1 = value; }
        }

        private int _B2 = -1;

        public int B2
        {
            get { return _B2; }
            set { _B2 = value; }
        }

        private int _B3 = -1;

        public int B3
        {
            get { return _B3; }
            set { _B3 = value; }
        }


        private int _B4 = -1;

        public int B4
        {
            get { return _B4; }
            set { _B4 = value; }
        }

        private int _B5 = -1;

        public int B5
        {
            get { return _B5; }
            set { _B5 = value; }
        }

        private int _B6 = -1;

        public int B6
        {
            get { return _B6; }
            set { _B6 = value; }
        }

        private int _B7 = -1;

        public int B7
        {
            get { return _B7; }
            set { _B7 = value; }
        }

        /// <summary>
        /// The arguments are positional ints, with the PC code before the DIM code and the sort
        /// value after both. The compiler cannot catch two of them swapped, so callers must keep
        /// this order.
        /// </summary>
        public KeyboardSonderzeichenModel(string name, Boolean imageVisib, int ascIIasPC, int ascIIasDIM, int sortierZeichen, int b0, int b1, int b2, int b3, int b4, int b5, int b6, int b7)
        {
            this.name = name;
            this._DIMASCIIZeichen = ascIIasDIM;
            this._PCASCIIZeichen = ascIIasPC;
            this._sortierZeichen = sortierZeichen;

            // B0 to B7 pass through their setters while the other values go straight to fields;
            // both paths only store the value, so the result is the same.
            this.B0 = b0;
            this.B1 = b1;
            this.B2 = b2;
            this.B3 = b3;
            this.B4 = b4;
            this.B5 = b5;
            this.B6 = b6;
            this.B7 = b7;

            this._ImageVisibility = imageVisib;
        }
    }
}
