namespace ZalnoZo
{
    using System.Data.OleDb;

    /// <summary>
    /// Verschiedene Erweiterungsmethoden für Import
    /// </summary>
    static class ImportHelper
    {
        /// <summary>
        /// Liefert einen string aus einem OleDbDataReader zurück
        /// </summary>
        /// <param name="reader">Quell OleDbDataReader</param>
        /// <param name="column">Spaltenname</param>
        /// <returns>Eingelesener string</returns>
        public static string GetString(this OleDbDataReader reader, string column)
        {
            // A blank or whitespace column name yields an empty string without touching the
            // reader, so a missing mapping never throws.
            if (string.IsNullOrWhiteSpace(column))
                return string.Empty;
            // GetOrdinal throws for an unknown column rather than returning a negative value, so
            // the check below only guards the blank case already handled.
            int ordinal = reader.GetOrdinal(column);
            if (ordinal < 0)
                return string.Empty;
            // A NULL cell becomes an empty string; callers cannot tell NULL from an empty text
            // value.
            if (reader[ordinal] == System.DBNull.Value)
                return string.Empty;
            else
                return reader.GetString(ordinal);
        }

        /// <summary>
        /// Liefert einen Integer-Wert aus einem OleDbDataReader zurück.
        /// </summary>
        /// <param name="reader">Quell OleDbDataReader</param>
        /// <param name="column">Spaltenname</param>
        /// <returns>Eingelesener Integer-Wert</returns>
        public static int GetInteger(this OleDbDataReader reader, string column)
        {
            // Every failure path returns -1, so a stored -1 and a NULL or blank column look the
            // same to the caller.
            if (string.IsNullOrWhiteSpace(column))
                return -1;
            int ordinal = reader.GetOrdinal(column);
            if (ordinal < 0)
                return -1;
            // GetInt32 needs the column to really be a 32-bit integer; a different numeric type
            // throws an InvalidCastException instead of converting.
            if (reader[ordinal] == System.DBNull.Value)
                return -1;
            else
                return reader.GetInt32(ordinal);
        }

        /// <summary>
        /// Liefert einen Short-Wert aus einem OleDbDataReader zurück.
        /// </summary>
        /// <param name="reader">Quell OleDbDataReader</param>
        /// <param name="column">Spaltenname</param>
        /// <returns>Eingelesener Integer-Wert</returns>
        public static short GetShort(this OleDbDataReader reader, string column)
        {
            // Same -1 convention as GetInteger, here for 16-bit columns read with GetInt16.
            if (string.IsNullOrWhiteSpace(column))
                return -1;
            int ordinal = reader.GetOrdinal(column);
            if (ordinal < 0)
                return -1;
            if (reader[ordinal] == System.DBNull.Value)
                return -1;
            else
                return reader.GetInt16(ordinal);
        }

        /// <summary>
        /// Liefert einen double-Wert aus einem OleDbDataReader zurück
        /// </summary>
        /// <param name="reader">Quell OleDbDataReader</param>
        /// <param name="column">Spaltenname</param>
        /// <returns>Eingelesener double-Wert</returns>
        public static double GetDouble(this OleDbDataReader reader, string column)
        {
            // -1.0 marks a blank column name or NULL cell; a real value of -1.0 cannot be told
            // apart.
            if (string.IsNullOrWhiteSpace(column))
                return -1.0;
            int ordinal = reader.GetOrdinal(column);
            if (ordinal < 0)
                return -1.0;
            if (reader[ordinal] == System.DBNull.Value)
                return -1.0;
            else
                return reader.GetDouble(ordinal);
        }

        /// <summary>
        /// Liefert einen bool-Wert aus einem OleDbDataReader zurück.
        /// </summary>
        /// <param name="reader">Quell OleDbDataReader</param>
        /// <param name="column">Spaltenname</param>
        /// <returns>Eingelesener bool-Wert</returns>
        public static bool GetBool(this OleDbDataReader reader, string column)
        {
            // NULL and blank column names both read as false.
            if (string.IsNullOrWhiteSpace(column))
                return false;
            int ordinal = reader.GetOrdinal(column);
            if (ordinal < 0)
                return false;
            if (reader[ordinal] == System.DBNull.Value)
                return false;
            else
                return reader.GetBoolean(ordinal);
        }

        /// <summary>
        /// Liefert einen byte-Wert aus einem OleDbDataReader zurück.
        /// </summary>
        /// <param name="reader">Quell OleDbDataReader</param>
        /// <param name="column">Spaltenname</param>
        /// <returns>Eingelesener byte-Wert</returns>
        public static byte GetByte(this OleDbDataReader reader, string column)
        {
            // Zero is returned for NULL or a blank column name, the same as a stored zero byte.
            if (string.IsNullOrWhiteSpace(column))
                return 0;
            int ordinal = reader.GetOrdinal(column);
            if (ordinal < 0)
                return 0;
            if (reader[ordinal] == System.DBNull.Value)
                return 0;
            else
                return reader.GetByte(ordinal);
        }

        /// <summary>
        /// Converts a byte back to boolean
        /// </summary>
        public static bool GetBoolFromByte(this OleDbDataReader reader, string column)
        {
            // Only the byte value 1 counts as true; any other non-NULL byte, including 2 or 255,
            // reads as false.
            if (string.IsNullOrWhiteSpace(column))
                return false;
            int ordinal = reader.GetOrdinal(column);
            if (ordinal < 0)
                return false;
            if (reader[ordinal] == System.DBNull.Value)
                return false;
            else if (reader.GetByte(ordinal) == (byte)1)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Returns an empty array rather than null for NULL or a blank column name, so callers can
        /// always read Length.
        /// </summary>
        public static byte[] GetByteArray(this OleDbDataReader reader, string column)
        {
            if (string.IsNullOrWhiteSpace(column))
                return new byte[0];
            int ordinal = reader.GetOrdinal(column);
            if (ordinal < 0)
                return new byte[0];
            if (reader[ordinal] == System.DBNull.Value)
                return new byte[0];
            else
                return (byte[])reader[ordinal];
        }
    }
}
