using System;
using System.Security.Cryptography;
using System.Text;
using ZalnoZo.Data;
using ZalnoZo.DataAccess;

namespace ZalnoZo.SecurityandModus
{
    /// <summary>
    /// Ver- und Prüfung der Benutzerpasswörter. Ein Passwort wird nie im Klartext gespeichert,
    /// sondern als PBKDF2-HMAC-SHA256 (Rfc2898DeriveBytes) mit zufälligem Salz: "Salz:Hash", beides
    /// Base64. Der MASTERPASSWORT_UNIKEY_* der Benutzerrolle steht vor dem Salz, so gilt ein
    /// gespeicherter Wert nur für die Rolle, für die er erzeugt wurde.
    /// </summary>
    public class VerschlüsselungsController
    {
        #region Konstanten

        private const int SALZLÄNGE = 16;
        private const int HASHLÄNGE = 32;
        private const int ITERATIONEN = 10000;
        private const char TRENNER = ':';

        #endregion

        #region Methoden

        /// <summary>
        /// Erzeugt die gespeicherte Form eines Passworts für die Rolle. Leer, wenn kein Passwort
        /// angegeben ist oder die Rolle keinen Schlüssel hat (None); die Aufrufer werten das als
        /// Fehler.
        /// </summary>
        public string verschlüsslePasswortJeNachUser(string passwort, Globals.UserMode modus)
        {
            string schlüssel = getSchlüssel(modus);
            if (schlüssel == null || string.IsNullOrEmpty(passwort))
            {
                return "";
            }

            byte[] salz = new byte[SALZLÄNGE];
            using (RNGCryptoServiceProvider zufall = new RNGCryptoServiceProvider())
            {
                zufall.GetBytes(salz);
            }
            return Convert.ToBase64String(salz) + TRENNER + Convert.ToBase64String(berechneHash(passwort, schlüssel, salz));
        }

        /// <summary>
        /// Prüft das eingegebene Passwort gegen das für die Rolle gespeicherte
        /// (ConfigProvider.getUserPasswort). Ohne gespeichertes Passwort wird jede Eingabe abgewiesen.
        /// </summary>
        public bool validatePasswort(string passwort, Globals.UserMode modus)
        {
            string schlüssel = getSchlüssel(modus);
            if (schlüssel == null || string.IsNullOrEmpty(passwort))
            {
                return false;
            }

            string[] teile = ConfigProvider.Instance.getUserPasswort(modus).Split(TRENNER);
            if (teile.Length != 2)
            {
                return false;
            }
            byte[] salz;
            byte[] gespeichert;
            try
            {
                salz = Convert.FromBase64String(teile[0]);
                gespeichert = Convert.FromBase64String(teile[1]);
            }
            catch (FormatException)
            {
                return false;
            }

            byte[] eingegeben = berechneHash(passwort, schlüssel, salz);
            if (eingegeben.Length != gespeichert.Length)
            {
                return false;
            }
            // Alle Bytes werden verglichen, so hängt die Laufzeit nicht von der ersten Abweichung ab.
            int unterschied = 0;
            for (int i = 0; i < eingegeben.Length; i++)
            {
                unterschied |= eingegeben[i] ^ gespeichert[i];
            }
            return unterschied == 0;
        }

        /// <summary>
        /// Schlüssel der Rolle; null für None.
        /// </summary>
        private static string getSchlüssel(Globals.UserMode modus)
        {
            switch (modus)
            {
                case Globals.UserMode.Janitor:
                    return Globals.MASTERPASSWORT_UNIKEY_HAUSMEISTER;
                case Globals.UserMode.Installateur:
                    return Globals.MASTERPASSWORT_UNIKEY_INSTALLATEUR;
                case Globals.UserMode.Expert:
                    return Globals.MASTERPASSWORT_UNIKEY_EXPERT;
                default:
                    return null;
            }
        }

        private static byte[] berechneHash(string passwort, string schlüssel, byte[] salz)
        {
            byte[] schlüsselBytes = Encoding.UTF8.GetBytes(schlüssel);
            byte[] rollenSalz = new byte[schlüsselBytes.Length + salz.Length];
            Buffer.BlockCopy(schlüsselBytes, 0, rollenSalz, 0, schlüsselBytes.Length);
            Buffer.BlockCopy(salz, 0, rollenSalz, schlüsselBytes.Length, salz.Length);
            using (Rfc2898DeriveBytes pbkdf2 = new Rfc2898DeriveBytes(Encoding.UTF8.GetBytes(passwort), rollenSalz, ITERATIONEN, HashAlgorithmName.SHA256))
            {
                return pbkdf2.GetBytes(HASHLÄNGE);
            }
        }

        #endregion
    }
}
