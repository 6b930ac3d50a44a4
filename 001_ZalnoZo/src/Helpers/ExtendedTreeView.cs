/*
 * Exposes the TreeView's read-only SelectedItem through a settable dependency property,
 * SelectedItem_, so the selection can take part in bindings. Each non-null selection is copied
 * into that property when SelectedItemChanged fires. Writing SelectedItem_ from outside does not
 * change which node the tree selects.
 */
using System.Windows;
using System.Windows.Controls;

namespace ZalnoZo.Helpers
{
    public class ExtendedTreeView : TreeView
    {
        #region Custom Event/Property/Method

        // Using a DependencyProperty as the backing store for SelectedItem_.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty SelectedItem_Property =
            DependencyProperty.Register("SelectedItem_", typeof(object), typeof(ExtendedTreeView), new UIPropertyMetadata(null));

        public object SelectedItem_ { get {return this.GetValue(SelectedItem_Property); } set{this.SetValue(SelectedItem_Property,value); } }

        #endregion

        public ExtendedTreeView()
        {
            this.SelectedItemChanged += new RoutedPropertyChangedEventHandler<object>(OnSelectedItemChanged);
        }

        void OnSelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // If the selection becomes null, SelectedItem_ keeps its last value instead of being
            // cleared.
            if (this.SelectedItem != null) {
                this.SetValue(SelectedItem_Property,this.SelectedItem);            
            }
        }
    }
}
