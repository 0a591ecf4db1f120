using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Dalnonia.SICom.Domain.Core.Entities
{
    /// <summary>
    /// Collection of a self-tracking entity: an item stands in it once, and Clear removes the
    /// items one by one so that the owner's fix-up sees each removal.
    /// </summary>
    public class TrackableCollection<T> : ObservableCollection<T>
    {
        protected override void ClearItems()
        {
            new List<T>(this).ForEach(t => Remove(t));
        }

        protected override void InsertItem(int index, T item)
        {
            if (!this.Contains(item))
            {
                base.InsertItem(index, item);
            }
        }
    }
}
