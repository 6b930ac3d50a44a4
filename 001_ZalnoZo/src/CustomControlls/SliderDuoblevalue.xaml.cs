/*
 * Provides a user control holding a number between Min and Max that its buttons step by one,
 * raising PropertyChanged for SliderValue so bindings refresh. The click handlers CountUp and
 * CountDown only forward to countUp and countDown, which check the bound and then go through the
 * SliderValue setter.
 */
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows;

namespace ZalnoZo.CustomControlls
{
    /// <summary>
    /// Interaktionslogik für SliderDuoblevalue.xaml
    /// </summary>
    public partial class SliderDuoblevalue : UserControl, INotifyPropertyChanged
    {

        /// <summary>
        /// The defaults give a range of 0 to 10 with the value starting at 5; _min keeps the double
        /// default of zero.
        /// </summary>
        private double _max =10;
        private double _min;
        private double _value = 5;



        /// <summary>
        /// Min and Max raise no change notification; only SliderValue does.
        /// </summary>
        public double Min
        {
            get { return _min; }
            set { _min = value; }
        }

        public double Max
        {
            get { return _max; }
            set { _max = value; }
        }

        public double SliderValue
        {
            get { return _value; }
            set
            {
                _value = value;
                OnPropertyChanged("SliderValue");
            }
        }



        public event PropertyChangedEventHandler PropertyChanged;


        public SliderDuoblevalue()
        {
            InitializeComponent();
        }

        public void countUp()
        {
            double _wert = 1;
            // The bound is checked before the step, so from 9 with Max 10 the value becomes 10,
            // and any later press does nothing.
            if (SliderValue < Max)
            {
                SliderValue = SliderValue + _wert;
            }
        }
        public void countDown()
        {
            double _wert = 1;
            if (SliderValue > Min)
            {
                SliderValue = SliderValue - _wert;
            }
        }
        public void CountUp(object sender, RoutedEventArgs e)
        {
            countUp();
        }
        private void CountDown(object sender, RoutedEventArgs e)
        {
            countDown();
        }
        /// <summary>
        /// The null check covers the case where nothing has subscribed to PropertyChanged yet.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
