/*
 * Keeps the project-wide FPM settings (a numeric code, a security slider value, a colour scheme
 * and a read flag) and works on the per-door FPMFingerDataEintrag entries that the
 * XMLProjectdataManager singleton loads from the temporary XML. Most setters write the whole
 * object back through saveObjectinXML and then raise change notifications. Several properties
 * forward to the master entry, which getMasterFPMID finds as the first entry flagged MasterDB
 * whose door has FPM enabled. Building from an XmlNode restores the stored attributes, creates a
 * random code if the stored one is "-1", and then takes the slider value from the master entry.
 * The master's data can be copied onto the other enabled doors, and an entry can be made master by
 * door number; a separate slider view model couples a finger count to a falling card count.
 */
using System;

using System.Xml;
using System.Reflection;
using System.ComponentModel;
using System.Windows;
using ZalnoZo.Controller;

namespace ZalnoZo.Model.Zutrittskontrolle.FMP
{
    public class FPMSetupModel : ViewModel.Zutrittskontrolle.MainModelNotificationClass
    {
        /// <summary>
        /// Every load in this class reads XMLTypes.tempXML through this shared instance, and every
        /// save hands the whole object to saveObjectinXML.
        /// </summary>
        private ZalnoZo.DataAccess.XMLProjectdataManager _projectManager = ZalnoZo.DataAccess.XMLProjectdataManager.Instance;

        #region Constructors

        public FPMSetupModel()
        {
        }

        /// <summary>
        /// Assigns the fields directly, so unlike the property setters nothing is saved or
        /// announced here. The FPMSetups assignment only runs the load call, because that setter
        /// ignores its value.
        /// </summary>
        public FPMSetupModel(string kennziffer, double SliderIndex,  Data.Globals.RationSelect farbschema)
        {
            _FPMKennziffer = kennziffer;
            _SliderIndex = SliderIndex;

            this._farbschema = farbschema;

            FPMSetups = _projectManager.ladeFPMDataConfigurations(Data.Globals.XMLTypes.tempXML);
        }

        public FPMSetupModel(XmlNode fpmsetupnoced)
        {

            this._FPMKennziffer = fpmsetupnoced.Attributes["FPMKennziffer"].Value;
            this._SliderIndex = Convert.ToDouble(fpmsetupnoced.Attributes["sicherheitslevel"].Value);
            this._farbschema = (Data.Globals.RationSelect)Enum.Parse(typeof(Data.Globals.RationSelect), fpmsetupnoced.Attributes["farbschema"].Value);
            
            this._FPMForProjectReadYet = ZalnoZo.Helpers.GlobalHelpers.stringtoBool(fpmsetupnoced.Attributes["FPMForProjectReadYet"].Value);
            // Runs after all stored values are assigned: it only acts when the code is "-1", and
            // the save it makes then writes every attribute from these fields.
            calculateFPMKennziffer();

            FPMSetups = _projectManager.ladeFPMDataConfigurations(Data.Globals.XMLTypes.tempXML);

            // Runs last, so an enabled master entry's SecLvl replaces the sicherheitslevel read
            // above; going through the SliderIndex setter also saves the object and raises
            // SliderIndex.
            getMasterFPMIDAndSetSliderValue();
        }

        #endregion construktors



        /// <summary>
        /// FPMSetups returns this collection only while no project is loaded and the project is not
        /// the default one.
        /// </summary>
        private ZalnoZo.Helpers.Datatypes.SafeObservableCollection<FPMFingerDataEintrag> _FPMSetups2 = new ZalnoZo.Helpers.Datatypes.SafeObservableCollection<FPMFingerDataEintrag>();

        private Boolean _FPMForProjectReadYet;
        public Boolean FPMForProjectReadYet
        {
            get
            {
                return _FPMForProjectReadYet;
            }
            set
            {
                _FPMForProjectReadYet = value;
                _projectManager.saveObjectinXML(this);
                this.OnPropertyChanged("FPMForProjectReadYet");
            }
        }


