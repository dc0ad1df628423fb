// Stand-in for SQL Server Compact's SqlCeParameter: a Microsoft.Data.Sqlite parameter.
using Microsoft.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public class SqlCeParameter : SqliteParameter
    {
        /// <summary>
        /// Set by NHibernate (Image for blobs); SQLite takes the type from the value.
        /// </summary>
        public SqlDbType SqlDbType { get; set; }
    }
}
