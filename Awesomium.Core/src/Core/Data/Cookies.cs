/*
 * Opens the SQLite database at the given path in read-write mode, taking all connection behaviour
 * from SQLiteConnection.
 */
using Awesomium.Core.Data.SQLite;
using System.Runtime.CompilerServices;

namespace Awesomium.Core.Data
{
    class Cookies : SQLiteConnection
    {
        #region Constructors

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Cookies(string databasePath) : base(databasePath, SQLiteOpenFlags.ReadWrite, false)
        {

        }

        #endregion
    }
}
