using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;

namespace ZalnoZo.Helpers.Datatypes
{
    /// <summary>
    /// ObservableCollection that sorts itself in place (with Move), so a bound view follows the
    /// new order. The constructor copies the given items: sorting leaves the source's order alone.
    /// </summary>
    public class SortableObservableCollection<T> : ObservableCollection<T>
    {
        public SortableObservableCollection()
        {
        }

        public SortableObservableCollection(IEnumerable<T> collection)
            : base(collection)
        {
        }

        public void Sort<TKey>(Func<T, TKey> keySelector, ListSortDirection direction)
        {
            List<T> sortiert = (direction == ListSortDirection.Ascending
                ? this.OrderBy(keySelector)
                : this.OrderByDescending(keySelector)).ToList();

            for (int i = 0; i < sortiert.Count; i++)
            {
                int alt = this.IndexOf(sortiert[i]);
                if (alt != i)
                    this.Move(alt, i);
            }
        }
    }
}
