/*
 * Extends the framework ObservableCollection with bulk operations that raise a single Reset
 * notification instead of one event per item. InsertRange appends directly to the underlying Items
 * list and then signals Reset once, and Reload raises Reset again on demand. The added
 * constructors copy the supplied items and raise Reset during construction, when no handler can
 * yet be attached.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;

namespace ModelProject
{
    public class ObservableCollection<T> : System.Collections.ObjectModel.ObservableCollection<T>
    {
        public ObservableCollection() : base()
        {

        }

        private List<T> eventiRefresh = new List<T>();

        /// <summary>
        /// Returns without raising anything only when both eventiRefresh and the collection are
        /// empty.
        /// </summary>
        public void Reload()
        {
            if (!this.eventiRefresh.Any() && !this.Items.Any())
                return;

            base.OnCollectionChanged(new System.Collections.Specialized.NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        public void InsertRange(IEnumerable<T> items)
        {
            // CheckReentrancy throws if a CollectionChanged handler tries to change the collection
            // while more than one handler is subscribed. Items.Add skips the per-item events, so
            // observers see only the final Reset, even for an empty sequence. No PropertyChanged
            // for Count is raised.
            CheckReentrancy();
            foreach (T elemento in items)
            {
                Items.Add(elemento);
            }

            base.OnCollectionChanged(new System.Collections.Specialized.NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        public ObservableCollection(IEnumerable<T> enu)
            : base(enu)
        {
            base.OnCollectionChanged(new System.Collections.Specialized.NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        public ObservableCollection(List<T> enu)
            : base(enu)
        {
            base.OnCollectionChanged(new System.Collections.Specialized.NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }
    }
}
