using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace ObraLix.Models
{
    /// <summary>
    /// One group of a grouped ListView: its items and the Key shown in the group header.
    /// </summary>
    public class Grouping<TKey, TItem> : ObservableCollection<TItem>
    {
        public Grouping(TKey key, IEnumerable<TItem> items) : base(items)
        {
            Key = key;
        }

        public TKey Key { get; }

        /// <summary>
        /// The first letter of the key, for the list's jump index.
        /// </summary>
        public string InitialKey => string.IsNullOrEmpty(Key?.ToString()) ? string.Empty : Key.ToString().Substring(0, 1).ToUpperInvariant();
    }
}
