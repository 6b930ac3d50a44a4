/*
 * Holds a single "Connect" command. It is enabled while VABusController reports that a port is
 * selected. When run, it opens that port as the bus connection and then asks
 * ViewModelUpdateController to refresh the toolbar commands.
 */
using ZalnoZo.Controller;
using static ZalnoZo.Data.Globals;
using ZalnoZo.ViewModel;
using System.Windows.Controls;
using System.Windows.Forms;


namespace ZalnoZo.ViewModel.Optionen
{
    public class VerbindungsauswahlViewModel : WorkspaceViewModel
    {
        public CommandViewModel ConnectToBus
        {
            get { return _connect; }
            set { _connect = value; }
        }

        /// <summary>
        /// The constructor replaces this empty default with the working command.
        /// </summary>
        private CommandViewModel _connect = new CommandViewModel();

        public VerbindungsauswahlViewModel()
        {
            _connect = new CommandViewModel(
                "Connect",
                new RelayCommand(
                    param => this.connectToBus(),
                    param => VABusController.Instance.IstComportAusgewählt)
                );
        }

        private void connectToBus()
        {
            // The toolbar refresh comes after the port is opened, so the toolbar commands are
            // updated after the connection step.
            VABusController.Instance.openPortasConnect();

            ViewModelUpdateController.Instance.updateSiteCommendsInToolbar();

        }

    }
}
