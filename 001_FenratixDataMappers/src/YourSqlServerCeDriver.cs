using System.Data;
using NHibernate.Driver;
using NHibernate.SqlTypes;

namespace Fenratix.Data.Mappers
{
    /// <summary>
    /// A SQL Server CE driver that sends binary parameters as Image columns.
    /// </summary>
    public class YourSqlServerCeDriver : SqlServerCeDriver
    {
        protected override void InitializeParameter(IDbDataParameter dbParam, string name, SqlType sqlType)
        {
            base.InitializeParameter(dbParam, name, sqlType);

            // Only binary parameters are changed; every other type keeps what the base driver set.
            if (sqlType is BinarySqlType)
            {
                // Reflection is used because IDbDataParameter has no SqlDbType member.
                var propertyInfo = dbParam.GetType().GetProperty("SqlDbType");
                propertyInfo.SetValue(dbParam, SqlDbType.Image, null);
            }
        }
    }
}
