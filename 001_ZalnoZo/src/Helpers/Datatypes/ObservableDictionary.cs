/*
 * Wraps a private Dictionary and passes reads straight through, while each Add or indexer set
 * first changes the dictionary and then calls OnChanged, which raises a collection Reset and
 * property changes for the count and the indexer.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;

namespace ZalnoZo.Helpers.Datatypes
{
    /// <summary>
    /// Dictionary that tells bindings about changes: every Add or indexer set raises
    /// CollectionChanged (Reset) and PropertyChanged for "Count" and "Item[]", so bindings to
    /// entries such as [0] refresh.
    /// </summary>
    public class ObservableDictionary<TKey, TValue> : IEnumerable<KeyValuePair<TKey, TValue>>, INotifyCollectionChanged, INotifyPropertyChanged
    {
        private readonly Dictionary<TKey, TValue> _dictionary = new Dictionary<TKey, TValue>();

        public event NotifyCollectionChangedEventHandler CollectionChanged;
        public event PropertyChangedEventHandler PropertyChanged;

        public int Count
        {
            get { return _dictionary.Count; }
        }

        public TValue this[TKey key]
        {
            get { return _dictionary[key]; }
            set
            {
                _dictionary[key] = value;
                // Also fires when an existing key is overwritten, even though Count stays the
                // same.
                OnChanged();
            }
        }

        public void Add(TKey key, TValue value)
        {
            // Dictionary.Add throws ArgumentException on a duplicate key before this line, so no
            // event is raised then.
            _dictionary.Add(key, value);
            OnChanged();
        }

        public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator()
        {
            return _dictionary.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        private void OnChanged()
        {
            // Reset carries no item details, so listeners must read the whole dictionary again.
            if (CollectionChanged != null)
                CollectionChanged(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs("Count"));
                // "Item[]" is the name WPF bindings use for an indexer, so every [key] binding
                // refreshes.
                PropertyChanged(this, new PropertyChangedEventArgs("Item[]"));
            }
        }
    }
}
