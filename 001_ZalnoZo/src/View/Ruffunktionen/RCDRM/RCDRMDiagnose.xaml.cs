using System.Windows.Controls;

namespace ZalnoZo.View.Ruffunktionen.RCDRM
{
	/// <summary>
	/// Interaction logic for RCDRMDiagnose.xaml
	/// </summary>
	public partial class RCDRMDiagnose : UserControl
	{
		/// <summary>
		/// No Loaded handler. This page loads no devices itself.
		/// </summary>
		public RCDRMDiagnose()
		{
			InitializeComponent();
		}
	}
}
