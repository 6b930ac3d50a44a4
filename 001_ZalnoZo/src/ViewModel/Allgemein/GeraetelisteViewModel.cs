/*
 * Holds the eight door models of the device list together with the EC, BIM and RC checkbox view
 * models, and keeps the doors' DIM/DRM/NONE choice consistent. The XMLTypes constructor loads the
 * doors, EC and BIM from the project manager, and Tuer1's mode then decides whether DimEnable and
 * DrmEnable are offered. Setting Tuer2 to Tuer8 runs checkOnlyDimOrDRM, which can copy the changed
 * door's mode to all eight doors. savePropertiesToXML writes the doors, then EC, BIM and the RC
 * list back through XMLProjectdataManager.
 */
using System;
using System.Collections.Generic;
using ZalnoZo.DataAccess;
using ZalnoZo.Model.Allgemein;
using ZalnoZo.Data;
using ZalnoZo.Helpers;
using System.Windows;
using static ZalnoZo.Data.Globals;
using ZalnoZo.ViewModel;

namespace ZalnoZo.ViewModel.Allgemein
{
    public class GeraetelisteViewModel : WorkspaceViewModel
    {
        /// <summary>
        /// Shared singleton: every view model reading RCCheckboxesUserControlViewModel.Instance
        /// sees the same RC list.
        /// </summary>
        private RCCheckboxesUserControlViewModel _CheckboxListmodel = RCCheckboxesUserControlViewModel.Instance;
        /// <summary>
        /// Field initializers run before any constructor body. So even the XMLTypes constructor
        /// first builds these defaults, with the EC one loading from tempXML, before replacing
        /// them.
        /// </summary>
        private ECControlViewModel _EcViewModel = new ECControlViewModel();
        private BIMControlViewModel _BIMViewModel = new BIMControlViewModel();
        private XMLProjectdataManager _projectmanager = XMLProjectdataManager.Instance;

        private DIMORDRM _drimOrDRMorNone = DIMORDRM.NONE;
        private bool _dimwasset = false;
        private bool _drmwasset = false;

        /// <summary>
        /// The doors are eight fixed fields. allgeTüren() gathers them in order 1 to 8 whenever all
        /// of them must be examined.
        /// </summary>
        private TürModel _tuer1 = new TürModel();
        private TürModel _tuer2 = new TürModel();
        private TürModel _tuer3 = new TürModel();
        private TürModel _tuer4 = new TürModel();
        private TürModel _tuer5 = new TürModel();
        private TürModel _tuer6 = new TürModel();
        private TürModel _tuer7 = new TürModel();
        private TürModel _tuer8 = new TürModel();


        public RCCheckboxesUserControlViewModel RCListeListModel
        {
            get
            {
                return _CheckboxListmodel;
            }
        }

        public ECControlViewModel ECViewModel
        {
            get
            {
                return _EcViewModel;
            }
        }

        public BIMControlViewModel BIMViewModel
        {
            get
            {
                return _BIMViewModel;
            }
        }

        public Boolean GerätelisteEnableDisable
        {

            get {
                // Evaluated on every read and never cached. No change notification is raised, so a
                // binding sees a new access state only when it reads the property again.
                return GeräteAccessNodeController.Instance.GetAccessForControl(Globals.SYSTEM_GERÄTELISTE);
            }
        }

        public Boolean TürNamenTabEnableDisable
        {
            get {
                return GeräteAccessNodeController.Instance.GetAccessForControl(Globals.SYSTEM_TÜRNAMEN);
            }
        }

        /// <summary>
        /// Only Tuer1 is consulted. NONE offers both options, DIM only DimEnable and DRM only
        /// DrmEnable. Any other value leaves both flags unchanged. Example: Tuer1.DRMDIMNone == DIM
        /// sets DimEnable true and DrmEnable false.
        /// </summary>
        private void setDIMOrDRMorNone()
        {
            _drimOrDRMorNone = Tuer1.DRMDIMNone;
            if (this._drimOrDRMorNone == DIMORDRM.NONE)
            {
                DimEnable = true;
                DrmEnable = true;
            }
            else if (this._drimOrDRMorNone == DIMORDRM.DIM)
            {
                DimEnable = true;
                DrmEnable = false;
            }
            else if (this._drimOrDRMorNone == DIMORDRM.DRM)
            {
                DimEnable = false;
                DrmEnable = true;
            }
        }




