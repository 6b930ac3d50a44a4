using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Threading;

namespace ZalnoZo.Helpers.Datatypes
{
    /// <summary>
    /// ObservableCollection that is filled from background workers: change notifications raised on
    /// another thread are passed to the thread that created the collection (the UI thread, through
    /// its SynchronizationContext), so bound views are only touched there.
    /// </summary>
    public class SafeObservableCollection<T> : ObservableCollection<T>
    {
        private readonly SynchronizationContext _context = SynchronizationContext.Current;
        private readonly int _threadId = Thread.CurrentThread.ManagedThreadId;

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            if (_context == null || Thread.CurrentThread.ManagedThreadId == _threadId)
                base.OnCollectionChanged(e);
            else
                _context.Send(state => base.OnCollectionChanged(e), null);
        }

        protected override void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (_context == null || Thread.CurrentThread.ManagedThreadId == _threadId)
                base.OnPropertyChanged(e);
            else
                _context.Send(state => base.OnPropertyChanged(e), null);
        }
    }
}
