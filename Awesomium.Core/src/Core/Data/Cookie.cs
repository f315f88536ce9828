using System;
using System.Runtime.CompilerServices;
using Awesomium.Core.Data.SQLite;

namespace Awesomium.Core.Data
{
    /// <summary>
    /// Represents a web cookie value. Used for ORM operations against the Chromium 
    /// Cookies database file.
    /// </summary>
    [Table("cookies")]
    class Cookie
    {
        /// <summary>
        /// Creation time of the cookie - used as Primary Key and is mapped to 
        /// Creation Date on the public API.
        /// </summary>
        [PrimaryKey, Column("creation_utc")]
        private long _creation { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        /// <summary>
        /// The Creation time of the cookie
        /// </summary>
        [Ignore]
        public DateTime Creation
        {
            // The column holds Chrome-format time; the public value is converted on each read and
            // write, so the stored long stays the primary key.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _creation.ToDateFromChromeTime(); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _creation = value.ToChromeTime(); }
        }

        /// <summary>
        /// The 'Host' or 'Domain' the cookie belongs to.
        /// </summary>
        [Column("host_key")]
        public string HostKey { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        
        /// <summary>
        /// The name of the cookie.
        /// </summary>
        [Column("name")]
        public string Name { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        
        /// <summary>
        /// The value of the cookie.
        /// </summary>
        [Column("value")]
        public string Value { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        
        /// <summary>
        /// The Url-path the cookie belongs to. (Domain/PATH)
        /// </summary>
        [Column("path")]
        public string Path { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        /// <summary>
        /// Expiration date and time - mapped to Expires on the public API.
        /// </summary>
        [Column("expires_utc")]
        private long _expires { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        /// <summary>
        /// The Expiration time of the cookie
        /// </summary>
        [Ignore]
        public DateTime Expires
        {
            // Read only; the column is filled from the database and has no setter here.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _expires.ToDateFromChromeTime(); } 
        }

        /// <summary>
        /// Whether the cookie is only accessible via secure protocols.
        /// </summary>
        [Column("secure")]
        public bool Secure { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        /// <summary>
        /// Whether the cookie is only accessible via http headers. When true, the cookie is inaccessible 
        /// to client-side scripts.
        /// </summary>
        [Column("httponly")]
        public bool HttpOnly { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        /// <summary>
        /// Time when the cookie was last accessed - mapped to LastAccess on the public API.
        /// </summary>
        [Column("last_access_utc")]
        private long _lastAccess { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        /// <summary>
        /// Last Accessed Time for the cookie.
        /// </summary>
        [Ignore]
        public DateTime LastAccess
        {
            // Read only, converted from the stored Chrome-format value on each access.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _lastAccess.ToDateFromChromeTime(); }
        }

        /// <summary>
        /// Whether or not the cookie has an expiration time. When this value is true, the Expires property holds
        /// a valid date/time.
        /// </summary>
        [Column("has_expires")]
        public bool HasExpires { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        /// <summary>
        /// Whether or not the cookie is saved to disk or is just a session cookie. When false, the browser will not 
        /// save this cookie to disk when exiting.
        /// </summary>
        [Column("persistent")]
        public bool Persistent { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        /// <summary>
        /// Generally a formatted output of the cookie: unique key, name and value.
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            // Expires is only shown when HasExpires is true, since otherwise the stored expiry is
            // not a meaningful date.
            if (HasExpires)
                return string.Format("{0}: [{1} = {2}] Created: [{3}] Expires: [{4}]", this.HostKey, this.Name, this.Value, this.Creation, this.Expires);
            else
                return string.Format("{0}: [{1} = {2}] Created: [{3}] No Expiration", this.HostKey, this.Name, this.Value, this.Creation);
        }
	}
}