        private int _FPMMasterDBUsers = 0;
        public int FPMMasterDBUsers
        {
            get
            {
                // Each read runs getMasterFPMID, which reloads doors and configurations, writes
                // log entries and may clear MasterDB flags; reading this in a loop repeats all of
                // that.
                FPMFingerDataEintrag fmasterEintrag = getMasterFPMID();
                if (fmasterEintrag != null)
                {
                    return fmasterEintrag.AnzahlUser;
                }
                else
                {
                    // Without an enabled master, the last value set here is returned; it starts at
                    // 0.
                    return _FPMMasterDBUsers;
                }
            }
            set
            {
                FPMFingerDataEintrag fmasterEintrag = getMasterFPMID();
                if (fmasterEintrag != null)
                {
                    fmasterEintrag.AnzahlUser = value;
                }
                // The field is updated even when a master exists, so it still holds the value if
                // the master later stops qualifying.
                _FPMMasterDBUsers = value;
                _projectManager.saveObjectinXML(this);
                this.OnPropertyChanged("FPMMasterDBUsers");
            }
        }



        private int[] _FPMMasterTemplateIDs = {};
        public int[] FPMMasterTemplateIDs
        {
            get
            {
                FPMFingerDataEintrag fmasterEintrag = getMasterFPMID();
                if (fmasterEintrag != null)
                {
                    return fmasterEintrag.TemplateIDs;
                }
                else
                return _FPMMasterTemplateIDs;
            }
            set
            {
                FPMFingerDataEintrag fmasterEintrag = getMasterFPMID();
                if (fmasterEintrag != null)
                {
                    fmasterEintrag.TemplateIDs= value;
                }
                // Unlike the neighbouring setters this one calls no saveObjectinXML, so this
                // setter itself writes nothing to the XML.
                _FPMMasterTemplateIDs = value;
                this.OnPropertyChanged("FPMMasterTemplateIDs");
            }
        }


        
        public ZalnoZo.Helpers.Datatypes.SafeObservableCollection<FPMFingerDataEintrag> FPMSetups
        {
            get
            {
                // Each read while a project is loaded, or the default project is in use, asks the
                // loader again instead of keeping a field.
                if (_projectManager.IsProjectLoaded || _projectManager.IsStillDefaultProject)
                {
                    return _projectManager.ladeFPMDataConfigurations(Data.Globals.XMLTypes.tempXML);
                }
                else
                {
                    return _FPMSetups2;
                }

            }
            set
            {
            }
        }


    


        /// <summary>
        /// Holds the code as a decimal integer string, since FPMKennziffer_AlsHex parses it with
        /// Convert.ToInt32; "-1" marks a code that calculateFPMKennziffer still has to generate.
        /// </summary>
        private string _FPMKennziffer = "";


        public string FPMKennziffer
        {
            get
            {
                return _FPMKennziffer;
            }
            set
            {
                _FPMKennziffer = value;
                this._projectManager.saveObjectinXML(this);
                this.OnPropertyChanged("FPMKennziffer");
                // Both names are raised because the hex view is derived from this same field.
                this.OnPropertyChanged("FPMKennziffer_AlsHex");

            }
        }

        private double _SliderIndex=4.00;
        public double SliderIndex
        {
            get
            {
                FPMFingerDataEintrag fmasterEintrag = getMasterFPMID();
                if (fmasterEintrag != null)
                {
                    return _SliderIndex;
                }
                else
                {
                    return _SliderIndex;
                }
            }
            set
            {
                FPMFingerDataEintrag fmasterEintrag = getMasterFPMID();

                _SliderIndex = value;
                this._projectManager.saveObjectinXML(this);
                this.OnPropertyChanged("SliderIndex");
            }
        }

        private Data.Globals.RationSelect _farbschema = Data.Globals.RationSelect.First;
        public Data.Globals.RationSelect Farbschema
        {
            get
            {
                return _farbschema;
            }
            set
            {
                _farbschema = value;
                this._projectManager.saveObjectinXML(this);
                this.OnPropertyChanged("Farbschema");
            }
        }




        #region Functions

        public int getRealsSecLvlForFPM()
        {
            // Linear mapping in steps of 3, starting at 63 for slider 1. Slider 4 gives 63 + 3 * 3
            // = 72, and slider 2.5 gives 67.5, which the int cast truncates to 67.
            int value = (int)(63 + (SliderIndex - 1) * 3);
            return value;
        }

        /// <summary>
        /// Speichert das aktuelle Objekt
        /// </summary>
        public void save()
        {
            _projectManager.saveObjectinXML(this);
        }

