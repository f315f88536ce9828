using System.ComponentModel;
using System.Text.RegularExpressions;
using Awesomium.Core;
using Xunit;

namespace Tests.Core
{
    public class NavigationRulesTests
    {
        [Fact]
        public void WildcardMatchesWholeTextWithStarAndQuestionMark()
        {
            // "*" takes any run and "?" exactly one character, the dot is literal, and the whole
            // text must match. So "xa1.txt" fails at its start, "a1.tt" has nothing for "?", and
            // "a1Xtxt" has no dot.
            var wildcard = new Wildcard("a*.t?t", RegexOptions.IgnoreCase);

            Assert.Matches(wildcard, "a1.txt");
            Assert.Matches(wildcard, "A.TXT");
            Assert.DoesNotMatch(wildcard, "xa1.txt");
            Assert.DoesNotMatch(wildcard, "a1.tt");
            Assert.DoesNotMatch(wildcard, "a1Xtxt");
        }

        [Fact]
        public void FilterRulesAreEqualIgnoringCaseOfTheFilter()
        {
            // Equality and the hash ignore the filter's case but not its rule, so Deny and Allow
            // on one filter stay distinct.
            var rule = new NavigationFilterRule("http://A.com/*", NavigationRule.Deny);

            Assert.True(rule == new NavigationFilterRule("http://a.com/*", NavigationRule.Deny));
            Assert.Equal(rule.GetHashCode(), new NavigationFilterRule("http://a.com/*", NavigationRule.Deny).GetHashCode());
            Assert.False(rule == new NavigationFilterRule("http://a.com/*", NavigationRule.Allow));
            Assert.Matches(rule.FilterPattern, "http://a.com/page");
        }

        [Fact]
        public void GetRuleTakesAnExactFilterThenTheFirstMatchThenTheImplicitRule()
        {
            var interceptor = new NavigationInterceptor { ImplicitRule = NavigationRule.Allow };
            interceptor.AddRule("http://a.com/*", NavigationRule.Deny);
            interceptor.AddRule("http://a.com/open", NavigationRule.Allow);
            interceptor.AddRule("https://*", NavigationRule.Deny);

            Assert.Equal(NavigationRule.Deny, interceptor.GetRule("http://a.com/page"));
            Assert.Equal(NavigationRule.Allow, interceptor.GetRule("http://a.com/open"));
            Assert.Equal(NavigationRule.Deny, interceptor.GetRule("https://b.com/"));
            Assert.Equal(NavigationRule.Allow, interceptor.GetRule("http://b.com/"));
            interceptor.ImplicitRule = NavigationRule.Deny;
            Assert.Equal(NavigationRule.Deny, interceptor.GetRule("ftp://b.com/"));
        }

        [Fact]
        public void AddRuleSkipsCoveredFiltersAndAbsorbsNarrowerOnes()
        {
            var interceptor = new NavigationInterceptor();

            Assert.Equal(CollectionChangeAction.Add, interceptor.AddRule("http://a.example.com/*", NavigationRule.Allow));
            Assert.Equal(CollectionChangeAction.Add, interceptor.AddRule("http://b.example.com/*", NavigationRule.Deny));
            // A wider filter with the same rule absorbs the narrower one and answers Refresh. The
            // Deny filter sits in the other list and stays.
            Assert.Equal(CollectionChangeAction.Refresh, interceptor.AddRule("http://*.example.com/*", NavigationRule.Allow));
            Assert.Equal(new[] { "http://*.example.com/*" }, interceptor.Whitelist);
            Assert.Equal(new[] { "http://b.example.com/*" }, interceptor.Blacklist);

            // A filter an existing whitelist entry already covers is not added and answers Remove,
            // so the count stays at 2.
            Assert.Equal(CollectionChangeAction.Remove, interceptor.AddRule("http://c.example.com/*", NavigationRule.Allow));
            Assert.Equal(2, interceptor.Count);

            // Given a rule, only that list is searched, so the Deny entry survives. Without one,
            // both lists are.
            Assert.Equal(0, interceptor.RemoveRules("http://b*", NavigationRule.Allow));
            Assert.Equal(1, interceptor.RemoveRules("http://b*"));
            Assert.Empty(interceptor.Blacklist);
        }

        [Fact]
        public void AnAbsorbingRuleTakesThePlaceOfTheRulesItAbsorbs()
        {
            var interceptor = new NavigationInterceptor();
            interceptor.AddRule("http://a.example.com/*", NavigationRule.Allow);
            interceptor.AddRule("http://*.com/*", NavigationRule.Deny);

            Assert.Equal(CollectionChangeAction.Refresh, interceptor.AddRule("http://*.example.com/*", NavigationRule.Allow));
            Assert.Equal(NavigationRule.Allow, interceptor.GetRule("http://a.example.com/page"));
            Assert.Equal(NavigationRule.Deny, interceptor.GetRule("http://b.com/"));
        }
    }
}