        #region Tueren
        /// <summary>
        /// Relevante Modelle der Türeinträge ViewModel, daten Model
        /// **/

        // Abgeleitet aus TürModel
        public Boolean DimEnable { 
            get
            {
                return _dimwasset;
            }
            set
            {
                _dimwasset = value;
                OnPropertyChanged("DimEnable");
            }
        }

        // Abgeleitet aus TürModel
        public Boolean DrmEnable {
            get
            {
                return _drmwasset;
            }
            set
            {
                _drmwasset = value;
                OnPropertyChanged("DrmEnable");
            }
        }

        public TürModel Tuer1 { 
            get 
            { 
                return _tuer1; 
            }
            set 
            {
                // Returning on an equal value skips recomputing the enable flags and a redundant
                // notification.
                if (_tuer1 == value)
                {
                    return;
                }
                _tuer1 = value;
                // Tuer1 alone drives the enable flags, so they are refreshed before the view is
                // notified.
                setDIMOrDRMorNone();
                OnPropertyChanged("Tuer1");
            }
        }

        public TürModel Tuer2
        {
            get
            {
                return _tuer2;
            }
            set
            {
                // There is no equality guard here, so even assigning the same door runs
                // checkOnlyDimOrDRM and notifies.
                _tuer2 = value;
 
                checkOnlyDimOrDRM(_tuer2);
                OnPropertyChanged("Tuer2");
            }
        }

        public TürModel Tuer3
        {
            get
            {
                return _tuer3;
            }
            set
            {
                if (_tuer3 == value)
                {
                    return;
                }
                _tuer3 = value;
                // The door is stored before the check, so allgeTüren() inside checkOnlyDimOrDRM
                // already contains it. The same holds for Tuer2 to Tuer8.
                checkOnlyDimOrDRM(_tuer3);

            }
        }

        public TürModel Tuer4
        {
            get
            {
                return _tuer4;
            }
            set
            {
                if (_tuer4 == value)
                {
                    return;
                }
                _tuer4 = value;
                checkOnlyDimOrDRM(_tuer4);
            }
        }

        public TürModel Tuer5
        {
            get
            {
                return _tuer5;
            }
            set
            {
                if (_tuer5 == value)
                {
                    return;
                }
                _tuer5 = value;
                checkOnlyDimOrDRM(_tuer5);
            }
        }

        public TürModel Tuer6
        {
            get
            {
                return _tuer6;
            }
            set
            {
                if (_tuer6 == value)
                {
                    return;
                }
                _tuer6 = value;

                checkOnlyDimOrDRM(_tuer6);
            }
        }

        public TürModel Tuer7
        {
            get
            {
                return _tuer7;
            }
            set
            {
                if (_tuer7 == value)
                {
                    return;
                }
                _tuer7 = value;

                checkOnlyDimOrDRM(_tuer7);
            }
        }

        public TürModel Tuer8
        {
            get
            {
                return _tuer8;
            }
            set
            {
                if (_tuer8 == value)
                {
                    return;
                }
                _tuer8 = value;
                checkOnlyDimOrDRM(_tuer8);

            }
        }


        #endregion


        public GeraetelisteViewModel()
        {
        }

