// Stand-in for SQL Server Compact's SqlCeConnection: a Microsoft.Data.Sqlite connection that
// takes a SQL Server Compact connection string.
using System.Data;
using System.Data.Common;
using Microsoft.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public class SqlCeConnection : SqliteConnection
    {
        /// <summary>
        /// Keeps only the Data Source (unquoted, with \ turned to /); Password and the other
        /// SQL Server Compact keys have no SQLite counterpart.
        /// </summary>
        public override string ConnectionString
        {
            get { return base.ConnectionString; }
            set
            {
                var ce = new DbConnectionStringBuilder { ConnectionString = value ?? "" };
                object dataSource;
                ce.TryGetValue("Data Source", out dataSource);
                base.ConnectionString = new SqliteConnectionStringBuilder { DataSource = ((string)dataSource ?? "").Replace('\\', '/') }.ToString();
            }
        }

        /// <summary>
        /// NHibernate reads the schema collections; SQLite offers none, so each is empty.
        /// </summary>
        public override DataTable GetSchema(string collectionName)
        {
            return new DataTable(collectionName);
        }

        protected override DbCommand CreateDbCommand()
        {
            return new SqlCeCommand { Connection = this };
        }
    }
}
