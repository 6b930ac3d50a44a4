/*
 * Contact person read from one database row during import, with the column names held in
 * constants. Null columns become -1 or empty strings, and AnsprechpartnerModel.Import copies these
 * values into a project contact.
 */
using System;
using System.Data.OleDb;

namespace ZalnoZo.Model.Import
{
    class SpecialistModel : IEquatable<SpecialistModel>
    {
        private const string KUNDE = "Kunde";
        private const string SALUTATION = "Anrede";
        private const string DEGREE = "Titel";
        private const string GIVENNAME = "Vorname";
        private const string FAMILYNAME = "Name";
        private const string JOB = "Funktion";
        private const string DEVISION = "Abteilung";
        private const string TELEPHONE = "Telefon";
        private const string TELEFAX = "Telefax";

        public SpecialistModel(OleDbDataReader reader)
        {
            // The column is unboxed as double, so it must hold a double-typed value. DBNull
            // becomes -1, and the int cast truncates toward zero, e.g. 42.9 becomes 42.
            var kunnr = reader[KUNDE] == DBNull.Value ? -1.0 : (double)reader[KUNDE];
            Kunnr = (int)kunnr;
            // Every text column maps DBNull to an empty string; any other value must be a string,
            // or the cast throws InvalidCastException.
            Salutation = reader[SALUTATION] == DBNull.Value ? string.Empty : (string)reader[SALUTATION];
            Degree = reader[DEGREE] == DBNull.Value ? string.Empty : (string)reader[DEGREE];
            GivenName = reader[GIVENNAME] == DBNull.Value ? string.Empty : (string)reader[GIVENNAME];
            FamilyName = reader[FAMILYNAME] == DBNull.Value ? string.Empty : (string)reader[FAMILYNAME];
            Job = reader[JOB] == DBNull.Value ? string.Empty : (string)reader[JOB];
            Devision = reader[DEVISION] == DBNull.Value ? string.Empty : (string)reader[DEVISION];
            Telephone = reader[TELEPHONE] == DBNull.Value ? string.Empty : (string)reader[TELEPHONE];
            Telefax = reader[TELEFAX] == DBNull.Value ? string.Empty : (string)reader[TELEFAX];
        }

        #region Properties

        public int Kunnr { get; private set; }

        public string Salutation { get; private set; }

        public string Degree { get; private set; }

        public string GivenName { get; private set; }

        public string FamilyName { get; private set; }

        public string Job { get; private set; }

        public string Devision { get; private set; }

        public string Telephone { get; private set; }

        public string Telefax { get; private set; }

        #endregion

        #region IEquatable

        public bool Equals(SpecialistModel other)
        {
            if (other == null) return false;

                // Equality rests on Kunnr alone, so two contacts of the same customer compare
                // equal, as do two rows whose customer column was null (both -1).
                return Kunnr.Equals(other.Kunnr);
        }

        #endregion
    }
}
