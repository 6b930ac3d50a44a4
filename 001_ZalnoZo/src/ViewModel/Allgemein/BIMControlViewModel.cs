/*
 * Holds one BIM650Model loaded through the project data manager, from the temp XML by default or
 * from a given source, and writes it back through the same manager.
 */
using System.Windows.Threading;

using ZalnoZo.Model.Allgemein;
using ZalnoZo.DataAccess;
using static ZalnoZo.Data.Globals;



using System.Windows.Automation.Peers;
using ZalnoZo.ViewModel;
using ZalnoZo.Controller;


namespace ZalnoZo.ViewModel.Allgemein
{
   public class BIMControlViewModel : WorkspaceViewModel
    {
       private BIM650Model _bim = new BIM650Model();
       private XMLProjectdataManager _projectmanager = XMLProjectdataManager.Instance;

       /// <summary>
       /// The setter raises a BIM change; the constructors assign the field directly, so no change
       /// is raised on load.
       /// </summary>
       public BIM650Model BIM
       {
           set
           {
               _bim = value;
               this.OnPropertyChanged("BIM");
           }
           get
           {
               return _bim;
           }
       
       }

       public BIMControlViewModel()
       {
           _bim = LadeGeraet(Data.Globals.XMLTypes.tempXML);
           
       }

       public BIMControlViewModel(XMLTypes ConfigOrDefault)
       {
           _bim = LadeGeraet(ConfigOrDefault);
       }
   
 
       public BIM650Model LadeGeraet(XMLTypes ConfigOrDefault)
       {
           return _projectmanager.ladeBIM(ConfigOrDefault);
       }

       public void savePropertiesToXML()
       {
           _projectmanager.saveObjectinXML(BIM);
       }


    }
}
