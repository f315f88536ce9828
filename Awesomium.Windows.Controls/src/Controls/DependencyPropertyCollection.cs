/*
 * Holds dependency properties keyed by their Name, and both AddRange overloads skip any property
 * whose name is already present, so the first property added under a name is the one kept.
 */
using System.Collections.ObjectModel;
using System.Windows;

namespace Awesomium.Windows.Controls
{
    internal class DependencyPropertyCollection : KeyedCollection<string, DependencyProperty> 
    {
        public void AddRange(DependencyProperty[] dps)
        { 
            foreach (var dp in dps)
                if (!Contains(dp.Name))
                    Add(dp);
        }

        public void AddRange(DependencyPropertyCollection dps)
        {
            foreach (var dp in dps)
                if (!Contains(dp.Name))
                    Add(dp);
        }

        /// <summary>
        /// Keying by Name alone means same-named properties declared by different owner types
        /// collide and only one is stored.
        /// </summary>
        protected override string GetKeyForItem(DependencyProperty item)
        {
            return item.Name;
        }
    }
}
