/*
 * Read-only customer record for import, built from the current row of an OleDbDataReader, with
 * each column read through ImportHelper.GetString or GetInteger. Values are fixed at construction
 * and exposed through getters. Display builds a list label, and Equals compares customers by
 * customer number alone.
 */
using System;
using System.Data.OleDb;

namespace ZalnoZo.Model.Import
{
    class CustomerModel : IEquatable<CustomerModel>
    {
        private readonly string city;
        private readonly string country;
        private readonly string firma1;
        private readonly string firma2;
        private readonly string identNo;
        private readonly string kundenNr;
        private readonly string notice;
        private readonly string pobox;
        private readonly string zipCodeCity;
        private readonly string zipCodePOB;
        private readonly string section;
        private readonly string street;
        private readonly int kndId;
        private readonly int type;

        /// <summary>
        /// Reads the reader's current row, so Read must already have positioned it on a record.
        /// POSTCODEOFCITY maps to ZipCodeCity and POSTCODEOFPOBOX to ZipCodePOB.
        /// </summary>
        public CustomerModel(OleDbDataReader reader)
        {
            city = ImportHelper.GetString(reader, "CITY");
            country = ImportHelper.GetString(reader, "COUNTRY");
            firma1 = ImportHelper.GetString(reader, "Firma1");
            firma2 = ImportHelper.GetString(reader, "Firma2");
            kundenNr = ImportHelper.GetString(reader, "KundenNr");
            notice = ImportHelper.GetString(reader, "NOTICE");
            pobox = ImportHelper.GetString(reader, "POBOX");
            zipCodeCity = ImportHelper.GetString(reader, "POSTCODEOFCITY");
            zipCodePOB = ImportHelper.GetString(reader, "POSTCODEOFPOBOX");
            section = ImportHelper.GetString(reader, "SECTION");
            street = ImportHelper.GetString(reader, "STREET");
            type = ImportHelper.GetInteger(reader, "TYPE");
            kndId = ImportHelper.GetInteger(reader, "KndID");
        }

        #region Properties

        public string Display
        {
            get
            {
                // Shows the company name with the customer number in parentheses; e.g. Firma1
                // "Muster" and KundenNr "1001" give "Muster(1001)". An empty or null company name
                // shows just the number.
                return string.IsNullOrEmpty(Firma1)
                    ? kundenNr
                    : string.Format("{1}({0})", kundenNr, firma1);
            }
        }

        public string City
        {
            get
            {
                return city;
            }
        }

        public string Country
        {
            get
            {
                return country;
            }
        }

        public string Firma1
        {
            get
            {
                return firma1;
            }
        }

        public string Firma2
        {
            get
            {
                return firma2;
            }
        }

        public string IdentNo
        {
            get
            {
                return identNo;
            }
        }

        public string KundenNr
        {
            get
            {
                return kundenNr;
            }
        }

        public string Notice
        {
            get
            {
                return notice;
            }
        }

        public string Pobox
        {
            get
            {
                return pobox;
            }
        }

        public string ZipCodeCity
        {
            get
            {
                return zipCodeCity;
            }
        }

        public string ZipCodePOB
        {
            get
            {
                return zipCodePOB;
            }
        }

        public string Section
        {
            get
            {
                return section;
            }
        }

        public string Street
        {
            get
            {
                return street;
            }
        }

        public int KndId
        {
            get
            {
                return kndId;
            }
        }

        public int Type
        {
            get
            {
                return type;
            }
        }

        #endregion

        #region IEquatable

        public bool Equals(CustomerModel other)
        {
            if (other == null) return false;

                // Only KundenNr is compared, with ordinal case-sensitive string equality; every
                // other field is ignored.
                return KundenNr.Equals(other.KundenNr);
        }

        #endregion

    }
}
