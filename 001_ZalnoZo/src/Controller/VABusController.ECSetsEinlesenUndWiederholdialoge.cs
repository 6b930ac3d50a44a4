/*
 * Decodes fixed-length configuration records from a file stream into the project's in-memory
 * models. It also provides the retry-counter and yes/no dialog helpers that read loops around
 * these reads use. leseECSets seeks to pos, reads a 16-byte block and dispatches on its first
 * byte: it either writes decoded fields into models fetched from XMLProjectdataManager for the
 * temp XML, or only moves pos past the record. The caller passes pos by ref and feeds it back in
 * for the next record. The retry helpers share a counter and a loop flag passed by ref and compare
 * against initMaxRetry; the dialog variants pause the BackgroundWorker through PauseBGWorker and
 * ReportProgress, then read the answer from InfoErrBoxResult.
 */
using System;
using System.Linq;
using System.IO;
using System.Windows;
using System.Net.Sockets;

using System.ComponentModel;
using System.Threading;
using System.Reflection;

using System.Data.Odbc;
using System.Windows.Controls;
using System.Windows.Media.Effects;


using System.Windows.Forms;

using ZalnoZo.Model.EC;
using ZalnoZo.Model.Zutrittskontrolle.EC;
using ZalnoZo.Resources;
using ZalnoZo.DataAccess;
using ZalnoZo.ViewModel.Zutrittskontrolle;

namespace ZalnoZo.Controller
{
    /// <summary>
    /// Der VABusController verwaltet die Ruecksignalqueue, die Auftragsqueue und den SchnittstellenVerwaltungs-BGWorker im haeufigkeitsabhaengigen Falle.
    /// Der BackgroundWorker wird verwendet, um die Funktionsmethoden asynchron abzuarbeiten. Der Workder kann somit jederzeit wieder abgebrochen werden
    ///  und es besteht die Möglichkeit, den Fortschritt des Abarbeitens anzeigen zu lassen.
    /// </summary>
    public partial class VABusController : MainModelNotificationClass
    {
        #region Funktionen, die zum Auslesen von XML und Rückmeldungen verwendet wird 

