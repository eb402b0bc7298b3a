using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;

namespace BridgeBaron.Helpers
{
    /// <summary>
    /// The items of a source collection that pass Filter (all of them when Filter is null). It is
    /// refilled when the source changes, when Filter is set and on Refilter.
    /// </summary>
    public class FilteredObservableCollection<T> : ObservableCollection<T>
    {
        private readonly ObservableCollection<T> _source;
        private Func<T, bool> _filter;

        public FilteredObservableCollection(ObservableCollection<T> source, Func<T, bool> filter = null)
        {
            _source = source;
            _filter = filter;
            _source.CollectionChanged += OnSourceChanged;
            Refilter();
        }

        public Func<T, bool> Filter
        {
            get { return _filter; }
            set { _filter = value; Refilter(); }
        }

        public void Refilter()
        {
            Clear();
            foreach (T item in _source)
                if (_filter == null || _filter(item))
                    Add(item);
        }

        private void OnSourceChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            Refilter();
        }
    }
}