        public void calculateFPMKennziffer()
        {
            LoggingHandler.Instance.WriteToLog(new ZalnoZo.Controller.Log(Data.Globals.START, MethodInfo.GetCurrentMethod(), Data.Globals.TypeMessageBox.Info, false));
            // Only the value "-1" triggers generation; any other stored value is left as it is.
            if (_FPMKennziffer == "-1")
            {




                do
                {
                    Random rnd = new Random();
                    Byte[] b = new Byte[3];
                    // Draws again until the first byte is non-zero, so the code lies between
                    // 0x010000 (65536) and 0xFFFFFF (16777215).
                    do
                    {
                        rnd.NextBytes(b);
                    } while (b[0] == 0);
                    // Goes through the hex setter, which converts to the decimal field, saves and
                    // notifies; bytes 1A 2B 3C give "1A2B3C".
                    this.FPMKennziffer_AlsHex = string.Format("{0:X2}{1:X2}{2:X2}", b[0], b[1], b[2]);
                } while (this.FPMKennziffer_AlsHex == Data.Globals.DefaultFPMKennziffer);
                _projectManager.saveObjectinXML(this);
            }
            LoggingHandler.Instance.WriteToLog(new ZalnoZo.Controller.Log(Data.Globals.END, MethodInfo.GetCurrentMethod(), Data.Globals.TypeMessageBox.Info, false));
        }





        public string FPMKennziffer_AlsHex
        {
            get
            {
                // Keeps the lower three bytes of the decimal value, most significant first.
                // "1715004" gives "1A2B3C", "-1" gives "FFFFFF", and 16777216 loses its top byte
                // and gives "000000".
                return BRIVOTOExtensions.ToHexString(Convert.ToInt32(_FPMKennziffer));
            }
            set
            {
                // The converted string is stored as returned; the getter later needs it to parse
                // as a decimal Int32.
                this._FPMKennziffer = Helpers.GlobalHelpers.HexToDecToString(value);
                _projectManager.saveObjectinXML(this);

                this.OnPropertyChanged("FPMKennziffer");
                this.OnPropertyChanged("FPMKennziffer_AlsHex");
            }
        }

        /// <summary>
        /// Returns the first entry, in loader order, that has MasterDB set and whose door has FPM
        /// enabled, or null. Any master-flagged entry on a disabled door that is passed on the way
        /// gets MasterDB cleared. For masters at door 2 (disabled) and door 3 (enabled), door 2 is
        /// cleared and door 3 returned. Door numbers are 1-based indexes into the door array, so a
        /// number of 0 or above the door count throws IndexOutOfRangeException.
        /// </summary>
        public FPMFingerDataEintrag getMasterFPMID()
        {
            LoggingHandler.Instance.WriteToLog(new ZalnoZo.Controller.Log(Data.Globals.START, MethodInfo.GetCurrentMethod(), Data.Globals.TypeMessageBox.Info, false));
            try
            {
                Model.Allgemein.TürModel[] alleTüren;
                alleTüren = _projectManager.ladeTüren(Data.Globals.XMLTypes.tempXML);


                foreach (FPMFingerDataEintrag item in _projectManager.ladeFPMDataConfigurations(Data.Globals.XMLTypes.tempXML))
                {
                    if (item.MasterDB == true)
                    {
                        if (alleTüren[item.FPMTürNr - 1].IsFPMEnabled)
                        {
                            return item;
                        }
                        else
                        {
                            item.MasterDB = false;
                        }
                    }

                }

                return null;
            }
            finally
            {
                // Logs END on every exit, whether an entry is returned, null is returned or an
                // exception is thrown.
                LoggingHandler.Instance.WriteToLog(new ZalnoZo.Controller.Log(Data.Globals.END, MethodInfo.GetCurrentMethod(), Data.Globals.TypeMessageBox.Info, false));
            }
        }



        /// <summary>
        /// Matches by door number only, without checking MasterDB or whether FPM is enabled;
        /// returns the first match or null.
        /// </summary>
        public FPMFingerDataEintrag getFPMIDWithTürNummer(int türnummer)
        {
            LoggingHandler.Instance.WriteToLog(new ZalnoZo.Controller.Log(Data.Globals.START, MethodInfo.GetCurrentMethod(), Data.Globals.TypeMessageBox.Info, false));
            try
            {
                _projectManager.ladeTüren(Data.Globals.XMLTypes.tempXML);


                foreach (FPMFingerDataEintrag item in _projectManager.ladeFPMDataConfigurations(Data.Globals.XMLTypes.tempXML))
                {
                    if (item.FPMTürNr == türnummer)
                    {
                        return item;
                    }

                }

                return null;
            }
            finally
            {
                LoggingHandler.Instance.WriteToLog(new ZalnoZo.Controller.Log(Data.Globals.END, MethodInfo.GetCurrentMethod(), Data.Globals.TypeMessageBox.Info, false));
            }
        }


