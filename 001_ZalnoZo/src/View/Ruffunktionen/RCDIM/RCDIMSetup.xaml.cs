using System.Windows.Controls;

namespace ZalnoZo.View.Ruffunktionen.RCDIM
{
	/// <summary>
	/// Interaction logic for RCDIMSetup.xaml
	/// </summary>
  public partial class RCDIMSetup : UserControl
	{

    /// <summary>
    /// No Loaded handler, so this page loads nothing from the working file.
    /// </summary>
    public RCDIMSetup()
		{
      
			this.InitializeComponent();
		}

	}
}
