using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using Awesomium.Core;
using Awesomium.Core.Data;
using Xunit;

namespace Tests.Core
{
    [Collection("WebCore")]
    public class WebViewTests
    {
        private class PageSource : DataSource
        {
            private readonly string title;
            public readonly List<string> Paths = new List<string>();

            public PageSource(string title)
            {
                this.title = title;
            }

            protected override void OnRequest(DataSourceRequest request)
            {
                Paths.Add(request.Path.TrimStart('/'));
                // A null title makes every request fail, which must fail the whole load.
                if (title == null)
                {
                    SendRequestFailed(request);
                    return;
                }

                byte[] page = Encoding.UTF8.GetBytes("<html><title>" + title + "</title></html>");
                // The page bytes live only for the SendResponse call and are freed right after it,
                // so the response has to be taken within that call.
                IntPtr buffer = Marshal.AllocHGlobal(page.Length);
                try
                {
                    Marshal.Copy(page, 0, buffer, page.Length);
                    SendResponse(request, new DataSourceResponse { Buffer = buffer, Size = (uint)page.Length, MimeType = "text/html" });
                }
                finally
                {
                    Marshal.FreeHGlobal(buffer);
                }
            }
        }

        private class OwnSurface : ISurface
        {
            public string Size;
            public int Paints, Pixel;

            public void Initialize(IWebView view, int width, int height) { Size = width + "x" + height; }
            /// <summary>
            /// Reads the first 4 bytes of the source as one pixel; -1 means all bits set, i.e.
            /// opaque white.
            /// </summary>
            public void Paint(IntPtr srcBuffer, int srcRowSpan, AweRect srcRect, AweRect destRect) { Paints++; Pixel = Marshal.ReadInt32(srcBuffer); }
            public void Scroll(int dx, int dy, AweRect clipRect) { }
            public void Dispose() { }
        }

        private static List<string> Record(WebView view)
        {
            var events = new List<string>();
            view.LoadingFrame += (s, e) => events.Add("loading");
            view.PropertyChanged += (s, e) => { if (e.PropertyName == "Title") events.Add("title"); };
            view.DocumentReady += (s, e) => events.Add("ready");
            view.LoadingFrameComplete += (s, e) => events.Add("complete");
            // The label tells a failure that carries an error code from one that does not. Tests
            // wait for "failed with code".
            view.LoadingFrameFailed += (s, e) => events.Add("failed " + (e.ErrorCode == NetError.None ? "without code" : "with code"));
            return events;
        }

        private static void Load(WebView view, Uri url)
        {
            view.Source = url;
            CoreHost.UpdateUntil(() => !view.IsLoading);
            // One more update after loading ends, so the events that arrive with the end of the
            // load are in before the caller checks them.
            WebCore.Update();
        }

        [Fact]
        public void FilePageLoadsWithEventsInOrderAndAMissingFileFails()
        {
            Uri page = CoreHost.TempPage("First page");

            CoreHost.Run(() =>
            {
                WebView view = WebCore.CreateWebView(64, 48);
                List<string> events = Record(view);

                view.Source = page;
                // The view reports loading as soon as Source is set, before any update has run.
                Assert.True(view.IsLoading);
                CoreHost.UpdateUntil(() => !view.IsLoading);
                Assert.Equal(page, view.Source);
                Assert.Equal("First page", view.Title);
                Assert.Equal(new[] { "loading", "title", "ready", "complete" }, events);

                events.Clear();
                view.Source = new Uri(page.LocalPath + ".missing");
                // A missing file fails with an error code and never reaches "complete".
                CoreHost.UpdateUntil(() => events.Contains("failed with code"));
                Assert.DoesNotContain("complete", events);
            });
        }

        [Fact]
        public void DataSourcesAnswerTheirHostsAndAFailedRequestFailsTheLoad()
        {
            CoreHost.Run(() =>
            {
                WebSession session = WebCore.CreateWebSession(WebPreferences.Default);
                PageSource one = new PageSource("One"), two = new PageSource("Two"), broken = new PageSource(null);
                session.AddDataSource("one", one);
                session.AddDataSource("two", two);
                session.AddDataSource("broken", broken);
                WebView view = WebCore.CreateWebView(32, 32, session);
                List<string> events = Record(view);

                Load(view, new Uri("asset://two/dir/index.html"));
                Assert.Equal("Two", view.Title);
                // Only the source registered for the URL's host is asked.
                Assert.Equal(new[] { "dir/index.html" }, two.Paths);
                Assert.Empty(one.Paths);
                Assert.Equal(new[] { "loading", "title", "ready", "complete" }, events);

                events.Clear();
                view.Source = new Uri("asset://broken/page.html");
                CoreHost.UpdateUntil(() => events.Contains("failed with code"));
                Assert.Equal(new[] { "page.html" }, broken.Paths);
            });
        }

