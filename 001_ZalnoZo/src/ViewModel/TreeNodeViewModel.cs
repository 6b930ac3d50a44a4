using ZalnoZo.Model;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using System.Windows.Automation.Peers;

namespace ZalnoZo.ViewModel
{
    /// <summary>
    /// Wraps a TreeNode. The constructor builds view models for the whole subtree at once,
    /// recursing as deep as the tree goes.
    /// </summary>
    public class TreeNodeViewModel : WorkspaceViewModel
    {
        #region Attributes ( all private)

        bool _isExpanded;
        bool _isSelected;
        bool _isEnabled;
        string _icon;
        WorkspaceViewModel _contentviewModel; // Cache View Pro Node null = noch nicht geladen
        private readonly TreeNode _internalNode;
        private TreeNode _treenodeModel;

        #endregion
        #region Constructor(s)

        /// <summary>
        /// This leaves the wrapped node null, so NodeName and MappingKey throw
        /// NullReferenceException on such an instance.
        /// </summary>
        public TreeNodeViewModel()
        {

        }
        public TreeNodeViewModel(TreeNode node) 
        {
            this._treenodeModel = node;

            _isEnabled = node.IsEnabled;
             // Every node starts expanded, whatever the model says.
             this._isExpanded = true;
            _internalNode = node;
            _icon = node.Icon;

                foreach(TreeNode n in node.Children)
                {
                    this._childnodes.Add(new TreeNodeViewModel(n));
                }
        }
        #endregion // Constructor

       

        #region Public Properties

        //Specific properties for the internal code
        /// <summary>
        /// Gibt Namen der Ansicht zurück
        /// </summary>
        public string NodeName
            {
            get { return _internalNode.Name; }
            }
        /// <summary>
        /// Gibt den Mappingkey zurück (identifiert ansicht Eindeutig
        /// </summary>
        public string MappingKey
        {
            get { return _internalNode.MappingKey; }
        }
 
        #region IsExpanded
        /// <summary>
        /// Gets/sets whether the TreeViewItem 
        /// associated with this object is expanded.
        /// </summary>
        public bool isExpanded
        {
            get { return _isExpanded; }
            set
            {
                if (value != _isExpanded)
                {
                    _isExpanded = value;
                    this.OnPropertyChanged("isExpanded");
                }
            }
        }
        public string Icon
        {
            get { return _icon; }
            set
            {
                _icon = value;
                this.OnPropertyChanged("Icon");
            }
        }
        #endregion 
        #region IsSelected
        /// <summary>
        /// Gets/sets whether the TreeViewItem 
        /// associated with this object is selected.
        /// </summary>
        public bool isSelected
        {
            get { return _isSelected; }
            set
            {
                if (value != _isSelected)
                {
                    _isSelected = value;
                    this.OnPropertyChanged("isSelected");
                }
            }
        }
        #endregion
        #region IsEnabled

        /// <summary>
        /// Gets/sets whether this node is enabled.
        /// </summary>
        public bool isEnabled
        {
            get { return _isEnabled; }
            set
            {
                if (value != _isEnabled)
                {

                    _isEnabled = value;
                    this.OnPropertyChanged("isEnabled");
                    
                }
            }
        }
        #endregion
        /// <summary>
        /// first level of Children reachable
        /// </summary>
        ObservableCollection<TreeNodeViewModel> _childnodes = new ObservableCollection<TreeNodeViewModel>();
     
        /// <summary>
        /// Replacing the collection raises no PropertyChanged, so existing bindings only see
        /// changes made inside the current collection.
        /// </summary>
        public ObservableCollection<TreeNodeViewModel> Childnodes 
        { 
            get { return _childnodes; }
            set { this._childnodes = value;} 
        }
        #endregion
        /// <summary>
        /// Inhalt der zugehörigen Ansicht
        /// </summary>
        public WorkspaceViewModel ThisViewContent
        {
            get { return this._contentviewModel; }
            // BRIVOTO64_MainViewModel.CurrentTabController returns this value for the selected node.
            set { this._contentviewModel = value; this.OnPropertyChanged("ThisViewContent"); 
            }
        }
    }
}
