using System;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using System.Windows.Media.Animation;

namespace ZalnoZo.CustomControlls
{
    /// <summary>
    /// Interaction logic for IndexSlider.xaml
    /// </summary>
    public partial class IndexSlider : UserControl, INotifyPropertyChanged
    {

        #region "vars"
        string _withSlider = "";
        
        public event PropertyChangedEventHandler PropertyChanged;

        

        #endregion

        #region "Construtor"
        public IndexSlider()
        {

            //Initialisierung der XAML-Elemente
            InitializeComponent();         

        }
        #endregion

        #region Eigenschaften zur Verfuegungstellung von außerhalb

        public string WithSlider
        {
            get { return _withSlider; }
            // Raises PropertyChanged so bindings to WithSlider see each new value, even when it is
            // unchanged.
            set { _withSlider = value; OnPropertyChanged("WithSlider"); }

        }

        //
        //Variable im Sinne einer Eigenschaft für allgmeine Bezugnahme und Bindung von au0ßen
        //

        // Description of the CurrenIndex property.
        private static DependencyProperty CurrenIndex = DependencyProperty.Register(
                "CurrentSliderIndex",  // The name of the property to pass to this control.
                typeof(object),      // Type of the property to pass to this control.
                typeof(IndexSlider),// The type of this control array.
                new FrameworkPropertyMetadata( // Describes characteristics of the passed-in property.
                    // The initial type.
                    new object(),
                    // Additional flags.
                     FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                    // Method to call when a value changes.
                    new PropertyChangedCallback(OnDatakontextPropertyChanged)
                )
        );
        /// <summary>
        /// Registered as "CurrentSliderIndex" and binds two-way by default. The default object
        /// instance lives in the metadata and is shared by every IndexSlider.
        /// </summary>
        public object CurrentSliderIndex
        {
            get { return GetValue(CurrenIndex); }
            set { SetValue(CurrenIndex, value); }
        }
       
        #endregion

        #region EventMethoden

        /// <summary>
        /// Left empty, so a new index has no side effect inside this control.
        /// </summary>
        private static void OnDatakontextPropertyChanged(DependencyObject source, DependencyPropertyChangedEventArgs DatacontextViewModel)
        {
            
        }

        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        /// <summary>
        /// Maximum is the last character index of the label text, so each slider step picks one
        /// character. For "ABCDE" the Maximum is 4. Empty text leaves the Maximum unchanged.
        /// </summary>
        private void Zeilenauswahl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            //Für den IndexSlider oberhalb des Label wird die Maximalanzahl des Sliders automatisch an den neuen Wert des Labels angepasst und
            //verändert
            if (Zeilenauswahl != null && Zeilenauswahl.Content != null)
            {
                if(Zeilenauswahl.Content.ToString().Length > 0)
                ZeilenauswahlSlider.Maximum = Zeilenauswahl.Content.ToString().Length - 1;
                
                //Die Breite des Sliders wird auf folgendem Pfad an die Breite seines zugehörigen Labels angepasst
                if(e.NewSize.Width >8)
                ZeilenauswahlSlider.Width = e.NewSize.Width;
                
            }
        }

        /// <summary>
        /// Same rules as the upper pair: Maximum is length minus 1, set only for non-empty text,
        /// and width is copied only above 8.
        /// </summary>
        private void Zeilenauswahl_SizeChanged2(object sender, SizeChangedEventArgs e)
        {
            //Für den IndexSlider unterhalb des Label wird die Maximalanzahl des Sliders automatisch an den neuen Wert des Labels angepasst und
            //verändert
            if (Zeilenauswahl2 != null && Zeilenauswahl2.Content != null)
            {
                if (Zeilenauswahl2.Content.ToString().Length > 0)
                    ZeilenauswahlSlider2.Maximum = Zeilenauswahl2.Content.ToString().Length - 1;

                //Die Breite des Sliders wird auf folgendem Pfad an die Breite seines zugehörigen Labels angepasst
                if (e.NewSize.Width > 8)
                    ZeilenauswahlSlider2.Width = e.NewSize.Width;

            }
        }
        #endregion
    }

    class ImageChange
    {
    }

    


   

    
}