        [Fact]
        public void HistoryGoesBackAndForwardReloadsAndACancelledLoadStops()
        {
            Uri first = CoreHost.TempPage("First"), second = CoreHost.TempPage("Second"), third = CoreHost.TempPage("Third");

            CoreHost.Run(() =>
            {
                WebView view = WebCore.CreateWebView(32, 32);
                Load(view, first);
                Assert.False(view.CanGoBack());
                Load(view, second);
                Assert.True(view.CanGoBack());
                Assert.False(view.CanGoForward());

                view.GoBack();
                CoreHost.UpdateUntil(() => view.Title == "First");
                Assert.Equal(first, view.Source);
                Assert.True(view.CanGoForward());
                view.GoForward();
                CoreHost.UpdateUntil(() => view.Title == "Second");
                Assert.Equal(second, view.Source);

                List<string> events = Record(view);
                view.Reload(true);
                CoreHost.UpdateUntil(() => events.Contains("complete"));
                // The title stays "Second", so a reload reports no title change.
                Assert.Equal(new[] { "loading", "ready", "complete" }, events);

                var navigation = (INavigationInterceptor)view.GetService(typeof(INavigationInterceptor));
                // The handler stays attached, so every later navigation of this view is cancelled
                // too.
                navigation.BeginLoadingFrame += (s, e) => e.Cancel = true;
                events.Clear();
                Load(view, third);
                // A cancelled load leaves the previous page and its history as they were.
                Assert.Equal("Second", view.Title);
                Assert.DoesNotContain("complete", events);
                Assert.False(view.CanGoForward());
            });
        }

        [Fact]
        public void ViewsPaintWhiteToABitmapOfTheirSizeOrToTheProgramsSurface()
        {
            Uri page = CoreHost.TempPage("Surface");
            OwnSurface own = new OwnSurface();
            // Offers its own surface only for 20-pixel-wide views; every other view keeps the
            // default bitmap.
            EventHandler<CreateSurfaceEventArgs> offer = (s, e) => { if (e.Width == 20) e.Surface = own; };

            CoreHost.Run(() =>
            {
                WebView view = WebCore.CreateWebView(40, 30);
                Load(view, page);
                BitmapSurface bitmap = Assert.IsType<BitmapSurface>(view.Surface);
                // RowSpan is 4 bytes per pixel across the width: 4 × 40 = 160.
                Assert.Equal(new[] { 40, 30, 160 }, new[] { bitmap.Width, bitmap.Height, bitmap.RowSpan });
                // The last pixel starts 4 bytes before the end: 4 × 40 × 30 − 4 = 4796.
                Assert.Equal(-1, Marshal.ReadInt32(bitmap.Buffer, 4 * 40 * 30 - 4));

                view.Resize(50, 20);
                // Resize takes effect on a later update, so the test waits for the new width.
                CoreHost.UpdateUntil(() => ((Surface)view.Surface).Width == 50);
                Assert.Equal(20, ((Surface)view.Surface).Height);

                WebCore.CreatingSurface += offer;
                try
                {
                    WebView other = WebCore.CreateWebView(20, 10);
                    Load(other, page);
                    CoreHost.UpdateUntil(() => own.Paints > 0);
                    Assert.Equal("20x10", own.Size);
                    Assert.Equal(-1, own.Pixel);
                }
                finally
                {
                    // CreatingSurface is a static event, so the handler must be removed before the
                    // test ends.
                    WebCore.CreatingSurface -= offer;
                }
            });
        }

        [Fact]
        public void MouseAndFocusReachTheViewAndKeyEventsAreBuiltFromKeys()
        {
            CoreHost.Run(() =>
            {
                WebView view = WebCore.CreateWebView(16, 16);
                var changes = new List<string>();
                view.PropertyChanged += (s, e) => changes.Add(e.PropertyName);

                view.FocusView();
                view.InjectMouseMove(5, 6);
                view.InjectMouseDown(MouseButton.Left);
                view.InjectMouseUp(MouseButton.Left);
                view.InjectMouseWheel(120, 0);
                CoreHost.UpdateUntil(() => changes.Contains("FocusedElementType"));
                // Keyboard only: the next mouse move is ignored and LastInputPoint stays at (5,
                // 6).
                view.ProcessInput = ViewInput.Keyboard;
                view.InjectMouseMove(9, 9);
                Assert.Equal(new AweRect(5, 6, 0, 0), ((IWebViewInternal)view).LastInputPoint);
            });

            // As the Forms control builds the event it injects.
            var keys = new System.Windows.Forms.KeyEventArgs(System.Windows.Forms.Keys.Shift | System.Windows.Forms.Keys.Return);
            using (WebKeyboardEventImpl built = WebKeyboardEventImpl.Create(Awesomium.Windows.Forms.Utilities.GetKeyboardEvent(keys, WebKeyboardEventType.KeyUp)))
            {
                // Shift+Return as a key-up gives the Shift modifier, the Return key code and
                // "Enter", not as a system key.
                Assert.Equal(new object[] { WebKeyboardEventType.KeyUp, Modifiers.ShiftKey, VirtualKey.Return, "Enter", false },
                    new object[] { built.Type, built.Modifiers, built.VirtualKeyCode, built.KeyIdentifier, built.IsSystemKey });
            }
        }

        [Fact]
        public void NavigationRulesDenyOrAllowALoad()
        {
            Uri denied = CoreHost.TempPage("Denied"), allowed = CoreHost.TempPage("Allowed");

            CoreHost.Run(() =>
            {
                WebView view = WebCore.CreateWebView(16, 16);
                var navigation = (INavigationInterceptor)view.GetService(typeof(INavigationInterceptor));
                // The rule matches only this exact address, so the allowed page is untouched.
                navigation.AddRule(denied.AbsoluteUri, NavigationRule.Deny);
                List<string> events = Record(view);

                Load(view, denied);
                Assert.DoesNotContain("complete", events);
                // A denied load never completes, and Source does not change to the denied address.
                Assert.NotEqual(denied, view.Source);
                Load(view, allowed);
                Assert.Equal("Allowed", view.Title);
                Assert.Contains("complete", events);
            });
        }
    }
}
