using System;

namespace Awesomium.Core
{
	/// <summary>
	/// Contains information about a navigation filter rule.
	/// </summary>
	public struct NavigationFilterRule
	{
        #region Fields

        /// <summary>
        /// IgnoreCase keeps matching in line with equality, which also ignores case in the filter.
        /// Compiled makes each constructed rule pay a one-time compile cost in exchange for faster
        /// matching.
        /// </summary>
        internal const System.Text.RegularExpressions.RegexOptions WildcardOptions = System.Text.RegularExpressions.RegexOptions.IgnoreCase
            | System.Text.RegularExpressions.RegexOptions.Multiline | System.Text.RegularExpressions.RegexOptions.Compiled
            | System.Text.RegularExpressions.RegexOptions.IgnorePatternWhitespace;

	    /// <summary>
	    /// The URI filter wildcard pattern.
	    /// </summary>
	    private string filter;

        /// <summary>
        /// The navigation rule to apply to the filtered URIs.
        /// </summary>
	    private NavigationRule rule;
	    
        /// <summary>
	    /// The compiled wildcard pattern.
	    /// </summary>
        private Wildcard filterPattern;

	    #endregion Fields

        #region Constructors

        /// <summary>
	    /// Intializes a new instance of <see cref="NavigationFilterRule"/>.
	    /// </summary>
	    /// <param name="filter">
	    /// The URI filter wildcard pattern. You can use the '?' and '*' wildcard characters.
	    /// </param>
	    /// <param name="rule">
	    /// The navigation rule to apply to the filtered URIs.
	    /// </param>
	    public NavigationFilterRule(string filter, NavigationRule rule)
	    {
	        // Only this constructor builds the matcher. A default(NavigationFilterRule) leaves
	        // Filter null and FilterPattern null, with Rule at its default value.
	        this.filter = filter;
	        this.rule = rule;

            // Compile the filter into a wildcard pattern matcher.
	        this.filterPattern = new Wildcard(filter, WildcardOptions);
	    }

        #endregion Constructors

	    /// <summary>
	    /// Must stay consistent with ==. The filter is hashed with OrdinalIgnoreCase, so "A*" and
	    /// "a*" under the same rule give the same hash. A null filter contributes 0.
	    /// </summary>
	    public override int GetHashCode()
	    {
	        return (this.filter == null ? 0 : StringComparer.OrdinalIgnoreCase.GetHashCode(this.filter))
                   ^ this.rule.GetHashCode();
	    }

	    /// <summary>
	    /// A null argument or a boxed value of any other type returns false. Otherwise the
	    /// comparison is delegated to == after unboxing.
	    /// </summary>
	    public override bool Equals(object obj)
	    {
	        return obj is NavigationFilterRule
                   && this == (NavigationFilterRule) obj;
	    }

	    /// <summary>
        /// Gets the URI filter wildcard pattern. You can use the '?' and '*' wildcard characters.
        /// </summary>
        public string Filter
        {
            get { return this.filter; }
        }

        /// <summary>
        /// Gets the navigation rule to apply to the filtered URIs.
        /// </summary>
        public NavigationRule Rule
        {
            get { return this.rule; }
        }

        /// <summary>
        /// This is not part of equality because it is derived from the filter. Two equal rules
        /// whose filters differ only in case hold separate matchers, which behave alike under
        /// IgnoreCase.
        /// </summary>
        internal Wildcard FilterPattern
        {
            get { return this.filterPattern; }
        }

        /// <summary>
        /// Returns whether two specified <see cref="NavigationFilterRule"/> instances are equal.
        /// </summary>
        /// <param name="nvf1">
        /// The first <see cref="NavigationFilterRule"/>.
        /// </param>
        /// <param name="nvf2">
        /// The second <see cref="NavigationFilterRule"/>.
        /// </param>
        /// <returns>
        /// True if the instances are equal, false if they are not.
        /// </returns>
        public static bool operator ==(NavigationFilterRule nvf1, NavigationFilterRule nvf2)
        {
            // We need to specify both in order to eliminate recursion.
            if(Object.ReferenceEquals(nvf1, null))
                return Object.ReferenceEquals(nvf2, null);

            if(Object.ReferenceEquals(nvf2, null))
                return Object.ReferenceEquals(nvf1, null);

            // Compare filter and rule.
            if(String.Equals(nvf1.Filter, nvf2.Filter, StringComparison.OrdinalIgnoreCase))
                return nvf1.Rule == nvf2.Rule;
            
            // Not equal.
            return false;

        }

        /// <summary>
        /// Returns whether two specified <see cref="NavigationFilterRule"/> instances are not equal.
        /// </summary>
        /// <param name="nvf1">
        /// The first <see cref="NavigationFilterRule"/>.
        /// </param>
        /// <param name="nvf2">
        /// The second <see cref="NavigationFilterRule"/>.
        /// </param>
        /// <returns>
        /// True if the instances are not equal, false if they are.
        /// </returns>
        public static bool operator !=(NavigationFilterRule nvf1, NavigationFilterRule nvf2)
        {
            return !(nvf1 == nvf2);
        }
	}
}