        /// <summary>
        /// Erstellt die ECSetup-Daten in einer XML-Datei.
        /// Zwei EC-Daten sets werden übertragen mit einem gemeinsmane Header!
        /// </summary>
        /// <param name="headerfilestream"></param>
        /// <param name="headersetgroesse"></param>
        private void leseECSets(System.IO.FileStream headerFileStream, int konstante, ref long pos)
        {
            //Definition der Array- und Liste-Größen
            int arraygroesse_header = 16;
            char charFF = (char)255;
            string ffstring = new string(charFF, arraygroesse_header); //hier FF speichern, da dies der Standard
            // headerset receives the raw 16 bytes at pos; set holds at most the first 9 of them,
            // which is the length of the longest decoded record (codes 168 to 171).
            byte[] headerset = new byte[arraygroesse_header];
            byte[] set = new byte[9];
            // Seeking to pos on every call makes each call independent of where the previous read
            // left the stream; only pos, advanced below, decides where the next record starts.
            // Example: a code 136 record at pos 0 moves pos to 7, so the next call reads from byte
            // 7 even though this call read 16 bytes.
            headerFileStream.Seek(pos, SeekOrigin.Begin);
            headerFileStream.Read(headerset, 0, arraygroesse_header);
            //FPMSetUpDaten abholen aus der XML-Datei
            Model.Zutrittskontrolle.FMP.FPMSetupModel tempFPM = XMLProjectdataManager.Instance.ladeECFPMSetup(Data.Globals.XMLTypes.tempXML);


            // Dispatch on the first byte of the block. Each read code equals a write code plus 128
            // (8→136, 16→144, 24→152, 32→160, 40..43→168..171, 48→176, 56→184). Write codes only
            // skip their record by adding its length to pos, while read codes decode into the
            // models. A value that is not listed leaves pos unchanged and decodes nothing.
            switch (headerset[0])
            {

                //ECSetUpDaten konventionell einstellen
                case 8:
                    {
                        // Skips a 7-byte record without decoding it; the length matches its read
                        // counterpart, code 136.
                        pos += 7;

                        break;
                    }
                //Schaltkontakte einstellen
                case 16:
                    {

                        // Skips 2 bytes, the same length as code 144.
                        pos += 2;

                        break;
                    }

                //Schleusen definieren
                case 24:
                    {
                        // Skips 3 bytes, the same length as code 152.
                        pos += 3;

                        break;
                    }
                //Identifikationseinträge einstellen
                case 32:
                    {
                        // Skips 8 bytes, the same length as code 160.
                        pos += 8;

                        break;
                    }
                //Einträge
                case 40:
                case 41:
                case 42:
                case 43:
                    {
                        // Four codes share one 9-byte length, matching read codes 168 to 171.
                        pos += 9;

                        break;
                    }
                case 44:
                case 45:
                case 46:
                case 47:
                case 172:
                case 173:
                case 174:
                case 175:
                    {
                        // These eight codes neither decode anything nor move pos, so a call with
                        // the same pos afterwards reads the same block again.
                        break;
                    }
                //Öffnertasten definieren
                case 48:
                    {

                        // Skips 4 bytes, the same length as code 176.
                        pos += 4;
                        break;
                    }
                //Schaltkontaktverzögerungen setzen
                case 56:
                    {

                        // Skips 4 bytes, the same length as code 184.
                        pos += 4;

                        break;

                    }

                //ECSetUpDaten konventionell lesen
                case 136:
                    {

                        // Copies the 7 record bytes, code byte included. The whole set array goes
                        // to getECPasswort, and byte 6 is stored separately as the lockout time.
                        for (int i = 0; i < 7; i++)
                        {
                            set[i] = headerset[i];

                        }
                        //GESET, EC-Veriable (später Objekt) zur Aufnahme der Paramter erstellen
                        XMLProjectdataManager DatenProjekt = XMLProjectdataManager.Instance;
                        // The fields below are set on the model object returned for the temp XML;
                        // nothing in this method saves it.
                        Model.Zutrittskontrolle.EC.ECSetupModel tempecsetdata = DatenProjekt.ladeECSetup(Data.Globals.XMLTypes.tempXML);
                        string pw = "";
                        pw = Helpers.GlobalHelpers.getECPasswort(set);

                        tempecsetdata.EcPasswort = pw;


                        // Byte 6 is stored as a plain number, so the lockout time ranges from 0 to
                        // 255 minutes.
                        tempecsetdata.EcSperrZeitinMin = set[6];

                        // Advances past the 7-byte record so the next call starts at the following
                        // code byte.
                        pos += 7;

                        break;
                    }
                //Schaltkontakte lesen
                case 144:
                    {

                        // 2-byte record: byte 0 is the code and byte 1 a bitmask with one bit per
                        // switching contact.
                        for (int i = 0; i < 2; i++)
                        {
                            set[i] = headerset[i];

                        }


                        ///////////////daten speichern/////////////
                        BindingList<SchaltkontaktModel> SkList =
                            XMLProjectdataManager.Instance.ladeSchaltkontakte(Data.Globals.XMLTypes.tempXML);
                        foreach (SchaltkontaktModel sk in SkList)
                        {
                            // The contact with ID 0 is skipped and keeps its current Bereich.
                            if (sk.ID_AsInt != 0)
                            {

                                // For contact n, bit n-1 of byte 1 selects local. Example: ID 3
                                // and byte 1 = 0x04 gives 0x04 & 4 = 4, which is not zero, so the
                                // contact is local; byte 1 = 0x03 makes it global. IDs above 8
                                // test bits beyond the byte and always come out global.
                                if ((Convert.ToInt32(set[1]) & Convert.ToInt32(Math.Pow(2, sk.ID_AsInt - 1))) != 0)
                                {
                                    sk.Bereich = ViewUIStrings.ECAreaLocal;
                                }
                                else
                                {
                                    sk.Bereich = ViewUIStrings.ECAreaGlobal;
                                }
                            }
                        }


                        // Advances past the 2-byte record.
                        pos += 2;
                        break;
                    }

                //Schleusen lesen
                case 152:
                    {

                        // 3-byte record: byte 1 addresses the Schleuse and byte 2 carries two
                        // contact numbers.
                        for (int i = 0; i < 3; i++)
                        {
                            set[i] = headerset[i];

                        }
                        //////////////////////////////daten ablegen
                        BindingList<SchleuseModel> SchleusenList = XMLProjectdataManager.Instance.ladeSchleusen(Data.Globals.XMLTypes.tempXML);
                        foreach (SchleuseModel schl in SchleusenList)
                        {
                            // Byte 1 holds the Schleuse ID plus 9, so ID 1 arrives as 10; code 184
                            // uses the same offset.
                            if ((schl.ID_AsNumber + 9) == set[1])
                            {
                                // The upper nibble becomes the first contact and the lower nibble
                                // the second. Example: 0x52 gives 0x50 / 16 = 5 → "5" and 0x02 →
                                // "2". A matching Schleuse is also marked active; non-matching
                                // ones keep their values.
                                schl.SchaltkontaktID1 = ((set[2] & 0xF0) / Math.Pow(2, 4)).ToString();
                                schl.SchaltkontaktID2 = ((set[2] & 0x0F)).ToString();
                                schl.Aktiviert = true;
                            }
                        }

                        // Advances past the 3-byte record.
                        pos += 3;

                        break;
                    }

                //Identifikationseinträge lesen
                case 160:
                    {

                        // 8-byte record: bytes 2 and 3 are flag bytes and bytes 4 to 7 form the
                        // identification code.
                        for (int i = 0; i < 8; i++)
                        {
                            set[i] = headerset[i];

                        }
                        //Aneinaderreihen von vier Bytes
                        string idHex = "";

                        // Builds 8 hex digits from bytes 4 to 7, most significant byte first; a
                        // zero byte contributes "00" directly, and any other byte contributes the
                        // helper's two-digit output.
                        for (int i = 4; i <= 7; i++)
                        {
                            if (set[i] == 0)
                            {
                                idHex += "00";
                            }
                            else
                            {
                                idHex += Helpers.GlobalHelpers.DecToHexWith2Digits(set[i]);
                            }
                        }
                        //Führende FF weglassen

                        while (idHex.Contains("F"))
                        {
                            // Replace removes every F anywhere in the string, so a single pass
                            // leaves none and the loop body runs at most once. Example: "FFFF1234"
                            // becomes "1234". The result is the key for the description lookup and
                            // the new entry.
                            idHex = idHex.Replace("F", "");
                        }

                        // Thirteen flags, each true when its bit is clear. Bits 0 to 7 of byte 2
                        // map to ID, IF, IN, IS, NR, OK, ON, OR, and bits 0 to 4 of byte 3 map to
                        // PT, RC, SK, AAW, AAX. Bits 5 to 7 of byte 3 are not read. The initial
                        // false values are always overwritten below.
                        bool ID = false;
                        bool IF = false;
                        bool IN = false;
                        bool IS = false;
                        bool NR = false;
                        bool OK = false;
                        bool ON = false;
                        bool OR = false;
                        bool PT = false;
                        bool RC = false;
                        bool SK = false;
                        bool AAW = false;
                        bool AAX = false;

                        //byte2
                        if ((Convert.ToInt32(set[2]) & Convert.ToInt32(Math.Pow(2, 0))) != 0)
                        {
                            // Inverted logic: a set bit yields false. Example: byte 2 = 0x05 has
                            // bits 0 and 2 set, so ID and IN are false and the other six flags of
                            // this byte are true.
                            ID = false;
                        }
                        else
                        {
                            ID = true;
                        }

                        if ((Convert.ToInt32(set[2]) & Convert.ToInt32(Math.Pow(2, 1))) != 0)
                        {
                            IF = false;
                        }
                        else
                        {
                            IF = true;
                        }

                        if ((Convert.ToInt32(set[2]) & Convert.ToInt32(Math.Pow(2, 2))) != 0)
                        {
                            IN = false;
                        }
                        else
                        {
                            IN = true;
                        }

                        if ((Convert.ToInt32(set[2]) & Convert.ToInt32(Math.Pow(2, 3))) != 0)
                        {
                            IS = false;
                        }
                        else
                        {
                            IS = true;
                        }

                        if ((Convert.ToInt32(set[2]) & Convert.ToInt32(Math.Pow(2, 4))) != 0)
                        {
                            NR = false;
                        }
                        else
                        {
                            NR = true;
                        }

                        if ((Convert.ToInt32(set[2]) & Convert.ToInt32(Math.Pow(2, 5))) != 0)
                        {
                            OK = false;
                        }
                        else
                        {
                            OK = true;
                        }

                        if ((Convert.ToInt32(set[2]) & Convert.ToInt32(Math.Pow(2, 6))) != 0)
                        {
                            ON = false;
                        }
                        else
                        {
                            ON = true;
                        }

                        if ((Convert.ToInt32(set[2]) & Convert.ToInt32(Math.Pow(2, 7))) != 0)
                        {
                            OR = false;
                        }
                        else
                        {
                            OR = true;
                        }
                        //byte3
                        if ((Convert.ToInt32(set[3]) & Convert.ToInt32(Math.Pow(2, 0))) != 0)
                        {
                            // Byte 3 repeats the same inverted pattern for the remaining five
                            // flags; for example, byte 3 = 0xFF makes all five false and 0xE0
                            // makes all five true.
                            PT = false;
                        }
                        else
                        {
                            PT = true;
                        }

                        if ((Convert.ToInt32(set[3]) & Convert.ToInt32(Math.Pow(2, 1))) != 0)
                        {
                            RC = false;
                        }
                        else
                        {
                            RC = true;
                        }

                        if ((Convert.ToInt32(set[3]) & Convert.ToInt32(Math.Pow(2, 2))) != 0)
                        {
                            SK = false;
                        }
                        else
                        {
                            SK = true;
                        }


                        if ((Convert.ToInt32(set[3]) & Convert.ToInt32(Math.Pow(2, 3))) != 0)
                        {
                            AAW = false;
                        }
                        else
                        {
                            AAW = true;
                        }


                        if ((Convert.ToInt32(set[3]) & Convert.ToInt32(Math.Pow(2, 4))) != 0)
                        {
                            AAX = false;
                        }
                        else
                        {
                            AAX = true;
                        }

                        // Descriptions are kept per code. An existing description for idHex is
                        // carried into the new entry; otherwise the entry gets an empty one.
                        Model.Zutrittskontrolle.COM.COMEinträgeModel Comeintraege = XMLProjectdataManager.Instance.ladeECCOMEinträge(Data.Globals.XMLTypes.tempXML);
                        string tmpBezeichnung = "";
                        if (Comeintraege.CodeBeschreibungsDict.ContainsKey(idHex))
                        {
                            tmpBezeichnung = Comeintraege.CodeBeschreibungsDict[idHex];
                        }
                        // The new entry receives the code, its description and all 13 flags in the
                        // order they were decoded.
                        Comeintraege.addNewEintrag(idHex, tmpBezeichnung, ID, IF, IN, IS, NR, OK, ON, OR, PT, RC, SK, AAW, AAX);

                        // Advances past the 8-byte record.
                        pos += 8;

                        break;
                    }
                //Identifikationseinträge lesen
                case 168:
                case 169:
                case 170:
                case 171:
                    {

                        // Four codes share this 9-byte layout. Byte 3 holds the SE and SP flags in
                        // bits 0 to 4 and also selects the kind of identification with bits 5 and
                        // 6.
                        for (int i = 0; i < 9; i++)
                        {
                            set[i] = headerset[i];

                        }

                        // Defaults to a transponder card. Only the exact combination of bit 5 set
                        // and bit 6 clear switches to a fingerprint. Example: byte 3 = 0x20 means
                        // finger; 0x60 or 0x00 means card.
                        bool transponder = true;

                        string kartenNummer = "";

                        int fpmNummer = 0;

                        int lfdNummer = 0;


                        //fpm-flag (Bit 5) ist HIGH und Bit 6 ist nicht gesetzt
                        if ((set[3] & Convert.ToInt32(Math.Pow(2, 5))) == Math.Pow(2, 5) && (set[3] & Convert.ToInt32(Math.Pow(2, 6))) == 0)
                        {
                            transponder = false;
                        }

                        if (transponder == true)
                        {
                            // For cards, the card number string is built from bytes 4 to 8.
                            Helpers.GlobalHelpers.extractKartenKennungVon5Bytes(ref kartenNummer, set[4], set[5], set[6], set[7], set[8]);
                        }
                        else
                        {
                            // For fingerprints, bytes 4 to 6 give the FPM number and bytes 7 to 8
                            // a sequence number, low byte first: byte 7 = 0x10 and byte 8 = 0x02
                            // give 2 * 256 + 16 = 528.
                            Helpers.GlobalHelpers.extractFPMKennungVon3Bytes(ref fpmNummer, set[4], set[5], set[6]);

                            //lfd Number 

                            lfdNummer = (int)(set[8] * Math.Pow(2, 8) + set[7]);

                        }


                        //byte2
                        bool BK1 = false;
                        // Same inverted mapping as code 160: byte 2 bits 0 to 7 set BK1 to BK8,
                        // byte 3 bits 0 to 3 set SE1 to SE4, and bit 4 sets SP. Bits 5 and 6 of
                        // byte 3 were already used above to choose card or finger.
                        bool BK2 = false;
                        bool BK3 = false;
                        bool BK4 = false;
                        bool BK5 = false;
                        bool BK6 = false;
                        bool BK7 = false;
                        bool BK8 = false;
                        bool SE1 = false;
                        bool SE2 = false;
                        bool SE3 = false;
                        bool SE4 = false;
                        bool SP = false;
                        //byte2
                        if ((Convert.ToInt32(set[2]) & Convert.ToInt32(Math.Pow(2, 0))) != 0)
                        {
                            // Example: byte 2 = 0x80 has only bit 7 set, so BK8 is false and BK1
                            // to BK7 are true.
                            BK1 = false;
                        }
                        else
                        {
                            BK1 = true;
                        }

                        if ((Convert.ToInt32(set[2]) & Convert.ToInt32(Math.Pow(2, 1))) != 0)
                        {
                            BK2 = false;
                        }
                        else
                        {
                            BK2 = true;
                        }

                        if ((Convert.ToInt32(set[2]) & Convert.ToInt32(Math.Pow(2, 2))) != 0)
                        {
                            BK3 = false;
                        }
                        else
                        {
                            BK3 = true;
                        }

                        if ((Convert.ToInt32(set[2]) & Convert.ToInt32(Math.Pow(2, 3))) != 0)
                        {
                            BK4 = false;
                        }
                        else
                        {
                            BK4 = true;
                        }

                        if ((Convert.ToInt32(set[2]) & Convert.ToInt32(Math.Pow(2, 4))) != 0)
                        {
                            BK5 = false;
                        }
                        else
                        {
                            BK5 = true;
                        }

                        if ((Convert.ToInt32(set[2]) & Convert.ToInt32(Math.Pow(2, 5))) != 0)
                        {
                            BK6 = false;
                        }
                        else
                        {
                            BK6 = true;
                        }

                        if ((Convert.ToInt32(set[2]) & Convert.ToInt32(Math.Pow(2, 6))) != 0)
                        {
                            BK7 = false;
                        }
                        else
                        {
                            BK7 = true;
                        }

                        if ((Convert.ToInt32(set[2]) & Convert.ToInt32(Math.Pow(2, 7))) != 0)
                        {
                            BK8 = false;
                        }
                        else
                        {
                            BK8 = true;
                        }


                        //byte3
                        if ((Convert.ToInt32(set[3]) & Convert.ToInt32(Math.Pow(2, 0))) != 0)
                        {
                            // Byte 3 bit 0 set makes SE1 false. For example, 0x21 (finger, bit 0
                            // set) gives SE1 false and SE2 to SE4 and SP true.
                            SE1 = false;
                        }
                        else
                        {
                            SE1 = true;
                        }

                        if ((Convert.ToInt32(set[3]) & Convert.ToInt32(Math.Pow(2, 1))) != 0)
                        {
                            SE2 = false;
                        }
                        else
                        {
                            SE2 = true;
                        }

                        if ((Convert.ToInt32(set[3]) & Convert.ToInt32(Math.Pow(2, 2))) != 0)
                        {
                            SE3 = false;
                        }
                        else
                        {
                            SE3 = true;
                        }


                        if ((Convert.ToInt32(set[3]) & Convert.ToInt32(Math.Pow(2, 3))) != 0)
                        {
                            SE4 = false;
                        }
                        else
                        {
                            SE4 = true;
                        }


                        if ((Convert.ToInt32(set[3]) & Convert.ToInt32(Math.Pow(2, 4))) != 0)
                        {
                            SP = false;
                        }
                        else
                        {
                            SP = true;
                        }

                        if (transponder == true)
                        {
                            
                            //Transponder-Karten
                            Model.Zutrittskontrolle.ELM.ELMKartenEinträgeModel tempKartenEintrage = XMLProjectdataManager.Instance.ladeELMKartenEinträge(Data.Globals.XMLTypes.tempXML);
                            string tmpBezeichnung = "";
                            // As for codes, an existing description keyed by the card number is
                            // carried over; otherwise the card entry gets an empty description.
                            if (tempKartenEintrage.KennungBeschreibungsDict.ContainsKey(kartenNummer))
                            {
                                tmpBezeichnung = (string)tempKartenEintrage.KennungBeschreibungsDict[kartenNummer];
                            }
                            tempKartenEintrage.addNewEintrag(kartenNummer, tmpBezeichnung, BK1, BK2, BK3, BK4, BK5, BK6, BK7, BK8, SE1, SE2, SE3, SE4, SP);
                            
                        }
                        else
                        {
                            //FPM-Finger
                            Model.Zutrittskontrolle.FMP.FPMEinträgeModel tempFPMEintrag = XMLProjectdataManager.Instance.ladeFPMFingerEinträge(Data.Globals.XMLTypes.tempXML);

                            // 16777215 equals 2^24 − 1, the largest number three bytes can hold.
                            // In that case the warning flag is raised and the FPMKennziffer from
                            // the FPM setup replaces it when it parses as an int; otherwise
                            // 16777215 is stored as read.
                            if (fpmNummer == 16777215)
                            {
                                //wrong FPM
                                DisplayEcFpmSynchroWarning = true;

                                int istFPMNumber = 0;
                                if (int.TryParse(tempFPM.FPMKennziffer, out istFPMNumber))
                                {
                                    //überschreibe die gelesene falsche wert mit korrekte istfpmNumber
                                    fpmNummer = istFPMNumber;
                                }
                            }

                            // The sequence number goes first, then the FPM number and the 13 flags
                            // in decoding order.
                            tempFPMEintrag.addNewEintrag(lfdNummer, fpmNummer, BK1, BK2, BK3, BK4, BK5, BK6, BK7, BK8, SE1, SE2, SE3, SE4, SP, false);
                            // Count() - 1 selects the last element of AlleEinträge, and the check
                            // receives the whole finger model as its argument.
                            tempFPMEintrag.AlleEinträge[tempFPMEintrag.AlleEinträge.Count() - 1].setFlagWhenFingerNummerIsIncorrect(tempFPMEintrag);

                        }


                        // Advances past the 9-byte record for both cards and fingers.
                        pos += 9;
                        break;
                    }
                //Öffnertasten lesen
                case 176:
                    {

                        // 4-byte record: byte 1 selects external or internal, byte 2 holds eight
                        // contact bits and byte 3 holds Schleuse and lock bits.
                        for (int i = 0; i < 4; i++)
                        {
                            set[i] = headerset[i];

                        }
                        // Loaded here because clear bits 0 to 3 of byte 3 activate Schleusen by
                        // list position 0 to 3, so the list then needs at least that many entries.
                        BindingList<SchleuseModel> SchleusenList = XMLProjectdataManager.Instance.ladeSchleusen(Data.Globals.XMLTypes.tempXML);

                        ÖffnertasteModel OT = null;

                        // Byte 1 = 69 selects the first external Öffnertaste and any other value
                        // selects the first internal one; only element [0] of either list is
                        // updated.
                        if (set[1] == 69)
                        {
                            OT = XMLProjectdataManager.Instance.ladeÖffnertastenExtern(Data.Globals.XMLTypes.tempXML)[0];
                        }
                        else
                        {
                            OT = XMLProjectdataManager.Instance.ladeÖffnertastenIntern(Data.Globals.XMLTypes.tempXML)[0];
                        }

                        if (OT != null)
                        {
                            //Byte 3
                            if ((Convert.ToInt32(set[2]) & Convert.ToInt32(Math.Pow(2, 0))) != 0)
                            {
                                // Byte 2, bit n-1 clear means switching contact n is checked.
                                // Example: 0xFE leaves only bit 0 clear, so only contact 1 is
                                // checked.
                                OT.ÖffnertasteSchaltkontakt1isChecked = false;
                            }
                            else
                            {
                                OT.ÖffnertasteSchaltkontakt1isChecked = true;
                            }

                            if ((Convert.ToInt32(set[2]) & Convert.ToInt32(Math.Pow(2, 1))) != 0)
                            {
                                OT.ÖffnertasteSchaltkontakt2isChecked = false;
                            }
                            else
                            {
                                OT.ÖffnertasteSchaltkontakt2isChecked = true;
                            }

                            if ((Convert.ToInt32(set[2]) & Convert.ToInt32(Math.Pow(2, 2))) != 0)
                            {
                                OT.ÖffnertasteSchaltkontakt3isChecked = false;
                            }
                            else
                            {
                                OT.ÖffnertasteSchaltkontakt3isChecked = true;
                            }

                            if ((Convert.ToInt32(set[2]) & Convert.ToInt32(Math.Pow(2, 3))) != 0)
                            {
                                OT.ÖffnertasteSchaltkontakt4isChecked = false;
                            }
                            else
                            {
                                OT.ÖffnertasteSchaltkontakt4isChecked = true;
                            }

                            if ((Convert.ToInt32(set[2]) & Convert.ToInt32(Math.Pow(2, 4))) != 0)
                            {
                                OT.ÖffnertasteSchaltkontakt5isChecked = false;
                            }
                            else
                            {
                                OT.ÖffnertasteSchaltkontakt5isChecked = true;
                            }

                            if ((Convert.ToInt32(set[2]) & Convert.ToInt32(Math.Pow(2, 5))) != 0)
                            {
                                OT.ÖffnertasteSchaltkontakt6isChecked = false;
                            }
                            else
                            {
                                OT.ÖffnertasteSchaltkontakt6isChecked = true;
                            }

                            if ((Convert.ToInt32(set[2]) & Convert.ToInt32(Math.Pow(2, 6))) != 0)
                            {
                                OT.ÖffnertasteSchaltkontakt7isChecked = false;
                            }
                            else
                            {
                                OT.ÖffnertasteSchaltkontakt7isChecked = true;
                            }

                            if ((Convert.ToInt32(set[2]) & Convert.ToInt32(Math.Pow(2, 7))) != 0)
                            {
                                OT.ÖffnertasteSchaltkontakt8isChecked = false;
                            }
                            else
                            {
                                OT.ÖffnertasteSchaltkontakt8isChecked = true;
                            }


                            //Byte 4

                            if ((Convert.ToInt32(set[3]) & Convert.ToInt32(Math.Pow(2, 0))) != 0)
                            {
                                // Byte 3 bits 0 to 3 mark Schleuse A to D as connected when clear.
                                // Connecting also sets Aktiviert on the Schleuse at the same list
                                // position, but a set bit never deactivates one.
                                OT.ÖffnertasteSchleuseAAngeschlossen = false;
                            }
                            else
                            {

                                SchleusenList[0].Aktiviert = true;
                                OT.ÖffnertasteSchleuseAAngeschlossen = true;
                            }
                            if ((Convert.ToInt32(set[3]) & Convert.ToInt32(Math.Pow(2, 1))) != 0)
                            {
                                OT.ÖffnertasteSchleuseBAngeschlossen = false;
                            }
                            else
                            {
                                SchleusenList[1].Aktiviert = true;

                                OT.ÖffnertasteSchleuseBAngeschlossen = true;
                            }
                            if ((Convert.ToInt32(set[3]) & Convert.ToInt32(Math.Pow(2, 2))) != 0)
                            {
                                OT.ÖffnertasteSchleuseCAngeschlossen = false;
                            }
                            else
                            {
                                SchleusenList[2].Aktiviert = true;

                                OT.ÖffnertasteSchleuseCAngeschlossen = true;
                            }
                            if ((Convert.ToInt32(set[3]) & Convert.ToInt32(Math.Pow(2, 3))) != 0)
                            {
                                OT.ÖffnertasteSchleuseDAngeschlossen = false;
                            }
                            else
                            {
                                SchleusenList[3].Aktiviert = true;

                                OT.ÖffnertasteSchleuseDAngeschlossen = true;
                            }
                            if ((Convert.ToInt32(set[3]) & Convert.ToInt32(Math.Pow(2, 4))) != 0)
                            {
                                // Bit 4 of byte 3 sets Sperre with the same inverted logic: clear
                                // means locked.
                                OT.Sperre = false;
                            }
                            else
                            {
                                OT.Sperre = true;
                            }
                        }


                        // Advances past the 4-byte record.
                        pos += 4;
                        break;
                    }
                //Schaltkontaktverzögerungen lesen
                case 184:
                    {

                        // 4-byte record: byte 1 addresses a contact or Schleuse, byte 2 holds
                        // minutes and byte 3 holds seconds.
                        for (int i = 0; i < 4; i++)
                        {
                            set[i] = headerset[i];

                        }
                        //schaltkontakte
                        if (set[1] >= 1 && set[1] <= 8)
                        {
                            // Byte 1 in 1..8 addresses a switching contact by its ID as a string.
                            // Minutes and seconds are stored as decimal strings; for example, 2
                            // and 30 become "2" and "30".
                            SchaltkontaktModel tempSK = Helpers.GlobalHelpers.getSchaltKontaktofID(XMLProjectdataManager.Instance.ladeSchaltkontakte(Data.Globals.XMLTypes.tempXML), set[1].ToString());
                            tempSK.SchaltzeitenMin = set[2].ToString();
                            tempSK.SchaltzeitenSec = set[3].ToString();

                        }
                        else if (set[1] >= 10 && set[1] <= 13)
                        {
                            // Byte 1 in 10..13 addresses a Schleuse with the same +9 offset as
                            // code 152, so 12 means Schleuse 3. Byte 1 = 9 or values outside both
                            // ranges update nothing, yet pos still advances by 4.
                            SchleuseModel tempSchl = Helpers.GlobalHelpers.getSchleuseOfID(XMLProjectdataManager.Instance.ladeSchleusen(Data.Globals.XMLTypes.tempXML), set[1] - 9);
                            tempSchl.SchleusenverzögerungszeitenMin = set[2].ToString();
                            tempSchl.SchleusenverzögerungszeitenSec = set[3].ToString();
                        }
                        pos += 4;
                        break;
                    }
                //Öffnertasten (aussenliegend extern) lesen
                case 192:
                    {

                        for (int i = 0; i < 8; i++)
                        {
                            set[i] = headerset[i];

                        }
                        // 8-byte record: byte 1 picks one of eight call log numbers, and bytes 4
                        // to 7 feed the helper.
                        ÖffnerTasteExtRufModel tempExtRufModel = XMLProjectdataManager.Instance.ladeÖffnertasteRufExternModel(Data.Globals.XMLTypes.tempXML);
                        // Byte 1 from 1 to 8 selects which SkExt…RufLogNumber is set; any other
                        // value leaves all eight unchanged. The helper receives two slices of set,
                        // taken with the arguments (4, 5) and (6, 7).
                        switch (set[1])
                        {
                            case 1: tempExtRufModel.SkExt1RufLogNumber = Helpers.GlobalHelpers.extractLogNumerFrom2Bytes(Helpers.GlobalHelpers.getPartofByteArray(set, 4, 5), Helpers.GlobalHelpers.getPartofByteArray(set, 6, 7)); break;
                            case 2: tempExtRufModel.SkExt2RufLogNumber = Helpers.GlobalHelpers.extractLogNumerFrom2Bytes(Helpers.GlobalHelpers.getPartofByteArray(set, 4, 5), Helpers.GlobalHelpers.getPartofByteArray(set, 6, 7)); break;
                            case 3: tempExtRufModel.SkExt3RufLogNumber = Helpers.GlobalHelpers.extractLogNumerFrom2Bytes(Helpers.GlobalHelpers.getPartofByteArray(set, 4, 5), Helpers.GlobalHelpers.getPartofByteArray(set, 6, 7)); break;
                            case 4: tempExtRufModel.SkExt4RufLogNumber = Helpers.GlobalHelpers.extractLogNumerFrom2Bytes(Helpers.GlobalHelpers.getPartofByteArray(set, 4, 5), Helpers.GlobalHelpers.getPartofByteArray(set, 6, 7)); break;
                            case 5: tempExtRufModel.SkExt5RufLogNumber = Helpers.GlobalHelpers.extractLogNumerFrom2Bytes(Helpers.GlobalHelpers.getPartofByteArray(set, 4, 5), Helpers.GlobalHelpers.getPartofByteArray(set, 6, 7)); break;
                            case 6: tempExtRufModel.SkExt6RufLogNumber = Helpers.GlobalHelpers.extractLogNumerFrom2Bytes(Helpers.GlobalHelpers.getPartofByteArray(set, 4, 5), Helpers.GlobalHelpers.getPartofByteArray(set, 6, 7)); break;
                            case 7: tempExtRufModel.SkExt7RufLogNumber = Helpers.GlobalHelpers.extractLogNumerFrom2Bytes(Helpers.GlobalHelpers.getPartofByteArray(set, 4, 5), Helpers.GlobalHelpers.getPartofByteArray(set, 6, 7)); break;
                            case 8: tempExtRufModel.SkExt8RufLogNumber = Helpers.GlobalHelpers.extractLogNumerFrom2Bytes(Helpers.GlobalHelpers.getPartofByteArray(set, 4, 5), Helpers.GlobalHelpers.getPartofByteArray(set, 6, 7)); break;


                        }

                        // Advances past the 8-byte record whether or not byte 1 matched.
                        pos += 8;
                        break;
                    }
                case 255:
                    {
                        // A block whose first byte is 255 sets pos to 65536 instead of adding a
                        // record length.
                        pos = 65536;
                        break;
                    }
            }



        }

