using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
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
        /// to route typed keys): preprocessing first, then the control's own handling; and a
        /// right click's mouse messages.
        /// </summary>
        private class TypedWebControl : WebControl
        {
            public void Type(int message, int key)
            {
                Message m = Message.Create(Handle, message, (IntPtr)key, IntPtr.Zero);
                // As the message loop does, WndProc gets the message only when preprocessing does
                // not take it.
                if (!PreProcessMessage(ref m))
                    WndProc(ref m);
            }

            public void RightClick(Point at)
            {
                // 0x204 is the down message and 2 the flag the down message carries.
                SendClick(Handle, at, 0x204, 2, m => WndProc(ref m));
            }
        }

        /// <summary>
        /// The mouse messages of a click at <paramref name="at"/> as the message loop hands them
        /// over: a move, then the button's down message (with its <paramref name="buttonFlag"/>)
        /// and its up message.
        /// </summary>
        private static void SendClick(IntPtr handle, Point at, int down, int buttonFlag, Action<Message> wndProc)
        {
            // The up message is the down message plus one. The coordinates go into lParam with y
            // in the high 16 bits and x in the low ones, so (40, 30) packs to 30 × 65536 + 40 =
            // 1966120.
            foreach (int message in new[] { 0x200, down, down + 1 })
                wndProc(Message.Create(handle, message, (IntPtr)(message == down ? buttonFlag : 0), (IntPtr)(at.Y << 16 | at.X)));
        }

        /// <summary>
        /// Takes a click on one of its items as the message loop hands the mouse messages over.
        /// </summary>
        private class ClickedContextMenu : WebControlContextMenu
        {
            public void Click(string item)
            {
                Rectangle bounds = Items[item].Bounds;
                // Clicks the item's centre: bounds (4, 2, 100, 22) give (54, 13).
                SendClick(Handle, new Point(bounds.X + bounds.Width / 2, bounds.Y + bounds.Height / 2), 0x201, 1, m => WndProc(ref m));
            }
        }

        private static void Show(Action<Form, TypedWebControl, Button> body, Uri source = null, Action<WebControl> prepare = null)
        {
            CoreHost.Run(() =>
            {
                using (var form = new Form { Width = 320, Height = 240 })
                {
                    var button = new Button { Dock = DockStyle.Bottom };
                    var web = new TypedWebControl { Dock = DockStyle.Fill };
                    // Tests read the page title from the form's caption, which only this handler
                    // sets.
                    web.TitleChanged += (s, e) => form.Text = e.Title;
                    form.Controls.Add(web);
                    form.Controls.Add(button);
                    // Set before the form is shown, so the first load starts with the control and
                    // tests can wait for its completion.
                    if (source != null)
                        web.Source = source;
                    // Runs before Show; the asset test uses it to attach its session before the
                    // control loads its page.
                    if (prepare != null)
                        prepare(web);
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
                // Fails the test after five seconds instead of hanging it.
                Assert.True(watch.ElapsedMilliseconds < 5000, "The control did not get there in time.");
                Application.DoEvents();
                // Sleeps a millisecond so the loop does not spin between message pumps.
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
                // Focus reaches the page only after an update, reported as a FocusedElementType
                // change.
                PumpUntil(() => focus.Count == 1);
                // 0x100 messages must come out as KeyDown and 0x102 as KeyPress, as the assertion
                // below expects.
                web.Type(0x100, (int)Keys.Tab);
                web.Type(0x100, (int)Keys.A);
                web.Type(0x102, 'a');
                Assert.Equal(new[] { "down Tab", "down A", "press a" }, keys);
                // Tab has to stay with the page instead of moving focus to the button.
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
                // The script runs only once the control is live; even then it answers undefined,
                // not 2.
                PumpUntil(() => web.IsLive);
                Assert.True(web.ExecuteJavascriptWithResult("1 + 1").IsUndefined);
            });
        }

        /// <summary>
        /// Shows <paramref name="first"/>, then goes to a second page, and hands the body the
        /// count of finished loads (two so far).
        /// </summary>
        private static void ShowTwoPages(Action<Form, TypedWebControl, Func<int>> body)
        {
            Uri first = CoreHost.TempPage("First"), second = CoreHost.TempPage("Second");
            Show((form, web, button) =>
            {
                int loads = 0;
                // Counts every completed load from the first page on. Each later back, forward or
                // reload adds exactly one.
                web.LoadingFrameComplete += (s, e) => loads++;
                PumpUntil(() => loads == 1);
                web.Source = second;
                PumpUntil(() => loads == 2);
                body(form, web, () => loads);
            }, first);
        }

        [Fact]
        public void GoBackGoForwardAndReloadWalkTheControlsHistory()
        {
            ShowTwoPages((form, web, loads) =>
            {
                Assert.True(web.CanGoBack());
                Assert.False(web.CanGoForward());
                web.GoBack();
                PumpUntil(() => loads() == 3);
                Assert.Equal("First", form.Text);
                Assert.True(web.CanGoForward());
                web.GoForward();
                PumpUntil(() => loads() == 4);
                Assert.Equal("Second", form.Text);
                // Reload changes neither the page nor the history: back stays possible, forward
                // does not.
                web.Reload(false);
                PumpUntil(() => loads() == 5);
                Assert.Equal("Second", web.Title);
                Assert.True(web.CanGoBack());
                Assert.False(web.CanGoForward());
            });
        }

        [Fact]
        public void TheContextMenuOpensForTheControlAndItsBackItemGoesBack()
        {
            ShowTwoPages((form, web, loads) =>
            {
                using (var menu = new ClickedContextMenu { View = web })
                {
                    bool opened = false;
                    menu.Opening += (s, e) => opened = true;
                    Uri page = null;
                    ((IWebView)web).ShowContextMenu += (s, e) => { e.Handled = true; page = e.Info.PageURL; menu.Show(web); };

                    web.RightClick(new Point(40, 30));
                    PumpUntil(() => opened);
                    Assert.True(menu.Visible, "The menu did not open.");
                    Assert.Equal(web.Source, page);
                    // The menu opens at the click point in screen coordinates.
                    Assert.Equal(web.PointToScreen(new Point(40, 30)), menu.Bounds.Location);
                    // Back is enabled because the second page has the first one behind it; forward
                    // is disabled because nothing lies ahead.
                    Assert.True(menu.Items["backItem"].Enabled);
                    Assert.False(menu.Items["forwardItem"].Enabled);

                    menu.Click("backItem");
                    PumpUntil(() => loads() == 3);
                    Assert.Equal("First", web.Title);
                }
            });
        }

        /// <summary>
        /// The engine's struct that <paramref name="use"/> reads, laid out in 64-bit words (two
        /// 32-bit fields share a word, the first in the low half); freed afterwards.
        /// </summary>
        private static void WithNative(long[] words, Action<IntPtr> use)
        {
            // Eight bytes per word: the nine-word context info takes 72 bytes, the eighteen-word
            // item list 144.
            IntPtr native = Marshal.AllocHGlobal(8 * words.Length);
            try
            {
                for (int i = 0; i < words.Length; i++)
                    Marshal.WriteInt64(native, 8 * i, words[i]);
                use(native);
            }
            finally
            {
                Marshal.FreeHGlobal(native);
            }
        }

        [Fact]
        public void AContextMenuRequestKeptForAnImageShowsNoMenu()
        {
            Show((form, web, button) =>
            {
                bool shown = false;
                ((IWebView)web).ShowContextMenu += (s, e) => { e.Handled = true; shown = true; };
                PumpUntil(() => web.IsLive);

                // A request kept to act on an image; the engine answers it with the image's info.
                ((IWebViewInternal)web).TemporaryContextData = WebContextMenuInfo.Empty;
                // The media type sits in the second word; every other field is zero.
                WithNative(new long[] { 0, (long)MediaType.Image, 0, 0, 0, 0, 0, 0, 0 }, info =>
                    ((IWebViewListener)web).OnShowContextMenu(new ContextMenuEventArgs(new WebContextMenuInfo(info))));
                Assert.False(shown, "The context menu was shown for the kept image request.");
            });
        }

        [Fact]
        public void ArrowKeysOnAPopupMenuOfHeadingsOnlyLeaveTheHeadingSelected()
        {
            Show((form, web, button) =>
            {
                using (var menu = new WebPopupMenu())
                {
                    ((IWebView)web).ShowPopupMenu += (s, e) => { e.Handled = true; menu.Show(web, web, e.Info); };
                    PumpUntil(() => web.IsLive);

                    // Three group headings, the first selected, below a select box at (10, 10).
                    long heading = (long)WebMenuItemType.Group;
                    // Six words per item, three items, each starting with its type: 3 × 6 = 18
                    // words.
                    WithNative(new[] { heading, 0, 0, 0, 0, 0, heading, 0, 0, 0, 0, 0, heading, 0, 0, 0, 0, 0 }, items =>
                        WithNative(new[] { 10 | 10L << 32, 100 | 18L << 32, 18, BitConverter.DoubleToInt64Bits(12), 3, (long)items, 0 }, info =>
                            ((IWebViewListener)web).OnShowPopupMenu(new PopupMenuEventArgs(new WebPopupMenuInfo(web, info)))));

                    // The menu hosts its list box as its first item.
                    var list = (ListBox)((ToolStripControlHost)menu.Items[0]).Control;
                    Assert.Equal(0, list.SelectedIndex);
                    Message down = Message.Create(list.Handle, 0x100, (IntPtr)(int)Keys.Down, IntPtr.Zero);
                    // Delivered to the list's window target directly, as the message loop would.
                    list.WindowTarget.OnMessage(ref down);
                    Assert.Equal(1, list.SelectedIndex);
                    // The arrow key must move the selection without closing the menu.
                    Assert.True(menu.Visible, "The popup menu closed.");
                }
            });
        }

        /// <summary>
        /// Once the folder dialog is open, picks <paramref name="folder"/> in its tree as a user
        /// would (each node's Tag is its path) and presses OK.
        /// </summary>
        private static void ChooseFolderWhenAsked(string folder)
        {
            // The folder dialog is modal and blocks its caller, so a timer ticking inside its
            // message loop polls every 50 ms until the dialog appears.
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                // Taken as the last open form holding a TreeView.
                Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Controls.OfType<TreeView>().Any());
                if (dialog == null)
                    return;
                // Disposed first so no later tick starts a second walk.
                timer.Dispose();
                TreeView tree = dialog.Controls.OfType<TreeView>().Single();
                TreeNode node = tree.Nodes[0].Nodes.Cast<TreeNode>().Single(n => n.Text == "My Computer");
                var path = new Stack<string>();
                // Pushes the folder and each of its parents up to the root, whose parent is null,
                // so the walk below starts at the root: "/tmp/x" is walked as "/", "/tmp",
                // "/tmp/x".
                for (string d = folder; d != null; d = Path.GetDirectoryName(d))
                    path.Push(d);
                foreach (string d in path)
                {
                    node.Expand();
                    // Expanded first so the node's children are there to search, each matched by
                    // its exact path.
                    node = node.Nodes.Cast<TreeNode>().Single(n => (n.Tag as string) == d);
                }
                tree.SelectedNode = node;
                dialog.Controls.OfType<Button>().Single(b => b.Text == "OK").PerformClick();
            };
            timer.Start();
        }

        [Fact]
        public void APrintRequestWritesThePageIntoTheChosenFolderBetweenPrintingAndPrintComplete()
        {
            string folder = CoreHost.TempPath("");
            // Must exist beforehand, since the dialog can only pick a folder shown in its tree.
            Directory.CreateDirectory(folder);
            try
            {
                Show((form, web, button) =>
                {
                    var events = new List<string>();
                    string[] files = null;
                    web.Printing += (s, e) => events.Add("printing " + web.IsPrinting);
                    web.PrintComplete += (s, e) => { events.Add("complete " + web.IsPrinting); files = e.Files; };
                    PumpUntil(() => web.IsLive);

                    // The page asks to print, as the core tells the control's listener.
                    ChooseFolderWhenAsked(folder);
                    ((IWebViewListener)web).OnPrintRequest(new PrintRequestEventArgs());
                    PumpUntil(() => files != null);
                    // IsPrinting is true while Printing is raised and false again by
                    // PrintComplete.
                    Assert.Equal(new[] { "printing True", "complete False" }, events);
                    Assert.Equal(folder, Path.GetDirectoryName(Assert.Single(files)));
                    // Exactly one file, in the chosen folder, starting with the PDF header.
                    Assert.StartsWith("%PDF-", File.ReadAllText(files[0]));
                }, CoreHost.TempPage("Printed"));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void RequestedPageInfoReachesTheHandlerWithThePagesAddress()
        {
            Uri page = CoreHost.TempPage("Info");
            Show((form, web, button) =>
            {
                WebPageInfo? info = null;
                web.ShowPageInfo += (s, e) => { e.Handled = true; info = e.Info; };
                // Waits for the page itself, so the info asked for next belongs to that page.
                PumpUntil(() => !web.IsLoading && web.Title == "Info");
                web.RequestPageInfo();
                PumpUntil(() => info != null);
                Assert.Equal(page, info.Value.PageURL);
                // A local file page has no certificate error.
                Assert.Equal(CertError.None, info.Value.CertError);
            }, page);
        }

        [Fact]
        public void ASessionProvidersDirectorySourceAnswersTheControlsAssetPage()
        {
            string folder = CoreHost.TempPath("");
            Directory.CreateDirectory(folder);
            try
            {
                File.WriteAllText(Path.Combine(folder, "page.html"), "<html><head><title>Asset page</title></head></html>");
                using (var provider = new WebSessionProvider())
                {
                    provider.DataSources.Add(new DirectoryDataSourceProvider { AssetHost = "pages", Directory = folder });
                    bool complete = false;

                    Show((form, web, button) =>
                    {
                        web.LoadingFrameComplete += (s, e) => complete = true;
                        PumpUntil(() => complete);
                        Assert.Equal("Asset page", web.Title);
                    }, new Uri("asset://pages/page.html"), web => provider.Views.Add(web));
                }
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void TheControlsSurfaceTakesThePagesPixelsAtTheControlsSize()
        {
            Show((form, web, button) =>
            {
                // The stand-in paints its pages white; a fresh bitmap is black, the control grey.
                int white = Color.White.ToArgb();
                Func<Bitmap> image = () => (Bitmap)((ImageSurface)web.Surface)?.Image;
                // A fresh bitmap starts black and the control grey, so only white at (0, 0) shows
                // the page has been painted.
                PumpUntil(() => image() != null && image().GetPixel(0, 0).ToArgb() == white);
                Assert.Equal(web.ClientSize, image().Size);
                using (var shot = new Bitmap(web.Width, web.Height))
                {
                    // Draws the control as the screen would, which must show the surface's pixels.
                    web.DrawToBitmap(shot, new Rectangle(Point.Empty, web.Size));
                    Assert.Equal(white, shot.GetPixel(web.Width / 2, web.Height / 2).ToArgb());
                }

                form.Width += 100;
                // Widening the form resizes the control; the image must follow its size and be
                // painted out to the new last column.
                PumpUntil(() => image() != null && image().Size == web.ClientSize &&
                    image().GetPixel(web.ClientSize.Width - 1, 0).ToArgb() == white);
            }, CoreHost.TempPage("Pixels"));
        }
    }
}