        // Genutzt bei Laden einer Config, Laden der Geräte 
        public GeraetelisteViewModel(XMLTypes ConfigOrDefault)
        {
            this.HelpIndex = "1100";
            // ladeTüren must deliver at least eight doors. Indexes 0 to 7 map to Tuer1 to Tuer8,
            // and a shorter array throws IndexOutOfRangeException.
            TürModel[] alletueren = _projectmanager.ladeTüren(ConfigOrDefault);

            // The fields are assigned directly, bypassing the setters, so checkOnlyDimOrDRM does
            // not run and no notifications are raised while loading.
            _tuer1 = alletueren[0];
            // Must follow the Tuer1 assignment because it reads Tuer1's mode.
            setDIMOrDRMorNone();
            _tuer2 = alletueren[1];
            _tuer3 = alletueren[2];
            _tuer4 = alletueren[3];
            _tuer5 = alletueren[4];
            _tuer6 = alletueren[5];
            _tuer7 = alletueren[6];
            _tuer8 = alletueren[7];

            _CheckboxListmodel = RCCheckboxesUserControlViewModel.Instance;
            // EC and BIM are rebuilt from the same source as the doors, replacing the instances
            // from the field initializers.
            _BIMViewModel = new BIMControlViewModel(ConfigOrDefault);
            _EcViewModel = new ECControlViewModel(ConfigOrDefault);
        }

        /// <summary>
        /// Wires the doors like the loading constructor, but EC and BIM keep their
        /// field-initializer instances.
        /// </summary>
        public GeraetelisteViewModel(TürModel tuer1, TürModel tuer2, TürModel tuer3, TürModel tuer4, TürModel tuer5, TürModel tuer6, TürModel tuer7, TürModel tuer8)
        {
            _tuer1 = tuer1;
            setDIMOrDRMorNone();
            _tuer2 = tuer2;
            _tuer3 = tuer3;
            _tuer4 = tuer4;
            _tuer5 = tuer5;
            _tuer6 = tuer6;
            _tuer7 = tuer7;
            _tuer8 = tuer8;

        }

        /// <summary>
        /// Builds a new list on each call, so callers can change the list without touching the
        /// fields. The door objects themselves are shared.
        /// </summary>
        public List<TürModel> allgeTüren()
        {
            return new List<TürModel>() { _tuer1, _tuer2, _tuer3, _tuer4, _tuer5, _tuer6, _tuer7, _tuer8 };
        }