        /// <summary>
        /// Set to true by the fingerprint branch of leseECSets when an FPM number of all ones was
        /// read; nothing in this file resets it to false.
        /// </summary>
        public bool DisplayEcFpmSynchroWarning { get; set; }

        /// <summary>
        /// Setzt den RetryCounter immer um 1 hoch. Erabelite einen Abbruch des DO WHILE im auslesen der RC Speicherzelle, wenn der counter das limit überschreitet
        /// </summary>
        /// <param name="retrycounter"></param>
        /// <param name="DOWhileReadRCSpeicherzelle"></param>
        private void doWhileRepeterStop(ref int retrycounter, ref bool DOWhileReadRCSpeicherzelle)
        {
            #region Retry-Counter hochsetzen, bzw bis zu X-Anzahl wiederholungen

            // raufzählen, wenn wiederholung gezählt werden soll
            retrycounter++;

            // Abreten nach x-anzahl Repeats
            if (retrycounter > initMaxRetry)
            {
                // Example with initMaxRetry = 3: starting from 0, calls raise the counter to 1, 2
                // and 3 and the loop continues; the fourth call makes it 4 and clears the flag.
                // The counter is never reset here.
                DOWhileReadRCSpeicherzelle = false;
            }


            #endregion
        }

        /// <summary>
        /// Like doWhileRepeterStop, but first asks the user with a yes/no box showing the pending
        /// message and the question. The box comes directly from MessageController, not through the
        /// paused worker used below. Yes still counts as a try, so the loop also ends once the
        /// limit is exceeded.
        /// </summary>
        private void doWhileRepeterStopDecistionMeldung(ref int retrycounter, ref bool DOWhileReadRCSpeicherzelle, ref string informachricht, string Frage)
        {
            #region Retry-Counter hochsetzen, bzw bis zu X-Anzahl wiederholungen

            // raufzählen, wenn wiederholung gezählt werden soll
            retrycounter++;
            // wenn nein  
            DialogResult Ergebniss = MessageController.DecicionBoxYesNo(informachricht + Environment.NewLine + Frage, "");


            if (Ergebniss == DialogResult.No)
            {
                // No pushes the counter past the limit so the check below always clears the loop
                // flag.
                retrycounter = initMaxRetry + 1;
            }



            // Abreten nach x-anzahl Repeats
            if (retrycounter > initMaxRetry)
            {
                // The pending message is cleared after this block in every case, so the next
                // attempt starts with an empty text.
                DOWhileReadRCSpeicherzelle = false;
            }

            // hinweisnachricht rücksetzen
            informachricht = "";
            #endregion
        }


