/*
 * Holds one ECModel loaded through the shared XMLProjectdataManager and writes it back on request.
 * The parameterless constructor loads from tempXML and the other loads from the given XMLTypes
 * source. Replacing Ec raises a change notification, and savePropertiesToXML saves whatever Ec
 * holds at that moment.
 */
using ZalnoZo.DataAccess;
using ZalnoZo.Model.Allgemein;
using ZalnoZo.Data;
using ZalnoZo.Helpers;
using System.Windows;
using static ZalnoZo.Data.Globals;
using ZalnoZo.ViewModel;
using ZalnoZo.Properties;
using System.Windows.Controls;

namespace ZalnoZo.ViewModel.Allgemein
{
    public class ECControlViewModel : WorkspaceViewModel
    {
        /// <summary>
        /// Both constructors overwrite this initial instance with the model returned by ladeEC.
        /// </summary>
        private ECModel _ec = new ECModel();
        private XMLProjectdataManager _projectmanager = XMLProjectdataManager.Instance;

        // Wird als eine Art ConfigObject benötigt für den haupt App-Start.
        public ECControlViewModel()
        {
            _ec = LadeGeraet(XMLTypes.tempXML);
        }

        public ECControlViewModel(XMLTypes ConfigOrDefault)
        {
           _ec = LadeGeraet(ConfigOrDefault);
        }

        public ECModel LadeGeraet(XMLTypes ConfigOrDefault)
        {
            return _projectmanager.ladeEC(ConfigOrDefault);
        }

        // Dieser Aufruf schreibt die Daten zurück ins XML
        public void savePropertiesToXML()
        {
            _projectmanager.saveObjectinXML(Ec);
        }

        public ECModel Ec
        {
            get 
            { 
                return _ec; 
            }
            set 
            {
                _ec = value;
                OnPropertyChanged("Ec"); 
            }
        }
    }
}
