// Stand-in for SQL Server Compact's SqlCeCommand: a Microsoft.Data.Sqlite command.
using System.Data.Common;
using Microsoft.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public class SqlCeCommand : SqliteCommand
    {
        /// <summary>
        /// SQL Server Compact's "select @@IDENTITY" is SQLite's last_insert_rowid().
        /// </summary>
        public override string CommandText
        {
            get { return base.CommandText; }
            set { base.CommandText = value == "select @@IDENTITY" ? "select last_insert_rowid()" : value; }
        }

        protected override DbParameter CreateDbParameter()
        {
            return new SqlCeParameter();
        }
    }
}