        /// <summary>
        /// Bei Fehler muss User bestätigen, dass er nochmals versucht oder abbricht. Der Rückbestätigungsrückgabewert muss dann geendert werden.
        /// 1. Aussteigen nach x-anzahl versuchen 
        /// </summary>
        /// <param name="retrycounter"></param>
        /// <param name="DOWhileReadRCSpeicherzelle"></param>
        /// <param name="worker"></param>
        /// <param name="TitlePrefix"></param>
        /// <param name="fehlermeldung"></param>
        /// <param name="Frage"></param>
        private void showInfoFehlerDecisionMeldungRepeat(ref int retrycounter, ref bool DOWhileReadRCSpeicherzelle, ref BackgroundWorker worker, string TitlePrefix, ref string fehlermeldung, string Frage, System.IO.FileStream filestream = null)
        {
            // The START entry is logged on entry; the END entry at the end is reached only when no
            // exception was thrown.
            LoggingHandler.Instance.WriteToLog(new Log(Data.Globals.START, MethodInfo.GetCurrentMethod(), Data.Globals.TypeMessageBox.Info), Data.Globals.LogLevel.Info);
            try
            {

                #region ErrorWindow anzeigen

                // Set to true before anything else, so the caller's loop continues unless the
                // limit check below clears it.
                DOWhileReadRCSpeicherzelle = true;
                if (worker.CancellationPending)
                {
                    // A cancellation request ends the operation with CumstomEmptyException before
                    // any dialog is shown.
                    throw new Helpers.Datatypes.CumstomEmptyException();
                }

                //bei folgender mehtode wird das Errorwindow angezeigt, der BGWorker pausiert bis zur Rückmeldung
                RCSpeicherzellenAuslesen_PGB_Info.ShowErrorWindowDialog = true;
                // The dialog title and text go into the shared progress info object; the text is
                // the error message followed by the question, each on its own line.
                RCSpeicherzellenAuslesen_PGB_Info.ErrorWindowDialogStringUberschrift = TitlePrefix;
                RCSpeicherzellenAuslesen_PGB_Info.ErrorWindowDialogString = fehlermeldung + Environment.NewLine + Frage + Environment.NewLine;
                RCSpeicherzellenAuslesen_PGB_Info.MessageBoxButtons = MessageBoxButtons.YesNo; ;
                // PauseBGWorker is set before ReportProgress, so an answer that clears it quickly
                // is not overwritten afterwards and the wait loop below can end.
                PauseBGWorker = true;
                worker.ReportProgress(Convert.ToInt32(RCSpeicherzellenAuslesen_PGB_Info.Progress), RCSpeicherzellenAuslesen_PGB_Info);

                do
                {
                    // Polls every 250 ms until PauseBGWorker is cleared elsewhere; the answer is
                    // then read from InfoErrBoxResult.
                    Thread.Sleep(250);
                } while (PauseBGWorker);

                //nun wird er den Errorwindow ausgeblendet
                RCSpeicherzellenAuslesen_PGB_Info.ShowErrorWindowDialog = false;
                #endregion
                // Rückfrage, ob Versuch wiederholt werden soll oder nicht
                if ((DialogResult.No).Equals(this.InfoErrBoxResult))
                {
                    // On No, the counter is pushed past the limit, a cancel notice is shown, and
                    // CumstomEmptyException is thrown carrying the same text.
                    retrycounter = initMaxRetry + 1; // sicherstellen, dass Abbruch

                    ///Fenster Aussteigen mit nachricht Abbruch
                    showInfoMeldung(ref worker, "", ZalnoZo.Resources.Informessages.VABUSUserAbbruch, Data.Globals.TypeMessageBox.Info);

                    throw new Helpers.Datatypes.CumstomEmptyException(ZalnoZo.Resources.Informessages.VABUSUserAbbruch);
                }


                #region Retry-Counter hochsetzen, bzw bis zu X-Anzahl wiederholungen

                // raufzählen, wenn wiederholung gezählt werden soll
                retrycounter++;

                // Abreten nach x-anzahl Repeats
                if (retrycounter > initMaxRetry)
                {
                    // A Yes still counts as a try. Once the counter exceeds initMaxRetry, the loop
                    // flag is cleared, the optional stream is logged and closed, a notice is
                    // shown, and the method throws, so after the last allowed try Yes does not
                    // return normally.
                    DOWhileReadRCSpeicherzelle = false;
                    if (filestream != null)
                    {
                        LoggingHandler.Instance.WriteToLog(new Log("{" + filestream.Name + "},FileStream geschlossen", Data.Globals.TypeMessageBox.Info), Data.Globals.LogLevel.Info);
                        filestream.Close();
                    }
                    ///Fenster Aussteigen
                    showInfoMeldung(ref worker, "", ZalnoZo.Resources.Informessages.VABUSREAD3, Data.Globals.TypeMessageBox.Info);
                    throw new Helpers.Datatypes.CumstomEmptyException(ZalnoZo.Resources.Informessages.VABUSREAD3);
                }

                #endregion

            }
            catch (Exception ex)
            {
                #region kritischer Fehler
                // Every exception, including the CumstomEmptyException thrown above, is passed on
                // to the caller.
                throw ex;
                #endregion
            }
            // Reached only when the user chose Yes and the limit was not yet exceeded.
            LoggingHandler.Instance.WriteToLog(new Log(Data.Globals.END, MethodInfo.GetCurrentMethod(), Data.Globals.TypeMessageBox.Info), Data.Globals.LogLevel.Info);
        }


