/*
 * Keeps an ordered list of allow and deny navigation rules, keyed by their filter text, and
 * decides for a URL whether navigation is allowed. AddRule merges each new rule into the list: a
 * rule with the same filter text is replaced in place, and a filter already covered by a same-kind
 * rule's pattern is dropped. Same-kind rules that the new pattern covers are folded into it at the
 * earliest of their positions. GetRule resolves a URL by exact filter key first, then by the first
 * rule whose pattern matches in list order, and falls back to ImplicitRule. Changes made by
 * AddRule and RemoveRules raise CollectionChanged. The internal On methods let other code in the
 * assembly raise BeginLoadingFrame and BeginNavigation.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text.RegularExpressions;
using System.ComponentModel;
using System.Linq;
using System.Collections.Specialized;

namespace Awesomium.Core
{
    class NavigationInterceptor
        : KeyedCollection<string, NavigationFilterRule>, INavigationInterceptor, INotifyCollectionChanged, INotifyPropertyChanged, IDisposable
    {
        #region Member Fields

        /// <summary>
        /// Scratch lists passed by reference to Utilities.GetList and Utilities.ReleaseList.
        /// AddRule uses this one for the rules being absorbed and releases it in its finally block.
        /// </summary>
        List<NavigationFilterRule> tempRulesPool;
        /// <summary>
        /// Holds the one-item new-items list for the Replace event raised when rules are absorbed.
        /// AddRule releases it right after that event is raised.
        /// </summary>
        List<NavigationFilterRule> tempFiltersPool;

        #endregion

        #region Events

        event BeginLoadingFrameEventHandler BeginLoadingFrame;

        internal void OnBeginLoadingFrame(BeginLoadingFrameEventArgs e)
        {
            // The handler is copied to a local first, so an unsubscribe between the null check and
            // the call cannot leave a null delegate to invoke.
            BeginLoadingFrameEventHandler eventHandler = this.BeginLoadingFrame;
            if (eventHandler == null)
            {
                return;
            }
            eventHandler(this, e);
        }

        /// <summary>
        /// The explicit interface event forwards to the private field, so only this class can
        /// invoke or clear it.
        /// </summary>
        event BeginLoadingFrameEventHandler INavigationInterceptor.BeginLoadingFrame
        {
            add
            {
                BeginLoadingFrame += value;
            }
            remove
            {
                BeginLoadingFrame -= value;
            }
        }

        event BeginNavigationEventHandler BeginNavigation;

        internal void OnBeginNavigation(NavigationEventArgs e)
        {
            BeginNavigationEventHandler eventHandler = this.BeginNavigation;
            if (eventHandler == null)
            {
                return;
            }
            eventHandler(this, e);
        }

        event BeginNavigationEventHandler INavigationInterceptor.BeginNavigation
        {
            add
            {
                BeginNavigation += value;
            }
            remove
            {
                BeginNavigation -= value;
            }
        }

        event NotifyCollectionChangedEventHandler CollectionChanged;

        void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            NotifyCollectionChangedEventHandler eventHandler = this.CollectionChanged;
            if (eventHandler == null)
            {
                return;
            }
            eventHandler(this, e);
        }

        event NotifyCollectionChangedEventHandler INotifyCollectionChanged.CollectionChanged
        {
            add
            {
                CollectionChanged += value;
            }
            remove
            {
                CollectionChanged -= value;
            }
        }

        event PropertyChangedEventHandler PropertyChanged;

        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged
        {
            add
            {
                PropertyChanged += value;
            }
            remove
            {
                PropertyChanged -= value;
            }
        }
        
        protected virtual void RaisePropertyChanged(string propertyName)
        {
            OnPropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        protected virtual void OnPropertyChanged(Object sender, PropertyChangedEventArgs e)
        {
            if (PropertyChanged != null)
                PropertyChanged(sender, e);
        }
        #endregion

        /// <summary>
        /// Lists the filter text of every Allow rule. A rule whose Rule is neither Allow nor Deny
        /// appears in neither this list nor Blacklist.
        /// </summary>
        public string[] Whitelist
        {
            get
            {
                // The result is a snapshot in rule order.
                return this.Where(delegate(NavigationFilterRule a)
                {
                    return a.Rule == NavigationRule.Allow;
                }).Select(delegate(NavigationFilterRule a)
                    {
                        return a.Filter;
                    }).ToArray<String>();
	        }
        }

        public string[] Blacklist
        {
            get
            {
                return this.Where(delegate(NavigationFilterRule a)
                {
                    return a.Rule == NavigationRule.Deny;
                }).Select(delegate(NavigationFilterRule a)
                {
                    return a.Filter;
                }).ToArray<String>();
	        } 
        }

        /// <summary>
        /// Returned by GetRule when no rule matches the URL.
        /// </summary>
        public NavigationRule ImplicitRule { get; set; }

        /// <summary>
        /// Rules are keyed by their filter text, so Contains(string) and this[string] do exact text
        /// lookups. Two rules with the same filter cannot coexist.
        /// </summary>
        protected override string GetKeyForItem(NavigationFilterRule item)
        {
            return item.Filter;
        }

        public System.ComponentModel.CollectionChangeAction AddRule(string filter, NavigationRule rule)
        {
            NavigationFilterRule item = new NavigationFilterRule(filter, rule);
            bool replaced = false;
            // A rule with the same filter text is overwritten in place at its index, whatever its
            // previous kind. SetItem keeps the key lookup in step.
            if (this.Contains(filter))
            {
                NavigationFilterRule navigationFilterRule = this[filter];
                int index = base.IndexOf(navigationFilterRule);
                SetItem(index, item);
                List<NavigationFilterRule> newItems = (from x in new NavigationFilterRule[]
                {
                    item
                }
                select x).ToList<NavigationFilterRule>();
                // The Replace event carries the new rule, the old rule and their shared index.
                NotifyCollectionChangedEventArgs e = new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Replace, newItems, (from x in new NavigationFilterRule[]
                {
                    navigationFilterRule
                }
                select x).ToList<NavigationFilterRule>(), index);
                OnCollectionChanged(e);
                replaced = true;
            }
            // The coverage check runs only when nothing was replaced. If an existing rule of the
            // same kind has a pattern that matches the new filter's text, the new rule adds
            // nothing. AddRule then returns Remove without changing the list or raising an event.
            if (!replaced)
            {
                using (IEnumerator<NavigationFilterRule> enumerator = this.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        NavigationFilterRule current = enumerator.Current;
                        if (current.FilterPattern.IsMatch(filter) && current.Rule == rule)
                        {
                            return System.ComponentModel.CollectionChangeAction.Remove;
                        }
                    }
                }
            }
            List<NavigationFilterRule> newList = Utilities.GetList<NavigationFilterRule>(ref this.tempRulesPool);
            try
            {
                using (IEnumerator<NavigationFilterRule> enumerator = this.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        NavigationFilterRule current = enumerator.Current;
                        // This check runs in the opposite direction: existing same-kind rules
                        // whose filter text the new rule's pattern matches are collected for
                        // absorption. Rules of the other kind are left alone, so a narrower Deny
                        // placed before a new Allow still wins in GetRule's first-match scan.
                        if (current.Rule == rule && item.FilterPattern.IsMatch(current.Filter) && current != item)
                        {
                            newList.Add(current);
                        }
                    }
                }
                if (newList.Count > 0)
                {
                    // The absorbed rules were collected in list order, so the first one holds the
                    // earliest position of them all.
                    int index = base.IndexOf(newList[0]);
                    foreach (NavigationFilterRule value in newList)
                    {
                        // The absorbed rules are removed before the new rule is inserted. The new
                        // rule takes the first removed rule's position, so an address that one of
                        // them matched first still gets the same first-match result.
                        base.Remove(value);
                    }
                    // After a replacement the new rule is already in the list, so only the
                    // absorbed rules are removed.
                    if (!replaced)
                    {
                        base.Insert(index, item);
                    }
                    List<NavigationFilterRule> addedItems = Utilities.GetList<NavigationFilterRule>(ref this.tempFiltersPool);
                    addedItems.Add(item);
                    // This Replace event has no index, because the absorbed rules may have come
                    // from scattered positions. It lists all of them as the old items.
                    OnCollectionChanged(new System.Collections.Specialized.NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Replace, addedItems, newList));
                    Utilities.ReleaseList<NavigationFilterRule>(addedItems, ref this.tempFiltersPool);
                    return System.ComponentModel.CollectionChangeAction.Refresh;
                }
                if (!replaced)
                {
                    // A rule that neither replaces nor absorbs anything is appended. It is
                    // therefore checked after every existing rule in GetRule.
                    base.Add(item);
                    OnCollectionChanged(new System.Collections.Specialized.NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, item, this.IndexOf(item)));
                    return System.ComponentModel.CollectionChangeAction.Add;
                }
                // This is reached only after a replacement that absorbed nothing.
                return System.ComponentModel.CollectionChangeAction.Refresh;
            }
            finally
            {
                // The scratch list is released even if a handler throws.
                Utilities.ReleaseList<NavigationFilterRule>(newList, ref this.tempRulesPool);
            }
        }

        /// <summary>
        /// Only the filter and kind are copied, so the instance passed in is not the one stored.
        /// </summary>
        public System.ComponentModel.CollectionChangeAction AddRule(NavigationFilterRule filterRule)
        {
            return AddRule(filterRule.Filter, filterRule.Rule);
        }

        /// <summary>
        /// Counts only the rules appended as new entries; Refresh and Remove results count as zero.
        /// For example, three rules where one is appended, one replaces an existing filter and one
        /// is already covered return 1.
        /// </summary>
        public int AddRules(params NavigationFilterRule[] rules)
        {
            int added = 0;
            for (int i = 0; i < rules.Length; i++)
            {
                NavigationFilterRule navigationFilterRule = rules[i];
                System.ComponentModel.CollectionChangeAction collectionChangeAction = AddRule(navigationFilterRule.Filter, navigationFilterRule.Rule);
                if (collectionChangeAction == System.ComponentModel.CollectionChangeAction.Refresh)
                {
                    continue;
                }
                else if (collectionChangeAction != System.ComponentModel.CollectionChangeAction.Add)
                {
                    continue;
                }
                else
                    added++;
            }
            return added;
        }
        
        /// <summary>
        /// The wildcard is matched against each rule's filter text, not against URLs, and ignores
        /// case. The matches are copied to an array first, so removing them does not disturb the
        /// enumeration.
        /// </summary>
        public int RemoveRules(string pattern)
        {
            NavigationFilterRule[] array;
            var removeFilter=new Wildcard(pattern, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Compiled | RegexOptions.IgnorePatternWhitespace);
            {
                array = (from fr in this
                         where removeFilter.IsMatch(fr.Filter)
                         select fr).ToArray<NavigationFilterRule>();
            }
            int num = array.Count<NavigationFilterRule>();
            if (num == 0)
            {
                return 0;
            }
            foreach (NavigationFilterRule item in array)
            {
                // The index is taken before removal, so the Remove event reports where the rule
                // was.
                int index = base.IndexOf(item);
                base.Remove(item);
                OnCollectionChanged(new System.Collections.Specialized.NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, item, index));
            }
            return num;
        }

        /// <summary>
        /// Works like the overload above, but removes only the matching rules of the given kind.
        /// </summary>
        public int RemoveRules(string pattern, NavigationRule rule)
        {
            var removeFilter = new Wildcard(pattern, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Compiled | RegexOptions.IgnorePatternWhitespace);
            NavigationFilterRule[] array;
            {
                
                array = (from fr in this
                         where removeFilter.IsMatch(fr.Filter) && fr.Rule == rule
                         select fr).ToArray<NavigationFilterRule>();
            }
            int num = array.Count<NavigationFilterRule>();
            if (num == 0)
            {
                return 0;
            }
            foreach (NavigationFilterRule item in array)
            {
                int index = base.IndexOf(item);
                base.Remove(item);
                OnCollectionChanged(new System.Collections.Specialized.NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, item, index));
            }
            return num;
        }

        public NavigationRule GetRule(string url)
        {
            // A rule whose filter text equals the URL exactly wins, even when an earlier rule's
            // pattern would also match.
            if (Contains(url))
            {
                return this[url].Rule;
            }
            Wildcard wildcard = new Wildcard(url, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Compiled | RegexOptions.IgnorePatternWhitespace);
            using (IEnumerator<NavigationFilterRule> enumerator = this.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    NavigationFilterRule navigationFilterRule = enumerator.Current;
                    // Rules are tried in list order and the first matching Allow or Deny decides.
                    // A matching rule with any other Rule value is passed over, and scanning
                    // continues.
                    if (navigationFilterRule.FilterPattern.IsMatch(url))
                    {
                        if (navigationFilterRule.Rule == NavigationRule.Deny)
                        {
                            return NavigationRule.Deny;
                        }
                        if (navigationFilterRule.Rule == NavigationRule.Allow)
                        {
                            return NavigationRule.Allow;
                        }
                    }
                }
            }
            return ImplicitRule;
        }

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Empties the rules through base.Clear, which raises no CollectionChanged here, and then
        /// drops every subscriber of all four events.
        /// </summary>
        void Dispose(bool disposing)
        {
            if (disposing)
            {
                base.Clear();
                BeginLoadingFrame = null;
                BeginNavigation = null;
                PropertyChanged = null;
                CollectionChanged = null;
            }
        }

        public NavigationInterceptor()
        {
            
        }

        /// <summary>
        /// Forwards to the keyed lookup, so this tests for an exact filter text, not a pattern
        /// match.
        /// </summary>
        bool INavigationInterceptor.Contains(string key)
        {
            return Contains(key);
        }
    }
}
