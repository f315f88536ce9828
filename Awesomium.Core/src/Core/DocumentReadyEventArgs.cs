/*
 * Carries the URL, through the UrlEventArgs base, and the DocumentReadyState of a document when
 * its ready event is raised, together with a Global environment.
 */
namespace Awesomium.Core
{
    using System;
    using System.Runtime.CompilerServices;

    public class DocumentReadyEventArgs : UrlEventArgs, IJavascriptEventArgs, IWebViewEventArgs
    {
        /// <summary>
        /// Left null by the constructor; only internal code fills it, through the setter of
        /// Environment.
        /// </summary>
        private Global environment;
        private DocumentReadyState readyState;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal DocumentReadyEventArgs(Uri url, DocumentReadyState readyState)
            : base(url)
        {
            this.readyState = readyState;
        }

        public Global Environment
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.environment;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set
            {
                this.environment = value;
            }
        }

        public DocumentReadyState ReadyState
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.readyState;
            }
        }
    }
}