        /// <summary>
        /// Gebe boolwert zurück, bei einer Wiederholung wird der BGW nicht abgebrochen 
        /// </summary>
        /// <param name="retrycounter"></param>
        /// <param name="DOWhileReadRCSpeicherzelle"></param>
        /// <param name="worker"></param>
        /// <param name="TitlePrefix"></param>
        /// <param name="fehlermeldung"></param>
        /// <param name="Frage"></param>
        /// <param name="filestream"></param>
        private bool showInfoFehlerDecisionMeldungRepeatOhneException(ref int retrycounter, ref bool DOWhileReadRCSpeicherzelle, ref BackgroundWorker worker, string TitlePrefix, ref string fehlermeldung, string Frage, System.IO.FileStream filestream = null)
        {
            // Same dialog flow as showInfoFehlerDecisionMeldungRepeat, but the user's No and an
            // exceeded limit produce a return value instead of an exception.
            LoggingHandler.Instance.WriteToLog(new Log(Data.Globals.START, MethodInfo.GetCurrentMethod(), Data.Globals.TypeMessageBox.Info), Data.Globals.LogLevel.Info);
            try
            {

                #region ErrorWindow anzeigen

                DOWhileReadRCSpeicherzelle = true;
                if (worker.CancellationPending)
                {
                    // A cancellation request still throws in this variant.
                    throw new Helpers.Datatypes.CumstomEmptyException();
                }

                //bei folgender mehtode wird das Errorwindow angezeigt, der BGWorker pausiert bis zur Rückmeldung
                RCSpeicherzellenAuslesen_PGB_Info.ShowErrorWindowDialog = true;
                RCSpeicherzellenAuslesen_PGB_Info.ErrorWindowDialogStringUberschrift = TitlePrefix;
                RCSpeicherzellenAuslesen_PGB_Info.ErrorWindowDialogString = fehlermeldung + Environment.NewLine + Frage + Environment.NewLine;
                RCSpeicherzellenAuslesen_PGB_Info.MessageBoxButtons = MessageBoxButtons.YesNo; ;
                PauseBGWorker = true;
                worker.ReportProgress(Convert.ToInt32(RCSpeicherzellenAuslesen_PGB_Info.Progress), RCSpeicherzellenAuslesen_PGB_Info);
                do
                {
                    Thread.Sleep(250);
                } while (PauseBGWorker);

                //nun wird er den Errorwindow ausgeblendet
                RCSpeicherzellenAuslesen_PGB_Info.ShowErrorWindowDialog = false;
                #endregion
                // Rückfrage, ob Versuch wiederholt werden soll oder nicht
                if ((DialogResult.No).Equals(this.InfoErrBoxResult))
                {
                    retrycounter = initMaxRetry + 1; // sicherstellen, dass Abbruch
                    // On No this variant returns false instead of throwing;
                    // DOWhileReadRCSpeicherzelle stays true on this path, so the caller must stop
                    // on the return value.
                    return false;
                }
                #region Retry-Counter hochsetzen, bzw bis zu X-Anzahl wiederholungen

                // raufzählen, wenn wiederholung gezählt werden soll
                retrycounter++;

                // Abreten nach x-anzahl Repeats
                if (retrycounter > initMaxRetry)
                {
                    // Limit exceeded: the loop flag is cleared, the optional stream is closed
                    // before its name is logged, and the method returns false without showing a
                    // notice.
                    DOWhileReadRCSpeicherzelle = false;
                    if (filestream != null)
                    {

                        filestream.Close();
                        LoggingHandler.Instance.WriteToLog(new Log("{" + filestream.Name + "},FileStream geschlossen", Data.Globals.TypeMessageBox.Info), Data.Globals.LogLevel.Info);
                    }
                    LoggingHandler.Instance.WriteToLog(new Log(Data.Globals.END, MethodInfo.GetCurrentMethod(), Data.Globals.TypeMessageBox.Info), Data.Globals.LogLevel.Info);
                    return false;

                }
                LoggingHandler.Instance.WriteToLog(new Log(Data.Globals.END, MethodInfo.GetCurrentMethod(), Data.Globals.TypeMessageBox.Info), Data.Globals.LogLevel.Info);

                // true means another try is allowed; the counter has already been raised by one.
                return true;
                #endregion

            }
            catch (Exception ex)
            {
                #region kritischer Fehler
                // Every exception, including the cancellation exception above, is passed on to the
                // caller.
                throw ex;
                #endregion
            }
        }



        #endregion
    }
}
