using System;
using System.Collections.Generic;

namespace Awesomium.Core.Data.SQLite
{
    partial class NotNullConstraintViolationException : SQLiteException
    {
        public IEnumerable<TableMapping.Column> Columns { get; protected set; }

        /// <summary>
        /// Chains to the four-argument constructor with no mapping or object, for failures where
        /// neither is known.
        /// </summary>
        protected NotNullConstraintViolationException(SQLite3.Result r, string message) : this (r, message, null, null) { }
        
#pragma warning disable 1591
        /// <summary>
        /// Creats a new NotNullConstraintViolationException.
        /// </summary>
        /// <param name="r">The SQLIte Result</param>
        /// <param name="message">The Exception Message</param>
        public static NotNullConstraintViolationException New(SQLite3.Result r, string message)
        {
            return new NotNullConstraintViolationException(r, message);
        }

        /// <summary>
        /// Creats a new NotNullConstraintViolationException.
        /// </summary>
        /// <param name="r">The SQLIte Result</param>
        /// <param name="message">The Exception Message</param>
        /// <param name="mapping">Table Mapping that the Insert/Update was for</param>
        /// <param name="obj">The Object that the Insert/Update tried to store</param>
        public static NotNullConstraintViolationException New(SQLite3.Result r,string message, TableMapping mapping, object obj)
        {
            return new NotNullConstraintViolationException(r, message, mapping, obj);
        }

        /// <summary>
        /// Copies only the result code and message from the given exception; its stack trace is not
        /// passed on. A null exception throws NullReferenceException.
        /// </summary>
        public static NotNullConstraintViolationException New(SQLiteException exception, TableMapping mapping, object obj)
        {
            return new NotNullConstraintViolationException(exception.Result, exception.Message, mapping, obj);
        }
#pragma warning restore 1591
    }
}