        /// <summary>
        /// Lets bindings re-read every door after a bulk mode change.
        /// </summary>
        private void triggerAllOnchange()
        {
            OnPropertyChanged("Tuer1");
            OnPropertyChanged("Tuer2");
            OnPropertyChanged("Tuer3");
            OnPropertyChanged("Tuer4");
            OnPropertyChanged("Tuer5");
            OnPropertyChanged("Tuer6");
            OnPropertyChanged("Tuer7");
            OnPropertyChanged("Tuer8");
        }
        /// <summary>
        /// Stellt DIM / DRM / NONE sicher in Datensatz.
        /// DIM Sichert DRM ab, DRM gibt DIM Sichert None ab None gibt nichts frei
        /// </summary>
        private bool checkOnlyDimOrDRM(TürModel tuer)
        {
            // The changed door is classified by checkWhatItemhasChanged. NONE spreads to all doors
            // only when no door has DIM or DRM enabled. For DRM and DIM the inner condition is met
            // by the changed door itself, because the setters store it first. Example: Tuer4 set
            // with IsDIMEnabled true and IsDRMEnabled false gives DIM, isAnyDIMChecked() finds
            // Tuer4, and every door's DRMDIMNone is set from Tuer4. The method returns false only
            // when the door is NONE while another door still has DIM or DRM.
            Boolean isSet = false;

            if (checkWhatItemhasChanged(tuer) == DIMORDRM.NONE && isNoneChecked())
            {
                // The value written here is NONE, so every door is reset and triggerAllOnchange
                // follows.
                Tuer1.DRMDIMNone = checkWhatItemhasChanged(tuer);
                Tuer2.DRMDIMNone = checkWhatItemhasChanged(tuer);
                Tuer3.DRMDIMNone = checkWhatItemhasChanged(tuer);
                Tuer4.DRMDIMNone = checkWhatItemhasChanged(tuer);
                Tuer5.DRMDIMNone = checkWhatItemhasChanged(tuer);
                Tuer6.DRMDIMNone = checkWhatItemhasChanged(tuer);
                Tuer7.DRMDIMNone = checkWhatItemhasChanged(tuer);
                Tuer8.DRMDIMNone = checkWhatItemhasChanged(tuer);
                triggerAllOnchange();
                isSet = true;
            }

            if (checkWhatItemhasChanged(tuer) == DIMORDRM.DRM)
            {
                if (isNoneChecked() || isAnyDRMChecked())
                {
                    Tuer1.DRMDIMNone = checkWhatItemhasChanged(tuer);
                    Tuer2.DRMDIMNone = checkWhatItemhasChanged(tuer);
                    Tuer3.DRMDIMNone = checkWhatItemhasChanged(tuer);
                    Tuer4.DRMDIMNone = checkWhatItemhasChanged(tuer);
                    Tuer5.DRMDIMNone = checkWhatItemhasChanged(tuer);
                    Tuer6.DRMDIMNone = checkWhatItemhasChanged(tuer);
                    Tuer7.DRMDIMNone = checkWhatItemhasChanged(tuer);
                    Tuer8.DRMDIMNone = checkWhatItemhasChanged(tuer);
                    isSet = true;
                }
                isSet = true;
            }

            if (checkWhatItemhasChanged(tuer) == DIMORDRM.DIM)
            {
                if (isNoneChecked() || isAnyDIMChecked())
                {
                    Tuer1.DRMDIMNone = checkWhatItemhasChanged(tuer);
                    Tuer2.DRMDIMNone = checkWhatItemhasChanged(tuer);
                    Tuer3.DRMDIMNone = checkWhatItemhasChanged(tuer);
                    Tuer4.DRMDIMNone = checkWhatItemhasChanged(tuer);
                    Tuer5.DRMDIMNone = checkWhatItemhasChanged(tuer);
                    Tuer6.DRMDIMNone = checkWhatItemhasChanged(tuer);
                    Tuer7.DRMDIMNone = checkWhatItemhasChanged(tuer);
                    Tuer8.DRMDIMNone = checkWhatItemhasChanged(tuer);
                    isSet = true;
                }
                isSet = true;
            }
            return isSet;            
        }

        private DIMORDRM checkWhatItemhasChanged(TürModel tuer)
        {
            // DRM is tested first, so a door with both flags enabled counts as DRM.
            if (tuer.IsDRMEnabled)
            {
                return DIMORDRM.DRM;
            }
            if (tuer.IsDIMEnabled)
            {
                return DIMORDRM.DIM;
            }
            return DIMORDRM.NONE;
        }

        private Boolean isAnyDRMChecked()
        {
            foreach(TürModel tuer in allgeTüren())
            {
                if (tuer.IsDRMEnabled)
                    return true;
            }   
            return false;
        }

        private Boolean isAnyDIMChecked()
        {
            foreach (TürModel tuer in allgeTüren())
            {
                if (tuer.IsDIMEnabled)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// True only when no door has DIM or DRM enabled. This can take two full scans of the eight
        /// doors.
        /// </summary>
        private Boolean isNoneChecked()
        {
            if (!isAnyDIMChecked() && !isAnyDRMChecked())
                return true;

            return false;
        }



        // Dieser Aufruf schreibt die Daten zurück ins XML
        public void savePropertiesToXML()
        {
            // The doors are saved first, in order 1 to 8. EC and BIM follow through their own save
            // methods, then every RC entry through the singleton.
            _projectmanager.saveObjectinXML(Tuer1);
            _projectmanager.saveObjectinXML(Tuer2);
            _projectmanager.saveObjectinXML(Tuer3);
            _projectmanager.saveObjectinXML(Tuer4);
            _projectmanager.saveObjectinXML(Tuer5);
            _projectmanager.saveObjectinXML(Tuer6);
            _projectmanager.saveObjectinXML(Tuer7);
            _projectmanager.saveObjectinXML(Tuer8);
            _EcViewModel.savePropertiesToXML();
            _BIMViewModel.savePropertiesToXML();
            _CheckboxListmodel.saveObjectinXML();

        }

    }
}