        public void getMasterFPMIDAndSetSliderValue()
        {
            // Copies the master's SecLvl through the SliderIndex setter, so the object is saved
            // and SliderIndex raised; without an enabled master nothing changes.
            FPMFingerDataEintrag fmasterEintrag = getMasterFPMID();
            if (fmasterEintrag != null)
            {
                this.SliderIndex = fmasterEintrag.SecLvl;
            }
        }


        /// <summary>
        /// Gibt die FPM-Konfigurationen aller Türen zurück, an denen das FPM aktiviert ist.
        /// DEPRECATED
        /// </summary>
        /// <returns></returns>
        public ZalnoZo.Helpers.Datatypes.SafeObservableCollection<FPMFingerDataEintrag> getFPMDataConfigForConnectedFPMS()
        {
            LoggingHandler.Instance.WriteToLog(new ZalnoZo.Controller.Log(Data.Globals.START, MethodInfo.GetCurrentMethod(), Data.Globals.TypeMessageBox.Info, false));
            // Collects every entry whose door has FPM enabled, the master included, following the
            // same 1-based door index rule as getMasterFPMID.
            ZalnoZo.Helpers.Datatypes.SafeObservableCollection<FPMFingerDataEintrag> eintragcollection = new ZalnoZo.Helpers.Datatypes.SafeObservableCollection<FPMFingerDataEintrag>();
            Model.Allgemein.TürModel[] alleTüren;
            alleTüren = _projectManager.ladeTüren(Data.Globals.XMLTypes.tempXML);

            foreach (FPMFingerDataEintrag item in _projectManager.ladeFPMDataConfigurations(Data.Globals.XMLTypes.tempXML))
            {
                if (alleTüren[item.FPMTürNr - 1].IsFPMEnabled)
                {
                    eintragcollection.Add(item);
                }
            }
            LoggingHandler.Instance.WriteToLog(new ZalnoZo.Controller.Log(Data.Globals.END, MethodInfo.GetCurrentMethod(), Data.Globals.TypeMessageBox.Info, false));

            return eintragcollection;

        }


        /// <summary>
        /// Überschreibt die Konfiguration aller weiteren Türen mit aktiviertem FPM mit den Daten des Masters.
        /// </summary>
        /// <param name="ignoreSecLvl"></param>
        public void getFPMDataConfigForConnectedFPMSAndOverrideThemWithMaster(Boolean ignoreSecLvl)
        {



            FPMFingerDataEintrag fmasterfpmeintrag = this.getMasterFPMID();


            // With no enabled master nothing is copied and nothing is logged.
            if (fmasterfpmeintrag != null)
            {

                LoggingHandler.Instance.WriteToLog(new ZalnoZo.Controller.Log(Data.Globals.START, MethodInfo.GetCurrentMethod(), Data.Globals.TypeMessageBox.Info, false));
                ZalnoZo.Helpers.Datatypes.SafeObservableCollection<FPMFingerDataEintrag> eintragcollection = new ZalnoZo.Helpers.Datatypes.SafeObservableCollection<FPMFingerDataEintrag>();
                Model.Allgemein.TürModel[] alleTüren;



                alleTüren = _projectManager.ladeTüren(Data.Globals.XMLTypes.tempXML);

                foreach (FPMFingerDataEintrag item in _projectManager.ladeFPMDataConfigurations(Data.Globals.XMLTypes.tempXML))
                {
                    // The non-short-circuit & evaluates both sides, so the door lookup and its
                    // index rule run for every entry, including the master's. The master entry
                    // itself is never overwritten.
                    if (alleTüren[item.FPMTürNr - 1].IsFPMEnabled & item.FPMTürNr != fmasterfpmeintrag.FPMTürNr)
                    {
                        item.overrideWithData(fmasterfpmeintrag, ignoreSecLvl);
                    }
                }
                LoggingHandler.Instance.WriteToLog(new ZalnoZo.Controller.Log(Data.Globals.END, MethodInfo.GetCurrentMethod(), Data.Globals.TypeMessageBox.Info, false));

            }
        }



