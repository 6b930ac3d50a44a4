using System.Windows.Controls;

namespace ZalnoZo.View.Ruffunktionen.RCDRM
{
	/// <summary>
	/// Interaction logic for RDDRMSetup.xaml
	/// </summary>
	public partial class RDDRMSetup : UserControl
	{
		/// <summary>
		/// No Loaded handler. This page loads no devices itself.
		/// </summary>
		public RDDRMSetup()
		{
			InitializeComponent();
		}
	}
}
