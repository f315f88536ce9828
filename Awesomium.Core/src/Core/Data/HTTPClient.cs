/*
 * Fetches web resources for a web session and carries cookies in both directions. HTTP requests
 * are rebuilt from the data source request, together with the cookies stored for the session's
 * data path. Every response, synchronous or asynchronous, passes through SyncResponseCookies. That
 * method queues core work that adds the response's cookies to that store and to the session.
 */
using System;
using System.Net;

namespace Awesomium.Core.Data {
    [System.ComponentModel.DesignerCategory("Code")]
    internal class HttpClient: WebClient {
        public HttpClient(WebSession session, DataSourceRequest request) {
            this.WebSession = session;
            this.Request = request;
        }
        
        public WebSession WebSession { get; private set; }

        public DataSourceRequest Request { get; private set; }

        /// <summary>
        /// Non-HTTP requests are returned unchanged. HTTP requests get the cookies stored for the
        /// session's data path, or null when none are stored.
        /// </summary>
        protected override WebRequest GetWebRequest(Uri address) {
            WebRequest req = base.GetWebRequest(address);
            if (req is HttpWebRequest)
                req = Utilities.ToWebRequest((IResourceRequest)this.Request, (HttpWebRequest)req,
                    HttpDataSource.SessionCookies.ContainsKey(this.WebSession.DataPath) ?
                    HttpDataSource.SessionCookies[this.WebSession.DataPath] :
                    null);
            return req;
        }

        protected override WebResponse GetWebResponse(WebRequest request, 
            IAsyncResult result) {
            WebResponse resp = base.GetWebResponse(request, result);
            this.SyncResponseCookies(resp);
            return resp;
        }
        
        protected override WebResponse GetWebResponse(WebRequest request) {
            WebResponse resp = base.GetWebResponse(request);
            this.SyncResponseCookies(resp);
            return resp;
        }

        /// <summary>
        /// Nothing is queued when there is no session or when the response carries no cookies.
        /// </summary>
        void SyncResponseCookies(WebResponse resp) {
            if (resp is HttpWebResponse) {
                HttpWebResponse httpResponse = (HttpWebResponse)resp;

                if (this.WebSession != null) {
                    CookieCollection cookies = httpResponse.Cookies;
                    var session = this.WebSession;

                    if (cookies == null) return;
                    if (cookies.Count == 0) return;

                    WebCore.QueueWork(() => ApplyCookies(session, cookies));
                }
            }
        }

        static void ApplyCookies(WebSession session, CookieCollection cookies) {
            HttpDataSource
                .SessionCookies[session.DataPath].Add(cookies);

            // A session that was disposed between queueing and running is skipped, so no cookie is
            // set on it.
            if (session == null) return;
            if (session.IsDisposed) return;

            // Each cookie is set as a plain name=value string against a URI built from its domain,
            // and it keeps its HttpOnly flag.
            foreach (Cookie cookie in cookies)
                session.SetCookie(
                    source: Utilities.ToUri(cookie.Domain),
                    cookieString: string.Format("{0}={1}",
                    cookie.Name, cookie.Value),
                    isHttpOnly: cookie.HttpOnly,
                    forceSessionCookie: false);
        }
    }
}