        /// <summary>
        /// Same filter as the method above, narrowed to entries at door türnummer. If that door is
        /// the master's own or has FPM disabled, no entry changes; several entries at that door are
        /// all overwritten.
        /// </summary>
        public void getFPMDataConfigForConnectedFPMSAndOverrideOfSpecialOne(int türnummer, Boolean ignoreSecLvl)
        {



            FPMFingerDataEintrag fmasterfpmeintrag = this.getMasterFPMID();


            if (fmasterfpmeintrag != null)
            {

                LoggingHandler.Instance.WriteToLog(new ZalnoZo.Controller.Log(Data.Globals.START, MethodInfo.GetCurrentMethod(), Data.Globals.TypeMessageBox.Info, false));
                ZalnoZo.Helpers.Datatypes.SafeObservableCollection<FPMFingerDataEintrag> eintragcollection = new ZalnoZo.Helpers.Datatypes.SafeObservableCollection<FPMFingerDataEintrag>();
                Model.Allgemein.TürModel[] alleTüren;



                alleTüren = _projectManager.ladeTüren(Data.Globals.XMLTypes.tempXML);

                foreach (FPMFingerDataEintrag item in _projectManager.ladeFPMDataConfigurations(Data.Globals.XMLTypes.tempXML))
                {
                    if (alleTüren[item.FPMTürNr - 1].IsFPMEnabled & item.FPMTürNr != fmasterfpmeintrag.FPMTürNr)
                    {
                        if (item.FPMTürNr == türnummer)
                        {
                            item.overrideWithData(fmasterfpmeintrag, ignoreSecLvl);
                        }
                    }
                }
                LoggingHandler.Instance.WriteToLog(new ZalnoZo.Controller.Log(Data.Globals.END, MethodInfo.GetCurrentMethod(), Data.Globals.TypeMessageBox.Info, false));

            }
        }


        /// <summary>
        /// Setzt den FPMFingerDataEintrag der angegebenen Tür als Master
        /// </summary>
        /// <param name="türID"></param>
        /// <returns></returns>
        public Boolean setFPMAsMaster(int türID, Boolean removeFistOtherMaster)
        {
            // Clearing first makes the chosen entry the only master. Without it, an enabled master
            // listed earlier would still win in getMasterFPMID. This step runs before the START
            // log entry.
            if(removeFistOtherMaster)
            removeAllMasterDBSets();



            LoggingHandler.Instance.WriteToLog(new ZalnoZo.Controller.Log(Data.Globals.START, MethodInfo.GetCurrentMethod(), Data.Globals.TypeMessageBox.Info, false));
            try
            {
                _projectManager.ladeTüren(Data.Globals.XMLTypes.tempXML);


                foreach (FPMFingerDataEintrag item in _projectManager.ladeFPMDataConfigurations(Data.Globals.XMLTypes.tempXML))
                {
                    if (item.FPMTürNr == türID)
                    {
                        // Flags the first entry at that door without checking whether its door has
                        // FPM enabled; if it is not enabled, the next getMasterFPMID clears the
                        // flag again. SliderIndex then takes the entry's SecLvl, which saves the
                        // object.
                        item.MasterDB = true;
                        SliderIndex = item.SecLvl;
                        return true;
                    }

                }

                // When no entry has that door, false is returned, but flags cleared above stay
                // cleared.
                return false;
            }
            finally
            {
                LoggingHandler.Instance.WriteToLog(new ZalnoZo.Controller.Log(Data.Globals.END, MethodInfo.GetCurrentMethod(), Data.Globals.TypeMessageBox.Info, false));
            }
        }

