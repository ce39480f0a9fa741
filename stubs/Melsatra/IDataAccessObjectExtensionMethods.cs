// Stand-in for Melsatra's data access: the SQLite connection the Daos read and write.
using SQLite;

namespace Melsatra.Data
{
    public static class IDataAccessObjectExtensionMethods
    {
        public static SQLiteConnection Connection { get; set; }
    }
}
