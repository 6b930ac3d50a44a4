namespace ZalnoZo.Model.Zutrittskontrolle.FMP
{
    using System;
    using System.ComponentModel;
    using System.Xml;
    using ZalnoZo.Data;
    using ZalnoZo.DataAccess;
    using ZalnoZo.Helpers;
    using ZalnoZo.Model.EC;
    using ZalnoZo.Resources;
    using ZalnoZo.ViewModel.Zutrittskontrolle;
    using System.Linq.Expressions;

    /// <summary>Das Model für jeden Eintrag der eingefügt werden soll. Es wird geprüft ob alle benötigten Daten eingegeben sind 
    ///  da sonst der Knopf zum schreiben im EC nicht aktiviert wird. Am Ende wird geprüft oder im Projekt bereits 
    ///  eine FingerIndex-UID Kombination gibt die schon besteht. Wenn nicht wird der Eintrag zu den anderen
    /// Einträgen hinzugefügt.</summary>
    public class FPMEintragModel : MainModelNotificationClass
    {
        #region atributs

        /// <summary>The _project manager.</summary>
        private XMLProjectdataManager _projectManager = XMLProjectdataManager.Instance;

        /// <summary>The isqulity already calculated.</summary>
        private bool isqulityAlreadyCalculated = false;

        // The _hinweisText
        /// <summary>The _hinweis text.</summary>
        private string _hinweisText = string.Empty;

        /// <summary>The _eintragsnummer.</summary>
        private int _eintragsnummer = Globals.EinträgeNummerDefault;

        /// <summary>The is new record after e c read.</summary>
        private bool isNewRecordAfterECRead = false;

        /// <summary>The _ eintrag bestätig.</summary>
        private bool _EintragBestätig = false;

        // Die Eigenschaft   QulityOfFinger
        /// <summary>The _ qulity of finger.</summary>
        private int _QulityOfFinger = 3;

        /// <summary>The itemCanBeSaved.</summary>
        private bool itemCanBeSaved = false;

        // Die Eigenschaft für fingernummer
        /// <summary>The _finger nummer.</summary>
        private int _FingerNummer = -1;

        /// <summary>The _ beschreibung.</summary>
        private string _Beschreibung = string.Empty;

        /// <summary>The _ is set as deleted.</summary>
        private bool _IsSetAsDeleted = false;

        /// <summary>The anz minutien.</summary>
        private int anzMinutien;

        /// <summary>The bild qualität.</summary>
        private int bildQualität;

        /// <summary>The index.</summary>
        private int index = -1;

        /// <summary>The _ f p m kennung.</summary>
        private int _FPMKennung = -1;

        /// <summary>The _ enable s k 1.</summary>
        private bool _EnableSK1;

        /// <summary>The _ enable s k 2.</summary>
        private bool _EnableSK2;

        /// <summary>The _ enable s k 3.</summary>
        private bool _EnableSK3;

        /// <summary>The _ enable s k 4.</summary>
        private bool _EnableSK4;

        /// <summary>The _ enable s k 5.</summary>
        private bool _EnableSK5;

        /// <summary>The _ enable s k 6.</summary>
        private bool _EnableSK6;

        /// <summary>The _ enable s k 7.</summary>
        private bool _EnableSK7;

        /// <summary>The _ enable s k 8.</summary>
        private bool _EnableSK8;

        /// <summary>The _ enable schleuse a.</summary>
        private bool _EnableSchleuseA;

        /// <summary>The _ enable schleuse b.</summary>
        private bool _EnableSchleuseB;

        /// <summary>The _ enable schleuse c.</summary>
        private bool _EnableSchleuseC;

        /// <summary>The _ enable schleuse d.</summary>
        private bool _EnableSchleuseD;

        /// <summary>The _is s k 1 checked.</summary>
        private bool _isSK1Checked = false;

        /// <summary>The _is s k 2 checked.</summary>
        private bool _isSK2Checked = false;

        /// <summary>The _is s k 3 checked.</summary>
        private bool _isSK3Checked = false;

        /// <summary>The _is s k 4 checked.</summary>
        private bool _isSK4Checked = false;

        /// <summary>The _is s k 5 checked.</summary>
        private bool _isSK5Checked = false;

        /// <summary>The _is s k 6 checked.</summary>
        private bool _isSK6Checked = false;

        /// <summary>The _is s k 7 checked.</summary>
        private bool _isSK7Checked = false;

        /// <summary>The _is s k 8 checked.</summary>
        private bool _isSK8Checked = false;

        /// <summary>The _is schleuse a checked.</summary>
        private bool _isSchleuseAChecked = false;

        /// <summary>The _is schleuse b checked.</summary>
        private bool _isSchleuseBChecked = false;

        /// <summary>The _is schleuse c checked.</summary>
        private bool _isSchleuseCChecked = false;

        /// <summary>The _is schleuse d checked.</summary>
        private bool _isSchleuseDChecked = false;

        /// <summary>The _ issperre mit eingang checked.</summary>
        private bool _IssperreMitEingangChecked = false;

        #endregion

        #region public props
        
        /// <summary>Gets or sets a value indicating whether is new record after e c read.</summary>
        public bool IsNewRecordAfterECRead
        {
            get { return this.isNewRecordAfterECRead; }
            set { this.isNewRecordAfterECRead = value; }
        }
        
        /// <summary>Gets or sets a value indicating whether eintrag bestätig.</summary>
        /// <value><c>true</c> if eintrag bestätig; otherwise, <c>false</c>.</value>
        public bool EintragBestätig
        {
            get
            {
                return this._EintragBestätig;
            }

            set
            {
                // Only the two display texts are notified here, because they show the confirmed or
                // open state. No notification for EintragBestätig itself is raised, and nothing is
                // saved.
                this._EintragBestätig = value;
                this.OnPropertyChanged("EintragsnummerText");
                this.OnPropertyChanged("FingerNummerText");
            }
        }

        /// <summary>Gets or sets a value indicating whether item can be saved.</summary>
        /// <value><c>true</c> if item can be saved; otherwise, <c>false</c>.</value>
        public bool ItemCanBeSaved
        {
            get
            {
                return this.itemCanBeSaved;
            }

            set
            {
                this.itemCanBeSaved = value;

                // A saveable entry needs no hint, so the hint text is cleared. Setting this to
                // false leaves any existing hint in place.
                if (value)
                {
                    this.HinweisText = string.Empty;
                }

                this.OnPropertyChanged("ItemCanBeSaved");
                // The entry-number text is re-raised so that the view refreshes whatever depends
                // on the entry state.
                this.OnPropertyChanged("EintragsnummerText");
            }
        }

        // Die Eigenschaft   SetStatus als
        /// <summary>Gets or sets a value indicating whether is set as deleted.</summary>
        public bool IsSetAsDeleted
        {
            get
            {
                return this._IsSetAsDeleted;
            }

            set
            {
                this._IsSetAsDeleted = value;
                this.OnPropertyChanged("IsSetAsDeleted");
            }
        }

        /// <summary>Gets or sets the hinweis text.</summary>
        public string HinweisText
        {
            get
            {
                return this._hinweisText;
            }

            set
            {
                this._hinweisText = value;
                this.OnPropertyChanged("HinweisText");
            }
        }

        /// <summary>Gets or sets the index.</summary>
        public int Index
        {
            get
            {
                return this.index;
            }

            set
            {
                // Every index change can write the entry to the project, provided the entry is
                // currently saveable.
                this.index = value;
                this.OnPropertyChanged("Index");
                this.saveItemWhenValideCodeNumer();
            }
        }

        /// <summary>Gets the eintragsnummer.</summary>
        public int getEintragsnummer
        {
            get
            {
                return this._eintragsnummer;
            }
        }

        /// <summary>Gets the eintragsnummer text.</summary>
        public string EintragsnummerText
        {
            get
            {
                if (this.EintragBestätig)
                {
                    return this._eintragsnummer + " -- " + ViewUIStrings.ECELMFPMEintragBestätigt;
                }
                else
                {
                    return this._eintragsnummer + " -- " + ViewUIStrings.ECELMFPMEintragOffen;
                }
            }
        }

        /// <summary>Gets or sets the qulity of finger.</summary>
        public int QulityOfFinger
        {
            get
            {
                // The quality is computed lazily on the first read. A value assigned through the
                // setter before that first read is replaced by the computed one, because the
                // setter does not mark the quality as calculated.
                if (!this.isqulityAlreadyCalculated)
                {
                    this.getQualityOfFingerPrint();
                }

                return this._QulityOfFinger;
            }

            set
            {
                // Setting the quality directly does not mark it as calculated, and it is not
                // checked against the minutiae count or the image quality.
                this._QulityOfFinger = value;
                this.OnPropertyChanged("QulityOfFinger");
            }
        }

        /// <summary>Gets the finger nummer text.</summary>
        public string FingerNummerText
        {
            get
            {
                if (this.EintragBestätig)
                {
                    return this._FingerNummer + " -- " + ViewUIStrings.ECELMFPMEintragBestätigt;
                }
                else
                {
                    return this._FingerNummer + " -- " + ViewUIStrings.ECELMFPMEintragOffen;
                }
            }
        }

        /// <summary>Sets the eintragsnummer.</summary>
        public int SetEintragsnummer
        {
            set
            {
                // The setter is write-only. The new number is not validated here, so
                // ItemCanBeSaved keeps its previous value until one of the flag methods runs.
                this._eintragsnummer = value;
                this.OnPropertyChanged("EintragsnummerText");
                this.saveItemWhenValideCodeNumer();
            }
        }

        /// <summary>Gets or sets the finger nummer.</summary>
        public int FingerNummer
        {
            get
            {
                return this._FingerNummer;
            }

            set
            {
                // The setter does nothing when the value is unchanged, so re-assigning the same
                // number triggers neither a save nor a notification. The save runs before the
                // notification.
                bool modified = (value != this._FingerNummer);
                if (modified)
                {
                    this._FingerNummer = value;
                    this.saveItemWhenValideCodeNumer(); // wird auf correktness untersucht.
                    this.OnPropertyChanged("FingerNummer");
                }
            }
        }

        /// <summary>Gets or sets the f p m kennung.</summary>
        public int FPMKennung
        {
            get
            {
                return this._FPMKennung;
            }

            set
            {
                // Only a real change triggers the save and the notification. The default of -1
                // marks an identifier that has not been set.
                bool modified = (value != this._FPMKennung);

                if (modified)
                {
                    this._FPMKennung = value;
                    this.saveItemWhenValideCodeNumer();
                    this.OnPropertyChanged("FPMKennung");
                }
            }
        }

        /// <summary>Gets the f p m kennung as hex for EC.</summary>
        public string FPMKEnnungAsHexForEC
        {
            get
            {
                // This is the hex form of the identifier handed to the EC. An unset identifier is
                // still -1 here and is converted as such.
                return this._FPMKennung.ToHexString();
            }
        }

        /// <summary>Gets or sets the beschreibung.</summary>
        public string Beschreibung
        {
            get
            {
                return this._Beschreibung;
            }

            set
            {
                // The description is not checked. Each change saves the entry when the entry is
                // saveable.
                this._Beschreibung = value;
                this.OnPropertyChanged("Beschreibung");
                this.saveItemWhenValideCodeNumer();
            }
        }

        /// <summary>Gets or sets the bild qualität.</summary>
        public int BildQualität
        {
            get
            {
                return this.bildQualität;
            }

            set
            {
                this.bildQualität = value;
                this.OnPropertyChanged("BildQualität");
                // The quality is recomputed right away from the minutiae count and the image
                // quality. No QulityOfFinger change notification is raised, so bound views only
                // see the new quality on their next read.
                this.getQualityOfFingerPrint();
                this.saveItemWhenValideCodeNumer();
            }
        }

        /// <summary>Gets or sets the anz minutien.</summary>
        public int AnzMinutien
        {
            get
            {
                return this.anzMinutien;
            }

            set
            {
                this.anzMinutien = value;
                this.OnPropertyChanged("AnzMinutien");
                // The quality is recomputed from the new minutiae count and the current image
                // quality. As with BildQualität, there is no QulityOfFinger notification.
                this.getQualityOfFingerPrint();
                this.saveItemWhenValideCodeNumer();
            }
        }

        /// <summary>Gets or sets a value indicating whether enable s k 1.</summary>
        public bool EnableSK1
        {
            get
            {
                return this._EnableSK1;
            }

            set
            {
                this._EnableSK1 = value;

                // Disabling a contact also clears its checked state, so a contact that is not
                // active for the reader cannot stay selected. This writes the field directly, so
                // no IsSK1Checked notification is raised and no save is triggered. Re-enabling the
                // contact does not restore the old check.
                if (!value)
                {
                    this._isSK1Checked = value;
                }

                this.OnPropertyChanged("EnableSK1");
            }
        }

        /// <summary>Gets or sets a value indicating whether enable s k 2.</summary>
        public bool EnableSK2
        {
            get
            {
                return this._EnableSK2;
            }

            set
            {
                this._EnableSK2 = value;

                // Disabling clears the check directly, with no notification and no save, in the
                // same way as SK1.
                if (!value)
                {
                    this._isSK2Checked = value;
                }

                this.OnPropertyChanged("EnableSK2");
            }
        }

        /// <summary>Gets or sets a value indicating whether enable s k 3.</summary>
        public bool EnableSK3
        {
            get
            {
                return this._EnableSK3;
            }

            set
            {
                this._EnableSK3 = value;

                // Disabling clears the check directly, with no notification and no save.
                if (!value)
                {
                    this._isSK3Checked = value;
                }

                this.OnPropertyChanged("EnableSK3");
            }
        }

        /// <summary>Gets or sets a value indicating whether enable s k 4.</summary>
        public bool EnableSK4
        {
            get
            {
                return this._EnableSK4;
            }

            set
            {
                this._EnableSK4 = value;

                // Disabling clears the check directly, with no notification and no save.
                if (!value)
                {
                    this._isSK4Checked = value;
                }

                this.OnPropertyChanged("EnableSK4");
            }
        }

        /// <summary>Gets or sets a value indicating whether enable s k 5.</summary>
        public bool EnableSK5
        {
            get
            {
                return this._EnableSK5;
            }

            set
            {
                this._EnableSK5 = value;

                // Disabling clears the check directly, with no notification and no save.
                if (!value)
                {
                    this._isSK5Checked = value;
                }

                this.OnPropertyChanged("EnableSK5");
            }
        }

        /// <summary>Gets or sets a value indicating whether enable s k 6.</summary>
        public bool EnableSK6
        {
            get
            {
                return this._EnableSK6;
            }

            set
            {
                this._EnableSK6 = value;

                // Disabling clears the check directly, with no notification and no save.
                if (!value)
                {
                    this._isSK6Checked = value;
                }

                this.OnPropertyChanged("EnableSK6");
            }
        }

        /// <summary>Gets or sets a value indicating whether enable s k 7.</summary>
        public bool EnableSK7
        {
            get
            {
                return this._EnableSK7;
            }

            set
            {
                this._EnableSK7 = value;

                // Disabling clears the check directly, with no notification and no save.
                if (!value)
                {
                    this._isSK7Checked = value;
                }

                this.OnPropertyChanged("EnableSK7");
            }
        }

        /// <summary>Gets or sets a value indicating whether enable s k 8.</summary>
        public bool EnableSK8
        {
            get
            {
                return this._EnableSK8;
            }

            set
            {
                this._EnableSK8 = value;

                // Disabling clears the check directly, with no notification and no save.
                if (!value)
                {
                    this._isSK8Checked = value;
                }

                this.OnPropertyChanged("EnableSK8");
            }
        }

        /// <summary>Gets or sets a value indicating whether enable schleuse a.</summary>
        public bool EnableSchleuseA
        {
            get
            {
                return this._EnableSchleuseA;
            }

            set
            {
                this._EnableSchleuseA = value;

                // Disabling an airlock clears its checked state without an IsSchleuseAChecked
                // notification and without a save.
                if (!value)
                {
                    this._isSchleuseAChecked = value;
                }

                this.OnPropertyChanged("EnableSchleuseA");
            }
        }

        /// <summary>Gets or sets a value indicating whether enable schleuse b.</summary>
        public bool EnableSchleuseB
        {
            get
            {
                return this._EnableSchleuseB;
            }

            set
            {
                this._EnableSchleuseB = value;

                // Disabling clears the check directly, with no notification and no save.
                if (!value)
                {
                    this._isSchleuseBChecked = value;
                }

                this.OnPropertyChanged("EnableSchleuseB");
            }
        }

        /// <summary>Gets or sets a value indicating whether enable schleuse c.</summary>
        public bool EnableSchleuseC
        {
            get
            {
                return this._EnableSchleuseC;
            }

            set
            {
                this._EnableSchleuseC = value;

                // Disabling clears the check directly, with no notification and no save.
                if (!value)
                {
                    this._isSchleuseCChecked = value;
                }

                this.OnPropertyChanged("EnableSchleuseC");
            }
        }

        /// <summary>Gets or sets a value indicating whether enable schleuse d.</summary>
        public bool EnableSchleuseD
        {
            get
            {
                return this._EnableSchleuseD;
            }

            set
            {
                this._EnableSchleuseD = value;

                // Disabling clears the check directly, with no notification and no save.
                if (!value)
                {
                    this._isSchleuseDChecked = value;
                }

                this.OnPropertyChanged("EnableSchleuseD");
            }
        }

        /// <summary>Gets the self.</summary>
        public FPMEintragModel Self
        {
            get
            {
                // This exposes the instance itself, so that a binding can pass the whole entry as
                // a single value.
                return this;
            }
        }

        /// <summary>Gets or sets a value indicating whether is s k 1 checked.</summary>
        public bool IsSK1Checked
        {
            get
            {
                return this._isSK1Checked;
            }

            set
            {
                // Each change of a contact selection is written to the project when the entry is
                // saveable. This also applies to every other contact and airlock selection below.
                this._isSK1Checked = value;
                this.OnPropertyChanged("IsSK1Checked");
                this.saveItemWhenValideCodeNumer();
            }
        }

        /// <summary>Gets or sets a value indicating whether is s k 2 checked.</summary>
        public bool IsSK2Checked
        {
            get
            {
                return this._isSK2Checked;
            }

            set
            {
                this._isSK2Checked = value;
                this.OnPropertyChanged("IsSK2Checked");
                this.saveItemWhenValideCodeNumer();
            }
        }

        /// <summary>Gets or sets a value indicating whether is s k 3 checked.</summary>
        public bool IsSK3Checked
        {
            get
            {
                return this._isSK3Checked;
            }

            set
            {
                this._isSK3Checked = value;
                this.OnPropertyChanged("IsSK3Checked");
                this.saveItemWhenValideCodeNumer();
            }
        }

        /// <summary>Gets or sets a value indicating whether is s k 4 checked.</summary>
        public bool IsSK4Checked
        {
            get
            {
                return this._isSK4Checked;
            }

            set
            {
                this._isSK4Checked = value;
                this.OnPropertyChanged("IsSK4Checked");
                this.saveItemWhenValideCodeNumer();
            }
        }

        /// <summary>Gets or sets a value indicating whether is s k 5 checked.</summary>
        public bool IsSK5Checked
        {
            get
            {
                return this._isSK5Checked;
            }

            set
            {
                this._isSK5Checked = value;
                this.OnPropertyChanged("IsSK5Checked");
                this.saveItemWhenValideCodeNumer();
            }
        }

        /// <summary>Gets or sets a value indicating whether is s k 6 checked.</summary>
        public bool IsSK6Checked
        {
            get
            {
                return this._isSK6Checked;
            }

            set
            {
                this._isSK6Checked = value;
                this.OnPropertyChanged("IsSK6Checked");
                this.saveItemWhenValideCodeNumer();
            }
        }

        /// <summary>Gets or sets a value indicating whether is s k 7 checked.</summary>
        public bool IsSK7Checked
        {
            get
            {
                return this._isSK7Checked;
            }

            set
            {
                this._isSK7Checked = value;
                this.OnPropertyChanged("IsSK7Checked");
                this.saveItemWhenValideCodeNumer();
            }
        }

        /// <summary>Gets or sets a value indicating whether is s k 8 checked.</summary>
        public bool IsSK8Checked
        {
            get
            {
                return this._isSK8Checked;
            }

            set
            {
                this._isSK8Checked = value;
                this.OnPropertyChanged("IsSK8Checked");
                this.saveItemWhenValideCodeNumer();
            }
        }

        /// <summary>Gets or sets a value indicating whether is schleuse a checked.</summary>
        public bool IsSchleuseAChecked
        {
            get
            {
                return this._isSchleuseAChecked;
            }

            set
            {
                this._isSchleuseAChecked = value;
                this.OnPropertyChanged("IsSchleuseAChecked");
                this.saveItemWhenValideCodeNumer();
            }
        }

        /// <summary>Gets or sets a value indicating whether is schleuse b checked.</summary>
        public bool IsSchleuseBChecked
        {
            get
            {
                return this._isSchleuseBChecked;
            }

            set
            {
                this._isSchleuseBChecked = value;
                this.OnPropertyChanged("IsSchleuseBChecked");
                this.saveItemWhenValideCodeNumer();
            }
        }

        /// <summary>Gets or sets a value indicating whether is schleuse c checked.</summary>
        public bool IsSchleuseCChecked
        {
            get
            {
                return this._isSchleuseCChecked;
            }

            set
            {
                this._isSchleuseCChecked = value;
                this.OnPropertyChanged("IsSchleuseCChecked");
                this.saveItemWhenValideCodeNumer();
            }
        }

        /// <summary>Gets or sets a value indicating whether is schleuse d checked.</summary>
        public bool IsSchleuseDChecked
        {
            get
            {
                return this._isSchleuseDChecked;
            }

            set
            {
                this._isSchleuseDChecked = value;
                this.OnPropertyChanged("IsSchleuseDChecked");
                this.saveItemWhenValideCodeNumer();
            }
        }

        /// <summary>Gets or sets a value indicating whether is sperre mit eingang checked.</summary>
        public bool IsSperreMitEingangChecked
        {
            get
            {
                return this._IssperreMitEingangChecked;
            }

            set
            {
                // The lock flag follows the same save path as the contact and airlock selections.
                this._IssperreMitEingangChecked = value;
                this.OnPropertyChanged("IsSperreMitEingangChecked");
                this.saveItemWhenValideCodeNumer();
            }
        }
        #endregion

        #region public methods

        /// <summary>Initializes a new instance of the <see cref="FPMEintragModel"/> class.</summary>
        public FPMEintragModel()
        {
        }

        /// <summary>Initializes a new instance of the <see cref="FPMEintragModel"/> class.</summary>
        /// <param name="fingerNummer">The finger nummer.</param>
        /// <param name="eintragsnummer">The eintragsnummer.</param>
        /// <param name="index">The index.</param>
        /// <param name="beschreibung">The beschreibung.</param>
        public FPMEintragModel(int fingerNummer, int eintragsnummer, int index, string beschreibung)
        {
            // No validity flag is set here, so an entry built this way stays unsaveable until a
            // flag method runs.
            this._FingerNummer = fingerNummer;
            this.index = index;
            this._eintragsnummer = eintragsnummer;
            this._Beschreibung = beschreibung;
        }

        /// <summary>Initializes a new instance of the <see cref="FPMEintragModel"/> class.</summary>
        /// <param name="fingerNummer">The finger nummer.</param>
        /// <param name="eintragsnummer">The eintragsnummer.</param>
        /// <param name="index">The index.</param>
        public FPMEintragModel(int fingerNummer, int eintragsnummer, int index)
        {
            this._FingerNummer = fingerNummer;
            this.index = index;
            this._eintragsnummer = eintragsnummer;
            
            // This constructor uses its own rule. Only a negative finger number blocks saving, so
            // a finger number of 0 counts as saveable. The entry number is not checked here.
            if (fingerNummer < 0)
            {
                this.itemCanBeSaved = false;
            }
            else
            {
                this.itemCanBeSaved = true;
            }
        }

        /// <summary>Initializes a new instance of the <see cref="FPMEintragModel"/> class.</summary>
        /// <param name="fingerNummer">The finger nummer.</param>
        /// <param name="fpmKennung">The fpm kennung.</param>
        /// <param name="eintragsnummer">The eintragsnummer.</param>
        /// <param name="index">The index.</param>
        /// <param name="beschreibung">The beschreibung.</param>
        /// <param name="anzMin">The anz min.</param>
        /// <param name="bq">The bq.</param>
        /// <param name="sk1">if set to <c>true</c> [sk1].</param>
        /// <param name="sk2">if set to <c>true</c> [sk2].</param>
        /// <param name="sk3">if set to <c>true</c> [sk3].</param>
        /// <param name="sk4">if set to <c>true</c> [sk4].</param>
        /// <param name="sk5">if set to <c>true</c> [sk5].</param>
        /// <param name="sk6">if set to <c>true</c> [sk6].</param>
        /// <param name="sk7">if set to <c>true</c> [sk7].</param>
        /// <param name="sk8">if set to <c>true</c> [sk8].</param>
        /// <param name="schleuA">if set to <c>true</c> [schleu A].</param>
        /// <param name="schleuB">if set to <c>true</c> [schleu B].</param>
        /// <param name="schleuC">if set to <c>true</c> [schleu C].</param>
        /// <param name="schleuD">if set to <c>true</c> [schleu D].</param>
        /// <param name="IsSperreMitEingangChecked">if set to <c>true</c> [is sperre mit eingang checked].</param>
        /// <param name="bestätigt">if set to <c>true</c> [bestätigt].</param>
        public FPMEintragModel(int fingerNummer, int fpmKennung, int eintragsnummer, int index, string beschreibung, int anzMin, int bq, bool sk1, bool sk2, bool sk3, bool sk4, bool sk5, bool sk6, bool sk7, bool sk8, bool schleuA, bool schleuB, bool schleuC, bool schleuD, bool IsSperreMitEingangChecked, bool bestätigt)
        {
            this._isSK1Checked = sk1;
            this._isSK2Checked = sk2;
            this._isSK3Checked = sk3;
            this._isSK4Checked = sk4;
            this._isSK5Checked = sk5;
            this._isSK6Checked = sk6;
            this._isSK7Checked = sk7;
            this._isSK8Checked = sk8;
            this._isSchleuseAChecked = schleuA;
            this._isSchleuseBChecked = schleuB;
            this._isSchleuseCChecked = schleuC;
            this._isSchleuseDChecked = schleuD;
            this._EintragBestätig = bestätigt;
            this.anzMinutien = anzMin;
            this.bildQualität = bq;
            // This is the only assignment here that goes through a property, and it triggers the
            // save check. ItemCanBeSaved still holds its default of false here, so nothing is
            // written before setFlagWhenFingerNummerIsIncorrect runs at the end.
            this.IsSperreMitEingangChecked = IsSperreMitEingangChecked;
            this._FingerNummer = fingerNummer;
            this._Beschreibung = beschreibung;
            this._FPMKennung = fpmKennung;
            this.index = index;
            this._eintragsnummer = eintragsnummer;
            // Validity is decided last, after all fields are set. An entry number below 0 or a
            // finger number of 0 or less leaves the entry unsaveable. This constructor never saves
            // by itself.
            this.setFlagWhenFingerNummerIsIncorrect();
        }

        /// <summary>Initializes a new instance of the <see cref="FPMEintragModel"/> class.</summary>
        /// <param name="FPMEintrag">The f p m eintrag.</param>
        /// <param name="eintragsnummer">The eintragsnummer.</param>
        public FPMEintragModel(XmlNode FPMEintrag, int eintragsnummer)
        {
            // Wir gehen davon aus, das die zwischengespeicherte Version der schaltkontakte und schleusen, auch wirklich die des DatenBlocksind.
            // bzw wir holen sie uns.
            _projectManager.ladeSchaltkontakte(Globals.XMLTypes.tempXML);
            _projectManager.ladeSchleusen(Globals.XMLTypes.tempXML);

            // A missing child element or attribute gives a null lookup and so a
            // NullReferenceException. A non-numeric value makes Convert.ToInt32 throw a
            // FormatException. There is no fallback apart from the empty finger number below.
            this._Beschreibung = FPMEintrag["Beschreibung"].InnerText;
            
            ////!!FP issue wer den finger manuell einträgt kann bestimmt fingerindex auf nichts positives setzen.
            ////dann haben diese objekt hier immer ein fingerindex von 0 oder 1 und wird so beim ec auf den finger eingetragen
            ////bzw. löscht somit den eintrag auf dem ec treminal welches einen richtigen eintrag mit fingerindex > 1 hat.
            if (FPMEintrag.Attributes["fingernummer"].Value == string.Empty)
            {
                // An empty finger number attribute falls back to the entry number. This keeps the
                // object from carrying a finger index of 0 or 1 and overwriting a real entry on
                // the terminal.
                _FingerNummer = eintragsnummer;
            }
            else
            {
                _FingerNummer = Convert.ToInt32(FPMEintrag.Attributes["fingernummer"].Value);
            }

            this._FPMKennung = Convert.ToInt32(FPMEintrag.Attributes["fpmKennung"].Value);
            this.bildQualität = Convert.ToInt32(FPMEintrag.Attributes["bildQualitaet"].Value);
            this.anzMinutien = Convert.ToInt32(FPMEintrag.Attributes["anzMinutien"].Value);
            this._isSK1Checked = GlobalHelpers.stringtoBool(FPMEintrag.Attributes["sk1"].Value);
            this._isSK2Checked = GlobalHelpers.stringtoBool(FPMEintrag.Attributes["sk2"].Value);
            this._isSK3Checked = GlobalHelpers.stringtoBool(FPMEintrag.Attributes["sk3"].Value);
            this._isSK4Checked = GlobalHelpers.stringtoBool(FPMEintrag.Attributes["sk4"].Value);
            this._isSK5Checked = GlobalHelpers.stringtoBool(FPMEintrag.Attributes["sk5"].Value);
            this._isSK6Checked = GlobalHelpers.stringtoBool(FPMEintrag.Attributes["sk6"].Value);
            this._isSK7Checked = GlobalHelpers.stringtoBool(FPMEintrag.Attributes["sk7"].Value);
            this._isSK8Checked = GlobalHelpers.stringtoBool(FPMEintrag.Attributes["sk8"].Value);
            this._EintragBestätig = GlobalHelpers.stringtoBool(FPMEintrag.Attributes["bestaetigt"].Value);
            this._isSchleuseAChecked = GlobalHelpers.stringtoBool(FPMEintrag.Attributes["schleu1"].Value);
            this._isSchleuseBChecked = GlobalHelpers.stringtoBool(FPMEintrag.Attributes["schleu2"].Value);
            this._isSchleuseCChecked = GlobalHelpers.stringtoBool(FPMEintrag.Attributes["schleu3"].Value);
            this._isSchleuseDChecked = GlobalHelpers.stringtoBool(FPMEintrag.Attributes["schleu4"].Value);
            this._IssperreMitEingangChecked = GlobalHelpers.stringtoBool(FPMEintrag.Attributes["sperre"].Value);
            // This goes through the Index property, so it already runs the save check.
            // ItemCanBeSaved is still false at this point, because it is only set further down, so
            // nothing is written yet.
            this.Index = Convert.ToInt32(FPMEintrag.Attributes["index"].Value);
            // The entry number must be assigned before the validity check below, because that
            // check rejects a negative entry number.
            this._eintragsnummer = eintragsnummer;

            this.setFlagWhenFingerNummerIsIncorrect();
            // The entry is saved only once the flag has been worked out from the complete set of
            // loaded values.
            this.SaveItem();
        }

        /// <summary>Saves the item.</summary>
        public void SaveItem()
        {
            // This is the public entry point to the guarded save. It writes nothing unless the
            // entry is currently marked as saveable.
            this.saveItemWhenValideCodeNumer();
        }

        /// <summary>Sets the schaltkontakte enable.</summary>
        public void setSchaltkontakteEnable()
        {
            // At least eight switch contacts must be loaded, because indices 0 to 7 map to SK1 to
            // SK8. With fewer contacts, the BindingList indexer throws an
            // ArgumentOutOfRangeException.
            BindingList<SchaltkontaktModel> schaltkontakte = this._projectManager.ladeSchaltkontakte(Globals.XMLTypes.tempXML);

            this.EnableSK1 = (schaltkontakte[0]).isAktivForFPM();
            this.EnableSK2 = (schaltkontakte[1]).isAktivForFPM();
            this.EnableSK3 = (schaltkontakte[2]).isAktivForFPM();
            this.EnableSK4 = (schaltkontakte[3]).isAktivForFPM();
            this.EnableSK5 = (schaltkontakte[4]).isAktivForFPM();
            this.EnableSK6 = (schaltkontakte[5]).isAktivForFPM();
            this.EnableSK7 = (schaltkontakte[6]).isAktivForFPM();
            this.EnableSK8 = (schaltkontakte[7]).isAktivForFPM();
        }

        /// <summary>Sets the schleusen enable.</summary>
        public void setSchleusenEnable()
        {
            // At least four airlocks must be loaded, because indices 0 to 3 map to airlocks A to
            // D. With fewer, the indexer throws.
            BindingList<SchleuseModel> schleusen = this._projectManager.ladeSchleusen(Globals.XMLTypes.tempXML);

            this.EnableSchleuseA = (schleusen[0]).isAktivForFPM();
            this.EnableSchleuseB = (schleusen[1]).isAktivForFPM();
            this.EnableSchleuseC = (schleusen[2]).isAktivForFPM();
            this.EnableSchleuseD = (schleusen[3]).isAktivForFPM();
        }

        /// <summary>Sets the flag when finger nummer is incorrect.</summary>
        /// <param name="isDouble">if set to <c>true</c> [is double].</param>
        public void setFlagWhenFingerNummerIsIncorrect(bool isDouble)
        {
            // The finger number must be positive and the entry number must not be negative. When
            // the caller reports a duplicate, the entry is always unsaveable. Examples: finger 0
            // gives false, and finger 3 with entry 2 gives true if it is not a duplicate.
            if (isDouble || this._eintragsnummer < 0 || this._FingerNummer <= 0)
            {
                this.ItemCanBeSaved = false;
            }
            else
            {
                this.ItemCanBeSaved = true;
            }
        }

        /// <summary>Sets the flag when finger nummer is incorrect.</summary>
        public void setFlagWhenFingerNummerIsIncorrect()
        {
            // This applies the same rule as the duplicate-aware overload, without the duplicate
            // input.
            if (this._eintragsnummer < 0 || this._FingerNummer <= 0)
            {
                this.ItemCanBeSaved = false;
            }
            else
            {
                this.ItemCanBeSaved = true;
            }
        }

        /// <summary>Sets the flag when finger nummer is incorrect.</summary>
        /// <param name="model">The model.</param>
        public void setFlagWhenFingerNummerIsIncorrect(FPMEinträgeModel model)
        {
            // The passed model is not read. Unlike the other overloads, a finger number of 0
            // passes here, and only negative values block saving.
            if (this._eintragsnummer < 0 || this._FingerNummer < 0)
            {
                this.ItemCanBeSaved = false;
            }
            else
            {
                this.ItemCanBeSaved = true;
            }
        }

        /// <summary>Gets the quality of finger print.</summary>
        /// <returns>The qulity.</returns>
        public int getQualityOfFingerPrint()
        {
            // The quality depends only on the minutiae count and the image quality. Calling this
            // also marks the value as calculated, so the lazy getter will not compute it again.
            this._QulityOfFinger = GlobalHelpers.berechneQualitätEinesFingerAbdrucks(this.anzMinutien, this.bildQualität);
            this.isqulityAlreadyCalculated = true;
            return this._QulityOfFinger;
        }

        /// <summary>The to string.</summary>
        /// <returns>The <see><cref>string</cref></see>.</returns>
        public override string ToString()
        {
            string ret = string.Empty;
            // At INFO level or above, the short type name is used. Below that level, the full name
            // including the namespace is used.
            if (Globals.APPLOGLEVEL >= Globals.LogLevel.Info)
            {
                ret = this.GetType().Name + ": ";
            }
            else
            {
                ret = this.GetType().FullName + ": ";
            }

            ret = ret + "{Index: " + this.index.ToString() + "}";
            ret = ret + "{FingerNummer: " + this._FingerNummer.ToString() + "}";
            ret = ret + "{FPMKennung: " + this._FPMKennung.ToString() + "}";
            // The description must not be null here, because ToString is called on it.
            ret = ret + "{Beschreibung: " + this._Beschreibung.ToString() + "}";
            ret = ret + "{SchleuseA: " + this._isSchleuseAChecked.ToString() + "}";
            ret = ret + "{SchleuseB: " + this._isSchleuseBChecked.ToString() + "}";
            ret = ret + "{SchleuseC: " + this._isSchleuseCChecked.ToString() + "}";
            ret = ret + "{SchleuseD: " + this._isSchleuseDChecked.ToString() + "}";
            ret = ret + "{SK1: " + this._isSK1Checked.ToString() + "}";
            ret = ret + "{SK2: " + this._isSK2Checked.ToString() + "}";
            ret = ret + "{SK3: " + this._isSK3Checked.ToString() + "}";
            ret = ret + "{SK4: " + this._isSK4Checked.ToString() + "}";
            ret = ret + "{SK5: " + this._isSK5Checked.ToString() + "}";
            ret = ret + "{SK6: " + this._isSK6Checked.ToString() + "}";
            ret = ret + "{SK7: " + this._isSK7Checked.ToString() + "}";
            ret = ret + "{SK8: " + this._isSK8Checked.ToString() + "}";
            // This reads through the property rather than the field. The getter has no side
            // effects, so the result is the same.
            ret = ret + "{Speere: " + this.IsSperreMitEingangChecked.ToString() + "}";
            ret = ret + "{Bestätig: " + this._EintragBestätig.ToString() + "}";
            return ret;
        }
        #endregion

        #region private methods

        /// <summary>Saves the item when valide code numer.</summary>
        private void saveItemWhenValideCodeNumer()
        {
            // This is the only place that writes to the project. Every tracked setter ends up
            // here, so while the entry is valid, each single change writes the whole object again.
            // While ItemCanBeSaved is false, changes stay in memory only.
            if (this.ItemCanBeSaved)
            {
                this._projectManager.saveObjectinXML(this);
            }
        }

        /// <summary>Sets the flag when valide finger nummer.</summary>
        /// <param name="eintragsnummer">The eintragsnummer.</param>
        private void setFlagWhenValideFingerNummer(int eintragsnummer)
        {
            // A duplicate check against the finger entries already held in the temporary project
            // data. If the given entry number is already taken, or it is negative, or the finger
            // number is not positive, the entry is marked as not saveable. Each call reloads the
            // entries through the project manager.
            if (this._projectManager.ladeFPMFingerEinträge(Globals.XMLTypes.tempXML).checkForFingerNummergetBool(eintragsnummer) ||                          eintragsnummer < 0 || this._FingerNummer <= 0)
            {
                this.ItemCanBeSaved = false;
            }
            else
            {
                this.ItemCanBeSaved = true;
            }
        }
        #endregion
    }
}
