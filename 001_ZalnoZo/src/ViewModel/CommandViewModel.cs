/*
 * Holds one button's settings, each of which raises PropertyChanged with its own name when set so
 * that bound views refresh. A button is built from a caption and a command, and the three-argument
 * constructor also takes the enabled state from a configuration string. Command can only be set by
 * a constructor, so the parameterless constructor leaves it null.
 */
using System.Windows.Input;

namespace ZalnoZo.ViewModel
{
    /// <summary>
    /// A button of a command bar or page toolbar: its caption (DisplayName), the command it runs,
    /// and how it is shown (image, text, size, help index, enabled state).
    /// </summary>
    public class CommandViewModel : ViewModelBase
    {
        private string _id;
        private string _hilfeIndex;
        private string _standardBild;
        private string _width;
        private string _height;
        /// <summary>
        /// Starts as true, so buttons made with the parameterless or two-argument constructor are
        /// enabled until told otherwise.
        /// </summary>
        private bool _enableDisableCommand = true;
        private bool _isGlobal;
        private bool _visibTypeTextBox;
        private bool _visibTypeImage;
        private bool _visibTypeImageFull;

        public CommandViewModel()
        {
        }

        public CommandViewModel(string displayName, ICommand command)
        {
            // DisplayName has a protected setter in ViewModelBase, so it can only be set from
            // here, and no PropertyChanged is raised for it.
            base.DisplayName = displayName;
            this.Command = command;
        }

        /// <summary>
        /// enable is the "enable" attribute of the command bar configuration; "false" shows the
        /// button disabled.
        /// </summary>
        public CommandViewModel(string displayName, ICommand command, string enable)
            : this(displayName, command)
        {
            // Only the exact lowercase text "false" disables the button; "False", "0", an empty
            // string or null all leave it enabled.
            _enableDisableCommand = enable != "false";
        }

        /// <summary>
        /// Fixed after construction; the XAML binds the button to whatever command was passed in.
        /// </summary>
        public ICommand Command { get; private set; }

        public string Id
        {
            get { return _id; }
            // The name passed to OnPropertyChanged must match the property name exactly, or bound
            // views will not see the change; the same applies to every setter below.
            set { _id = value; OnPropertyChanged("Id"); }
        }

        public string HilfeIndex
        {
            get { return _hilfeIndex; }
            set { _hilfeIndex = value; OnPropertyChanged("HilfeIndex"); }
        }

        public string StandardBild
        {
            get { return _standardBild; }
            set { _standardBild = value; OnPropertyChanged("StandardBild"); }
        }

        public string Width
        {
            get { return _width; }
            set { _width = value; OnPropertyChanged("Width"); }
        }

        public string Height
        {
            get { return _height; }
            set { _height = value; OnPropertyChanged("Height"); }
        }

        public bool EnableDisableCommand
        {
            get { return _enableDisableCommand; }
            set { _enableDisableCommand = value; OnPropertyChanged("EnableDisableCommand"); }
        }

        public bool IsGlobal
        {
            get { return _isGlobal; }
            set { _isGlobal = value; OnPropertyChanged("IsGlobal"); }
        }

        public bool VisibTypeTextBox
        {
            get { return _visibTypeTextBox; }
            set { _visibTypeTextBox = value; OnPropertyChanged("VisibTypeTextBox"); }
        }

        public bool VisibTypeImage
        {
            get { return _visibTypeImage; }
            set { _visibTypeImage = value; OnPropertyChanged("VisibTypeImage"); }
        }

        public bool VisibTypeImageFull
        {
            get { return _visibTypeImageFull; }
            set { _visibTypeImageFull = value; OnPropertyChanged("VisibTypeImageFull"); }
        }
    }
}
