using System.Windows.Controls;

namespace ZalnoZo.View.Ruffunktionen.RCDRM
{
	/// <summary>
	/// Interaction logic for RCDRMRuhetext.xaml
	/// </summary>
	public partial class RCDRMRuhetext : UserControl
	{
		/// <summary>
		/// No Loaded handler. This page loads no devices itself.
		/// </summary>
		public RCDRMRuhetext()
		{
			this.InitializeComponent();
		}
	}
}