        /// <summary>
        /// Clears MasterDB on every loaded entry. The collection handed back is newly created here
        /// and nothing is added to it.
        /// </summary>
        public ZalnoZo.Helpers.Datatypes.SafeObservableCollection<FPMFingerDataEintrag> removeAllMasterDBSets()
        {
            LoggingHandler.Instance.WriteToLog(new ZalnoZo.Controller.Log(Data.Globals.START, MethodInfo.GetCurrentMethod(), Data.Globals.TypeMessageBox.Info, false));
            ZalnoZo.Helpers.Datatypes.SafeObservableCollection<FPMFingerDataEintrag> neueFPMConfig = new ZalnoZo.Helpers.Datatypes.SafeObservableCollection<FPMFingerDataEintrag>();

            foreach (FPMFingerDataEintrag item in _projectManager.ladeFPMDataConfigurations(Data.Globals.XMLTypes.tempXML))
            {
                item.MasterDB = false;
            }
            LoggingHandler.Instance.WriteToLog(new ZalnoZo.Controller.Log(Data.Globals.END, MethodInfo.GetCurrentMethod(), Data.Globals.TypeMessageBox.Info, false));

            return neueFPMConfig;
        }


        /// <summary>
        /// Matches on the door number FPMTürNr, like getFPMIDWithTürNummer, and returns the first
        /// match or null.
        /// </summary>
        public FPMFingerDataEintrag getFPMConfigFromID(int id)
        {
            try
            {
                LoggingHandler.Instance.WriteToLog(new ZalnoZo.Controller.Log(Data.Globals.START, MethodInfo.GetCurrentMethod(), Data.Globals.TypeMessageBox.Info, false));

                ZalnoZo.Helpers.Datatypes.SafeObservableCollection<FPMFingerDataEintrag> eintragcollection = new ZalnoZo.Helpers.Datatypes.SafeObservableCollection<FPMFingerDataEintrag>();

                foreach (FPMFingerDataEintrag item in _projectManager.ladeFPMDataConfigurations(Data.Globals.XMLTypes.tempXML))
                {
                    if (item.FPMTürNr == id)
                    {
                        return item;
                    }


                }

                return null;
            }
            finally
            {
                LoggingHandler.Instance.WriteToLog(new ZalnoZo.Controller.Log(Data.Globals.END, MethodInfo.GetCurrentMethod(), Data.Globals.TypeMessageBox.Info, false));
            }
        }


        #endregion
    }

    /// <summary>
    /// Only SliderWert, FingerWert and KartenWert raise PropertyChanged; the min and max properties
    /// are plain values with no notification.
    /// </summary>
    class SpeicherbedarfSliderViewModel : INotifyPropertyChanged
    {
        // Experimenteller bereich...

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #region die eigentlichen änderbaren-bindungs-punkte

        private int _sliderWert;
        public int SliderWert
        {
            get { return _sliderWert; }
            set
            {
                _sliderWert = value;
                this.OnPropertyChanged("SliderWert");
                FingerWert = _sliderWert;
                // The card value falls by one per finger step. With KartenMinWert 998, slider 1
                // gives 998 and slider 100 gives 998 - 99 = 899, which equals KartenMaxWert.
                KartenWert = KartenMinWert - (FingerWert - 1);
            }
        }

        private int _fingerMinWert;
        public int FingerMinWert
        {
            get { return _fingerMinWert; }
            set { _fingerMinWert = value; }
        }

        private int _fingerMaxWert;
        public int FingerMaxWert
        {
            get { return _fingerMaxWert; }
            set { _fingerMaxWert = value; }
        }

        private int _fingerWert;
        public int FingerWert
        {
            get { return _fingerWert; }
            set
            {
                _fingerWert = value;
                this.OnPropertyChanged("FingerWert");
            }
        }

        private int _kartenMinWert;
        public int KartenMinWert
        {
            get { return _kartenMinWert; }
            set { _kartenMinWert = value; }
        }

        private int _kartenMaxWert;
        public int KartenMaxWert
        {
            get { return _kartenMaxWert; }
            set { _kartenMaxWert = value; }
        }

        private int _kartenWert;
        public int KartenWert
        {
            get { return _kartenWert; }
            set
            {
                _kartenWert = value;
                this.OnPropertyChanged("KartenWert");
            }
        }
        #endregion

        /// <summary>
        /// The card minimum 998 is above the card maximum 899 because the card value decreases as
        /// the finger value rises. The setters raise their events here before anything can have
        /// subscribed, and _sliderWert stays 0.
        /// </summary>
        public SpeicherbedarfSliderViewModel()
        {
            _fingerMinWert = 1;
            _fingerMaxWert = 100;
            _kartenMinWert = 998;
            _kartenMaxWert = 899;

            FingerWert = _fingerMinWert;
            KartenWert = _kartenMinWert;
        }
    }
}
