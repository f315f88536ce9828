using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Awesomium.Core;
using Awesomium.Core.Data;
using Xunit;

namespace Tests.Core
{
    [Collection("WebCore")]
    public class DataSourceTests
    {
        /// <summary>
        /// A document server on the loopback: "/empty.pdf" answers with no body, "/doc.pdf" with a
        /// page titled with its path and query, and so does "/slow.pdf", its first request half a
        /// second late; the rest get not found.
        /// </summary>
        private sealed class DocumentServer : IDisposable
        {
            private readonly HttpListener listener = new HttpListener();
            private int answering;
            public readonly string Root;
            public int SlowRequests;

            public DocumentServer()
            {
                // Port 0 takes a free loopback port. The probe is stopped so the HttpListener can
                // bind that port.
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                Root = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
                probe.Stop();
                listener.Prefixes.Add(Root);
                listener.Start();
                new Thread(Serve) { IsBackground = true }.Start();
            }

            private void Serve()
            {
                try
                {
                    while (true)
                    {
                        // GetContext blocks, and throws once the listener is closed, which ends
                        // the loop.
                        HttpListenerContext context = listener.GetContext();
                        // Counted before queueing, so Idle cannot read zero between accepting a
                        // request and answering it.
                        Interlocked.Increment(ref answering);
                        // Answered on the pool so the delayed request does not hold up others.
                        ThreadPool.QueueUserWorkItem(_ => Answer(context));
                    }
                }
                catch (Exception)
                {
                    // The listener was closed.
                }
            }

            private void Answer(HttpListenerContext context)
            {
                string path = context.Request.Url.AbsolutePath;
                byte[] body = new byte[0];
                // Every request is counted, but only the first one is delayed.
                if (path == "/slow.pdf" && Interlocked.Increment(ref SlowRequests) == 1)
                    Thread.Sleep(500);
                if (path == "/doc.pdf" || path == "/slow.pdf")
                    body = Encoding.UTF8.GetBytes("<html><title>" + context.Request.Url.PathAndQuery.TrimStart('/') + "</title></html>");
                else if (path != "/empty.pdf")
                    context.Response.StatusCode = 404;
                try
                {
                    context.Response.ContentLength64 = body.Length;
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                }
                catch (Exception)
                {
                    // The listener was closed.
                }
                // Decremented even when the answer could not be written, so Idle still comes true.
                Interlocked.Decrement(ref answering);
            }

            public bool Idle
            {
                // Read with Volatile because the pool threads write the count.
                get { return Volatile.Read(ref answering) == 0; }
            }

            public void Dispose()
            {
                listener.Close();
            }
        }

        /// <summary>
        /// Runs the body with a view of a session that has the PDF viewer's package (a viewer page
        /// titled "Viewer") and a document server.
        /// </summary>
        private static void RunWithViewer(Action<WebView, DocumentServer> body)
        {
            string folder = CoreHost.TempPath("");
            // The package folder holds the viewer page at pdf_js/web/viewer.html.
            Directory.CreateDirectory(Path.Combine(folder, "pdf_js", "web"));
            File.WriteAllText(Path.Combine(folder, "pdf_js", "web", "viewer.html"), "<html><title>Viewer</title></html>");
            try
            {
                using (var server = new DocumentServer())
                {
                    CoreHost.Run(() =>
                    {
                        DataPakSource.FromDirectory(Path.Combine(folder, "pdf_js"), false, null).Dispose();
                        try
                        {
                            body(WebCore.CreateWebView(32, 32), server);
                        }
                        finally
                        {
                            // The network calls back through the core's queue: the answers still
                            // on their way arrive while it runs.
                            CoreHost.UpdateUntil(() => server.Idle);
                            for (int i = 0; i < 20; i++)
                            {
                                WebCore.Update();
                                Thread.Sleep(10);
                            }
                        }
                    }, new WebConfig { LogPath = Path.Combine(folder, "core.log"), PackagePath = folder });
                }
            }
            finally
            {
                // Deleted only after Run returns, since the core's log is inside the folder.
                Directory.Delete(folder, true);
            }
        }

        /// <summary>
        /// Opens the document in the viewer, then asks for it as the viewer does; returns the
        /// view's load events for the document.
        /// </summary>
        private static List<string> OpenDocument(WebView view, string file, Uri url)
        {
            bool viewer = false;
            // The viewer must finish loading before the document is asked for.
            FrameEventHandler onViewer = (s, e) => viewer = true;
            view.LoadingFrameComplete += onViewer;
            view.Source = PdfDataSource.CreateViewerRequestQuery(view, file, url);
            CoreHost.UpdateUntil(() => viewer);
            view.LoadingFrameComplete -= onViewer;
            Assert.Equal("Viewer", view.Title);

            var events = new List<string>();
            FrameEventHandler onComplete = (s, e) => events.Add("complete");
            LoadingFrameFailedEventHandler onFailed = (s, e) => events.Add("failed");
            view.LoadingFrameComplete += onComplete;
            view.LoadingFrameFailed += onFailed;
            // The same address the viewer uses for the document.
            view.Source = new Uri("asset://osm-pdf/web/" + file);
            // The first complete or failed event ends the wait.
            CoreHost.UpdateUntil(() => events.Count > 0);
            view.LoadingFrameComplete -= onComplete;
            view.LoadingFrameFailed -= onFailed;
            return events;
        }

        [Fact]
        public void TheViewerFetchesItsDocumentWithTheWholeQuery()
        {
            RunWithViewer((view, server) =>
            {
                // The whole query reaches the server and comes back as the title.
                Assert.Equal(new[] { "complete" }, OpenDocument(view, "doc.pdf", new Uri(server.Root + "doc.pdf?name=report&part=2")));
                Assert.Equal("doc.pdf?name=report&part=2", view.Title);
            });
        }

        [Fact]
        public void ADocumentOpenedAgainWhileItLoadsIsFetchedAgain()
        {
            RunWithViewer((view, server) =>
            {
                var url = new Uri(server.Root + "slow.pdf");
                // The first request for slow.pdf is started and left pending, because the server
                // holds it for 500 ms.
                view.Source = PdfDataSource.CreateViewerRequestQuery(view, "slow.pdf", url);
                CoreHost.UpdateUntil(() => !view.IsLoading);
                view.Source = new Uri("asset://osm-pdf/web/slow.pdf");
                // Waits until the server has the first request, so the second open overlaps it. It
                // must fetch again, not wait on the first.
                CoreHost.UpdateUntil(() => server.SlowRequests == 1);

                Assert.Equal(new[] { "complete" }, OpenDocument(view, "slow.pdf", url));
                Assert.Equal("slow.pdf", view.Title);
            });
        }

        [Fact]
        public void AnEmptyOrMissingDocumentFailsTheViewersRequest()
        {
            RunWithViewer((view, server) =>
            {
                // An empty body fails the same way a 404 does.
                Assert.Equal(new[] { "failed" }, OpenDocument(view, "empty.pdf", new Uri(server.Root + "empty.pdf")));
                Assert.Equal(new[] { "failed" }, OpenDocument(view, "missing.pdf", new Uri(server.Root + "missing.pdf")));
            });
        }
    }
}
