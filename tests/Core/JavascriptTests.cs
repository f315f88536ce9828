using System;
using System.IO;
using System.Linq;
using Awesomium.Core;
using Xunit;

namespace Tests.Core
{
    [Collection("WebCore")]
    public class JavascriptTests
    {
        [Fact]
        public void GlobalObjectKeepsConvertedValuesAndInvokesBoundHandlers()
        {
            CoreHost.Run(() =>
            {
                WebView view = WebCore.CreateWebView(16, 16);
                JSObject app = (JSObject)view.CreateGlobalJavascriptObject("app");
                // A nonzero remote id means the object exists in the view.
                Assert.NotEqual(0u, app.RemoteId);

                JSObject child = new JSObject();
                child["name"] = "child";
                app["flag"] = true;
                app["count"] = 42;
                app["ratio"] = 2.5;
                app["text"] = "hello";
                // JSValue.Null in an array stays null and does not become undefined.
                app["list"] = new JSValue[] { 1, "two", JSValue.Null };
                app["child"] = child;

                Assert.True((bool)app["flag"]);
                // 42 stays an integer and is not widened to a double.
                Assert.True(app["count"].IsInteger);
                Assert.Equal(42, (int)app["count"]);
                Assert.Equal(2.5, (double)app["ratio"]);
                Assert.Equal("hello", (string)app["text"]);
                Assert.Equal(new[] { "1", "two", "null" }, ((JSValue[])app["list"]).Select(v => v.IsNull ? "null" : v.ToString()));
                Assert.Equal("child", (string)((JSObject)app["child"])["name"]);
                // A missing property reads as undefined, not null.
                Assert.True(app["missing"].IsUndefined);

                JSValue[] received = null;
                JSFunctionHandler add = arguments => { received = arguments; return (int)arguments[0] + (int)arguments[1]; };
                ((IWebViewInternal)view).SetJavascriptMethodHandler(app, "add", new JSFunctionDelegate(add));

                Assert.Equal(5, (int)app.Invoke("add", 2, 3));
                Assert.Equal(2, received.Length);
                // A method with no handler gives undefined.
                Assert.True(app.Invoke("unbound").IsUndefined);

                string logged = null;
                JSFunctionAsyncHandler log = arguments => logged = (string)arguments[0];
                ((IWebViewInternal)view).SetJavascriptMethodHandler(app, "log", new JSFunctionDelegate(log));
                app.InvokeAsync("log", "later");
                // InvokeAsync does not run the handler at once; it runs on a later update.
                Assert.Null(logged);
                CoreHost.UpdateUntil(() => logged == "later");
            });
        }

        [Fact]
        public void JsonReaderBuildsOrderedObjectsArraysNumbersAndDates()
        {
            // Unquoted and single-quoted keys are accepted. "\/Date(1000)\/" is 1000 ms after the
            // epoch, which is 1970-01-01T00:00:01Z.
            JSValue value = JsonReader.ReadJson("{ \"b\": [1, 2.5, \"x\", true, null], a: { 'c': \"\\/Date(1000)\\/\" }, \"d\": -3 }");
            JSONObject json = Assert.IsType<JSONObject>((JSObject)value);

            // Keys keep insertion order and are not sorted.
            Assert.Equal(new[] { "b", "a", "d" }, json.OrderedKeys);
            JSValue[] list = (JSValue[])json["b"];
            Assert.Equal(new object[] { 1, 2.5, "x", true }, new object[] { (int)list[0], (double)list[1], (string)list[2], (bool)list[3] });
            Assert.True(list[4].IsNull);
            Assert.Equal(-3, (int)json["d"]);
            Assert.Equal("1970-01-01T00:00:01.0000000Z", (string)((JSObject)json["a"])["c"]);
        }

        [Fact]
        public void JsonReaderAnswersBadTextWithOneEmptyObjectAndJsonObjectsKeepTheReservedName()
        {
            // A trailing comma counts as bad text. All bad inputs give back this same instance.
            JSObject empty = (JSObject)JsonReader.ReadJson("{\"a\": 1,}");

            Assert.Same(empty, (JSObject)JsonReader.ReadJson("[1 2"));
            Assert.Same(empty, (JSObject)JsonReader.ReadJson(null));
            Assert.Same(empty, (JSObject)JsonReader.ReadJson("1 x"));

            var json = new JSONObject();
            // Assigning the reserved name through the indexer is ignored. Add stores it, and
            // RemoveProperty leaves it in place.
            json[JSONObject.OSM_JSON] = "ignored";
            json["kept"] = 1;
            json.Add(JSONObject.OSM_JSON, "added");
            json.RemoveProperty(JSONObject.OSM_JSON);

            Assert.Equal(new[] { "kept", JSONObject.OSM_JSON }, json.OrderedKeys);
            Assert.Equal("added", (string)json[JSONObject.OSM_JSON]);
        }

        [Fact]
        public void HostObjectIgnoresCallsShorterThanTheirHandlersRead()
        {
            string log = CoreHost.TempPath(".log");

            CoreHost.Run(() =>
            {
                // Views get their Javascript host object only with JavascriptViews on.
                WebSession session = WebCore.CreateWebSession(new WebPreferences { JavascriptViews = true });
                WebView view = WebCore.CreateWebView(16, 16, session);
                view.Source = CoreHost.TempPage("Host");
                CoreHost.UpdateUntil(() => view.IsDocumentReady);
                JSObject host = (JSObject)view.CreateGlobalJavascriptObject("internal.awesomium");
                Assert.True((bool)host.Invoke("viewIsLive", view.Identifier));

                // These calls pass fewer arguments than their handlers read. Any exception would
                // show in the log, which is read after the core shuts down.
                Assert.True(host.Invoke("sendMessage", "message").IsUndefined);
                host.InvokeAsync("sendMessageAsync", "message", new JSObject());
                host.InvokeAsync("getViewAsync", view.Identifier);
                // Two updates let the async calls run before shutdown.
                WebCore.Update();
                WebCore.Update();
            }, new WebConfig { LogPath = log });

            // A log that was never written counts as empty.
            string text = File.Exists(log) ? File.ReadAllText(log) : string.Empty;
            File.Delete(log);
            Assert.DoesNotContain("Exception", text);
        }

        [Fact]
        public void BooleanFormatterWritesTrueForTrue()
        {
            Assert.Equal(bool.TrueString, string.Format(new JSBooleanFormatter(), "{0}", true));
        }
    }
}
