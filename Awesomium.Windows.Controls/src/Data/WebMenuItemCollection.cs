/*
 * Read-only list of menu items that hands WPF one prebuilt view, grouped by OptionGroup and
 * showing only Option items, so every control bound to it shares that one filtered, grouped view.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Data;
using Awesomium.Core;

namespace Awesomium.Windows.Data
{
    internal class WebMenuItemCollection : ReadOnlyCollection<WebMenuItem>, ICollectionViewFactory
    {
        private ListCollectionView view;

        internal WebMenuItemCollection(IList<WebMenuItem> list)
            : base(list)
        {
            view = new ListCollectionView(this);
            view.GroupDescriptions.Add(new PropertyGroupDescription("OptionGroup"));

            // Items of any other type stay in the list but are hidden from the view.
            view.Filter += c => ((WebMenuItem)c).Type == WebMenuItemType.Option;
        }

        ICollectionView ICollectionViewFactory.CreateView()
        {
            return view;
        }
    }
}
