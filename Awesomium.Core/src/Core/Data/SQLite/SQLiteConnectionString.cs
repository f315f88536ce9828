/*
 * Holds the settings for opening a SQLite database: the path, which is also used unchanged as the
 * connection string, and whether DateTime values are stored as ticks.
 */
namespace Awesomium.Core.Data.SQLite
{
    class SQLiteConnectionString
    {
        public string ConnectionString { get; private set; }
        public string DatabasePath { get; private set; }
        public bool StoreDateTimeAsTicks { get; private set; }

#pragma warning disable 1591
        public SQLiteConnectionString(string databasePath, bool storeDateTimeAsTicks)
        {
            ConnectionString = databasePath;

            DatabasePath = databasePath;

            StoreDateTimeAsTicks = storeDateTimeAsTicks;
        }
#pragma warning restore 1591
    }
}
