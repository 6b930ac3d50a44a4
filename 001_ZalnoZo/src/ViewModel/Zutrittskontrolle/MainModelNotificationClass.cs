namespace ZalnoZo.ViewModel.Zutrittskontrolle
{
    using System;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Linq.Expressions;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Basisklasse für Benachrichtigungen über Eigenschafts-, Collection- und Listenänderungen
    /// </summary>
    public class MainModelNotificationClass : INotifyPropertyChanged
    {
        #region PROPERTYCHANGED
        /// <summary>
        /// ICollection wurde geändert
        /// </summary>
        public event NotifyCollectionChangedEventHandler CollectionChanged;
        public event ListChangedEventHandler ListChanged;

        /// <summary>
        /// PropertyChanged was raised
        /// </summary>
        public event PropertyChangedEventHandler PropertyChangedNotyFy;

        /// <summary>
        /// PropertyChanged was raised
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Eine Methode um eine Propertychanged-Event anzuhängen
        /// </summary>
        /// <param name="info">Event-Information</param>
        public void NotifyPropertyChanged(string info)
        {
            if (this.PropertyChangedNotyFy != null)
            {
                // Raises only PropertyChangedNotyFy, not the INotifyPropertyChanged event, so WPF
                // bindings do not see this notification.
                this.PropertyChangedNotyFy(this, new PropertyChangedEventArgs(info));
            }
        }

        /// <summary>
        /// Methode mit dessen man INotifyPropertyChanged mitteilt, dass sich ein Wert geändert hat
        /// </summary>
        /// <param name="propertyName">Der Feldname bzgl. der Propertychanged-Ausführung</param>
        protected void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void OnPropertyChanged<TResult>(Expression<Func<TResult>> propertyExpression)
        {
            // The lambda body must be a direct member access such as () => Name; anything else
            // throws an InvalidCastException on the cast.
            this.OnPropertyChanged(((MemberExpression)propertyExpression.Body).Member.Name);
        }

        protected void OnCollectionChanged(string propertyName)
        {
            if (this.CollectionChanged != null)
                this.CollectionChanged(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        protected void OnListItemChangeChanged(string propertyName, ListChangedType listchange, int index)
        {
            if (this.ListChanged != null)
                this.ListChanged(this, new ListChangedEventArgs(listchange, index));
        }

        #endregion
    }
}
