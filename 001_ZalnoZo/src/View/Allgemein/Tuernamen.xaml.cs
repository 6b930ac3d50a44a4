/*
 * Holds up to eight doors in the dependency properties TuerProp1 to TuerProp8, all binding two-way
 * by default, and lets the first door's name be edited through Ueberschrift1. Only TuerProp1 has a
 * change callback: it takes the new door over as _tuerProp1 and raises notices for TuerProp1 and
 * Ueberschrift1. The Ueberschrift1 setter renames _tuerProp1 and assigns it back to TuerProp1, so
 * a door reaching the callback becomes the object later edits change. TuerProp1 starts with a
 * default TürModel, the other seven start as null.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using ZalnoZo.Model.Allgemein;

namespace ZalnoZo.View.Allgemein
{
    /// <summary>
    /// Interaction logic for Türnamen.xaml
    /// </summary>
    public partial class Türnamen : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// The registered name "TuerProp1" is also what the callback passes on through
        /// e.Property.Name, so INotifyPropertyChanged listeners get the same name as the wrapper.
        /// </summary>
        private static DependencyProperty TuerProperty1 =
  DependencyProperty.Register("TuerProp1", typeof(TürModel), typeof(Türnamen), new FrameworkPropertyMetadata(new TürModel(), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnTürChangedCallBack));


        /// <summary>
        /// Called by WPF when TuerProp1 takes a new value; the as-cast gives null for any other
        /// sender, and the check then skips the update.
        /// </summary>
        static void OnTürChangedCallBack(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            Türnamen night = sender as Türnamen;

            if (night != null)
            {
                // The name is edited on the bound door itself (as TueranschluesseCtr does), and
                // the text box bound to Ueberschrift1 reads the new door.
                night._tuerProp1 = (TürModel)e.NewValue;
                night.OnPropertyChanged(e.Property.Name);
                night.OnPropertyChanged("Ueberschrift1");
            }
        }


        //Eventhandling

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }


        /// <summary>
        /// Starts as its own TürModel, not the registered default, so the first Ueberschrift1
        /// assignment on an unbound control hands TuerProp1 a different object and the callback
        /// runs.
        /// </summary>
        TürModel _tuerProp1 = new TürModel();

        /// <summary>
        /// No default door and no callback: these seven hold whatever is bound or assigned, and
        /// nothing in this control reacts when they change.
        /// </summary>
        private static DependencyProperty TuerProperty2 = DependencyProperty.Register("TuerProp2", typeof(TürModel), typeof(Türnamen), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        private static DependencyProperty TuerProperty3 = DependencyProperty.Register("TuerProp3", typeof(TürModel), typeof(Türnamen), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        private static DependencyProperty TuerProperty4 = DependencyProperty.Register("TuerProp4", typeof(TürModel), typeof(Türnamen), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        private static DependencyProperty TuerProperty5 = DependencyProperty.Register("TuerProp5", typeof(TürModel), typeof(Türnamen), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        private static DependencyProperty TuerProperty6 = DependencyProperty.Register("TuerProp6", typeof(TürModel), typeof(Türnamen), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        private static DependencyProperty TuerProperty7 = DependencyProperty.Register("TuerProp7", typeof(TürModel), typeof(Türnamen), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        private static DependencyProperty TuerProperty8 = DependencyProperty.Register("TuerProp8", typeof(TürModel), typeof(Türnamen), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public TürModel TuerProp1
        {
            get { return (TürModel)GetValue(TuerProperty1); }
            set { SetValue(TuerProperty1, value); }
        }

        /// <summary>
        /// Reads the name from the door in TuerProp1, so with the default door it shows that door's
        /// Name before any binding arrives.
        /// </summary>
        public string Ueberschrift1
        {
            get
            {
                return this.TuerProp1.Name;
            }
            set
            {
                // _tuerProp1 follows TuerProp1 (OnTürChangedCallBack), so this renames the bound
                // door and assigns the same model back; only an unbound control keeps its own.
                this._tuerProp1.Name = value;
                this.TuerProp1 = this._tuerProp1;
            }
        }
        /// <summary>
        /// TuerProp2 to TuerProp8 each have their own dependency property, without the callback
        /// that makes TuerProp1 the door behind Ueberschrift1.
        /// </summary>
        public TürModel TuerProp2
        {
            get { return (TürModel)GetValue(TuerProperty2); }
            set { SetValue(TuerProperty2, value); }
        }

        public TürModel TuerProp3
        {
            get { return (TürModel)GetValue(TuerProperty3); }
            set { SetValue(TuerProperty3, value); }
        }

        public TürModel TuerProp4
        {
            get { return (TürModel)GetValue(TuerProperty4); }
            set { SetValue(TuerProperty4, value); }
        }

        public TürModel TuerProp5
        {
            get { return (TürModel)GetValue(TuerProperty5); }
            set { SetValue(TuerProperty5, value); }
        }

        public TürModel TuerProp6
        {
            get { return (TürModel)GetValue(TuerProperty6); }
            set { SetValue(TuerProperty6, value); }
        }

        public TürModel TuerProp7
        {
            get { return (TürModel)GetValue(TuerProperty7); }
            set { SetValue(TuerProperty7, value); }
        }

        public TürModel TuerProp8
        {
            get { return (TürModel)GetValue(TuerProperty8); }
            set { SetValue(TuerProperty8, value); }
        }






        /// <summary>
        /// Only loads the XAML; the doors arrive through bindings or assignments to the TuerProp
        /// properties.
        /// </summary>
        public Türnamen()
        {
            InitializeComponent();
        }
    }
}
