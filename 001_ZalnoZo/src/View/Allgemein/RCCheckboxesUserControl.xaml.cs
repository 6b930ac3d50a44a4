/*
 * User control that only builds its XAML-defined content. The System.Windows.Forms import supplies
 * the KeyPressEventArgs type that NotDigitKeyPress takes, instead of a WPF key event.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;

namespace ZalnoZo.View.Allgemein
{
    /// <summary>
    /// RC Usercontrol (Ruhmeldeklappenmodul)
    /// Benutzersteuerelement für Rufmelder RC700 (Rufmeldeklappenmodul) 
    /// </summary>
    public partial class RCCheckboxesUserControl : System.Windows.Controls.UserControl
    {
        public RCCheckboxesUserControl()
        {
            this.InitializeComponent();
        }
        #region Methoden
        private void NotDigitKeyPress(object sender, KeyPressEventArgs e)
        {
        }
        #endregion
    }
}
