namespace Awesomium.Core
{
    using System.ComponentModel;

    /// <summary>
    /// Filters the navigations of a view with an ordered list of wildcard rules, and reports
    /// navigations before they start so a handler can cancel them.
    /// </summary>
    public interface INavigationInterceptor
    {
        /// <summary>
        /// Occurs before a frame starts loading; set Cancel to stop it.
        /// </summary>
        event BeginLoadingFrameEventHandler BeginLoadingFrame;

        /// <summary>
        /// Occurs before a navigation starts; set Cancel to stop it.
        /// </summary>
        event BeginNavigationEventHandler BeginNavigation;

        /// <summary>
        /// Gets or sets the rule applied to URLs that no rule matches.
        /// </summary>
        NavigationRule ImplicitRule { get; set; }

        /// <summary>
        /// Gets the filters of the <see cref="NavigationRule.Allow"/> rules, in rule order.
        /// </summary>
        string[] Whitelist { get; }

        /// <summary>
        /// Gets the filters of the <see cref="NavigationRule.Deny"/> rules, in rule order.
        /// </summary>
        string[] Blacklist { get; }

        /// <summary>
        /// Adds a rule, replaces the rule with the same filter, or merges it with the rules it
        /// covers.
        /// </summary>
        CollectionChangeAction AddRule(string filter, NavigationRule rule);

        /// <summary>
        /// Adds a rule, as <see cref="AddRule(string, NavigationRule)"/>.
        /// </summary>
        CollectionChangeAction AddRule(NavigationFilterRule filterRule);

        /// <summary>
        /// Adds several rules and returns how many were added as new rules.
        /// </summary>
        int AddRules(params NavigationFilterRule[] rules);

        /// <summary>
        /// Removes the rules whose filter matches the wildcard pattern and returns how many.
        /// </summary>
        int RemoveRules(string pattern);

        /// <summary>
        /// Removes the rules with the given action whose filter matches the wildcard pattern and
        /// returns how many.
        /// </summary>
        int RemoveRules(string pattern, NavigationRule rule);

        /// <summary>
        /// Gets the rule that applies to a URL: the rule with that exact filter, else the first
        /// rule whose filter matches, else <see cref="ImplicitRule"/>.
        /// </summary>
        NavigationRule GetRule(string url);

        /// <summary>
        /// Gets whether a rule with exactly this filter exists.
        /// </summary>
        bool Contains(string filter);
    }
}
