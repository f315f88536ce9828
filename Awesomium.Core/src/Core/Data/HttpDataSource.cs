/*
 * Serves web-view resource requests by fetching them over HTTP in managed code and handing the
 * bytes back in an unmanaged buffer. When WebSession is set to an on-disk session, the Cookies
 * database under its data path is read into a static CookieContainer keyed by that path, which all
 * instances share. Each request is first probed without following redirects. Octet-stream or PDF
 * responses are refused. A Location header that differs from the requested URL fails the request
 * and navigates the view there instead. Otherwise the body is downloaded on a task, copied to
 * unmanaged memory and sent.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using Awesomium.Core.Data.SQLite;

namespace Awesomium.Core.Data
{
    class HttpDataSource : DataSource
    {
        /// <summary>
        /// Maps a session data path to its cookies, so each path is loaded once and reused by every
        /// instance.
        /// </summary>
        internal static ConcurrentDictionary<String, CookieContainer> SessionCookies { get; set; }

        static HttpDataSource()
        {
            SessionCookies = new ConcurrentDictionary<string, CookieContainer>();
        }
        protected override void OnDispose()
        {
            base.OnDispose();
        }
        protected override void OnPropertyChanged(System.ComponentModel.PropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);

            if (e.PropertyName == "WebSession" && WebSession != null && WebSession.IsOnDisk)
            {
                // A DataPath of "C:\data\" becomes "C:\data\Cookies"; trimming the trailing
                // backslash avoids doubling it.
                var value = this.WebSession.DataPath.TrimEnd(new[] { '\\' }) + "\\Cookies";

                if (File.Exists(value))
                {
                    if (SessionCookies.ContainsKey(WebSession.DataPath))
                        return;

                    // If another thread registered this path first, TryAdd fails and this thread
                    // returns, so only one caller fills the container.
                    if (!SessionCookies.TryAdd(WebSession.DataPath, new CookieContainer()))
                        return;

                    Cookies cookies = new Cookies(value);

                    try
                    {
                        var cookieData = cookies.Table<Cookie>();

                        System.Net.Cookie cookieEntry;

                        foreach (var cookie in cookieData)
                        {
                            // Each cookie has its own try block, so a malformed row is logged and
                            // skipped and the remaining rows still load.
                            try
                            {
                                cookieEntry = new System.Net.Cookie(cookie.Name, cookie.Value,
                                    cookie.Path, cookie.HostKey);

                                cookieEntry.HttpOnly = cookie.HttpOnly;
                                cookieEntry.Secure = cookie.Secure;
                                // Rows that are not persistent become session cookies.
                                cookieEntry.Discard = !cookie.Persistent;

                                // Expires is set only when the row has an expiry; otherwise it
                                // keeps its default.
                                if (cookie.HasExpires)
                                    cookieEntry.Expires = cookie.Expires;

                                SessionCookies[WebSession.DataPath].Add(cookieEntry);
                            }
                            catch (System.Exception ex)
                            {
                                AweDebug.Print(ex.Message);
                            }
                        }
                    }
                    finally
                    {
                        if (cookies != null)
                            cookies.Dispose();
                    }
                }
            }
        }
        protected override void OnRequest(DataSourceRequest request)
        {
            HttpWebRequest req;
            Uri redirUrl;

            {
                // Uses the path's loaded cookies when present, or no container otherwise.
                req = (HttpWebRequest)request.ToWebRequest(null,
                    (SessionCookies.ContainsKey(WebSession.DataPath) ?
                    SessionCookies[WebSession.DataPath] : null));

                // A GET is probed with HEAD, so only headers come back; any other method is sent
                // as POST.
                req.Method = (request.Method == "GET" ? "HEAD" : "POST");
                // Redirects are not followed, so the Location header can be read here.
                req.AllowAutoRedirect = false;

                req.BeginGetResponse(ar =>
                {
                    redirUrl = null;

                    // 构造回调（callback）关键代码  
                    try
                    {
                        using (var response = (HttpWebResponse)req.EndGetResponse(ar))
                        {
                            if (response != null)
                            {
                                // Responses of these content types are failed here, so the view
                                // does not receive them from this source.
                                if (response.ContentType != null &&
                                    (response.ContentType.Contains("application/octet-stream") ||
                                    response.ContentType.Contains("application/pdf")))
                                {
                                    this.SendRequestFailed(request);
                                    return;
                                }


                                redirUrl = (String.IsNullOrEmpty(response.Headers["Location"]) ?
                                    null : response.Headers["Location"].ToUri());
                            }
                        }
                    }
                    catch { }

                    // Any exception from EndGetResponse is swallowed and leaves redirUrl null, so
                    // the request falls through to a normal download.
                    if (redirUrl != null && redirUrl != request.Url)
                    {
                        this.SendRequestFailed(request);

                        IWebView view = WebCore.Views.GetById(request.ViewId);
                        // The view's Source is set through WebCore's work queue rather than on
                        // this callback thread.
                        WebCore.QueueWork(view, () => view.Source = redirUrl);

                        return;
                    }

                    // 最后这里做处理  
                    Task.Factory.StartNew(this.DownloadResource, request);
                }, null);
            }
        }
        /// <summary>
        /// Runs on a task started from the probe callback. Every path ends in either SendResponse
        /// or SendRequestFailed.
        /// </summary>
        void DownloadResource(object a)
        {
            DataSourceRequest request = (DataSourceRequest)a;

            HttpClient client = null;
            byte[] data = null;

            try
            {
                client = new HttpClient(WebSession, request);


                try
                {
                    data = client.DownloadData(request.Url);
                }
                catch (Exception ex)
                {
                    AweDebug.Print(ex.Message);
                    this.SendRequestFailed(request);
                    return;
                }
            }
            finally
            {
                if (client != null)
                    client.Dispose();
            }

            // An empty or missing body counts as a failure.
            if (data == null || data.Length == 0)
            {
                this.SendRequestFailed(request);
                return;
            }


            var ptr = IntPtr.Zero;

            try
            {
                // SizeOf(byte) is 1, so len equals data.Length. For example, 2048 bytes gives a
                // 2048-byte buffer.
                int len = System.Runtime.InteropServices.Marshal.SizeOf(data[0]) * data.Length;
                ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal(len);

                DataSourceResponse response = new DataSourceResponse
                {
                    Buffer = ptr,
                    Size = (uint)len
                };

                System.Runtime.InteropServices.Marshal.Copy(data, 0, ptr, data.Length);

                this.SendResponse(request, response);
            }
            catch (Exception ex)
            {
                AweDebug.Print(ex.Message);
                this.SendRequestFailed(request);
                return;
            }
            finally
            {
                // The buffer is freed as soon as SendResponse returns, so it is valid only for the
                // duration of that call.
                if (ptr != IntPtr.Zero)
                    Marshal.FreeHGlobal(ptr);
            }
        }
    }
}
