using System;
using Awesomium.Core;
using Xunit;

namespace Tests.Core
{
    public class WebURLTests
    {
        [Fact]
        public void CreateParsesAbsoluteRelativeAndEmptyText()
        {
            // Empty text, and a base with no relative part, both give the shared Blank instance
            // rather than a new URL.
            Assert.Same(WebURL.Blank, WebURL.Create(""));
            Assert.Same(WebURL.Blank, WebURL.Create(new Uri("http://a.com/"), null));

            WebURL absolute = WebURL.Create("http://a.com/x?q=1#top");
            Assert.False(absolute.HasErrors);
            Assert.Equal("http://a.com/x?q=1#top", absolute.ToString());
            Assert.Equal("a.com", absolute.Host);

            // Text without a scheme is taken as an http address.
            WebURL hostOnly = WebURL.Create("example.com/path");
            Assert.False(hostOnly.HasErrors);
            Assert.Equal("http://example.com/path", hostOnly.ToString());

            // The relative name replaces the base's last segment: /dir/page.html becomes
            // /dir/other.html.
            WebURL resolved = WebURL.Create(new Uri("http://a.com/dir/page.html"), "other.html");
            Assert.Equal("http://a.com/dir/other.html", resolved.ToString());
        }

        [Fact]
        public void EqualityHonoursFragmentsStringsAndErrors()
        {
            WebURL url = WebURL.Create("http://a.com/x#one");

            // Equality, also against a plain string, counts the fragment. Null and "" equal no
            // URL.
            Assert.True(url == WebURL.Create("http://a.com/x#one"));
            Assert.True(url.Equals("http://a.com/x#one"));
            Assert.False(url == WebURL.Create("http://a.com/x#two"));
            Assert.False(url.Equals(null));
            Assert.False(url.Equals(""));
            Assert.Equal(url.GetHashCode(), WebURL.Create("http://a.com/x#one").GetHashCode());
        }
    }
}
