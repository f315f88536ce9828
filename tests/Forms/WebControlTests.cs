using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
using Awesomium.Core;
using Awesomium.Windows.Forms;
using Tests.Core;
using Xunit;

namespace Tests.Forms
{
    /// <summary>
    /// The WebControl as a program uses it: on a shown Form, the core updated by the control's own
    /// timer while the test pumps the form's messages.
    /// </summary>
    [Collection("WebCore")]
    public class WebControlTests
    {
        /// <summary>
        /// Takes a key message as the message loop hands it over (Xvfb has no window manager
        /// to route typed keys): preprocessing first, then the control's own handling.
        /// </summary>
        private class TypedWebControl : WebControl
        {
            public void Type(int message, int key)
            {
                Message m = Message.Create(Handle, message, (IntPtr)key, IntPtr.Zero);
                if (!PreProcessMessage(ref m))
                    WndProc(ref m);
            }
        }

        private static void Show(Action<Form, TypedWebControl, Button> body, Uri source = null)
        {
            CoreHost.Run(() =>
            {
                using (var form = new Form { Width = 320, Height = 240 })
                {
                    var button = new Button { Dock = DockStyle.Bottom };
                    var web = new TypedWebControl { Dock = DockStyle.Fill };
                    web.TitleChanged += (s, e) => form.Text = e.Title;
                    form.Controls.Add(web);
                    form.Controls.Add(button);
                    if (source != null)
                        web.Source = source;
                    form.Show();
                    body(form, web, button);
                }
            });
        }

        /// <summary>
        /// Pumps the form's messages (the control's timer updates the core) until
        /// <paramref name="done"/> holds, for five seconds at most.
        /// </summary>
        private static void PumpUntil(Func<bool> done)
        {
            var watch = Stopwatch.StartNew();
            while (!done())
            {
                Assert.True(watch.ElapsedMilliseconds < 5000, "The control did not get there in time.");
                Application.DoEvents();
                Thread.Sleep(1);
            }
        }

        [Fact]
        public void AFilePageSetAsSourceLoadsAndTitlesTheForm()
        {
            Uri page = CoreHost.TempPage("Forms page");
            bool complete = false;

            Show((form, web, button) =>
            {
                web.LoadingFrameComplete += (s, e) => complete = true;
                PumpUntil(() => complete);
                Assert.Equal(page, web.Source);
                Assert.Equal("Forms page", web.Title);
                Assert.Equal("Forms page", form.Text);
                Assert.False(web.IsLoading);
            }, page);
        }

        [Fact]
        public void KeysStayWithTheLiveControlAndFocusGoesToTheView()
        {
            // The control hands the keys on to the view; the stand-in only counts them and
            // gives no count back, so this checks the control's side of the key path.
            Show((form, web, button) =>
            {
                var focus = new List<string>();
                var keys = new List<string>();
                web.PropertyChanged += (s, e) => { if (e.PropertyName == "FocusedElementType") focus.Add(web.Focused ? "got" : "lost"); };
                web.KeyDown += (s, e) => keys.Add("down " + e.KeyCode);
                web.KeyPress += (s, e) => keys.Add("press " + e.KeyChar);

                web.Focus();
                PumpUntil(() => focus.Count == 1);
                web.Type(0x100, (int)Keys.Tab);
                web.Type(0x100, (int)Keys.A);
                web.Type(0x102, 'a');
                Assert.Equal(new[] { "down Tab", "down A", "press a" }, keys);
                Assert.True(web.Focused, "Tab moved the focus away from the page.");

                button.Focus();
                PumpUntil(() => focus.Count == 2);
                Assert.Equal(new[] { "got", "lost" }, focus);
            });
        }

        [Fact]
        public void JavascriptWithResultAnswersUndefined()
        {
            Show((form, web, button) =>
            {
                PumpUntil(() => web.IsLive);
                Assert.True(web.ExecuteJavascriptWithResult("1 + 1").IsUndefined);
            });
        }
    }
}
