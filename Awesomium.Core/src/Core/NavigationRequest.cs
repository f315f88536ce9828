using System;

namespace Awesomium.Core {
    /// <summary>
    /// A structure that contains information about a navigation request.
    /// </summary>
    public struct NavigationRequest
    {
        /// <summary>
        /// Empty navigation request.
        /// </summary>
        public static NavigationRequest Empty = new NavigationRequest();

        

        /// <summary>
        /// Determines whether this is the main frame that is navigating.
        /// </summary>
        private bool _isMainFrame;
        /// <summary>
        /// Holds the URL of this navigation request.
        /// </summary>
        private Uri _url;
        /// <summary>
        /// Holds the view id of this navigation request.
        /// </summary>
        private int _viewId;
        /// <summary>
        /// Holds the origin process id of this navigation request.
        /// </summary>
        private int _originProcessId;
        /// <summary>
        /// Hold the request method.
        /// </summary>
        private string _method;

        /// <summary>
        /// Internal constructor.
        /// </summary>
        internal NavigationRequest(int origin_process_id, int id, string method, Uri url, bool is_main_frame)
        {
            // Arguments come in as origin process, view id, method, URL, main-frame flag.
            // Positional callers must keep this order, since both ids are ints.
            _originProcessId = origin_process_id;
            _viewId = id;
            _isMainFrame = is_main_frame;
            _url = url;
            _method = method;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            // Unboxes and defers to ==, so Equals follows the same four-field comparison and also
            // ignores ProcessId.
            return (obj is NavigationRequest) && (NavigationRequest)obj == this;
        }

        /// <summary>
        /// Holds the process id of the controller associated with this navigation request.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int ProcessId {
            get { return _originProcessId; }
        }

        /// <summary>
        /// Holds the view id of the controller associated with this navigation request.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int ViewId {
            get { return _viewId; }
        }

        /// <summary>
        /// Holds the requested method.
        /// </summary>
        public string Method {
            get { return _method; }
        }

        /// <summary>
        /// Determines whether this is the main frame that is navigating.
        /// </summary>
        public bool IsMainFrame {
            get { return _isMainFrame; }
        }

        /// <summary>
        /// Holds the requested URL.
        /// </summary>
        public Uri Url {
            // May be null, as it is in Empty.
            get { return _url; }
        }

        /// <summary>
        /// Determines whether this object is <see cref="NavigationRequest.Empty"/>.
        /// </summary>
        public bool IsEmpty {
            // Empty holds only defaults: not main frame, null URL, view 0 and null method. Any
            // request with those four values counts as empty, whatever its ProcessId.
            get { return this == Empty; }
        }

        /// <summary>
        /// Equality operator for <see cref="NavigationRequest"/>.
        /// </summary>
        public static bool operator ==(NavigationRequest nv1, NavigationRequest nv2) {
            // ProcessId is not compared, so two requests that differ only in origin process are
            // equal. Url uses Uri's own equality, so separately created equal URLs match.
            return (nv1.IsMainFrame == nv2.IsMainFrame)
                && (nv1.Url == nv2.Url)
                && (nv1.ViewId == nv2.ViewId)
                && (nv1.Method == nv2.Method);
        }

        /// <summary>
        /// Inequality operator for <see cref="NavigationRequest"/>.
        /// </summary>
        public static bool operator !=(NavigationRequest nv1, NavigationRequest nv2) {
            return !(nv1 == nv2);
        }
    }
}
