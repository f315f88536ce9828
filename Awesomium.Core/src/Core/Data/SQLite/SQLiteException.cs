/*
 * Exception that carries the SQLite result code of a failed call; New builds one from a code and a
 * message.
 */
using System;

namespace Awesomium.Core.Data.SQLite
{
    partial class SQLiteException : Exception
    {
        public SQLite3.Result Result { get; private set; }

#pragma warning disable 1591
        public static SQLiteException New(SQLite3.Result r, string message)
        {
            return new SQLiteException(r, message);
        }
#pragma warning restore 1591
    }
}
