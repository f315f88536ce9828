/*
 * Answers a download request by filling an HTML resource template with the requested href and
 * sending the page as the response for the request's view. The view is looked up while holding the
 * views collection's lock. If the view is gone, or any step throws, the request is reported as
 * failed. The page's unmanaged buffer is freed once sending is done.
 */
using System;
using System.Net;
using System.Runtime.InteropServices;

namespace Awesomium.Core.Data {
    internal class DownloadDataSource : AsyncDataSource {
        protected override void LoadResourceAsync(DataSourceRequest request) {
            DataSourceResponse response = DataSourceResponse.Empty;
            IWebViewInternal view;
            lock (WebCore.Views.SyncRoot)
                view = WebCore.Views.GetById(request.ViewId) as IWebViewInternal;

            // Without a live view for the request's view id there is nothing to answer, so the
            // request fails at once.
            if (view == null) {
                base.SendRequestFailed(request);
                return;
            }

            try {
                string href = Utilities.ParseQueryString(request.Url)["href"];
                if (Utilities.ParseQueryString(request.Url)["scheme"]
                    == "data")
                    href = href.Replace(' ', '+');
                // The href is HTML-encoded before it goes into the template, so its characters
                // show as text in the page instead of being read as markup.
                string html = string.Format(CoreResources.HTML_Download, WebUtility.HtmlEncode(href));
                int size = Marshal.SizeOf(typeof(System.Char)) * html.Length;

                response = new DataSourceResponse() {
                    Buffer = Marshal.StringToHGlobalAnsi(html),
                    MimeType = "text/html",
                    Size = (uint)size
                };

                base.SendResponse(request, response);
            }
            catch { base.SendRequestFailed(request); }
            finally {
                // Only a buffer that was actually allocated is freed, and it is released after
                // SendResponse returns, whether sending succeeded or threw.
                if (!response.IsEmpty)
                    Marshal.FreeHGlobal(response.Buffer);
            }
        }
    }
}
