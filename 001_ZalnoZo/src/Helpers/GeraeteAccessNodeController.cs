/*
 * Works out which device-dependent menu tree nodes and controls are enabled, held in one lazily
 * created shared instance. Each refresh first merges the current user's control permissions from
 * the configuration into a name-to-bool dictionary. It then clears the connection flags and, when
 * a project is loaded or the default project is still open, rebuilds them from the temporary
 * project XML: the RC list, each door's module flags with per-module counts, and the EC and BIM
 * models. setAccessToNodes runs that refresh and then, for save operations, sets each root and
 * child node's isEnabled from these flags combined with a second, tree-level dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using ZalnoZo.Model.Allgemein;
using static ZalnoZo.Data.Globals;
using System.Collections.ObjectModel;
using ZalnoZo.ViewModel;
using ZalnoZo.ViewModel.Zutrittskontrolle;
using ZalnoZo.Controller;
using ZalnoZo.Model;
using ZalnoZo.Resources;
using ZalnoZo.Helpers.Datatypes;
using ZalnoZo.DataAccess;

namespace ZalnoZo.Helpers
{
    public class GeräteAccessNodeController : MainModelNotificationClass
    {

        /// <summary>
        /// Tree-level permissions by node mapping key. isNodeAccessable indexes it directly, so a
        /// key that evaluation reaches must be present, or a KeyNotFoundException is thrown.
        /// </summary>
        public Dictionary<string, bool> ZugriffsRegelWerkfürBaum
        {
            set { zugriffsRegelWerkBaum = value; }
            get { return zugriffsRegelWerkBaum; }
        }
        /// <summary>
        /// Control-level permissions, filled per user by loadControlberechtigungen and read by
        /// GetAccessForControl.
        /// </summary>
        public Dictionary<string, bool> ZugriffsRegelWerkfürControls
        {
            set { zugriffsRegelWerkControls = value; }
            get { return zugriffsRegelWerkControls; }
        }
        /// <summary>
        /// Reads the singleton's control dictionary, not this object's. A key with no entry, such
        /// as a control absent from the user's configuration, yields false, and a null key makes
        /// TryGetValue throw ArgumentNullException.
        /// </summary>
        public bool GetAccessForControl(string _mappingKey)
        {
            bool _Enabled;
            if (GeräteAccessNodeController.Instance.ZugriffsRegelWerkfürControls.TryGetValue(_mappingKey, out _Enabled))
            {
                return _Enabled;
            }
            else
            {
                return false;
            }
        }
        private Dictionary<string, bool> zugriffsRegelWerkBaum = new Dictionary<string,bool>();
        private Dictionary<string, bool> zugriffsRegelWerkControls = new Dictionary<string, bool>();


        /// <summary>
        /// Stored wish for the external opener call; the getter combines it with the COM and DRM
        /// flags.
        /// </summary>
        bool _externeÖffnerRufEnabled;
        /// <summary>
        /// Bestimmt, ob i2neÖffnerRufEnabled zugelässig ist.
        /// getter : es sind COM oder DRM angeschlossen -> enabled ist zugelässig
        /// </summary>
        public bool ExterneÖffnerRufEnabled
        {
            // A stored true is reported only while COM or DRM is connected, and a stored false is
            // returned as is. The COM and DRM setters raise no change notification, so bindings
            // see a changed result only when this setter runs.
            get
            {
                if (_externeÖffnerRufEnabled)
                {
                    return (COMConnected || DRMConnected) && _externeÖffnerRufEnabled;
                }
                else
                {
                    return _externeÖffnerRufEnabled;
                }
            }
            set
            {
                _externeÖffnerRufEnabled = value;
                OnPropertyChanged("ExterneÖffnerRufEnabled");
            }
        }
        /// <summary>
        /// These connection flags are plain fields rebuilt by updateAnschlussController, and their
        /// setters raise no change notification.
        /// </summary>
        bool _RCConnected;

        public bool RCConnected
        {
            get { return _RCConnected; }
            set { _RCConnected = value; }
        }
        bool _ECConnected;

        public bool ECConnected
        {
            get { return _ECConnected; }
            set { _ECConnected = value; }
        }
        bool _ECEConnected;
        public bool ECEConnected
        {
            get { return _ECEConnected; }
            set { _ECEConnected = value; }
        }


        /// <summary>
        /// Set by the door scan in updateAnschlussController to DIM or DRM, following the order
        /// traced there. It stays NONE after a reset or when no door has either module.
        /// </summary>
        DIMORDRM _DIMoRDRM = DIMORDRM.NONE;

        public DIMORDRM DIMoRDRM
        {
            get { return _DIMoRDRM; }
            set { _DIMoRDRM = value; }
        }

        bool _COMConnected;

        public bool COMConnected
        {
            get { return _COMConnected; }
            set { _COMConnected = value;}
        }
        bool _DRMConnected;

        public bool DRMConnected
        {
            get { return _DRMConnected; }
            set
            {
                _DRMConnected = value;
            }
        }
        bool _DIMConnected;

        public bool DIMConnected
        {
            get { return _DIMConnected; }
            set { _DIMConnected = value; }
        }
        bool _ELMConnected;

        public bool ELMConnected
        {
            get { return _ELMConnected; }
            set { _ELMConnected = value; }
        }
        bool _FPMConnected;

        public bool FPMConnected
        {
            get { return _FPMConnected; }
            set { _FPMConnected = value; }
        }

        bool _BIMConnected;

        public bool BIMConnected
        {
            get { return _BIMConnected; }
            set { _BIMConnected = value; }
        }
        /// <summary>
        /// Guards lazy creation of instance.
        /// </summary>
        private static readonly object padlock = new object();
        /// <summary>
        /// Counts of non-null doors that have each module, computed in updateAnschlussController.
        /// The BIM count is not computed there.
        /// </summary>
        int _COMAnzahlConnected;

        public int COMAnzahlConnected
        {
            get { return _COMAnzahlConnected; }
            set { _COMAnzahlConnected = value; }
        }
        int _DRMAnzahlConnected;

        public int DRMAnzahlConnected
        {
            get { return _DRMAnzahlConnected; }
            set { _DRMAnzahlConnected = value; }
        }
        int _DIMAnzahlConnected;

        public int DIMAnzahlConnected
        {
            get { return _DIMAnzahlConnected; }
            set { _DIMAnzahlConnected = value; }
        }
        int _ELMAnzahlConnected;

        public int ELMAnzahlConnected
        {
            get { return _ELMAnzahlConnected; }
            set { _ELMAnzahlConnected = value; }
        }
        int _FPMAnzahlConnected;

        public int FPMAnzahlConnected
        {
            get { return _FPMAnzahlConnected; }
            set { _FPMAnzahlConnected = value; }
        }
        int _BIMAnzahlConnected;

        public int BIMAnzahlConnected
        {
            get { return _BIMAnzahlConnected; }
            set { _BIMAnzahlConnected = value; }
        }

        /// <summary>
        /// Example for a singleton
        /// </summary>
        private static GeräteAccessNodeController instance;
        /// <summary>
        /// Creates the object on first access under padlock, so concurrent first callers share one
        /// object. Because the constructor runs a full refresh, config and project data are read
        /// while the lock is held. The constructor is public, so objects made with new are separate
        /// from this one.
        /// </summary>
        public static GeräteAccessNodeController Instance
        {
            get
            {
                lock (padlock)
                {
                    if (instance == null)
                    {
                        instance = new GeräteAccessNodeController();
                    }
                    return instance;
                }
            }

        }
        /// <summary>
        /// Adds the current user's permissions, one child node per control, read from its Name and
        /// isEnabled attributes. Entries are never removed here, so keys from an earlier load that
        /// the new configuration lacks keep their old values. A later node with the same Name
        /// overwrites an earlier one.
        /// </summary>
        private void loadControlberechtigungen()
        {
            XmlNode berechtigungen = ConfigProvider.Instance.getControlberechigungen(Controller.BRIVOTO64LifeCircleManager.Instance.CurrentUser);
            try
            {
                // A missing permission node or a missing attribute ends the
                // loop. Entries read before that stay in place, and the user sees two error boxes.
                foreach (XmlNode knoten in berechtigungen.ChildNodes)
                {
                    KeyValuePair<string, bool> Paar = 
                        new KeyValuePair<string, bool>(knoten.Attributes["Name"].Value, GlobalHelpers.stringtoBool(knoten.Attributes["isEnabled"].Value));
                    // Contains on the dictionary compares key and value together, so the write is
                    // skipped only for an identical pair. The same key with a different value is
                    // overwritten.
                    if (!this.ZugriffsRegelWerkfürControls.Contains(Paar))
                    {
                        zugriffsRegelWerkControls[knoten.Attributes["Name"].Value] =
                            GlobalHelpers.stringtoBool(knoten.Attributes["isEnabled"].Value);
                    }
                }
            }
            catch (Exception e)
            {
                MessageController.ErrorBox(new CumstomEmptyException(e.Message),"",true);
                MessageController.ErrorBox(Informessages.LeseConfigErr+e.Message);
            }
            
        }
        /// <summary>
        /// Constructing runs updateAnschlussController, so permissions and connection flags are
        /// ready as soon as the object exists.
        /// </summary>
        public GeräteAccessNodeController()
        {
            updateAnschlussController();
        }
        /// <summary>
        /// Order matters: permissions load first, then the reset clears flags left from an earlier
        /// project, then the flags are rebuilt. The reset does not touch the counts. They are
        /// zeroed only inside the project branch, so without a project they keep their previous
        /// values.
        /// </summary>
        public void updateAnschlussController()
        {
            loadControlberechtigungen();
            setAnschlussControllerToDefault();
            bool COMSet = false;
            bool DIMSet = false;
            bool DRMSet = false;
            bool ELMSet = false;
            bool FPMSet = false;
            // Without a loaded or default project, every flag stays at its default.
            if (true == (XMLProjectdataManager.Instance.IsProjectLoaded || XMLProjectdataManager.Instance.IsStillDefaultProject))
            {
                if (XMLProjectdataManager.Instance.ladeRCs(XMLTypes.tempXML) != null)
                { // es wird nur der erste RC abgefragt, maximal ein RC anmeldebar


                    // Indexing [0] needs a non-empty list. If the first RC is checked, the loop
                    // takes the first RC that is both enabled and checked, which may be that same
                    // first RC.
                    if (XMLProjectdataManager.Instance.ladeRCs(XMLTypes.tempXML)[0].IsChecked.Equals(true))
                    {
                        foreach (RCModel RC in XMLProjectdataManager.Instance.ladeRCs(XMLTypes.tempXML))
                        {
                            // einer ist schon gecheck!
                            if (RC.IsEnabled.Equals(true))
                            {
                                if (RC.IsChecked.Equals(true))
                                {
                                    RCConnected = true;
                                    break;
                                }
                            }
                        }
                    }
                }

                // foreach needs a non-null array here; null entries are skipped in both loops.
                TürModel[] Türen = XMLProjectdataManager.Instance.ladeTüren(XMLTypes.tempXML);

                foreach (TürModel Tür in Türen)
                {
                    if (Tür != null)
                    {
                        // Each module flag follows one pattern: every door overwrites it until a
                        // door has the module, after which the Set guard keeps it true. The result
                        // is true if any door has the module, else false.
                        if (COMSet.Equals(false))
                        {
                            COMConnected = Tür.IsCOMEnabled;
                            if (Tür.IsCOMEnabled.Equals(true))
                            {
                                COMSet = Tür.IsCOMEnabled;
                            }
                        }

                        if (ELMSet.Equals(false))
                        {
                            ELMConnected = Tür.IsELMEnabled;
                            if (Tür.IsELMEnabled.Equals(true))
                            {
                                ELMSet = Tür.IsELMEnabled;
                            }
                        }
                        // This branch reopens once a DRM door has been seen, so DIMoRDRM can
                        // switch back. Trace: door A has DIM and DRM, so this block sets DIM and
                        // the next sets DRM. Door B has only DIM; DRMSet is true, so DIMoRDRM
                        // becomes DIM again. DIMConnected stays true through DIMSet ||.
                        if ((DIMSet.Equals(false) || DRMSet))
                        {
                            DIMConnected = DIMSet || Tür.IsDIMEnabled;
                            if (Tür.IsDIMEnabled.Equals(true))
                            {
                                DIMSet = Tür.IsDIMEnabled;
                                DIMoRDRM = DIMORDRM.DIM;
                            }
                        }
                        // DIMoRDRM becomes DRM only at the first DRM door, because DRMSet then
                        // closes this branch.
                        if (DRMSet.Equals(false))
                        {
                            DRMConnected = Tür.IsDRMEnabled;
                            if (Tür.IsDRMEnabled.Equals(true))
                            {
                                DRMSet = Tür.IsDRMEnabled;
                                DIMoRDRM = DIMORDRM.DRM;
                            }
                        }
                        if (FPMSet.Equals(false))
                        {
                            FPMConnected = Tür.IsFPMEnabled;
                            if (Tür.IsFPMEnabled.Equals(true))
                            {
                                FPMSet = Tür.IsFPMEnabled;
                            }
                        }
                    }
                }

                // Counts are taken per door. Example: doors [COM, COM+ELM, null] give COM 2, ELM 1
                // and 0 for the others.
                COMAnzahlConnected = 0;
                ELMAnzahlConnected = 0;
                DIMAnzahlConnected = 0;
                DRMAnzahlConnected = 0;
                FPMAnzahlConnected = 0;
                foreach (TürModel Tür in Türen)
                {
                    if (Tür != null)
                    {
                        if (Tür.IsCOMEnabled.Equals(true)) COMAnzahlConnected++;
                        if (Tür.IsELMEnabled.Equals(true)) ELMAnzahlConnected++;
                        if (Tür.IsDIMEnabled.Equals(true)) DIMAnzahlConnected++;
                        if (Tür.IsDRMEnabled.Equals(true)) DRMAnzahlConnected++;
                        if (Tür.IsFPMEnabled.Equals(true)) FPMAnzahlConnected++;
                    }

                }
                // A null EC or BIM model leaves its flags false from the reset.
                ECModel zk = XMLProjectdataManager.Instance.ladeEC(XMLTypes.tempXML);
                if (zk != null)
                {
                    ECConnected = zk.IsConnected;
                    ECEConnected = zk.IsConnectedwithECE;
                }
                BIM650Model BIMs = XMLProjectdataManager.Instance.ladeBIM(XMLTypes.tempXML);
                if (BIMs != null)
                {
                    BIMConnected = BIMs.IsConnected;
                }
                
            }
            else
            {
                setAnschlussControllerToDefault();
            }
        }
        /// <summary>
        /// Clears the boolean flags and DIMoRDRM only; the Anzahl counts keep their values.
        /// </summary>
        public void setAnschlussControllerToDefault()
        {
            DIMConnected = false;
            COMConnected = false;
            DIMoRDRM = DIMORDRM.NONE;
            DRMConnected = false;
            FPMConnected = false;
            ELMConnected = false;
            BIMConnected = false;
            RCConnected = false;
            ECConnected = false;
            ECEConnected = false;
        }
        /// <summary>
        /// Setzt die Zugänglichkeit der Menuitems im Baum (TReeviewwItems)
        /// </summary>
        /// <param name="RootNodes"></param>
        /// <param name="status"></param>
        /// <returns></returns>
        public ObservableCollection<TreeNodeViewModel> setAccessToNodes(ObservableCollection<TreeNodeViewModel> RootNodes, ProjectCommandFunktion status)
        {
            // The refresh also reloads the user's control permissions. Only Save and SaveAs update
            // nodes; any other status returns the collection unchanged.
            updateAnschlussController();
            if (status.Equals(ProjectCommandFunktion.Save) || status.Equals(ProjectCommandFunktion.SaveAs))
            {
                // Nodes are changed in place and the same collection is returned. Only roots and
                // their direct children are visited.
                foreach (var RootNode in RootNodes)
                {
                    // The check runs on Instance, so it reads the singleton's flags. These match
                    // the refresh above only when this method is called on Instance.
                    RootNode.isEnabled = GeräteAccessNodeController.Instance.isNodeAccessable(RootNode.MappingKey);
                    foreach (var ChildNode in RootNode.Childnodes)
                    {
                        ChildNode.isEnabled = GeräteAccessNodeController.Instance.isNodeAccessable(ChildNode.MappingKey);
                    }
                }
            }
            return RootNodes;
        }
        /// <summary>
        /// prüft auf der Aktivität des Knotens (treeViewItem)
        /// </summary>
        /// <param name="NodeMappingKey"></param>
        /// <returns></returns>
        private bool isNodeAccessable(String NodeMappingKey)
        {
            // A null key throws on Equals, and any key not listed below yields false.
            bool isEnabled = false;
            // MProjekt and MSystem depend only on the tree dictionary, not on connections.
            if (NodeMappingKey.Equals("MProjekt"))
            {
                isEnabled = ZugriffsRegelWerkfürBaum["MProjekt"];
            }
            else if (NodeMappingKey.Equals("MSystem"))
            {
                isEnabled = ZugriffsRegelWerkfürBaum["MSystem"];
            }
            else if (NodeMappingKey.Equals("MRuffunktion"))
            {
                // MRuffunktion and MRC ignore the tree dictionary; any one of COM, DIM, DRM or RC
                // enables them.
                if ((COMConnected || DIMConnected || DRMConnected || RCConnected))
                {
                    isEnabled = true;
                }
                else
                    isEnabled = false;
            }
            else if (NodeMappingKey.Equals("MRC"))
            {
                if ((COMConnected || DIMConnected || DRMConnected || RCConnected))
                {
                    isEnabled = true;
                }
                else
                    isEnabled = false;
            }
            else if (NodeMappingKey.Equals("MRCCOM"))
            {
                // && is evaluated left to right and stops at the first false. The system setup is
                // therefore loaded, and the dictionary key looked up, only when the connection
                // flags already hold.
                if (RCConnected && COMConnected && XMLProjectdataManager.Instance.ladeSystemSetup(XMLTypes.tempXML).SystemAsEnum.Equals(TallavelBusAnlage.N1System) && ZugriffsRegelWerkfürBaum["MRCCOM"])
                {
                    isEnabled = true;
                }
                else
                    isEnabled = false;
            }
            else if (NodeMappingKey.Equals("MRCDIM"))
            {
                if (RCConnected && DIMConnected && ZugriffsRegelWerkfürBaum["MRCDIM"])
                {
                    isEnabled = true;
                }
                else
                    isEnabled = false;
            }
            else if (NodeMappingKey.Equals("MRCDRM"))
            {
                // MRCDRM and MDRM exclude each other: MRCDRM needs RC and N1System, while MDRM
                // needs neither. With RC but another system, or N1System without RC, a DRM door
                // enables neither node.
                if (RCConnected && DRMConnected && (XMLProjectdataManager.Instance.ladeSystemSetup(XMLTypes.tempXML).SystemAsEnum.Equals(TallavelBusAnlage.N1System)) && ZugriffsRegelWerkfürBaum["MRCDRM"])
                {
                    isEnabled = true;
                }
                else
                    isEnabled = false;
            }
            else if (NodeMappingKey.Equals("MDRM"))
            {
                if (!RCConnected && DRMConnected && !(XMLProjectdataManager.Instance.ladeSystemSetup(XMLTypes.tempXML).SystemAsEnum.Equals(TallavelBusAnlage.N1System))&& ZugriffsRegelWerkfürBaum["MDRM"])
                {
                    isEnabled = true;
                }
                else
                    isEnabled = false;
            }
            else if (NodeMappingKey.Equals("MZutrittskontrolle"))
            {
                // MZutrittskontrolle and MEC use the same condition, each with its own dictionary
                // key.
                if (ECConnected && ZugriffsRegelWerkfürBaum["MZutrittskontrolle"])
                {
                    isEnabled = true;

                }
                else
                    isEnabled = false;

            }
            else if (NodeMappingKey.Equals("MECCOM"))
            {
                // The EC sub-nodes need EC plus the matching door module (COM, ELM or FPM) and
                // their own dictionary entry.
                if (ECConnected && COMConnected && ZugriffsRegelWerkfürBaum["MECCOM"])
                {
                    isEnabled = true;
                }
                else
                    isEnabled = false;
            }
            else if (NodeMappingKey.Equals("MECELM"))
            {
                if (ECConnected && ELMConnected && ZugriffsRegelWerkfürBaum["MECELM"])
                {
                    isEnabled = true;

                }
                else
                    isEnabled = false;
            }
            else if (NodeMappingKey.Equals("MECFPM"))
            {
                if (ECConnected && FPMConnected && ZugriffsRegelWerkfürBaum["MECFPM"])
                {
                    isEnabled = true;

                }
                else
                    isEnabled = false;
            }
            else if (NodeMappingKey.Equals("MEC"))
            {
                if (ECConnected && ZugriffsRegelWerkfürBaum["MEC"])
                {
                    isEnabled = true;

                }
                else
                    isEnabled = false;
            }
          
            return isEnabled;
        }
    }
}
