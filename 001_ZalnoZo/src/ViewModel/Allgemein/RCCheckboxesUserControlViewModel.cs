/*
 * Keeps one process-wide list of RC entries, loaded from the project's tempXML. Entries whose
 * IndexAsInt is not 1 follow the entry at position 0: unchecking it unchecks and disables them,
 * and checking it re-enables them. Instance creates the singleton under a lock and attaches the
 * static ListChanged handler once the list exists. setInstancetoNull detaches the handler and
 * drops the instance, so the next Instance call rebuilds both. saveObjectinXML writes each entry
 * back.
 */
using System;
using ZalnoZo.DataAccess;
using ZalnoZo.Helpers;
using ZalnoZo.Model.Allgemein;
using System.Collections.ObjectModel;
using System.ComponentModel;
using ZalnoZo.Data;
using static ZalnoZo.Data.Globals;
using ZalnoZo.Controller;

namespace ZalnoZo.ViewModel.Allgemein
{
    public class RCCheckboxesUserControlViewModel : WorkspaceViewModel
    {
        #region Singleton Stuff
        private static RCCheckboxesUserControlViewModel instance;

        private static bool eventSet = false;

        private RCCheckboxesUserControlViewModel()
        {
            // Without a loaded or default project the list is not loaded. _rcListe then keeps its
            // previous value, which is null on first use.
            if (true == XMLProjectdataManager.Instance.IsProjectLoaded || XMLProjectdataManager.Instance.IsStillDefaultProject)
            {
                LadeGeräte();
            }
        }

        #region Properties
        public BindingList<RCModel> RcListe
        {
            get
            {
                return _rcListe;
            }
            set
            {
                _rcListe = value;
                OnPropertyChanged("RcListe");
            }
        }

        public ObservableCollection<RCModel> getActiveRCsList()
        {
            return GlobalHelpers.getActiveRCsList(RcListe);
        }

        public ObservableCollection<String> getIndexofActiveRCsList()
        {
            return GlobalHelpers.getIndexofActiveRCsList(RcListe);
        }

        /// <summary>
        /// Static, so it outlives setInstancetoNull and is shared by every instance. LadeGeräte
        /// replaces it.
        /// </summary>
        private static BindingList<RCModel> _rcListe = null;

        #endregion

        private static readonly object padlock = new object();

        public static RCCheckboxesUserControlViewModel Instance
        {
            
            get
            {
                lock (padlock)
                {
                    if (instance == null)
                    {
                        instance = new RCCheckboxesUserControlViewModel();
                    }

                    // The handler is attached here rather than in the constructor because the list
                    // may still be null when the instance is built. eventSet keeps later Instance
                    // calls from attaching it a second time.
                    if (null != (_rcListe) && false == eventSet)
                    {
                        _rcListe.ListChanged += new ListChangedEventHandler(RCList_ListChanged);
                        eventSet = true;
                    }

                    return instance;
                }
            }
        }
  

        // wird bei änderung der Config benötigt. Normal wird neu erzeugt.
        public void setInstancetoNull()
        {
            instance = null;
            if (null != _rcListe)
            {
                 // A new delegate for the same static method compares equal to the attached one,
                 // so this removal detaches it. Resetting eventSet lets the next Instance call
                 // attach it again.
                 _rcListe.ListChanged -= new ListChangedEventHandler(RCList_ListChanged);
                eventSet = false;
            }
            // Forces a collection and blocks the caller until pending finalizers have run.
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }

        public void LadeGeräte()
        {

            if (XMLProjectdataManager.Instance.IsProjectLoaded || XMLProjectdataManager.Instance.IsStillDefaultProject)
            {
                _rcListe = XMLProjectdataManager.Instance.ladeRCs(XMLTypes.tempXML);
            }
        }

        static void RCList_ListChanged(object sender, ListChangedEventArgs e)
        {
            // Only IsChecked changes at position 0 are handled. The IsChecked changes this handler
            // makes on later entries report other indexes, so they do not re-enter this branch.
            if (e.PropertyDescriptor != null && e.PropertyDescriptor.Name == "IsChecked" && e.NewIndex == 0)
            {
                BindingList<RCModel> objectwhichchanged = sender as BindingList<RCModel>;

                if (objectwhichchanged != null &&  0 < objectwhichchanged.Count)
                {
                    Boolean isfirstRCChecked = objectwhichchanged[0].IsChecked;

                    if (isfirstRCChecked == false)
                    {
                        foreach (RCModel rcmodel in _rcListe)
                        {
                            if (rcmodel.IndexAsInt != 1)
                            {
                                rcmodel.IsChecked = false;
                                rcmodel.IsEnabled = false;
                            }
                        }
                    }
                    else
                    {
                        // Checking the first entry again only re-enables the others; their earlier
                        // checked state is not restored.
                        foreach (RCModel rcmodel in _rcListe)
                        {
                           if (rcmodel.IndexAsInt != 1)
                            {
                                rcmodel.IsEnabled = true;
                            }
                        }
                    }
                    // Called once per handled change, after all entries have been updated.
                    ViewModelUpdateController.Instance.updateFullTreeViewandSetToIndexAgain();
                }
            }
        }

        // Dieser Aufruf schreibt die Daten zurück ins XML
        public void saveObjectinXML()
        {
            // Each entry is saved separately, in list order. The list must be loaded first,
            // because foreach over a null list throws NullReferenceException.
            foreach(RCModel rc in _rcListe)
                XMLProjectdataManager.Instance.saveObjectinXML(rc);
        }

        protected void Dispose()
        {
            //Eventunabmelden. ist eigentlich nicht mehr nötig, wird beim laden eines neue Projektes zerstört. Absicherung.
            this.RcListe.ListChanged -= new ListChangedEventHandler(RCList_ListChanged);
        }
    }
    #endregion

    class TuernamenViewModel : WorkspaceViewModel
    {
        public TuernamenViewModel()
        {       

        }
    }
}
